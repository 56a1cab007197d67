/*
 * Shows the local top-ten highscore table and lets the player clear it. At init each place label
 * fills itself from the PlayerPrefs keys "EndlessHighScoreN" and "EndlessHighScoreNName", for N
 * from 1 to 10. Each label shows the score with no decimals, a dash and the name. The reset button
 * only opens a confirmation container. Confirming overwrites all ten entries, refreshes the labels
 * and clears the local best scores held by SocialPlatformController, while cancelling just closes
 * the container. Root init starts the highscore music, stops the rain loop and disables both
 * social platform buttons.
 */
using UnityEngine;

public class iGUICode_LocalHighscore : MonoBehaviour
{

	[HideInInspector]
	public iGUI.iGUIContainer container15;
	[HideInInspector]
	public iGUI.iGUIContainer container14;
	[HideInInspector]
	public iGUI.iGUIImage HeroesEmblemImage;
	[HideInInspector]
	public iGUI.iGUIButton ResetCancelButton;
	[HideInInspector]
	public iGUI.iGUIButton ResetConfirmButton;
	[HideInInspector]
	public iGUI.iGUILabel label2;
	[HideInInspector]
	public iGUI.iGUILabel label1;
	[HideInInspector]
	public iGUI.iGUIWindow window1;
	[HideInInspector]
	public iGUI.iGUIPanel panel2;
	/// <summary>
	/// Confirmation dialog for the reset. It is opened by ResetScoresButton_ClickUp and closed
	/// again by either the confirm or the cancel handler.
	/// </summary>
	[HideInInspector]
	public iGUI.iGUIContainer ResetContainer;
	[HideInInspector]
	public iGUI.iGUIContainer MainMenuButtonContainer;
	[HideInInspector]
	public iGUI.iGUILabel TenthPlaceNumberLabel;
	[HideInInspector]
	public iGUI.iGUILabel NinthPlaceNumberLabel;
	[HideInInspector]
	public iGUI.iGUILabel EighthPlaceNumberLabel;
	[HideInInspector]
	public iGUI.iGUILabel SeventhPlaceNumberLabel;
	[HideInInspector]
	public iGUI.iGUILabel SixthPlaceNumberLabel;
	[HideInInspector]
	public iGUI.iGUILabel FifthPlaceNumberLabel;
	[HideInInspector]
	public iGUI.iGUILabel FourthPlaceNumberLabel;
	[HideInInspector]
	public iGUI.iGUIImage ThirdPlaceNumberImage;
	[HideInInspector]
	public iGUI.iGUIImage SecondPlaceNumberImage;
	[HideInInspector]
	public iGUI.iGUIImage FirstPlaceNumberImage;
	[HideInInspector]
	public iGUI.iGUIContainer container13;
	[HideInInspector]
	public iGUI.iGUIContainer container12;
	[HideInInspector]
	public iGUI.iGUIContainer container11;
	[HideInInspector]
	public iGUI.iGUIContainer container10;
	[HideInInspector]
	public iGUI.iGUIContainer container9;
	[HideInInspector]
	public iGUI.iGUIContainer container8;
	[HideInInspector]
	public iGUI.iGUIContainer container7;
	[HideInInspector]
	public iGUI.iGUIContainer container6;
	[HideInInspector]
	public iGUI.iGUIContainer container5;
	[HideInInspector]
	public iGUI.iGUIContainer container4;
	[HideInInspector]
	public iGUI.iGUIButton GameCenterHighscoresButton;
	[HideInInspector]
	public iGUI.iGUIButton GameCenterAchievementsButton;
	[HideInInspector]
	public iGUI.iGUIButton MainMenuButton;
	[HideInInspector]
	public iGUI.iGUILabel SeventhPlaceLabel;
	[HideInInspector]
	public iGUI.iGUILabel NinthPlaceLabel;
	[HideInInspector]
	public iGUI.iGUILabel EighthPlaceLabel;
	[HideInInspector]
	public iGUI.iGUILabel TenthPlaceLabel;
	[HideInInspector]
	public iGUI.iGUILabel SixthPlaceLabel;
	[HideInInspector]
	public iGUI.iGUILabel SecondPlaceLabel;
	[HideInInspector]
	public iGUI.iGUILabel ThirdPlaceLabel;
	[HideInInspector]
	public iGUI.iGUILabel FifthPlaceLabel;
	[HideInInspector]
	public iGUI.iGUILabel FourthPlaceLabel;
	[HideInInspector]
	public iGUI.iGUIImage BackgroundImage;
	[HideInInspector]
	public iGUI.iGUIImage HighscoresContainerBackgroundImage;
	[HideInInspector]
	public iGUI.iGUILabel FirstPlaceLabel;
	[HideInInspector]
	public iGUI.iGUIContainer container3;
	[HideInInspector]
	public iGUI.iGUIContainer container2;
	[HideInInspector]
	public iGUI.iGUIContainer container1;
	[HideInInspector]
	public iGUI.iGUIContainer HighscoresContainer;
	[HideInInspector]
	public iGUI.iGUIButton ResetScoresButton;
	[HideInInspector]
	public iGUI.iGUILabel HighscoresLabel;
	[HideInInspector]
	public iGUI.iGUIRoot root1;

	/// <summary>
	/// Set in Awake and returned by getInstance. It stays null until a component has awoken.
	/// </summary>
	static iGUICode_LocalHighscore instance;

	void Awake ()
	{
		instance = this;
	}

	void Update ()
	{

	}

	public static iGUICode_LocalHighscore getInstance ()
	{
		return instance;
	}

	public void MainMenuButton_ClickUp(iGUI.iGUIButton caller)
	{
		AudioController.Play("ButtonClick");
		GlobalData.Instance.LoadLevel("MainMenu", true);
	}

	/// <summary>
	/// Only opens the confirmation dialog. Nothing is erased until ResetConfirmButton_ClickUp runs.
	/// </summary>
	public void ResetScoresButton_ClickUp(iGUI.iGUIButton caller)
	{
		AudioController.Play("ButtonClick");
		ResetContainer.setEnabled(true);
	}

	public void GameCenterHighscoresButton_ClickUp(iGUI.iGUIButton caller)
	{
		AudioController.Play("ButtonClick");
		// Hands off to SocialPlatformController to show its leaderboard view. This button is
		// disabled in root1_Init.
		SocialPlatformController.Instance.ShowLeaderboardUI();
	}

	public void GameCenterAchievementsButton_ClickUp(iGUI.iGUIButton caller)
	{
		AudioController.Play("ButtonClick");
		SocialPlatformController.Instance.ShowAchievementsUI();
	}

	/// <summary>
	/// Every place is overwritten and then read back, so after a reset all ten labels show "0 -
	/// Empty". The local social best scores are cleared as well, so the best score shown in game
	/// also starts over.
	/// </summary>
	public void ResetConfirmButton_ClickUp(iGUI.iGUIButton caller)
	{
		AudioController.Play("ButtonClick");
		//local stuff
		for(int place = 1; place <= 10; place++)
		{
			// place runs from 1 to 10 inclusive, building keys from "EndlessHighScore1" up to
			// "EndlessHighScore10". Each place also gets a matching key with "Name" appended.
			PlayerPrefs.SetFloat("EndlessHighScore" + place.ToString(), 0f);
			PlayerPrefs.SetString("EndlessHighScore" + place.ToString() + "Name", "Empty");
		}
		// The labels must be refreshed here because their Init handlers ran only once, when the
		// scene started. Without this step the old scores would stay on screen until the scene is
		// loaded again.
		FirstPlaceLabel.label.text		= PlayerPrefs.GetFloat("EndlessHighScore1", 0f).ToString("f0") + " - " + PlayerPrefs.GetString("EndlessHighScore1Name", "Empty");
		SecondPlaceLabel.label.text		= PlayerPrefs.GetFloat("EndlessHighScore2", 0f).ToString("f0") + " - " + PlayerPrefs.GetString("EndlessHighScore2Name", "Empty");
		ThirdPlaceLabel.label.text		= PlayerPrefs.GetFloat("EndlessHighScore3", 0f).ToString("f0") + " - " + PlayerPrefs.GetString("EndlessHighScore3Name", "Empty");
		FourthPlaceLabel.label.text		= PlayerPrefs.GetFloat("EndlessHighScore4", 0f).ToString("f0") + " - " + PlayerPrefs.GetString("EndlessHighScore4Name", "Empty");
		FifthPlaceLabel.label.text		= PlayerPrefs.GetFloat("EndlessHighScore5", 0f).ToString("f0") + " - " + PlayerPrefs.GetString("EndlessHighScore5Name", "Empty");
		SixthPlaceLabel.label.text		= PlayerPrefs.GetFloat("EndlessHighScore6", 0f).ToString("f0") + " - " + PlayerPrefs.GetString("EndlessHighScore6Name", "Empty");
		SeventhPlaceLabel.label.text	= PlayerPrefs.GetFloat("EndlessHighScore7", 0f).ToString("f0") + " - " + PlayerPrefs.GetString("EndlessHighScore7Name", "Empty");
		EighthPlaceLabel.label.text		= PlayerPrefs.GetFloat("EndlessHighScore8", 0f).ToString("f0") + " - " + PlayerPrefs.GetString("EndlessHighScore8Name", "Empty");
		NinthPlaceLabel.label.text		= PlayerPrefs.GetFloat("EndlessHighScore9", 0f).ToString("f0") + " - " + PlayerPrefs.GetString("EndlessHighScore9Name", "Empty");
		TenthPlaceLabel.label.text		= PlayerPrefs.GetFloat("EndlessHighScore10", 0f).ToString("f0") + " - " + PlayerPrefs.GetString("EndlessHighScore10Name", "Empty");
		
		//social performance data
		SocialPlatformController.Instance.ResetAllLocalBestScores();

		// The dialog is closed only after the stored data and the labels have been reset.
		ResetContainer.setEnabled(false);
	}

	public void ResetCancelButton_ClickUp(iGUI.iGUIButton caller)
	{
		AudioController.Play("ButtonClick");
		// Closes the dialog and changes no stored data.
		ResetContainer.setEnabled(false);
	}

	/// <summary>
	/// Music is started only when it is not already playing. Rain is stopped here, unlike on the
	/// other menu screens, which keep it going. Both social platform buttons are switched off by
	/// setting their enabled flags directly, on every load of the scene.
	/// </summary>
	public void root1_Init(iGUI.iGUIRoot caller)
	{
		if(!AudioController.IsPlaying("LocalHighscore"))
			AudioController.PlayMusic("LocalHighscore");

		AudioController.Stop("Rain", 2f);

		AdManager.CreateBanner(AdvertisementType.iAd, false);
		GameCenterHighscoresButton.enabled = false; 					//disable gameCenterButtons
		GameCenterAchievementsButton.enabled = false;
	}

	/// <summary>
	/// The defaults 0 and "Empty" apply when a key is missing, so a fresh install shows "0 -
	/// Empty". Format "f0" rounds to a whole number, so a stored 12.6 appears as "13".
	/// </summary>
	public void FirstPlaceLabel_Init(iGUI.iGUILabel caller)
	{
		caller.label.text = PlayerPrefs.GetFloat("EndlessHighScore1", 0f).ToString("f0") + " - " + PlayerPrefs.GetString("EndlessHighScore1Name", "Empty");
	}

	/// <summary>
	/// Same pattern as the first place, using the keys for place 2. This label is refreshed again
	/// after a confirmed reset.
	/// </summary>
	public void SecondPlaceLabel_Init(iGUI.iGUILabel caller)
	{
		caller.label.text = PlayerPrefs.GetFloat("EndlessHighScore2", 0f).ToString("f0") + " - " + PlayerPrefs.GetString("EndlessHighScore2Name", "Empty");
	}

	public void ThirdPlaceLabel_Init(iGUI.iGUILabel caller)
	{
		caller.label.text = PlayerPrefs.GetFloat("EndlessHighScore3", 0f).ToString("f0") + " - " + PlayerPrefs.GetString("EndlessHighScore3Name", "Empty");
	}

	public void FourthPlaceLabel_Init(iGUI.iGUILabel caller)
	{
		caller.label.text = PlayerPrefs.GetFloat("EndlessHighScore4", 0f).ToString("f0") + " - " + PlayerPrefs.GetString("EndlessHighScore4Name", "Empty");
	}

	public void FifthPlaceLabel_Init(iGUI.iGUILabel caller)
	{
		caller.label.text = PlayerPrefs.GetFloat("EndlessHighScore5", 0f).ToString("f0") + " - " + PlayerPrefs.GetString("EndlessHighScore5Name", "Empty");
	}

	public void SixthPlaceLabel_Init(iGUI.iGUILabel caller)
	{
		caller.label.text = PlayerPrefs.GetFloat("EndlessHighScore6", 0f).ToString("f0") + " - " + PlayerPrefs.GetString("EndlessHighScore6Name", "Empty");
	}

	public void SeventhPlaceLabel_Init(iGUI.iGUILabel caller)
	{
		caller.label.text = PlayerPrefs.GetFloat("EndlessHighScore7", 0f).ToString("f0") + " - " + PlayerPrefs.GetString("EndlessHighScore7Name", "Empty");
	}

	public void EighthPlaceLabel_Init(iGUI.iGUILabel caller)
	{
		caller.label.text = PlayerPrefs.GetFloat("EndlessHighScore8", 0f).ToString("f0") + " - " + PlayerPrefs.GetString("EndlessHighScore8Name", "Empty");
	}

	public void NinthPlaceLabel_Init(iGUI.iGUILabel caller)
	{
		caller.label.text = PlayerPrefs.GetFloat("EndlessHighScore9", 0f).ToString("f0") + " - " + PlayerPrefs.GetString("EndlessHighScore9Name", "Empty");
	}

	public void TenthPlaceLabel_Init(iGUI.iGUILabel caller)
	{
		// Place 10 uses the two-digit suffix in both keys. The missing-key defaults match the
		// values written by ResetConfirmButton_ClickUp, so a reset entry and a never-saved entry
		// look the same.
		caller.label.text = PlayerPrefs.GetFloat("EndlessHighScore10", 0f).ToString("f0") + " - " + PlayerPrefs.GetString("EndlessHighScore10Name", "Empty");
	}
}
