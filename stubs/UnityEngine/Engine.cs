// Stand-in for the engine's player loop (UnityEngine): the host API that the example and the tests
// use to register and load scenes and run frames, and the script lifecycle, messages, coroutines,
// serialized-field defaults and the frame's passes behind it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool loading;
		internal static int sceneIndex;
		internal static int pendingLoad = -1;
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static List<Action> later = new List<Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// Scene objects in creation order.
		public static List<GameObject> Objects { get { return objects; } }
		public static string SceneName { get { return scenes[sceneIndex].Key; } }

		public static string PrefsFile { set { PlayerPrefs.Open(value); } }

		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void LoadScene(string name) { Load(scenes.FindIndex(s => s.Key == name)); }
		internal static void RequestLoad(string name) { pendingLoad = scenes.FindIndex(s => s.Key == name); }

		static void Load(int index)
		{
			foreach (GameObject g in objects) g.destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			Physics.touching.Clear();
			sceneIndex = index;
			loading = true;
			try { scenes[index].Value(); }
			finally { loading = false; }
			foreach (Component c in components.ToArray())
				if (!c.destroyed && c.gameObject.activeInHierarchy) Activate(c);
		}

		// Keeps the object's tree out of the scene, as an asset that Instantiate copies into it.
		public static void Prefab(GameObject go)
		{
			foreach (GameObject g in go.AllObjects()) { g.asset = true; objects.Remove(g); }
			foreach (Component c in go.AllComponents()) components.Remove(c);
		}

		public static void PressKey(KeyCode key) { Input.pending.Add(key); }
		public static void Mouse(bool held, Vector3 position) { Input.nextHeld = held; Input.nextPosition = position; }
		internal static void Later(Action a) { later.Add(a); }

		public static void Reset()
		{
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			scenes.Clear();
			later.Clear();
			Physics.touching.Clear();
			pendingLoad = -1;
			sceneIndex = 0;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Open(null);
		}

		public static void Frame(float dt)
		{
			Time.Advance(dt);
			Input.Advance();
			Action[] now = later.ToArray();
			later.Clear();
			foreach (Action a in now) a();
			Physics.TriggerPass();
			foreach (Component c in components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || !Live(b)) continue;
				// Start is called by reflection and its return value is dropped, so an IEnumerator
				// Start never runs its body here, while Unity runs such a Start as a coroutine.
				if (!b.started) { b.started = true; Call(b, "Start"); }
				if (Live(b)) Call(b, "Update");
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.frame == Time.frameCount || (c.wake >= 0 && Time.time < c.wake)) continue;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (Component c in components.ToArray())
			{
				if (c is Animation) ((Animation)c).Tick(Time.deltaTime);
				else if (c is AudioSource) ((AudioSource)c).Tick(dt);
			}
			if (pendingLoad >= 0)
			{
				int i = pendingLoad;
				pendingLoad = -1;
				Load(i);
			}
		}

		static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy; }

		internal static void Unregister(Component c) { components.Remove(c); }

		internal static void Activate(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.gameObject.asset) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && !b.onEnabled && !b.destroyed && b.gameObject.activeInHierarchy) { b.onEnabled = true; Call(b, "OnEnable"); }
		}

		internal static void Deactivate(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null) return;
			if (b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
			if (!b.gameObject.activeInHierarchy || b.destroyed)
				foreach (Coroutine k in coroutines) if (k.owner == b) k.done = true;
		}

		internal static void Step(Coroutine c)
		{
			c.frame = Time.frameCount;
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) { c.done = true; Debug.LogException(e); return; }
			// Only WaitForSeconds delays a step; any other yielded value, including a nested
			// Coroutine or IEnumerator, resumes on the next frame, whereas Unity waits for a
			// yielded Coroutine or IEnumerator to finish first.
			WaitForSeconds w = c.routine.Current as WaitForSeconds;
			c.wake = w == null ? -1 : Time.time + w.seconds;
		}

		// A method of the class or its bases, public or not, that takes no argument or the one given.
		internal static MethodInfo FindMethod(Type type, string name, object value)
		{
			string key = type.FullName + ":" + name + ":" + (value == null ? "" : value.GetType().FullName);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				MethodInfo none = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 0) none = m;
					else if (p.Length == 1 && value != null && p[0].ParameterType.IsInstanceOfType(value)) found = m;
				}
				if (found == null) found = none;
			}
			methods[key] = found;
			return found;
		}

		static void Invoke(object target, MethodInfo m, object value)
		{
			try { m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { value } : null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static void Call(Behaviour b, string name)
		{
			if (!(b is MonoBehaviour)) return;
			MethodInfo m = FindMethod(b.GetType(), name, null);
			if (m != null) Invoke(b, m, null);
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				MethodInfo m = FindMethod(c.GetType(), name, value);
				if (m == null) continue;
				any = true;
				Invoke(c, m, value);
			}
			return any;
		}

		// What the engine's serializer gives a scene object's fields.
		internal static void SerializedDefaults(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					object v = f.GetValue(c);
					if (ft == typeof(string)) { if (v == null) f.SetValue(c, ""); }
					else if (ft.IsArray)
					{
						if (v == null) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
						else if (IsSerializable(ft.GetElementType()))
						{
							Array a = (Array)v;
							for (int i = 0; i < a.Length; i++) if (a.GetValue(i) == null) a.SetValue(Activator.CreateInstance(ft.GetElementType()), i);
						}
					}
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { if (v == null) f.SetValue(c, Activator.CreateInstance(ft)); }
					else if (v == null && IsSerializable(ft)) f.SetValue(c, Activator.CreateInstance(ft));
				}
		}

		static bool IsSerializable(Type t)
		{
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
				&& !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;
		}

		// After Instantiate: fields of a copied component that point inside the copied tree point at the copy.
		internal static void Remap(Object copy, Dictionary<Object, Object> map)
		{
			for (Type t = copy.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(copy);
					if (v is Delegate) f.SetValue(copy, null);
					else if (v is Object) f.SetValue(copy, Map((Object)v, map));
					else if (v is Array)
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++) if (a.GetValue(i) is Object) a.SetValue(Map((Object)a.GetValue(i), map), i);
						f.SetValue(copy, a);
					}
					else if (v is IList && v.GetType().IsGenericType)
					{
						IList l = (IList)Activator.CreateInstance(v.GetType());
						foreach (object o in (IList)v) l.Add(o is Object ? Map((Object)o, map) : o);
						f.SetValue(copy, l);
					}
				}
		}

		static Object Map(Object o, Dictionary<Object, Object> map)
		{
			Object n;
			return map.TryGetValue(o, out n) ? n : o;
		}
	}

	public static class Time
	{
		/// <summary>
		/// deltaTime is the frame's dt times timeScale with no upper bound, unlike Unity, which
		/// caps deltaTime at Time.maximumDeltaTime.
		/// </summary>
		public static float deltaTime { get; private set; }
		internal static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		/// <summary>
		/// This advances only by the dt passed to Engine.Frame, not by the wall clock as in Unity,
		/// so a countdown measured in it needs frames whose dt adds up to the wait even while
		/// timeScale is 0; Panel_Continue's 3 seconds is one such countdown.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale = 1;
		internal static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			realtimeSinceStartup += dt;
		}
		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0;
			timeScale = 1;
			frameCount = 0;
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Only A and F exist here; Unity's KeyCode has a value for every key and mouse or joystick
	/// button.
	/// </summary>
	public enum KeyCode { A, F }

	public static class Input
	{
		internal static HashSet<KeyCode> pending = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static bool nextHeld;
		internal static Vector3 nextPosition;
		static bool held, wasHeld;

		public static Vector3 mousePosition { get; private set; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// Only button 0 can read as held here; for buttons 1 and 2 these give false, where Unity
		/// reports them.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }

		internal static void Advance()
		{
			down = pending;
			pending = new HashSet<KeyCode>();
			wasHeld = held;
			held = nextHeld;
			mousePosition = nextPosition;
		}
		internal static void Reset()
		{
			pending.Clear();
			down.Clear();
			nextHeld = held = wasHeld = false;
		}
	}
}
