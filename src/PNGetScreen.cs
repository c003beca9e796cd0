/*
 * Converts between screen and world space, using a camera named "GUI Camera" if there is one and
 * Camera.main if not. The edge properties map the screen corners into world space.
 */
using UnityEngine;
using UnityEngine.UI;

public static class PNGetScreen
{
    private static string cameraName = "GUI Camera";

    public static Vector3 ScreenToWorldPoint(Vector3 point)
    {
        Camera currentCamera = Camera.main;
        // If several cameras have that name, the last one in the list is used.
        for (int i = 0; i < Camera.allCamerasCount; i++)
        {
            if (Camera.allCameras[i].name == cameraName)
            {
                currentCamera = Camera.allCameras[i];
            }
        }
        return currentCamera.ScreenToWorldPoint(point);
    }
    public static Vector2 WorldToScreenPoint(Vector3 point)
    {
        Camera currentCamera = Camera.main;
        for (int i = 0; i < Camera.allCamerasCount; i++)
        {
            if (Camera.allCameras[i].name == cameraName)
            {
                currentCamera = Camera.allCameras[i];
            }
        }
        // The Vector3 result becomes a Vector2, which drops the depth.
        return currentCamera.WorldToScreenPoint(point);
    }
    /// <summary>
    /// left and bottom come from screen pixel (0,0), and right and top come from the opposite
    /// corner (Screen.width, Screen.height).
    /// </summary>
    public static float left { get { return ScreenToWorldPoint(new Vector3(0, 0, 0)).x; } }
    public static float right { get { return ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)).x; } }
    public static float bottom { get { return ScreenToWorldPoint(new Vector3(0, 0, 0)).y; } }
    public static float top { get { return ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)).y; } }
    public static float width { get { return right - left; } }
    public static float height { get { return top - bottom; } }
}
