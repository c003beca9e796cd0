// Test helper: plays a scene through the host with typed commands and returns what was printed.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Globalization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static string Run(string scene, params string[] commands)
    {
        // Runs in Capture, so Boot output counts too. It first empties BufferManager's private
        // static "vars" dictionary through reflection so values set by an earlier test cannot leak
        // into this one.
        return Capture(() =>
        {
            ((IDictionary)typeof(BufferManager).GetField("vars", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            // A fixed seed keeps any use of UnityEngine.Random in the scene repeatable, so
            // asserted positions and choices are the same on every run.
            UnityEngine.Random.InitState(7);
            Host.Boot(scene);
            foreach (string command in commands) Host.Command(command);
        });
    }

    /// <summary>Continues the running scene.</summary>
    public static string More(params string[] commands)
    {
        // Unlike Run, this neither resets variables nor reboots, so the scene and state left by
        // the last Run carry on.
        return Capture(() => { foreach (string command in commands) Host.Command(command); });
    }

    /// <summary>
    /// Swaps Console.Out for a StringWriter so everything the host prints during the action is
    /// collected and returned.
    /// </summary>
    public static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // The finally restores the previous writer even when the action throws, in which case
        // nothing is returned and the exception propagates.
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}

static class Scene
{
    /// <summary>
    /// Enumerable.First throws InvalidOperationException when no object has this name, so a
    /// misspelt name fails the test at once.
    /// </summary>
    public static GameObject Obj(string name) { return System.Linq.Enumerable.First(Engine.Objects, o => o.name == name); }
    public static T Get<T>(string name) where T : class { return Obj(name).GetComponent<T>(); }
    public static Vector3 Pos(string name) { return Obj(name).transform.position; }
    /// <summary>
    /// Drops z and uses the invariant culture so a decimal point is always '.', e.g. (1.5, -2, 0)
    /// becomes "1.5 -2", the form tap and drag commands take.
    /// </summary>
    public static string At(Vector3 p) { return p.x.ToString(CultureInfo.InvariantCulture) + " " + p.y.ToString(CultureInfo.InvariantCulture); }

    /// <summary>Taps each tile until it reports state 0, as a player turns them.</summary>
    public static string Solve(string prefix, Func<GameObject, int> state, params int[] tiles)
    {
        string output = "";
        // With no tiles given it walks indices 0 to 15; the inner loop only ends once the tile
        // reports 0.
        foreach (int i in tiles.Length > 0 ? tiles : System.Linq.Enumerable.Range(0, 16))
        {
            while (state(Obj(prefix + i)) != 0) output += Play.More("tap " + At(Pos(prefix + i)), "wait 0.2");
        }
        return output;
    }

    /// <summary>
    /// Drags from the object's current position, read at call time, to the given world point.
    /// </summary>
    public static string Drag(string from, Vector3 to) { return Play.More("drag " + At(Pos(from)) + " " + At(to)); }
}
