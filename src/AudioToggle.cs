/*
 * Binds a UI Toggle to one of three GameSettings flags, chosen by ToggleType. The binding is
 * inverted: a checked toggle means the setting is disabled. Start loads the flag into the toggle,
 * and Action writes changes back.
 */
using UnityEngine.UI;
using UnityEngine;

public class AudioToggle : MonoBehaviour
{
    public enum Toggles
    {
        Music,
        Sounds,
        Vibro
    }
    public Toggles ToggleType;
    private Toggle toggle_cmp;

    private void Start()
    {
        toggle_cmp = GetComponent<Toggle>();

        bool state = false;
        switch (ToggleType)
        {
            case Toggles.Music:
                state = !GameSettings.IsMusicEnabled();
                break;
            case Toggles.Sounds:
                state = !GameSettings.IsSoundsEnabled();
                break;
            case Toggles.Vibro:
                state = !GameSettings.IsVibroEnabled();
                break;
        }

        // Swaps in an empty event while setting isOn, so loading the saved state does not fire the
        // change listeners and write the setting back.
        var tmp = toggle_cmp.onValueChanged; toggle_cmp.onValueChanged = new Toggle.ToggleEvent();
        {
            toggle_cmp.isOn = state;
        }
        toggle_cmp.onValueChanged = tmp;
    }


    public void Action(bool param)
    {
        Debug.Log("Toggle action = " + ToggleType.ToString());
        switch(ToggleType)
        {
            case Toggles.Music:
                GameSettings.EnableMusic(!param); break;
            case Toggles.Sounds:
                GameSettings.EnableSounds(!param); break;
            case Toggles.Vibro:
                GameSettings.EnableVibro(!param); break;
        }
    }
}
