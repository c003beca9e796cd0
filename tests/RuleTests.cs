// The rules, branches and error paths that the jobs rest on, related cases grouped.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CustomExtentions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Rules
{
    public static InputBase Focused()
    {
        // Reads InputManager's private instance field "focused" through reflection, so tests can
        // check which input holds focus.
        return (InputBase)typeof(InputManager).GetField("focused", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(InputManager.Instance);
    }

    /// <summary>The states a tile reports after each of the given taps.</summary>
    static List<int> Turns(string name, Func<GameObject, int> state, int taps)
    {
        // The list starts with the state before any tap, so it holds taps + 1 entries.
        List<int> states = new List<int> { state(Scene.Obj(name)) };
        for (int i = 0; i < taps; i++)
        {
            // Taps at the tile's current position and waits 0.2 seconds so the turn has settled
            // before its state is read.
            Play.More("tap " + Scene.At(Scene.Pos(name)), "wait 0.2");
            states.Add(state(Scene.Obj(name)));
        }
        return states;
    }

    [Fact]
    public void WireAndTubeStatesFollowTheirShape()
    {
        foreach ((string scene, string prefix) in new[] { ("MechanismsLocation", "wire1_"), ("Pipelines", "tube1_") })
        {
            Play.Run(scene, "wait 3.5");
            // The Wire check relies on Unity's component-to-bool conversion; objects without a
            // Wire are read as TubeObject.
            Func<GameObject, int> state = o => o.GetComponent<Wire>() ? o.GetComponent<Wire>().State : o.GetComponent<TubeObject>().State;
            List<int> corner = Turns(prefix + "0", state, 4);
            // A corner counts up modulo 4, e.g. starting at 2 it must report 2, 3, 0, 1, 2.
            Assert.Equal(Enumerable.Range(corner[0], 5).Select(s => s % 4), corner);
            List<int> straight = Turns(prefix + "1", state, 2);
            // A straight piece alternates modulo 2, e.g. starting at 1 it must report 1, 0, 1.
            Assert.Equal(new[] { straight[0], (straight[0] + 1) % 2, straight[0] % 2 }, straight);
            // Tile 3 starts at 0 and still reports 0 after a tap.
            Assert.Equal(new[] { 0, 0 }, Turns(prefix + "3", state, 1));
        }
    }

    [Fact]
    public void PartSnapsOnlyOntoItsOwnNameAndReturnsWhenDroppedOutsideTheZone()
    {
        Play.Run("AccidentLocation");
        GameObject wheel = AccidentLocationController.Instance.cars[0].parts[0].gameObject;
        Vector3 start = wheel.transform.position;
        // Dropping the wheel on the Door leaves it not ready and puts it back at its starting
        // height, to two decimals.
        Play.More("drag " + Scene.At(start) + " " + Scene.At(Scene.Pos("Door")));
        Assert.False(wheel.GetComponent<Part>().IsReady);
        Assert.Equal(start.y, wheel.transform.position.y, 2);
        // Dropped at (-3, -2.5), the wheel stays where it was dropped and gets sorting order 3.
        Play.More("drag " + Scene.At(start) + " -3 -2.5");
        Assert.Equal(-2.5f, wheel.transform.position.y, 2);
        Assert.Equal(3, wheel.GetComponent<SpriteRenderer>().sortingOrder);
    }

    [Fact]
    public void GearChainSpreadsToReadyGearsAndStopsAtTheFirstGap()
    {
        Play.Run("MechanismsLocation", "wait 0.1");
        GearWheel[] slots = MachanismController.Instance.gearObjects;
        Scene.Drag("palette0", Scene.Pos("slot3"));
        Scene.Drag("palette1", Scene.Pos("slot1"));
        Scene.Drag("palette0", Scene.Pos("slot1"));
        // After these drags slot 2 is the only empty slot.
        Assert.Equal(new[] { true, true, false, true }, slots.Select(s => s.IsReady));
        // Slot 3 is ready but does not turn, because the empty slot 2 lies between it and slots 0
        // and 1.
        Assert.Equal(new[] { true, true, false, false }, slots.Select(s => s.IsRotate));
        Scene.Drag("palette1", Scene.Pos("slot2"));
        Assert.All(slots, s => Assert.True(s.IsRotate));
        Assert.True(Scene.Obj("slot3_turning").activeSelf);
        Assert.False(Scene.Obj("slot3_placed").activeSelf);
        // Filling every slot and turning all gears still leaves the controller's level at 0.
        Assert.Equal(0, MachanismController.Instance.level);
    }

    [Fact]
    public void LaneChangesStayWithinTheFourLanes()
    {
        string output = Play.Run("RoadLocation", "wait 3.2", "key UpArrow", "wait 0.3");
        // One Up press plays the slide2 sound and moves the dog to y 0.3.
        Assert.Contains("audio once slide2", output);
        Assert.Equal(0.3f, Scene.Pos("dog").y, 2);
        // Four Down presses in a row end at y -3.3, and z stays at exactly -4.
        for (int i = 0; i < 4; i++) Play.More("key DownArrow", "wait 0.3");
        Assert.Equal(-3.3f, Scene.Pos("dog").y, 2);
        Assert.Equal(-4, Scene.Pos("dog").z);
    }

    [Fact]
    public void RoadReactsToObstaclesPartsAndNitro()
    {
        Play.Run("RoadLocation", "wait 3.2");
        SeweragePlayGroundController road = SeweragePlayGroundController.Instance;
        GameObject barrier = UnityEngine.Object.Instantiate(road.arrayRoadObjects[0].obstaclePrefabs[0]);
        // The barrier is placed 1.2 ahead of dog_target at y 0.3. The x offset is converted to
        // segment-local coordinates by subtracting the segment's own x.
        road.segments[0].AddObstacles(barrier, new Vector3(Scene.Pos("dog_target").x + 1.2f - road.segments[0].transform.position.x, 0.3f), 0);
        string output = Play.More("wait 0.1");
        Assert.Contains("audio once colision", output);
        Assert.True(barrier && !barrier.activeSelf);
        // A hit deactivates the barrier, cuts the speed to at most 0.5 and puts the dog in its
        // Collision state.
        Assert.InRange(road.speedRoad, 0, 0.5f);
        Assert.Equal("Collision", road.dog.personageDog.state.current.name);
        Play.More("wait 5.1");
        // About five seconds later the speed is back at statRoadSpeed. The next 0.1 seconds must
        // not replay the collision sound.
        Assert.Equal(road.statRoadSpeed, road.speedRoad, 1);
        Assert.DoesNotContain("colision", Play.More("wait 0.1"));

        road.ReactionToObstacles(UnityEngine.Object.Instantiate(road.nitro));
        Play.More("wait 0.2");
        // Nitro raises the speed to maxRoadSpeed and sets the fire effect to 50 particles.
        Assert.Equal(road.maxRoadSpeed, road.speedRoad, 1);
        Assert.Equal(50, road.dog.fire.maxParticles);
        road.ReactionToObstacles(UnityEngine.Object.Instantiate(road.arrayRoadObjects[0].obstaclePrefabs[0]));
        Play.More("wait 0.2");
        Assert.InRange(road.speedRoad, 0, 0.5f);
        Play.More("wait 5");
        Assert.Equal(road.statRoadSpeed, road.speedRoad, 1);

        // A collected part is not counted at once: countParts is still 0 and becomes 1 only after
        // 0.6 seconds.
        road.ReactionToObstacles(UnityEngine.Object.Instantiate(road.arrayRoadObjects[0].partsPrefabs[0].parts[0]));
        Assert.Equal(0, road.countParts);
        Play.More("wait 0.6");
        Assert.Equal(1, road.countParts);
        Assert.StartsWith("1/", Scene.Get<Text>("parts_count").text);
        // Unity's bool conversion is false for a destroyed object, so this shows the barrier hit
        // earlier is gone by now.
        Assert.False(barrier);
    }

    [Fact]
    public void GameOverAndSettingsPanelToggleWithTheirBlockers()
    {
        Play.Run("Pipelines");
        GameOver over = Scene.Get<GameOver>("game_over");
        // The first call opens the panel, turning on its blocker and pausing time. The second call
        // closes it, restores timeScale 1 and shrinks the panel to zero width.
        over.OpenSettingsPannel();
        Play.More("wait 0.3");
        Assert.True(Scene.Obj("game_over_blocker").activeSelf);
        Assert.Equal(0, Time.timeScale);
        over.OpenSettingsPannel();
        Play.More("wait 0.3");
        Assert.False(Scene.Obj("game_over_blocker").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Scene.Obj("game_over_panel").transform.localScale.x, 2);

        // Two clicks on the main menu settings button open and close that panel the same way.
        Play.Run("MainMenu", "click settings", "click settings", "wait 0.3");
        Assert.False(Scene.Obj("blocker").activeSelf);
        Assert.Equal(0, Scene.Obj("settings_panel").transform.localScale.x, 2);
    }

    /// <summary>
    /// Logs every touch callback it receives into heard. Touch down claims focus only when
    /// takesFocus is set, and touch up always gives it back.
    /// </summary>
    class Recorder : InputBase
    {
        public string heard = "";
        public bool takesFocus;
        public override bool OnTouchDown(Vector2 point) { heard += "down "; if (takesFocus) InputManager.Instance.SetFocus(this); return true; }
        public override bool OnTouchMove(Vector2 point) { heard += "move "; return true; }
        public override bool OnTouchUp(Vector2 point) { heard += "up "; InputManager.Instance.RemoveFocus(this); return true; }
        public override bool OnTouchExit(Vector2 point) { heard += "exit "; return true; }
    }

    static Recorder Touchable(float x, int order, bool takesFocus)
    {
        // A BoxCollider2D makes it hittable, and the SpriteRenderer's sorting order decides which
        // of two overlapping objects is on top.
        GameObject go = new GameObject("touchable", typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(Recorder));
        go.transform.position = new Vector3(x, 0);
        go.GetComponent<SpriteRenderer>().sortingOrder = order;
        Recorder recorder = go.GetComponent<Recorder>();
        recorder.takesFocus = takesFocus;
        return recorder;
    }

    [Fact]
    public void InputManagerDeliversTouchesToTheTopmostAndTheFocused()
    {
        Play.Run("Push");
        // Below and top overlap at x 0, with top drawn higher. Other sits apart at x 3 and never
        // asks for focus.
        Recorder below = Touchable(0, 0, true), top = Touchable(0, 1, true), other = Touchable(3, 0, false);
        Host.Pointer(0, 0, true);
        Host.Pointer(1, 0.5f, true);
        // The move from (0, 0) to (1, 0.5) is reported as a delta of (1, 0.5).
        Assert.Equal(1, InputManager.Instance.GetDeltaPosition().x, 3);
        Assert.Equal(0.5f, InputManager.Instance.GetDeltaPosition().y, 3);
        Host.Pointer(3, 0, false);
        Assert.Equal(Vector3.zero, InputManager.Instance.GetDeltaPosition());
        // Top holds focus, so it also gets the release made over other, while neither below nor
        // other hears that gesture.
        Assert.Equal("down move up ", top.heard);
        Assert.Equal("", below.heard + other.heard);
        Host.Pointer(3, 0, true);
        Host.Pointer(3, 0, false);
        // A tap on other, which takes no focus, delivers down and up to it alone.
        Assert.Equal("down up ", other.heard);
        InputManager.Instance.SetFocus(other);
        InputManager.Instance.SetFocus(below);
        // Moving focus from other to below sends exit to other.
        Assert.Equal("down up exit ", other.heard);
        InputManager.Instance.RemoveFocus(other);
        // Removing focus from an input that does not hold it leaves the current focus in place.
        Assert.Same(below, Focused());
    }

    [Fact]
    public void AccidentShowsTheCarsTheRoadChoseOrTheFirstTwo()
    {
        Play.Run("AccidentLocation");
        // Straight after the variable reset the timer variable is null, the timer stays hidden and
        // car1 is mirrored.
        Assert.Null(BufferManager.GetVar(BufferManager.Vars.timer));
        Assert.False(Scene.Obj("timer").activeSelf);
        Assert.Equal(-1, Scene.Obj("car1").transform.localScale.x);

        Play.Run("MainMenu");
        BufferManager.SetVar(BufferManager.Vars.numCar0, 1);
        BufferManager.SetVar(BufferManager.Vars.numCar1, 0);
        // The car numbers are set after the MainMenu Run, which is the point where variables are
        // cleared. Loading with More keeps them, and swapping the indices swaps which car is
        // mirrored.
        Play.More("load AccidentLocation");
        Assert.Equal(-1, Scene.Obj("car0").transform.localScale.x);
        Assert.Equal(1, Scene.Obj("car1").transform.localScale.x);
    }

    [Fact]
    public void RoadHandsItsTwoCarsOnForSkinZero()
    {
        Play.Run("RoadLocation");
        int[] cars = { (int)BufferManager.GetVar(BufferManager.Vars.numCar0), (int)BufferManager.GetVar(BufferManager.Vars.numCar1) };
        // The two car numbers are 0 and 1 in either order.
        Assert.Equal(new[] { 0, 1 }, cars.OrderBy(c => c));
        Assert.Equal(4, SeweragePlayGroundController.Instance.partsCar.Count);
        Assert.Equal("0/4", Scene.Get<Text>("parts_count").text);
    }

    [Fact]
    public void SettingsAreOnByDefaultAndEachSilencesItsOwn()
    {
        Play.Run("Push");
        Assert.True(GameSettings.IsMusicEnabled() && GameSettings.IsSoundsEnabled() && GameSettings.IsVibroEnabled());
        AudioSource source = new GameObject("source").AddComponent<AudioSource>();
        GameSettings.EnableSounds(false);
        GameSettings.EnableVibro(false);
        GameSettings.EnableMusic(false);
        // With all three settings off, sounds, the streamed clip, vibration and music all print
        // nothing.
        Assert.Equal("", Play.Capture(() => { AudioController.PlaySound("din"); AudioController.PlayStream(source, new AudioClip { name = "water" }, true); Vibration.Vibrate(10); AudioController.PlayMusic("road"); }));
        // Turning music back on prints a looping play of road, the track requested while music was
        // off.
        Assert.Equal("audio play road (loop)\n", Play.Capture(() => GameSettings.EnableMusic(true)));
    }

    [Fact]
    public void LanguageIsEnglishUntilSetAndSettingRaisesTheEvent()
    {
        Play.Run("Push");
        // Order 0 is the default before any language has been set.
        Assert.Equal(0, Languages.GetLanguageOrder());
        List<Languages.Language> heard = new List<Languages.Language>();
        Languages.LangCallback listener = heard.Add;
        Languages.OnLangChange += listener;
        Languages.SetLanguage(Languages.Language.pt);
        // The handler is removed at once because the event is static and would otherwise stay
        // subscribed in later tests.
        Languages.OnLangChange -= listener;
        Assert.Equal(new[] { Languages.Language.pt }, heard);
        Assert.Equal(3, Languages.GetLanguageOrder());
    }

    [Fact]
    public void SceneLoaderWaitsForAPositiveDelay()
    {
        Play.Run("Push");
        SceneLoader.Instance.SwitchToScene(SceneLoader.Scenes.Garage, SceneLoader.TransitionMethod.Default, 1f);
        Assert.DoesNotContain("scene", Play.More("wait 0.9"));
        // With a 1 second delay there is no switch by 0.9 seconds and there is one by 1.1.
        Assert.Contains("scene Garage", Play.More("wait 0.2"));
        SceneLoader.Instance.SwitchToScene(SceneLoader.Scenes.Push);
        // Called without a delay, the switch happens within 0.04 seconds.
        Assert.Contains("scene Push", Play.More("wait 0.04"));
    }

    [Fact]
    public void ExtensionsHandleEmptyInput()
    {
        // GetRandomItem returns null for an empty array, for a null list and for an empty list.
        Assert.Null(new string[0].GetRandomItem());
        Assert.Null(((List<string>)null).GetRandomItem());
        Assert.Null(new List<string>().GetRandomItem());
        List<int> empty = new List<int>();
        // Shuffling an empty list neither throws nor adds items.
        empty.Shuffle();
        Assert.Empty(empty);
    }

    [Fact]
    public void WinStopsTheTimer()
    {
        Play.Run("MainMenu", "click timed", "load Pipelines", "wait 3.5");
        // With no indices given, all 16 tubes from tube0_0 to tube0_15 are turned to state 0.
        Scene.Solve("tube0_", o => o.GetComponent<TubeObject>().State);
        float fill = Scene.Get<Image>("timer_ring").fillAmount;
        // Over 61 further seconds nothing containing "ops" is printed and the ring's fill does not
        // change.
        Assert.DoesNotContain("ops", Play.More("wait 61"));
        Assert.Equal(fill, Scene.Get<Image>("timer_ring").fillAmount);
    }
}
