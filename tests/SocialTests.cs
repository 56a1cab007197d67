/*
 * Tests of signing in, loading scores and reporting them, all checked through the Social log lines
 * and menu labels in the driver's output. Each test starts from Social.Reset. Call turns an action
 * into a one-shot step for Driver.Run, which lets the leaderboard view be printed mid-script.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[Collection("InProcess")]
public class SocialTests
{
	private const string Endless = "de.lorrator.ios.streethuggers.endlessleaderboard";
	private const string Sudden = "de.lorrator.ios.streethuggers.suddenleaderboard";

	/// <summary>
	/// The done flag is captured per call, so the first invocation runs the action and returns
	/// "wait 0.1", and every later one returns null.
	/// </summary>
	private static Func<string, string> Call(Action action)
	{
		bool done = false;
		return show =>
		{
			if (done)
			{
				return null;
			}
			done = true;
			action();
			return "wait 0.1";
		};
	}

	[Fact]
	public void SignInAtBootLoadsThePlatformsScoresBackAsBestScores()
	{
		Social.Reset();
		Social.ReportScore(42, Endless, success => { });
		Social.ReportScore(7, Sudden, success => { });
		string output = Driver.Run("wait 6;click LocalHighscoreButton;show;click MainMenuButton;click SuddenSuicideButton;show");
		// Sign-in must come before achievements load.
		Assert.True(output.IndexOf("Social: signed in") < output.IndexOf("Social: 0 achievements loaded"));
		Assert.Contains("Social: 1 scores of " + Endless + " loaded", output);
		Assert.Contains("FirstPlaceLabel \"42 - Local Player\"", output);
		// The endless score fills the local list's first place; the sudden score must not appear
		// there, only as that mode's best.
		Assert.DoesNotContain("\"7 - Local Player\"", output);
		Assert.Contains("BestSavedLabel \"Best: 7\"", output);
	}

	[Fact]
	public void ARoundsScoreIsReportedAsItsBestAndResetKeepsThePlatformsScore()
	{
		Social.Reset();
		string output = Driver.Run("wait 6;click SuddenSuicideButton",
			Driver.Until(show => show.Contains("ScoreLabel"), show => "wait 1"),
			Call(() => SocialPlatformController.Instance.ShowLeaderboardUI()),
			"click ResultMainMenuButton;click LocalHighscoreButton;click ResetScoresButton;click ResetConfirmButton;click MainMenuButton;click SuddenSuicideButton;show",
			Call(() => SocialPlatformController.Instance.ShowLeaderboardUI()));
		string score = Regex.Match(output, @"ScoreLabel ""(\d+) of 100""").Groups[1].Value;
		Assert.Single(Regex.Matches(output, "Log: Reported score successfully"));
		// Both leaderboard views list the round's score, so resetting local scores left the
		// platform's score alone while the local best went to 0.
		Assert.Equal(2, Regex.Matches(output, "  " + Sudden + ": " + score + " \\(local-player\\)").Count);
		Assert.Contains("BestSavedLabel \"Best: 0\"", output);
	}

	[Fact]
	public void ALowerScoreChangesNeitherTheBestNorThePlatformAndTheViewsPrintWhatIsHeld()
	{
		Social.Reset();
		Driver.Run(string.Empty);
		StringWriter views = new StringWriter();
		// Output is captured only after Driver.Run, so just the views printed below are searched.
		Engine.Out = views;
		SocialPlatformController controller = SocialPlatformController.Instance;
		controller.SetBestScore(10, Leaderboard.Endless);
		// 5 is lower than the held 10, so it is ignored.
		controller.SetBestScore(5, Leaderboard.Endless);
		Assert.Equal(10, controller.GetBestLocalScore(Leaderboard.Endless));
		controller.SetBestScore(3, Leaderboard.Endless, true, true);
		Assert.Equal(3, controller.GetBestLocalScore(Leaderboard.Endless));
		controller.ShowLeaderboardUI();
		controller.ShowAchievementsUI();
		// Three calls give exactly two reports, so the ignored 5 was not reported.
		Assert.Equal(2, Regex.Matches(views.ToString(), "Reported score successfully").Count);
		Assert.Contains("Social: leaderboards\n  " + Endless + ": 3 (local-player)\nSocial: achievements", views.ToString());
	}
}
