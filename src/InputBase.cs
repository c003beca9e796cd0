using UnityEngine;

/// <summary>
/// Base of everything that takes touches from InputManager. Each handler returns true when it used the
/// touch.
/// </summary>
public class InputBase : MonoBehaviour
{
    protected bool focus;

    public virtual bool OnTouchDown(Vector2 point) { return false; }
    public virtual bool OnTouchUp(Vector2 point) { return false; }
    public virtual bool OnTouchMove(Vector2 point) { return false; }
    public virtual bool OnTouchExit(Vector2 point) { return false; }
}
