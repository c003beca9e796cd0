/*
 * A rotatable wire tile. Unless it is static or has no sprite, Init gives it its index and turns
 * it by a random 1 to 3 quarter turns after 2 s, taking the state from the sprite name. Each press
 * adds a quarter turn and updates the state. When a press leaves the state at 0, the controller is
 * asked to check for a win, since SetWire.Win needs 0 on every wire.
 */
using UnityEngine;
using DG.Tweening;

public class Wire : InputBase
{

    public SpriteRenderer _spriteRenderer;

    public int number;
    public int Number
    {
        set
        {
            number = value;
        }

    }

    /// <summary>
    /// Quarter-turn offset: Cross stays 0, while a press wraps Straight at 2 and other sprites at
    /// 4.
    /// </summary>
    public int state;
    /// <summary>
    /// Blocks presses while a rotation tween runs; the tween's completion sets it back to true.
    /// </summary>
    public bool isActive;
    public bool IsActive
    {
        get
        {

            return isActive;

        }
        set
        {

            isActive = value;

        }

    }
    public int State
    {

        get
        {

            return state;

        }

    }



    public bool _static;

    void Start()
    {


    }

    public void Init(int num)
    {
        number = num;
        _spriteRenderer = GetComponent<SpriteRenderer>();
        if (!_static && _spriteRenderer.sprite)
        {

            // The int Range excludes 4, so the start turn is 1, 2 or 3 quarter turns.
            var num1 = Random.Range(1, 4);

            ChackState(num1);

            isActive = false;
        }

    }

    public void ChackState(int num)
    {
        if (_spriteRenderer.sprite.name == "Cross")
        {

            state = 0;

        }
        else if (_spriteRenderer.sprite.name == "Straight")
        {

            // Two turns of a Straight count as state 0. Example: num 3 leaves state 3, and the
            // next press makes it 4, which wraps to 0.
            if (num == 2)
            {

                state = 0;

            }
            else
            {

                state = num;

            }

        }
        else
        {

            state = num;

        }
        gameObject.transform.DORotate(new Vector3(0f, 0f, gameObject.transform.eulerAngles.z + 90 * num), 1f).SetDelay(2f).OnComplete(() =>
        {

            isActive = true;

            // Only the wire numbered 14 shows the hint, and only while hints are enabled.
            if(number == 14 && !MachanismController.Instance.HelperIsDeActive)
            {

               MachanismController.Instance.HelperEnabled(true, transform.position);

            }

        }).SetLink(gameObject);


    }

    public void ButtonUp()
    {


        print("up");

    }

    public void ButtonDown()
    {

        // Any press hides the hint.
        MachanismController.Instance.HelperEnabled(false, Vector2.zero);

        print("dwn");

        if (isActive)
        {

            isActive = false;

            AudioController.PlaySound("TubeRotate");

            // The 0.1 s turn is relative to the current angle, and the state only changes when it
            // completes.
            gameObject.transform.DORotate(new Vector3(0f, 0f, gameObject.transform.eulerAngles.z + 90), 0.1f).OnComplete(() =>
            {

                isActive = true;
                if (_spriteRenderer.sprite.name == "Cross")
                {

                    state = 0;

                }
                else if (_spriteRenderer.sprite.name == "Straight")
                {

                    state = state + 1;

                    // Example: a Straight at state 1 goes to 2, wraps to 0 and triggers Win.
                    if (state >= 2)
                    {

                        state = 0;

                    }

                }
                else
                {

                    state = state + 1;

                    if (state >= 4)
                    {

                        state = 0;

                    }

                }

                // Win only succeeds once every wire in the set is at 0.
                if (state == 0)
                {

                    MachanismController.Instance.Win();

                }


            }).SetLink(gameObject);

        }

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

            if (gameObject.GetComponent<Collider2D>().OverlapPoint((Vector2)point))
            {

                ButtonUp();

            }

        }

        return true;

    }

}
