// The player's scene builders: what each scene holds, in the order its objects start (see README.md).
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Engine.Frame looks up each builder by name when a load is pending, and a name not put here
	/// makes Frame throw ArgumentException. Program therefore calls Register before its first
	/// Application.LoadLevel.
	/// </summary>
	public static void Register()
	{
		Engine.SceneBuilders["loaderScene"] = Loader;
		Engine.SceneBuilders["defaultScene"] = Default;
		Engine.SceneBuilders["puzzleScene"] = Puzzle;
		Engine.SceneBuilders["editorScene"] = Editor;
	}

	/// <summary>
	/// The component types are added in the order they are listed.
	/// </summary>
	static GameObject Make(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// Setting transform.parent makes the child a non-root object. On a scene load Frame destroys
	/// only roots without DontDestroy, and DestroyNow then takes each child down with its parent.
	/// </summary>
	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = Make(name, components);
		go.transform.parent = parent.transform;
		return go;
	}

	static void Loader()
	{
		Make("Loader", typeof(GUITexture), typeof(Loader));
	}

	static void Default()
	{
		Make("GlobalVariables", typeof(GlobalVariables), typeof(ResourcesLoader), typeof(FeedbackManager));
		Make("SaveManager", typeof(SaveManager));
		GameObject audio = Make("AudioManager", typeof(AudioSource), typeof(AudioManager));
		Child(audio, "LaserSource0", typeof(AudioSource));
		Child(audio, "LaserSource1", typeof(AudioSource));
		Child(audio, "AlteratorSource", typeof(AudioSource));
		Make("EventGlobalManager", typeof(EventGlobalManager));
		Make("GameManager", typeof(GameManager));
		GameObject cam = Make("Main Camera", typeof(Camera), typeof(CameraManager));
		// Camera.main returns only an enabled camera with this tag. Screens.PrintScene and
		// Renderer.isVisible need Camera.main to get screen positions.
		cam.tag = "MainCamera";
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		Make("InputManager", typeof(AudioSource), typeof(InputManager));
		HUDManager hud = Make("HUDManager", typeof(AudioSource), typeof(HUDManager)).GetComponent<HUDManager>();
		hud.m_GlobalStyle = new GUIStyle();
		hud.m_InGameStyle = new GUIStyle();
	}

	/// <summary>
	/// Frame destroys every root not flagged m_DontDestroy before calling this builder. Objects
	/// from defaultScene are present here only if they were flagged.
	/// </summary>
	static void Puzzle()
	{
		Make("EventManager", typeof(EventManager));
		Make("LevelManager", typeof(AudioSource), typeof(LevelManager));
	}

	static void Editor()
	{
		Make("GlobalVariables", typeof(GlobalVariables), typeof(ResourcesLoader), typeof(FeedbackManager));
		GameObject cam = Make("Main Camera", typeof(Camera), typeof(CameraManager));
		cam.tag = "MainCamera";
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		Make("EventManager", typeof(EventManager));
		Make("LevelManager", typeof(AudioSource), typeof(LevelManager));
		Make("EditorManager", typeof(EditorManager));
		Make("EditorInputManager", typeof(EditorInputManager));
		Make("ToolHUDManager", typeof(ToolHUDManager));
		Make("PlaybackWindowSizer", typeof(PlaybackWindowSizer));
	}
}
