/*
 * On each enable, starts an endless linear spin of direction × 360 degrees about Z every speed
 * seconds.
 */
using UnityEngine;
using DG.Tweening;

public class GearTestScript : MonoBehaviour
{
    public float direction = 0;

    public float speed;

    
    public void OnDisable()
    {

    }

    public void OnEnable()
    {
        transform.DORotate(new Vector3(0, 0, direction * 360), speed, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);
    }
}
