/// <summary>
/// Three advertisement kinds, listed as plain values with no logic attached.
/// </summary>
public enum AdvertisementType
{
	iAd,
	AdMobIOS,
	AdMobAndroid
}
