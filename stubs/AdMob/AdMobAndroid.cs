// Plain stand-in for the AdMob Android plugin (an ad service, not rebuilt): keeps and prints the
// banner's state; no ad is ever fetched.
using UnityEngine;

public static class AdMobAndroid
{
	public static string PublisherId { get; private set; }

	/// <summary>
	/// "top", "bottom" or null when no banner is shown.
	/// </summary>
	public static string Banner { get; private set; }
	public static bool Hidden { get; private set; }

	public static void Reset()
	{
		PublisherId = null;
		Banner = null;
		Hidden = false;
	}

	public static void init(string publisherId)
	{
		PublisherId = publisherId;
		Engine.Print("AdMob: init");
	}

	/// <summary>
	/// y runs from 0 at the top of the screen to 1 at its bottom.
	/// </summary>
	public static void createBanner(AdMobAndroidAd type, float xPercent, float yPercent)
	{
		Banner = yPercent < 0.5f ? "top" : "bottom";
		Hidden = false;
		Engine.Print("AdMob: banner " + type + " at " + Banner);
	}

	public static void destroyBanner()
	{
		if (Banner != null)
		{
			Engine.Print("AdMob: banner at " + Banner + " removed");
		}
		Banner = null;
	}

	public static void hideBanner(bool shouldHide)
	{
		Hidden = shouldHide;
		Engine.Print("AdMob: banner " + (shouldHide ? "hidden" : "shown"));
	}
}
