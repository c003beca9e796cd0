using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public int sizeTime;
    public Image timerRing;
    public Transform arrow;


    private Tweener tweenCB;
    private Tweener tweenArrow;
    private Tweener tweenColor;

    public GameOver TimeIsOverTable;

    public Image TimerRing
    {

        get
        {

            return timerRing;

        }

        set
        {

            timerRing = value;

        }

    }

    public Transform GetArrow
    {

        get
        {

            return arrow;

        }

        set
        {

            arrow = value;

        }

    }

    public float AmountFloat
    {

        get
        {

            return timerRing.fillAmount;

        }

    }



    public void Amount(float value)
    {

        timerRing.fillAmount = value;

    }

    public void Init()
    {

        // A zero-duration tween sets the ring to pure green immediately.
        timerRing.DOColor(new Color32(0, 255, 0, 255), 0f).SetEase(Ease.Linear).SetLink(gameObject); ;
        timerRing.fillAmount = 1;

        // Puts the arrow just short of a full turn, matching a full ring at fill 1.
        arrow.rotation = Quaternion.Euler(0f, 0f, 359.1663f);

    }


    /// <summary>
    /// Runs the ring, the arrow and the colour down over sizeTime seconds; at zero the game-over panel
    /// opens.
    /// </summary>
    public void StartTimer()
    {

        tweenCB = DOTween.To(() => AmountFloat, Amount, 0f, sizeTime).SetEase(Ease.Linear).OnComplete(TimeIsOverTable.OpenSettingsPannel).SetLink(gameObject);
        tweenArrow = arrow.DORotate(Vector3.zero, sizeTime, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLink(gameObject);
        tweenColor = timerRing.DOColor(new Color32(255, 0, 0, 255), sizeTime).SetEase(Ease.Linear).SetLink(gameObject);

    }

    /// <summary>
    /// Kills all three tweens. Calling this before a start depends on Kill handling a null tweener.
    /// </summary>
    public void StopTimer()
    {

        tweenArrow.Kill();
        tweenCB.Kill();
        tweenColor.Kill();

    }
    
}
