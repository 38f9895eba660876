/*
 * Exposes a four-part version string as a compile-time constant.
 */
namespace Utils
{
    public static class EmbededVersion
    {
        public const string Version = "1.0.2.1459";
    }
}
