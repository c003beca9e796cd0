/*
 * Settings panel that scales open and closed with DOTween, with a blocker shown behind it while
 * open. OpenSettingsPannel toggles it, and a click on any CanvasBlocker closes it with animation.
 * Every change raises OnSettingsShown with the new state.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SettingsPanel : MonoBehaviour
{
    public delegate void Callback(bool is_shown);
    public static event Callback OnSettingsShown;

    public RectTransform pannel;
    public GameObject blocker;

    private bool pannel_shown = false;
    public float anim_duration = 0.2f;
    public Ease easing = Ease.InCubic;
    #region Life cycle methods
    public void OnEnable()
    {
        ShowPannel(false, false);
        CanvasBlocker.OnClick += OnBlockerClick;
    }
    public void OnDisable()
    {
        CanvasBlocker.OnClick -= OnBlockerClick;
    }
    private void OnBlockerClick()
    {
        ShowPannel(false, true);
    }
    #endregion Life cycle methods


    // animate
    private void ShowPannel(bool param, bool use_tween = true)
    {
        pannel_shown = param;
        if (use_tween)
        {
            pannel.DOScale(pannel_shown ? 1 : 0, anim_duration).SetEase(easing);
        }
        else
        {
            // Without a tween the scale is set to zero regardless of param; OnEnable relies on
            // this to start collapsed without animating.
            pannel.localScale = Vector3.zero;
        }
        blocker.SetActive(pannel_shown);

        if (OnSettingsShown != null)
        {
            OnSettingsShown(param);
        }
    }

    public void OpenSettingsPannel()
    {
        ShowPannel(!pannel_shown);
    }
}
