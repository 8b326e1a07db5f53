// The start: does the engine player's part. It builds the scenes, runs frames, feeds input from the commands on
// standard input and shows the screen as text (see README.md for the commands).
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		string first = "loaderScene";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--platform") Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[++i]);
			else first = args[i];
		}
		Scenes.Register();
		Application.LoadLevel(first);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			int hash = line.IndexOf('#');
			if (hash >= 0) line = line.Substring(0, hash);
			string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			if (w[0] == "quit") break;
			try { Run(w, line.Trim()); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("Bad command: " + line.Trim());
			}
		}
		return 0;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Frames(int n)
	{
		for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Frame();
	}

	// Screen points are given from the top-left; the engine's input runs up from the bottom.
	static void Mouse(string x, string y, bool held, int frames)
	{
		Input.Feed(F(x), Screen.height - F(y), held);
		Frames(frames);
	}

	static void Run(string[] w, string line)
	{
		switch (w[0])
		{
			case "frames": Frames(int.Parse(w[1])); break;
			case "seconds": Frames(Mathf.RoundToInt(F(w[1]) / Time.deltaTime)); break;
			case "click": Mouse(w[1], w[2], true, 1); Mouse(w[1], w[2], false, 1); break;
			case "down": Mouse(w[1], w[2], true, 1); break;
			case "move": Mouse(w[1], w[2], true, 1); break;
			case "up": Mouse(w[1], w[2], false, 1); break;
			case "drag":
				Mouse(w[1], w[2], true, 1);
				for (int i = 1; i <= 5; i++)
				{
					float t = i / 5f;
					Input.Feed(F(w[1]) + (F(w[3]) - F(w[1])) * t, Screen.height - (F(w[2]) + (F(w[4]) - F(w[2])) * t), true);
					Frames(1);
				}
				Mouse(w[3], w[4], false, 1);
				break;
			case "type": GUI.Type(line.Substring(4).Trim()); Frames(1); break;
			case "key": Input.FeedKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Frames(1); break;
			case "screen": Screens.PrintScreen(); break;
			case "scene": Screens.PrintScene(); break;
			default: Console.WriteLine("Unknown command: " + w[0]); break;
		}
	}
}
