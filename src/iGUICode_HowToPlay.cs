/*
 * Runs the how-to-play screen. On root init it keeps the menu music and the rain playing without
 * restarting them and requests a banner ad. Its one button plays a click and goes back to the main
 * menu.
 */
using UnityEngine;

public class iGUICode_HowToPlay : MonoBehaviour
{

	[HideInInspector]
	public iGUI.iGUIContainer container1;
	[HideInInspector]
	public iGUI.iGUIImage image1;
	[HideInInspector]
	public iGUI.iGUIButton BackToMainMenuButton;
	[HideInInspector]
	public iGUI.iGUIRoot root1;

	/// <summary>
	/// Set in Awake and returned by getInstance. It stays null until a component has awoken.
	/// </summary>
	static iGUICode_HowToPlay instance;

	void Awake ()
	{
		instance = this;
	}

	public static iGUICode_HowToPlay getInstance ()
	{
		return instance;
	}

	public void BackToMainMenuButton_ClickUp(iGUI.iGUIButton caller)
	{
		AudioController.Play("ButtonClick");
		GlobalData.Instance.LoadLevel("MainMenu", true);
	}

	public void root1_Init(iGUI.iGUIRoot caller)
	{
		if(!AudioController.IsPlaying("MainMenu"))
			AudioController.PlayMusic("MainMenu");
		if(!AudioController.IsPlaying("Rain"))
			AudioController.Play("Rain");
		AdManager.CreateBanner(AdvertisementType.iAd, false);
	}
}
