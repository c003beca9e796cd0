using UnityEngine;

/// <summary>
/// The chosen language, saved in PlayerPrefs. Language lists them in the order of the flag sprites.
/// </summary>
public static class Languages
{
    public enum Language
    {
        en,
        fr,
        ge,
        pt,
        ru,
        sp
    }

    public delegate void LangCallback(Language lang);
    public static event LangCallback OnLangChange;

    private const string LangKey = "language";

    public static Language GetLanguage()
    {
        return (Language)PlayerPrefs.GetInt(LangKey, (int)Language.en);
    }

    public static void SetLanguage(Language lang)
    {
        PlayerPrefs.SetInt(LangKey, (int)lang);
        if (OnLangChange != null)
        {
            OnLangChange(lang);
        }
    }

    /// <summary>
    /// The current language's index in the flag order.
    /// </summary>
    public static int GetLanguageOrder()
    {
        return (int)GetLanguage();
    }
}
