// Stand-in for Unity's built-in components and assets: Camera and the touch's raycast, colliders,
// Rigidbody, Renderer, CanvasGroup, AudioSource (prints what plays), blank art and sound assets,
// and an Animator whose events and states come from the prefab file.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public partial class Sprite : Object {
		public Sprite() { }
		public Sprite(string name) { this.name = name; }
	}
	public partial class Texture : Object { }
	public partial class Texture2D : Texture { }
	public partial class AudioClip : Object {
		public AudioClip() { }
		public AudioClip(string name) { this.name = name; }
		/// <summary>
		/// Every clip reports a length of 1 second in this stub, unlike Unity, where length is the
		/// clip's real duration.
		/// </summary>
		public float length { get { return 1f; } }
	}
	public partial class TextAsset : Object {
		public string text;
		public TextAsset() { }
		public TextAsset(string name, string text) { this.name = name; this.text = text; }
	}
	public partial class Material : Object {
		public Color color = Color.white;
	}

	public partial class Camera : Behaviour {
		public float fieldOfView = 60f;
		public static Camera main {
			get {
				foreach (GameObject g in EngineLoop.AllObjects(false)) if (g.tag == "MainCamera" && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}
		/// <summary>
		/// Both conversions return the point unchanged in this stub, unlike Unity, which projects
		/// through the camera's position, rotation and field of view.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
		// no geometry: the ray carries the object that the host's touch designates
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(transform.position, transform.forward) { target = Input.touchTarget }; }
	}

	public partial struct Ray {
		public Vector3 origin, direction;
		internal GameObject target;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; target = null; }
	}
	public partial struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.GetComponent<Rigidbody>(); } }
	}
	public static partial class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.MaxValue); }
		/// <summary>
		/// The ray has no geometry here. Only the touched object's first enabled collider can be
		/// hit, the hit point is that object's position, and maxDistance is ignored. Unity instead
		/// casts through the scene and reports the point on the surface.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = default(RaycastHit);
			GameObject t = ray.target;
			if (t == null || !t.activeInHierarchy) return false;
			foreach (Collider c in t.GetComponents<Collider>()) {
				if (!c.enabled) continue;
				hitInfo.collider = c;
				hitInfo.point = t.transform.position;
				hitInfo.distance = Vector3.Distance(ray.origin, t.transform.position);
				return true;
			}
			return false;
		}
		/// <summary>
		/// The layer mask is dropped in this stub, unlike Unity, which skips colliders on layers
		/// outside it.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(ray, out hitInfo, maxDistance); }
	}

	public partial class Collider : Component {
		[SerializeField] private bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// Every collider's bounds are an axis-aligned box of the given size around the position
		/// plus center, whatever its radius, height, rotation or scale. Unity bounds the collider's
		/// real shape in world space.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position + center, size); } }
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
	}
	public partial class BoxCollider : Collider { }
	public partial class SphereCollider : Collider { public float radius = 0.5f; }
	public partial class CapsuleCollider : Collider { public float radius = 0.5f; public float height = 2f; }
	public partial class MeshCollider : Collider { }
	public partial class CharacterController : Collider {
		/// <summary>
		/// Move shifts the transform by the full motion with no collision, unlike Unity, which
		/// stops the controller at colliders.
		/// </summary>
		public void Move(Vector3 motion) { transform.position += motion; }
		/// <summary>
		/// SimpleMove applies the speed on all three axes and always returns true. Unity ignores
		/// the y speed, applies gravity and returns whether the controller is grounded.
		/// </summary>
		public bool SimpleMove(Vector3 speed) { transform.position += speed * Time.deltaTime; return true; }
	}
	public partial class Rigidbody : Component {
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;
	}
	public partial class Renderer : Component {
		[SerializeField] private bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Material[] materials = new Material[] { new Material() };
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}
	public partial class MeshRenderer : Renderer { }
	public partial class SkinnedMeshRenderer : Renderer { }
	public partial class Light : Behaviour { public float intensity = 1f; public Color color = Color.white; }

	public partial class CanvasGroup : Component {
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}
	public partial class Canvas : Behaviour { }

	public partial class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake;
		internal bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; Debug.Output("[sound] play " + (clip == null ? "(none)" : clip.name) + (loop ? " (loop)" : "") + " volume " + volume.ToString("0.##")); }
		public void PlayDelayed(float delay) { playing = true; Debug.Output("[sound] play " + (clip == null ? "(none)" : clip.name) + " after " + delay + " s volume " + volume.ToString("0.##")); }
		public void PlayOneShot(AudioClip c) { Debug.Output("[sound] play " + (c == null ? "(none)" : c.name) + " volume " + volume.ToString("0.##")); }
		public void PlayOneShot(AudioClip c, float v) { Debug.Output("[sound] play " + (c == null ? "(none)" : c.name) + " volume " + v.ToString("0.##")); }
		public void Stop() { if (playing) Debug.Output("[sound] stop " + (clip == null ? "(none)" : clip.name)); playing = false; }
		public void Pause() { playing = false; }
	}

	public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
	public partial class AnimatorControllerParameter {
		public string name;
		public AnimatorControllerParameterType type;
	}
	public partial struct AnimatorStateInfo {
		internal string state;
		public bool IsName(string n) { return Animator.SameState(state, n); }
	}

	// One rule of the prefab file: when a parameter takes a value (or a state is entered), after a
	// time scaled by speed, call a method on the animator's GameObject and/or go to a state.
	[Serializable]
	public partial class AnimatorEvent {
		public string param;
		public string value = "true";
		public string enter;
		public float after;
		public string call;
		public string arg;
		public string next;
	}

	public partial class Animator : Behaviour {
		public List<string> parameters = new List<string>();
		public string state = "";
		public List<AnimatorEvent> events = new List<AnimatorEvent>();
		public float speed = 1f;

		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		class Pending { public AnimatorEvent ev; public float progress; public string inState; }
		readonly List<Pending> pending = new List<Pending>();
		string current;
		bool begun;

		static Animator() { EngineLoop.OnFrame += Tick; }
		internal static bool SameState(string s, string n) {
			if (s == null) return false;
			return s == n || "Base Layer." + s == n || s == "Base Layer." + n;
		}

		internal void ResetState() { begun = false; values.Clear(); pending.Clear(); current = null; }
		void Begin() {
			if (begun) return;
			begun = true;
			Enter(state);
		}
		void Enter(string s) {
			current = s;
			pending.RemoveAll(p => p.inState != null);
			foreach (AnimatorEvent e in events) if (!string.IsNullOrEmpty(e.enter) && SameState(s, e.enter)) pending.Add(new Pending { ev = e, inState = s });
		}
		void Changed(string name, object v, bool always) {
			Begin();
			bool same = values.TryGetValue(name, out object old) && Equals(old, v);
			values[name] = v;
			if (same && !always) return;
			string text = v is bool b ? (b ? "true" : "false") : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
			foreach (AnimatorEvent e in events)
				if (e.param == name && (always || e.value == text)) pending.Add(new Pending { ev = e });
		}

		static readonly List<Animator> live = new List<Animator>();
		static void Tick() {
			live.Clear();
			foreach (GameObject g in EngineLoop.AllObjects(false))
				foreach (Component c in g.components) if (c is Animator a && a.enabled) live.Add(a);
			foreach (Animator a in live) a.Advance();
		}
		void Advance() {
			if (destroyed || !isActiveAndEnabled) return;
			Begin();
			foreach (Pending p in pending.ToArray()) {
				if (!pending.Contains(p)) continue;
				p.progress += Time.deltaTime * speed;
				if (p.progress + 1e-4f < p.ev.after) continue;
				pending.Remove(p);
				if (!string.IsNullOrEmpty(p.ev.call)) gameObject.SendMessage(p.ev.call, p.ev.arg);
				if (!string.IsNullOrEmpty(p.ev.next)) Enter(p.ev.next);
				if (destroyed || !isActiveAndEnabled) return;
			}
		}

		public void SetBool(string name, bool value) { Changed(name, value, false); }
		public bool GetBool(string name) { return values.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetInteger(string name, int value) { Changed(name, value, false); }
		public int GetInteger(string name) { return values.TryGetValue(name, out object v) && v is int i ? i : 0; }
		public void SetFloat(string name, float value) { Changed(name, value, false); }
		public float GetFloat(string name) { return values.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		public void SetTrigger(string name) { Changed(name, true, true); }
		public void ResetTrigger(string name) { values.Remove(name); }
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { Begin(); Enter(stateName); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { Begin(); return new AnimatorStateInfo { state = current }; }
		public int parameterCount { get { return parameters.Count; } }
		/// <summary>
		/// Only the name is filled in, so type stays 0, which is none of the enum's values. Unity
		/// reports each parameter's real type.
		/// </summary>
		public AnimatorControllerParameter GetParameter(int index) { return new AnimatorControllerParameter { name = parameters[index] }; }
	}
}
