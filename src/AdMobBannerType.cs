/// <summary>
/// Banner formats by device and size, plus portrait and landscape smart banners.
/// </summary>
public enum AdMobBannerType
{
	iPhone_320x50,
	iPad_728x90,
	iPad_468x60,
	iPad_320x250,
	SmartBannerPortrait,
	SmartBannerLandscape
}
