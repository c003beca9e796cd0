/*
 * Controls the Spine dog in the runner. It plays one-shot animations, swaps skeleton attachments
 * for water, toggles water and nitro particles, shifts sorting on lane changes, and casts a line
 * ahead to report obstacles to SeweragePlayGroundController. selectWaterRoad chooses the loop that
 * follows each one-shot: Slip2 on land and Idle on water. SwitchingToWater and OutOfTheWater flip
 * that flag along with the attachments and particles.
 */
using DG.Tweening;
using UnityEngine;
using Spine.Unity;
using Spine;

public class DogController : MonoBehaviour {
    public SpriteRenderer[] componentSR;
    public Transform target;
    public int idObstacles;
    public ParticleSystem fire;

    public SkeletonAnimation personageDog;

    public bool selectWaterRoad;

    public bool SelectWaterRoad {
        set {
            selectWaterRoad = value;
        }
    }

    private Tween callBack;

    public ParticleSystem[] fxWater;

    /// <summary>
    /// Sets the land state: water particles are off and Slip2 loops.
    /// </summary>
    public void Init() {
        fxWater[0].Stop();
        fxWater[1].Stop();
        personageDog.state.SetAnimation(0, "Slip2", true);
    }

    /// <summary>
    /// Each one-shot below replaces the current track 0 animation and queues the loop for the
    /// current surface.
    /// </summary>
    public void Collision() {
        personageDog.state.SetAnimation(0, "Collision", false);
        if(!selectWaterRoad) personageDog.state.AddAnimation(0, "Slip2", true, 0);
        else personageDog.state.AddAnimation(0, "Idle", true, 0);
    }

    public void Acceleration() {
        personageDog.state.SetAnimation(0, "Acceleration", true);
    }

    public void CollisionPool() {
        personageDog.state.SetAnimation(0, "CollisionPool", false);
        if(!selectWaterRoad) personageDog.state.AddAnimation(0, "Slip2", true, 0);
        else personageDog.state.AddAnimation(0, "Idle", true, 0);
    }

    public void Jump() {
        personageDog.state.SetAnimation(0, "Jump", false);
        if(!selectWaterRoad) personageDog.state.AddAnimation(0, "Slip2", true, 0);
        else personageDog.state.AddAnimation(0, "Idle", true, 0);
    }
    /// <summary>
    /// Replaces the attachments in four slots with "lilo" and empties the four blik slots;
    /// SkisClose puts back "Layer 5" and "blik".
    /// </summary>
    public void SkisOpen() {
        personageDog.skeleton.SetAttachment("Layer 13", "lilo");
        personageDog.skeleton.SetAttachment("Layer 24", "lilo");
        personageDog.skeleton.SetAttachment("Layer 12", "lilo");
        personageDog.skeleton.SetAttachment("Layer 25", "lilo");

        personageDog.skeleton.SetAttachment("blik1", null);
        personageDog.skeleton.SetAttachment("blik2", null);
        personageDog.skeleton.SetAttachment("blik3", null);
        personageDog.skeleton.SetAttachment("blik4", null);
    }
    public void SkisClose() {
        personageDog.skeleton.SetAttachment("Layer 13", "Layer 5");
        personageDog.skeleton.SetAttachment("Layer 24", "Layer 5");
        personageDog.skeleton.SetAttachment("Layer 12", "Layer 5");
        personageDog.skeleton.SetAttachment("Layer 25", "Layer 5");

        personageDog.skeleton.SetAttachment("blik1", "blik");
        personageDog.skeleton.SetAttachment("blik2", "blik");
        personageDog.skeleton.SetAttachment("blik3", "blik");
        personageDog.skeleton.SetAttachment("blik4", "blik");
    }
    public void Walk() {
        personageDog.state.SetAnimation(0, "Walk", false);
        if(!selectWaterRoad) personageDog.state.AddAnimation(0, "Slip2", true, 0);
        else personageDog.state.AddAnimation(0, "Idle", true, 0);
    }

    public void SwitchingToWater() {
        SkisOpen();
        // The Idle loop is queued, not set, so any animation still playing finishes first.
        personageDog.state.AddAnimation(0, "Idle", true, 0);
        selectWaterRoad = true;
        fxWater[0].Play();
        fxWater[1].Play();

    }
    /// <summary>
    /// Stops the particles and restores the land look; Slip2 is set directly and cuts off the
    /// current animation.
    /// </summary>
    public void OutOfTheWater() {
        fxWater[0].Stop();
        fxWater[1].Stop();
        selectWaterRoad = false;
        SkisClose();
        personageDog.state.SetAnimation(0, "Slip2", true);
    }

    /// <summary>
    /// A positive value raises every renderer by 8 orders, and zero or negative lowers it by 8.
    /// Calls must come in pairs to return to the start, for example 3 goes to 11 and back to 3.
    /// </summary>
    public void LineSorting(int value) {
        for(int i = 0; i < componentSR.Length; i++) {
            if(value > 0) {
                componentSR[i].sortingOrder += 8;
            }
            else {
                componentSR[i].sortingOrder -= 8;
            }
        }
    }
    public void PlayAnimation() {
    }

    public void NitroOff() {
        callBack.Kill();
        fire.maxParticles = 0;
    }
    /// <summary>
    /// Allows up to 50 fire particles and plays Acceleration, then after time seconds sets the
    /// limit back to 0. The callback is kept so NitroOff can cancel it early.
    /// </summary>
    public void Nitro(float time) {
        fire.maxParticles = 50;
        Acceleration();
        TweenCallback cl = (() => {
            fire.maxParticles = 0;
        });
        callBack = DOVirtual.DelayedCall(time, cl);
    }

    public void ChekLine(int num) {
        SeweragePlayGroundController.Instance.ChekLineRoadCar(num);
    }

    public void Process() {
        // Casts from target horizontally to x=0.1. A hit counts only if it is nearer than 1.4, not
        // on layer 8, and not the obstacle reported last, so each obstacle is reported once in a
        // row.
        RaycastHit2D ray = Physics2D.Linecast(target.position, new Vector2(0.1f, target.position.y));
        if(ray&&ray.distance< 1.4f&& ray.collider.gameObject.layer!=8&& ray.collider.gameObject.GetInstanceID() != idObstacles) {

            idObstacles = ray.collider.gameObject.GetInstanceID();

            SeweragePlayGroundController.Instance.ReactionToObstacles(ray.collider.gameObject);
        }
    }
}
