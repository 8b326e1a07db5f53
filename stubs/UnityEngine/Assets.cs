// Part of the stand-in for the Unity engine: Resources (placeholder art and sounds, text assets, JSON prefabs),
// textures, materials, meshes, renderers, GUI textures and texts, audio and the camera.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
		public static string Root = Path.Combine("Assets", "Resources");

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		// The same object on each call; with a component type, the prefab's component of that type.
		public static Object Load(string path, Type type)
		{
			Object o;
			if (!s_Loaded.TryGetValue(path, out o))
			{
				o = LoadFile(path);
				if (o == null) return null;
				s_Loaded[path] = o;
			}
			if (type.IsInstanceOfType(o)) return o;
			GameObject go = o as GameObject;
			if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			return null;
		}

		static Object LoadFile(string path)
		{
			string file = Path.Combine(Root, path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".xml")) return new TextAsset { name = name, m_File = file + ".xml" };
			// Every texture is a 64 by 64 placeholder named after its path and the image file is
			// never read, whereas Unity loads the image itself.
			if (File.Exists(file + ".png")) return new Texture2D(64, 64) { name = name };
			if (File.Exists(file + ".wav")) return new AudioClip { name = name };
			if (File.Exists(file + ".ttf")) return new Font { name = name };
			if (!File.Exists(file + ".prefab")) return null;
			Engine.s_LoadingPrefab = true;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file + ".prefab")))
					return Build(doc.RootElement, null);
			}
			finally { Engine.s_LoadingPrefab = false; }
		}

		static GameObject Build(JsonElement e, Transform parent)
		{
			JsonElement v;
			GameObject go = new GameObject(e.GetProperty("name").GetString());
			if (parent != null) { go.transform.m_Parent = parent; parent.m_Children.Add(go.transform); }
			if (e.TryGetProperty("layer", out v)) go.layer = v.GetInt32();
			if (e.TryGetProperty("position", out v)) go.transform.localPosition = (Vector3)Convert(v, typeof(Vector3));
			if (e.TryGetProperty("rotation", out v)) go.transform.localRotation = Quaternion.Euler((Vector3)Convert(v, typeof(Vector3)));
			if (e.TryGetProperty("scale", out v)) go.transform.localScale = (Vector3)Convert(v, typeof(Vector3));
			if (e.TryGetProperty("components", out v))
				foreach (JsonElement c in v.EnumerateArray())
				{
					if (c.ValueKind == JsonValueKind.String) { go.AddComponent(FindType(c.GetString())); continue; }
					foreach (JsonProperty p in c.EnumerateObject())
					{
						Component comp = go.AddComponent(FindType(p.Name));
						foreach (JsonProperty f in p.Value.EnumerateObject()) Set(comp, f.Name, f.Value);
					}
				}
			if (e.TryGetProperty("children", out v))
				foreach (JsonElement c in v.EnumerateArray()) Build(c, go.transform);
			return go;
		}

		internal static Type FindType(string name)
		{
			Type t = typeof(Engine).Assembly.GetType("UnityEngine." + name);
			if (t != null) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				if ((t = a.GetType(name)) != null) return t;
			throw new ArgumentException("no component type " + name);
		}

		static void Set(object target, string member, JsonElement value)
		{
			Type t = target.GetType();
			FieldInfo f = t.GetField(member, BindingFlags.Instance | BindingFlags.Public);
			if (f == null) throw new ArgumentException("no member " + member + " on " + t.Name);
			f.SetValue(target, Convert(value, f.FieldType));
		}

		static object Convert(JsonElement v, Type type)
		{
			if (type == typeof(string)) return v.GetString();
			if (type == typeof(bool)) return v.GetBoolean();
			if (type == typeof(int)) return v.GetInt32();
			if (type == typeof(float)) return v.GetSingle();
			if (type.IsEnum) return Enum.Parse(type, v.GetString());
			if (typeof(Object).IsAssignableFrom(type)) return Load(v.GetString(), type);
			List<float> n = new List<float>();
			foreach (JsonElement x in v.EnumerateArray()) n.Add(x.GetSingle());
			if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
			if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
			if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Count > 3 ? n[3] : 1);
			if (type == typeof(Rect)) return new Rect(n[0], n[1], n[2], n[3]);
			throw new ArgumentException("no conversion to " + type.Name);
		}

		/// <summary>
		/// This does nothing in the stub, while Unity frees assets that are no longer referenced.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	// The text of its file as the file is now: the editor's Level.SaveLevel rewrites level files while the game runs.
	public class TextAsset : Object
	{
		internal string m_File;
		public string text { get { return File.ReadAllText(m_File); } }
	}

	public class Font : Object { }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are ignored here, while Unity makes a texture of that size.
		/// </summary>
		public Texture2D(int width, int height) { }

		// Lays the textures out in a grid; each one's rect is in 0..1 units of the atlas.
		public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize)
		{
			// Padding, maximumAtlasSize and the textures' sizes are ignored, unlike Unity, which
			// packs by actual sizes. Each texture gets an equal cell of an n-by-n grid, so with 5
			// textures n is 3 and texture 4 gets x 1/3, y 1/3 and size 1/3.
			int n = Mathf.CeilToInt(Mathf.Sqrt(textures.Length));
			Rect[] rects = new Rect[textures.Length];
			for (int i = 0; i < textures.Length; i++) rects[i] = new Rect((i % n) / (float)n, (i / n) / (float)n, 1f / n, 1f / n);
			name = "atlas";
			return rects;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureScale = source.mainTextureScale;
		}
	}

	public class Mesh : Object
	{
		public Vector2[] uv = { new Vector2(0, 0), new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 1) };
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh = new Mesh();
		Mesh m_Own;
		// The object's own copy, made on first use.
		public Mesh mesh
		{
			get
			{
				if (m_Own == null || !ReferenceEquals(m_Own, sharedMesh)) { m_Own = new Mesh { uv = (Vector2[])sharedMesh.uv.Clone() }; sharedMesh = m_Own; }
				return m_Own;
			}
			set { sharedMesh = m_Own = value; }
		}
		// A copy makes its own mesh on first use.
		internal override Component CloneFor(GameObject go) { MeshFilter m = (MeshFilter)base.CloneFor(go); m.m_Own = null; return m; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		Material m_Own;
		// The renderer's own copy, made on first use.
		public Material material
		{
			get
			{
				if (m_Own == null || !ReferenceEquals(m_Own, sharedMaterial)) { m_Own = new Material(sharedMaterial); sharedMaterial = m_Own; }
				return m_Own;
			}
			set { sharedMaterial = value; }
		}
		// A copy makes its own material on first use.
		internal override Component CloneFor(GameObject go) { Renderer r = (Renderer)base.CloneFor(go); r.m_Own = null; return r; }
		public bool isVisible
		{
			get
			{
				Camera c = Camera.main;
				if (c == null || !enabled) return false;
				Vector3 v = c.WorldToViewportPoint(transform.position);
				// Visibility is judged only from the object's position against Camera.main's
				// viewport with a 0.05 margin, whereas Unity tests the renderer's bounds against
				// any camera.
				return v.z > 0 && v.x > -0.05f && v.x < 1.05f && v.y > -0.05f && v.y < 1.05f;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public Vector3[] m_Positions = new Vector3[2];
		public Color m_Start = Color.white;
		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
		/// <summary>
		/// Widths are ignored in this stub, unlike Unity.
		/// </summary>
		public void SetWidth(float start, float end) { }
		/// <summary>
		/// Only the start colour is kept, while Unity also uses the end colour.
		/// </summary>
		public void SetColors(Color start, Color end) { m_Start = start; }
		internal override Component CloneFor(GameObject go)
		{
			LineRenderer l = (LineRenderer)base.CloneFor(go);
			l.m_Positions = (Vector3[])m_Positions.Clone();
			return l;
		}
	}

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
		public Material material = new Material();
	}

	public class AudioClip : Object
	{
		// A placeholder clip lasts one second.
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public float time;
		bool m_Playing;

		public bool isPlaying { get { return m_Playing; } }
		public void Play() { if (!m_Playing && time == 0 || clip == null || !loop && time >= clip.length) time = 0; m_Playing = clip != null; }
		public void Stop() { m_Playing = false; time = 0; }
		public void Pause() { m_Playing = false; }
		// A copy is not playing.
		internal override Component CloneFor(GameObject go) { AudioSource a = (AudioSource)base.CloneFor(go); a.Stop(); return a; }

		// Time runs with the frames; a clip that is not looping stops at its end.
		internal static void Advance()
		{
			foreach (Component c in Engine.s_Components)
			{
				AudioSource a = c as AudioSource;
				if (a == null || !a.m_Playing || a.m_Destroyed) continue;
				a.time += Time.deltaTime;
				if (a.time >= a.clip.length)
				{
					if (a.loop) a.time -= a.clip.length;
					else { a.m_Playing = false; a.time = 0; }
				}
			}
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// The enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.s_Components)
				{
					Camera cam = c as Camera;
					if (cam != null && !cam.m_Destroyed && cam.enabled && cam.tag == "MainCamera") return cam;
				}
				return null;
			}
		}

		float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 d = new Vector3((2 * p.x / Screen.width - 1) * TanHalf * aspect, (2 * p.y / Screen.height - 1) * TanHalf, 1);
			return new Ray(transform.position, transform.rotation * d);
		}

		// z is the depth along the camera's forward.
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 v = WorldToViewportPoint(w);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
			return new Vector3((l.x / (z * TanHalf * aspect) + 1) / 2, (l.y / (z * TanHalf) + 1) / 2, l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 l = new Vector3((2 * p.x / Screen.width - 1) * TanHalf * aspect * p.z, (2 * p.y / Screen.height - 1) * TanHalf * p.z, p.z);
			return transform.position + transform.rotation * l;
		}
	}
}
