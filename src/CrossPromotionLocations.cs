/// <summary>
/// Holds location labels for cross-promotion placements as static strings, which, unlike const
/// values, can be reassigned at runtime.
/// </summary>
public static class CrossPromotionLocations
{
	public static string AMBIENT = "Ambient";
	public static string INTERSTITIAL = "Interstitial";
	public static string BANNER = "Banner";
    public static string BOOT_INTERS = "Boot";
    public static string FEATURED = "Feature";
    public static string SETTINGS = "Settings Popup";
}
