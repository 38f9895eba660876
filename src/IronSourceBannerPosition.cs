/// <summary>
/// Banner placement options, numbered from one: the top or bottom of the screen.
/// </summary>
public enum IronSourceBannerPosition
{
	TOP	= 1,	// IronSourceBannerPosition.TOP
	BOTTOM	= 2	// IronSourceBannerPosition.BOTTOM
}
