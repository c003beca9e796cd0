/*
 * A gear source button. Pressing it while active takes input focus and asks MachanismController to
 * spawn a gear of this object's type at its position. Releasing it destroys that gear through the
 * controller, and an active object outside the accepted box snaps back to where it was pressed.
 */
using UnityEngine;

public class GearObject : InputBase
{

    public int type;
    public bool isReady = false;
    private int sortNum = 0;
    private bool isActive = true;


    public bool IsReady
    {

        set
        {

            isReady = value;

        }

    }
    public bool IsActive
    {

        set
        {

            isActive = value;

        }

    }
    public void Init(Sprite sprite, int typeId)
    {
        isReady = false;
        type = typeId;
        gameObject.SetActive(true);
    }


    public void ButtonUp()
    {

        MachanismController.Instance.ReleaseGear();

    }

    public void ButtonDown()
    {

        MachanismController.Instance.Create(type, gameObject.transform.position);

    }

    /// <summary>
    /// The position saved on touch down. OnTouchUp restores it when the object lies outside the
    /// accepted box.
    /// </summary>
    private Vector2 tmpVector;

    public override bool OnTouchDown(Vector2 point)
    {

        if (isActive)
        {

            tmpVector = gameObject.transform.position;

            focus = true;

            InputManager.Instance.SetFocus(GetComponent<InputBase>());

            ButtonDown();
        }


        return true;

    }

    public override bool OnTouchUp(Vector2 point)
    {
        ButtonUp();

        if (isActive)
        {
            // The box is x in (-6, 6) and y in (-3, -1). Example: (7, -2) fails x < 6 and snaps
            // back, while (0, -2) passes all four tests and stays.
            if (!(gameObject.transform.position.x > -6f) || !(gameObject.transform.position.x < 6f) || !(gameObject.transform.position.y > -3f) || !(gameObject.transform.position.y < -1f))
            {
                gameObject.transform.position = tmpVector;
            }
        }

        if (focus)
        {

            focus = false;

            InputManager.Instance.RemoveFocus(GetComponent<InputBase>());

            if (gameObject.GetComponent<Collider2D>().OverlapPoint((Vector2)point))
            {

                ButtonUp();

            }

        }

        return true;

    }

}
