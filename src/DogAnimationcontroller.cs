/*
 * Plays the dog's Spine animations on track 0: either a walk-in followed by a looping idle, or a
 * lost sequence.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;

public class DogAnimationcontroller : MonoBehaviour
{
    public SkeletonAnimation dog;
    
    public void Init()
    {
        dog.state.SetAnimation(0, "StartWalkNew" , false);
        dog.state.AddAnimation(0, "DogIdie", true, 0);
    }

    public void PlayLostAnimation()
    {
        dog.state.SetAnimation(0, "DogArmored" , false);
        dog.state.AddAnimation(0,"DogJump" , false, 0);
        TweenCallback resetScript = delegate {
            SceneLoader.Instance.SwitchToScene(SceneLoader.Scenes.RoadLocation);                     
        };

        // The ten-second delay is fixed and runs apart from the queued animations, then the road
        // scene loads.
        DOVirtual.DelayedCall(10, resetScript);
    }
}
