// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): fake null after Destroy, Find by name and path, components, messages by name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public partial class Object {
		private string _name = "";
		internal bool destroyed;
		internal bool dontDestroy;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object u ? this == u : (o == null && IsNull(this)); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { EngineLoop.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { EngineLoop.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }
		/// <summary>
		/// Marks the root of the object's hierarchy, even when given a child; Unity applies this
		/// only to root objects and warns for others.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
			if (go != null) go.transform.root.gameObject.dontDestroy = true;
		}

		public static Object Instantiate(Object original) { return Prefab.Instantiate(original, null, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Prefab.Instantiate(original, position, rotation, null); }
		public static Object Instantiate(Object original, Transform parent) { return Prefab.Instantiate(original, null, null, parent); }
		/// <summary>
		/// worldPositionStays is ignored, so this acts as the overload above; Unity keeps the local
		/// values when it is false.
		/// </summary>
		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) { return Prefab.Instantiate(original, null, null, parent); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Prefab.Instantiate(original, null, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Prefab.Instantiate(original, position, rotation, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Prefab.Instantiate(original, null, null, parent); }

		public static T FindObjectOfType<T>() where T : Object {
			foreach (GameObject go in EngineLoop.AllObjects(true)) {
				if (!go.activeInHierarchy) continue;
				if (typeof(T) == typeof(GameObject)) return go as T;
				T c = go.GetComponent(typeof(T)) as T;
				if (c != null) return c;
			}
			return null;
		}
	}

	public sealed partial class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool isAsset;
		private Transform _transform;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset) {
			this.name = name;
			isAsset = asset;
			_transform = new Transform();
			_transform._go = this;
			components.Add(_transform);
			if (!asset) EngineLoop.roots.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get {
				if (destroyed || isAsset) return false;
				for (Transform t = _transform; t != null; t = t._parent) if (!t._go.active) return false;
				return true;
			}
		}
		/// <summary>
		/// Compares strings only; Unity reports an error for a tag that is not defined.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool value) {
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			bool now = activeInHierarchy;
			if (!was && now) EngineLoop.Activated(this);
			else if (was && !now) EngineLoop.Deactivated(this);
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public Component GetComponent(string type) {
			foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() {
			List<T> l = new List<T>();
			foreach (Component c in components) if (c is T t && !c.destroyed) l.Add(t);
			return l.ToArray();
		}
		public T GetComponentInChildren<T>(bool includeInactive = false) {
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			List<T> l = new List<T>();
			Collect(this, l, includeInactive);
			return l.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> l, bool inactive) {
			if (!inactive && !go.active) return;
			foreach (Component c in go.components) if (c is T t && !c.destroyed) l.Add(t);
			foreach (Transform ch in go._transform.children) Collect(ch._go, l, inactive);
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c._go = this;
			components.Add(c);
			if (activeInHierarchy) EngineLoop.Awaken(c);
			return c;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(this, methodName, value, options == SendMessageOptions.RequireReceiver); }

		public static GameObject Find(string name) { return EngineLoop.Find(name); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject go in EngineLoop.AllObjects(false)) if (go.tag == tag) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> l = new List<GameObject>();
			foreach (GameObject go in EngineLoop.AllObjects(false)) if (go.tag == tag) l.Add(go);
			return l.ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public partial class Component : Object {
		internal GameObject _go;
		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go.transform; } }
		public override string name { get { return _go.name; } set { _go.name = value; } }
		public string tag { get { return _go.tag; } set { _go.tag = value; } }
		public bool CompareTag(string t) { return _go.tag == t; }
		public Component GetComponent(Type type) { return _go.GetComponent(type); }
		public T GetComponent<T>() { return _go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return _go.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return _go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _go.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { _go.SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) { _go.SendMessage(methodName, value); }
	}

	public partial class Transform : Component, IEnumerable {
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public Vector3 position {
			// Adds positions only, so the parent's rotation and scale are ignored, unlike Unity: a
			// child at local (1,0,0) under a parent at (5,0,0) turned 90 degrees or scaled by 2 is
			// still at (6,0,0) here.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			// Subtracts the parent's position alone, so it undoes this getter but not Unity's
			// rotated and scaled parent space.
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}
		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			bool was = _go.activeInHierarchy;
			if (_parent != null) _parent.children.Remove(this);
			else EngineLoop.roots.Remove(_go);
			_parent = p;
			if (p != null) p.children.Add(this);
			else if (!_go.isAsset) EngineLoop.roots.Add(_go);
			if (worldPositionStays) { position = pos; rotation = rot; }
			bool now = _go.activeInHierarchy;
			if (!was && now) EngineLoop.Activated(_go);
			else if (was && !now) EngineLoop.Deactivated(_go);
		}
		/// <summary>
		/// Does nothing for a root, where Unity reorders the scene's roots.
		/// </summary>
		public void SetAsFirstSibling() { if (_parent != null) { _parent.children.Remove(this); _parent.children.Insert(0, this); } }
		public void SetAsLastSibling() { if (_parent != null) { _parent.children.Remove(this); _parent.children.Add(this); } }
		/// <summary>
		/// A root gives 0 here; Unity gives its index among the scene's roots.
		/// </summary>
		public int GetSiblingIndex() { return _parent == null ? 0 : _parent.children.IndexOf(this); }

		public Transform Find(string n) {
			Transform t = this;
			foreach (string part in n.Split('/')) {
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part && !c.destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string n) { return Find(n); }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t._parent) if (t == p) return true; return false; }
		public void LookAt(Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d);
		}
		public void LookAt(Transform target) { LookAt(target.position); }
		/// <summary>
		/// Adds to localPosition unrotated; Unity's default Space.Self moves along the object's own
		/// axes.
		/// </summary>
		public void Translate(Vector3 v) { localPosition += v; }
		public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}

	public partial class Behaviour : Component {
		[SerializeField] private bool m_Enabled = true;
		public bool enabled {
			get { return m_Enabled; }
			set {
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (_go != null && _go.activeInHierarchy && this is MonoBehaviour mb && mb.awoken)
					Messages.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return m_Enabled && _go.activeInHierarchy; } }
	}

	public partial class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { EngineLoop.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }
		public bool IsInvoking(string methodName) { return EngineLoop.IsInvoking(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) {
			object r = value == null ? Messages.Call(this, methodName) : Messages.Call(this, methodName, value);
			return r is IEnumerator e ? EngineLoop.StartCoroutine(this, e, methodName) : null;
		}
		public void StopCoroutine(string methodName) { EngineLoop.StopCoroutines(this, methodName, null); }
		public void StopCoroutine(IEnumerator routine) { EngineLoop.StopCoroutines(this, null, routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopAllCoroutines() { EngineLoop.StopCoroutines(this, null, null); }
		public static void print(object message) { Debug.Log(message); }
	}
}
