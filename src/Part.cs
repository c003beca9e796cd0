/*
 * A draggable car part. A touch is honoured only while the part is active: it remembers the
 * position and sorting order, lifts the part to order 8, takes focus and becomes the controller's
 * selected part, which Update then moves. Releasing clears the selection; if the part lies outside
 * the strip -6<x<6, -3<y<-1, it returns to where the drag began. After a snap, the controller
 * makes it inactive, so touches only clear the selection.
 */
using DG.Tweening;
using UnityEngine;

public class Part : InputBase {
    public int numPart;
    public int numCar;
    public int type;
    public SpriteRenderer spriteObj;
    public bool isReady;
    public bool IsReady {
        get => isReady;
        set {             
            isReady = value; }
    }
    private int sortNum;
    private Vector2 tmpVector;
    public outline_res contour;
    public outline_res Contour {
        get => contour;
        set { contour = value; }}

    public int NumCar {
        get => numCar;
    }
    public int NumPart {
        get => numPart;
    }
    public int NumSort {
        set {
            spriteObj.sortingOrder = value;
        }
    }

    public Sprite setSprite {
        set {
            spriteObj.sprite = value;
        }
    }
    public bool IsActive {
        set {
            isActive = value;
        }
    }

    private bool isActive=true;

    public void Sorting(int num) {
        
    }
    public void Init(int numberCar, int numberPart) {
        numCar = numberCar;
        numPart = numberPart;
    }
    private void Start() {
        // The outline is read from the same GameObject, and the controller's hint blinks it.
        contour = GetComponent<outline_res>();
    }
    public void ButtonUp() {
        AccidentLocationController.Instance.SelectPart = null;
        
    }
    public void ButtonDown() {
        AccidentLocationController.Instance.HelperDeactive();
        AccidentLocationController.Instance.SelectPart = this;
    }
    public override bool OnTouchDown(Vector2 point) {
        if(isActive) {
            tmpVector = gameObject.transform.position;
            sortNum = spriteObj.sortingOrder;
            spriteObj.sortingOrder = 8;
            focus = true;
            InputManager.Instance.SetFocus(GetComponent<InputBase>());
            ButtonDown();
        }
        return true;
    }

    public override bool OnTouchUp(Vector2 point) {
        ButtonUp();
        if(isActive) {
            // Example: released at (2, -2) it stays where it is; released at (2, 0) it jumps back
            // to the saved position.
            if(gameObject.transform.position.x > -6 && gameObject.transform.position.x < 6 && gameObject.transform.position.y > -3f && gameObject.transform.position.y < -1f) {

            }
            else {
                gameObject.transform.position = tmpVector;
            }
            // An inactive part skips this restore, so a snapped part keeps the order 5 set by the
            // controller.
            spriteObj.sortingOrder = sortNum;
        }
        
        if(focus) {
            focus = false;
            InputManager.Instance.RemoveFocus(GetComponent<InputBase>());
            if(gameObject.GetComponent<Collider2D>().OverlapPoint(point)) {
                ButtonUp();
            }
        }
        return true;
    }
}
