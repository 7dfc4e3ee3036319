/*
 * Opens the publisher account from PromoModule in the store of the running platform. Unlike
 * MarketBridge, an unknown platform does not produce an empty link: GetURL falls back to the
 * Android search form.
 */
using UnityEngine;

namespace PromoPlugin
{
    public class OpenPublishserAccount : MonoBehaviour
    {
        const string android_market_url = "market://search?q=pub:";
        const string ios_market_url = "itms-apps://itunes.apple.com/developer/";
        const string wp_market_url = "ms-windows-store:search?publisher=";

        public void Action()
        {
            // Opens the publisher's page in the store of the current platform; Android's is the default.
            string publisher = PromoModule.GetPublisher();
            Application.OpenURL(GetURL(publisher));
        }

        string GetURL(string acc_alias)
        {
            // iPhone and WP8 get their own prefixes; every other platform reaches the return below
            // the switch.
            switch (ServiceUtils.GetPlatform())
            {
            case ServiceUtils.Platform.IPhonePlayer:
                return ios_market_url + acc_alias;
            case ServiceUtils.Platform.WP8Player:
                return wp_market_url + acc_alias;
            }
                return android_market_url + acc_alias;
        }
	}
}
