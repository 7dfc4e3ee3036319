/*
 * Serializable pair linking an app bundle to the URL of its icon.
 */
using UnityEngine;

namespace PromoPlugin
{
	[System.Serializable]
	public class PackageInfo
	{
		public string app_bundle;
		public string icon_url;
		public PackageInfo( string bundle = "", string url = "" )
		{
			app_bundle = bundle;
			icon_url = url;
		}
	}
}
