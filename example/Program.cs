// The host: does Unity's part for the game. It sets the save folder and the content server's
// address, loads the main menu, runs the frame loop and turns typed commands into touches; after
// each command it prints what the screen shows now that it did not before (+) and what it no
// longer shows (-).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Jalrinor.Cs;
using Jalrinor.Net;

public static class Program
{
	static List<string> shown = new List<string>();

	public static void Main(string[] args)
	{
		Engine.logWriter = Console.Out;
		Engine.paced = true;
		string dataPath = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "shooter-save");
		Console.WriteLine("save folder: " + dataPath);
		Console.WriteLine("commands: click NAME, press NAME, release NAME, drag NAME DX DY, back, wait SECONDS");
		Start(dataPath);
		Print();
		string line;
		while((line = Console.ReadLine()) != null)
		{
			if(line.Trim().Length > 0)
			{
				Console.WriteLine("> " + line);
				string error = Execute(line);
				if(error != null)
				{
					Console.WriteLine("error: " + error);
				}
				Print();
			}
		}
	}

	/// <summary>
	/// A new run: the engine is emptied, the save folder and content address set, the scenes
	/// registered and the main menu loaded and run for one frame.
	/// </summary>
	public static void Start(string dataPath)
	{
		Engine.Reset();
		Application.persistentDataPath = dataPath;
		DownloadManager.Instance.baseUrl = new Uri(Path.Combine(AppContext.BaseDirectory, "content") + "/").AbsoluteUri;
		Scenes.Register();
		Engine.LoadLevel(Scenes.MainMenu);
		Engine.Frame();
		shown = new List<string>();
	}

	/// <summary>
	/// Runs one command and the frame after it; returns what went wrong, or null.
	/// </summary>
	public static string Execute(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds;
		if(words[0] == "back" && words.Length == 1)
		{
			Engine.KeyDown(KeyCode.Escape);
			Engine.Frame();
			return null;
		}
		if(words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
		{
			Engine.Run(seconds);
			return null;
		}
		if(words.Length < 2 || Array.IndexOf(new[] { "click", "press", "release", "drag" }, words[0]) < 0)
		{
			return "unknown command: " + line;
		}
		GameObject go = Find(words[1]);
		if(go == null)
		{
			return "nothing is named " + words[1];
		}
		if(!go.active)
		{
			return words[1] + " is not shown";
		}
		float dx = 0;
		float dy = 0;
		if(words[0] == "drag" && (words.Length != 4 || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out dx) || !float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out dy)))
		{
			return "usage: drag NAME DX DY";
		}
		if(words[0] == "click" || words[0] == "press")
		{
			Engine.Press(go, true);
		}
		if(words[0] == "click" || words[0] == "release")
		{
			Engine.Press(go, false);
		}
		if(words[0] == "click")
		{
			Engine.Click(go);
		}
		if(words[0] == "drag")
		{
			Engine.Drag(go, new Vector2(dx, dy));
		}
		Engine.Frame();
		return null;
	}

	/// <summary>
	/// The newest object with the first name of a path "a/b/c", then its descendants by name.
	/// </summary>
	public static GameObject Find(string path)
	{
		int slash = path.IndexOf('/');
		GameObject go = GameObjectPool.Instance.Find(slash < 0 ? path : path.Substring(0, slash));
		if(go == null || slash < 0)
		{
			return go;
		}
		Transform child = go.transform.Find(path.Substring(slash + 1));
		return child != null ? child.gameObject : null;
	}

	/// <summary>
	/// What the screen shows: the enabled, visible labels with text and sprites of active objects.
	/// </summary>
	public static List<string> Screen()
	{
		List<string> lines = new List<string>();
		foreach(UIWidget widget in UnityEngine.Resources.FindObjectsOfTypeAll(typeof(UIWidget)))
		{
			if(widget.enabled && widget.gameObject.active && widget.alpha > 0)
			{
				UILabel label = widget as UILabel;
				UISprite sprite = widget as UISprite;
				string gray = widget.color.Equals(Color.gray) ? " (gray)" : "";
				if(label != null && label.text.Length > 0)
				{
					lines.Add("label " + label.name + ": " + label.text.Replace("\n", "\\n") + gray);
				}
				else if(sprite != null)
				{
					lines.Add("sprite " + sprite.name + " [" + sprite.spriteName + "]" + (sprite.fillAmount < 1 ? " fill " + sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "") + gray);
				}
			}
		}
		return lines;
	}

	/// <summary>
	/// The screen's changes since the last call: "+ line" for what appeared, "- line" for what went.
	/// </summary>
	public static List<string> Changes()
	{
		List<string> now = Screen();
		List<string> gone = new List<string>(shown);
		List<string> changes = new List<string>();
		foreach(string line in now)
		{
			if(!gone.Remove(line))
			{
				changes.Add("+ " + line);
			}
		}
		foreach(string line in gone)
		{
			changes.Add("- " + line);
		}
		shown = now;
		return changes;
	}

	static void Print()
	{
		foreach(string change in Changes())
		{
			Console.WriteLine(change);
		}
	}
}
