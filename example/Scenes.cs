// The host's scene builders: each creates the objects its scene file would hold and sets the fields its
// scripts read, with blank placeholder sprites. The game's own classes do all the work.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>
    /// Parent of the templates a scene's scripts take copies from; it is made inactive, so its
    /// children are inactive in the hierarchy and never run or draw themselves.
    /// </summary>
    static GameObject prefabs;

    static void Build(string scene)
    {
        // Names registered for the previous scene are dropped, so a click can only reach objects
        // of the scene just built.
        clicks.Clear();
        // Made before the scene's own builder runs, since RoadThing, Gear and the road's hit
        // effect parent their templates to it.
        prefabs = Obj("Prefabs");
        prefabs.SetActive(false);
        switch (scene)
        {
            case "MainMenu": MainMenu(); break;
            case "Garage": Garage(); break;
            case "RoadLocation": RoadLocation(); break;
            case "AccidentLocation": AccidentLocation(); break;
            case "MechanismsLocation": MechanismsLocation(); break;
            case "Pipelines": Pipelines(); break;
            case "Push": Push(); break;
            case "Puzzle": Puzzle(); break;
            default: Console.WriteLine("unknown scene: " + scene); break;
        }
    }

    static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, bool ui = false)
    {
        // UI objects get a RectTransform from the start, which the settings and quit panels cast
        // their transforms to.
        GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent) go.transform.parent = parent.transform;
        // The position is set after parenting and is in world space, so a child's coordinates are
        // absolute, not offsets from its parent.
        go.transform.position = new Vector3(x, y);
        return go;
    }

    static GameObject Ui(string name, GameObject parent = null) { return Obj(name, 0, 0, parent, true); }

    static SpriteRenderer Art(GameObject go, string sprite, float width = 1, float height = 1, int order = 0)
    {
        SpriteRenderer r = go.AddComponent<SpriteRenderer>();
        // Each sprite is blank, carrying only its name and size, and the name is what Show prints.
        r.sprite = new Sprite(sprite, width, height);
        r.sortingOrder = order;
        return r;
    }

    static void Box(GameObject go, float width, float height)
    {
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
    }

    /// <summary>
    /// A later registration under the same name replaces the earlier one.
    /// </summary>
    static void Click(string name, GameObject shown, Action action) { clicks[name] = (shown, action); }

    /// <summary>A button with the click sound; OnClick binds both to its onClick, as the scene does.</summary>
    static GameObject Button(string name, GameObject parent = null)
    {
        GameObject go = Ui(name, parent);
        go.AddComponent<ButtonClickSound>();
        return go;
    }

    static void OnClick(GameObject button, Action action)
    {
        ButtonClickSound sound = button.GetComponent<ButtonClickSound>();
        // The click name is the button object's name and the button itself must be shown; the
        // click sound plays before the action.
        Click(button.name, button, () => { sound.PlaySound(); action(); });
    }

    static Toggle Toggle(string name, GameObject parent, Action<bool> listener)
    {
        Toggle toggle = Ui(name, parent).AddComponent<Toggle>();
        // Clicks only flip isOn; this listener then receives the new value through onValueChanged.
        toggle.onValueChanged.AddListener(listener);
        return toggle;
    }

    static WinTable WinTable()
    {
        WinTable win = Obj("win").AddComponent<WinTable>();
        // The table starts twelve units below the centre, as a child of the win object.
        win.table = Obj("win_table", 0, -12, win.gameObject).transform;
        win.fx = Obj("win_fx", 0, 0, win.gameObject).AddComponent<ParticleSystem>();
        return win;
    }

    static Timer Timer()
    {
        Timer timer = Ui("timer").AddComponent<Timer>();
        // Each scene that calls this gets the same sizeTime of 60 and its own game over panel.
        timer.sizeTime = 60;
        timer.timerRing = Ui("timer_ring", timer.gameObject).AddComponent<Image>();
        timer.arrow = Ui("timer_arrow", timer.gameObject).transform;
        GameOver over = Ui("game_over").AddComponent<GameOver>();
        over.usingTimeScale = true;
        over.pannel = (RectTransform)Ui("game_over_panel", over.gameObject).transform;
        over.blocker = Ui("game_over_blocker", over.gameObject);
        timer.TimeIsOverTable = over;
        // The menu button sits inside the panel, so while the panel is hidden a click on "menu" is
        // refused as hidden.
        GameObject menu = Button("menu", over.pannel.gameObject);
        GameMode mode = menu.AddComponent<GameMode>();
        mode.target = SceneLoader.Scenes.MainMenu;
        OnClick(menu, mode.GoToScene);
        return timer;
    }

    static void MainMenu()
    {
        Obj("MainMenu").AddComponent<MainMenuController>();
        // Two buttons lead to the Garage: "free" with atTheTime false and "timed" with it true.
        foreach (bool timed in new[] { false, true })
        {
            GameObject button = Button(timed ? "timed" : "free");
            GameMode mode = button.AddComponent<GameMode>();
            mode.target = SceneLoader.Scenes.Garage;
            mode.atTheTime = timed;
            OnClick(button, mode.GoToScene);
        }

        GameObject blocker = Ui("blocker");
        CanvasBlocker canvasBlocker = blocker.AddComponent<CanvasBlocker>();
        // The blocker is registered directly rather than as a button, so clicking it plays no
        // click sound.
        Click("blocker", blocker, () => canvasBlocker.Action(null));
        SettingsPanel settings = Ui("settings_panel").AddComponent<SettingsPanel>();
        // The settings panel moves its own transform.
        settings.pannel = (RectTransform)settings.transform;
        settings.blocker = blocker;
        OnClick(Button("settings"), settings.OpenSettingsPannel);
        foreach (AudioToggle.Toggles type in Enum.GetValues(typeof(AudioToggle.Toggles)))
        {
            AudioToggle audio = null;
            // The listener is made before the AudioToggle exists; the lambda reads audio only when
            // it runs, so it sees the component assigned on the next line. Toggle names are the
            // enum names in lower case.
            Toggle toggle = Toggle(type.ToString().ToLower(), settings.gameObject, on => audio.Action(on));
            audio = toggle.gameObject.AddComponent<AudioToggle>();
            audio.ToggleType = type;
            Click(toggle.name, toggle.gameObject, () => toggle.isOn = !toggle.isOn);
        }
        List<Toggle> langs = new List<Toggle>();
        foreach (Languages.Language lang in Enum.GetValues(typeof(Languages.Language)))
        {
            LangToggle langToggle = null;
            // The listener ignores the new value, so SetLang runs for every toggle whose state
            // changes, off ones included; since the others are switched off first, the chosen
            // language's call comes last.
            Toggle toggle = Toggle("lang_" + lang, settings.gameObject, on => langToggle.SetLang());
            langToggle = toggle.gameObject.AddComponent<LangToggle>();
            langToggle.lang = lang;
            langs.Add(toggle);
            // A toggle group: the others switch off first, then the chosen one on.
            Click(toggle.name, toggle.gameObject, () =>
            {
                foreach (Toggle other in langs.Where(t => t != toggle)) other.isOn = false;
                toggle.isOn = true;
            });
        }
        GameObject flag = Ui("langbutton");
        flag.AddComponent<Image>();
        // Flag sprites follow the enum's name order, the same order the language toggles were made
        // in.
        flag.AddComponent<LangButton>().lang_array = Enum.GetNames(typeof(Languages.Language)).Select(l => new Sprite("flag_" + l)).ToArray();

        QuitMenu quit = Ui("quit_menu").AddComponent<QuitMenu>();
        // The raycaster sits on the quit menu object itself, beside its back image and panel.
        quit.PanelRaycaster = quit.gameObject.AddComponent<GraphicRaycaster>();
        quit.BackObject = Ui("quit_back", quit.gameObject);
        quit.BackPanel = quit.BackObject.AddComponent<Image>();
        quit.QuitMenuPanel = (RectTransform)Ui("quit_panel", quit.gameObject).transform;
        // Both answers live inside the quit panel, so they are refused while it is hidden.
        OnClick(Button("quit_ok", quit.QuitMenuPanel.gameObject), quit.OkPressed);
        OnClick(Button("quit_cancel", quit.QuitMenuPanel.gameObject), quit.CancelPressed);

        GameObject rate = Button("rate");
        OnClick(rate, rate.AddComponent<LikeButton>().Action);
        GameObject site = Button("site");
        OnClick(site, site.AddComponent<OpenURL>().Action);
        GameObject news = Button("news");
        OnClick(news, news.AddComponent<PNButton>().NewsBtn);
        GameObject removeAds = Button("removeads");
        OnClick(removeAds, removeAds.AddComponent<PurchaseButton>().Action);
    }

    static void Garage()
    {
        Obj("Garage").AddComponent<GarageController>();
        MapController map = Obj("MapController").AddComponent<MapController>();
        GameObject mapArt = Obj("map");
        // The Animator, AnimationsMaps and MapClips share one object, since MapClips reads the
        // Animator's parameters from its own object.
        mapArt.AddComponent<Animator>();
        map.mapsAnim = mapArt.AddComponent<AnimationsMaps>();
        mapArt.AddComponent<MapClips>();
        map.pointer = Art(Obj("pointer"), "pointer", 1, 1, 5).transform;
        map.btnBack = Button("back");
        // Back closes the map with the argument 0.
        OnClick(map.btnBack, () => map.CloseMap(0));
        map.btnGo = Button("go");
        OnClick(map.btnGo, map.Go);
        OnClick(Button("open_map"), map.OpenMap);
        GameObject icon = Button("map_icon");
        BtnMapClick mapClick = icon.AddComponent<BtnMapClick>();
        mapClick.isEnabled = true;
        mapClick.mapAnimation = map.mapsAnim;
        OnClick(icon, mapClick.ClickToMap);
        map.points = new PointEvent[4];
        for (int i = 0; i < map.points.Length; i++)
        {
            // Four points zigzag across the map: x runs -5, -1.5, 2, 5.5 and y alternates 1, -1,
            // 1, -1.
            GameObject point = Obj("point" + i, -5 + i * 3.5f, i % 2 == 0 ? 1 : -1);
            Box(point, 1.2f, 1.2f);
            map.points[i] = point.AddComponent<PointEvent>();
            map.points[i].spriteObj = Art(point, "point", 1, 1, 2);
            // Each point's helper sits one unit above it, as its child.
            map.points[i].helper = Obj("point" + i + "_helper", point.transform.position.x, point.transform.position.y + 1, point);
        }
        map.spritesMapPoints = new[] { new Sprite("accident"), new Sprite("mechanism"), new Sprite("pipelines") };
        GameObject dog = Obj("dog", -6, -3);
        // The SkeletonAnimation is added before the controller so the controller's dog field can
        // be pointed at it.
        dog.AddComponent<SkeletonAnimation>();
        map.dog = dog.AddComponent<DogAnimationcontroller>();
        map.dog.dog = dog.GetComponent<SkeletonAnimation>();
        map.helper = Obj("map_helper");
        map.FXEnd = Obj("fx_end").AddComponent<ParticleSystem>();
        // No click is registered for back_key; only its target scene, MainMenu, is set.
        Obj("back_key").AddComponent<SwitchBackToScene>().target_scene = SceneLoader.Scenes.MainMenu;
    }

    /// <summary>
    /// Fires the map clips' animation events one second after a clip starts, unless another clip starts
    /// first, as the clips would: the idle clip (0) shows the hint, the open clip (1) ends in SelectMap and
    /// the close clip (2) in PlayLostAnimation.
    /// </summary>
    class MapClips : MonoBehaviour
    {
        object last;
        Tween pending;

        void Update()
        {
            // The parameter is read as a boxed object; while AnimNum is missing both clip and last
            // stay null and nothing happens.
            GetComponent<Animator>().parameters.TryGetValue("AnimNum", out object clip);
            if (Equals(clip, last)) return;
            last = clip;
            // Any pending event is killed first, so a clip that changes within the second never
            // fires the earlier clip's event.
            pending.Kill();
            // The delayed calls use scaled time, as the last argument is false, and are linked to
            // this object so they are killed with it.
            if (Equals(clip, 0)) pending = DOVirtual.DelayedCall(1, MapController.Instance.HelperActive, false).SetLink(gameObject);
            if (Equals(clip, 1)) pending = DOVirtual.DelayedCall(1, MapController.Instance.SelectMap, false).SetLink(gameObject);
            if (Equals(clip, 2)) pending = DOVirtual.DelayedCall(1, MapController.Instance.PlayLostAnimation, false).SetLink(gameObject);
        }
    }

    static GameObject RoadThing(string name, string tag, RoadObject.roadFacilities type = RoadObject.roadFacilities.barriers)
    {
        // Road templates go under the inactive prefabs holder.
        GameObject go = Obj(name, 0, 0, prefabs);
        go.tag = tag;
        Box(go, 1, 1);
        RoadObject road = go.AddComponent<RoadObject>();
        road.componentSR = Art(go, name);
        road.type = type;
        // Both "horizontalObstacles" and "horizontalObstacles2" count as horizontal;
        // "solidObstacles", "part" and the other tags do not.
        road.horisontal = tag.StartsWith("horizontal");
        return go;
    }

    static RoadSegment Segment(string name, float x, string look)
    {
        GameObject go = Obj(name, x, 0);
        // A segment is 20 by 10 units, drawn at order -10, behind the other art.
        Art(go, look, 20, 10, -10);
        RoadSegment segment = go.AddComponent<RoadSegment>();
        // One look per skin, in skin order: for "road" these are road_city, road_factory and
        // road_river.
        segment.skins = new[] { "city", "factory", "river" }.Select(skin => new Sprite(look + "_" + skin, 20, 10)).ToArray();
        return segment;
    }

    static void RoadLocation()
    {
        SeweragePlayGroundController road = Obj("Road").AddComponent<SeweragePlayGroundController>();
        road.icons = new[] { new Sprite("icon_accident"), new Sprite("icon_mechanism"), new Sprite("icon_pipelines") };
        road.icon = Ui("icon").AddComponent<Image>();
        road.panelParts = Obj("parts_panel", -7, 4).transform;
        road.countPartsText = Ui("parts_count").AddComponent<Text>();
        road.helperBtn1 = Obj("helper_up");
        road.helperBtn2 = Obj("helper_down");
        GameObject hit = Obj("fx_hit", 0, 0, prefabs);
        hit.AddComponent<ParticleSystem>();
        // The hit effect is a template under prefabs, not a live object.
        road.fxParticleSystems = new[] { hit };
        road.finishEfects = Obj("finish_fx").AddComponent<ParticleSystem>();
        road.nitro = RoadThing("nitro", "nitro", RoadObject.roadFacilities.accelerator);
        // Three skins, each with its own template objects; the obstacle and buoy names repeat from
        // skin to skin, the part names do not.
        road.arrayRoadObjects = new SeweragePlayGroundController.roadObjects[3];
        for (int skin = 0; skin < 3; skin++)
        {
            road.arrayRoadObjects[skin] = new SeweragePlayGroundController.roadObjects
            {
                nameType = "skin" + skin,
                obstaclePrefabs = new[] { RoadThing("barrier", "solidObstacles"), RoadThing("puddle", "horizontalObstacles", RoadObject.roadFacilities.pitpuddle), RoadThing("ramp", "horizontalObstacles2", RoadObject.roadFacilities.hole) },
                waterobjects = new[] { RoadThing("buoy", "waterObject", RoadObject.roadFacilities.bucket) },
                // Skin 0 holds the parts of each car, the other skins one set.
                partsPrefabs = Enumerable.Range(0, skin == 0 ? 2 : 1).Select(set => new SeweragePlayGroundController.setParts
                {
                    parts = new[] { RoadThing("part" + skin + "_" + set + "a", "part"), RoadThing("part" + skin + "_" + set + "b", "part") }
                }).ToArray()
            };
        }
        // Two segments of each kind, 20 units wide and placed at x 0 and 20, so they meet end to
        // end.
        road.segments = new[] { Segment("road0", 0, "road"), Segment("road1", 20, "road") };
        road.waters = new[] { Segment("water0", 0, "water"), Segment("water1", 20, "water") };

        GameObject dogObject = Obj("dog", -8, -0.81f);
        // The dog's object is put on layer 8 before its scripts are added.
        dogObject.layer = 8;
        DogController dog = dogObject.AddComponent<DogController>();
        dog.componentSR = new[] { Art(dogObject, "dog", 1, 1, 5) };
        dog.target = Obj("dog_target", -7, -0.81f, dogObject).transform;
        dog.fire = Obj("dog_fire", -8, -0.81f, dogObject).AddComponent<ParticleSystem>();
        dog.personageDog = dogObject.AddComponent<SkeletonAnimation>();
        dog.fxWater = new[] { Obj("splash0", 0, 0, dogObject).AddComponent<ParticleSystem>(), Obj("splash1", 0, 0, dogObject).AddComponent<ParticleSystem>() };
        road.dog = dog;
        road.statRoadSpeed = 5;
        road.maxRoadSpeed = 10;
        road.speedRoad = 5;
        road.speedWater = 7;
        // Four lane heights, top to bottom, 1.2 units apart.
        road.roadLines = new[] { 0.3f, -0.9f, -2.1f, -3.3f };
        road.partsCar = new List<GameObject>();
        road.numberCars = new List<int> { 0, 1 };
        road.panelPause = Obj("pause");
        road.timer = Timer();
        road.waterSound = Obj("water_sound").AddComponent<AudioSource>();
        road.waterSound.clip = new AudioClip { name = "water" };
        foreach (int value in new[] { -1, 1 })
        {
            // Value -1 is the upper button at y 2 and 1 the lower at y -2, both at x 7.5.
            GameObject lane = Obj(value < 0 ? "lane_up" : "lane_down", 7.5f, value < 0 ? 2 : -2);
            // Drawn at order 20 above the road and given a collider, so taps at their positions
            // hit them.
            Art(lane, lane.name, 2, 2, 20);
            Box(lane, 2, 2);
            BtnClickDog button = lane.AddComponent<BtnClickDog>();
            button.value = value;
            button.dog = dog;
        }
    }

    static Car Car(int number, float x, params string[] names)
    {
        GameObject go = Obj("car" + number, x, 1);
        Car car = go.AddComponent<Car>();
        // The frame, seat and animal share the car's x; the seat is at y 1.5 and the animal at
        // 3.5, in world units.
        car.frame = Art(Obj("car" + number + "_frame", x, 1, go), "car" + number, 4, 2, 1);
        car.animalPositioninCar = Obj("car" + number + "_seat", x, 1.5f, go).transform;
        car.animalTransform = Obj("car" + number + "_animal", x, 3.5f, go).transform;
        car.animalAnimation = car.animalTransform.gameObject.AddComponent<SkeletonAnimation>();
        // Slots sit two units apart around the car: for car 0 at x -3 they are at -4 and -2.
        car.partPoints = names.Select((name, i) => Slot(Obj(name, x - 1 + 2 * i, 1.5f, go), name + "_slot", 2).AddComponent<PointPart>()).ToArray();
        car.parts = names.Select((name, i) =>
        {
            // Loose parts lie lower, at y -2 and three units apart: -4.5 and -1.5 for car 0. Each
            // has the same object name as its slot, so Show prints both; the slot's sprite carries
            // a "_slot" suffix.
            GameObject part = Slot(Obj(name, x - 1.5f + 3 * i, -2, go), name, 3);
            Box(part, 1, 1);
            Part loose = part.AddComponent<Part>();
            loose.spriteObj = part.GetComponent<SpriteRenderer>();
            return loose;
        }).ToArray();
        return car;
    }

    /// <summary>Art with an outline that the repair hint switches on.</summary>
    static GameObject Slot(GameObject go, string sprite, int order)
    {
        Art(go, sprite, 1, 1, order);
        // The outline starts disabled, so Show reports outline=off until the hint turns it on.
        go.AddComponent<outline_res>().enabled = false;
        return go;
    }

    static void AccidentLocation()
    {
        AccidentLocationController accident = Obj("Accident").AddComponent<AccidentLocationController>();
        accident.cars = new[] { Car(0, -3, "Wheel", "Door"), Car(1, 3, "Bumper", "Hood") };
        // The parts list starts empty.
        accident.parts = new List<Part>();
        accident.table = WinTable();
        accident.timer = Timer();
        accident.panelPause = Obj("pause");
        accident.helper = Obj("helper");
    }

    /// <summary>
    /// The tile look repeats by column: columns 0 and 2 are corners, 1 is straight and 3 a cross.
    /// </summary>
    static readonly string[] tiles = { "Corner", "Straight", "Corner", "Cross" };

    /// <summary>Sixteen tiles in a 4 by 4 grid.</summary>
    static T[] Tiles<T>(string name, GameObject parent) where T : Component
    {
        return Enumerable.Range(0, 16).Select(i =>
        {
            // Column is i % 4 and row i / 4, 1.33 apart from the top left at (-3, 2): tile 6 lands
            // in column 2, row 1, at (-0.34, 0.67).
            GameObject tile = Obj(name + i, -3 + i % 4 * 1.33f, 2 - i / 4 * 1.33f, parent);
            Art(tile, tiles[i % 4], 1.2f, 1.2f, 2);
            Box(tile, 1.2f, 1.2f);
            return tile.AddComponent<T>();
        }).ToArray();
    }

    static GameObject Gear(string name, string tag, float x, float y, GameObject parent)
    {
        GameObject gear = Obj(name, x, y, parent);
        gear.tag = tag;
        // The tag doubles as the sprite name, drawn at order 4.
        Art(gear, tag, 1, 1, 4);
        return gear;
    }

    static void MechanismsLocation()
    {
        MachanismController mechanism = Obj("Mechanism").AddComponent<MachanismController>();
        mechanism.gameArea = Obj("game_area");
        GameObject area = Obj("horisontal_area", 0, 0, mechanism.gameArea);
        mechanism.horisontalArea = area.transform;
        mechanism.arraySetWire = Enumerable.Range(0, 2).Select(n =>
        {
            SetWire set = Obj("wires" + n, 0, 0, area).AddComponent<SetWire>();
            // Both wire sets lay their sixteen tiles on the same grid, under the same area.
            set.SetWireObject = Tiles<Wire>("wire" + n + "_", set.gameObject);
            set.falseElectroWine = new[] { Obj("spark_off" + n, 4, 2, set.gameObject) };
            set.trueElectroWine = new[] { Obj("spark_on" + n, 4, 2, set.gameObject) };
            // Of each set's two sparks the off one starts shown and the on one hidden.
            set.trueElectroWine[0].SetActive(false);
            return set;
        }).ToArray();

        // The gear section waits beside the wires until the area scrolls 19 units left.
        string[] tags = { "gear_small", "gear_small", "gear_big", "gear_small" };
        mechanism.gearObjects = tags.Select((tag, i) =>
        {
            // x is 19 - 4 + 1.5i, giving 15, 16.5, 18 and 19.5, all at y 1.
            GameObject slot = Gear("slot" + i, tag, 19 - 4 + i * 1.5f, 1, area);
            GearWheel wheel = slot.AddComponent<GearWheel>();
            wheel.speed = 2;
            // Neighbouring gears turn opposite ways: 1, -1, 1, -1.
            wheel.direction = i % 2 == 0 ? 1 : -1;
            wheel.rotateObject = Obj("slot" + i + "_turning", slot.transform.position.x, 1, slot);
            wheel.staticObject = Obj("slot" + i + "_placed", slot.transform.position.x, 1, slot);
            wheel.rotateObject.SetActive(false);
            wheel.staticObject.SetActive(false);
            // Only the first slot starts ready, rotating and first; only the last has end set.
            wheel.isRedy = wheel.isRotate = wheel.first = i == 0;
            wheel.end = i == tags.Length - 1;
            return wheel;
        }).ToArray();
        Obj("gear_set", 0, 0, area).AddComponent<SetGearWheel>().setGearWheel = mechanism.gearObjects;
        // A palette's type is an index into these templates: 0 small, 1 big.
        mechanism.gearPrefabs = new[] { Gear("gear_small", "gear_small", 0, 0, prefabs), Gear("gear_big", "gear_big", 0, 0, prefabs) };
        for (int type = 0; type < 2; type++)
        {
            // Palettes sit at x 17 and 21, y -3.5, each tagged like its template.
            GameObject palette = Gear("palette" + type, mechanism.gearPrefabs[type].tag, 19 - 2 + type * 4, -3.5f, area);
            Box(palette, 1, 1);
            palette.AddComponent<GearObject>().type = type;
        }

        mechanism.finishTable = WinTable();
        mechanism.timer = Timer();
        mechanism.panelPause = Obj("pause");
        mechanism.setResultScenes = new[] { Obj("result0"), Obj("result1") };
        // Both result objects start hidden.
        foreach (GameObject result in mechanism.setResultScenes) result.SetActive(false);
        GameObject bridge = Obj("bridge");
        bridge.AddComponent<Animator>();
        mechanism.brigAnimation = bridge.AddComponent<AnimationControllerBridge>();
        mechanism.helper = Obj("helper");
        // helper starts hidden; helper_swap is left active.
        mechanism.helper.SetActive(false);
        mechanism.helper_swap = Obj("helper_swap");
        mechanism.wheel = Obj("wheel", 6, 3).AddComponent<RotateGearWheel>();
        mechanism.wheel.direction = 1;
        mechanism.wheel.speed = 4;
        mechanism.gearRoattion = Obj("gear_sound").AddComponent<AudioSource>();
        mechanism.gearRoattion.clip = new AudioClip { name = "gears" };
        GearTestScript spinner = Obj("spinner", 7, -3).AddComponent<GearTestScript>();
        spinner.direction = 1;
        spinner.speed = 3;
    }

    static void Pipelines()
    {
        PipelinesPlayGroundController pipes = Obj("Pipelines").AddComponent<PipelinesPlayGroundController>();
        pipes.gameArea = Obj("game_area");
        pipes.arraySetTube = Enumerable.Range(0, 2).Select(n =>
        {
            SetTube set = Obj("tubes" + n, 0, 0, pipes.gameArea).AddComponent<SetTube>();
            set.SetTubeObject = Tiles<TubeObject>("tube" + n + "_", set.gameObject);
            return set;
        }).ToArray();
        pipes.fxFontan = new[] { Obj("fountain0", -4, -4).AddComponent<ParticleSystem>(), Obj("fountain1", 4, -4).AddComponent<ParticleSystem>() };
        pipes.finishTable = WinTable();
        pipes.panelPause = Obj("pause");
        pipes.timer = Timer();
        pipes.helper = Obj("helper");
        // The helper starts hidden.
        pipes.helper.SetActive(false);
        pipes.water = Obj("water_sound").AddComponent<AudioSource>();
        pipes.water.clip = new AudioClip { name = "water" };
    }

    static void Push()
    {
        GameObject action = Button("action");
        OnClick(action, action.AddComponent<PNButton>().ActionBtn);
        GameObject back = Button("back");
        SwitchBackToScene switchBack = back.AddComponent<SwitchBackToScene>();
        switchBack.target_scene = SceneLoader.Scenes.MainMenu;
        OnClick(back, switchBack.Action);
    }

    /// <summary>Two picture pieces, each in its slot, with a placeholder beside the picture.</summary>
    static void Puzzle()
    {
        Obj("EasyTouch").AddComponent<EasyTouch>();
        for (int i = 0; i < 2; i++)
        {
            // Slots and their pieces sit at x -2 and 2, y 1; each piece's placeholder is at x -6
            // or 6, y -3.
            GameObject slot = Obj("slot" + i, -2 + 4 * i, 1);
            GameObject piece = Obj("piece" + i, -2 + 4 * i, 1, slot);
            Art(piece, "piece" + i, 2, 2, 2);
            Box(piece, 2, 2);
            piece.AddComponent<PuzzleItemController>().placeholder = Obj("placeholder" + i, -6 + 12 * i, -3).transform;
        }
    }
}
