// Stand-in for the Unity player's frame loop: Awake/Start/Update, Invoke, coroutines, deferred
// Destroy with OnDestroy, trigger enter/exit against the player, and messages sent by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed partial class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal string method;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float wakeAt;
		internal Coroutine waitFor;
		internal bool done;
	}

	// Messages found by name on the most derived class, private and hidden (non-override) ones too.
	internal static class Messages {
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int argc) {
			if (cache.TryGetValue((type, name, argc), out MethodInfo m)) return m;
			m = null;
			for (Type t = type; t != null && m == null; t = t.BaseType) {
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (mi.Name != name) continue;
					int n = mi.GetParameters().Length;
					if (n == argc || (argc == 1 && n == 0) || (argc == 0 && n == 1 && mi.GetParameters()[0].IsOptional)) {
						if (m == null || n == argc) m = mi;
					}
				}
			}
			cache[(type, name, argc)] = m;
			return m;
		}

		// Calls a method by name; returns its result, or null when there is no such method.
		internal static object Call(Component c, string name, params object[] args) {
			MethodInfo m = Find(c.GetType(), name, args.Length);
			if (m == null) return null;
			return Invoke(c, m, args);
		}

		internal static object Invoke(object target, MethodInfo m, object[] args) {
			ParameterInfo[] ps = m.GetParameters();
			object[] a = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				a[i] = i < args.Length ? Convert(args[i], ps[i].ParameterType) : (ps[i].HasDefaultValue ? ps[i].DefaultValue : null);
			try {
				return m.Invoke(target, a);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		static object Convert(object v, Type t) {
			if (v == null || t.IsInstanceOfType(v)) return v;
			if (t.IsEnum) return Enum.ToObject(t, v);
			try { return System.Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture); } catch { return v; }
		}

		internal static void Send(GameObject go, string name, object value, bool require) {
			bool any = false;
			foreach (Component c in go.components.ToArray()) {
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = Find(c.GetType(), name, value == null ? 0 : 1);
				if (m == null) continue;
				any = true;
				Invoke(c, m, value == null ? new object[0] : new object[] { value });
			}
			if (!any && require) Debug.LogError("SendMessage " + name + " has no receiver on " + go.name);
		}
	}

	public static partial class EngineLoop {
		/// <summary>
		/// Each Step advances time by this fixed 1/30 s, unlike Unity, where the frame time varies
		/// from frame to frame.
		/// </summary>
		public const float FrameTime = 1f / 30f;
		public static float time;
		public static int frameCount;
		internal static List<GameObject> roots = new List<GameObject>();
		// stand-in plug-ins (animators, Rx scheduler, tweens) advance with the frame
		public static event Action OnFrame;

		class Timed { public MonoBehaviour owner; public string method; public float due, repeat; }
		static List<Timed> invokes = new List<Timed>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// Drops the scene and all timers (the tests' fresh start).
		public static void Reset() {
			foreach (GameObject g in roots.ToArray()) Mark(g);
			roots.Clear(); invokes.Clear(); coroutines.Clear(); destroyQueue.Clear(); touching.Clear();
			Input.touchTarget = null;
			Random.Reseed();
			ResetHook?.Invoke();
		}
		public static event Action ResetHook;

		public static IEnumerable<GameObject> AllObjects(bool includeInactive) {
			foreach (GameObject r in roots.ToArray())
				foreach (GameObject g in Walk(r, includeInactive)) yield return g;
		}
		static IEnumerable<GameObject> Walk(GameObject g, bool inactive) {
			if (g.destroyed || (!inactive && !g.active)) yield break;
			yield return g;
			foreach (Transform c in g.transform.children.ToArray())
				foreach (GameObject x in Walk(c._go, inactive)) yield return x;
		}

		internal static GameObject Find(string name) {
			if (name.Contains("/")) {
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject r in roots) {
					if (r.name != parts[0] || !r.active || r.destroyed) continue;
					Transform t = r.transform.Find(parts[1]);
					if (t != null && t._go.activeInHierarchy) return t._go;
				}
				return null;
			}
			foreach (GameObject g in AllObjects(false)) if (g.name == name) return g;
			return null;
		}

		// ---- lifecycle ----
		internal static void Awaken(Component c) {
			if (c is MonoBehaviour mb && !mb.awoken) {
				mb.awoken = true;
				Messages.Call(mb, "Awake");
				if (mb.enabled && !mb.destroyed) Messages.Call(mb, "OnEnable");
			}
		}
		internal static void Activated(GameObject go) {
			foreach (GameObject g in Walk(go, false)) {
				foreach (Component c in g.components.ToArray()) {
					if (c is MonoBehaviour mb) {
						if (!mb.awoken) Awaken(mb);
						else if (mb.enabled) Messages.Call(mb, "OnEnable");
					}
				}
			}
		}
		internal static void Deactivated(GameObject go) {
			foreach (GameObject g in Walk(go, true)) {
				foreach (Component c in g.components.ToArray()) {
					if (c is MonoBehaviour mb && mb.awoken && mb.enabled) {
						Messages.Call(mb, "OnDisable");
						coroutines.RemoveAll(k => k.owner == mb);
					}
					if (c is Animator an) an.ResetState();
				}
			}
		}

		// ---- one frame ----
		public static void Step() {
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject g in AllObjects(false))
				foreach (Component c in g.components)
					if (c is MonoBehaviour mb && mb.enabled && mb.awoken) live.Add(mb);
			foreach (MonoBehaviour mb in live) {
				if (mb.started || mb.destroyed || !mb.isActiveAndEnabled) continue;
				mb.started = true;
				if (Messages.Call(mb, "Start") is IEnumerator e) StartCoroutine(mb, e, "Start");
			}
			foreach (MonoBehaviour mb in live) if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Messages.Call(mb, "Update");
			RunInvokes();
			RunCoroutines();
			OnFrame?.Invoke();
			// Trigger callbacks run after Update and the coroutines in this stub, unlike Unity,
			// which sends them in the physics step before Update.
			Triggers();
			foreach (MonoBehaviour mb in live) if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Messages.Call(mb, "LateUpdate");
			time += FrameTime;
			frameCount++;
			RunDestroys();
		}
		public static void Run(float seconds) {
			int n = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < n; i++) Step();
		}
		// the app is left (OnApplicationPause(true)), then closed (OnApplicationQuit)
		public static void Quit() {
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject g in AllObjects(false))
				foreach (Component c in g.components)
					if (c is MonoBehaviour mb && mb.awoken && mb.isActiveAndEnabled) live.Add(mb);
			foreach (MonoBehaviour mb in live) if (!mb.destroyed) Messages.Call(mb, "OnApplicationPause", true);
			foreach (MonoBehaviour mb in live) if (!mb.destroyed) Messages.Call(mb, "OnApplicationQuit");
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour mb, string m, float t, float repeat) {
			invokes.Add(new Timed { owner = mb, method = m, due = time + t, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string m) { invokes.RemoveAll(i => i.owner == mb && (m == null || i.method == m)); }
		internal static bool IsInvoking(MonoBehaviour mb, string m) { return invokes.Exists(i => i.owner == mb && i.method == m); }
		static void RunInvokes() {
			foreach (Timed i in invokes.ToArray()) {
				if (i.due > time + 1e-4f) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
				Messages.Call(i.owner, i.method);
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator e, string method) {
			Coroutine co = new Coroutine { owner = mb, method = method };
			co.stack.Push(e);
			Advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}
		internal static void StopCoroutines(MonoBehaviour mb, string method, IEnumerator e) {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.owner != mb) continue;
				if (method != null && c.method != method) continue;
				if (e != null && !c.stack.Contains(e)) continue;
				c.done = true;
				coroutines.Remove(c);
			}
		}
		static void Advance(Coroutine co) {
			while (co.stack.Count > 0) {
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); } catch (Exception ex) { Debug.LogException(ex); co.done = true; return; }
				if (co.done) return;
				if (!more) { co.stack.Pop(); continue; }
				object cur = top.Current;
				if (cur is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (cur is WaitForSeconds w) co.wakeAt = time + w.seconds;
				else if (cur is Coroutine other) co.waitFor = other;
				else co.wakeAt = time + FrameTime / 2;
				return;
			}
			co.done = true;
		}
		static void RunCoroutines() {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done || co.owner.destroyed) { coroutines.Remove(co); continue; }
				if (co.waitFor != null) { if (!co.waitFor.done) continue; co.waitFor = null; }
				else if (co.wakeAt > time + 1e-4f) continue;
				Advance(co);
				if (co.done) coroutines.Remove(co);
			}
		}

		// ---- Destroy ----
		internal static void Destroy(Object o, float t) {
			if (ReferenceEquals(o, null) || o.destroyed) return;
			destroyQueue.Add((o, time + t));
		}
		static void RunDestroys() {
			foreach (var d in destroyQueue.ToArray()) {
				if (d.due > time + 1e-4f) continue;
				destroyQueue.Remove(d);
				DestroyNow(d.obj);
			}
		}
		internal static void DestroyNow(Object o) {
			if (ReferenceEquals(o, null) || o.destroyed) return;
			GameObject go = o as GameObject;
			if (go == null) {
				Component c = (Component)o;
				if (c is Transform) return;
				if (c is MonoBehaviour mb && mb.awoken) Messages.Call(mb, "OnDestroy");
				c.destroyed = true;
				c._go.components.Remove(c);
				return;
			}
			foreach (GameObject g in Walk(go, true)) {
				foreach (Component c in g.components.ToArray()) {
					if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) {
						if (g.activeInHierarchy && mb.enabled) Messages.Call(mb, "OnDisable");
						Messages.Call(mb, "OnDestroy");
					}
				}
			}
			Mark(go);
			if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
			else roots.Remove(go);
		}
		static void Mark(GameObject go) {
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform t in go.transform.children) Mark(t._go);
		}

		// ---- triggers between the player's collider and the others ----
		static void Triggers() {
			List<Collider> all = new List<Collider>();
			foreach (GameObject g in AllObjects(false))
				foreach (Component c in g.components)
					if (c is Collider col && col.enabled) all.Add(col);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider p in all) {
				if (!p.gameObject.CompareTag("Player")) continue;
				foreach (Collider o in all) {
					// Only pairs that include a collider on a Player-tagged object are checked,
					// and no Rigidbody is needed. Unity checks every pair of colliders and needs a
					// Rigidbody on one side.
					if (o == p || o.transform.IsChildOf(p.transform.root) || !(p.isTrigger || o.isTrigger)) continue;
					if (p.bounds.Intersects(o.bounds)) now.Add((p, o));
				}
			}
			foreach (var pair in now) {
				if (touching.Contains(pair)) continue;
				Messages.Send(pair.Item1.gameObject, "OnTriggerEnter", pair.Item2, false);
				Messages.Send(pair.Item2.gameObject, "OnTriggerEnter", pair.Item1, false);
			}
			foreach (var pair in touching) {
				if (now.Contains(pair) || pair.Item1.destroyed || pair.Item2.destroyed) continue;
				if (!pair.Item1.gameObject.activeInHierarchy || !pair.Item2.gameObject.activeInHierarchy || !pair.Item1.enabled || !pair.Item2.enabled) continue;
				Messages.Send(pair.Item1.gameObject, "OnTriggerExit", pair.Item2, false);
				Messages.Send(pair.Item2.gameObject, "OnTriggerExit", pair.Item1, false);
			}
			touching = now;
		}
	}
}
