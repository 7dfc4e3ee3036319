using UnityEngine;
using AdmobAdLib;

namespace pooling
{
    public static class GameSettings
    {
        /// <summary>
        /// Applies the stored settings: "admob" is stored as 0 once the adverts are bought off.
        /// </summary>
        public static void UpdateSettings()
        {
            if (PlayerPrefs.GetInt("admob", 1) == 0)
                AdmobManager.Instance.DisableAllAds();
        }
    }
}
