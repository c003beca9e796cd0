// Small working replacement for EasyTouch: touch start and touch up for the pointer. The object under the
// pointer (enabled collider on top) is picked at touch start and kept for that touch's up.
using UnityEngine;

public class Gesture
{
    public GameObject pickedObject;
}

public class EasyTouch : MonoBehaviour
{
    public delegate void TouchHandler(Gesture gesture);
    public static event TouchHandler On_TouchStart;
    public static event TouchHandler On_TouchUp;

    Gesture touch;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Collider2D picked = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            touch = new Gesture { pickedObject = picked ? picked.gameObject : null };
            On_TouchStart?.Invoke(touch);
        }
        else if (Input.GetMouseButtonUp(0) && touch != null)
        {
            On_TouchUp?.Invoke(touch);
            touch = null;
        }
    }
}
