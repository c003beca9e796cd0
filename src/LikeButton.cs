using UnityEngine;


public class LikeButton : MonoBehaviour {

	string ios_app_bundle = string.Empty;
	string wp_app_bundle = string.Empty;
	string android_makret_app_url = "market://details?id=";
	string ios_market_app_url = "itms-apps://itunes.apple.com/app/";
	string wp_market_app_url = "ms-windows-store:navigate?appid=";



	#region Common methods
	public void Action()
	{
		Application.OpenURL(GetAppMarketURL(GetAppBundle()));
	}
	public string GetAppBundle()
	{
		string alias = string.Empty;
		switch(GetPlatform())
		{
			case 0:
				alias = Application.bundleIdentifier; 
				break;
			case 1:
				alias = ios_app_bundle; 
				break;
			case 2:
				alias = wp_app_bundle;
				break;
		}
		return alias;
	}
	public string GetAppMarketURL(string app_alias)
	{
		string alias = string.Empty;
		switch(GetPlatform())
		{
			case 0:
				alias = android_makret_app_url + app_alias; 
				break;
			case 1:
				alias = ios_market_app_url + app_alias; 
				break;
			case 2:
				alias = wp_market_app_url + app_alias;
				break;
		}
		return alias;
	}

	private int GetPlatform()
	{
		int platform = 0;
		#if UNITY_ANDROID
		platform = 0;
		#elif UNITY_IOS
		platform = 1;
		#endif
		#if UNITY_WP8
		platform = 2;
		#endif
		return platform;
	}
	#endregion Common methods
}
