// Stand-in for the Unity player itself: it keeps the scene's objects, sends Unity's messages in Unity's order,
// runs coroutines, Invoke and 2D trigger overlaps, loads scenes through builders the start registers and fills
// the scene placeholders. This is the small public entry for the start and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Unity seeds Random differently at each launch; here Reset starts it from this seed
		/// unless another is given.
		/// </summary>
		public const int DefaultSeed = 12345;
		/// <summary>
		/// Every frame advances time by this fixed step, while Unity's frame time follows the real
		/// frame rate.
		/// </summary>
		public const float FrameTime = 1f / 30f;

		public static TextWriter Out = Console.Out;
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static string DataPath = "save";
		public static string SceneName { get; private set; } = "";
		public static bool QuitRequested;
		public static float Axis;
		public static SystemLanguage Language = SystemLanguage.English;

		static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> s_Starting = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<Invocation> s_Invokes = new List<Invocation>();
		static readonly List<Object> s_ToDestroy = new List<Object>();
		static readonly List<Action> s_Later = new List<Action>();
		static readonly HashSet<(BoxCollider2D, BoxCollider2D)> s_Touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
		static List<Component> s_Building;
		static string s_PendingScene;
		static float s_FixedTime;
		internal static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_KeysQueued = new HashSet<KeyCode>();

		sealed class Invocation { public MonoBehaviour target; public string method; public float time; }

		public static void Print(string line) { Out.WriteLine(line); }

		// Everything back to a fresh player: no objects, time 0, the given seed and data folder.
		public static void Reset(string dataPath = "save", int seed = DefaultSeed)
		{
			foreach (GameObject go in s_Objects.ToArray()) { go.m_Destroyed = true; foreach (Component c in go.m_Components) c.m_Destroyed = true; }
			s_Objects.Clear(); s_Behaviours.Clear(); s_Starting.Clear(); s_Coroutines.Clear(); s_Invokes.Clear();
			s_ToDestroy.Clear(); s_Later.Clear(); s_Touching.Clear(); Exceptions.Clear(); KeysDown.Clear(); s_KeysQueued.Clear();
			s_Building = null; s_PendingScene = null; SceneName = ""; QuitRequested = false; Axis = 0; s_FixedTime = 0;
			DataPath = dataPath;
			Directory.CreateDirectory(dataPath);
			Random.InitState(seed);
			Time.Reset();
		}

		// Runs an answer in the next frame, as an outside service answers after the call that asked returns.
		public static void Later(Action answer) { s_Later.Add(answer); }

		public static void RegisterScene(string name, Action builder) { s_Builders[name] = builder; }

		// Loads a scene now: destroys what is not kept, then builds the scene with its registered builder.
		public static void LoadScene(string name)
		{
			s_PendingScene = null;
			foreach (GameObject go in s_Objects.ToArray())
				if (go.transform.parent == null && !go.m_Kept) Destroy(go, true);
			SceneName = name;
			Print("[scene] " + name);
			Action builder;
			if (!s_Builders.TryGetValue(name, out builder)) { Print("[scene] no builder for " + name); return; }
			Build(builder);
		}

		// Runs code that places a scene's objects: their Awake/OnEnable wait until all is placed and the
		// placeholders are filled, as the fields of a scene are set before its scripts wake.
		public static void Build(Action builder)
		{
			List<Component> outer = s_Building;
			List<Component> placed = new List<Component>();
			s_Building = placed;
			try
			{
				builder();
				foreach (Component c in placed.ToArray()) Placeholders.Fill(c);
			}
			finally { s_Building = outer; }
			foreach (Component c in placed)
				if (c is MonoBehaviour mb && !c.m_Destroyed && !c.gameObject.m_Asset && c.gameObject.activeInHierarchy) Wake(mb);
		}

		// A blank object of the scene, as a placeholder is: asked for a component, it has it.
		public static GameObject Blank(string name, Transform parent)
		{
			GameObject go = new GameObject(name) { m_Placeholder = true };
			go.transform.SetParent(parent);
			return go;
		}

		// An object kept as a prefab is: out of the scene (no messages, not found), only copied by Instantiate.
		public static T Prefab<T>(T obj) where T : Object
		{
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			foreach (GameObject g in Hierarchy(go).ToArray())
			{
				g.m_Asset = true;
				s_Objects.Remove(g);
				foreach (MonoBehaviour mb in g.m_Components.OfType<MonoBehaviour>()) { s_Behaviours.Remove(mb); s_Starting.Remove(mb); }
			}
			return obj;
		}

		internal static void RequestScene(string name) { s_PendingScene = name; }

		public static void Frames(int n) { for (int i = 0; i < n && !QuitRequested; i++) Frame(); }

		public static void Frame()
		{
			Time.Advance(FrameTime);
			KeysDown.Clear(); KeysDown.UnionWith(s_KeysQueued); s_KeysQueued.Clear();
			foreach (MonoBehaviour mb in s_Starting.ToArray()) RunStart(mb);
			s_FixedTime += Time.deltaTime;
			while (s_FixedTime >= Time.fixedDeltaTime)
			{
				s_FixedTime -= Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
			}
			Triggers();
			Broadcast("Update");
			RunInvokes();
			foreach (Action a in s_Later.ToArray()) { s_Later.Remove(a); try { a(); } catch (Exception e) { Fail(e); } }
			RunCoroutines(false);
			Broadcast("LateUpdate");
			RunCoroutines(true);
			foreach (Object o in s_ToDestroy.ToArray()) Destroy(o, true);
			s_ToDestroy.Clear();
			s_Objects.RemoveAll(g => g.m_Destroyed);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
			if (s_PendingScene != null) LoadScene(s_PendingScene);
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Destroyed || !mb.enabled || !mb.m_Awoken || !mb.gameObject.activeInHierarchy) continue;
				if (!mb.m_Started) RunStart(mb);
				Call(mb, message, null);
			}
		}

		static void RunStart(MonoBehaviour mb)
		{
			if (mb.m_Started || mb.m_Destroyed || !mb.enabled || !mb.gameObject.activeInHierarchy) return;
			mb.m_Started = true;
			s_Starting.Remove(mb);
			Call(mb, "Start", null);
		}

		// --- messages -------------------------------------------------------------------------------------
		// Unity's way: the most derived class that declares the method, at any visibility, answers it.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo m;
			if (s_Methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				if (m != null) break;
			}
			s_Methods[(type, name)] = m;
			return m;
		}

		// Calls a message or handler; what it throws is printed and kept, as Unity logs it and goes on.
		public static object Call(MonoBehaviour target, string name, object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return null;
			int n = m.GetParameters().Length;
			object[] a = n == 0 ? null : Enumerable.Range(0, n).Select(i => args != null && i < args.Length ? args[i] : null).ToArray();
			try { return m.Invoke(target, a); }
			catch (TargetInvocationException e) { Fail(e.InnerException); }
			catch (ArgumentException e) { Fail(e); }
			return null;
		}

		internal static void Fail(Exception e)
		{
			Exceptions.Add(e);
			Print("[exception] " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// --- object life ----------------------------------------------------------------------------------
		internal static void Register(GameObject go) { s_Objects.Add(go); }
		internal static IEnumerable<GameObject> AllObjects() { return s_Objects.Where(g => !g.m_Destroyed).ToArray(); }

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
			if (s_Building != null) { s_Building.Add(c); return; }
			if (c is MonoBehaviour b && c.gameObject.activeInHierarchy) Wake(b);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Call(mb, "Awake", null);
			}
			if (mb.enabled && !mb.m_OnEnabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.m_OnEnabled = true;
				Call(mb, "OnEnable", null);
			}
			if (!mb.m_Started && !s_Starting.Contains(mb)) s_Starting.Add(mb);
		}

		static void Sleep(MonoBehaviour mb)
		{
			if (!mb.m_OnEnabled) return;
			mb.m_OnEnabled = false;
			Call(mb, "OnDisable", null);
		}

		internal static void EnabledChanged(MonoBehaviour mb, bool on)
		{
			if (s_Building != null || !mb.gameObject.activeInHierarchy) return;
			if (on) Wake(mb); else Sleep(mb);
		}

		internal static void ActiveChanged(GameObject go, bool on)
		{
			if (s_Building != null && s_Building.Any(c => c.gameObject == go)) return;
			foreach (MonoBehaviour mb in Hierarchy(go).SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToArray())
			{
				if (mb.m_Destroyed) continue;
				if (on && mb.gameObject.activeInHierarchy) Wake(mb);
				else if (!on) Sleep(mb);
			}
			if (!on) s_Coroutines.RemoveAll(c => !c.m_Owner.gameObject.activeInHierarchy);
		}

		static IEnumerable<GameObject> Hierarchy(GameObject go)
		{
			yield return go;
			foreach (Transform t in go.transform.m_Children.ToArray())
				foreach (GameObject g in Hierarchy(t.gameObject)) yield return g;
		}

		internal static void Destroy(Object obj, bool now)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
			if (!now) { if (!s_ToDestroy.Contains(obj)) s_ToDestroy.Add(obj); return; }
			if (obj is GameObject go)
			{
				foreach (GameObject g in Hierarchy(go).Reverse().ToArray())
				{
					foreach (Component c in g.m_Components.ToArray()) Kill(c);
					g.m_Destroyed = true;
				}
				go.transform.m_Parent?.m_Children.Remove(go.transform);
			}
			else if (obj is Component c && !(c is Transform)) { Kill(c); c.gameObject.m_Components.Remove(c); }
			else obj.m_Destroyed = true;
		}

		static void Kill(Component c)
		{
			if (c.m_Destroyed) return;
			if (c is MonoBehaviour mb)
			{
				Sleep(mb);
				if (mb.m_Awoken) Call(mb, "OnDestroy", null);
				s_Coroutines.RemoveAll(x => x.m_Owner == mb);
				s_Invokes.RemoveAll(x => x.target == mb);
				s_Starting.Remove(mb);
			}
			c.m_Destroyed = true;
		}

		// --- Instantiate ----------------------------------------------------------------------------------
		internal static Object Clone(Object original)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			// Any other Object comes back as the same instance, where Unity's Instantiate returns
			// a new copy of it.
			if (src == null) return original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> building = s_Building;
			s_Building = new List<Component>();
			GameObject copy;
			try { copy = CopyTree(src, null, map); }
			finally { s_Building = building; }
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			foreach (Component c in map.Values.OfType<Component>())
			{
				if (building != null) building.Add(c);
				else if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb);
			}
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src == null ? "" : src.name + (parent == null ? "(Clone)" : ""));
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.m_Placeholder = src.m_Placeholder;
			go.m_PlaceholderDepth = src.m_PlaceholderDepth;
			go.layer = src.layer;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localEulerAngles = src.transform.localEulerAngles;
			if (parent != null) go.transform.SetParent(parent);
			foreach (Component c in src.m_Components.Skip(1))
			{
				Component n = go.AddComponentInternal(c.GetType());
				if (n is MonoBehaviour mb) s_Behaviours.Add(mb);
				map[c] = n;
			}
			foreach (Transform child in src.transform.m_Children.ToArray()) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		// Unity copies what it serialises: public fields (and [SerializeField] ones), references into the
		// copied tree pointing at the copy.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Non-public fields of classes in the stub's own assembly are copied as well,
					// and class values other than arrays and List<T> stay shared between original
					// and copy; Unity copies only serialized fields and gives each serializable
					// class value its own copy.
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null && !t.Assembly.Equals(typeof(Engine).Assembly)) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) { Object n; return map.TryGetValue(o, out n) ? n : o; }
			if (v is Array a)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in l) copy.Add(Remap(x, map));
				return copy;
			}
			return v;
		}

		// --- coroutines and Invoke ------------------------------------------------------------------------
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine, m_Name = name };
			// An inactive owner gets back an already finished Coroutine with nothing logged; Unity
			// logs an error and does not run the routine.
			if (!owner.gameObject.activeInHierarchy) { c.m_Done = true; return c; }
			s_Coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.m_Routine.MoveNext(); }
			catch (Exception e) { Fail(e); more = false; }
			if (!more) { c.m_Done = true; s_Coroutines.Remove(c); return; }
			object w = c.m_Routine.Current;
			c.m_Frame = Time.frameCount;
			if (w is WaitForSeconds s) c.m_Until = Time.time + s.m_Seconds;
			if (w is IEnumerator nested) w = StartCoroutine(c.m_Owner, nested, null);
			c.m_Wait = w;
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.m_Wait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is WaitForSeconds) return Time.time >= c.m_Until;
			if (w is Coroutine inner) return inner.m_Done;
			if (w is WWW www) return www.isDone;
			return Time.frameCount > c.m_Frame;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (!c.m_Done && s_Coroutines.Contains(c) && Ready(c, endOfFrame)) Step(c);
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name, IEnumerator routine)
		{
			foreach (Coroutine c in s_Coroutines.Where(c => c.m_Owner == owner && (name == null || c.m_Name == name) && (routine == null || c.m_Routine == routine)))
				c.m_Done = true;
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time)
		{
			s_Invokes.Add(new Invocation { target = target, method = method, time = Time.time + time });
		}

		static void RunInvokes()
		{
			foreach (Invocation i in s_Invokes.ToArray())
			{
				if (i.time > Time.time || !s_Invokes.Contains(i)) continue;
				s_Invokes.Remove(i);
				if (i.target.isActiveAndEnabled) Call(i.target, i.method, null);
			}
		}

		// --- 2D triggers: boxes that start to overlap, one of them with a Rigidbody2D ----------------------
		static void Triggers()
		{
			// Only enabled BoxCollider2D pairs are tested, by world rectangle overlap, with no
			// isTrigger check, and only OnTriggerEnter2D is sent; Unity needs one of the two
			// colliders to be a trigger and also sends OnTriggerStay2D and OnTriggerExit2D.
			BoxCollider2D[] boxes = s_Objects.Where(g => !g.m_Destroyed && g.activeInHierarchy)
				.SelectMany(g => g.m_Components.OfType<BoxCollider2D>()).Where(b => b.enabled && !b.m_Destroyed).ToArray();
			HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			Rect[] rects = boxes.Select(b => b.WorldRect).ToArray();
			bool[] body = boxes.Select(b => b.attachedRigidbody != null).ToArray();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++)
				{
					if (!(body[i] || body[j]) || !rects[i].Overlaps(rects[j])) continue;
					var pair = (boxes[i], boxes[j]);
					now.Add(pair);
					if (s_Touching.Contains(pair)) continue;
					boxes[i].gameObject.SendMessage("OnTriggerEnter2D", boxes[j]);
					boxes[j].gameObject.SendMessage("OnTriggerEnter2D", boxes[i]);
				}
			s_Touching.Clear();
			s_Touching.UnionWith(now);
		}

		// --- input and the screen, for the start and the tests ---------------------------------------------
		public static void Key(KeyCode key) { s_KeysQueued.Add(key); }

		// Finds an active object by name, or by a path of names ("a/b").
		public static GameObject Find(string name) { return FindAll(name).FirstOrDefault(); }

		static IEnumerable<GameObject> FindAll(string name)
		{
			string[] parts = name.Split('/');
			foreach (GameObject go in s_Objects)
			{
				if (go.m_Destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform;
				bool match = true;
				for (int i = parts.Length - 2; i >= 0 && match; i--)
				{
					t = t.parent;
					match = t != null && t.name == parts[i];
				}
				if (match && (parts[0] != "" || t.parent == null)) yield return go;
			}
		}

		// A touch on an object, as NGUI sends it: the message goes to the components of the active object of that
		// name that takes it, unless it lies under a popup hidden off screen (x -10000) or its collider or button
		// is off; a release reaches the pressed object whatever its button's state. Returns whether one took it.
		public static bool Send(string objectName, string message, params object[] args)
		{
			bool release = message == "OnPress" && Equals(args[0], false);
			foreach (GameObject go in FindAll(objectName))
			{
				MonoBehaviour[] takers = go.m_Components.OfType<MonoBehaviour>().Where(mb => FindMethod(mb.GetType(), message) != null).ToArray();
				bool hidden = false;
				for (Transform t = go.transform; t != null; t = t.parent) hidden |= t.localPosition.x <= -10000;
				if (takers.Length == 0 || hidden) continue;
				if (!release && (go.m_Components.OfType<Collider>().Any(c => !c.enabled) || go.m_Components.OfType<IClickGate>().Any(g => g.Blocks))) continue;
				foreach (MonoBehaviour mb in takers)
					if (!mb.m_Destroyed) Call(mb, message, args);
				return true;
			}
			return false;
		}
		public static bool Click(string objectName, string method = null) { return Send(objectName, method ?? "OnClick"); }
		public static bool Press(string objectName, bool pressed) { return Send(objectName, "OnPress", pressed); }

		// What the screen shows: every active widget's text or sprite, with its object path.
		public static List<string> Screen()
		{
			List<string> lines = new List<string>();
			foreach (GameObject go in s_Objects.Where(g => !g.m_Destroyed && g.activeInHierarchy))
				foreach (IShown w in go.m_Components.OfType<IShown>())
					if (!(w is Behaviour b) || b.enabled)
					{
						string shown = w.Shown;
						if (shown != null) lines.Add(Path(go) + " " + shown.Replace("\r", "").Replace("\n", "\\n"));
					}
			return lines;
		}
		public static string Path(GameObject go)
		{
			string p = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
			return p;
		}
	}

	// A widget that shows a text or a sprite on screen (what the start's `screen` command lists).
	public interface IShown { string Shown { get; } }
	// A widget that can turn a touch away (a disabled button).
	public interface IClickGate { bool Blocks { get; } }

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_Name;
		internal object m_Wait;
		internal int m_Frame;
		internal float m_Until;
		internal bool m_Done;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
