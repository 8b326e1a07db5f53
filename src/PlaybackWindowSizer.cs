using System.Collections.Generic;
using UnityEngine;

// Classe pour calculs d'affichages
[ExecuteInEditMode]
public class PlaybackWindowSizer : MonoBehaviour 
{
	/// <summary>
	/// Screen sizes whose bottom-right corners are marked in the editor view. The 1200x800 entry
	/// appears twice.
	/// </summary>
	private static KeyValuePair<int, int>[] resolutions = new []
	{
		new KeyValuePair<int, int>(320, 240), //QVGA
		new KeyValuePair<int, int>(400, 240), //WQVGA
		new KeyValuePair<int, int>(800, 480), //WVGA
		new KeyValuePair<int, int>(854, 480), //FWVGA - Full Wide Video Graphics Array
		new KeyValuePair<int, int>(960, 540), //qHD - Quarter of HD
		new KeyValuePair<int, int>(1024, 600), //WSVGA - Wide Super Video Graphics Array
		new KeyValuePair<int, int>(800, 600), //SVGA
		new KeyValuePair<int, int>(1200, 800), //WXGA-H
		new KeyValuePair<int, int>(1200, 800), //WXGA-H
		new KeyValuePair<int, int>(1024, 768), //XGA - Extended Graphics Array
		new KeyValuePair<int, int>(960, 640), //DVGA - Half-size Video Graphics Array
	};

	void OnGUI() 
	{
		// Guides are drawn only in the Windows or macOS editor, never in builds.
		if (Application.platform != RuntimePlatform.WindowsEditor &&
			Application.platform != RuntimePlatform.OSXEditor)
		{
			return;
		}
		
		var labelStyle = new GUIStyle();
		labelStyle.alignment = TextAnchor.LowerRight;
		
		foreach(var resolution in resolutions)
		{
	        // The label sits just inside the corner at each width and height, with a small box 7
	        // pixels in from it.
	        GUILayout.BeginArea(new Rect(resolution.Key - 55, resolution.Value - 15, 50, 15)); 
            GUILayout.BeginHorizontal(); 
            GUILayout.FlexibleSpace(); 
            GUILayout.Label(resolution.Key + "x" + resolution.Value, labelStyle, GUILayout.ExpandHeight(true)); 
            GUILayout.EndHorizontal(); 
            GUILayout.EndArea();
			GUI.Box(new Rect(resolution.Key - 7, resolution.Value - 7, 5, 5), string.Empty);
		}
		
		
		GUI.Label(new Rect(0,0,50,20), Screen.width + "x" + Screen.height);
	}
}
