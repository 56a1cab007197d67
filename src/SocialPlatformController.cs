/*
 * Links game progress to the platform's social API. Achievement progress and best scores are kept
 * in PlayerPrefs and reported when the local user is authenticated. After a successful
 * authentication it loads remote achievements and scores and merges them into local storage
 * without lowering saved values. Init, called from Awake, builds the enum-to-ID maps; the
 * leaderboard map gets two entries.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using System.Collections;
using System.Collections.Generic;

public class SocialPlatformController : MonoBehaviour
{
	public static SocialPlatformController Instance 
	{ 
		get; 
		private set; 
	}
	
	private SortedList<Achievement, string> _achievementIDsList;
	private SortedList<Achievement, double> _achievementProgressList;
	private SortedList<Leaderboard, string> _leaderBoardIDsList;
	
	private void Awake()
	{
		Instance = this;
		
		Init();
	}
	
	public string GetLeaderboardID(Leaderboard leaderboard)
	{
		// The indexer throws KeyNotFoundException for a leaderboard with no entry, such as Null.
		return _leaderBoardIDsList[leaderboard];
	}
	
	public string GetAchievementID(Achievement achievement)
	{
		// Null has no ID, so it returns null instead of doing a lookup.
		if (achievement == Achievement.Null)
		{
			return null;
		}
		
		return _achievementIDsList[achievement];
	}
	
	public Achievement GetAchievementEnum(string achievementID)
	{
		Achievement achievement = Achievement.Null;
		
		// Linear scan over the values. With duplicate IDs the last matching key wins; with no
		// match the result stays Null.
		for(int i = 0; i < _achievementIDsList.Values.Count; i++)
		{
			if (_achievementIDsList.Values[i] == achievementID)
			{
				achievement = _achievementIDsList.Keys[i];
			}
		}
		
		return achievement;
	}
	
	public Leaderboard GetLeaderboardEnum(string leaderboardID)
	{
		Leaderboard leaderboard = Leaderboard.Null;
		
		for(int i = 0; i < _leaderBoardIDsList.Values.Count; i++)
		{
			if (_leaderBoardIDsList.Values[i] == leaderboardID)
			{
				leaderboard = _leaderBoardIDsList.Keys[i];
			}
		}
		
		return leaderboard;
	}
	
	/// <summary>
	/// Progress is stored as a float under the achievement's ID and defaults to 0.
	/// </summary>
	public double GetLocalAchievementProgress(Achievement achievement)
	{
		return PlayerPrefs.GetFloat(GetAchievementID(achievement), 0f);
	}
	
	public void SetAchievementProgress(Achievement achievement, double progress, bool reportToRemote = true)
	{
		// Clamps to 0..1 and never lowers saved progress: saved 0.6 with a new 0.4 keeps 0.6.
		progress = Mathf.Clamp01((float)progress);
		
		float savedProgress = (float)GetLocalAchievementProgress(achievement);
		
		if (savedProgress > progress)
		{
			progress = savedProgress;
		}
		
		
		PlayerPrefs.SetFloat(GetAchievementID(achievement), (float)progress);
		
		
		if (reportToRemote && Social.localUser.authenticated)
		{
			// Reported as a percentage, so 0.6 is sent as 60.
			Social.ReportProgress(GetAchievementID(achievement), progress * 100.0, (bool success) => {
			// handle success or failure
				if (success)
				{
					Debug.Log("Reported achievement progress successfully");
				}
				else
				{
					Debug.Log("Failed to report achievement progress");
				}
			});
		}
	}
	
	public void SetBestScore(int score, Leaderboard leaderboard, bool reportToRemote = true, bool overwriteIfScoreIsSmaller = false)
	{
		// Unless forced, a lower score is ignored. An equal score is written and reported again.
		if (overwriteIfScoreIsSmaller == false && score < GetBestLocalScore(leaderboard))
		{
			return;
		}
		
		PlayerPrefs.SetInt(GetBestLocalScorePlayerPrefsID(leaderboard), score);
		
		if (reportToRemote && Social.localUser.authenticated)
		{
			Debug.Log("LeaderboardID: " + GetLeaderboardID(leaderboard));
			
			Social.ReportScore(score, GetLeaderboardID(leaderboard), (bool success) => 
			{
				Debug.Log(success ? "Reported score successfully" : "Failed to report score");
			});
		}
	}
	
	public void ResetAllLocalBestScores()
	{
			// Forces both stored bests to zero without reporting remotely.
			SetBestScore(0, Leaderboard.Endless, false, true);
			SetBestScore(0, Leaderboard.Sudden, false, true);
	}
	
	public int GetBestLocalScore(Leaderboard leaderboard)
	{
		return PlayerPrefs.GetInt(GetBestLocalScorePlayerPrefsID(leaderboard), 0);
	}
	
	public void AuthenticateLocalUser()
	{
		if (Social.localUser.authenticated)
		{
			return;
		}
		
		// The result arrives later in ProcessAuthenticationCallback.
		Social.localUser.Authenticate(ProcessAuthenticationCallback);
	}
	
	public bool IsAuthenticated()
	{
		return Social.localUser.authenticated;
	}
	
	public void ShowAchievementsUI()
	{
		// If the user is not yet authenticated when checked below, nothing is shown. The
		// authentication result comes later through the callback.
		AuthenticateLocalUser();
		
		if (Social.localUser.authenticated == false)
		{
			return;
		}
		
		Social.ShowAchievementsUI();
	}
	
	public void ShowLeaderboardUI()
	{
		AuthenticateLocalUser();
		
		if (Social.localUser.authenticated == false)
		{
			return;
		}
		
		Social.ShowLeaderboardUI();
	}
	
	private void Init()
	{
		_achievementIDsList = new SortedList<Achievement, string>();
		_achievementProgressList = new SortedList<Achievement, double>();
		_leaderBoardIDsList = new SortedList<Leaderboard, string>();
		
		// Caches the saved local progress of each Achievement value at startup.
		foreach(Achievement achievement in Enum.GetValues(typeof(Achievement)))
		{
			_achievementProgressList.Add(achievement, GetLocalAchievementProgress(achievement));
		}
		
		_leaderBoardIDsList.Add(Leaderboard.Endless, "de.lorrator.ios.streethuggers.endlessleaderboard");
		_leaderBoardIDsList.Add(Leaderboard.Sudden, "de.lorrator.ios.streethuggers.suddenleaderboard");
	}
	
	private void SyncWithGC()
	{
		if (Social.localUser.authenticated == false)
		{
			return;
		}
		
		// Both loads are asynchronous. Their callbacks merge remote data through the setters with
		// reporting turned off, so nothing is sent back.
		Social.LoadAchievements(LoadAchievementsCallback);
		foreach (string leaderboardID in _leaderBoardIDsList.Values)
		{
			Social.LoadScores(leaderboardID, LoadScoresCallback);
		}
	}
	
	private string GetBestLocalScorePlayerPrefsID(Leaderboard leaderboard)
	{
		switch (leaderboard)
		{
		case Leaderboard.Endless:
		{
			return "EndlessBestScore";
		}
		case Leaderboard.Sudden:
		{
			return "SuddenBestScore";
		}
		// Any other leaderboard shares the Endless key.
		default:
		{
			return "EndlessBestScore";
		}
		}
	}
	
	private void ProcessAuthenticationCallback (bool success)
	{
		if (success == true)
		{
			Debug.Log("Authentication successfull");
			
			// Lets the platform show its own banner when an achievement completes.
			GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
				
			SyncWithGC();
		}
		else
		{
			Debug.Log("Failed to authenticate");
		}
	}
	
	private void LoadAchievementsCallback(IAchievement[] achievements)
	{
		foreach(IAchievement achievement in achievements)
		{
			Achievement achievementEnum = GetAchievementEnum(achievement.id);
			
			if (achievementEnum != Achievement.Null)
			{
				// The remote percentage becomes a fraction, e.g. 75 becomes 0.75.
				SetAchievementProgress(achievementEnum,  achievement.percentCompleted * 0.01, false);
			}
			else
			{
				Debug.LogError("AchievementID not found");
			}
		}
		
	}
	
	private void LoadScoresCallback (IScore[] scores)
	{
		foreach(IScore score in scores)
		{
			// Only the local user's entries are kept. The value is cast to int for the local best
			// score.
			if (score.userID == Social.localUser.id)
			{
				SetBestScore((int)score.value,  GetLeaderboardEnum(score.leaderboardID), false, false);
				
				// SaveHighscore files the score under the current mode, so the board's mode stands
				// in for it while saving.
				GameMode currentGameMode = GlobalData.CurrentGameMode;
				GlobalData.CurrentGameMode = GlobalData.LeaderboardToGameMode(GetLeaderboardEnum(score.leaderboardID));
				GlobalData.SaveHighscore(score.value, Social.localUser.userName, false);
				GlobalData.CurrentGameMode = currentGameMode;
			}
		}
	}
}
