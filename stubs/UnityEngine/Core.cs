// Stand-in for Unity's object model: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour.
// Scenes are built by the host (see Host.cs); this file keeps the objects and their hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Every GameObject registers itself in Host.objects when built, and Transform keeps the
	/// hierarchy in parent and child lists. SetActive, SetParent, enabling and AddComponent run
	/// Awake, OnEnable and OnDisable through Host.Call. Instantiate copies the hierarchy, points
	/// the copied scripts' references at the copies, and then wakes the copy. A destroyed Object
	/// compares equal to null.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		string objectName;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { bool da = Dead(a), db = Dead(b); return da || db ? da && db : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null); }
		public static Object Instantiate(Object original) { return Clone(original, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Place(Clone(original, null), position, rotation); }

		static Object Place(Object o, Vector3 position, Quaternion rotation)
		{
			Transform t = o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}

		static Object Clone(Object original, Transform parent)
		{
			if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject)
			{
				GameObject copy = ((GameObject)original).Copy(parent);
				GameObject.Remap((GameObject)original, copy);
				copy.Wake();
				return copy;
			}
			if (original is Component)
			{
				Component c = (Component)original;
				GameObject copy = c.gameObject.Copy(parent);
				GameObject.Remap(c.gameObject, copy);
				copy.Wake();
				return copy.components[c.gameObject.components.IndexOf(c)];
			}
			Object o = (Object)original.MemberwiseClone();
			o.name = original.name + "(Clone)";
			return o;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t)
		{
			if (Dead(obj)) return;
			if (t > 0) Host.Later(t, () => Destroy(obj, 0));
			else Host.Destroy(obj);
		}
		public static void DestroyObject(Object obj) { Destroy(obj, 0); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			// Unity ignores a non-root object here and logs a warning; this stub marks the root of
			// whatever object it is given as kept.
			if (go != null) go.transform.root.gameObject.kept = true;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Host.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool kept;
		internal bool asset;
		/// <summary>Host: 0 a plain object; 1 a scene object the host built (missing engine and plugin components
		/// and children answer as blank ones); 2 a prefab placeholder (any missing component answers new).</summary>
		public int blank;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObjectValue = this;
			components.Add(transform);
			Host.objects.Add(this);
			foreach (Type t in types) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy { get { return !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (activeSelfValue == value || destroyed) return;
			bool before = activeInHierarchy;
			activeSelfValue = value;
			if (before != activeInHierarchy) ActiveChanged(value);
		}

		internal void ActiveChanged(bool nowActive)
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				if (nowActive) mb.Activate();
				else mb.Deactivate();
			}
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.activeSelfValue) child.gameObject.ActiveChanged(nowActive);
		}

		internal void Wake()
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray()) if (c is MonoBehaviour) ((MonoBehaviour)c).Activate();
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Wake();
		}

		internal GameObject Copy(Transform parent)
		{
			// Unity adds "(Clone)" to every top-level copy, so cloning a clone doubles the suffix;
			// this stub leaves a name that already ends with it unchanged.
			GameObject copy = new GameObject(parent == null && transform.parent == null && !name.EndsWith("(Clone)") ? name + "(Clone)" : name);
			copy.tag = tag; copy.layer = layer; copy.blank = blank; copy.activeSelfValue = activeSelfValue;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components)
			{
				if (c == transform) continue;
				Component cc = c.CloneFor(copy);
				copy.components.Add(cc);
			}
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Copy(copy.transform);
			return copy;
		}

		/// <summary>As Unity's Instantiate: references of the copied scripts to objects inside the copied hierarchy point to their copies.</summary>
		internal static void Remap(GameObject original, GameObject copy)
		{
			var map = new Dictionary<Object, Object>();
			Pair(original, copy, map);
			foreach (Object o in map.Values.ToArray())
			{
				if (!(o is MonoBehaviour)) continue;
				for (Type t = o.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object v = f.GetValue(o) as Object;
						Object to;
						if (!ReferenceEquals(v, null) && map.TryGetValue(v, out to)) f.SetValue(o, to);
					}
			}
		}
		static void Pair(GameObject o, GameObject c, Dictionary<Object, Object> map)
		{
			map[o] = c;
			for (int i = 0; i < o.components.Count && i < c.components.Count; i++) map[o.components[i]] = c.components[i];
			for (int i = 0; i < o.transform.children.Count && i < c.transform.children.Count; i++) Pair(o.transform.children[i].gameObject, c.transform.children[i].gameObject, map);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return transform;
			Component c = (Component)Activator.CreateInstance(Host.Concrete(type), true);
			c.gameObjectValue = this;
			components.Add(c);
			if (blank > 0) Host.Fill(c);
			if (c is MonoBehaviour && activeInHierarchy) ((MonoBehaviour)c).Activate();
			return c;
		}

		internal bool Answers(Type type) { return blank == 2 || (blank == 1 && !Host.IsGameType(type)); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			// Unity gives null for a missing component; here an object whose blank field allows it
			// gets a new component added and returned.
			if (Answers(type) && typeof(Component).IsAssignableFrom(type)) return AddComponent(type);
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}
		void Collect<T>(List<T> list, bool includeInactive)
		{
			list.AddRange(GetComponents<T>());
			foreach (Transform child in transform.children)
				if (includeInactive || child.gameObject.activeInHierarchy) child.gameObject.Collect(list, includeInactive);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && Host.Call(c, methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		static IEnumerable<GameObject> Live() { return Host.objects.ToArray().Where(g => !g.destroyed && g.activeInHierarchy && !g.transform.root.gameObject.asset); }
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split('/');
				foreach (GameObject root in Live().Where(g => g.transform.parent == null && g.name == parts[0]))
				{
					Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Live().FirstOrDefault(g => g.name == name);
		}
		public static GameObject FindGameObjectWithTag(string tag) { return Live().FirstOrDefault(g => g.tag == tag); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
	}

	public class Component : Object
	{
		internal GameObject gameObjectValue;
		public GameObject gameObject { get { return gameObjectValue; } }
		public Transform transform { get { return gameObjectValue.transform; } }
		public override string name { get { return gameObjectValue.name; } set { gameObjectValue.name = value; } }
		public string tag { get { return gameObjectValue.tag; } set { gameObjectValue.tag = value; } }

		internal virtual Component CloneFor(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObjectValue = owner;
			return c;
		}

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Vector3 localEuler;
		Vector3 localScaleValue = Vector3.one;

		internal override Component CloneFor(GameObject owner) { throw new InvalidOperationException(); }

		public Transform parent { get { return parentValue; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.parentValue != null) t = t.parentValue; return t; } }
		public int childCount { get { return children.Count; } }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position; Vector3 scale = lossyScale; float rot = eulerAngles.z;
			bool wasActive = gameObject.activeInHierarchy;
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScaleValue = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				// With worldPositionStays only the world z angle is kept, unlike Unity, which
				// keeps the full world rotation.
				localEuler.z = rot - (p == null ? 0 : p.eulerAngles.z);
			}
			if (wasActive != gameObject.activeInHierarchy && gameObject.activeSelfValue) gameObject.ActiveChanged(!wasActive);
		}
		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 position
		{
			get { return parentValue == null ? localPos : parentValue.TransformPoint(localPos); }
			set { localPos = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}
		public Vector3 localScale { get { return localScaleValue; } set { localScaleValue = value; } }
		public Vector3 lossyScale { get { return parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); } }
		public Vector3 localEulerAngles { get { return localEuler; } set { localEuler = new Vector3(Mathf.Repeat(value.x, 360), Mathf.Repeat(value.y, 360), Mathf.Repeat(value.z, 360)); } }
		public Vector3 eulerAngles
		{
			// Parent and local angles are summed axis by axis, unlike Unity, which composes
			// rotations as quaternions.
			get { Vector3 e = parentValue == null ? localEuler : parentValue.eulerAngles + localEuler; return new Vector3(Mathf.Repeat(e.x, 360), Mathf.Repeat(e.y, 360), Mathf.Repeat(e.z, 360)); }
			set { localEulerAngles = parentValue == null ? value : value - parentValue.eulerAngles; }
		}
		public Quaternion localRotation { get { return Quaternion.Euler(localEuler); } set { localEulerAngles = value.eulerAngles; } }
		public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }

		/// <summary>
		/// Only the z angle rotates the point, unlike Unity, which applies the full rotation.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 s = Vector3.Scale(lossyScale, p);
			float a = eulerAngles.z * Mathf.Deg2Rad;
			return position + new Vector3(s.x * Mathf.Cos(a) - s.y * Mathf.Sin(a), s.x * Mathf.Sin(a) + s.y * Mathf.Cos(a), s.z);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 d = p - position;
			float a = -eulerAngles.z * Mathf.Deg2Rad;
			Vector3 r = new Vector3(d.x * Mathf.Cos(a) - d.y * Mathf.Sin(a), d.x * Mathf.Sin(a) + d.y * Mathf.Cos(a), d.z);
			Vector3 s = lossyScale;
			return new Vector3(Div(r.x, s.x), Div(r.y, s.y), Div(r.z, s.z));
		}

		/// <summary>
		/// Unity's one-argument Translate moves along the object's own axes; this stub moves in
		/// world space.
		/// </summary>
		public void Translate(Vector3 v) { position += v; }
		/// <summary>
		/// The relativeTo argument is ignored, where Unity moves along that transform's axes.
		/// </summary>
		public void Translate(Vector3 v, Transform relativeTo) { position += v; }

		public Transform GetChild(int index)
		{
			// Unity throws for an index past the child count; here a blank object makes numbered
			// blank children up to that index, and other objects fail with the list's out-of-range
			// exception.
			if (index >= children.Count && gameObject.blank > 0 && !destroyed)
				while (children.Count <= index) Blank("Child" + children.Count);
			return children[index];
		}
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
				// Unity returns null for a missing child; a blank object makes a blank child with
				// that name instead.
				if (next == null && t.gameObject.blank > 0) next = t.Blank(part);
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
		Transform Blank(string childName)
		{
			GameObject child = new GameObject(childName);
			child.blank = gameObject.blank;
			child.transform.SetParent(this, false);
			return child.transform;
		}
		public int GetSiblingIndex() { return parentValue == null ? 0 : parentValue.children.IndexOf(this); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;
		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && gameObject.activeInHierarchy) { if (value) mb.Activate(); else mb.Disabled(); }
			}
		}
		public bool isActiveAndEnabled { get { return enabledValue && gameObject.activeInHierarchy; } }
	}

	public class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal object waiting;
		internal double resumeAt;
		internal bool done;
		internal IEnumerator routine;
		internal string methodName;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabled;

		internal override Component CloneFor(GameObject owner)
		{
			MonoBehaviour c = (MonoBehaviour)base.CloneFor(owner);
			c.awoken = c.started = c.onEnabled = false;
			return c;
		}

		internal void Activate()
		{
			if (gameObject.transform.root.gameObject.asset) return; // a prefab asset's scripts do not run
			if (!awoken) { awoken = true; Host.Call(this, "Awake", null); Host.behaviours.Add(this); }
			if (enabledValue && !onEnabled && gameObject.activeInHierarchy && !destroyed) { onEnabled = true; Host.Call(this, "OnEnable", null); }
		}
		internal void Deactivate()
		{
			if (onEnabled) { onEnabled = false; Host.Call(this, "OnDisable", null); }
			StopAllCoroutines();
		}
		internal void Disabled() { if (onEnabled) { onEnabled = false; Host.Call(this, "OnDisable", null); } }

		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Host.Method(GetType(), methodName, value);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			IEnumerator e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return Host.StartCoroutine(this, e, methodName);
		}
		public void StopCoroutine(string methodName) { foreach (Coroutine c in Host.coroutines.Where(c => c.owner == this && c.methodName == methodName)) c.done = true; }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in Host.coroutines.Where(c => c.owner == this && c.routine == routine)) c.done = true; }
		public void StopAllCoroutines() { foreach (Coroutine c in Host.coroutines.Where(c => c.owner == this)) c.done = true; }

		public static void print(object message) { Debug.Log(message); }
	}
}
