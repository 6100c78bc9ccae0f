// Stand-in for Unity's services: Time, Application, PlayerPrefs (kept in a file), Input (set by the host),
// Debug, Resources (shipped data files; anything else a blank placeholder), WWW (no network), yield
// instructions, attributes and the plain asset types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		internal static double timeValue, unscaledTimeValue, levelLoadTime;
		static float delta;
		public static float timeScale = 1;
		public static float fixedDeltaTime = Host.FrameTime;
		public static int frameCount;
		internal static void Reset() { timeValue = unscaledTimeValue = levelLoadTime = 0; delta = 0; timeScale = 1; frameCount = 0; fixedDeltaTime = Host.FrameTime; }
		internal static void Advance(float dt) { delta = dt * timeScale; timeValue += delta; unscaledTimeValue += dt; frameCount++; }
		public static float time { get { return (float)timeValue; } }
		public static float deltaTime { get { return delta; } }
		/// <summary>
		/// Unlike Unity, where this reads the wall clock, it is the sum of the unscaled frame steps
		/// the host passes to Advance.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)unscaledTimeValue; } }
		public static float timeSinceLevelLoad { get { return (float)(timeValue - levelLoadTime); } }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WebGLPlayer }
	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown }

	public static class Application
	{
		internal static string loadedLevelNameValue = "";
		/// <summary>Host settings.</summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		/// <summary>Recorded for the host.</summary>
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitRequested;
		internal static void Reset() { loadedLevelNameValue = ""; platform = RuntimePlatform.LinuxPlayer; systemLanguage = SystemLanguage.English; openedURLs.Clear(); quitRequested = false; }
		/// <summary>Host: names the scene being played.</summary>
		public static void StartScene(string name) { loadedLevelNameValue = name; }

		public static string loadedLevelName { get { return loadedLevelNameValue; } }
		public static void LoadLevel(string name) { Debug.Log("LoadLevel " + name); Host.pendingScene = name; }
		public static void LoadLevel(int index) { LoadLevel(Host.BuildScenes[index]); }
		/// <summary>
		/// No browser is opened as in Unity; the URL is only kept and logged.
		/// </summary>
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }
		/// <summary>
		/// The process keeps running, unlike Unity; only the flag is set for the host.
		/// </summary>
		public static void Quit() { quitRequested = true; Debug.Log("Quit"); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;
		static bool dirty;

		/// <summary>Host: points PlayerPrefs at a file (loaded if it exists); null keeps them in memory, empty.</summary>
		public static void Open(string path)
		{
			values.Clear();
			file = path;
			dirty = false;
			if (path == null || !File.Exists(path)) return;
			foreach (var e in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
			{
				JsonElement v = e.Value;
				if (v.ValueKind == JsonValueKind.String) values[e.Key] = v.GetString();
				else if (v.ValueKind == JsonValueKind.Object) values[e.Key] = (float)v.GetProperty("f").GetDouble();
				else values[e.Key] = v.GetInt32();
			}
		}
		/// <summary>The default file: PLAYERPREFS in the environment, or the user's local data folder.</summary>
		public static string DefaultFile()
		{
			string env = Environment.GetEnvironmentVariable("PLAYERPREFS");
			if (!string.IsNullOrEmpty(env)) return env;
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Program", "PlayerPrefs.json");
		}
		internal static void Flush() { if (dirty) Save(); }
		public static void Save()
		{
			dirty = false;
			if (file == null) return;
			var o = new Dictionary<string, object>();
			foreach (var e in values) o[e.Key] = e.Value is float ? (object)new Dictionary<string, float> { { "f", (float)e.Value } } : e.Value;
			string dir = Path.GetDirectoryName(Path.GetFullPath(file));
			Directory.CreateDirectory(dir);
			File.WriteAllText(file, JsonSerializer.Serialize(o));
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { values[key] = value; dirty = true; }
		public static void SetFloat(string key, float value) { values[key] = value; dirty = true; }
		public static void SetString(string key, string value) { values[key] = value ?? ""; dirty = true; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pressNext = new HashSet<KeyCode>(), releaseNext = new HashSet<KeyCode>();
		/// <summary>Host: the touches of the coming frames.</summary>
		public static Touch[] touchesValue = new Touch[0];
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		internal static void Reset() { held.Clear(); down.Clear(); pressNext.Clear(); releaseNext.Clear(); touchesValue = new Touch[0]; mousePosition = Vector3.zero; acceleration = Vector3.zero; }
		/// <summary>Host: presses a key from the next frame on.</summary>
		public static void Press(KeyCode k) { pressNext.Add(k); }
		/// <summary>Host: releases a key on the next frame.</summary>
		public static void Release(KeyCode k) { releaseNext.Add(k); }
		internal static void BeginFrame()
		{
			down.Clear();
			foreach (KeyCode k in pressNext) if (held.Add(k)) down.Add(k);
			foreach (KeyCode k in releaseNext) held.Remove(k);
			pressNext.Clear(); releaseNext.Clear();
		}
		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		/// <summary>
		/// An unknown name gives KeyCode.None and so false, where Unity throws an
		/// ArgumentException; Unity names such as "up" or "left shift" do not match here.
		/// </summary>
		public static bool GetKey(string k) { return GetKey(Key(k)); }
		public static bool GetKeyDown(string k) { return GetKeyDown(Key(k)); }
		/// <summary>The key of a name as Unity reads it: "a", "1", "space".</summary>
		static KeyCode Key(string k) { KeyCode c; return k.Length == 1 && char.IsDigit(k[0]) ? KeyCode.Alpha0 + (k[0] - '0') : Enum.TryParse(k, true, out c) ? c : KeyCode.None; }
		public static int touchCount { get { return touchesValue.Length; } }
		public static Touch[] touches { get { return touchesValue; } }
		public static Touch GetTouch(int i) { return touchesValue[i]; }
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl, Menu,
		Mouse0, Mouse1, Mouse2
	}

	public static class Debug
	{
		/// <summary>Every line logged, for the host to read; each also goes to standard output.</summary>
		public static readonly List<string> lines = new List<string>();
		public static void Log(object message) { string s = message == null ? "Null" : message.ToString(); lines.Add(s); Console.WriteLine(s); }
		/// <summary>
		/// Unlike Unity, an error is logged as an ordinary line, with no error level or stack
		/// trace.
		/// </summary>
		public static void LogError(object message) { Log(message); }
	}

	public class TextAsset : Object
	{
		public string text = "";
	}
	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		/// <summary>
		/// The pivot, and in the overload below pixelsPerUnit, are dropped; the sprite keeps only
		/// the texture, the rect and the texture's name.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name }; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
	}
	public class AudioClip : Object { }
	public class Texture : Object { public int width = 64, height = 64; }
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class PhysicsMaterial2D : Object { }
	public class GUISkin : Object { }

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		/// <summary>A new world starts from the prefabs and assets as shipped: what a run added to them goes.</summary>
		static Resources() { Host.Resets += () => loaded.Clear(); }
		/// <summary>Where the shipped data files are (the build copies src/Resources next to the binaries).</summary>
		public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		static string DataFile(string path)
		{
			if (!Directory.Exists(Folder)) return null;
			string dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(path);
			return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		/// <summary>
		/// Where Unity returns null for a path with no asset, this builds and caches a placeholder
		/// of the asked type, a GameObject for plain Object.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			string file = DataFile(path);
			if (file != null && (type == typeof(Object) || type == typeof(TextAsset)))
				return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			string key = type.FullName + ":" + path;
			Object o;
			if (loaded.TryGetValue(key, out o) && o) return o;
			if (type == typeof(Object)) type = typeof(GameObject);
			string name = path.Contains("/") ? path.Substring(path.LastIndexOf('/') + 1) : path;
			o = (Object)Host.Placeholder(type, name);
			GameObject go = o is GameObject ? (GameObject)o : o is Component ? ((Component)o).gameObject : null;
			if (go != null) { go.asset = true; Host.objects.Remove(go); }
			loaded[key] = o;
			return o;
		}
		/// <summary>
		/// Unity returns the assets found at the path; this returns Host.SheetSize entries, each
		/// loaded by name, so "Sprites/Ball" asks for "Sprites/Ball/Ball_0", "Sprites/Ball/Ball_1"
		/// and so on.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			T[] sheet = new T[Host.SheetSize];
			for (int i = 0; i < sheet.Length; i++) sheet[i] = Load<T>(path + "/" + path.Substring(path.LastIndexOf('/') + 1) + "_" + i);
			return sheet;
		}
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { public readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

	/// <summary>No network here: a file:// URL is read from disk; any other request completes on the next frame with an error.</summary>
	public class WWW : IDisposable
	{
		public readonly string url;
		/// <summary>Host: the form the request posted (null for a get).</summary>
		public readonly WWWForm form;
		/// <summary>Host: every request made since the world started, in order.</summary>
		public static readonly List<WWW> requests = new List<WWW>();
		static WWW() { Host.Resets += () => requests.Clear(); }
		public string error;
		public string text = "";
		public byte[] bytes = new byte[0];
		readonly int frame;
		/// <summary>
		/// Each read gives a new blank 64 by 64 texture, not the downloaded image.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(64, 64); } }
		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			this.form = form;
			requests.Add(this);
			frame = Time.frameCount;
			if (url.StartsWith("file://"))
			{
				string path = url.Substring(7);
				if (File.Exists(path)) { bytes = File.ReadAllBytes(path); text = Encoding.UTF8.GetString(bytes); }
				else error = "Couldn't open file " + path;
			}
			else error = "Cannot resolve destination host";
		}
		public bool isDone { get { return Time.frameCount > frame; } }
		/// <summary>
		/// The texture is left unchanged, unlike Unity.
		/// </summary>
		public void LoadImageIntoTexture(Texture2D t) { }
		/// <summary>
		/// The version and any cache are ignored; this is a plain request.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public void Dispose() { }
	}

	public class WWWForm
	{
		public readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string name, string value) { fields[name] = value; }
		public void AddField(string name, int value) { fields[name] = value.ToString(); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed values, not read from a display as in Unity.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier = "host-device";
	}

	public static class Handheld
	{
		/// <summary>Counted for the host.</summary>
		public static int vibrations;
		/// <summary>
		/// Only counts; no device vibrates.
		/// </summary>
		public static void Vibrate() { vibrations++; }
	}

	public struct LayerMask
	{
		public static int NameToLayer(string name) { int i = Array.IndexOf(Layers, name); return i; }
		/// <summary>The project's layers, as the host names them.</summary>
		public static string[] Layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player1", "Player2", "Balon", "Piso", "Porteria", "Poder", "Jugador", "Pies" };
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}

namespace UnityEngine.SceneManagement
{
	// the namespace six scripts name in a using line; nothing of it is called
	public static class SceneManager
	{
	}
}

namespace UnityEngine.Analytics
{
	public enum Gender { Male, Female, Unknown }
	public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled }
	/// <summary>Unity Analytics is not rebuilt: each event is only recorded.</summary>
	public static class Analytics
	{
		public static readonly List<KeyValuePair<string, IDictionary<string, object>>> events = new List<KeyValuePair<string, IDictionary<string, object>>>();
		public static Gender gender = Gender.Unknown;
		/// <summary>
		/// Always answers Ok and sends nothing.
		/// </summary>
		public static AnalyticsResult CustomEvent(string name, IDictionary<string, object> data) { events.Add(new KeyValuePair<string, IDictionary<string, object>>(name, data)); return AnalyticsResult.Ok; }
		public static AnalyticsResult SetUserGender(Gender g) { gender = g; return AnalyticsResult.Ok; }
	}
}
