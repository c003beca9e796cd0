/*
 * Drives the map Animator by writing the integer parameter AnimNum, which picks the map animation
 * to play.
 */
using DG.Tweening;
using UnityEngine;

public class AnimationsMaps : MonoBehaviour
{
    public static Animator _animator;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    public void Init()
    {
        
    }

    public void PlayAnimation(int number)
    {
        _animator.SetInteger("AnimNum",number);        
    }

    
}
