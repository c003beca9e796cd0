using System.Collections.Generic;

/// <summary>
/// Values handed from one scene to the next.
/// </summary>
public static class BufferManager
{
    public enum Vars
    {
        timer,
        numCar0,
        numCar1,
        NumberSelectSkin
    }

    private static readonly Dictionary<Vars, object> vars = new Dictionary<Vars, object>();

    /// <summary>
    /// Null while the value was never set.
    /// </summary>
    public static object GetVar(Vars key)
    {
        object value;
        vars.TryGetValue(key, out value);
        return value;
    }

    public static void SetVar(Vars key, object value)
    {
        vars[key] = value;
    }
}
