/*
 * Shows the sprite for the current language by indexing lang_array with
 * Languages.GetLanguageOrder(). It is set once in Start and again on each OnLangChange while the
 * object is enabled, so the array must follow that order.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class LangButton : MonoBehaviour {

	[Header("en fr ge pt ru sp")]
	public Sprite[] lang_array;

	private Image img;

	private void Awake()
	{
		img = GetComponent<Image>();
	}

	private void OnEnable()
	{
		Languages.OnLangChange += SetSprite;
	}
	private void OnDisable()
	{
		Languages.OnLangChange -= SetSprite;
	}

	private void SetSprite(Languages.Language current_lang)
	{
		img.sprite = lang_array[Languages.GetLanguageOrder()];
	}


	#region Life cycle methods

	// Use this for initialization
	void Start ()
	{
		Languages.Language current_lang = Languages.GetLanguage();
		SetSprite(current_lang);
	}

	#endregion Life cycle methods

}
