/*
 * Input handler that takes focus in InputManager on touch down and releases it on touch up. It
 * returns true from both handlers, so every touch counts as handled. The button hooks are empty.
 */
using UnityEngine;

public class BlockerTouchable : InputBase {

    public void ButtonUp()
    {
    }
    public void ButtonDown()
    {
    }
    public override bool OnTouchDown(Vector2 point)
    {
        ButtonDown();

        focus = true;
        InputManager.Instance.SetFocus(GetComponent<InputBase>());
        ButtonDown();

        return true;
    }

    public override bool OnTouchUp(Vector2 point)
    {
        ButtonUp();

        if (focus)
        {
            focus = false;
            InputManager.Instance.RemoveFocus(GetComponent<InputBase>());

            if (gameObject.GetComponent<Collider2D>().OverlapPoint(point))
            {
                ButtonUp();
            }
        }
        return true;
    }

   
}
