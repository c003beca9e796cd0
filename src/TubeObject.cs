using UnityEngine;
using DG.Tweening;

/// <summary>
/// A pipeline tile. Init scrambles it with random quarter turns and each tap turns it a quarter more;
/// state 0 means it is laid right.
/// </summary>
public class TubeObject : InputBase
{
    public SpriteRenderer _spriteRenderer;

    public int number;
    public int state;
    public bool isActive;
    public bool _static;

    public bool IsActive
    {
        get { return isActive; }
        set { isActive = value; }
    }

    public int State
    {
        get { return state; }
    }

    public void Init(int num)
    {
        number = num;
        _spriteRenderer = GetComponent<SpriteRenderer>();
        if (!_static && _spriteRenderer.sprite)
        {
            ChackState(Random.Range(1, 4));
            isActive = false;
        }
    }

    /// <summary>
    /// A Cross is always laid right, a Straight every half turn and any other tile every full turn.
    /// </summary>
    private void SetState(int num)
    {
        if (_spriteRenderer.sprite.name == "Cross")
        {
            state = 0;
        }
        else if (_spriteRenderer.sprite.name == "Straight")
        {
            state = num % 2;
        }
        else
        {
            state = num % 4;
        }
    }

    public void ChackState(int num)
    {
        SetState(num);
        // The scramble turns after 2 s; taps count once it ends.
        gameObject.transform.DORotate(new Vector3(0f, 0f, gameObject.transform.eulerAngles.z + 90 * num), 1f).SetDelay(2f).OnComplete(() =>
        {
            isActive = true;
            // Tile 14 carries the first-time hint.
            if (number == 14 && !PipelinesPlayGroundController.Instance.HelperIsDeActive)
            {
                PipelinesPlayGroundController.Instance.HelperEnabled(true, transform.position);
            }
        }).SetLink(gameObject);
    }

    public void ButtonDown()
    {
        PipelinesPlayGroundController.Instance.HelperEnabled(false, Vector2.zero);
        if (isActive)
        {
            isActive = false;
            AudioController.PlaySound("TubeRotate");
            gameObject.transform.DORotate(new Vector3(0f, 0f, gameObject.transform.eulerAngles.z + 90), 0.1f).OnComplete(() =>
            {
                isActive = true;
                SetState(state + 1);
                if (state == 0)
                {
                    PipelinesPlayGroundController.Instance.Win();
                }
            }).SetLink(gameObject);
        }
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
        }
        return true;
    }
}
