// One test a job (J1 to J19 of the design), each played through the host's scenes and commands.
using System.Collections.Generic;
using System.Linq;
using CustomExtentions;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    /// <summary>
    /// Takes the first object that has both the given name and a Part component. The repair test
    /// drags each part onto the position Scene.Pos gives for that same name, so the name alone may
    /// not pick out the part. First throws if no such object exists.
    /// </summary>
    static GameObject Part(string name) { return Engine.Objects.First(o => o.name == name && o.GetComponent<Part>() != null); }

    [Fact]
    public void MenuPlaysMusicAndModeButtonGoesToGarageWithTimer()
    {
        // All the output is checked at once. The looping menu music must start, and the timed
        // button must reach Garage and start its looping music within 0.1 s. The timer flag is
        // then read back from BufferManager and cast to bool.
        string output = Play.Run("MainMenu", "click timed", "wait 0.1");
        Assert.Contains("audio play menu (loop)", output);
        Assert.Contains("scene Garage", output);
        Assert.Contains("audio play garage (loop)", output);
        Assert.True((bool)BufferManager.GetVar(BufferManager.Vars.timer));
    }

    [Fact]
    public void SettingsPanelOpensWithBlockerAndBlockerClosesIt()
    {
        Play.Run("MainMenu");
        // The listener is attached after Run, so it records only the lock states raised by the
        // settings clicks. The expected list is exactly [true, false]: one lock on opening and one
        // unlock on closing.
        List<bool> locks = new List<bool>();
        CanvasBlocker.Callback listener = locks.Add;
        CanvasBlocker.OnCanvasLocked += listener;
        Play.More("click settings", "wait 0.3");
        // 0.3 s of play must be enough for the panel's scale to reach 1, checked to two decimals.
        // After the blocker is clicked, the same wait must bring it back to 0.
        Assert.Equal(1, Scene.Obj("settings_panel").transform.localScale.x, 2);
        Assert.True(Scene.Obj("blocker").activeSelf);
        Play.More("click blocker", "wait 0.3");
        // OnCanvasLocked is reached through the type name, so it is a static event. Detaching here
        // keeps later tests from adding to this list.
        CanvasBlocker.OnCanvasLocked -= listener;
        Assert.Equal(0, Scene.Obj("settings_panel").transform.localScale.x, 2);
        Assert.False(Scene.Obj("blocker").activeSelf);
        Assert.Equal(new[] { true, false }, locks);
    }

    [Fact]
    public void SettingTogglesSilenceSoundsVibrationAndMusic()
    {
        // The click sound and the vibration must be printed one right after the other, on
        // consecutive lines. After sounds and vibration are switched off, the same rate click must
        // print neither.
        Assert.Contains("audio once Button - Click\nvibrate", Play.Run("MainMenu", "click rate"));
        string output = Play.More("click sounds", "click vibro", "click rate");
        Assert.DoesNotContain("Button - Click", output);
        Assert.DoesNotContain("vibrate", output);
        // The music toggle pauses and resumes the menu clip rather than stopping it. It yields the
        // "pause" and "unpause" lines of AudioSource.
        Assert.Contains("audio pause menu", Play.More("click music"));
        Assert.Contains("audio unpause menu", Play.More("click music"));
        // Turning sounds back on must bring the click sound back.
        Assert.Contains("audio once Button - Click", Play.More("click sounds", "click rate"));
    }

    [Fact]
    public void LanguageToggleChangesFlagAndIsReadBack()
    {
        Play.Run("MainMenu", "click lang_ru");
        Assert.Equal("flag_ru", Scene.Get<Image>("langbutton").sprite.name);
        // Reloading MainMenu checks that the language choice outlives the scene: both the flag
        // sprite and the toggle state are read again afterwards.
        Play.More("load MainMenu");
        Assert.Equal("flag_ru", Scene.Get<Image>("langbutton").sprite.name);
        Assert.True(Scene.Get<Toggle>("lang_ru").isOn);
    }

    [Fact]
    public void EscapeShowsQuitMenuAndCancelHidesIt()
    {
        // After 0.5 s the quit panel must rest at y 0 with its backdrop at alpha 0.8 and the
        // raycaster enabled. Cancel sends the panel to y 1000, hides the backdrop and disables the
        // raycaster.
        Play.Run("MainMenu", "key Escape", "wait 0.5");
        Assert.Equal(0, Scene.Pos("quit_panel").y, 2);
        Assert.Equal(0.8f, Scene.Get<Image>("quit_back").color.a, 2);
        Assert.True(Scene.Get<GraphicRaycaster>("quit_menu").enabled);
        Play.More("click quit_cancel", "wait 0.5");
        Assert.Equal(1000, Scene.Pos("quit_panel").y, 2);
        Assert.False(Scene.Obj("quit_back").activeSelf);
        Assert.False(Scene.Get<GraphicRaycaster>("quit_menu").enabled);
        Assert.Contains("quit", Play.More("click quit_ok"));
    }

    [Fact]
    public void BackKeyReturnsFromGarageToMenu()
    {
        Assert.Contains("scene MainMenu", Play.Run("Garage", "key Escape"));
    }

    [Fact]
    public void F12TakesScreenshot()
    {
        // The pattern needs three dash-separated number groups in the file name, and a super size
        // of 2.
        Assert.Matches(@"screenshot Sccreenshot_\d+-\d+-\d+\.png x2", Play.Run("Push", "key F12"));
    }

    [Fact]
    public void RateAndSiteOpenTheirUrls()
    {
        string output = Play.Run("MainMenu", "click rate", "click site");
        // The market link ends in Application.bundleIdentifier, which is a fixed value in the
        // stub, so this expectation depends on it.
        Assert.Contains("open market://details?id=com.example.game", output);
        Assert.Contains("open http://www.example-studio.example/", output);
    }

    [Fact]
    public void NewsButtonOpensPushSceneWithItsAction()
    {
        string output = Play.Run("MainMenu", "click news", "wait 0.1", "click action");
        Assert.Contains("scene Push", output);
        Assert.Contains("news action", output);
    }

    [Fact]
    public void RemoveAdsIsRefusedAndHiddenOnceAdsAreOff()
    {
        // With ads on, the purchase is refused and the button stays visible. The flag on the
        // AdmobManager singleton is set directly, and the finally block restores it even if the
        // assertion fails.
        Assert.Contains("purchase admob refused", Play.Run("MainMenu", "click removeads"));
        Assert.True(Scene.Obj("removeads").activeSelf);
        AdmobManager.Instance.isAdvertsDisabled = true;
        try
        {
            Play.More("load MainMenu");
            Assert.False(Scene.Obj("removeads").activeSelf);
        }
        finally { AdmobManager.Instance.isAdvertsDisabled = false; }
    }

    [Fact]
    public void MapPointAndGoLeadToRoadWithChosenSkin()
    {
        // 1.2 s in Garage is needed for map_helper to appear. Opening the map hides it, and the
        // reload at the end checks that it stays hidden.
        Play.Run("Garage", "wait 1.2");
        Assert.True(Scene.Obj("map_helper").activeSelf);
        Play.More("click open_map", "wait 1.2");
        Assert.False(Scene.Obj("map_helper").activeSelf);
        PointEvent point = MapController.Instance.points[0];
        // Scene.At converts the first map point's world position for the tap. The tap must play
        // the focus sound and move the pointer to the point's x.
        string output = Play.More("tap " + Scene.At(point.transform.position), "wait 0.5");
        Assert.Contains("audio once focus", output);
        Assert.Equal(point.transform.position.x, Scene.Pos("pointer").x, 2);
        // 11.5 s after go, the skin number must equal point.type in three places: in
        // BufferManager, on the way to RoadLocation, and in the road controller's numSelectSkin.
        output = Play.More("click go", "wait 11.5");
        Assert.Equal(point.type, (int)BufferManager.GetVar(BufferManager.Vars.NumberSelectSkin));
        Assert.Contains("scene RoadLocation", output);
        Assert.Equal(point.type, SeweragePlayGroundController.Instance.numSelectSkin);
        Play.More("load Garage", "wait 1.2");
        Assert.False(Scene.Obj("map_helper").activeSelf);
    }

    [Fact]
    public void RoadReachesItsGoalAndLoadsTheSkinsScene()
    {
        Play.Run("MainMenu");
        // The skin number is written straight into BufferManager, so the road is reached without
        // the map.
        BufferManager.SetVar(BufferManager.Vars.NumberSelectSkin, 1);
        string output = Play.More("load RoadLocation", "wait 3.2");
        // maxCountParts is lowered only after the 3.2 s wait. Each pass presses the down arrow and
        // plays 1 s, stopping once the scene switch appears. That is at most 40 presses, or 40 s
        // of play.
        SeweragePlayGroundController.Instance.maxCountParts = 1;
        for (int i = 0; i < 40 && !output.Contains("scene MechanismsLocation"); i++) output += Play.More("key DownArrow", "wait 1");
        Assert.Contains("audio once din", output);
        Assert.Contains("scene MechanismsLocation", output);
    }

    [Fact]
    public void RepairedCarsOpenWinTableAndHintStaysOff()
    {
        Play.Run("AccidentLocation");
        // Each of the four parts is dragged from its own screen position to the screen position of
        // the object sharing its name.
        foreach (string name in new[] { "Wheel", "Door", "Bumper", "Hood" }) Play.More("drag " + Scene.At(Part(name).transform.position) + " " + Scene.At(Scene.Pos(name)));
        string output = Play.More("wait 7");
        Assert.Contains("audio once Win", output);
        // After 7 s the win table must sit at y 1, checked to one decimal. Reloading the scene
        // must then show the helper off.
        Assert.Equal(1, Scene.Pos("win_table").y, 1);
        Play.More("load AccidentLocation");
        Assert.False(Scene.Obj("helper").activeSelf);
    }

    [Fact]
    public void MechanismWiresThenGearsOpenWinTable()
    {
        Play.Run("MechanismsLocation", "wait 3.5");
        // Scene.Solve works through the objects prefixed wire1_ using each Wire's State. Its
        // output must include the gear music starting to loop.
        string output = Scene.Solve("wire1_", o => o.GetComponent<Wire>().State);
        Assert.Contains("audio play gears (loop)", output);
        Play.More("wait 8");
        // Three drags fill slots 1 to 3, and palette0 is used twice. Slot 3 must then show its
        // turning object.
        foreach (var (palette, slot) in new[] { ("palette0", "slot1"), ("palette1", "slot2"), ("palette0", "slot3") }) Scene.Drag(palette, Scene.Pos(slot));
        Assert.True(Scene.Obj("slot3_turning").activeSelf);
        Assert.Contains("audio once Win", Play.More("wait 13"));
        // Exactly one of the result scenes may be active after the win.
        Assert.Single(MachanismController.Instance.setResultScenes, o => o.activeSelf);
    }

    [Fact]
    public void PipelinesWinOnlyWhenEveryTubeLiesRight()
    {
        Play.Run("Pipelines", "wait 3.5");
        TubeObject last = Scene.Get<TubeObject>("tube1_14");
        if (last.State == 0) Play.More("tap " + Scene.At(last.transform.position), "wait 0.2");
        // Every tube except index 14 is solved first (indices 0 to 13, then 15). After 3 s the
        // game area must still be at y 0 and the last tube still active, so the board must not
        // count as won.
        Scene.Solve("tube1_", o => o.GetComponent<TubeObject>().State, Enumerable.Range(0, 14).Append(15).ToArray());
        Play.More("wait 3");
        Assert.Equal(0, Scene.Pos("game_area").y);
        Assert.True(last.IsActive);
        // Solving tube 14 alone must complete the win. Within 4.5 s the game area drops to y -10,
        // the fountain plays and the looping water sound starts.
        string output = Scene.Solve("tube1_", o => o.GetComponent<TubeObject>().State, 14) + Play.More("wait 4.5");
        Assert.Equal(-10, Scene.Pos("game_area").y, 1);
        Assert.True(Scene.Get<ParticleSystem>("fountain0").isPlaying);
        Assert.Contains("audio play water (loop)", output);
        Assert.Contains("audio once Win", output);
    }

    [Fact]
    public void TimerRunsDownToGameOver()
    {
        Play.Run("MainMenu", "click timed", "load Pipelines", "wait 30");
        // The assertions imply a run-down of about 60 s. At 30 s the ring is half full and the
        // arrow at 180°. After 61 s the ring is empty and red, and the game-over panel is at full
        // scale.
        Assert.Equal(0.5f, Scene.Get<Image>("timer_ring").fillAmount, 1);
        Assert.Equal(180f, Scene.Obj("timer_arrow").transform.eulerAngles.z, 1f);
        Assert.Contains("audio once ops", Play.More("wait 31"));
        Assert.Equal(0, Scene.Get<Image>("timer_ring").fillAmount, 2);
        Assert.Equal(1, Scene.Get<Image>("timer_ring").color.r, 2);
        Assert.Equal(1, Scene.Obj("game_over_panel").transform.localScale.x, 2);
        // With timeScale 0 the stub's deltaTime is 0. The settings panel can then reach scale 1
        // only through unscaled time, or through a time scale restored by the menu click.
        Assert.Equal(0, Time.timeScale);
        Play.More("click menu", "click settings", "wait 0.3");
        Assert.Equal(1, Scene.Obj("settings_panel").transform.localScale.x, 2);
    }

    [Fact]
    public void PuzzlePieceSnapsIntoItsSlot()
    {
        // The first drag drops piece0 at x -6, far from its slot, and it must stay there. The
        // second drag ends near the slot at (-2.2, 1.2), which snaps it to x -2. It must also mark
        // it placed and reset its sorting order to 0.
        Play.Run("Puzzle", "tap 0 -4", "drag -2.9 1.9 -6 3", "wait 0.5");
        Assert.Equal(-6, Scene.Pos("piece0").x, 1);
        Play.More("drag -6 -3 -2.2 1.2");
        PuzzleItemController piece = Scene.Get<PuzzleItemController>("piece0");
        Assert.True(piece.isPlaced);
        Assert.Equal(-2, Scene.Pos("piece0").x, 2);
        Assert.Equal(0, Scene.Get<SpriteRenderer>("piece0").sortingOrder);
    }

    [Fact]
    public void IdleRepairHintBlinksOutlinesAndOutlineUnPushesState()
    {
        // After 5.1 s idle the hint blinks the first part. Fifteen samples 0.03 s apart (0.45 s)
        // must show exactly two states: contour off with the default shader, and contour on with
        // the outline shader.
        Play.Run("AccidentLocation", "wait 5.1");
        Part hinted = AccidentLocationController.Instance.parts.First();
        HashSet<string> shaders = new HashSet<string>();
        for (int i = 0; i < 15; i++)
        {
            Play.More("wait 0.03");
            shaders.Add(hinted.Contour.enabled + " " + hinted.GetComponent<Renderer>().sharedMaterial?.shader.name);
        }
        Assert.Equal(new[] { "False Sprites/Default", "True EasySprite2D/Outline_EasyS2D" }, shaders.OrderBy(s => s));

        // The object is built by hand, with only a SpriteRenderer and Outline_UN. SetActive true
        // must give _isEnable 0 and false must give 1, each read after 0.04 s of play. Disabling
        // the component must leave 1.
        SpriteRenderer sprite = new GameObject("outlined").AddComponent<SpriteRenderer>();
        Outline_UN outline = sprite.gameObject.AddComponent<Outline_UN>();
        MaterialPropertyBlock block = new MaterialPropertyBlock();
        foreach (bool on in new[] { false, true })
        {
            outline.SetActive = on;
            Play.More("wait 0.04");
            sprite.GetPropertyBlock(block);
            Assert.Equal(on ? 0 : 1, block.GetFloat("_isEnable"));
        }
        outline.enabled = false;
        sprite.GetPropertyBlock(block);
        Assert.Equal(1, block.GetFloat("_isEnable"));
    }

    [Fact]
    public void LibraryCallsWork()
    {
        Play.Run("MechanismsLocation", "wait 1.5");
        // After 1.5 s the spinner must have turned to between 150° and 210°.
        Assert.InRange(Scene.Obj("spinner").transform.eulerAngles.z, 150, 210);
        MachanismController.Instance.brigAnimation.PlayAnimation();
        Assert.Equal(true, Scene.Get<Animator>("bridge").parameters["start"]);
        // The numbers match an orthographic size of 5 on the stub's 1280 by 720 screen. Half the
        // width is 5 × 1280 / 720 ≈ 8.89, so left is -8.89 and the full width is 17.78.
        Assert.Equal(-8.89f, PNGetScreen.left, 2);
        Assert.Equal(17.78f, PNGetScreen.width, 2);

        // Run starts a new scene, here Garage, for the checks of the map animator and the Spine
        // dog.
        Play.Run("Garage");
        Scene.Get<AnimationsMaps>("map").PlayAnimation(3);
        Assert.Equal(3, Scene.Get<Animator>("map").parameters["AnimNum"]);
        SkeletonAnimation dog = Scene.Get<SkeletonAnimation>("dog");
        dog.SetAnimation("Run", "Idle");
        Assert.Equal("Run", dog.state.current.name);
        Assert.Equal("Idle", dog.state.queued.Single().name);
        int[] deck = { 1, 2, 3, 4 };
        // Sorting the shuffled array checks that Shuffle keeps the same four elements.
        deck.Shuffle();
        Assert.Equal(new[] { 1, 2, 3, 4 }, deck.OrderBy(n => n));
        Assert.Contains(new[] { "a", "b" }.GetRandomItem(), new[] { "a", "b" });

        // Focused must return this blocker while the pointer is held down at (0, 0), and null once
        // it is released at (5, 5).
        BlockerTouchable blocker = new GameObject("blocker", typeof(BoxCollider2D), typeof(BlockerTouchable)).GetComponent<BlockerTouchable>();
        Host.Pointer(0, 0, true);
        Assert.Same(blocker, Rules.Focused());
        Host.Pointer(5, 5, false);
        Assert.Null(Rules.Focused());
    }
}
