/*
 * Plays scripted runs through the menu scenes and checks the printed log of the player. Each test
 * passes a semicolon-separated script to PlayerRun.Run, with an optional argument such as a screen
 * size, and gets the whole output back. Assertions read either that whole text, for messages such
 * as music, banners or opened links, or PlayerRun.Show(output, n) for the n-th show step of the
 * script, counted from 1. Every script starts with ToMenu, so commands run only once the main menu
 * is up.
 */
using System.Text.RegularExpressions;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Waits past the startup scenes, so the next command meets the main menu.
	/// </summary>
	private const string ToMenu = "wait 6;";

	[Fact]
	public void MainMenuPlaysMusicWithATopBannerAndKeepsTheTypedName()
	{
		string output = PlayerRun.Run(ToMenu + "show;type PlayerNameTextField Alice;click HowToPlayButton;click BackToMainMenuButton;show;click MoreGamesButton");
		Assert.Contains("Audio: music MainMenu", output);
		// Show 1 follows the first menu load, before the name is typed. Show 2 follows the return
		// from HowToPlay, so the typed name must survive a scene load.
		Assert.Contains("Banner: top", PlayerRun.Show(output, 1));
		Assert.Contains("Textfield PlayerNameTextField \"John Doe\"", PlayerRun.Show(output, 1));
		Assert.Contains("Textfield PlayerNameTextField \"Alice\"", PlayerRun.Show(output, 2));
		Assert.Contains("OpenURL: market://search?q=Example-Studio", output);
	}

	[Theory]
	[InlineData("EndlessSuicideButton", "Endless", "MotivationBar")]
	[InlineData("SuddenSuicideButton", "Sudden", "image1")]
	public void ModeButtonsSetTheModeAndLoadTheRound(string button, string music, string modeElement)
	{
		string output = PlayerRun.Run(ToMenu + "click " + button + ";show");
		Assert.Contains("Scene loaded: Ingame", output);
		Assert.Contains("Audio: music " + music, output);
		Assert.Contains(" " + modeElement + " ", PlayerRun.Show(output, 1));
	}

	[Theory]
	[InlineData("LocalHighscoreButton", "LocalHighscore", "Audio: music LocalHighscore")]
	[InlineData("HowToPlayButton", "HowToPlay", "Audio: music MainMenu")]
	[InlineData("CreditsButton", "Credits", "Audio: music MainMenu")]
	public void ScreenButtonsLoadTheirScreenWithMusicAndABottomBanner(string button, string scene, string music)
	{
		string output = PlayerRun.Run(ToMenu + "click " + button + ";show");
		Assert.StartsWith(scene, PlayerRun.Show(output, 1));
		Assert.Contains(music, output);
		Assert.Contains("Banner: bottom", PlayerRun.Show(output, 1));
		int removed = output.LastIndexOf("AdMob: banner at top removed");
		// Uses the last occurrence of each message. The top banner must be removed before the
		// bottom smart banner appears for the screen just loaded.
		Assert.True(removed >= 0 && removed < output.LastIndexOf("AdMob: banner smartBanner at bottom"));
	}

	[Fact]
	public void RateItShowsOnTheThirdMenuLoadAndMakesTheMenuPassive()
	{
		// The menu loads once via ToMenu and once after each MainMenuButton, so show 2 sees the
		// third load, where the prompt appears and the buttons report passive. The clicked mode
		// button is then refused rather than starting a round.
		string output = PlayerRun.Run(ToMenu + "show;click CreditsButton;click MainMenuButton;click CreditsButton;click MainMenuButton;show;click EndlessSuicideButton");
		Assert.DoesNotContain("RateItRateButton", PlayerRun.Show(output, 1));
		Assert.Contains("Button RateItRateButton", PlayerRun.Show(output, 2));
		Assert.Contains("Button EndlessSuicideButton \"\" font=Font18 style=MainMenu_EndlessSuicideButton passive", PlayerRun.Show(output, 2));
		Assert.Contains("Click refused: EndlessSuicideButton", output);
	}

	[Theory]
	[InlineData("RateItRateLaterButton", true)]
	[InlineData("RateItNeverRateButton", false)]
	[InlineData("RateItRateButton", false)]
	public void EachRateItButtonClosesThePromptAndOnlyLaterAsksAgain(string button, bool asksAgain)
	{
		string threeLoads = "click CreditsButton;click MainMenuButton;click CreditsButton;click MainMenuButton;click CreditsButton;click MainMenuButton;";
		// The prompt is answered, shown as gone and no longer passive, and three more menu loads
		// follow. Only RateLater expects it back, and only the rate button opens the store page.
		string output = PlayerRun.Run(ToMenu + threeLoads + "click " + button + ";show;" + threeLoads + "show");
		Assert.DoesNotContain("RateItRateButton", PlayerRun.Show(output, 1));
		Assert.DoesNotContain("passive", PlayerRun.Show(output, 1));
		Assert.Equal(asksAgain, PlayerRun.Show(output, 2).Contains("RateItRateButton"));
		Assert.Equal(button == "RateItRateButton", output.Contains("OpenURL: market://details?id="));
	}

	[Fact]
	public void LocalHighscoresShowTenPlacesAndResetAsksFirst()
	{
		string output = PlayerRun.Run(ToMenu + "click LocalHighscoreButton;show;click ResetScoresButton;show;click ResetCancelButton;show;click ResetScoresButton;click ResetConfirmButton;show");
		Assert.Equal(10, Regex.Matches(PlayerRun.Show(output, 1), "PlaceLabel \"0 - Empty\"").Count);
		Assert.Contains("Audio: stop Rain (fade 2 s)", output);
		Assert.Contains("ResetConfirmButton", PlayerRun.Show(output, 2));
		// Both Cancel and Confirm close the confirmation. Show 4 follows a second request that was
		// confirmed.
		Assert.DoesNotContain("ResetConfirmButton", PlayerRun.Show(output, 3));
		Assert.DoesNotContain("ResetConfirmButton", PlayerRun.Show(output, 4));
	}

	[Fact]
	public void CreditsOpenTheThreeMusicLinksAndGoBack()
	{
		string output = PlayerRun.Run(ToMenu + "click CreditsButton;click JohnHarrisonButton;click KevinMacLeodButton;click AlastairCameronButton;click MainMenuButton;click HowToPlayButton;click BackToMainMenuButton;show");
		Assert.Equal(3, Regex.Matches(output, "OpenURL: http://freemusicarchive.org/music/").Count);
		Assert.StartsWith("MainMenu", PlayerRun.Show(output, 1));
	}

	[Fact]
	public void FontsAndAdjustersFollowTheScreen()
	{
		// The run starts at 960x640, twice the 480x320 base, so the logo rect doubles. After
		// resizing to 1440x960 it triples. Loading test twice with identical results shows that
		// the slide-panel adjuster does not scale again on a reload.
		string output = PlayerRun.Run(ToMenu + "show;resolution 1440 960;show;load test;show;load test;show", "--screen 960x640");
		Assert.Contains("Skin font: Font30", PlayerRun.Show(output, 1));
		Assert.Contains("EndlessSuicideButton \"\" font=Font36 style=MainMenu_EndlessSuicideButton", PlayerRun.Show(output, 1));
		Assert.Contains("Label label1 \"\" font=Font24 style=MainMenu_label1", PlayerRun.Show(output, 1));
		Assert.Contains("LogoImage \"\" font=Font30 rect=(80, 40, 800, 200)", PlayerRun.Show(output, 1));
		Assert.Contains("LogoImage \"\" font=Font30 rect=(120, 60, 1200, 300)", PlayerRun.Show(output, 2));
		Assert.Contains("Skin font: Font45", PlayerRun.Show(output, 3));
		Assert.Contains("controlPanelHeight=120 selected=360x120 nonSelected=300x90", PlayerRun.Show(output, 3));
		Assert.Contains("controlPanelHeight=120 selected=360x120 nonSelected=300x90", PlayerRun.Show(output, 4));
	}
}
