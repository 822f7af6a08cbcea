// Stand-in for the Unity engine (UnityEngine): input, screen, time, application, player prefs,
// resources, WWW, the log, the on-screen keyboard and the Android bridge (the phone's activity is
// a device: its calls are logged).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public static class Input
	{
		static bool held, wasHeld;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Every button number reads the one pointer state set by SetMouse, where Unity reports
		/// each button separately.
		/// </summary>
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetMouseButtonDown(int button) { return held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return !held && wasHeld; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		/// <summary>The start's side: the pointer for the next frame.</summary>
		public static void SetMouse(Vector3 position, bool pressed) { mousePosition = position; held = pressed; }
		public static void SetKey(KeyCode key, bool down) { (down ? keysDown : keysUp).Add(key); }
		internal static void EndFrame() { wasHeld = held; keysDown.Clear(); keysUp.Clear(); }
		internal static void Reset() { held = wasHeld = false; keysDown.Clear(); keysUp.Clear(); }
	}

	public static class Screen
	{
		/// <summary>
		/// These sizes are fixed and change only when set, unlike Unity's, which report the actual
		/// screen.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Time
	{
		/// <summary>
		/// This is a fixed step that the start may set, where Unity measures each frame's time and
		/// lets scripts only read it.
		/// </summary>
		public static float deltaTime = 1f / 30f;
		public static float time { get; internal set; }
	}

	public static class Application
	{
		static string dataPath = Path.Combine(Directory.GetCurrentDirectory(), "data");
		public static string persistentDataPath
		{
			get { return dataPath; }
			set { dataPath = value; Directory.CreateDirectory(value); PlayerPrefs.Reload(); }
		}
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		/// <summary>
		/// This only logs the address and opens nothing, unlike Unity.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
		public static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.RequestLoad(index, op);
			return op;
		}
	}

	/// <summary>Kept in PlayerPrefs.txt in the data folder, so a second start sees the first. Like the
	/// engine's, it works on the main thread only: a call from a task on a worker thread throws.</summary>
	public static class PlayerPrefs
	{
		static readonly object gate = new object();
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		internal static void Reload() { lock (gate) values = null; }
		static Dictionary<string, object> Values
		{
			get
			{
				// Only code inside a task on a thread-pool thread throws. A call from another
				// thread that runs no task goes through, where Unity throws on any thread but the
				// main one.
				if (System.Threading.Tasks.Task.CurrentId != null && System.Threading.Thread.CurrentThread.IsThreadPoolThread) throw new InvalidOperationException("PlayerPrefs can only be called from the main thread");
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string v = Encoding.UTF8.GetString(Convert.FromBase64String(p[2]));
						values[Encoding.UTF8.GetString(Convert.FromBase64String(p[1]))] = p[0] == "i" ? int.Parse(v) : (object)v;
					}
				return values;
			}
		}
		static string B64(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }

		public static bool HasKey(string key) { lock (gate) return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { lock (gate) Values.Remove(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { lock (gate) return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { lock (gate) Values[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { lock (gate) return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { lock (gate) Values[key] = value ?? ""; }
		public static void Save()
		{
			lock (gate)
			{
				Directory.CreateDirectory(Application.persistentDataPath);
				File.WriteAllLines(FilePath, Values.Select(kv => (kv.Value is int ? "i" : "s") + "\t" + B64(kv.Key) + "\t" + B64(kv.Value.ToString())));
			}
		}
	}

	public class TextAsset : Object
	{
		public byte[] bytes;
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public override string ToString() { return text; }
	}

	/// <summary>Loads from the Resources folder shipped beside the scripts; null when missing.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (cache.TryGetValue(path, out Object o) && o != null) return o;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault() : null;
			if (file == null) return null;
			byte[] data = File.ReadAllBytes(file);
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".png":
					Texture2D t = new Texture2D(2, 2);
					t.LoadImage(data);
					o = t;
					break;
				case ".mat":
					Material m = new Material(Shader.Find("Standard"));
					foreach (string line in Encoding.UTF8.GetString(data).Split('\n'))
					{
						string[] p = line.Trim().Split(' ');
						if (p.Length == 5 && p[0] == "color")
						{
							float[] c = p.Skip(1).Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
							m.SetColor("_BaseColor", new Color(c[0], c[1], c[2], c[3]));
						}
					}
					o = m;
					break;
				default:
					o = new TextAsset { bytes = data };
					break;
			}
			o.name = Path.GetFileName(path);
			return cache[path] = o;
		}
	}

	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		internal readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { files[fieldName] = contents; }
	}

	/// <summary>file:// reads the file; another address goes to the server stand-in registered for
	/// its host, else it fails: there is no network.</summary>
	public class WWW : IDisposable
	{
		static readonly Dictionary<string, Func<string, string>> servers = new Dictionary<string, Func<string, string>>();
		/// <summary>The start's side: a stand-in that answers the addresses of that host.</summary>
		public static void RegisterServer(string host, Func<string, string> answer) { servers[host] = answer; }

		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		/// <summary>
		/// This is always true because the constructor finishes the request before it returns,
		/// whereas Unity's WWW is not done at first and completes later.
		/// </summary>
		public bool isDone { get { return true; } }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
		public Texture2D textureNonReadable
		{
			get
			{
				Texture2D t = new Texture2D(2, 2);
				if (bytes != null) t.LoadImage(bytes);
				return t;
			}
		}

		public WWW(string url)
		{
			try
			{
				Uri uri = new Uri(url);
				if (uri.IsFile) bytes = File.ReadAllBytes(uri.LocalPath);
				else if (servers.TryGetValue(uri.Host, out Func<string, string> answer)) bytes = Encoding.UTF8.GetBytes(answer(url));
				else error = "Could not resolve host: " + uri.Host;
			}
			catch (Exception e) { error = e.Message; }
		}
		public void Dispose() { }
	}

	public static class Debug
	{
		/// <summary>The start's side: every line logged, for the start and the tests to read.</summary>
		public static readonly List<string> lines = new List<string>();
		public static void Log(object message)
		{
			string s = message == null ? "Null" : message.ToString();
			lock (lines) lines.Add(s);
			Console.WriteLine(s);
		}
	}

	public enum TouchScreenKeyboardType { ASCIICapable }

	public class TouchScreenKeyboard
	{
		public static bool hideInput;
		/// <summary>The start's side: the keyboard open now, whose text and done it sets.</summary>
		public static TouchScreenKeyboard current;
		public string text;
		public bool done;
		public bool active = true;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			// Only the text is kept and no keyboard shows; the type, flags and placeholder are
			// ignored.
			return current = new TouchScreenKeyboard { text = text };
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		protected string className;
		public AndroidJavaObject(string className) { this.className = className; }
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			return (T)new AndroidJavaObject(className + "." + fieldName);
		}
		public void Call(string methodName, params object[] args)
		{
			// This only logs the call with its arguments and runs no Java code, unlike Unity,
			// which calls the method on the Java object.
			Debug.Log("AndroidJava " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
