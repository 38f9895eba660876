/*
 * Holds compile-time string constants for store package identifiers, social and share links, a
 * content host and per-platform ad and analytics keys. Because they are const, callers in other
 * assemblies bake the values in at compile time, so changing one requires rebuilding those
 * callers.
 */
using Evrario;

namespace Core.Utils
{
    public static class EmbededCoreConfig
    {
        /// <summary>
        /// The iOS and Android package names hold the same value.
        /// </summary>
        public const string IOS_PACKAGE_NAME = "com.ellavio.plank";
        public const string CLOUDFRONT_URL = "cdn.example";
        public const string ITUNES_APP_ID = "ITUNES_APP_ID_PLACEHOLDER";
        public const string TWITTER_LINK = "https://social.example/game";
        public const string ANDROID_PACKAGE_NAME = "com.ellavio.plank";
        public const string SUPERSONIC_APP_KEY_ANDROID = "SUPERSONIC_APP_KEY_ANDROID_PLACEHOLDER";
        public const string FACEBOOK_LINK = "https://community.example/game";
        public const string SUPERSONIC_APP_KEY_AMAZON = "";
        public const string APPSFLYER_APP_ID = "ITUNES_APP_ID_PLACEHOLDER";
        public const string NATIVE_SHARE_LINK = "http://share.example/game";
        public const string APPSFLYER_DEV_KEY = "APPSFLYER_DEV_KEY_PLACEHOLDER";
        public const string SUPERSONIC_APP_KEY_IOS = "SUPERSONIC_APP_KEY_IOS_PLACEHOLDER";
    }
}
