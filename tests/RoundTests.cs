/*
 * Integration tests drive the game with scripted commands such as wait, click, type, touch and
 * show, then check the text dump each show writes. RoundTests passes a whole script to
 * PlayerRun.Run and picks dumps by their number with PlayerRun.Show. CatchTests uses Driver.Run,
 * which takes script strings and step functions; each function gets a dump and returns the next
 * command. The second CatchTests test also reads live Jumper objects between steps.
 */
using System.Text.RegularExpressions;
using Xunit;

public class RoundTests
{
	/// <summary>
	/// Keeps only the indented Sprite lines of dump n, joined by newlines, so two dumps can be
	/// compared on sprite positions and states alone.
	/// </summary>
	private static string Sprites(string output, int n)
	{
		return string.Join("\n", Regex.Matches(PlayerRun.Show(output, n), "  Sprite .*"));
	}

	[Fact]
	public void JumpersComeFromTheSidesClimbAndJumpToTheStreet()
	{
		// Twelve dumps, half a second apart; the assertions below search the whole output, so a
		// match in any dump counts.
		string output = PlayerRun.Run("wait 6;click EndlessSuicideButton" + string.Concat(System.Linq.Enumerable.Repeat(";wait 0.5;show", 12)));
		// An x of 0–29 (or negative) or 450–499 at y 44 puts a walking jumper at the left or right
		// edge.
		Assert.Matches(@"Sprite Jumper\(Clone\) at \((-?[12]?\d|4[5-9]\d), 44\) Walk", output);
		Assert.Matches(@"Sprite Jumper\(Clone\) at \(\d+, ([5-9]\d|1\d\d|2[0-4]\d)\) Walk", output);
		Assert.Matches(@"Sprite Jumper\(Clone\) at \(\d+, 25\d\) Idle", output);
		// A y of 100–399 while jumping or falling means the jumper is in mid-air.
		Assert.Matches(@"Sprite Jumper\(Clone\) at \(\d+, [1-3]\d\d\) (Jump|Fall)", output);
		// A y of 20–39 is street level.
		Assert.Matches(@"Sprite Jumper\(Clone\) at \(\d+, [23]\d\) Death", output);
		Assert.Contains("Audio: play JumperHitsFloor", output);
	}

	[Fact]
	public void SuddenEndsWhenNoneIsLeftAndKeepsTheBestScore()
	{
		// Dump 1 is taken early in the round, dump 2 is the result after 80 seconds, and dump 3 is
		// the restarted round.
		string output = PlayerRun.Run("wait 6;click SuddenSuicideButton;wait 3;show;wait 80;show;click ResultRestartButton;show");
		Assert.Matches(@"SavedOfTotalLabel ""\d+ / 100""", PlayerRun.Show(output, 1));
		string score = Regex.Match(PlayerRun.Show(output, 2), @"ScoreLabel ""(\d+) of 100""").Groups[1].Value;
		Assert.NotEqual(string.Empty, score);
		Assert.Contains("BestSavedLabel \"Best: " + score + "\"", PlayerRun.Show(output, 3));
	}

	[Fact]
	public void PauseStopsTheRoundAndTheResultOffersItsButtons()
	{
		// Dumps 1–2 come while paused, 3 after continuing, 4 is the result, 5–7 are around the
		// screensaver touches and 8 is after returning to the main menu.
		string output = PlayerRun.Run("wait 6;click EndlessSuicideButton;wait 8;click PauseButton;show;wait 5;show;click ContinueButton;wait 1;show;"
			+ "click PauseButton;click PauseMainMenuButton;click EndlessSuicideButton;click PauseButton;click PauseRestartButton;wait 100;show;"
			+ "click ScreensaverButton;show;touch 240 200 0.2;show;touch 240 200 0.5;show;click ResultMainMenuButton;show");
		Assert.Contains("Button ContinueButton", PlayerRun.Show(output, 1));
		Assert.DoesNotContain("PauseButton \"\"", PlayerRun.Show(output, 1));
		// Five seconds of pause must leave every sprite unchanged.
		Assert.Equal(Sprites(output, 1), Sprites(output, 2));
		Assert.Contains("Button PauseButton", PlayerRun.Show(output, 3));
		Assert.NotEqual(Sprites(output, 2), Sprites(output, 3));
		// The first Ingame load comes from the first click; the menu round trip and the pause
		// restart must each load it again.
		Assert.Equal(2, Regex.Matches(output, "Scene loaded: Ingame").Count - 1);
		Assert.Contains("Button ResultRestartButton", PlayerRun.Show(output, 4));
		Assert.DoesNotContain("ScoreLabel", PlayerRun.Show(output, 5));
		Assert.DoesNotContain("ScoreLabel", PlayerRun.Show(output, 6));
		Assert.Contains("ScoreLabel", PlayerRun.Show(output, 7));
		Assert.StartsWith("MainMenu", PlayerRun.Show(output, 8));
	}
}

[Collection("InProcess")]
public class CatchTests
{
	[Fact]
	public void ANetUnderAFallingJumperSavesItAndTheScoreIsKeptUntilReset()
	{
		// Catches jumpers until a nonzero saved count shows, then waits one second at a time until
		// the result's ScoreLabel appears.
		string output = Driver.Run("wait 6;type PlayerNameTextField Alice;click EndlessSuicideButton",
			Driver.Until(show => Regex.IsMatch(show, @"SavedOfTotalLabel ""[1-9]"), Driver.Catch),
			Driver.Until(show => show.Contains("ScoreLabel"), show => "wait 1"),
			"click LocalHighscoreButton;show;click MainMenuButton;click EndlessSuicideButton;show;click PauseButton;click PauseMainMenuButton;click RateItRateLaterButton;"
			+ "click LocalHighscoreButton;click ResetScoresButton;click ResetCancelButton;show;click ResetScoresButton;click ResetConfirmButton;show");
		Assert.Contains("Audio: play Trampoline", output);
		string score = Regex.Match(output, @"ScoreLabel ""([1-9]\d*)""").Groups[1].Value;
		string[] shows = PlayerRun.Shows(output);
		int n = shows.Length;
		// Dumps counted from the end are the highscore list, the new round, the list after
		// cancelling and the list after confirming the reset.
		Assert.Contains("FirstPlaceLabel \"" + score + " - Alice\"", shows[n - 4]);
		Assert.Contains("Best: " + score, shows[n - 3]);
		Assert.Contains("FirstPlaceLabel \"" + score + " - Alice\"", shows[n - 2]);
		Assert.Equal(10, Regex.Matches(shows[n - 1], "PlaceLabel \"0 - Empty\"").Count);
	}

	[Fact]
	public void AJumperThatHitsTheStreetDiesLowersMotivationAndIsClearedAfterTwentySeconds()
	{
		Jumper corpse = null;
		bool deadBefore = false;
		string output = Driver.Run("wait 6;click EndlessSuicideButton",
			Driver.Until(show => show.Contains("JumperHitsFloor"), show => "wait 0.1"),
			(System.Func<string, string>)(show =>
			{
				// The second call comes 19 seconds after the hit, so the corpse must still be
				// present then.
				if (corpse != null)
				{
					deadBefore = corpse.IsDead && corpse.gameObject.active;
					return null;
				}
				corpse = System.Array.Find(UnityEngine.Engine.SceneObjects(), go => go.active && go.GetComponent<Jumper>() != null && go.GetComponent<Jumper>().IsDead).GetComponent<Jumper>();
				return "wait 19";
			}),
			"show;wait 1.5");
		string[] shows = PlayerRun.Shows(output);
		// The last dump comes 20.5 seconds after the hit.
		Assert.Matches(@"MotivationBar ""0\.\d\d""", shows[shows.Length - 1]);
		Assert.Contains(" Death alpha=", shows[shows.Length - 1]);
		Assert.True(deadBefore);
		Assert.False(corpse.IsDead && corpse.gameObject.active);
	}
}
