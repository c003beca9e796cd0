/*
 * Caches the Animator in Awake, and PlayAnimation sets its "start" bool.
 */
using UnityEngine;

public class AnimationControllerBridge : MonoBehaviour
{


    private static Animator _animator;

    private void Awake()
    {

        _animator = GetComponent<Animator>();

    }

    public void Init()
    {

    }

    public void PlayAnimation()
    {

        _animator.SetBool("start", true);

    }

}
