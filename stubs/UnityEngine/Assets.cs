// Stand-in for the Unity engine (application, assets, Resources, WWW, PlayerPrefs, Debug), written from the game's callers; not the engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum SystemLanguage { Chinese = 6, English = 10, Unknown = 42 }
	public enum ThreadPriority { Low = 0 }

	public static class Application
	{
		static string sPersistentDataPath;
		/// <summary>
		/// Always Android in this stub, whatever the machine, unlike Unity, which reports the
		/// platform the player actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isPlaying { get { return true; } }
		public static string loadedLevelName { get; internal set; } = "";
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		/// <summary>The folder for saved files; the host and the tests set it (default: a folder under the temp dir).</summary>
		public static string persistentDataPath
		{
			get
			{
				if (sPersistentDataPath == null) persistentDataPath = Path.Combine(Path.GetTempPath(), "GameData");
				return sPersistentDataPath;
			}
			set
			{
				Directory.CreateDirectory(value);
				sPersistentDataPath = value;
				PlayerPrefs.Reload();
			}
		}
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { Engine.LoadLevel(name); return new AsyncOperation(); }
		/// <summary>
		/// Only logs the URL here, where Unity opens it with the system's browser or handler.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); Engine.QuitRequested = true; }
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Always true here; in Unity it stays false until the operation has finished over later
		/// frames.
		/// </summary>
		public bool isDone { get { return true; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine("[Log] " + message); }
		public static void LogWarning(object message) { Console.Out.WriteLine("[Warning] " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("[Error] " + message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public class TextAsset : Object
	{
		byte[] mBytes;
		internal TextAsset(string name, byte[] bytes) { this.name = name; mBytes = bytes; }
		public string text { get { return new UTF8Encoding(false).GetString(mBytes).TrimStart('\uFEFF'); } }
		public byte[] bytes { get { return mBytes; } }
	}

	public class AssetBundle : Object
	{
		public Object mainAsset { get; internal set; }
		/// <summary>
		/// Frees nothing here, unlike Unity, which releases the bundle's loaded data.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Type[]> sPrefabs = new Dictionary<string, Type[]>();
		static readonly Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();

		/// <summary>Says which components the prefab at this Resources path carries; Load returns a template with them.</summary>
		public static void RegisterPrefab(string path, params Type[] components)
		{
			sPrefabs[path] = components;
			sLoaded.Remove(path);
		}
		internal static void ClearCache() { sLoaded.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			Object o;
			if (sLoaded.TryGetValue(path, out o) && o && type.IsInstanceOfType(o)) return o;
			o = null;
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				foreach (string ext in new[] { ".txt", ".xml", ".bytes" })
				{
					string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
					if (File.Exists(file)) { o = new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file)); break; }
				}
				if (o == null && type == typeof(TextAsset)) return null;
			}
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (o == null && type.IsAssignableFrom(typeof(GameObject)))
			{
				// A path with no file and no registered prefab still gives an empty GameObject
				// named after its last segment, where Unity's Resources.Load returns null for a
				// missing asset.
				GameObject g = new GameObject(name, true);
				Type[] comps;
				if (sPrefabs.TryGetValue(path, out comps)) foreach (Type t in comps) g.AddComponent(t);
				o = g;
			}
			if (o == null && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null && !typeof(Component).IsAssignableFrom(type))
			{
				o = (Object)Activator.CreateInstance(type);
				o.name = name;
			}
			if (o != null) sLoaded[path] = o;
			return o;
		}
		public static void UnloadAsset(Object asset) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	// A real HTTP GET, done when the object is made; file:// URLs read the file.
	public class WWW : IDisposable
	{
		static readonly HttpClient sClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		byte[] mBytes = new byte[0];
		readonly string mUrl;
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public ThreadPriority threadPriority { get; set; }

		public WWW(string url)
		{
			mUrl = url;
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) { mBytes = File.ReadAllBytes(new Uri(url).LocalPath); return; }
				HttpResponseMessage r = sClient.GetAsync(url).Result;
				mBytes = r.Content.ReadAsByteArrayAsync().Result;
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = (e.InnerException ?? e).Message;
			}
		}
		public string text { get { return error != null && mBytes.Length == 0 ? "" : new UTF8Encoding(false).GetString(mBytes); } }
		public byte[] bytes { get { return mBytes; } }
		// A bundle whose main asset is the placeholder that Resources.Load gives for the file's name (see Resources.RegisterPrefab).
		public AssetBundle assetBundle
		{
			get
			{
				if (error != null) return null;
				string name = Path.GetFileNameWithoutExtension(mUrl.Split('?')[0]);
				return mBundle ?? (mBundle = new AssetBundle { name = name, mainAsset = Resources.Load(name, typeof(GameObject)) });
			}
		}
		AssetBundle mBundle;
		public void Dispose() { }
	}

	// Read once from a file "PlayerPrefs.txt" in Application.persistentDataPath and kept in memory.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> sValues;
		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Reload() { sValues = null; }
		static Dictionary<string, object> Values
		{
			get
			{
				if (sValues != null) return sValues;
				sValues = new Dictionary<string, object>();
				if (!System.IO.File.Exists(File)) return sValues;
				foreach (string line in System.IO.File.ReadAllLines(File))
				{
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					string v = Uri.UnescapeDataString(p[2]);
					sValues[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
						: p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
				}
				return sValues;
			}
		}
		static T Get<T>(string key, T def) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : def; }

		public static int GetInt(string key) { return Get(key, 0); }
	}
}
