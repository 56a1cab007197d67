/*
 * Runs the main menu scene. Each button handler plays the ButtonClick sound, then does one of
 * these: loads a scene through GlobalData, opens a URL, shows a SocialPlatformController screen,
 * or answers the rate-it prompt. When the root element initialises, root1_Init starts the audio
 * and the banner ad, counts the menu load and may show the rate-it panel. The player name field
 * reads and writes the same PlayerPrefs key. Awake stores the component in a static field that
 * getInstance returns.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

public class iGUICode_MainMenu : MonoBehaviour {

	/// <summary>
	/// These references are hidden from the Inspector. The handlers below use RateItPanel,
	/// container1 and the two Game Center buttons. The remaining fields are not read in this class.
	/// </summary>
	[HideInInspector] public iGUI.iGUILabel label1;
	[HideInInspector] public iGUI.iGUIContainer container7;
	[HideInInspector] public iGUI.iGUIContainer container8;
	[HideInInspector] public iGUI.iGUIContainer container6;
	[HideInInspector] public iGUI.iGUIContainer container5;
	[HideInInspector] public iGUI.iGUIContainer container4;
	[HideInInspector] public iGUI.iGUIButton MoreGamesButton;
	[HideInInspector] public iGUI.iGUIButton RateItNeverRateButton;
	[HideInInspector] public iGUI.iGUIButton RateItRateLaterButton;
	[HideInInspector] public iGUI.iGUIButton RateItRateButton;
	[HideInInspector] public iGUI.iGUILabel RateItTextLabel;
	[HideInInspector] public iGUI.iGUILabel RateItHeadlineLabel;
	[HideInInspector] public iGUI.iGUIPanel RateItPanel;
	[HideInInspector] public iGUI.iGUIImage LogoImage;
	[HideInInspector] public iGUI.iGUIButton CreditsButton;
	[HideInInspector] public iGUI.iGUIButton HowToPlayButton;
	[HideInInspector] public iGUI.iGUITextfield PlayerNameTextField;
	[HideInInspector] public iGUI.iGUIContainer container1;
	[HideInInspector] public iGUI.iGUIContainer container2;
	[HideInInspector] public iGUI.iGUIContainer container3;
	[HideInInspector] public iGUI.iGUIButton LocalHighscoreButton;
	[HideInInspector] public iGUI.iGUIButton GCLeaderboardsButton;
	[HideInInspector] public iGUI.iGUIButton GCAchievementsButton;
	[HideInInspector] public iGUI.iGUIButton EndlessSuicideButton;
	[HideInInspector] public iGUI.iGUIButton SuddenSuicideButton;
	[HideInInspector] public iGUI.iGUIPanel panel1;
	[HideInInspector] public iGUI.iGUIRoot root1;
	
	/// <summary>
	/// Opens the rating URL from GlobalData and records the rating. It then closes the prompt the
	/// same way as the other two rate-it buttons: it disables the panel and clears
	/// container1.passive.
	/// </summary>
	public void RateItRateButton_ClickUp(iGUI.iGUIButton caller){
		AudioController.Play("ButtonClick");
		Application.OpenURL(GlobalData.GetRateItURL());
		GlobalData.AppWasRated();
		this.RateItPanel.setEnabled(false);
		
		this.container1.passive = false;
	}
	
	
	/// <summary>
	/// Only closes the prompt and stores nothing. On a later load, root1_Init shows it again
	/// whenever GlobalData.ShouldRateItShowUp returns true.
	/// </summary>
	public void RateItRateLaterButton_ClickUp(iGUI.iGUIButton caller){
		AudioController.Play("ButtonClick");
		this.RateItPanel.setEnabled(false);
		
		this.container1.passive = false;
	}
	
	
	public void RateItNeverRateButton_ClickUp(iGUI.iGUIButton caller){
		AudioController.Play("ButtonClick");
		// Stores the never-ask flag in GlobalData before closing the prompt.
		GlobalData.SetNeverAskAgainForRateIt(true);
		this.RateItPanel.setEnabled(false);
		
		this.container1.passive = false;
	}
	
	
	public void MoreGamesButton_ClickUp(iGUI.iGUIButton caller){
		AudioController.Play("ButtonClick");
		Application.OpenURL(GlobalData.GetMoreGamesURL());
	}
	
	
	/// <summary>
	/// Both mode buttons load the same Ingame scene. They differ only in the GameMode they write to
	/// GlobalData before the load starts.
	/// </summary>
	public void EndlessSuicideButton_ClickUp(iGUI.iGUIButton caller){
		AudioController.Play("ButtonClick");
		GlobalData.CurrentGameMode = GameMode.EndlessSuicide;
		GlobalData.Instance.LoadLevel("Ingame", true);
	}
	
	
	public void SuddenSuicideButton_ClickUp(iGUI.iGUIButton caller){
		AudioController.Play("ButtonClick");
		GlobalData.CurrentGameMode = GameMode.SuddenSuicide;
		GlobalData.Instance.LoadLevel("Ingame", true);
	}
	
	
	public void LocalHighscoreButton_ClickUp(iGUI.iGUIButton caller){
		AudioController.Play("ButtonClick");
		GlobalData.Instance.LoadLevel("LocalHighscore", true);
	}
	
	
	public void HowToPlayButton_ClickUp(iGUI.iGUIButton caller){
		AudioController.Play("ButtonClick");
		GlobalData.Instance.LoadLevel("HowToPlay", true);
	}
	
	
	public void CreditsButton_ClickUp(iGUI.iGUIButton caller){
		AudioController.Play("ButtonClick");
		GlobalData.Instance.LoadLevel("Credits", true);
	}
	
	
	/// <summary>
	/// Hands off to the SocialPlatformController singleton. root1_Init disables this button and the
	/// achievements button on every menu load.
	/// </summary>
	public void GCLeaderboardsButton_ClickUp(iGUI.iGUIButton caller){	
		AudioController.Play("ButtonClick");
		SocialPlatformController.Instance.ShowLeaderboardUI();
	}
	
	
	public void GCAchievementsButton_ClickUp(iGUI.iGUIButton caller){
		AudioController.Play("ButtonClick");
		SocialPlatformController.Instance.ShowAchievementsUI();
	}
	
	
	public void root1_Init(iGUI.iGUIRoot caller){
		// Music and rain start only when they are not already playing. Coming back to the menu
		// therefore leaves running tracks alone instead of starting them again.
		if(!AudioController.IsPlaying("MainMenu")){
			AudioController.PlayMusic("MainMenu");
		}
		
		if(!AudioController.IsPlaying("Rain")){
			AudioController.Play("Rain");
		}
		AdManager.CreateBanner(AdvertisementType.iAd, true);
		
		GlobalData.ResumeGame();
		
		GCLeaderboardsButton.enabled = false;
		GCAchievementsButton.enabled = false;
		
		// Counts menu loads in PlayerPrefs, starting from 0 when the key is missing; on the third
		// load, for example, 2 + 1 stores 3. The increment runs before the rate-it check, so that
		// check runs after the count is updated.
		PlayerPrefs.SetInt("AmountOfMainMenuLoadings", PlayerPrefs.GetInt("AmountOfMainMenuLoadings", 0) + 1);
		if(GlobalData.ShouldRateItShowUp()){
			RateItPanel.setEnabled(true);
		}
	}
	
	
	public void PlayerNameTextField_Init(iGUI.iGUITextfield caller){
		// Shows the saved player name, or the default when no name has been saved yet.
		caller.value = PlayerPrefs.GetString("CurrentPlayerName", "John Doe");
	}
	
	
	public void PlayerNameTextField_ValueChange(iGUI.iGUITextfield caller){
		// Writes on every value change, so no separate save step is needed.
		PlayerPrefs.SetString("CurrentPlayerName", caller.value);
	}
	
	
// Use this for shared initialization	
	void Awake(){
		// Each newly awakened menu overwrites the static reference. getInstance returns null until
		// Awake has run.
		instance = this;
	}
	

// Update is called once per frame
	void Update(){
		
	}
	
	
	// Manager
	private static iGUICode_MainMenu instance;
	
	public static iGUICode_MainMenu getInstance(){
		return instance;
	}
	
}
