/*
 * Target slot for one part; the controller sets IsReady once a part is snapped in, and the hint
 * blinks its outline.
 */
using UnityEngine;

public class PointPart : MonoBehaviour {
    public bool isReady;
    public outline_res contour;
    public outline_res Contour {
        get => contour;
        set { contour = value; }
    }

    public bool IsReady {
        get => isReady;
        set {
            isReady = value;
        }
    }
    
    private void Start() {
        contour = GetComponent<outline_res>();
        isReady = false;
    }
}
