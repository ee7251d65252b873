// Stand-in for Unity's UI: Canvas, CanvasGroup, Graphic/Image/Text, Button with onClick, UnityEvent,
// and the EventSystems pointer handlers and EventTrigger. Pointer events come from the host
// (Host.pointer); nothing is drawn or ray-cast.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public Camera worldCamera;
		public float scaleFactor = 1f;
	}
	public class CanvasGroup : Behaviour { public float alpha = 1f; public bool interactable = true, blocksRaycasts = true; }
	public class CanvasRenderer : Component { public void SetAlpha(float a) { } }
	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	public class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
	public class RangeAttribute : Attribute { public RangeAttribute(float a, float b) { } }
	public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float h) { } }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
	public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T>(T arg);

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction a) => listeners.Add(a);
		public void RemoveListener(UnityAction a) => listeners.Remove(a);
		public void RemoveAllListeners() => listeners.Clear();
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}
	public class UnityEvent<T>
	{
		readonly List<UnityAction<T>> listeners = new List<UnityAction<T>>();
		public void AddListener(UnityAction<T> a) => listeners.Add(a);
		public void RemoveListener(UnityAction<T> a) => listeners.Remove(a);
		public void RemoveAllListeners() => listeners.Clear();
		public void Invoke(T arg) { foreach (UnityAction<T> a in listeners.ToArray()) a(arg); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		public Material material;
		public Canvas canvas => GetComponentInParent<Canvas>();
		public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>();
		public RectTransform rectTransform => transform as RectTransform;
		public void CrossFadeAlpha(float a, float t, bool ignore_time_scale) => color.a = a;
	}
	public class MaskableGraphic : Graphic { public bool maskable = true; }

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Sprite sprite, overrideSprite;
		public Type type;
		public float fillAmount = 1f;
		public bool preserveAspect, fillClockwise = true;
	}
	public class RawImage : MaskableGraphic { public Texture texture; }
	public class Text : MaskableGraphic { public string text = ""; public int fontSize = 14; }

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
		public Image image => targetGraphic as Image ?? GetComponent<Image>();
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public void OnPointerClick(PointerEventData e) { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
	}

	public class Toggle : Selectable
	{
		public bool isOn;
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
	}

	public class Slider : Selectable { public float value, minValue, maxValue = 1f; }
	public class ScrollRect : Behaviour
	{
		public RectTransform content, viewport;
		public float horizontalNormalizedPosition, verticalNormalizedPosition;
		public Vector2 velocity;
		public bool horizontal = true, vertical = true, inertia = true;
	}
	public class Mask : Behaviour { public bool showMaskGraphic = true; }
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
	public class BaseEventData { }
	public class PointerEventData : BaseEventData
	{
		public Vector2 position, delta, pressPosition;
		public GameObject pointerEnter, pointerPress;
		public int clickCount = 1, pointerId = -1;
		public InputButton button;
		public enum InputButton { Left, Right, Middle }
	}

	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData e); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData e); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData e); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData e); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData e); }

	public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

	/// <summary>Receives every pointer event; entries added in code run for their event type.</summary>
	public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
	{
		public class TriggerEvent : UnityEvent<BaseEventData> { }
		public class Entry { public EventTriggerType eventID; public TriggerEvent callback = new TriggerEvent(); }
		public List<Entry> triggers = new List<Entry>();
		void run(EventTriggerType t, BaseEventData e) { foreach (Entry x in triggers) if (x.eventID == t) x.callback.Invoke(e); }
		public virtual void OnPointerEnter(PointerEventData e) => run(EventTriggerType.PointerEnter, e);
		public virtual void OnPointerExit(PointerEventData e) => run(EventTriggerType.PointerExit, e);
		public virtual void OnPointerDown(PointerEventData e) => run(EventTriggerType.PointerDown, e);
		public virtual void OnPointerUp(PointerEventData e) => run(EventTriggerType.PointerUp, e);
		public virtual void OnPointerClick(PointerEventData e) => run(EventTriggerType.PointerClick, e);
	}

	public class EventSystem : UIBehaviour { public static EventSystem current; }

	/// <summary>Sends a pointer event to the first object from the target up its parents that handles it.</summary>
	public static class ExecuteEvents
	{
		public static GameObject ExecuteHierarchy<T>(GameObject target, PointerEventData data, Action<T, PointerEventData> run) where T : IEventSystemHandler
		{
			for (Transform t = target.transform; t != null; t = t.parent)
			{
				T[] handlers = t.gameObject.GetComponents<T>();
				bool any = false;
				foreach (T h in handlers)
					if (!(h is Behaviour b) || b.isActiveAndEnabled) { Host.run(() => run(h, data)); any = true; }
				if (any) return t.gameObject;
			}
			return null;
		}
	}
}
