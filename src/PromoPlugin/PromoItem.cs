/*
 * Serializable record of one promo entry as received, with a double weight and an icon URL instead
 * of a loaded texture; PackageData is built from it.
 */
using UnityEngine;

namespace PromoPlugin
{
    [System.Serializable]
    public class PromoItem
    {
        public string app_bundle;
        public string app_alias;
        public string app_name;
        public double app_weight;
        public string icon_url;

        public PromoItem(string bundle = "", string alias = "", float weight = 0, string name = "", string icon = "")
        {
            app_alias = alias;
            app_bundle = bundle;
            app_name = name;
            app_weight = weight;
            icon_url = icon;
        }

        public float GetPromoWeight()
        {
            return (float)app_weight;
        }

        public string ToString()
        {
            // Example: bundle "a", alias "b", name "c", weight 2 and icon "d" give PromoItem ['a',
            // 'b', 'c', '2', 'd'].
            return "PromoItem ['" + app_bundle + "', '" + app_alias + "', '" + app_name + "', '" + app_weight + "', '" + icon_url + "']";
        }
    }
}
