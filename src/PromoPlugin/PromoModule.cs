using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace PromoPlugin
{
    /// <summary>
    /// Kept across scenes: turns each promo item into a package with its icon and hands every package
    /// to the enabled PromoUIs.
    /// </summary>
    public class PromoModule : MonoBehaviour
    {
        public static bool debug;
        public delegate void PackageCallback(PackageData data);
        public static event PackageCallback OnPackageLoaded;
        static PromoModule instance;

        public string publisher = string.Empty;
        public List<PromoItem> items = new List<PromoItem>();
        List<PackageData> packages = new List<PackageData>();

        void Awake()
        {
            if (!instance)
            {
                instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else Destroy(gameObject);
        }

        void Start()
        {
            foreach (PromoItem item in items)
                StartCoroutine(LoadPackage(item));
        }

        IEnumerator LoadPackage(PromoItem item)
        {
            WWW www = new WWW(item.icon_url);
            yield return www;
            // An icon that can't be had stays null; the package is handed on all the same.
            PackageData data = new PackageData(item, string.IsNullOrEmpty(www.error) ? www.texture : null);
            packages.Add(data);
            if (OnPackageLoaded != null) OnPackageLoaded(data);
        }

        public static string GetPublisher()
        {
            return instance ? instance.publisher : string.Empty;
        }

        public static List<PackageData> GetPackages()
        {
            return instance ? instance.packages : new List<PackageData>();
        }
    }
}
