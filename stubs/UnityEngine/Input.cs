// Part of the stand-in for the Unity engine: input fed by the player's commands, and the PlayerPrefs file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Mouse0 = 323
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		static bool s_Held, s_WasHeld, s_Down, s_Up;
		static HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>(), s_Keys = new HashSet<KeyCode>();

		/// <summary>The player's side: the pointer at a screen point (y up), the left button held or not, a key down.</summary>
		public static void Feed(float x, float y, bool held) { mousePosition = new Vector3(x, y, 0); s_Held = held; }
		public static void FeedKey(KeyCode key) { s_PendingKeys.Add(key); }

		internal static void BeginFrame()
		{
			s_Down = s_Held && !s_WasHeld;
			s_Up = !s_Held && s_WasHeld;
			s_Keys = s_PendingKeys;
			s_PendingKeys = new HashSet<KeyCode>();
			if (s_Down || s_Up) GUI.s_MouseEvent = s_Down ? EventType.MouseDown : EventType.MouseUp;
			else GUI.s_MouseEvent = EventType.Repaint;
		}
		internal static void EndFrame() { s_WasHeld = s_Held; }

		/// <summary>
		/// Only the left button (0) is tracked, so any other button always reads false here, unlike
		/// Unity, which also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
		public static bool GetMouseButton(int button) { return button == 0 && s_Held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }
		/// <summary>
		/// A fed key counts only during the frame after it was fed and has no held state, unlike
		/// Unity, where GetKey stays true for as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
		public static bool anyKeyDown { get { return s_Keys.Count > 0 || s_Down; } }
		// A touch lasts from the press to the release on a mobile platform.
		public static int touchCount
		{
			get
			{
				bool mobile = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
				return mobile && (s_Held || s_Up) ? 1 : 0;
			}
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;

		static string FilePath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("PLAYERPREFS");
				if (!string.IsNullOrEmpty(p)) return p;
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "PlayerPrefs.txt");
			}
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values != null) return s_Values;
				s_Values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int i = line.IndexOf('=');
						if (i > 0) s_Values[line.Substring(0, i)] = line.Substring(i + 1);
					}
				return s_Values;
			}
		}

		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static int GetInt(string key, int defaultValue)
		{
			string v;
			int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
		}
		public static void SetString(string key, string value) { Values[key] = value; }
		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values) lines.Add(pair.Key + "=" + pair.Value);
			lines.Sort(StringComparer.Ordinal);
			File.WriteAllLines(FilePath, lines);
		}
	}
}
