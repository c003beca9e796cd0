/*
 * Touch button that, on press, asks the dog to move to the line given by value and takes input
 * focus; ButtonUp and ButtonDown are empty hooks.
 */
using UnityEngine;

public class BtnClickDog : InputBase {
    public int value;
    public DogController dog;
    public void ButtonUp() {
        
    }
    public void ButtonDown() {
        
    }
    public override bool OnTouchDown(Vector2 point) {
        print("dwn");
        // Acts on press rather than release, so the line change happens as soon as the finger
        // lands.
        dog.ChekLine(value);
        InputManager.Instance.SetFocus(GetComponent<InputBase>());
        ButtonDown();
        return true;
    }

    public override bool OnTouchUp(Vector2 point) {
        ButtonUp();
        // Focus is only released if it was set, and it is handed back through InputManager.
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
