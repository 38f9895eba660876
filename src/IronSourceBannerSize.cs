/// <summary>
/// Banner size options numbered from one; the tablet size is marked obsolete, so any use of it
/// raises a compiler warning carrying its message.
/// </summary>
public enum IronSourceBannerSize
{
	BANNER 			= 1,	// IronSourceBannerSize.BANNER
	LARGE_BANNER	= 2,	// IronSourceBannerSize.LARGE_BANNER
	RECTANGLE_BANNER	= 3,	// IronSourceBannerSize.RECTANGLE_BANNER
	[System.ObsoleteAttribute("Obsolete: Only devices with Android 3.2 and iOS 7 or earlier.")]
	TABLET_BANNER	= 4,	// IronSourceBannerSize.TABLET_BANNER
	SMART_BANNER	= 5		// IronSourceBannerSize.SMART_BANNER
}
