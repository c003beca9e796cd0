/*
 * One car in the repair scene: it holds the target points, the parts and a Spine animal. It starts
 * the animal's loop after a random delay, and at the win it redraws the car on top and plays the
 * animal's finish animation.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class Car : MonoBehaviour {
    public PointPart[] partPoints;
    public Part[] parts;

    public Transform animalPositioninCar;
    public SkeletonAnimation animalAnimation;
    public Transform animalTransform;
    public SpriteRenderer frame;

    public PointPart[] GetPartsPoint {
        get => partPoints;
    }
    public Part[] GetParts {
        get => parts;
    }

    private void Start() {
        // The random 0.1 to 1 s delay means two cars do not begin their loops in the same frame.
        float r = Random.Range(0.1f, 1);

        animalAnimation.state.AddAnimation(0, "SoDeath", true, r);
    }

    /// <summary>
    /// Parts get order num and the frame num-1, so the frame stays just behind the parts; the
    /// animal is shifted -5 on z.
    /// </summary>
    public void UpSortingLayer(int num) {
        for(int i = 0; i < parts.Length; i++) {
            parts[i].NumSort = num;
        }

        frame.sortingOrder = num-1;
        animalTransform.position = animalTransform.position + new Vector3(0, 0, -5);
    }

    public void FinishAnimation() {

        // Plays Happy once, then loops HelpR, while the animal slides to its seat position in 0.5
        // s.
        animalAnimation.state.SetAnimation(0, "Happy", false);
        animalAnimation.state.AddAnimation(0, "HelpR", true, 0);

        animalTransform.DOMove(animalPositioninCar.transform.position, 0.5f);
    }

    private void Update() {

    }
}
