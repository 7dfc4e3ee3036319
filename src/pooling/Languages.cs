using UnityEngine;

namespace pooling
{
    public static class Languages
    {
        public static SystemLanguage language = SystemLanguage.English;

        /// <summary>
        /// Takes the device's language; English when the device's is unknown.
        /// </summary>
        public static void Init()
        {
            language = Application.systemLanguage == SystemLanguage.Unknown ? SystemLanguage.English : Application.systemLanguage;
        }
    }
}
