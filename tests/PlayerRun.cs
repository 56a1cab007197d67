using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Starts the player in a process of its own, types the commands into it and returns what it
/// printed.
/// </summary>
public static class PlayerRun
{
	public static string Run(string commands, string arguments = "")
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(System.AppContext.BaseDirectory, "Player.dll") + "\" " + arguments);
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		using (Process process = Process.Start(start))
		{
			System.Threading.Tasks.Task<string> output = process.StandardOutput.ReadToEndAsync();
			process.StandardInput.Write(commands.Replace(";", "\n") + "\n");
			process.StandardInput.Close();
			Assert.True(process.WaitForExit(240000), "the player did not end");
			return output.Result;
		}
	}

	/// <summary>
	/// What each "show" printed, from index 1 on; index 0 is what came before the first.
	/// </summary>
	public static string[] Shows(string output)
	{
		return output.Split("Scene: ");
	}

	public static string Show(string output, int n)
	{
		return Shows(output)[n];
	}

	public static int Count(string output, string pattern)
	{
		return Regex.Matches(output, pattern).Count;
	}
}
