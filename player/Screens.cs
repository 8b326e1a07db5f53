// The player's `screen` and `scene` commands: the GUI and sounds of the last frame, the objects that are drawn.
using System;
using UnityEngine;

static class Screens
{
	/// <summary>
	/// The GUI.Drawn lines come first, then one Sound line for each playing AudioSource on each
	/// object. Volume prints with up to two decimals, so 0.5 shows as "0.5" and 1 as "1".
	/// </summary>
	public static void PrintScreen()
	{
		Console.WriteLine("--- screen");
		foreach (string line in GUI.Drawn) Console.WriteLine(line);
		foreach (GameObject go in Engine.Objects)
			foreach (AudioSource a in go.GetComponents<AudioSource>())
				if (a && a.isPlaying)
					Console.WriteLine("Sound " + go.name + " [" + (a.clip ? a.clip.name : "") + "] volume " + a.volume.ToString("0.##") + (a.loop ? " loop" : ""));
	}

	public static void PrintScene()
	{
		Console.WriteLine("--- scene");
		Camera cam = Camera.main;
		foreach (GameObject go in Engine.Objects)
		{
			if (!go) continue;
			GUITexture gt = go.guiTexture;
			if (gt && gt.enabled) Console.WriteLine(go.name + " GUITexture " + gt.pixelInset + " " + gt.color + (gt.texture ? " [" + gt.texture.name + "]" : ""));
			GUIText tx = go.guiText;
			if (tx && tx.enabled) Console.WriteLine(go.name + " GUIText \"" + tx.text + "\" " + tx.color);
			Renderer r = go.renderer;
			if (r == null || !r.enabled) continue;
			Vector3 p = go.transform.position;
			string line = go.name + " " + p;
			if (cam != null)
			{
				Vector3 s = cam.WorldToScreenPoint(p);
				// Subtracting from Screen.height gives the top-left point that Program's mouse
				// commands take, so a printed point can be clicked. With height 1024, a screen y
				// of 1000 prints as 24.
				line += " screen (" + Mathf.RoundToInt(s.x) + "," + Mathf.RoundToInt(Screen.height - s.y) + ")";
			}
			Material m = r.sharedMaterial;
			if (m != null && m.mainTexture != null) line += " [" + m.mainTexture.name + "]";
			LineRenderer l = r as LineRenderer;
			if (l != null) line += " line " + l.m_Positions[0] + " " + l.m_Positions[1] + " " + l.m_Start;
			Console.WriteLine(line);
		}
	}
}
