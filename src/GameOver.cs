/*
 * Shows or hides a game-over panel by scaling it with a DOTween ease, and plays a sound and pauses
 * music on each call. On enable the panel is snapped to zero scale without a tween. After a tween,
 * the blocker is set to the opposite of the panel state, and time can be frozen when hiding.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameOver : MonoBehaviour
{
	public bool usingTimeScale;

	public RectTransform pannel;

	private bool pannel_shown = true;
	public float anim_duration = .2f;
	public Ease easing = Ease.InCubic;

	public GameObject blocker;

	public void OnEnable()
	{
		ShowPannel(false, false);

		CanvasBlocker.OnClick += OnBlockerClick;
	}

	public void OnDisable()
	{
		CanvasBlocker.OnClick -= OnBlockerClick;
	}

	void OnBlockerClick()
	{
	}

	void ShowPannel(bool param, bool use_tween = true)
	{
		if (param){
			Time.timeScale = 1;
		}
		AudioController.PlaySound("ops");
		AudioController.PauseMusics(true);
		if (use_tween)
		{
			pannel.DOScale(pannel_shown ? 1 : 0, anim_duration).SetEase(easing).OnComplete(delegate(){
				pannel_shown = param;

				blocker.SetActive(!pannel_shown);

				if (!param && usingTimeScale)
					Time.timeScale = 0;
			});
		}
		else
		{
			// This path leaves pannel_shown and the blocker as they were.
			pannel.localScale = Vector3.zero;
		}
		
	}

	public void OpenSettingsPannel()
	{
		ShowPannel(!pannel_shown);
	}
}
