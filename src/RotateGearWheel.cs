/*
 * StartRotate loops this object around Z by direction full turns every speed seconds until it is
 * destroyed.
 */
using UnityEngine;
using DG.Tweening;

public class RotateGearWheel : MonoBehaviour {

    public float direction;
    public float speed;

    public void StartRotate()
    {

        transform.DORotate(new Vector3(0f, 0f, direction*360), speed, RotateMode.WorldAxisAdd).SetEase(Ease.Linear).SetLoops(-1).SetLink(gameObject);

    }
}
