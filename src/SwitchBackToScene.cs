/*
 * Switches to the scene chosen in target_scene, using the default transition, when Escape is
 * pressed or Action is called.
 */
using System;
using UnityEngine;

public class SwitchBackToScene : MonoBehaviour 
{
	public SceneLoader.Scenes target_scene;

	/// <summary>
	/// The key handler is attached only while enabled, so a disabled object ignores Escape.
	/// </summary>
	private void OnEnable () 
	{
		KeyListener.OnKeyPressed += ProcessKey;
	}

	private void OnDisable () 
	{
		KeyListener.OnKeyPressed -= ProcessKey;
	}

	public void ProcessKey(KeyCode key)
	{
		if (key == KeyCode.Escape)
		{
			Action();
		}
	}

	public void Action()
	{
		SceneLoader.Instance.SwitchToScene(target_scene, SceneLoader.TransitionMethod.Default, -1f);
	}
}
