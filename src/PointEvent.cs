/*
 * Tappable map point that passes a completed tap, with its type, to MapController. It takes input
 * focus on touch down. On touch up it releases focus and counts the tap only when the release
 * falls inside its Collider2D and the point has been armed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PointEvent : InputBase
{
    public int type;
    public SpriteRenderer spriteObj;
    public bool isReady;
    public GameObject helper;

    public bool IsReady
    {
        set { isReady = value; }
    }

    public Sprite setSprite
    {
        set { spriteObj.sprite = value; }
    }

    public void HelperMap(bool value = false)
    {
        helper.SetActive(value);
    }
    /// <summary>
    /// Disarms the point and hides its hint; MapController re-arms it in OpenMap.
    /// </summary>
    public void Init(Sprite sprite, int typeId)
    {
        helper.SetActive(false);
        isReady = false;
        spriteObj.sprite = sprite;
        type = typeId;
        gameObject.SetActive(true);

    }

	public void ButtonUp()
    {
        if (isReady)
        {
            MapController.Instance.SelectPoint(gameObject, type);
            helper.SetActive(false);
        }
	}

    public void ButtonDown()
    {

    }

    public override bool OnTouchDown(Vector2 point)
    {
        focus = true;
		InputManager.Instance.SetFocus(GetComponent<InputBase>());
        ButtonDown();
        return true;
    }

    public override bool OnTouchUp(Vector2 point)
    {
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

    /// <summary>
    /// While a touch is held, moving outside the collider calls ButtonUp, so dragging off an armed
    /// point selects it.
    /// </summary>
    public override bool OnTouchMove(Vector2 point)
    {
        if (focus)
        {
            if (gameObject.GetComponent<Collider2D>().OverlapPoint(point))
            {
                ButtonDown();
            }
            else
            {
                ButtonUp();
            }
        }

        return true;
    }

    /// <summary>
    /// Calls ButtonUp without a position check, so an armed point is selected when the touch exits.
    /// </summary>
    public override bool OnTouchExit(Vector2 point)
    {
        focus = false;
        ButtonUp();
        return true;
    }
}
