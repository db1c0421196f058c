// Stand-in for the Unity engine (UnityEngine): math types, time, input, screen, application,
// PlayerPrefs, resources, audio, cameras, renderers and the scene manager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		/// <summary>
		/// Compares exactly. Unity's Vector2 equality also counts vectors a tiny distance apart as
		/// equal.
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override bool Equals(object o) { return o is Vector2 v && v == this; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode(); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		/// <summary>
		/// Compares exactly here, while Unity's Vector3 equality counts nearly equal vectors as
		/// equal. Float drift can therefore make two positions differ in this stub that would match
		/// in Unity.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && v == this; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0f, 1f); }
	}

	public static class Random
	{
		static System.Random s_random = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : s_random.Next(min, max); }
		/// <summary>
		/// Unity can return max, because its float range is inclusive. NextDouble stays below 1, so
		/// this never reaches max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)s_random.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.s_time; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public enum KeyCode
	{
		None, Escape, Space, Return,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
	}

	/// <summary>What the player's commands set: keys and mouse-button presses for one frame, the held
	/// button and the mouse position until changed.</summary>
	public static class Input
	{
		public static HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
		public static bool MouseDown;
		public static bool MouseHeld;
		public static Vector3 mousePosition;
		public static bool multiTouchEnabled;

		public static bool GetKeyDown(KeyCode key) { return KeysDown.Contains(key); }
		/// <summary>
		/// Only button 0 is tracked, so any other button always gives false here. Unity also
		/// reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && MouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && MouseHeld; }

		internal static void Clear() { KeysDown.Clear(); MouseDown = false; }
	}

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WebGLPlayer }

	public enum SystemLanguage { Arabic, Chinese, English, French, German, Indonesian, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Turkish, Unknown }

	public static class Application
	{
		static readonly Dictionary<string, SystemLanguage> s_languages = new Dictionary<string, SystemLanguage> {
			{ "ar", SystemLanguage.Arabic }, { "zh", SystemLanguage.Chinese }, { "en", SystemLanguage.English }, { "fr", SystemLanguage.French },
			{ "de", SystemLanguage.German }, { "id", SystemLanguage.Indonesian }, { "it", SystemLanguage.Italian }, { "ja", SystemLanguage.Japanese },
			{ "ko", SystemLanguage.Korean }, { "pt", SystemLanguage.Portuguese }, { "ru", SystemLanguage.Russian }, { "es", SystemLanguage.Spanish },
			{ "tr", SystemLanguage.Turkish },
		};

		public static RuntimePlatform platform
		{
			// Comes from UNITY_PLATFORM and falls back to LinuxPlayer when that is unset or does
			// not parse, instead of giving the device Unity runs on.
			get { return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM"), out RuntimePlatform p) ? p : RuntimePlatform.LinuxPlayer; }
		}

		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".word-zombie-player");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>The repository's Assets folder, found upwards from the working folder or the program.</summary>
		public static string dataPath
		{
			get
			{
				foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				{
					for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
					{
						if (Directory.Exists(Path.Combine(dir.FullName, "Assets", "Resources"))) return Path.Combine(dir.FullName, "Assets");
					}
				}
				return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
			}
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
				string code = lang.Length >= 2 ? lang.Substring(0, 2).ToLowerInvariant() : string.Empty;
				return s_languages.TryGetValue(code, out SystemLanguage l) ? l : SystemLanguage.Unknown;
			}
		}

		/// <summary>
		/// Only prints the address, where Unity opens it in a browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("url: " + url); }

		public static void Quit()
		{
			Engine.Print("quit");
			Engine.QuitRequested = true;
		}
	}

	/// <summary>Kept in a file under persistentDataPath, written on each Set.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values;
		static string s_loadedFor;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				string folder = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (s_values == null || s_loadedFor != folder)
				{
					s_loadedFor = folder;
					s_values = new Dictionary<string, string>();
					string path = FilePath;
					if (File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) s_values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
				return s_values;
			}
		}

		static void Save() { File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value)); }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); Save(); }
		public static int GetInt(string key) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0; }
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static string GetString(string key) { return Values.TryGetValue(key, out string v) ? v : string.Empty; }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			string full = Path.Combine(Application.dataPath, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault();
			if (file == null) return null;
			// Every match becomes a TextAsset holding the file's text, whatever its extension,
			// where Unity returns an asset of the file's own type. When several files share the
			// name, the first one listed wins.
			return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(full) };
		}
	}

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			// Ignores pivot and pixelsPerUnit, while Unity keeps both in the sprite.
			return new Sprite { texture = texture, rect = rect, name = texture.name };
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float m_volume = 1f;
		public bool isPlaying;

		public float volume
		{
			get { return m_volume; }
			set
			{
				if (isPlaying && (m_volume > 0f) != (value > 0f)) Engine.Print(value > 0f ? BgmLine : "bgm muted");
				m_volume = value;
			}
		}

		string BgmLine { get { return "bgm: " + (clip == null ? "none" : clip.name); } }

		/// <summary>
		/// Prints the clip name instead of playing any sound.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
			if (m_volume > 0f) Engine.Print(BgmLine);
		}

		public void Pause() { if (isPlaying) Engine.Print("bgm paused"); isPlaying = false; }
		public void UnPause() { if (!isPlaying && clip != null) Engine.Print("bgm resumed"); isPlaying = clip != null; }
		public void PlayOneShot(AudioClip audioClip, float volumeScale = 1f) { if (m_volume * volumeScale > 0f) Engine.Print("sound: " + audioClip.name); }
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				return Engine.Objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
					.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		/// <summary>
		/// Treats the camera as orthographic and unrotated, whatever orthographic holds. Unity
		/// applies the camera's projection and rotation.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		public string lastTrigger;
		public void SetTrigger(string triggerName) { lastTrigger = triggerName; }
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public static class Handheld
	{
		public static void Vibrate() { Engine.Print("vibrate"); }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal abstract UnityEventBase Copy(Dictionary<Object, Object> map);
	}

	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> m_calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { m_calls.Add(call); }
		public void Invoke() { foreach (UnityAction call in m_calls.ToList()) call(); }

		internal override UnityEventBase Copy(Dictionary<Object, Object> map)
		{
			UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType());
			copy.m_calls = m_calls.Select(c => (UnityAction)Engine.Remap(c, map)).ToList();
			return copy;
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { m_calls.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in m_calls.ToList()) call(arg0); }

		internal override UnityEventBase Copy(Dictionary<Object, Object> map)
		{
			UnityEvent<T0> copy = (UnityEvent<T0>)Activator.CreateInstance(GetType());
			copy.m_calls = m_calls.Select(c => (UnityAction<T0>)Engine.Remap(c, map)).ToList();
			return copy;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
	}
}
