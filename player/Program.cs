// The start: the Unity player's part and no more. It registers a builder for each scene, starts
// Init, then runs frames and reads commands, one a line, until its input ends.
using System;
using System.Globalization;
using System.IO;
using iGUI;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Writer for every command's reply and every error message. Run sets it before any command
	/// runs, so Execute and the helpers below depend on Run having started.
	/// </summary>
	private static TextWriter _out;

	/// <summary>
	/// Reads commands from standard input and replies on standard output.
	/// </summary>
	public static int Main(string[] args)
	{
		return Run(args, Console.In, Console.Out);
	}

	/// <summary>
	/// A new start of the program; the sign-in service's state is outside it and stays.
	/// </summary>
	public static int Run(string[] args, TextReader input, TextWriter output)
	{
		// These resets come before any setup, so a second Run in the same process does not inherit
		// the banner, the playing sounds or the earlier scene.
		Engine.Reset();
		AudioController.Reset();
		AdMobAndroid.Reset();
		Engine.Out = output;
		_out = output;
		// The bound i + 1 < args.Length keeps args[i + 1] in range, so a trailing --screen with no
		// value is skipped. For example, "--screen 800x480" sets width 800 and height 480. If
		// --screen is given twice, the later one wins.
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--screen")
			{
				string[] size = args[i + 1].Split('x');
				Screen.width = int.Parse(size[0], CultureInfo.InvariantCulture);
				Screen.height = int.Parse(size[1], CultureInfo.InvariantCulture);
			}
		}
		Scenes.Register();
		Engine.StartWith("Init");
		// Runs Init's first frame, or two frames if it loaded a scene, before the first command is
		// read.
		Frame();

		string line;
		while ((line = input.ReadLine()) != null)
		{
			Execute(line.Trim());
		}
		output.Flush();
		return 0;
	}

	/// <summary>
	/// One frame, and one more when it loaded a scene, so that the new scene has started.
	/// </summary>
	private static void Frame()
	{
		// Counts scene loads before and after the frame. A changed count means a load happened,
		// and the extra frame lets the new scene run once.
		int loads = Engine.SceneLoads;
		Engine.Frame();
		if (Engine.SceneLoads != loads)
		{
			Engine.Frame();
		}
	}

	private static void Run(float seconds)
	{
		// Rounds to whole frames. With a frame time of 0.02 s, "wait 0.5" gives 25 calls to Frame.
		// Zero or negative seconds run no frame. A call to Frame may run two frames when a scene
		// loads.
		for (int frames = (int)Math.Round(seconds / Engine.FrameTime); frames > 0; frames--)
		{
			Frame();
		}
	}

	private static float Number(string text)
	{
		// Uses the invariant culture, so "0.5" parses the same under any locale. Bad text throws
		// FormatException, which Execute catches.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	private static void Execute(string line)
	{
		// RemoveEmptyEntries stops repeated spaces from making empty words. Blank lines and lines
		// starting with # do nothing.
		string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return;
		}
		try
		{
			switch (words[0])
			{
				case "wait":
					Run(Number(words[1]));
					break;
				case "key":
					Input.PressKey();
					Frame();
					break;
				case "click":
					Click(words[1]);
					break;
				case "type":
					// The text is the rest of the line after the field's name, trimmed, so it may
					// contain spaces. For example, "type name John Smith" types "John Smith".
					Type(words[1], line.Substring(line.IndexOf(words[1]) + words[1].Length).Trim());
					break;
				case "touch":
					// Holds the touch at x, y for the given seconds' worth of frames. It then
					// releases the touch and runs one more frame so the release is seen.
					Input.SetTouch(Number(words[1]), Number(words[2]));
					Run(Number(words[3]));
					Input.ReleaseTouch();
					Frame();
					break;
				case "resolution":
					// The cast truncates, so "resolution 800.7 480" gives width 800.
					Screen.width = (int)Number(words[1]);
					Screen.height = (int)Number(words[2]);
					_out.WriteLine("Resolution: " + Screen.width + "x" + Screen.height);
					if (iGUIRoot.instance != null)
					{
						iGUIRoot.instance.ResolutionChanged();
					}
					break;
				case "load":
					Application.LoadLevel(words[1]);
					Frame();
					break;
				case "show":
					Show();
					break;
				default:
					_out.WriteLine("Unknown command: " + words[0]);
					break;
			}
		}
		catch (IndexOutOfRangeException)
		{
			_out.WriteLine("Missing argument: " + line);
		}
		catch (FormatException)
		{
			_out.WriteLine("Not a number: " + line);
		}
	}

	private static T Element<T>(string name) where T : iGUIElement
	{
		// The "as" cast means an element of the wrong type is treated like a missing one. The
		// message drops the type name's first four letters and lowercases the rest, so iGUIButton
		// becomes "button".
		T element = iGUIRoot.instance == null ? null : iGUIRoot.instance.FindElement(name) as T;
		if (element == null)
		{
			_out.WriteLine("No " + typeof(T).Name.Substring(4).ToLowerInvariant() + " named " + name);
		}
		return element;
	}

	private static void Click(string name)
	{
		iGUIButton button = Element<iGUIButton>(name);
		if (button == null)
		{
			return;
		}
		// A refused click is reported, but a frame still runs. A missing button returns earlier,
		// so no frame runs.
		if (!iGUIRoot.instance.Click(button))
		{
			_out.WriteLine("Click refused: " + name);
		}
		Frame();
	}

	private static void Type(string name, string text)
	{
		iGUITextfield field = Element<iGUITextfield>(name);
		if (field == null)
		{
			return;
		}
		if (!iGUIRoot.instance.Type(field, text))
		{
			_out.WriteLine("Typing refused: " + name);
		}
		Frame();
	}

	private static string SlidePanel(iGUISlidePanel panel)
	{
		// Gives the empty string for anything that is not a slide panel, so Show adds nothing for
		// those elements.
		return panel == null ? string.Empty : " controlPanelHeight=" + panel.controlPanelHeight
			+ " selected=" + panel.selectedStyle.fixedWidth + "x" + panel.selectedStyle.fixedHeight
			+ " nonSelected=" + panel.nonSelectedStyle.fixedWidth + "x" + panel.nonSelectedStyle.fixedHeight;
	}

	/// <summary>
	/// Prints the screen: the scene, the banner, the visible iGUI elements and the active sprites.
	/// </summary>
	private static void Show()
	{
		_out.WriteLine("Scene: " + Application.loadedLevelName);
		if (AdMobAndroid.Banner != null)
		{
			_out.WriteLine("Banner: " + AdMobAndroid.Banner);
		}
		iGUIRoot root = iGUIRoot.instance;
		if (root != null)
		{
			Font skinFont = root.guiSkin == null ? null : root.guiSkin.font;
			_out.WriteLine("Skin font: " + (skinFont == null ? "none" : skinFont.name));
			// Only visible elements are listed. A textfield shows its value, and a progress bar
			// shows its value to two places (0.5 prints "0.50"). An element without its own font
			// falls back to the skin's font. The rect is printed only when its width is not 0.
			// "passive" marks an element that cannot be clicked.
			foreach (iGUIElement element in root.Elements())
			{
				if (!element.IsVisible)
				{
					continue;
				}
				string text = element.label.text;
				if (element is iGUITextfield)
				{
					text = ((iGUITextfield)element).value;
				}
				else if (element is iGUIProgressBar)
				{
					text = ((iGUIProgressBar)element).value.ToString("0.00", CultureInfo.InvariantCulture);
				}
				Font font = element.style.font != null ? element.style.font : skinFont;
				_out.WriteLine("  " + element.GetType().Name.Substring(4) + " " + element.variableName + " \"" + text + "\""
					+ " font=" + (font == null ? "none" : font.name)
					+ (string.IsNullOrEmpty(element.style.name) ? string.Empty : " style=" + element.style.name)
					+ (element.positionAndSize.width != 0f ? " rect=" + element.positionAndSize : string.Empty)
					+ (element.IsClickable ? string.Empty : " passive") + SlidePanel(element as iGUISlidePanel));
			}
			if (iGUILoadingHelper.indicator != null && iGUILoadingHelper.indicator.IsShown)
			{
				_out.WriteLine("  Loading \"" + iGUILoadingHelper.indicator.label.text + "\"");
			}
		}
		Camera camera = Camera.main;
		// Without a main camera no sprite is listed. Positions are screen pixels, rounded. Alpha
		// is shown only when below 1.
		foreach (GameObject go in Engine.SceneObjects())
		{
			tk2dSprite sprite = go.GetComponent<tk2dSprite>();
			if (!go.active || sprite == null || camera == null)
			{
				continue;
			}
			Vector3 pos = camera.WorldToScreenPoint(go.transform.position);
			tk2dAnimatedSprite animated = sprite as tk2dAnimatedSprite;
			_out.WriteLine("  Sprite " + go.name + " at (" + Math.Round(pos.x) + ", " + Math.Round(pos.y) + ") "
				+ (animated != null ? animated.CurrentClipName : sprite.CurrentSpriteName)
				+ (sprite.color.a < 1f ? " alpha=" + sprite.color.a.ToString("0.00", CultureInfo.InvariantCulture) : string.Empty));
		}
	}
}
