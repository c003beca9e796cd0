// The host's part, which Unity plays for the real game: it creates the boot objects, builds each scene's
// objects when the stand-in loads it (Scenes.cs), runs the frames and takes typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>
    /// Simulated seconds per frame, so each frame advances time by a thirtieth of a second; the
    /// wait command divides its seconds by this to get a frame count.
    /// </summary>
    public const float FrameTime = 1f / 30;

    /// <summary>The scene's buttons, toggles and animation events by name, with the object that must be shown.</summary>
    static readonly Dictionary<string, (GameObject shown, Action action)> clicks = new Dictionary<string, (GameObject, Action)>();

    public static void Main(string[] args)
    {
        // With no argument the session starts in the MainMenu scene.
        Boot(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        // Commands are read until input ends or a line that is just "quit" once spaces are
        // trimmed.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Command(line);
        }
    }

    /// <summary>Starts afresh with the objects a boot scene holds, then loads the scene.</summary>
    public static void Boot(string scene)
    {
        // The engine is reset before anything is created, so a second Boot starts without objects
        // from the last session.
        Engine.Reset();
        // The builder is set before the first Load, so every scene loaded from here on is filled
        // in by Build.
        SceneManager.sceneBuilder = Build;
        GameObject camera = new GameObject("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        // The camera sits ten units back on z, so world points at z zero, as Pointer passes them,
        // lie in front of it.
        camera.transform.position = new Vector3(0, 0, -10);
        foreach (Type type in new[] { typeof(InputManager), typeof(KeyListener), typeof(SceneLoader), typeof(ScreenShotTaker) })
        {
            // These objects and the camera survive scene loads, like the contents of a boot scene;
            // each is named after its type.
            UnityEngine.Object.DontDestroyOnLoad(new GameObject(type.Name, type));
        }
        UnityEngine.Object.DontDestroyOnLoad(camera);
        Load(scene);
    }

    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // Two frames run after each load, so the new scene has been stepped before the next
        // command is read.
        Frames(2);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame(FrameTime);
    }

    public static void Command(string line)
    {
        // Runs of spaces are dropped, so the verb is the first word and rest holds the others
        // joined by single spaces, as scene, key and object names need.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        string rest = string.Join(" ", w.Skip(1));
        try
        {
            switch (w[0])
            {
                // A tap is a drag with no moves: press and release at the same point, two frames
                // in all.
                case "tap": Drag(Number(w[1]), Number(w[2]), Number(w[1]), Number(w[2]), 0); break;
                case "drag": Drag(Number(w[1]), Number(w[2]), Number(w[3]), Number(w[4]), 10); break;
                case "key":
                    Input.PressKey(Enum.Parse<KeyCode>(rest));
                    Frames(1);
                    break;
                case "click": Click(rest); break;
                // Seconds become frames, rounded, with at least one: "wait 0.5" runs 15 frames and
                // "wait 0" runs one.
                case "wait": Frames(Math.Max(1, (int)Math.Round(Number(rest) / FrameTime))); break;
                case "load": Load(rest); break;
                case "show": Show(rest); break;
                case "seed": UnityEngine.Random.InitState(int.Parse(rest)); break;
                default: Console.WriteLine("unknown command: " + w[0]); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            // Missing arguments, unparsable numbers and unknown key names end up here; the command
            // is skipped and the whole line is echoed.
            Console.WriteLine("bad command: " + line);
        }
    }

    /// <summary>
    /// Numbers use the invariant culture, so a dot is the decimal mark whatever the machine's
    /// locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>Press at the first world point, move over the given frames, release at the second.</summary>
    static void Drag(float x1, float y1, float x2, float y2, int moves)
    {
        Pointer(x1, y1, true);
        // Each move lands on an even step of the line: from x 0 to 5 with ten moves the held
        // pointer visits 0.5, 1.0 and so on up to 5.0, then is released there, twelve frames in
        // all. With zero moves the loop is skipped, so nothing divides by zero.
        for (int i = 1; i <= moves; i++) Pointer(x1 + (x2 - x1) * i / moves, y1 + (y2 - y1) * i / moves, true);
        Pointer(x2, y2, false);
    }

    /// <summary>Sets the pointer at a world point, held or not, and runs a frame.</summary>
    public static void Pointer(float x, float y, bool down)
    {
        // Positions are world units, turned into screen points through the main camera before they
        // reach the input.
        Input.SetPointer(Camera.main.WorldToScreenPoint(new Vector3(x, y)), down);
        Frames(1);
    }

    static void Click(string name)
    {
        // A name is refused when it was never registered in this scene or its shown object is
        // inactive in the hierarchy; a null shown object skips the visibility check.
        if (!clicks.TryGetValue(name, out var click)) Console.WriteLine("unknown name: " + name);
        else if (click.shown && !click.shown.activeInHierarchy) Console.WriteLine(name + " is hidden");
        else
        {
            // The action runs first, then one frame lets its effects play out.
            click.action();
            Frames(1);
        }
    }

    /// <summary>One line for each object of that name.</summary>
    static void Show(string name)
    {
        // Names need not be unique, so every match is printed, each on its own line.
        GameObject[] found = Engine.Objects.Where(o => o.name == name).ToArray();
        if (found.Length == 0) Console.WriteLine("unknown name: " + name);
        foreach (GameObject go in found)
        {
            Transform t = go.transform;
            // Rotation is the z angle with at most one decimal, so 90.25 prints as 90.3.
            string s = name + " active=" + go.activeInHierarchy + " pos=" + t.position + " scale=" + t.localScale + " rot=" + t.eulerAngles.z.ToString("0.#");
            SpriteRenderer r = go.GetComponent<SpriteRenderer>();
            if (r) s += " sprite=" + (r.sprite ? r.sprite.name : "none") + " order=" + r.sortingOrder;
            Image image = go.GetComponent<Image>();
            if (image) s += " sprite=" + (image.sprite ? image.sprite.name : "none") + " fill=" + image.fillAmount.ToString("0.##") + " color=" + image.color;
            Text text = go.GetComponent<Text>();
            if (text) s += " text=\"" + text.text + "\"";
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle) s += " on=" + toggle.isOn;
            SkeletonAnimation skeleton = go.GetComponent<SkeletonAnimation>();
            // The current animation comes first and the queued ones follow, joined by ">", as in
            // "idle>run".
            if (skeleton && skeleton.state.current != null) s += " anim=" + string.Join(">", new[] { skeleton.state.current }.Concat(skeleton.state.queued).Select(e => e.name));
            Animator animator = go.GetComponent<Animator>();
            if (animator) s += string.Concat(animator.parameters.Select(p => " " + p.Key + "=" + p.Value));
            Behaviour outline = (Behaviour)go.GetComponent<outline_res>() ?? go.GetComponent<Outline_UN>();
            // The outline state is printed only on sprite objects, together with the _isEnable
            // value read from the renderer's property block.
            if (outline && r)
            {
                MaterialPropertyBlock block = new MaterialPropertyBlock();
                r.GetPropertyBlock(block);
                s += " outline=" + (outline.enabled ? "on" : "off") + " _isEnable=" + block.GetFloat("_isEnable");
            }
            ParticleSystem particles = go.GetComponent<ParticleSystem>();
            if (particles) s += " playing=" + particles.isPlaying;
            Console.WriteLine(s);
        }
    }
}
