using UnityEngine;
using UnityEngine.EventSystems;

public class CanvasBlocker : MonoBehaviour
{
	/// <summary>
	/// Enabling the blocker raises this event with true, disabling it with false.
	/// </summary>
	public delegate void Callback(bool locked);
	public static event Callback OnCanvasLocked;

	public delegate void ActionCallback();
	public static event ActionCallback OnClick;

	void OnEnable ()
	{
		if (OnCanvasLocked != null) {
			OnCanvasLocked (true);
		}
	}
	void OnDisable()
	{
		if (OnCanvasLocked != null) {
			OnCanvasLocked (false);
		}
	}

	#region Life cycle methods

	/// <summary>
	/// Relays a blocker click to OnClick subscribers, such as SettingsPanel closing itself.
	/// </summary>
	public void Action(BaseEventData e)
	{
		if (OnClick != null) {
			OnClick ();
		}
	}
	#endregion Life cycle methods
		
}
