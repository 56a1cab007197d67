using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using iGUI;

public class GlobalData : MonoBehaviour
{
    // Variables:

    // set bool constants:
    private const bool _loadLevelsAsync = false;

    // set int constants:
    private const int _amountOfMainMenuLoadingsForRateIt = 3;

    // set enum constants:
    private const Store UsedStore = Store.GooglePlay;

    // set float static properties:
    private static float _prePauseTimeScale = 0;

    // set bool static properties:
    private static bool _isGamePaused = false;

    // set int static properties:
    private static int _versionMain;
    private static int _versionMajor;
    private static int _versionMinor;

    // set string properties:
    private string _rateItID;

    // set string static properties:
    private static string _rateItURL;
    private static string _moreGamesURL;

    // Access variables from other scripts:
    public static GameMode CurrentGameMode { get; set; }
    public static GlobalData Instance { get; private set; }
    // Functions:
    private void Awake()
    {
        // The latest Awake replaces Instance; nothing here prevents a second copy.
        Instance = this;

        // Every Awake resets the mode to endless, so a mode chosen earlier does not survive a new
        // instance.
        CurrentGameMode = GameMode.EndlessSuicide;

        //set quality settings:
        SetQualitySettings();

        // set "SleepTimeout" to "NeverSleep":
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // set variables for rate it:
        _rateItID = "com.example.android.StreetHugerFree";
        _rateItURL = "market://details?id=" + _rateItID;
        _moreGamesURL = "market://search?q=Example-Studio";
        _versionMain = 1;
        _versionMajor = 0;
        _versionMinor = 0;
    }

    // Rate it & Amount of main menu loading:
    public static bool ShouldRateItShowUp()
    {
        bool shouldRateItShowUp = false;

        // This count is only read here; the rule below depends on something else keeping it up to
        // date.
        int amountOfMainMenuLoading = PlayerPrefs.GetInt("AmountOfMainMenuLoadings", 0);
        int ratedVersionMain = PlayerPrefs.GetInt("RatedVersionMain", 0);
        int ratedVersionMajor = PlayerPrefs.GetInt("RatedVersionMajor", 0);
        int ratedVersionMinor = PlayerPrefs.GetInt("RatedVersionMinor", 0);

        // if the user rated this version or a older version, but this is a new update
        // ... always ask for rating:
        if (_versionMain >= ratedVersionMain)
        {
            // OR an older Version, but there is a new update:
            if (_versionMajor >= ratedVersionMajor)
            {
                // OR an older Version, but there is a new update:
                if (_versionMinor > ratedVersionMinor)
                {
                    // Reset ask for rate it:
                    SetNeverAskAgainForRateIt(false);
                }
            }
        }

        // every third loading:
        if (amountOfMainMenuLoading % _amountOfMainMenuLoadingsForRateIt == 0)
        {
            // if the first time starting the game -> do NOT ask for rating!:
            if (amountOfMainMenuLoading > 0)
            {
                // if the user has not already pressed "Never ask again!" button ...
                if (!GetBool("NeverAskAgainForRateIt", false))
                {
                    shouldRateItShowUp = true;
                }
            }
        }

        return shouldRateItShowUp;
    }

    public static string GetRateItURL()
    {
        return _rateItURL;
    }

    public static void AppWasRated()
    {
        // set the version numbers for the last version, the user rated, and stop asking until a
        // newer version turns the flag back off:
        PlayerPrefs.SetInt("RatedVersionMain", _versionMain);
        PlayerPrefs.SetInt("RatedVersionMajor", _versionMajor);
        PlayerPrefs.SetInt("RatedVersionMinor", _versionMinor);
        SetNeverAskAgainForRateIt(true);
    }

    public static void SetNeverAskAgainForRateIt(bool neverAskAgain)
    {
        // set true or false
        SetBool("NeverAskAgainForRateIt", neverAskAgain);
    }

    public static Bounds GetOrthographicMainCameraBounds()
    {
        // Aspect times full height gives the visible world width; e.g. aspect 1.5 and size 5 give
        // a box 15 wide and 10 high.
        float worldScreenHeight = Camera.main.orthographicSize * 2;
        return new Bounds(
            Camera.main.transform.position,
            new Vector3(Camera.main.aspect * worldScreenHeight, worldScreenHeight, 1)
            );
    }

    public static bool GetBool(string key, bool defaultValue)
    {
        return IntToBool(PlayerPrefs.GetInt(key, BoolToInt(defaultValue)));
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, BoolToInt(value));
    }

    // Leaderboard / GameMode
    public static Leaderboard GameModeToLeaderboard(GameMode gameMode)
    {
        switch (gameMode)
        {
            case GameMode.EndlessSuicide:
                return Leaderboard.Endless;
            case GameMode.SuddenSuicide:
                return Leaderboard.Sudden;

            default:
                return Leaderboard.Null;
        }
    }

    public static GameMode LeaderboardToGameMode(Leaderboard leaderboard)
    {
        switch (leaderboard)
        {
            case Leaderboard.Endless:
                return GameMode.EndlessSuicide;
            case Leaderboard.Sudden:
                return GameMode.SuddenSuicide;

            // Unknown leaderboards, including Null, map back to the endless mode, so this is not
            // an exact inverse of GameModeToLeaderboard.
            default:
                return GameMode.EndlessSuicide;
        }
    }

    private static bool IntToBool(int integer)
    {
        bool boolean = false;

        // Any stored value above zero reads as true, so values other than 0 or 1 stored under the
        // same key still work.
        if (integer <= 0)
        {
            boolean = false;
        }
        else
        {
            if (integer >= 1)
            {
                boolean = true;
            }
        }

        return boolean;
    }

    private static int BoolToInt(bool boolean)
    {
        int integer = 1;
        if (boolean == false)
        {
            integer = 0;
        }
        else
        {
            if (boolean == true)
            {
                integer = 1;
            }
        }

        return integer;
    }

    public static void PauseGame()
    {
        if (!_isGamePaused)
        {
            // The old scale is saved only on the first pause, so a second PauseGame call cannot
            // overwrite it with 0 and leave ResumeGame stuck at zero.
            _prePauseTimeScale = Time.timeScale;
            Time.timeScale = 0;
            _isGamePaused = true;
        }
    }

    public static void ResumeGame()
    {
        if (_isGamePaused)
        {
            // Restores the scale saved at pause, not 1, so a slowed or sped-up game returns to the
            // same speed.
            Time.timeScale = _prePauseTimeScale;
            _isGamePaused = false;
        }
    }

    // Load level and show indicator:
    public void LoadLevel(string name, bool showLoadingIndicator = true)
    {
        // load the level with an indicator or not?
        // in menu or ingame, but not in init:
        if (showLoadingIndicator == true && iGUIRoot.instance != null)
        {
            iGUILoadingHelper.showLoading(iGUILoading.Circuit, 0.2f);
            iGUILoadingHelper.indicator.setY(0.4f);
            iGUILoadingHelper.indicator.label.text = "Loading ...";
            // do NOT show an image - before it was the game logo:
            iGUILoadingHelper.indicator.image = null;
        }
        
        // The load is synchronous, so the indicator above is shown once and gets no progress
        // updates.
        Application.LoadLevel(name);
    }

    private IEnumerator LoadLevelAsync(AsyncOperation async)
    {
        while (!async.isDone)
        {
            iGUILoadingHelper.progress = async.progress;
            yield return null;
        }
        iGUILoadingHelper.hideLoading();
    }

    public static string GetMoreGamesURL()
    {
        return _moreGamesURL;
    }

    // Save new highscore:
    public static void SaveHighscore(float score, string name, bool addIdentical = true)
    {
        // Endless:
        // Save highscore to GameMode.EndlessSuicide:
        if (CurrentGameMode == GameMode.EndlessSuicide)
        {
            List<float> scoreList = new List<float>();
            List<string> nameList = new List<string>();

            for (int i = 1; i <= 10; i++)
            {
                // Empty slots read as score 0 with an empty name, so a fresh list is ten zero
                // entries that any positive score outranks.
                float highScoreTemp = PlayerPrefs.GetFloat("EndlessHighScore" + i, 0);
                string nameTemp = PlayerPrefs.GetString("EndlessHighScore" + i + "Name", string.Empty);

                // prevent double adding - if we save a high score from the menu:
                if (!addIdentical && highScoreTemp == score && nameTemp == name)
                {
                    // With addIdentical false, an exact score-and-name match already stored ends
                    // the whole method, so nothing is re-sorted and the leaderboard submit below
                    // is skipped too.
                    return;
                }
                scoreList.Add(highScoreTemp);
                nameList.Add(nameTemp);
            }

            // add new score:
            scoreList.Add(score);
            // sort the list, lowest value first:
            scoreList.Sort();
            // reverse the list, highest value first:
            scoreList.Reverse();



            // find place inside the list and save index:
            int indexOfNewScore = scoreList.LastIndexOf(score);
            // Both lists hold ten entries before this insert, so the name lands at the same index
            // as its score; LastIndexOf places a tied new score after equal older ones, e.g.
            // scores 50,40,40 plus a new 40 put the new name fourth.
            nameList.Insert(indexOfNewScore, name);


            // save new highscore list to PlayerPrefs:
            for (int i = 1; i <= 10; i++)
            {
                // Only the first ten of the eleven entries are written back, so the lowest score
                // and its name drop off the stored list.
                PlayerPrefs.SetFloat("EndlessHighScore" + i, scoreList[i - 1]);
                PlayerPrefs.SetString("EndlessHighScore" + i + "Name", nameList[i - 1]);
            }
        }

        // submit to leaderboard:
        SocialPlatformController.Instance.SetBestScore((int)score, GameModeToLeaderboard(GlobalData.CurrentGameMode), true, false);
    }

    private void SetQualitySettings()
    {
        int quality_setting = 0;

        // set frame rate to 60fps:
        Application.targetFrameRate = 60;

        // if the screen resolution width is equal or lower than 1024:
        if (Screen.width <= 1024 && Screen.width > 480)
        {
            // use MEDIUM quality level:
            quality_setting = 1;
            // set frame rate to 50fps:
            Application.targetFrameRate = 50;
        }
        // if the screen resolution width is equal or lower than 480:
        else if (Screen.width <= 480)
        {
            // use LOW quality level:
            quality_setting = 2;
            // set frame rate to 30fps:
            Application.targetFrameRate = 30;
        }

        // set quality:
        QualitySettings.SetQualityLevel(quality_setting, true);
    }
}
