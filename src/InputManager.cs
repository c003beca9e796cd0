using UnityEngine;

/// <summary>
/// Turns the pointer into touches on InputBase objects. A press goes to the topmost one under the
/// pointer; moves and the release go to the one holding focus, or else the release to the one under it.
/// </summary>
public class InputManager : MonoBehaviour
{
    public static InputManager Instance;

    private InputBase focused;
    private Vector2 point;
    private Vector2 delta;

    private void Awake()
    {
        Instance = this;
    }

    public void SetFocus(InputBase input)
    {
        // The one losing focus to another hears of it.
        if (focused && focused != input)
        {
            focused.OnTouchExit(point);
        }
        focused = input;
    }

    public void RemoveFocus(InputBase input)
    {
        if (focused == input)
        {
            focused = null;
        }
    }

    /// <summary>
    /// The pointer's world movement since the last frame while it is held, zero otherwise.
    /// </summary>
    public Vector3 GetDeltaPosition()
    {
        return delta;
    }

    private InputBase UnderPoint()
    {
        Collider2D hit = Physics2D.OverlapPoint(point);
        return hit ? hit.GetComponent<InputBase>() : null;
    }

    private void Update()
    {
        Vector2 last = point;
        point = PNGetScreen.ScreenToWorldPoint(Input.mousePosition);
        delta = Vector2.zero;
        if (Input.GetMouseButtonDown(0))
        {
            InputBase input = UnderPoint();
            if (input) input.OnTouchDown(point);
        }
        else if (Input.GetMouseButton(0))
        {
            delta = point - last;
            if (focused) focused.OnTouchMove(point);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            InputBase input = focused ? focused : UnderPoint();
            if (input) input.OnTouchUp(point);
        }
    }
}
