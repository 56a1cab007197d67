using UnityEngine; 
 
/// <summary>
/// Persists across scene loads, so the static banner state below outlives each scene.
/// </summary>
public class AdManager : MonoBehaviour
{
	/// <summary>
	/// Constants
	/// </summary>
	private const bool _isAdMobAndroidEnabled = true;
	private const bool _isAdMobIOSEnabled = true;
	private const bool _isIAdEnabled = true;
	
	private const bool _testMode = false;
	
	/// <summary>
	/// static vars
	/// </summary>
	static bool _onTop;
	/// <summary>
	/// Records which service owns the live banner, so that DestroyBanner knows what to tear down.
	/// </summary>
	static AdvertisementType _currentType;
	
	/// <summary>
	/// inspector vars
	/// </summary>
	public string[] AndroidTestDevices;	
	public string adMobPublisherIdAndroid = "YOUR_ADMOB_PUBLISHER_ID_ANDROID";
	public string adMobPublisherIdIPhone = "YOUR_ADMOB_PUBLISHER_ID_IPHONE";
	public string adMobPublisherIdIPad = "YOUR_ADMOB_PUBLISHER_ID_IPAD";
	
	/// <summary>
	/// called when the object is loaded
	/// </summary>
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
		
		// Init the ad manager
		Init();
	}
	
	/// <summary>
	/// initializes the adManager
	/// </summary>
	void Init()
	{
		// Only the Android AdMob plugin is initialised; every banner type ends up on it.
		AdMobAndroid.init(adMobPublisherIdAndroid);
	}
	
	/// <summary>
	/// creates a banner in the top or bottom of the current screen
	/// </summary>
	/// <param name='type'>
	/// advertisement service type
	/// </param>
	/// <param name='onTop'>
	/// if true, banner is displayed at the top of the screen. vice versa
	/// </param>
	public static void CreateBanner(AdvertisementType type, bool onTop)
	{
		// Maybe last Ad failed to load or banner from another App is active, then just remove it.
		DestroyBanner();
		
		// Set static vars
		_onTop = onTop;
		_currentType = type;
		
		switch (type)
		{
			case AdvertisementType.AdMobAndroid:
				if (onTop)
				{
					// Create Banner at top
					AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, 0.0f, 0.0f);
				}else
				{
					// Create Banner at bottom
					AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, 0.0f, 1.0f); 	// change to float = 0 to 1 to control the exact screen co-ordinates of the banner.
				}
				break;
			case AdvertisementType.AdMobIOS:
				// Re-entering with AdMobAndroid stores that type in _currentType, so the next
				// DestroyBanner removes this banner.
				CreateBanner(AdvertisementType.AdMobAndroid, onTop);
				return;
			case AdvertisementType.iAd:
				CreateBanner(AdvertisementType.AdMobAndroid, onTop);
				return;
		}
	}
	
	public static void DestroyBanner()
	{
		// Before any banner is created this is the enum's default value.
		switch (_currentType)
		{
			case AdvertisementType.AdMobAndroid:
				AdMobAndroid.destroyBanner();
				break;
			case AdvertisementType.AdMobIOS:
				// nothing to do here
				break;
			case AdvertisementType.iAd:
				// nothing to do here
				break;	
		}		
	}
	
	public static void HideBanner(bool shouldHide)
	{
		AdMobAndroid.hideBanner(shouldHide);
 	}
	
	
	/// <summary>
	/// iAd callback, that iAd could not be loaded
	/// </summary>
	/// <param name='error'>
	/// Error.
	/// </param>
	private void iAdDidFailToReceiveAd(string error)
	{
		// failed to load iAd
		// -> Fallback to AdMob
		CreateBanner(AdvertisementType.AdMobIOS, _onTop);
	}
}
