using UnityEngine;

public static class Vibration
{
    /// <summary>
    /// Handheld.Vibrate has no length of its own, so milliseconds only says how short a buzz is meant.
    /// </summary>
    public static void Vibrate(long milliseconds)
    {
        if (GameSettings.IsVibroEnabled())
        {
            Handheld.Vibrate();
        }
    }
}
