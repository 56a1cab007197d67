/*
 * Drives the player inside this process through Endless or Sudden rounds, finds a powerup of a
 * wanted type on screen, touches it, and compares the printed screens before and after: a quicker
 * net for Speed, a higher bar for Motivation, stretched firemen and net for Stretch. Other tests
 * check that an untouched powerup leaves after about eight seconds and that Sudden offers no
 * Motivation powerup. Each phase given to Driver.Run is a command string or a function asked for
 * the next command, so a value found in one phase reaches a later one through a captured local.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[Collection("InProcess")]
public class PowerupTests
{
	/// <summary>
	/// Groups 1 and 2 are the powerup's screen x and y, group 3 its type, taken from the name of
	/// its idle clip.
	/// </summary>
	private const string PowerupPattern = @"Sprite Powerup\(Clone\) at \((\d+), (\d+)\) (\w+)_Idle";

	/// <summary>
	/// Plays Endless until the round's first powerup is of the type, restarting the round when it
	/// is not; its touch is the next command.
	/// </summary>
	private static Func<string, string> FindPowerup(string type, Action<string> found)
	{
		return Driver.Until(show =>
		{
			// Puts the wanted type in place of the type group, so only that kind matches while the
			// coordinates stay groups 1 and 2.
			Match match = Regex.Match(show, PowerupPattern.Replace(@"(\w+)_Idle", type + "_Idle"));
			if (match.Success)
			{
				found("touch " + match.Groups[1].Value + " " + match.Groups[2].Value + " 0.1");
			}
			return match.Success;
		}, show =>
		{
			// A screen with ContinueButton is taken as the pause menu opened by the step below, so
			// the round restarts to look for a better first powerup.
			if (show.Contains("ContinueButton"))
			{
				return "click PauseRestartButton";
			}
			// A powerup of another type is on screen, so the game is paused first; with none yet,
			// half a second passes before the next look.
			return Regex.IsMatch(show, PowerupPattern) ? "click PauseButton" : "wait 0.5";
		});
	}

	private static Func<string, string> Then(Func<string> command)
	{
		bool done = false;
		return show =>
		{
			// Answers command() once and null after, which ends its phase; command runs only then,
			// so it reads what an earlier phase stored.
			string next = done ? null : command();
			done = true;
			return next;
		};
	}

	private static float NetX(string show)
	{
		return float.Parse(Regex.Match(show, @"Sprite RescueNet at \((\d+), ").Groups[1].Value, CultureInfo.InvariantCulture);
	}

	private static float Bar(string show)
	{
		return float.Parse(Regex.Match(show, @"MotivationBar ""([\d.]+)""").Groups[1].Value, CultureInfo.InvariantCulture);
	}

	[Fact]
	public void SpeedMakesTheNetFollowFasterForTenSeconds()
	{
		string touch = null;
		string output = Driver.Run("wait 6;click EndlessSuicideButton", FindPowerup("Speed", t => touch = t), Then(() => touch),
			"show;touch 400 48 0.5;show;wait 10;show;touch 80 48 0.5;show");
		Assert.Contains("Audio: play SpeedPowerup", output);
		string[] shows = PlayerRun.Shows(output);
		int n = shows.Length;
		// Share of the gap to x 400 still left after half a second of touching: a net at 240 (gap
		// 160) that reaches 370 gives 30/160, about 0.19.
		float fast = (400f - NetX(shows[n - 3])) / (400f - NetX(shows[n - 4]));
		float normal = (80f - NetX(shows[n - 1])) / (80f - NetX(shows[n - 2]));
		Assert.True(fast < 0.25f, "fast " + fast);
		Assert.True(normal > 0.3f, "normal " + normal);
	}

	[Fact]
	public void MotivationRaisesTheBarByATenth()
	{
		string touch = null;
		string output = Driver.Run("wait 6;click EndlessSuicideButton", FindPowerup("Motivation", t => touch = t),
			"show", Then(() => touch), "show");
		Assert.Contains("Audio: play MotivationPowerup", output);
		string[] shows = PlayerRun.Shows(output);
		float raised = Bar(shows[shows.Length - 1]) - Bar(shows[shows.Length - 2]);
		// A death (-0.05) or a catch (+0.01) in the same tenth of a second may add its part.
		Assert.InRange(raised, 0.04f, 0.125f);
		Assert.Contains("Motivation_Pickup", shows[shows.Length - 1]);
	}

	[Fact]
	public void StretchSwitchesTheFiremenAndTheNetForTenSeconds()
	{
		string touch = null;
		string output = Driver.Run("wait 6;click EndlessSuicideButton", FindPowerup("Stretch", t => touch = t), Then(() => touch),
			"show;wait 10.5;show");
		string[] shows = PlayerRun.Shows(output);
		Assert.Matches(@"Sprite FireMen at \(\d+, \d+\) FireMen_Stretched(Idle|Walk)", shows[shows.Length - 2]);
		Assert.Matches(@"Sprite RescueNet at \(\d+, \d+\) RescueNet_Stretched", shows[shows.Length - 2]);
		Assert.Matches(@"Sprite FireMen at \(\d+, \d+\) FireMen_(Idle|Walk)", shows[shows.Length - 1]);
		// The newline makes the clip name exactly RescueNet, so a stretched name cannot match.
		Assert.Matches(@"Sprite RescueNet at \(\d+, \d+\) RescueNet\n", shows[shows.Length - 1]);
	}

	[Fact]
	public void AnUntouchedPowerupGoesAfterEightSecondsAndTheSpawnerWithTheResult()
	{
		GameObject powerup = null;
		bool aliveBefore = false;
		int frames = 0;
		Driver.Run("wait 6;click EndlessSuicideButton",
			Driver.Until(show => Regex.IsMatch(show, PowerupPattern), show => "wait 0.1"),
			Then(() =>
			{
				// Runs in this process, so the powerup's object is read straight from the scene.
				powerup = Array.Find(Engine.SceneObjects(), go => go.active && go.GetComponent<Powerup>() != null);
				return "wait 7.8";
			}),
			Then(() =>
			{
				aliveBefore = powerup.active;
				return "wait 0.02";
			}),
			(Func<string, string>)(show => powerup.active && ++frames < 30 ? "wait 0.02" : null),
			Driver.Until(show => show.Contains("ScoreLabel"), show => "wait 1"));
		// Seen at most a tenth of a second after it came, it goes at eight seconds, checked frame by frame.
		Assert.True(aliveBefore);
		// About 7.82 seconds have passed since it was seen, so it should go within roughly 0.2
		// seconds, some 4 to 9 steps of 0.02; the range leaves room for frame timing.
		Assert.InRange(frames, 1, 25);
		// Checked once the results screen shows ScoreLabel, when no object named PowerupSpawner
		// may remain.
		Assert.Null(GameObject.Find("PowerupSpawner"));
	}

	[Fact]
	public void SuddenHasNoMotivationPowerups()
	{
		string output = Driver.Run("wait 6;click SuddenSuicideButton",
			Driver.Until(show => show.Contains("ScoreLabel"), show => "wait 1"));
		// At least one powerup must appear, so the missing Motivation type is not just a round
		// without powerups.
		Assert.Matches(PowerupPattern, output);
		Assert.DoesNotContain("Motivation_Idle", output);
	}
}
