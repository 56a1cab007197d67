/*
 * Runs the player as its own process and checks its output: sign-in before the splash, the menu
 * five seconds later, and a key skipping to it only once.
 */
using Xunit;

public class BootTests
{
	[Fact]
	public void BootSignsInAndLoadsTheSplash()
	{
		string output = PlayerRun.Run(string.Empty);
		Assert.Contains("Scene loaded: Init", output);
		Assert.Contains("Social: signed in", output);
		Assert.Contains("Scene loaded: SkunkLogo", output);
		Assert.True(output.IndexOf("signed in") < output.IndexOf("Scene loaded: SkunkLogo"));
	}

	[Fact]
	public void SplashPlaysMusicAndRainThenLoadsTheMenuAfterFiveSeconds()
	{
		string output = PlayerRun.Run("wait 4.5;show;wait 1;show");
		Assert.Contains("Audio: music MainMenu", output);
		Assert.Contains("Audio: play Rain", output);
		string[] shows = PlayerRun.Shows(output);
		// shows[0] is the output before the first show, so these are the screens at 4.5 and 5.5
		// seconds.
		Assert.StartsWith("SkunkLogo", shows[1]);
		Assert.StartsWith("MainMenu", shows[2]);
	}

	[Fact]
	public void KeyOnTheSplashLoadsTheMenuAtOnceAndOnlyOnce()
	{
		string output = PlayerRun.Run("key;key;show;wait 6");
		Assert.Equal(1, PlayerRun.Count(output, "Scene loaded: MainMenu"));
		Assert.Contains("Scene: MainMenu", output);
	}
}
