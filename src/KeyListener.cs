using System;
using UnityEngine;

/// <summary>
/// Raises OnKeyPressed for each key pressed in the frame.
/// </summary>
public class KeyListener : MonoBehaviour
{
    public delegate void KeyCallback(KeyCode key);
    public static event KeyCallback OnKeyPressed;

    private void Update()
    {
        foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
        {
            if (Input.GetKeyDown(key) && OnKeyPressed != null)
            {
                OnKeyPressed(key);
            }
        }
    }
}
