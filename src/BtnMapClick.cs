/*
 * On click, when enabled, toggles the map: it plays animation 1 to open or 2 to close, then flips
 * openMap.
 */
using UnityEngine;

public class BtnMapClick : MonoBehaviour
{
    public bool isEnabled;
    public bool openMap;
    public AnimationsMaps mapAnimation;

    public void ClickToMap()
    {
        if (isEnabled)
            if (openMap)
            {

                mapAnimation.PlayAnimation(2);
                openMap = false;
            }
            else
            {
                mapAnimation.PlayAnimation(1);
                openMap = true;
                
                
            }
    }


}
