// Stand-in for the engine's services (UnityEngine): logging, PlayerPrefs, scene loading, resources,
// audio, animation, particles, meshes, camera and gizmos. Art and sound are blank: clips carry a name
// and a length, nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum LogType { Error, Log, Exception }

	public static class Debug
	{
		public static void Log(object message) { Application.Write(message, LogType.Log); }
		public static void LogError(object message) { Application.Write(message, LogType.Error); }
		public static void LogError(object message, Object context) { LogError(message); }
		internal static void LogException(Exception exception) { Application.Write(exception, LogType.Exception); }
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;

		internal static void Write(object message, LogType type)
		{
			Exception e = message as Exception;
			if (logMessageReceived != null)
				logMessageReceived(e != null ? e.GetType().Name + ": " + e.Message : message + "", e != null ? e.StackTrace : "", type);
		}

		public static int loadedLevel { get { return Engine.sceneIndex; } }
		public static void LoadLevel(int index) { Engine.pendingLoad = index; }
	}

	// Kept in memory, and in a file when the host names one.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		internal static string file;

		internal static void Open(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Unescape(p[1]), v = Unescape(p[2]);
				values[key] = p[0] == "i" ? int.Parse(v) : (object)v;
			}
		}

		internal static void Save()
		{
			if (file == null) return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in values)
			{
				sb.Append(kv.Value is int ? "i" : "s").Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.ToString())).Append('\n');
			}
			File.WriteAllText(file, sb.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length) { i++; sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]); }
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Every set writes the whole file at once, unlike Unity, which writes on quit or on
		/// PlayerPrefs.Save.
		/// </summary>
		static void Set(string key, object value) { values[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
	}

	public static class Resources
	{
		// Finds Resources/<path>.* beside the program; a WAV becomes an AudioClip with the length its header gives.
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string name = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir, name + ".*"))
				if (Path.GetFileNameWithoutExtension(f) == name) return new AudioClip { name = name, length = WavLength(File.ReadAllBytes(f)) };
			return null;
		}

		static float WavLength(byte[] b)
		{
			int byteRate = 0;
			for (int i = 12; i + 8 <= b.Length; i += 8 + BitConverter.ToInt32(b, i + 4))
			{
				string id = Encoding.ASCII.GetString(b, i, 4);
				if (id == "fmt ") byteRate = BitConverter.ToInt32(b, i + 16);
				if (id == "data") return byteRate == 0 ? 0 : BitConverter.ToInt32(b, i + 4) / (float)byteRate;
			}
			return 0;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }
		float time;

		public void Play() { isPlaying = clip != null; time = 0; }
		public void Stop() { isPlaying = false; time = 0; }
		public void Pause() { isPlaying = false; }

		// Sound plays on unscaled time.
		internal void Tick(float dt)
		{
			if (!isPlaying) return;
			time += dt;
			if (time < clip.length) return;
			if (loop && clip.length > 0) time %= clip.length;
			else isPlaying = false;
		}
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1;
		internal bool Ended { get { return speed >= 0 ? time >= clip.length : time <= 0; } }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState current;

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { name = newName, clip = clip };
		}

		public AnimationState this[string name]
		{
			get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; }
		}

		public bool isPlaying { get { return current != null && !current.Ended; } }

		public bool Play(string animation)
		{
			AnimationState s = Find(animation);
			if (s == null) return false;
			if (s != current || s.Ended) s.time = s.speed >= 0 ? 0 : s.clip.length;
			current = s;
			return true;
		}

		// Blends to the clip from where its time stands.
		public void CrossFade(string animation)
		{
			AnimationState s = Find(animation);
			if (s != null) current = s;
		}

		public void Stop()
		{
			current = null;
			foreach (AnimationState s in states.Values) s.time = 0;
		}

		AnimationState Find(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
			return s;
		}

		/// <summary>
		/// Time runs to the clip's end and stops there: no wrap mode is applied, so clips never
		/// loop as they can in Unity.
		/// </summary>
		internal void Tick(float dt)
		{
			if (isPlaying && enabled) current.time += dt * current.speed;
		}

		internal override Component Copy()
		{
			Animation a = (Animation)base.Copy();
			a.states = new Dictionary<string, AnimationState>();
			foreach (AnimationState s in states.Values) a.AddClip(s.clip, s.name);
			a.current = null;
			return a;
		}
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Play and Stop do nothing here and emit nothing.
		/// </summary>
		public void Play() { }
		public void Stop() { }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];

		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
	}

	public class MeshFilter : Component
	{
		Mesh current;
		// Reading it where none is set gives a new empty mesh, as the engine does.
		public Mesh mesh { get { if (current == null) current = new Mesh(); return current; } set { current = value; } }
	}

	public class MeshRenderer : Component
	{
		public bool enabled = true;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Returns nothing, unlike Unity, which returns an AsyncOperation.
		/// </summary>
		public static void LoadSceneAsync(string sceneName) { Engine.RequestLoad(sceneName); }
	}
}
