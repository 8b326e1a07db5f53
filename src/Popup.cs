using System;
using UnityEngine;

// design:
//  call Popup.List(..)
//	normally do: if( Popup.List(..) ) return;
//	
//	Popup.List checks for mouseclick
//	draws Button
//	if the popup list should be displayed, then list items are added to the button control
//  when popup is closed, or choice is made, Popup.List will return true and therefor 
//	you want to Stop calling the processing of the gui from the popup list; ie similar as you want to call
//	'return' in your OnGUI() callback

public class Popup
{
	public delegate void ListCallBack();
	
	/// <summary>
	/// A fixed hash keeps the control ID stable between OnGUI passes.
	/// </summary>
	private static int popupListHash = "PopupList".GetHashCode();

	public static bool List (Rect position, ref bool showList, ref int listEntry, GUIContent buttonContent, object[] list, GUIStyle listStyle, ListCallBack callBack)
	{
		return List (position, ref showList, ref listEntry, buttonContent, list, "button", "box", listStyle, callBack);
	}
	
	public static bool List (Rect position, ref bool showList, ref int listEntry, GUIContent buttonContent, object[] list, GUIStyle buttonStyle, GUIStyle boxStyle, GUIStyle listStyle, ListCallBack callBack)
	{
		// Passive focus means keyboard focus is not taken.
		int controlID = GUIUtility.GetControlID(popupListHash, FocusType.Passive);
		bool done = false;

		switch (Event.current.GetTypeForControl(controlID))
		{
		case EventType.MouseDown:
			// A press inside the button opens the list and captures the mouse.
			if (position.Contains(Event.current.mousePosition))
			{
				GUIUtility.hotControl = controlID;
				showList = true;
			}
			break;
		case EventType.MouseUp:
			// Any mouse release while the list is open closes it after invoking the callback;
			// callBack must not be null.
			if (showList) 
			{
				done = true;
				callBack();
			}
			break;
		}

		GUI.Label(position, buttonContent, buttonStyle);
		if (showList) 
		{
			string[] buffer = new String[list.Length];
			for (int i=0;i<list.Length;i++) 
			{
                buffer[i] = list[i].ToString();
			}
			// The list overlays the button downward, 20 pixels per entry.
			Rect listRect = new Rect(position.x, position.y, position.width,  list.Length*20);
			GUI.Box (listRect, string.Empty, boxStyle);
			// The selection grid writes the chosen index straight into listEntry.
			listEntry = GUI.SelectionGrid (listRect, listEntry, buffer, 1, listStyle);
		}

		if (done) 
			showList = false;

		// True on the pass the list closes, so the caller can stop its own GUI processing.
		return done;
	}
}
