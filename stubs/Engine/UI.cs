// Stand-in for Unity's UI: UnityEngine.Events (UnityEvent with the listeners the prefab file wires),
// UnityEngine.EventSystems (pointer handlers) and UnityEngine.UI (Button, Toggle, Image, Text, Slider, Graphic).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	// A listener wired in the inspector: a target object, a method name, an optional fixed argument.
	[Serializable]
	public partial class PersistentCall {
		public Object target;
		public string method;
		public string arg;
		// an object argument ("arg": "@path" in the prefab file), inside the same prefab
		public Object argObject;

		internal void Invoke(object dynamicArg) {
			if (target == null) return;
			GameObject go = target as GameObject;
			IEnumerable<Component> cs = go != null ? go.components.ToArray() : new[] { (Component)target };
			object a = (object)argObject ?? arg ?? dynamicArg;
			foreach (Component c in cs) {
				MethodInfo m = Messages.Find(c.GetType(), method, a == null ? 0 : 1);
				if (m == null) continue;
				object[] args = m.GetParameters().Length == 0 ? new object[0] : new[] { Parse(a, m.GetParameters()[0].ParameterType) };
				Messages.Invoke(c, m, args);
				return;
			}
			Debug.LogError("no method " + method + " on " + target.name);
		}
		static object Parse(object a, Type t) {
			if (!(a is string s) || t == typeof(string)) return a;
			if (t == typeof(bool)) return bool.Parse(s);
			if (t.IsEnum) return Enum.Parse(t, s);
			return System.Convert.ChangeType(s, t, System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	[Serializable]
	public abstract partial class UnityEventBase {
		[SerializeField] internal List<PersistentCall> calls = new List<PersistentCall>();
		public int GetPersistentEventCount() { return calls.Count; }
		public string GetPersistentMethodName(int i) { return calls[i].method; }
		internal void InvokePersistent(object arg) { foreach (PersistentCall c in calls.ToArray()) c.Invoke(arg); }
	}

	[Serializable]
	public partial class UnityEvent : UnityEventBase {
		private readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() {
			InvokePersistent(null);
			foreach (UnityAction a in listeners.ToArray()) a();
		}
	}

	[Serializable]
	public partial class UnityEvent<T0> : UnityEventBase {
		private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke(T0 arg0) {
			InvokePersistent(arg0);
			foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0);
		}
	}
}

namespace UnityEngine.EventSystems {
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public partial class BaseEventData { }
	public partial class PointerEventData : BaseEventData {
		public Vector2 position;
		public GameObject pointerPress;
		/// <summary>
		/// The argument is dropped; Unity keeps it in the event data.
		/// </summary>
		public PointerEventData(EventSystem eventSystem) { }
	}
	public partial class EventSystem : UIBehaviour { public static EventSystem current; }
	public partial class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI {
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public partial class VertexHelper {
		/// <summary>
		/// Clears nothing, since this stub holds no vertices.
		/// </summary>
		public void Clear() { }
	}

	public partial class Graphic : UIBehaviour {
		public Color color = Color.white;
		public bool raycastTarget = true;
		protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
		/// <summary>
		/// Does nothing here, where Unity marks the graphic for rebuild.
		/// </summary>
		public virtual void SetAllDirty() { }
		public virtual void SetVerticesDirty() { }
	}
	public partial class MaskableGraphic : Graphic { }
	public partial class Image : MaskableGraphic {
		public Sprite sprite;
		public float fillAmount = 1f;
		public bool preserveAspect;
		/// <summary>
		/// Setting it replaces sprite itself; in Unity overrideSprite is drawn in place of sprite
		/// while sprite keeps its value.
		/// </summary>
		public Sprite overrideSprite { get { return sprite; } set { sprite = value; } }
		/// <summary>
		/// Leaves the size as it is; Unity sizes the graphic to its sprite.
		/// </summary>
		public void SetNativeSize() { }
	}
	public partial class RawImage : MaskableGraphic { public Texture texture; }
	public partial class Text : MaskableGraphic {
		public string text = "";
		public int fontSize = 14;
	}

	public partial class Selectable : UIBehaviour {
		public bool interactable = true;
	}
	public partial class Button : Selectable, IPointerClickHandler {
		[Serializable] public partial class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public void OnPointerClick(PointerEventData eventData) {
			if (isActiveAndEnabled && interactable) onClick.Invoke();
		}
	}
	public partial class Toggle : Selectable, IPointerClickHandler {
		[Serializable] public partial class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		[SerializeField] private bool m_IsOn;
		public ToggleGroup group;
		public bool isOn {
			get { return m_IsOn; }
			set {
				if (m_IsOn == value) return;
				m_IsOn = value;
				if (value && group != null) group.TurnOffOthers(this);
				onValueChanged.Invoke(value);
			}
		}
		public void OnPointerClick(PointerEventData eventData) {
			if (!isActiveAndEnabled || !interactable) return;
			if (group != null && isOn && !group.allowSwitchOff) return;
			isOn = !isOn;
		}
	}
	public partial class ToggleGroup : UIBehaviour {
		public bool allowSwitchOff;
		internal void TurnOffOthers(Toggle on) {
			foreach (Toggle t in FindToggles()) if (t != on && t.group == this) t.isOn = false;
		}
		IEnumerable<Toggle> FindToggles() {
			foreach (GameObject g in EngineLoop.AllObjects(true)) foreach (Toggle t in g.GetComponents<Toggle>()) yield return t;
		}
	}
	public partial class Slider : Selectable {
		[Serializable] public partial class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue = 0f;
		public float maxValue = 1f;
		[SerializeField] private float m_Value;
		public float value {
			get { return m_Value; }
			set {
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (v == m_Value) return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
	}
	public partial class ScrollRect : UIBehaviour { }
}
