using System;

namespace FenveFen
{
    public static class Utils
    {
        /// <summary>
        /// The enum value of that name, e.g. the active scene's name as a Scenes value.
        /// </summary>
        public static T ToEnum<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value);
        }
    }
}
