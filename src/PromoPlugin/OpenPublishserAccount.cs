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
            // Opens the publisher's page using the Android store search URL on every platform.
            string publisher = PromoModule.GetPublisher();
            Application.OpenURL(GetURL(publisher));
        }

        string GetURL(string acc_alias)
        {
                return android_market_url + acc_alias;
        }
	}
}
