/*
 * Maps Unity's runtime platform onto the plugin's own Platform values and builds a sprite from a
 * whole texture.
 */
using UnityEngine;

namespace PromoPlugin
{
    public static class ServiceUtils
    {
        public enum Platform { Android, IPhonePlayer, WP8Player, Other }

        public static Platform GetPlatform()
        {
            switch (Application.platform)
            {
            case RuntimePlatform.Android:
                return Platform.Android;
            case RuntimePlatform.IPhonePlayer:
                return Platform.IPhonePlayer;
            case RuntimePlatform.WP8Player:
                return Platform.WP8Player;
            }
            // Every platform other than the three matched above, the editor and desktops among
            // them, falls through to Other.
            return Platform.Other;
        }

        /// <summary>
        /// A sprite of the whole texture, pivoted at its centre.
        /// </summary>
        public static Sprite TextureToSprite(Texture2D texture)
        {
            // No pixels-per-unit is passed, so Unity's default of 100 applies: a 200 by 100
            // texture becomes a sprite 2 by 1 world units.
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
    }
}
