/*
 * Tests that drive the game with scripted command strings and check either its printed snapshots
 * or live object state. Samples and Track do the sampling and parsing: each step is followed by a
 * show, and Track pulls one sprite's coordinates out of every show. The motion tests then look for
 * the sample where a sprite jumps back across the screen. SceneryRuleTests inspect scene objects
 * and physics directly after Driver.Run or manual Engine frames.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SceneryTests
{
	/// <summary>
	/// Each step is paired with a show so every step leaves a snapshot; Samples(2, "wait 1") gives
	/// "wait 1;show;wait 1;show;".
	/// </summary>
	private static string Samples(int count, string step)
	{
		return string.Concat(Enumerable.Repeat(step + ";show;", count));
	}

	/// <summary>
	/// The screen positions of the first sprite with the name, one a show.
	/// </summary>
	private static List<Vector2> Track(string output, string sprite)
	{
		List<Vector2> track = new List<Vector2>();
		foreach (string show in PlayerRun.Shows(output).Skip(1))
		{
			// Only integer coordinates, optionally negative, are matched, and Regex.Match takes
			// the first hit, so a second sprite of the same name in one show is ignored.
			Match match = Regex.Match(show, "Sprite " + Regex.Escape(sprite) + @" at \((-?\d+), (-?\d+)\)");
			// Shows without the sprite add nothing, so the track can be shorter than the number of
			// shows.
			if (match.Success)
			{
				track.Add(new Vector2(float.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture)));
			}
		}
		return track;
	}

	[Fact]
	public void MenuCloudsAndWalkersCrossAndComeRoundAgain()
	{
		string output = PlayerRun.Run("wait 6;" + Samples(150, "wait 1"));
		List<Vector2> cloud = Track(output, "Cloud");
		// The cloud drifts left, so the first rightward jump of over 100 marks its wrap; x going
		// from 55 to 430 would be such a jump. First throws if no wrap was sampled.
		int wrap = Enumerable.Range(1, cloud.Count - 1).First(i => cloud[i].x > cloud[i - 1].x + 100f);
		Assert.True(cloud[wrap - 1].x < 60f && cloud[wrap].x > 420f);
		// The cloud comes back at a different height at least once.
		Assert.True(cloud.Select(p => p.y).Distinct().Count() > 1);
		// Indexing wrap + 1 needs one more sample after the wrap, showing the cloud keeps drifting
		// left.
		Assert.True(cloud[wrap + 1].x < cloud[wrap].x);

		List<Vector2> walker = Track(output, "Jumper");
		// Walkers move right, so the first drop in x is where one comes back round.
		int back = Enumerable.Range(1, walker.Count - 1).First(i => walker[i].x < walker[i - 1].x);
		Assert.True(walker[back - 1].x > 400f && walker[back].x < 80f);
	}

	[Fact]
	public void PoliceDrivesByAndTheAirplaneDivesAndExplodes()
	{
		string output = PlayerRun.Run("wait 6;click EndlessSuicideButton;" + Samples(280, "wait 0.5"));
		Assert.True(Regex.Matches(output, "Audio: play Siren").Count >= 2);
		Assert.Contains("Audio: stop Siren (fade 4 s)", output);
		List<Vector2> police = Track(output, "Police");
		int passed = police.FindIndex(p => p.x < 240f);
		// passed > 0 means the car started at x 240 or more; a later sample equal to its first
		// position shows it drove by again from the start.
		Assert.True(passed > 0 && police.FindIndex(passed, p => p.Equals(police[0])) > passed);

		List<Vector2> plane = Track(output, "Airplane");
		// The final sample is both lower and further left than the first, which is the dive.
		Assert.True(plane[plane.Count - 1].y < plane[0].y && plane[plane.Count - 1].x < plane[0].x);
		Assert.Matches(@"Sprite Airplane at \(\d+, \d+\) Plane_Explosion", output);
		Assert.Contains("Audio: play Explosion", output);
		// Only the part after the last scene marker is searched, so the plane must be gone once
		// the round's last scene is printed.
		Assert.DoesNotContain("Sprite Airplane", output.Substring(output.LastIndexOf("Scene: ")));
	}

	[Fact]
	public void NewsMovesOnByOneOnEachMenuLoadAndWrapsRound()
	{
		string back = "load MainMenu;show;";
		string output = PlayerRun.Run("wait 6;show;" + back + back + back);
		string[] news = Regex.Matches(output, @"Sprite News at \(\d+, \d+\) (\w+)").Select(m => m.Groups[1].Value).ToArray();
		// Four shows (the first plus three reloads) step through three items and back to the
		// first.
		Assert.Equal(new string[] { "News_1", "News_2", "News_3", "News_1" }, news);
	}
}

/// <summary>
/// Shares the in-process engine, so tests in this collection are not run in parallel with each
/// other.
/// </summary>
[Collection("InProcess")]
public class SceneryRuleTests
{
	[Fact]
	public void RoundSceneryTakesItsPlaceOnTheScreen()
	{
		Driver.Run("wait 6;click EndlessSuicideButton;wait 6");
		Assert.Equal(-16f, GameObject.Find("LevelBoundaryLeft").transform.position.x);
		Assert.Equal(16f, GameObject.Find("LevelBoundaryRight").transform.position.x);
		Assert.Equal(11f, GameObject.Find("LevelBoundaryTop").transform.position.y);
		Assert.Equal(-11f, GameObject.Find("LevelBoundaryBottom").transform.position.y);
		// Camera bounds are 30 by 20, so each boundary sits one unit outside the view: ±16 against
		// ±15, ±11 against ±10.
		Assert.Equal(new Vector3(30f, 20f, 1f), GlobalData.GetOrthographicMainCameraBounds().size);
		Assert.Null(GameObject.Find("TrampolineTouchTrigger").renderer);
		Assert.NotNull(GameObject.Find("RescueNet").renderer);
		Assert.True(GameObject.Find("RageSplinePoolParent").GetComponent<RageGroup>().PathListUpdates >= 1);
	}

	[Fact]
	public void VelocityLimiterClampsEachAxisToItsMaximumEitherWayOnceOneIsPassed()
	{
		Engine.Reset();
		GameObject body = new GameObject("Body");
		Rigidbody rigidbody = body.AddComponent<Rigidbody>();
		body.AddComponent<VelocityLimiter>().MaxVelocity = new Vector3(10f, 10f, 10f);

		// FixedUpdate comes before the physics step, whose gravity then adds its part.
		Vector3 gravity = Physics.gravity * Engine.FrameTime;
		rigidbody.velocity = new Vector3(5f, -3f, 0f);
		Engine.Frame();
		Assert.Equal(new Vector3(5f, -3f, 0f) + gravity, rigidbody.velocity);

		rigidbody.velocity = new Vector3(12f, -3f, 0f);
		Engine.Frame();
		// Only the axis past its maximum is clamped: 12 becomes 10 while y keeps -3.
		Assert.Equal(new Vector3(10f, -3f, 0f) + gravity, rigidbody.velocity);

		rigidbody.velocity = new Vector3(-4f, -30f, 0f);
		Engine.Frame();
		// The sign is kept when clamping, so -30 becomes -10.
		Assert.Equal(new Vector3(-4f, -10f, 0f) + gravity, rigidbody.velocity);

		// A kinematic body is neither clamped nor pulled by gravity, so 30 survives unchanged.
		rigidbody.isKinematic = true;
		rigidbody.velocity = new Vector3(0f, 30f, 0f);
		Engine.Frame();
		Assert.Equal(new Vector3(0f, 30f, 0f), rigidbody.velocity);
	}
}
