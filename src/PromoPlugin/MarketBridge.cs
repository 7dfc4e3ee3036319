/*
 * Builds a store link from an app alias, using the store scheme of the running platform. Platforms
 * other than Android, iPhone and WP8 get an empty string, which callers such as PromoButton.Action
 * check before opening.
 */
using UnityEngine; 

namespace PromoPlugin
{
	public static class MarketBridge
	{
		const string android_makret_app_url = "market://details?id=";
		const string ios_market_app_url = "itms-apps://itunes.apple.com/app/";
		const string wp_market_app_url = "ms-windows-store:navigate?appid=";
			
		public static string GetAppMarketURL(string app_alias) 
		{
			string url = string.Empty;
			switch(ServiceUtils.GetPlatform())
			{
			case ServiceUtils.Platform.Android:
				url = android_makret_app_url + app_alias;
				break;
			case ServiceUtils.Platform.IPhonePlayer:
				url = ios_market_app_url + app_alias;
				break;
			case ServiceUtils.Platform.WP8Player:
				url = wp_market_app_url + app_alias;
				break;
			}
                return url;
        }
    }
}
