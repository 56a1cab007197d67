// Plain stand-in for the AudioController asset (sound output, not rebuilt): keeps what plays,
// one music at a time, and prints each start and stop.
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
	private static readonly List<string> _playing = new List<string>();
	private static string _music;

	public static void Reset()
	{
		_playing.Clear();
		_music = null;
	}

	public static void Play(string audioID)
	{
		if (!_playing.Contains(audioID))
		{
			_playing.Add(audioID);
		}
		Engine.Print("Audio: play " + audioID);
	}

	/// <summary>
	/// A new music stops the one before it.
	/// </summary>
	public static void PlayMusic(string audioID)
	{
		if (_music != null && _music != audioID)
		{
			Stop(_music, 0f);
		}
		_music = audioID;
		if (!_playing.Contains(audioID))
		{
			_playing.Add(audioID);
		}
		Engine.Print("Audio: music " + audioID);
	}

	public static bool IsPlaying(string audioID)
	{
		return _playing.Contains(audioID);
	}

	public static void Stop(string audioID, float fadeOut)
	{
		if (_playing.Remove(audioID))
		{
			Engine.Print("Audio: stop " + audioID + (fadeOut > 0f ? " (fade " + fadeOut + " s)" : string.Empty));
		}
		if (_music == audioID)
		{
			_music = null;
		}
	}
}
