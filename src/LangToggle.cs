/*
 * On start, turns its Toggle on when its language is the current one; SetLang makes lang the
 * current language.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangToggle : MonoBehaviour {
    public Languages.Language lang;

    // Use this for initialization
    void Start () {
        var btn = GetComponent<Toggle>();

        if(btn != null) {
            if(Languages.GetLanguage() == lang) {
                btn.isOn = true;
            }
        }
        else {
            
        }
	}
	
	public void SetLang() {
        Languages.SetLanguage(lang);
    }
}
