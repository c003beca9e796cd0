/*
 * A persistent object that saves a screenshot when KeyListener reports F12. It listens only while
 * enabled.
 */
using System;
using UnityEngine;

public class ScreenShotTaker : MonoBehaviour 
{
	public const KeyCode CaptureButton = KeyCode.F12;
	[Header("Use F12 to save screenshot in Assets folder")]
	public int ScreenshotSize = 2;

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	private void Start () 
	{
	}

	private void OnEnable () 
	{
		KeyListener.OnKeyPressed += TakeScreenShot;
	}

	private void OnDisable () 
	{
		KeyListener.OnKeyPressed -= TakeScreenShot;
	}

	public void TakeScreenShot(KeyCode key)
	{
		if (key == CaptureButton)
		{
			print("Screenshot taken");
			// Times have no zero padding, so 9:05:07 gives "Sccreenshot_9-5-7.png", and two
			// captures in the same second share one file name.
			string dateName = DateTime.Now.Hour.ToString() + "-" + DateTime.Now.Minute.ToString() + "-" + DateTime.Now.Second.ToString();
			Application.CaptureScreenshot("Sccreenshot_" + dateName + ".png", ScreenshotSize);
		}
	}
}
