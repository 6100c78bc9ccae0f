// Stand-in for the Unity player loop: the host's part. It keeps the scene's objects, runs the messages
// (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate), Invoke and coroutines on scaled game time,
// ends a scene on LoadLevel, delivers collisions and triggers, and fills a scene object's unset fields
// with blank placeholders as the scene file would have done. The Player and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public double at; public float repeat; public Action action; }

		/// <summary>Length of a filled array and of a LoadAll sheet.</summary>
		public const int SheetSize = 128;
		/// <summary>Seconds of one frame.</summary>
		public const float FrameTime = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> doomed = new List<Object>();
		internal static string pendingScene;
		/// <summary>Every exception a script threw inside a message, as Unity would have logged it.</summary>
		public static readonly List<Exception> errors = new List<Exception>();
		/// <summary>Called with the name of each scene the game loads.</summary>
		public static Action<string> SceneLoaded;
		/// <summary>The scenes of the build, in build order (LoadLevel by index).</summary>
		public static readonly string[] BuildScenes = { "Splash", "AvatarScene", "Home", "Game", "Versus", "FirstTime", "Arcade", "Tournament", "Liga", "PreGame", "SelectPlayer", "TiendaBalones", "TiendaTachones", "TiendaUniformes", "PowerTienda", "Coleccionables" };
		/// <summary>The engine's assembly; the plugins' is named Plugins. Other types are the game's own.</summary>
		static readonly Assembly engine = typeof(Host).Assembly;

		/// <summary>Starts an empty world: no objects, time 0, PlayerPrefs from the given file (none: empty and kept in memory).</summary>
		public static void Reset(string prefsFile = null)
		{
			foreach (GameObject go in objects.ToArray()) go.destroyed = true;
			objects.Clear(); behaviours.Clear(); invokes.Clear(); coroutines.Clear(); doomed.Clear(); errors.Clear();
			pendingScene = null;
			Time.Reset();
			Input.Reset();
			Application.Reset();
			PlayerPrefs.Open(prefsFile);
			Resets?.Invoke();
		}
		/// <summary>Plugins register here what they keep between scenes, so that Reset clears it.</summary>
		public static event Action Resets;

		internal static bool IsGameType(Type t) { return t.Assembly != engine && t.Assembly.GetName().Name != "Plugins"; }

		internal static Type Concrete(Type t)
		{
			if (!t.IsAbstract) return t;
			if (t == typeof(Collider2D)) return typeof(BoxCollider2D);
			if (t == typeof(Collider)) return typeof(BoxCollider);
			if (t == typeof(Renderer)) return typeof(SpriteRenderer);
			return t;
		}

		/// <summary>Builds what a scene holds for a script: its own GameObject (with the tag callers find it by), the script on it, its unset fields filled.</summary>
		public static T Spawn<T>(string tag = null, string name = null) where T : Component { return (T)Spawn(typeof(T), tag, name); }
		public static Component Spawn(Type type, string tag = null, string name = null)
		{
			GameObject go = new GameObject(name ?? type.Name);
			go.blank = 1;
			if (tag != null) go.tag = tag;
			return go.AddComponent(type);
		}

		/// <summary>Fills the unset public and [SerializeField] fields of engine or plugin types, GameObject, and arrays of them, with blank placeholders.</summary>
		public static void Fill(Component c)
		{
			bool asset = c.transform.root.gameObject.asset;
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null) continue;
					object value = f.GetValue(c);
					if (f.FieldType == typeof(string)) { if (value == null) f.SetValue(c, ""); continue; }
					if (value != null && !(value is Object && !(Object)value)) continue;
					if (f.FieldType.IsArray)
					{
						Type e = f.FieldType.GetElementType();
						if (!Fillable(e)) continue;
						Array a = Array.CreateInstance(e, SheetSize);
						for (int i = 0; i < SheetSize; i++) a.SetValue(Placeholder(e, f.Name + i, asset), i);
						f.SetValue(c, a);
					}
					else if (Fillable(f.FieldType)) f.SetValue(c, Placeholder(f.FieldType, f.Name, asset));
				}
		}
		static bool Fillable(Type t) { return typeof(Object).IsAssignableFrom(t) && !IsGameType(t) && t != typeof(Object); }

		/// <summary>A blank placeholder of an engine or plugin type: an asset named after its path, or a component on a blank object
		/// (an asset's own when filled into an asset: it stays with the asset, out of the scene).</summary>
		public static object Placeholder(Type t, string name, bool asset = false)
		{
			if (t == typeof(GameObject)) return Blank(name, asset);
			if (typeof(Component).IsAssignableFrom(t)) return Blank(name, asset).GetComponent(t);
			Object o = (Object)Activator.CreateInstance(t, true);
			o.name = name;
			return o;
		}
		static GameObject Blank(string name, bool asset)
		{
			GameObject go = new GameObject(name) { blank = 2, asset = asset };
			if (asset) objects.Remove(go);
			return go;
		}

		// ---- messages ----
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static MethodInfo Method(Type type, string name, object arg)
		{
			int args = arg == null ? 0 : 1;
			var key = (type, name, args);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				var found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == name).ToList();
				m = found.FirstOrDefault(x => x.GetParameters().Length == args && (args == 0 || x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
					?? found.FirstOrDefault(x => x.GetParameters().Length <= 1 && (x.GetParameters().Length == 0 || arg == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)));
			}
			methods[key] = m;
			return m;
		}

		/// <summary>Calls a message on a component if it has it; an exception is logged as Unity would.</summary>
		public static bool Call(Component target, string name, object arg)
		{
			MethodInfo m = Method(target.GetType(), name, arg);
			if (m == null) return false;
			try
			{
				object[] args = m.GetParameters().Length == 0 ? null : new[] { arg ?? Default(m.GetParameters()[0].ParameterType) };
				object r = m.Invoke(target, args);
				if (r is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)r, name);
			}
			catch (TargetInvocationException e) { Fail(e.InnerException); }
			return true;
		}
		static object Default(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

		internal static void Fail(Exception e)
		{
			errors.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// ---- invoke, coroutines, timers ----
		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.timeValue + time, repeat = repeat });
		}
		internal static void Later(float seconds, Action action)
		{
			invokes.Add(new Invocation { action = action, at = Time.timeValue + seconds, repeat = -1 });
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static bool Ready(Coroutine c)
		{
			object w = c.waiting;
			if (w == null) return true;
			if (w is WaitForSeconds) return Time.timeValue >= c.resumeAt - 1e-6;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).done;
			return true;
		}

		static void Advance(Coroutine c)
		{
			while (!c.done && c.stack.Count > 0)
			{
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; break; }
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Fail(e); c.done = true; break; }
				if (!more) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				c.waiting = y;
				if (y is WaitForSeconds) c.resumeAt = Time.timeValue + ((WaitForSeconds)y).seconds;
				return;
			}
			c.done = true;
		}

		// ---- the frame ----
		/// <summary>Plays frames of game time for the given seconds of real time.</summary>
		public static void Step(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames; i++) Frame();
		}

		/// <summary>Plays one frame.</summary>
		public static void Frame()
		{
			Time.Advance(FrameTime);
			Input.BeginFrame();
			var live = behaviours.Where(b => !b.destroyed).ToArray();
			foreach (MonoBehaviour b in live)
				if (!b.started && b.isActiveAndEnabled && !b.destroyed) { b.started = true; Call(b, "Start", null); }
			foreach (MonoBehaviour b in live) if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "FixedUpdate", null);
			foreach (MonoBehaviour b in live) if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "Update", null);
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || !Ready(c)) continue;
				c.waiting = null;
				Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
			RunInvokes();
			foreach (MonoBehaviour b in live) if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "LateUpdate", null);
			EndFrame();
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.OrderBy(i => i.at).ToArray())
			{
				if (i.at > Time.timeValue + 1e-6 || !invokes.Contains(i)) continue;
				if (i.action != null) { invokes.Remove(i); i.action(); continue; }
				if (!i.owner) { invokes.Remove(i); continue; }
				if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
				if (!i.owner.gameObject.activeInHierarchy && i.repeat <= 0) continue;
				if (!Call(i.owner, i.method, null)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}

		/// <summary>Ends the frame: destroys what was destroyed, then loads a requested scene.</summary>
		public static void EndFrame()
		{
			foreach (Object o in doomed.ToArray()) DestroyNow(o);
			doomed.Clear();
			behaviours.RemoveAll(b => b.destroyed);
			PlayerPrefs.Flush();
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parent == null && !go.kept && !go.destroyed && !go.asset) DestroyNow(go);
				Application.loadedLevelNameValue = scene;
				Time.levelLoadTime = Time.timeValue;
				if (SceneLoaded != null) SceneLoaded(scene);
			}
		}

		internal static void Destroy(Object o) { if (!doomed.Contains(o)) doomed.Add(o); }
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) { ((MonoBehaviour)c).Deactivate(); Call(c, "OnDestroy", null); }
				foreach (Component c in go.components) c.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
				return;
			}
			Component comp = o as Component;
			if (comp != null)
			{
				if (comp is Transform) { DestroyNow(comp.gameObject); return; }
				if (comp is MonoBehaviour) { ((MonoBehaviour)comp).Deactivate(); Call(comp, "OnDestroy", null); }
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
				return;
			}
			o.destroyed = true;
		}

		// ---- physics events, delivered as the physics engine would ----
		/// <summary>Delivers a collision message (OnCollisionEnter2D, ...Stay2D, ...Exit2D) to every component of both objects.</summary>
		public static void Collide(GameObject a, GameObject b, string message = "OnCollisionEnter2D")
		{
			Collision2D toA = new Collision2D(b, a), toB = new Collision2D(a, b);
			Deliver(a, message, toA);
			Deliver(b, message, toB);
		}
		/// <summary>Delivers a trigger message (OnTriggerEnter2D, ...Stay2D, ...Exit2D, OnTriggerEnter) to both objects.</summary>
		public static void Trigger(GameObject a, GameObject b, string message = "OnTriggerEnter2D")
		{
			if (message == "OnTriggerEnter") { Deliver(a, message, Collider3(b)); Deliver(b, message, Collider3(a)); return; }
			Deliver(a, message, Collider2(b));
			Deliver(b, message, Collider2(a));
		}

		internal static Collider2D Collider2(GameObject g) { return g.GetComponent<Collider2D>() ?? g.AddComponent<BoxCollider2D>(); }
		static Collider Collider3(GameObject g) { return g.GetComponent<Collider>() ?? g.AddComponent<BoxCollider>(); }
		static void Deliver(GameObject g, string message, object arg)
		{
			if (!g || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour && !c.destroyed) Call(c, message, arg);
		}

		/// <summary>Every live object of the scene, for the host to look at.</summary>
		public static GameObject[] Objects() { return objects.Where(g => !g.destroyed && !g.asset).ToArray(); }
	}
}
