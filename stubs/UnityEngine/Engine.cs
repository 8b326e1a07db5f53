// Part of the stand-in for the Unity engine: the frame loop that the player drives, scene loads, messages,
// Instantiate, Destroy and coroutines, with the static services Time, Application, Screen and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static List<Component> s_Components = new List<Component>();
		internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static List<Object> s_ToDestroy = new List<Object>();
		internal static bool s_LoadingPrefab;
		static string s_SceneToLoad;
		static Dictionary<string, MethodInfo> s_Messages = new Dictionary<string, MethodInfo>();

		/// <summary>The player's builder for each scene name.</summary>
		public static Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();
		/// <summary>Where the player prints the log.</summary>
		public static TextWriter Output = Console.Out;
		public static bool QuitRequested;
		public static IEnumerable<GameObject> Objects { get { return s_Objects; } }

		internal static void Log(string line) { Output.WriteLine(line); Output.Flush(); }

		public static void LoadLevel(string name) { s_SceneToLoad = name; }

		/// <summary>One frame: scene load, Starts, Updates, coroutines, physics, OnGUI, deferred destroys.</summary>
		public static void Frame()
		{
			// Time advances by the fixed Time.deltaTime each frame, not by real elapsed time as in
			// Unity, so repeated runs see the same times.
			Time.time += Time.deltaTime;
			if (s_SceneToLoad != null)
			{
				string scene = s_SceneToLoad;
				s_SceneToLoad = null;
				foreach (GameObject go in s_Objects.ToArray())
					if (go.transform.parent == null && !go.m_DontDestroy) DestroyNow(go);
				Purge();
				Action builder;
				if (!SceneBuilders.TryGetValue(scene, out builder)) throw new ArgumentException("no scene " + scene);
				builder();
			}
			foreach (Component c in s_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.m_Started && b.m_Awoken && Live(b))
				{
					b.m_Started = true;
					Send(b, "Start", null);
				}
			}
			Input.BeginFrame();
			foreach (Component c in s_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.m_Started && Live(b)) Send(b, "Update", null);
			}
			foreach (Coroutine co in s_Coroutines.ToArray()) StepCoroutine(co, false);
			s_Coroutines.RemoveAll(co => co.m_Done);
			AudioSource.Advance();
			Physics.Step();
			GUI.BeginFrame();
			foreach (Component c in s_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.m_Started && Live(b)) Send(b, "OnGUI", null);
			}
			GUI.EndFrame();
			Input.EndFrame();
			foreach (Object o in s_ToDestroy.ToArray()) DestroyNow(o);
			s_ToDestroy.Clear();
			Purge();
		}

		static bool Live(Behaviour b) { return !b.m_Destroyed && b.enabled; }

		// The message is found on the most derived type that has one, public or not.
		internal static MethodInfo FindMessage(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (s_Messages.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name) { m = mi; break; }
				if (m != null) break;
			}
			s_Messages[key] = m;
			return m;
		}

		internal static void Send(MonoBehaviour b, string message, object arg)
		{
			MethodInfo m = FindMessage(b.GetType(), message);
			if (m == null) return;
			try
			{
				object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg });
				if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r);
			}
			catch (TargetInvocationException e) { ReportException(e.InnerException); }
		}

		internal static void ReportException(Exception e)
		{
			Log("Exception: " + e.GetType().Name + ": " + e.Message + " " + FirstFrame(e));
		}

		static string FirstFrame(Exception e)
		{
			foreach (string line in (e.StackTrace ?? "").Split('\n'))
				if (!line.Contains("UnityEngine.") && line.Contains(" in /")) return line.Trim();
			return "";
		}

		internal static void Register(Component c) { s_Components.Add(c); }

		internal static void Awake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.m_Awoken) return;
			b.m_Awoken = true;
			Send(b, "Awake", null);
		}

		internal static void AwakeHierarchy(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray()) Awake(c);
			foreach (Transform t in go.transform) AwakeHierarchy(t.gameObject);
		}

		// ---------------------------------------------------------------- coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { m_Routine = routine, m_Owner = owner };
			s_Coroutines.Add(co);
			StepCoroutine(co, true);
			return co;
		}

		static void StepCoroutine(Coroutine co, bool first)
		{
			if (co.m_Done) return;
			if (co.m_Owner.m_Destroyed) { co.m_Done = true; return; }
			if (!first)
			{
				if (co.m_Wait is WaitForSeconds && Time.time + 1e-4f < co.m_ResumeTime) return;
				if (co.m_Wait is Coroutine && !((Coroutine)co.m_Wait).m_Done) return;
			}
			bool more;
			try { more = co.m_Routine.MoveNext(); }
			catch (Exception e) { ReportException(e); more = false; }
			if (!more) { co.m_Done = true; return; }
			co.m_Wait = co.m_Routine.Current;
			if (co.m_Wait is WaitForSeconds) co.m_ResumeTime = Time.time + ((WaitForSeconds)co.m_Wait).m_Seconds;
			if (co.m_Wait is IEnumerator) co.m_Wait = StartCoroutine(co.m_Owner, (IEnumerator)co.m_Wait);
		}

		// ---------------------------------------------------------------- destroy
		internal static void Destroy(Object obj, bool now)
		{
			if (Object.IsNull(obj)) return;
			if (now) DestroyNow(obj);
			else if (!s_ToDestroy.Contains(obj)) { s_ToDestroy.Add(obj); obj.m_Doomed = true; }
		}

		static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform t in go.transform) DestroyNow(t.gameObject);
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
				go.m_Destroyed = true;
				return;
			}
			Component comp = obj as Component;
			if (comp is Transform) { DestroyNow(comp.gameObject); return; }
			if (comp != null)
			{
				comp.m_Destroyed = true;
				comp.gameObject.m_Components.Remove(comp);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void Purge()
		{
			s_Objects.RemoveAll(o => o.m_Destroyed);
			s_Components.RemoveAll(c => c.m_Destroyed);
		}

		// ---------------------------------------------------------------- instantiate
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject src = original is Component ? ((Component)original).gameObject : original as GameObject;
			// An asset that is neither a GameObject nor a Component comes back as the same object,
			// where Unity would return a copy.
			if (src == null) return original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneHierarchy(src, map);
			copy.name = src.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key.GetType().Assembly != typeof(Engine).Assembly && pair.Key is MonoBehaviour) CopyFields(pair.Key, pair.Value, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Component c = pair.Value as Component;
				if (c != null && !(c is Transform)) Register(c);
			}
			AwakeHierarchy(copy);
			Object result;
			map.TryGetValue(original, out result);
			return result;
		}

		static GameObject CloneHierarchy(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			map[src] = go;
			map[src.transform] = go.transform;
			go.layer = src.layer;
			go.tag = src.tag;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component n;
				if (c.GetType().Assembly == typeof(Engine).Assembly && !(c is MonoBehaviour)) n = c.CloneFor(go);
				else
				{
					n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.m_GameObject = go;
				}
				go.m_Components.Add(n);
				map[c] = n;
			}
			foreach (Transform t in src.transform)
			{
				GameObject child = CloneHierarchy(t.gameObject, map);
				child.transform.m_Parent = go.transform;
				go.transform.m_Children.Add(child.transform);
			}
			return go;
		}

		// Scripts get their public fields and enabled copied; references inside the copied hierarchy
		// point at the copy.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			((MonoBehaviour)to).enabled = ((MonoBehaviour)from).enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(from);
					if (v is Object) f.SetValue(to, Remap((Object)v, map));
					else if (v == null || v is string || f.FieldType.IsValueType) f.SetValue(to, v);
					else if (v is IList && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
					{
						IList l = (IList)Activator.CreateInstance(f.FieldType);
						foreach (object o in (IList)v) l.Add(o is Object ? Remap((Object)o, map) : o);
						f.SetValue(to, l);
					}
					else if (v is Array)
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++) if (a.GetValue(i) is Object) a.SetValue(Remap((Object)a.GetValue(i), map), i);
						f.SetValue(to, a);
					}
				}
		}

		static Object Remap(Object o, Dictionary<Object, Object> map)
		{
			Object r;
			return map.TryGetValue(o, out r) ? r : o;
		}
	}

	public static class Time
	{
		public static float deltaTime = 1f / 30f;
		public static float time;
	}

	public enum RuntimePlatform
	{
		OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor,
		IPhonePlayer, PS3, XBOX360, Android, NaCl, LinuxPlayer
	}

	public static class Application
	{
		/// <summary>
		/// This stays LinuxPlayer unless Program's --platform argument sets it, while Unity reports
		/// the platform actually running.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void Quit() { Engine.QuitRequested = true; }
		/// <summary>
		/// This only logs the address instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log("OpenURL " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// These are plain writable fields fixed at 768 by 1024 here, while in Unity width and
		/// height are read-only and come from the display.
		/// </summary>
		public static int width = 768;
		public static int height = 1024;
		/// <summary>
		/// Setting this has no effect in the stub, while in Unity it controls when the device
		/// screen dims.
		/// </summary>
		public static int sleepTimeout;
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log("Log: " + message); }
		public static void LogError(object message) { Engine.Log("Error: " + message); }
	}
}
