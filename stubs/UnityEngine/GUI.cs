// Part of the stand-in for the Unity engine: the immediate-mode GUI. Controls are hit-tested against the frame's
// mouse event in their own space (through GUI.matrix, less the open groups and windows) and recorded for `screen`.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, ScrollWheel, Repaint, Layout, Ignore, Used }
	public enum FocusType { Native, Keyboard, Passive }

	public class Event
	{
		static Event s_Current = new Event();
		public static Event current { get { return s_Current; } }
		public EventType type { get { return GUI.s_Used ? EventType.Used : GUI.s_MouseEvent; } }
		public EventType GetTypeForControl(int controlID) { return type; }
		public Vector2 mousePosition { get { return GUI.LocalMouse(); } }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState(), onHover = new GUIStyleState();
		public RectOffset padding = new RectOffset();
		public Font font;
		public TextAnchor alignment;
		public bool wordWrap;

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			normal = Copy(other.normal); hover = Copy(other.hover); active = Copy(other.active);
			onNormal = Copy(other.onNormal); onHover = Copy(other.onHover);
			padding = other.padding;
			font = other.font; alignment = other.alignment;
			wordWrap = other.wordWrap;
		}
		static GUIStyleState Copy(GUIStyleState s) { return new GUIStyleState { background = s.background, textColor = s.textColor }; }
		public static implicit operator GUIStyle(string name) { return new GUIStyle(); }
	}

	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public static GUIContent none { get { return new GUIContent(); } }
	}

	public class GUILayoutOption { }

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static Color color = Color.white;
		public static bool enabled = true;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		internal static EventType s_MouseEvent = EventType.Repaint;
		internal static bool s_Used;
		static List<Vector2> s_Offsets = new List<Vector2>();
		static List<string> s_Drawn = new List<string>(), s_Last = new List<string>();
		static int s_TextFieldIndex, s_Controls, s_Pressed;
		internal static int s_Focused = -1;
		static string s_Typed;

		/// <summary>What the last frame drew, a line each.</summary>
		public static IList<string> Drawn { get { return s_Last; } }
		/// <summary>The focused text field takes this text on the next frame.</summary>
		public static void Type(string text) { s_Typed = text; }

		internal static void BeginFrame()
		{
			color = Color.white;
			enabled = true;
			matrix = Matrix4x4.identity;
			s_Used = false;
			s_Offsets.Clear();
			s_TextFieldIndex = 0;
			s_Controls = 0;
			s_Last = s_Drawn;
			s_Drawn = new List<string>();
		}

		internal static void EndFrame()
		{
			s_Last = s_Drawn;
			// A press held by a control (GUIUtility.hotControl, as Popup.List takes it) ends with its release.
			if (s_MouseEvent == EventType.MouseUp) GUIUtility.hotControl = s_Pressed = 0;
		}

		internal static Vector2 Offset
		{
			get
			{
				Vector2 o = Vector2.zero;
				foreach (Vector2 v in s_Offsets) o = o + v;
				return o;
			}
		}

		internal static Vector2 LocalMouse()
		{
			Vector3 p = matrix.inverse.MultiplyPoint3x4(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0));
			return new Vector2(p.x, p.y) - Offset;
		}

		static Rect ScreenRect(Rect r)
		{
			Vector2 o = Offset;
			float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
			foreach (Vector2 c in new[] { new Vector2(r.xMin, r.yMin), new Vector2(r.xMax, r.yMin), new Vector2(r.xMin, r.yMax), new Vector2(r.xMax, r.yMax) })
			{
				Vector3 p = matrix.MultiplyPoint3x4(new Vector3(c.x + o.x, c.y + o.y, 0));
				x0 = Math.Min(x0, p.x); y0 = Math.Min(y0, p.y); x1 = Math.Max(x1, p.x); y1 = Math.Max(y1, p.y);
			}
			return new Rect(Mathf.Round(x0), Mathf.Round(y0), Mathf.Round(x1 - x0), Mathf.Round(y1 - y0));
		}

		static void Record(string kind, Rect r, string text, Texture tex)
		{
			string line = new string(' ', 2 * s_Offsets.Count) + kind + " " + ScreenRect(r);
			if (!string.IsNullOrEmpty(text)) line += " \"" + text + "\"";
			if (tex != null) line += " [" + tex.name + "]";
			if (!enabled) line += " disabled";
			s_Drawn.Add(line);
		}

		static Texture Picture(GUIContent c, GUIStyle s, bool on)
		{
			if (c != null && c.image != null) return c.image;
			if (s == null) return null;
			return on && s.onNormal.background != null ? s.onNormal.background : s.normal.background;
		}

		// True when this frame's mouse event is of the type and falls inside the rect, for an enabled control; while a
		// control holds the press (GUIUtility.hotControl), the release is not for the others.
		static bool Hit(Rect r, EventType type) { return Hit(r, type, false); }
		static bool Hit(Rect r, EventType type, bool held)
		{
			if (!enabled || s_Used || s_MouseEvent != type) return false;
			if (type == EventType.MouseUp && GUIUtility.hotControl != 0 && !held) return false;
			return r.Contains(LocalMouse());
		}

		// A click belongs to the control it was pressed on: counts the control, in drawing order (as the engine's control
		// ids), takes a press inside it, and is true on the release of a click that was pressed on it.
		static bool Pressed(Rect r)
		{
			int id = ++s_Controls;
			if (Hit(r, EventType.MouseDown)) { s_Pressed = id; s_Used = true; }
			return s_Pressed == id && s_MouseEvent == EventType.MouseUp;
		}

		public static void Label(Rect r, string text) { Label(r, new GUIContent(text), null); }
		public static void Label(Rect r, string text, GUIStyle style) { Label(r, new GUIContent(text), style); }
		public static void Label(Rect r, GUIContent content, GUIStyle style) { Record("Label", r, content.text, Picture(content, style, false)); }

		public static void Box(Rect r, string text) { Box(r, new GUIContent(text), null); }
		public static void Box(Rect r, string text, GUIStyle style) { Box(r, new GUIContent(text), style); }
		public static void Box(Rect r, GUIContent content, GUIStyle style) { Record("Box", r, content.text, Picture(content, style, false)); }

		public static void DrawTexture(Rect r, Texture image) { Record("Texture", r, null, image); }

		public static bool Button(Rect r, string text) { return Button(r, new GUIContent(text), null); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Button(r, new GUIContent(text), style); }
		public static bool Button(Rect r, Texture image, GUIStyle style) { return Button(r, new GUIContent(image), style); }
		public static bool Button(Rect r, GUIContent content, GUIStyle style)
		{
			Record("Button", r, content.text, Picture(content, style, false));
			if (!Pressed(r) || !Hit(r, EventType.MouseUp)) return false;
			s_Used = true;
			return true;
		}

		public static bool Toggle(Rect r, bool value, string text) { return Toggle(r, value, new GUIContent(text), null); }
		public static bool Toggle(Rect r, bool value, GUIContent content, GUIStyle style)
		{
			Record("Toggle", r, (value ? "[x] " : "[ ] ") + content.text, Picture(content, style, value));
			if (!Pressed(r) || !Hit(r, EventType.MouseUp)) return value;
			s_Used = true;
			return !value;
		}

		public static string TextField(Rect r, string text) { return TextField(r, text, -1, null); }
		public static string TextField(Rect r, string text, int maxLength, GUIStyle style)
		{
			int index = s_TextFieldIndex++;
			if (Pressed(r) && Hit(r, EventType.MouseUp)) { s_Focused = index; s_Used = true; }
			// A release elsewhere takes the focus away (else a field drawn later in its place would have it).
			else if (index == s_Focused && s_MouseEvent == EventType.MouseUp) s_Focused = -1;
			if (index == s_Focused && s_Typed != null)
			{
				text = maxLength >= 0 && s_Typed.Length > maxLength ? s_Typed.Substring(0, maxLength) : s_Typed;
				s_Typed = null;
			}
			Record(index == s_Focused ? "TextField*" : "TextField", r, text, null);
			return text;
		}

		public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount, GUIStyle style)
		{
			int rows = (texts.Length + xCount - 1) / xCount;
			float w = r.width / xCount, h = r.height / Math.Max(rows, 1);
			int result = selected;
			bool pressed = Pressed(r);
			for (int i = 0; i < texts.Length; i++)
			{
				Rect cell = new Rect(r.x + (i % xCount) * w, r.y + (i / xCount) * h, w, h);
				Record(i == selected ? "Selection*" : "Selection", cell, texts[i], null);
				// The list a held press opened (Popup.List) takes the release over its entries.
				if (pressed && Hit(cell, EventType.MouseUp, true)) { result = i; s_Used = true; }
			}
			return result;
		}

		public static void BeginGroup(Rect r) { BeginGroup(r, GUIContent.none, null); }
		public static void BeginGroup(Rect r, GUIStyle style) { BeginGroup(r, GUIContent.none, style); }
		public static void BeginGroup(Rect r, string text, GUIStyle style) { BeginGroup(r, new GUIContent(text), style); }
		public static void BeginGroup(Rect r, GUIContent content, GUIStyle style)
		{
			Record("Group", r, content.text, Picture(content, style, false));
			s_Offsets.Add(new Vector2(r.x, r.y));
		}
		public static void EndGroup() { s_Offsets.RemoveAt(s_Offsets.Count - 1); }

		public static Rect Window(int id, Rect r, WindowFunction func, string text) { return Window(id, r, func, new GUIContent(text), null); }
		public static Rect Window(int id, Rect r, WindowFunction func, string text, GUIStyle style) { return Window(id, r, func, new GUIContent(text), style); }
		public static Rect Window(int id, Rect r, WindowFunction func, GUIContent content, GUIStyle style)
		{
			Record("Window", r, content.text, Picture(content, style, false));
			s_Offsets.Add(new Vector2(r.x, r.y));
			Matrix4x4 m = matrix;
			try { func(id); }
			finally { s_Offsets.RemoveAt(s_Offsets.Count - 1); matrix = m; }
			return r;
		}
		public static void DragWindow() { }

		// GUILayout areas are groups at their rect; laid-out controls are recorded at the area's rect.
		internal static void Layout(string kind, string text) { Record(kind, new Rect(0, 0, 0, 0), text, null); }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect r) { GUI.BeginGroup(r); }
		public static void EndArea() { GUI.EndGroup(); }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void FlexibleSpace() { }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Layout("Label", text); }
		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(); }
	}

	public static class GUIUtility
	{
		static int s_NextId;
		public static int hotControl;
		// The focused text field (numbered from 1 in drawing order), 0 when none has the keyboard.
		public static int keyboardControl { get { return GUI.s_Focused + 1; } }
		public static int GetControlID(int hint, FocusType focus) { return ++s_NextId; }
		// Turns what follows around that point of the current group or window, taken to the screen.
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			Vector2 o = GUI.Offset;
			Vector3 p = new Vector3(pivot.x + o.x, pivot.y + o.y, 0);
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}
}
