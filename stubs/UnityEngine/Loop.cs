// Stand-in for the Unity engine (the frame loop, time, coroutines, Invoke, Destroy, Instantiate); not the engine.
// The host and the tests drive it: Engine.Step() runs one frame, Engine.Reset() clears the scene and the clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
#pragma warning disable SYSLIB0050

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		internal static float unscaledTime;
		/// <summary>
		/// Advances only by Engine.FrameSeconds on each Step, so it follows the stepped clock and
		/// never wall time, unlike Unity, where it reports the real seconds since the player
		/// started.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float timeScale = 1f;
		internal static int frameCount;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal object mWait;
		internal float mWaitUntil;
		internal int mFrame;
		internal bool mDone;
	}

	public static class Engine
	{
		// Seconds of unscaled time that one Step() advances.
		public static float FrameSeconds = 1f / 30f;
		// Set by Application.Quit; the host stops running frames.
		public static bool QuitRequested;
		internal static readonly List<GameObject> Scene = new List<GameObject>();
		static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		class Invocation { public MonoBehaviour Owner; public string Method; public float Time; }
		static readonly List<Invocation> sInvokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> sDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo[]> sMethods = new Dictionary<string, MethodInfo[]>();
		internal static string sPendingLevel;
		static bool sInStep;

		/// <summary>Runs one frame: time, Start, FixedUpdate, triggers, Update, Invoke, coroutines, LateUpdate, then pending Destroy and level load.</summary>
		public static void Step()
		{
			sInStep = true;
			try
			{
				Time.unscaledTime += FrameSeconds;
				Time.deltaTime = FrameSeconds * Time.timeScale;
				Time.time += Time.deltaTime;
				Time.frameCount++;
				List<MonoBehaviour> live = LiveBehaviours();
				foreach (MonoBehaviour b in live)
				{
					if (b.mStarted || !IsLive(b)) continue;
					b.mStarted = true;
					IEnumerator e = Call(b, "Start", null) as IEnumerator;
					if (e != null) StartCoroutine(b, e);
				}
				// FixedUpdate runs exactly once per Step and sees Time.deltaTime as that frame's
				// scaled step; Unity runs it zero or more times per frame on a fixed timestep and
				// reports Time.fixedDeltaTime as deltaTime inside it.
				Run(live, "FixedUpdate");
				Physics.UpdateTriggers();
				Run(live, "Update");
				foreach (Invocation i in sInvokes.ToArray())
				{
					if (!sInvokes.Contains(i) || Time.time < i.Time) continue;
					sInvokes.Remove(i);
					if (i.Owner) Call(i.Owner, i.Method, null);
				}
				foreach (Coroutine c in sCoroutines.ToArray())
				{
					if (c.mDone) continue;
					if (!c.mOwner || !c.mOwner.gameObject.activeInHierarchy) c.mDone = true;
					else if (Ready(c)) Advance(c);
				}
				sCoroutines.RemoveAll(c => c.mDone);
				Run(live, "LateUpdate");
				foreach (KeyValuePair<Object, float> d in sDestroys.ToArray())
				{
					if (d.Value > Time.time) continue;
					sDestroys.Remove(d);
					if (d.Key) DestroyNow(d.Key);
				}
				if (sPendingLevel != null) LoadLevelNow();
			}
			finally
			{
				sInStep = false;
				Input.EndFrame();
			}
		}

		/// <summary>Destroys the scene (no callbacks) and clears the clock, pending work, PlayerPrefs cache and loaded prefab templates.</summary>
		public static void Reset()
		{
			foreach (GameObject g in Scene)
			{
				g.mDestroyed = true;
				foreach (Component c in g.mComponents) c.mDestroyed = true;
			}
			Scene.Clear();
			sCoroutines.Clear();
			sInvokes.Clear();
			sDestroys.Clear();
			sPendingLevel = null;
			QuitRequested = false;
			Time.time = Time.unscaledTime = Time.deltaTime = 0;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Application.loadedLevelName = "";
			Resources.ClearCache();
			Physics.Reset();
			PlayerPrefs.Reload();
			Input.ResetAll();
		}

		static bool IsLive(MonoBehaviour b) { return b && b.mEnabled && b.gameObject.activeInHierarchy; }
		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> r = new List<MonoBehaviour>();
			foreach (GameObject g in Scene.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.mComponents.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).mEnabled) r.Add((MonoBehaviour)c);
			return r;
		}
		static void Run(List<MonoBehaviour> live, string method)
		{
			foreach (MonoBehaviour b in live) if (b.mStarted && IsLive(b)) Call(b, method, null);
		}

		// The message methods (0 or 1 parameter) of that name, the most derived first.
		internal static MethodInfo[] FindMethods(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] m;
			if (sMethods.TryGetValue(key, out m)) return m;
			List<MethodInfo> found = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				found.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length <= 1));
			return sMethods[key] = found.ToArray();
		}

		// Calls a message method (0 or 1 parameter) on the component if it has one; an exception is written to standard error.
		internal static object Call(Component c, string method, object arg)
		{
			MethodInfo[] all = FindMethods(c.GetType(), method);
			MethodInfo m = all.FirstOrDefault(x => x.GetParameters().Length == (arg == null ? 0 : 1) && (arg == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(arg))) ?? all.FirstOrDefault();
			if (m == null) return null;
			try
			{
				return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine("Exception in " + c.GetType().Name + "." + method + ": " + e.InnerException);
			}
			catch (ArgumentException e)
			{
				Console.Error.WriteLine("Bad argument for " + c.GetType().Name + "." + method + ": " + e.Message);
			}
			return null;
		}

		internal static void Awake(Component c, bool enable)
		{
			if (!c.mAwoken)
			{
				c.mAwoken = true;
				Call(c, "Awake", null);
			}
			if (enable && c is Behaviour && ((Behaviour)c).mEnabled && !c.mDestroyed && c.gameObject.activeInHierarchy) Call(c, "OnEnable", null);
		}

		internal static void ActiveChanged(GameObject g, bool nowActive)
		{
			foreach (Component c in g.mComponents.ToArray())
			{
				if (c.mDestroyed) continue;
				if (nowActive) Awake(c, true);
				else if (c is Behaviour && ((Behaviour)c).mEnabled) Call(c, "OnDisable", null);
			}
		}

		// The object and all its descendants, parents first.
		internal static void Collect(GameObject g, List<GameObject> all)
		{
			all.Add(g);
			foreach (Transform t in g.transform.mChildren) Collect(t.gameObject, all);
		}

		internal static void AddInvoke(MonoBehaviour b, string method, float time)
		{
			sInvokes.Add(new Invocation { Owner = b, Method = method, Time = Time.time + time });
		}
		internal static void CancelInvoke(MonoBehaviour b, string method) { sInvokes.RemoveAll(i => i.Owner == b && (method == null || i.Method == method)); }

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
		{
			Coroutine c = new Coroutine { mOwner = b };
			if (routine == null) { c.mDone = true; return c; }
			c.mStack.Push(routine);
			Advance(c);
			if (!c.mDone) sCoroutines.Add(c);
			return c;
		}
		static bool Ready(Coroutine c)
		{
			if (c.mFrame == Time.frameCount) return false;
			object w = c.mWait;
			if (w is WaitForSeconds) return Time.time >= c.mWaitUntil;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).mDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}
		static void Advance(Coroutine c)
		{
			while (c.mStack.Count > 0)
			{
				IEnumerator e = c.mStack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex)
				{
					Console.Error.WriteLine("Exception in coroutine of " + c.mOwner.GetType().Name + ": " + ex);
					break;
				}
				if (!more) { c.mStack.Pop(); continue; }
				object cur = e.Current;
				if (cur is IEnumerator) { c.mStack.Push((IEnumerator)cur); continue; }
				c.mWait = cur;
				c.mFrame = Time.frameCount;
				if (cur is WaitForSeconds) c.mWaitUntil = Time.time + ((WaitForSeconds)cur).mSeconds;
				return;
			}
			c.mDone = true;
		}

		internal static void ScheduleDestroy(Object o, float t) { sDestroys.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

		internal static void DestroyNow(Object o)
		{
			GameObject g = o as GameObject;
			if (g != null)
			{
				List<GameObject> all = new List<GameObject>();
				Collect(g, all);
				foreach (GameObject x in all) if (x.activeInHierarchy) ActiveChanged(x, false);
				foreach (GameObject x in all)
					foreach (Component c in x.mComponents.ToArray()) if (c.mAwoken) Call(c, "OnDestroy", null);
				if (g.transform.mParent != null) g.transform.mParent.mChildren.Remove(g.transform);
				foreach (GameObject x in all)
				{
					x.mDestroyed = true;
					foreach (Component c in x.mComponents) c.mDestroyed = true;
					Scene.Remove(x);
				}
				return;
			}
			Component comp = o as Component;
			if (comp != null)
			{
				if (comp is Transform) return;
				if (comp is Behaviour && ((Behaviour)comp).mEnabled && comp.gameObject.activeInHierarchy) Call(comp, "OnDisable", null);
				if (comp.mAwoken) Call(comp, "OnDestroy", null);
				comp.gameObject.mComponents.Remove(comp);
			}
			o.mDestroyed = true;
		}

		internal static void LoadLevel(string name)
		{
			sPendingLevel = name;
			if (!sInStep) LoadLevelNow();
		}
		/// <summary>
		/// Loading a level here only destroys the root objects not marked to survive and records
		/// the name; no objects of the new scene are created, unlike Unity, which builds the loaded
		/// scene's contents.
		/// </summary>
		static void LoadLevelNow()
		{
			string name = sPendingLevel;
			sPendingLevel = null;
			foreach (GameObject g in Scene.ToArray())
				if (!g.mDestroyed && g.transform.mParent == null && !g.mDontDestroy) DestroyNow(g);
			Application.loadedLevelName = name;
		}

		// Instantiate: copies the object with its children and components; references into the copied hierarchy point at the copies.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (original is Material) return new Material((Material)original) { name = original.name + "(Clone)" };
			if (src == null)
			{
				// An Object that is neither a GameObject, a component nor a Material gets a
				// shallow member copy here, so arrays, lists and other reference fields stay
				// shared with the original, whereas Unity's Instantiate copies its serialized
				// data.
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			List<GameObject> all = new List<GameObject>();
			Collect(src, all);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			foreach (GameObject g in all)
			{
				GameObject n = new GameObject(g.name, false);
				n.tag = g.tag; n.layer = g.layer; n.mActive = false;
				map[g] = n; map[g.transform] = n.transform;
				Transform t = n.transform;
				if (g != src) { t.mParent = (Transform)map[g.transform.mParent]; t.mParent.mChildren.Add(t); }
				t.localPosition = g.transform.localPosition; t.localRotation = g.transform.localRotation; t.localScale = g.transform.localScale;
				foreach (Component c in g.mComponents)
				{
					if (c is Transform || c.mDestroyed) continue;
					Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
					nc.mGameObject = n;
					n.mComponents.Add(nc);
					if (c is Behaviour) ((Behaviour)nc).mEnabled = ((Behaviour)c).mEnabled;
					map[c] = nc;
					pairs.Add(new KeyValuePair<Component, Component>(c, nc));
				}
			}
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map, 0);
			GameObject root = (GameObject)map[src];
			root.name = src.name + "(Clone)";
			root.transform.position = position ?? src.transform.position;
			root.transform.rotation = rotation ?? src.transform.rotation;
			root.transform.localScale = src.transform.localScale;
			foreach (GameObject g in all) ((GameObject)map[g]).mActive = g.mActive;
			foreach (GameObject g in all)
			{
				GameObject n = (GameObject)map[g];
				if (n.activeInHierarchy) foreach (Component c in n.mComponents.ToArray()) Awake(c, true);
			}
			return map[original];
		}

		static readonly Type[] sBaseTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(object) };
		// The fields the engine serializes: public or [SerializeField], not readonly or [NonSerialized] (every field of the engine's own components).
		static readonly Dictionary<Type, FieldInfo[]> sFields = new Dictionary<Type, FieldInfo[]>();
		static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] r;
			if (sFields.TryGetValue(type, out r)) return r;
			List<FieldInfo> all = new List<FieldInfo>();
			for (Type t = type; !sBaseTypes.Contains(t); t = t.BaseType)
				all.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsInitOnly
					&& (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || t.Assembly == typeof(Object).Assembly || f.IsDefined(typeof(SerializeField)))));
			return sFields[type] = all.ToArray();
		}
		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && !t.IsGenericType && (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Object).IsAssignableFrom(t)
				&& !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && (t.Namespace == null || !t.Namespace.StartsWith("System"))
				&& t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}
		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		// As the engine's loader leaves them: serialized strings, arrays, lists and [Serializable] objects are never null.
		internal static void FillSerialized(object o, int depth)
		{
			if (depth > 7 || o.GetType().Assembly == typeof(Object).Assembly) return;
			foreach (FieldInfo f in SerializedFields(o.GetType()))
			{
				Type t = f.FieldType;
				object v = f.GetValue(o);
				if (v == null)
				{
					if (t == typeof(string)) v = "";
					else if (t.IsArray && t.GetArrayRank() == 1) v = Array.CreateInstance(t.GetElementType(), 0);
					else if (IsList(t)) v = Activator.CreateInstance(t);
					else if (IsSerializableClass(t)) v = Activator.CreateInstance(t, true);
					else continue;
					f.SetValue(o, v);
				}
				if (IsSerializableClass(t)) FillSerialized(v, depth + 1);
			}
		}

		// Instantiate copies the serialized fields, deeply; references into the copied hierarchy point at the copies.
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
			{
				object v;
				if (Copy(f.GetValue(src), f.FieldType, map, depth, out v)) f.SetValue(dst, v);
			}
		}
		static bool Copy(object v, Type type, Dictionary<Object, Object> map, int depth, out object r)
		{
			r = v;
			if (v == null || v is string || type.IsValueType) return true;
			if (v is Object) { Object m; if (map.TryGetValue((Object)v, out m)) r = m; return true; }
			if (v is Array)
			{
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) { object e; if (Copy(a.GetValue(i), a.GetType().GetElementType(), map, depth, out e)) a.SetValue(e, i); }
				r = a;
				return true;
			}
			if (IsList(type))
			{
				IList l = (IList)Activator.CreateInstance(type);
				foreach (object x in (IList)v) { object e; Copy(x, type.GetGenericArguments()[0], map, depth, out e); l.Add(e); }
				r = l;
				return true;
			}
			if (!IsSerializableClass(v.GetType()) || depth > 7) return false;
			r = Activator.CreateInstance(v.GetType(), true);
			CopyFields(v, r, map, depth + 1);
			return true;
		}
	}
}
