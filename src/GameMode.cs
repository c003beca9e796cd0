/*
 * Button handler that restores normal time, records in BufferManager whether this mode is timed,
 * then switches to the configured scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameMode : MonoBehaviour
{	
	//setup in editor
	public SceneLoader.Scenes target;

	public bool atTheTime;

	public void GoToScene()
	{
		Time.timeScale = 1f;

		if (atTheTime)
			BufferManager.SetVar(BufferManager.Vars.timer,true);
		else
			BufferManager.SetVar(BufferManager.Vars.timer,false);

		SceneLoader.Instance.SwitchToScene(target);
	}

}
