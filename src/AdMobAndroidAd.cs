/// <summary>
/// Banner size options named by device class and width-by-height, plus smart banner.
/// </summary>
public enum AdMobAndroidAd
{
	phone320x50,
	tablet300x250,
	tablet468x60,
	tablet728x90,
	smartBanner
}
