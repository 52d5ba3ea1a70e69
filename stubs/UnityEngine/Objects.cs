// Stand-in for the engine's object model (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour with coroutines and messages, and Transform. The frame loop that drives them is Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int id = ++nextId;
		internal bool destroyed;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return id; }

		internal Object CloneRaw()
		{
			// MemberwiseClone copies every field, private and non-serialized ones included,
			// whereas Unity's Instantiate copies only serialized fields and leaves the others at
			// their initial values.
			Object o = (Object)MemberwiseClone();
			o.id = ++nextId;
			return o;
		}

		// Copies the whole tree of the original; fields that point inside the tree point at the copy.
		public static Object Instantiate(Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			// The root copy keeps the original's name, where Unity names it with "(Clone)"
			// appended, so a GameObject.Find by the original name can return a copy here.
			GameObject copy = GameObject.CopyTree(src, null, map);
			copy.transform.localPosition = src.transform.position;
			copy.transform.localRotation = src.transform.rotation;
			foreach (Object o in map.Values)
				if (o is Component) Engine.Remap(o, map);
			if (!Engine.loading)
				foreach (Component c in copy.AllComponents())
					if (c.gameObject.activeInHierarchy) Engine.Activate(c);
			return map[original];
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!obj) return;
			// A Component argument throws InvalidCastException here, where Unity destroys just
			// that component; the components get OnDisable but never OnDestroy, which Unity calls.
			GameObject go = (GameObject)obj;
			foreach (Component c in go.AllComponents()) { Engine.Deactivate(c); c.destroyed = true; Engine.Unregister(c); }
			foreach (GameObject g in go.AllObjects()) { g.destroyed = true; Engine.objects.Remove(g); }
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Component c in Engine.components)
				if (type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool asset;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = new Transform();
			transform.Attach(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			List<Component> all = AllComponents();
			bool[] was = new bool[all.Count];
			for (int i = 0; i < all.Count; i++) was[i] = all[i].gameObject.activeInHierarchy;
			active = value;
			if (asset) return;
			for (int i = 0; i < all.Count; i++)
			{
				bool now = all[i].gameObject.activeInHierarchy;
				if (now && !was[i] && !Engine.loading) Engine.Activate(all[i]);
				else if (!now && was[i]) Engine.Deactivate(all[i]);
			}
		}

		internal List<GameObject> AllObjects()
		{
			List<GameObject> list = new List<GameObject> { this };
			foreach (Transform t in transform.children) list.AddRange(t.gameObject.AllObjects());
			return list;
		}
		internal List<Component> AllComponents()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject g in AllObjects()) list.AddRange(g.components);
			return list;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		internal Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponentInChildren<T>()
		{
			foreach (GameObject g in AllObjects())
			{
				if (g != this && !g.activeInHierarchy) continue;
				Component c = g.GetComponent(typeof(T));
				if (c != null) return (T)(object)c;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.Attach(this);
			Engine.SerializedDefaults(c);
			if (!Engine.loading && !asset && activeInHierarchy) Engine.Activate(c);
			return c;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		/// <summary>
		/// Every MonoBehaviour on the object receives the message even when the object is inactive,
		/// whereas Unity sends no messages to inactive objects.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			if (!Engine.Send(this, methodName, value))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.objects) if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		internal static GameObject CopyTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject c = new GameObject(g.name);
			c.tag = g.tag;
			c.active = g.active;
			map[g] = c;
			map[g.transform] = c.transform;
			if (parent != null) c.transform.SetParent(parent, false);
			c.transform.localPosition = g.transform.localPosition;
			c.transform.localRotation = g.transform.localRotation;
			c.transform.localScale = g.transform.localScale;
			foreach (Component k in g.components)
			{
				if (k is Transform) continue;
				Component n = k.Copy();
				n.Attach(c);
				map[k] = n;
			}
			foreach (Transform t in g.transform.children.ToArray()) CopyTree(t.gameObject, c.transform, map);
			return c;
		}
	}

	public class Component : Object
	{
		GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		internal void Attach(GameObject g)
		{
			go = g;
			g.components.Add(this);
			if (!g.asset) Engine.components.Add(this);
		}
		internal virtual Component Copy() { return (Component)CloneRaw(); }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, onEnabled;
		internal bool started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (!awoken || Engine.loading || !gameObject.activeInHierarchy) return;
				if (value) Engine.Activate(this); else Engine.Deactivate(this);
			}
		}

		internal override Component Copy()
		{
			Behaviour b = (Behaviour)base.Copy();
			b.awoken = b.onEnabled = b.started = false;
			return b;
		}
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal float wake;
		internal int frame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { routine = routine, owner = this };
			Engine.Step(c);
			if (!c.done) Engine.coroutines.Add(c);
			return c;
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, value);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new object[] { value } : null));
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines) if (c.owner == this) c.done = true;
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Transform : Component
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;
		Transform par;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public Transform parent { get { return par; } set { SetParent(value, true); } }
		/// <summary>
		/// Moving an object under an inactive parent, or out from under one, calls no OnDisable or
		/// OnEnable here and does not stop its coroutines, while Unity does both.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (par != null) par.children.Remove(this);
			par = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; }
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }

		internal Vector3 lossyScale { get { return par == null ? localScl : Vector3.Scale(par.lossyScale, localScl); } }
		public Vector3 position
		{
			get { return par == null ? localPos : par.TransformPoint(localPos); }
			set { localPos = par == null ? value : par.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return par == null ? localRot : par.rotation * localRot; }
			set { localRot = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
		}

		public void Rotate(Vector3 axis, float angle) { Turn(Quaternion.AngleAxis(angle, axis), Space.Self); }
		public void Rotate(float x, float y, float z, Space relativeTo) { Turn(Quaternion.Euler(x, y, z), relativeTo); }
		void Turn(Quaternion q, Space relativeTo)
		{
			if (relativeTo == Space.Self) localRot = localRot * q;
			else rotation = q * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public Type type; public RequireComponent(Type type) { this.type = type; } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
