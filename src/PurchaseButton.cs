/*
 * Shows a button that buys the "admob" product, and hides it when adverts are already disabled or
 * when they become disabled.
 */
using UnityEngine;

public class PurchaseButton : MonoBehaviour 
{
	private void Start()
	{
		gameObject.SetActive(!AdmobManager.Instance.isAdvertsDisabled);
	}

	private void OnEnable () 
	{
		ManagerGoogle.OnAdsDisabled += DisableButton;
	}

	private void OnDisable () 
	{
		ManagerGoogle.OnAdsDisabled -= DisableButton;
	}

	public void Action () 
	{
		BillingManager.Instance.Purchase("admob");
	}

	/// <summary>
	/// Once deactivated, OnDisable removes this handler, so the button stays hidden until something
	/// else activates it.
	/// </summary>
	private void DisableButton()
	{
		gameObject.SetActive(false);
	}
}
