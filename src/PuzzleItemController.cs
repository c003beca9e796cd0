/*
 * A puzzle piece dragged through EasyTouch. A touch start on this piece captures it and lifts its
 * sorting order, and while captured, Update moves it to the pointer and checks how far it is from
 * its parent's origin. Close enough completes the piece: it locks at the origin and raises the
 * static PuzzleItemCompleteEvent. Releasing an unplaced piece re-enables its collider, gives it a
 * smaller Z and tweens it to its placeholder.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PuzzleItemController : MonoBehaviour
{
    public delegate void CallBackOnComplete(PuzzleItemController item);

    public static event PuzzleItemController.CallBackOnComplete PuzzleItemCompleteEvent;

    public Collider2D thisCollider;

    public Transform placeholder;


    /// <summary>
    /// Limit on |x| + |y| of the local position, checked by chekForPlaced.
    /// </summary>
    private float minDeviation = 0.7f;

    /// <summary>
    /// Shared by all pieces; each release lowers it by 0.001, so the latest released piece gets the
    /// smallest Z.
    /// </summary>
    public static float lastZ = 0;

    public SpriteRenderer thisSpriteRenderer { get; private set; }
    public bool isCaptured { get; set; }
    public bool isPlaced { get; private set; }

   
    public void Start()
    {

        thisSpriteRenderer = GetComponent<SpriteRenderer>();
        thisCollider = GetComponent<Collider2D>();

        // The collider starts disabled, so the piece cannot be picked until a touch up or OnResume
        // enables it.
        thisCollider.enabled = false;
        transform.localPosition = Vector3.zero;
    }
    private void OnEnable()
    {
        EasyTouch.On_TouchStart += OnItemTouchStart;
        EasyTouch.On_TouchUp += OnTouchUp;
    }

    private void OnDisable()
    {
        EasyTouch.On_TouchStart -= OnItemTouchStart;
        EasyTouch.On_TouchUp -= OnTouchUp;

    }

    private void OnDestroy()
    {
        EasyTouch.On_TouchStart -= OnItemTouchStart;
        EasyTouch.On_TouchUp -= OnTouchUp;

    }
    
    private void OnPause()
    {
        if (!isPlaced)
        {
            thisCollider.enabled = false;
        }
    }

    private void OnResume()
    {
        if (!isPlaced)
        {
            thisCollider.enabled = true;
        }
    }

    private void OnItemTouchStart(Gesture gesture)
    {

        if (gesture.pickedObject == gameObject)
        {

            isCaptured = true;

            thisSpriteRenderer.sortingOrder = 6;

        }

        // Every piece disables its collider on any touch start, picked or not; OnTouchUp
        // re-enables it on unplaced pieces.
        thisCollider.enabled = false;

    }

    private void OnTouchUp(Gesture gesture)
    {

        isCaptured = false;

        if (!isPlaced)
        {
            thisCollider.enabled = true;

            thisSpriteRenderer.sortingOrder = 2;

            if (gesture.pickedObject == gameObject)
            {

                lastZ -= 0.001f;

                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, lastZ);

                // Only the released piece slides back toward its placeholder, keeping its Z. The tween
                // is linked to the placeholder, so it dies with that object.
                transform.DOMove(new Vector3(placeholder.position.x, placeholder.position.y, transform.position.z), 0.4f).SetLink(placeholder.gameObject);

            }

        }

    }


    private void CompleteItem()
    {

        isCaptured = false;

        isPlaced = true;

        // Snaps to the parent's origin and disables the collider, so a placed piece cannot be
        // picked again.
        transform.localPosition = Vector3.zero;

        thisCollider.enabled = false;

        thisSpriteRenderer.sortingOrder = 0;

        if (PuzzleItemCompleteEvent != null)
        {

            PuzzleItemCompleteEvent(this);

        }

    }

    private void chekForPlaced()
    {

        // Example: local (0.3, 0.3) sums to 0.6 < 0.7 and completes; (0.5, 0.3) sums to 0.8 and
        // does not.
        if (Mathf.Abs(transform.localPosition.x) + Mathf.Abs(transform.localPosition.y) < minDeviation)
        {

            CompleteItem();

        }

    }

    public void Update()
    {

        if (isCaptured)
        {

            // Needs a Camera.main; the piece keeps its own Z while following the pointer.
            Vector2 mousePos = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);

            transform.position = new Vector3(mousePos.x, mousePos.y, transform.position.z);

            chekForPlaced();

        }

    }
}
