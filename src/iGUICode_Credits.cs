/*
 * Runs the credits screen. When its iGUI root initialises, it makes sure the menu music and the
 * rain loop are playing and requests a banner ad. Each button press plays a click sound, then
 * either loads the main menu scene or opens an external music page in the browser. A static
 * reference to the component that awoke last lets other code reach it through getInstance.
 */
using UnityEngine;

public class iGUICode_Credits : MonoBehaviour
{

	[HideInInspector]
	public iGUI.iGUIContainer container3;
	[HideInInspector]
	public iGUI.iGUILabel label7;
	[HideInInspector]
	public iGUI.iGUIContainer container2;
	[HideInInspector]
	public iGUI.iGUIContainer SpecialThanksContainer;
	[HideInInspector]
	public iGUI.iGUIImage image3;
	[HideInInspector]
	public iGUI.iGUIImage image2;
	[HideInInspector]
	public iGUI.iGUIImage image1;
	[HideInInspector]
	public iGUI.iGUILabel label6;
	[HideInInspector]
	public iGUI.iGUILabel label5;
	[HideInInspector]
	public iGUI.iGUILabel label4;
	[HideInInspector]
	public iGUI.iGUILabel label3;
	[HideInInspector]
	public iGUI.iGUILabel label2;
	[HideInInspector]
	public iGUI.iGUILabel label1;
	[HideInInspector]
	public iGUI.iGUIContainer container1;
	[HideInInspector]
	public iGUI.iGUIContainer SysadexContainer;
	[HideInInspector]
	public iGUI.iGUIContainer EasyContainer;
	[HideInInspector]
	public iGUI.iGUIContainer BraredorContainer;
	[HideInInspector]
	public iGUI.iGUIButton KevinMacLeodButton;
	[HideInInspector]
	public iGUI.iGUIButton JohnHarrisonButton;
	[HideInInspector]
	public iGUI.iGUIButton AlastairCameronButton;
	[HideInInspector]
	public iGUI.iGUIButton MainMenuButton;
	[HideInInspector]
	public iGUI.iGUIImage BackgroundImage;
	[HideInInspector]
	public iGUI.iGUIContainer CreditsContainer;
	[HideInInspector]
	public iGUI.iGUIRoot root1;

	/// <summary>
	/// Assigned in Awake, so it is null until a component has awoken, and it then holds whichever
	/// one awoke last.
	/// </summary>
	static iGUICode_Credits instance;

	void Awake ()
	{
		instance = this;
	}

	public static iGUICode_Credits getInstance ()
	{
		return instance;
	}

	/// <summary>
	/// Each sound is started only when it is not already playing, so music and rain carried over
	/// from the previous menu scene go on without restarting. The banner request is made on every
	/// init of this root.
	/// </summary>
	public void root1_Init(iGUI.iGUIRoot caller)
	{
		if(!AudioController.IsPlaying("MainMenu"))
			AudioController.PlayMusic("MainMenu");
		if(!AudioController.IsPlaying("Rain"))
			AudioController.Play("Rain");
		AdManager.CreateBanner(AdvertisementType.iAd, false);
	}

	public void MainMenuButton_ClickUp(iGUI.iGUIButton caller)
	{
		AudioController.Play("ButtonClick");
		GlobalData.Instance.LoadLevel("MainMenu", true);
	}

	/// <summary>
	/// Opens the credited track's page through the platform's URL handler. The click sound is
	/// played first, so the player hears it before the page opens.
	/// </summary>
	public void JohnHarrisonButton_ClickUp(iGUI.iGUIButton caller)
	{
		AudioController.Play("ButtonClick");
		Application.OpenURL("http://freemusicarchive.org/music/John_Harrison_with_the_Wichita_State_University_Chamber_Players/The_Four_Seasons_Vivaldi/06_-_Vivaldi_Summer_mvt_3_Presto_-_John_Harrison_violin");
	}

	public void KevinMacLeodButton_ClickUp(iGUI.iGUIButton caller)
	{
		AudioController.Play("ButtonClick");
		Application.OpenURL("http://freemusicarchive.org/music/Kevin_MacLeod/Classical_Sampler/");
	}

	public void AlastairCameronButton_ClickUp(iGUI.iGUIButton caller)
	{
		AudioController.Play("ButtonClick");
		Application.OpenURL("http://freemusicarchive.org/music/Alastair_Cameron/Free_Film_Music_cameronmusiccouk/morning_1411");
	}
}
