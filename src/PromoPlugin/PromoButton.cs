/*
 * Shows one promoted app as an icon image with a name label, and opens its store page on Action.
 * Init fills it from a PackageData and records the app's index. That index stays -1 until the
 * first Init, and PromoAnimatedUI reads it to tell new buttons from wrapped ones.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PromoPlugin
{
    [RequireComponent(typeof(Image))]
    public class PromoButton : MonoBehaviour
    {
        Text label;
        Image img;
        int item_index = -1;
        string app_bundle = string.Empty;
        string app_alias = string.Empty;
        string app_name = string.Empty;

        public int GetIndex()
        {
            return item_index;
        }

        void Awake()
        {
            img = GetComponent<Image>();
            label = GetComponentInChildren<Text>();
        }

        public void Init(PackageData data, int item_index)
        {
            // Init can be called before Awake has run, so missing components are fetched here.
            if (!img || !label)
                Awake();
            this.item_index = item_index;
            app_bundle = data.app_bundle;
            app_alias = data.app_alias;
            app_name = data.app_name;
            if(img!=null)
            {
                // A null icon leaves the previous sprite in place and only logs a message.
                if(data.app_icon!=null)
                    img.sprite = ServiceUtils.TextureToSprite(data.app_icon);
                else
                    Debug.Log("PromoModule: " + app_bundle + " has null icon");
            }
            else
                Debug.Log("PromoModule: " + name + " img is null");

            if(label!=null)
                label.text = app_name;
        }

        public void Action()
        {
            if (!string.IsNullOrEmpty(app_alias))
            {
                // An empty URL means MarketBridge has no store scheme for this platform, and then
                // nothing is opened.
                string url = MarketBridge.GetAppMarketURL(app_alias);
                if (!string.IsNullOrEmpty(url))
                {
                    if (PromoModule.debug)
                        Debug.Log("PromoModule: " + url);
                    Application.OpenURL(url);
                }
            }
            else if (PromoModule.debug)
                Debug.LogError("PromoModule: Action error: package_name is empty");
        }

        public string GetAppBundle()
        {
            return app_bundle;
        }
    }
}
