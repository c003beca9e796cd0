// Test helper: plays a scene through the host with typed commands and returns what was printed.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static string Run(string scene, params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            ((IDictionary)typeof(BufferManager).GetField("vars", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            UnityEngine.Random.InitState(7);
            Host.Boot(scene);
            foreach (string command in commands) Host.Command(command);
        }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>Continues the running scene.</summary>
    public static string More(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { foreach (string command in commands) Host.Command(command); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
