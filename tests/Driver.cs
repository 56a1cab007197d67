using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

[CollectionDefinition("InProcess", DisableParallelization = true)]
public class InProcessCollection
{
}

/// <summary>
/// Runs the player in this process and answers what it prints: each next command is chosen from
/// the output since the last one, as a person at the screen would.
/// </summary>
public sealed class Driver : TextReader
{
	private readonly StringWriter _output = new StringWriter();
	private readonly Func<string, string> _next;
	private int _read;

	private Driver(Func<string, string> next)
	{
		_next = next;
	}

	public override string ReadLine()
	{
		string text = _output.ToString();
		string fresh = text.Substring(_read);
		_read = text.Length;
		return _next(fresh);
	}

	/// <summary>
	/// Runs the phases in turn: a string holds commands split by ';', a function is asked for the
	/// next command until it answers null.
	/// </summary>
	public static string Run(params object[] phases)
	{
		Queue<object> queue = new Queue<object>(phases);
		Queue<string> commands = new Queue<string>();
		Driver driver = new Driver(fresh =>
		{
			while (commands.Count == 0 && queue.Count > 0)
			{
				object phase = queue.Peek();
				if (phase is string)
				{
					queue.Dequeue();
					foreach (string command in ((string)phase).Split(';'))
					{
						commands.Enqueue(command);
					}
					continue;
				}
				string next = ((Func<string, string>)phase)(fresh);
				if (next != null)
				{
					return next;
				}
				queue.Dequeue();
			}
			return commands.Count > 0 ? commands.Dequeue() : null;
		});
		Program.Run(new string[0], driver, driver._output);
		return driver._output.ToString();
	}

	/// <summary>
	/// Shows the screen, then takes a step, until the screen is done; fails after 4000 steps.
	/// </summary>
	public static Func<string, string> Until(Func<string, bool> done, Func<string, string> step)
	{
		bool showNext = true;
		int steps = 0;
		string seen = string.Empty;
		return fresh =>
		{
			Assert.True(steps++ < 4000, "the screen never came");
			seen += fresh;
			if (!showNext && done(seen))
			{
				return null;
			}
			showNext = !showNext;
			if (showNext)
			{
				seen = string.Empty;
				return step(fresh);
			}
			return "show";
		};
	}

	/// <summary>
	/// The falling jumper nearest the street: its screen x, or -1 when none falls.
	/// </summary>
	public static float LowestFallingJumper(string show)
	{
		float bestX = -1f;
		float bestY = float.MaxValue;
		foreach (Match match in Regex.Matches(show, @"Sprite Jumper\(Clone\) at \((-?\d+), (-?\d+)\) (Jump|Fall)"))
		{
			float y = float.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture);
			if (y > 70f && y < bestY)
			{
				bestY = y;
				bestX = float.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
			}
		}
		return bestX;
	}

	/// <summary>
	/// Holds the net under the lowest falling jumper for a tenth of a second; the street strip is
	/// at screen height 48.
	/// </summary>
	public static string Catch(string show)
	{
		float x = LowestFallingJumper(show);
		return x < 0f ? "wait 0.1" : "touch " + x + " 48 0.1";
	}
}
