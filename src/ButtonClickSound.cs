/*
 * Plays a fixed click sound and calls Vibration.Vibrate(10) on each PlaySound call.
 */
using UnityEngine;

public class ButtonClickSound : MonoBehaviour
{

    string ClickSound = "Button - Click";

    public void PlaySound()
    {
        AudioController.PlaySound(ClickSound);
        Vibration.Vibrate(10);
    }
}
