/*
 * Controls the in-game HUD and the pause and result overlays. Root init picks the music by game
 * mode, resumes the game and requests a banner. The container init handlers leave only the game
 * container and the current mode's panel visible. Update refreshes the saved-count label every 15
 * frames. The public SwitchToResult hides the game container, switches off the trampoline,
 * destroys the powerup spawner and saves the score, and enabling the result container fills in the
 * score label. A screensaver mode hides the result overlay until the screen is tapped.
 */
using UnityEngine;

public class iGUICode_Ingame : MonoBehaviour
{

	[HideInInspector]
	public iGUI.iGUIContainer container5;
	[HideInInspector]
	public iGUI.iGUIContainer GameContainer;
	[HideInInspector]
	public iGUI.iGUIContainer SharedContainer;
	[HideInInspector]
	public iGUI.iGUIButton PauseButton;
	[HideInInspector]
	public iGUI.iGUIContainer SavedOfTotalContainer;
	[HideInInspector]
	public iGUI.iGUIImage SavedOfTotalImage;
	[HideInInspector]
	public iGUI.iGUILabel SavedOfTotalLabel;
	[HideInInspector]
	public iGUI.iGUILabel BestSavedLabel;
	[HideInInspector]
	public iGUI.iGUIContainer EndlessSuicideContainer;
	[HideInInspector]
	public iGUI.iGUIContainer MotivationContainer;
	[HideInInspector]
	public iGUI.iGUIImage HappyImage;
	[HideInInspector]
	public iGUI.iGUIContainer MotivationBarContainer;
	[HideInInspector]
	public iGUI.iGUIProgressBar MotivationBar;
	[HideInInspector]
	public iGUI.iGUIImage MotivationBarOverlayImage;
	[HideInInspector]
	public iGUI.iGUIImage SadImage;
	[HideInInspector]
	public iGUI.iGUIContainer SuddenSuicideContainer;
	[HideInInspector]
	public iGUI.iGUIImage image1;
	[HideInInspector]
	public iGUI.iGUIContainer container4;
	[HideInInspector]
	public iGUI.iGUIContainer ResultContainer;
	[HideInInspector]
	public iGUI.iGUIImage ResultTransparentBackgroundImage;
	[HideInInspector]
	public iGUI.iGUILabel RescuedLabel;
	[HideInInspector]
	public iGUI.iGUILabel ScoreLabel;
	[HideInInspector]
	public iGUI.iGUILabel PeopleLabel;
	[HideInInspector]
	public iGUI.iGUIContainer container3;
	[HideInInspector]
	public iGUI.iGUIButton ResultMainMenuButton;
	[HideInInspector]
	public iGUI.iGUIButton LocalHighscoreButton;
	[HideInInspector]
	public iGUI.iGUIButton ResultRestartButton;
	[HideInInspector]
	public iGUI.iGUIButton ScreensaverButton;
	[HideInInspector]
	public iGUI.iGUIContainer PauseContainer;
	[HideInInspector]
	public iGUI.iGUIImage PauseTransparentBackgroundImage;
	[HideInInspector]
	public iGUI.iGUIContainer container1;
	[HideInInspector]
	public iGUI.iGUIButton ContinueButton;
	[HideInInspector]
	public iGUI.iGUIContainer container2;
	[HideInInspector]
	public iGUI.iGUIButton PauseMainMenuButton;
	[HideInInspector]
	public iGUI.iGUIButton PauseRestartButton;
	[HideInInspector]
	public iGUI.iGUIRoot root1;
	
	/// <summary>
	/// Scene object set in the Inspector. SwitchToResult deactivates it together with all of its
	/// children.
	/// </summary>
	public GameObject TrampolineGO;

	static iGUICode_Ingame instance;

	/// <summary>
	/// True while the screensaver hides the result overlay. Update checks for a tap only while this
	/// is set.
	/// </summary>
	private bool _isScreensaverOn = false;
	/// <summary>
	/// Real time, in seconds since startup, of the last toggle. A tap ends the screensaver only
	/// once more than 0.5 s have passed since this moment.
	/// </summary>
	private float _screenSaverAcivationTimeStamp;

	void Awake ()
	{
		instance = this;
	}

	void Update()
	{
		//update Saved/Total on endless or suicide mode
		if(Time.frameCount % 15 == 0)
		{
			// Runs on every 15th frame to cut down label updates. With 7 saved, Sudden mode with a
			// maximum of 20 shows "7 / 20", Endless shows "7", and any other mode clears the
			// label.
			int currentSavedCount = JumperSpawner.SavedJumperCount;
			string saveText = string.Empty;

			switch(GlobalData.CurrentGameMode)
			{
				case GameMode.EndlessSuicide:
					saveText = currentSavedCount.ToString();
					break;

				case GameMode.SuddenSuicide:
					saveText = currentSavedCount.ToString() + " / " + JumperSpawner.MaxSpawnCount.ToString();
					break;

				default:
					saveText = string.Empty;
					break;
			}

			SavedOfTotalLabel.label.text = saveText;
		}

		//check tap to deactivate the sreenaver
		if(_isScreensaverOn)
		{
			// A touch anywhere or a held left mouse button counts as a tap. The 0.5 s delay keeps
			// the press on the screensaver button itself, which may still be down on the next
			// frames, from turning it straight off.
			if((Input.touchCount > 0 || Input.GetMouseButton(0)) 						//check touch and mouse input
			   && Time.realtimeSinceStartup > _screenSaverAcivationTimeStamp + 0.5f)	//to prevent from fast diactivating after activation
			{
				ToggleScreensaver(false);
			}
		}
	}

	/// <summary>
	/// Shows or hides only the result container and leaves the game container as it is. The
	/// timestamp is taken again when the screensaver turns on and when it turns off, so the 0.5 s
	/// window restarts on each toggle.
	/// </summary>
	void ToggleScreensaver(bool shouldBeOn)
	{
		_isScreensaverOn = shouldBeOn;
		ResultContainer.setEnabled(!shouldBeOn); //if activated deactivate containers with touchable elements

		_screenSaverAcivationTimeStamp = Time.realtimeSinceStartup; //re-collect timestamp
	}

	public static iGUICode_Ingame getInstance ()
	{
		return instance;
	}

	public void SwitchToResult()
	{
		GameContainer.setEnabled(false);
		ResultContainer.setEnabled(true);
		
		// SetActiveRecursively deactivates the trampoline and every child object beneath it.
		TrampolineGO.SetActiveRecursively(false);
		
		//kill powerup spawning
		Destroy(GameObject.Find("PowerupSpawner"));
		
		// The score is saved last, after the overlays have been swapped and the spawner is gone.
		SaveScore();
	}
	
	/// <summary>
	/// Both known modes score the saved jumper count, and any other mode scores 0. The player name
	/// is read from the PlayerPrefs key "CurrentPlayerName", with a default when the key is unset.
	/// The final argument to SaveHighscore is always true here.
	/// </summary>
	void SaveScore()
	{
		float score = 0f;
		
		switch(GlobalData.CurrentGameMode)
		{
			case GameMode.EndlessSuicide:
				score = JumperSpawner.SavedJumperCount;
				break;
				
			case GameMode.SuddenSuicide:
				score = JumperSpawner.SavedJumperCount;
				break;
				
			default:
				score = 0f;
				break;
		}
		
		//save the score if its high enough
		GlobalData.SaveHighscore(score, PlayerPrefs.GetString("CurrentPlayerName", "John Doe"), true);
	}

	/// <summary>
	/// An unrecognised mode falls back to the endless track. Rain is played whatever the mode.
	/// ResumeGame runs on every init, so each loaded round starts unpaused.
	/// </summary>
	public void root1_Init(iGUI.iGUIRoot caller)
	{
		switch(GlobalData.CurrentGameMode)
		{
			case GameMode.EndlessSuicide:
				if(!AudioController.IsPlaying("Endless"))
					AudioController.PlayMusic("Endless");
				break;

			case GameMode.SuddenSuicide:
				if(!AudioController.IsPlaying("Sudden"))
					AudioController.PlayMusic("Sudden");
				break;

			default: //fallback
				if(!AudioController.IsPlaying("Endless"))
					AudioController.PlayMusic("Endless");
				break;
		}
		
		if(!AudioController.IsPlaying("Rain"))
			AudioController.Play("Rain");
		AdManager.CreateBanner(AdvertisementType.iAd, true);
		GlobalData.ResumeGame();
	}

	/// <summary>
	/// Sets the enabled flags directly instead of calling setEnabled. Exactly one of the two mode
	/// panels ends up enabled, and the endless panel is chosen for any unknown mode.
	/// </summary>
	public void GameContainer_Init(iGUI.iGUIContainer caller)
	{
		caller.enabled = true;
		SharedContainer.enabled = true;

		switch(GlobalData.CurrentGameMode)
		{
			case GameMode.EndlessSuicide:
				EndlessSuicideContainer.enabled = true;
				SuddenSuicideContainer.enabled = false;
				break;
				
			case GameMode.SuddenSuicide:
				EndlessSuicideContainer.enabled = false;
				SuddenSuicideContainer.enabled = true;
				break;
				
			default: //Endless as Fallback
				EndlessSuicideContainer.enabled = true;
				SuddenSuicideContainer.enabled = false;
				break;
		}
	}

	/// <summary>
	/// The result overlay starts hidden. SwitchToResult shows it later through setEnabled.
	/// </summary>
	public void ResultContainer_Init(iGUI.iGUIContainer caller)
	{
		caller.enabled = false;
	}

	/// <summary>
	/// The pause overlay starts hidden until PauseButton_ClickUp shows it.
	/// </summary>
	public void PauseContainer_Init(iGUI.iGUIContainer caller)
	{
		caller.enabled = false;
	}

	/// <summary>
	/// Reads the best local score once at init, for the leaderboard that GameModeToLeaderboard maps
	/// the current mode to. The label is not updated during the round.
	/// </summary>
	public void BestSavedLabel_Init(iGUI.iGUILabel caller)
	{
		caller.label.text = "Best: " + SocialPlatformController.Instance.GetBestLocalScore(GlobalData.GameModeToLeaderboard(GlobalData.CurrentGameMode)).ToString();
	}

	public void PauseMainMenuButton_ClickUp(iGUI.iGUIButton caller)
	{
		AudioController.Play("ButtonClick");
		GlobalData.Instance.LoadLevel("MainMenu", true);
	}

	/// <summary>
	/// Undoes PauseButton_ClickUp: the overlays are swapped back and the game is resumed.
	/// </summary>
	public void ContinueButton_ClickUp(iGUI.iGUIButton caller)
	{
		AudioController.Play("ButtonClick");
		PauseContainer.setEnabled(false);
		GameContainer.setEnabled(true);
		GlobalData.ResumeGame();
	}

	public void PauseButton_ClickUp(iGUI.iGUIButton caller)
	{
		AudioController.Play("ButtonClick");
		PauseContainer.setEnabled(true);
		GameContainer.setEnabled(false);
		GlobalData.PauseGame();
	}

	/// <summary>
	/// Reloads the Ingame scene, so every init handler runs again and the round starts fresh.
	/// </summary>
	public void ResultRestartButton_ClickUp(iGUI.iGUIButton caller)
	{
		AudioController.Play("ButtonClick");
		GlobalData.Instance.LoadLevel("Ingame", true);
	}

	public void ResultMainMenuButton_ClickUp(iGUI.iGUIButton caller)
	{
		AudioController.Play("ButtonClick");
		GlobalData.Instance.LoadLevel("MainMenu", true);
	}

	public void LocalHighscoreButton_ClickUp(iGUI.iGUIButton caller)
	{
		AudioController.Play("ButtonClick");
		GlobalData.Instance.LoadLevel("LocalHighscore", true);
	}

	public void PauseRestartButton_ClickUp(iGUI.iGUIButton caller)
	{
		AudioController.Play("ButtonClick");
		GlobalData.Instance.LoadLevel("Ingame", true);
	}

	/// <summary>
	/// Hides the result overlay. Update then brings it back on the first tap after 0.5 s.
	/// </summary>
	public void ScreensaverButton_ClickUp(iGUI.iGUIButton caller)
	{
		AudioController.Play("ButtonClick");
		ToggleScreensaver(true);
	}

	/// <summary>
	/// Rebuilds the score text from the current saved count each time the container is enabled. For
	/// example, 12 saved with a maximum of 30 shows "12 of 30" in Sudden mode and "12" in Endless
	/// mode.
	/// </summary>
	public void ResultContainer_Enable(iGUI.iGUIContainer caller)
	{
		//set your score
		int currentSavedCount = JumperSpawner.SavedJumperCount;
		
		switch(GlobalData.CurrentGameMode)
		{
			case GameMode.EndlessSuicide:
				ScoreLabel.label.text = currentSavedCount.ToString();
				break;
				
			case GameMode.SuddenSuicide:
				ScoreLabel.label.text = currentSavedCount.ToString() + " of " + JumperSpawner.MaxSpawnCount.ToString();
				break;
				
			default:
				ScoreLabel.label.text = "NOT ENOUGH";
				break;
		}
	}
}
