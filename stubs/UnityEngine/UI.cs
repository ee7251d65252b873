// Stand-in for Unity's UI: Canvas, Graphic/Image, Button with onClick, UnityEvent,
// and the EventSystems pointer handlers and EventTrigger. Pointer events come from the host
// (Host.pointer); nothing is drawn or ray-cast.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public class Canvas : Behaviour { }
	public class HideInInspector : Attribute { }
	public class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
	public class RangeAttribute : Attribute { public RangeAttribute(float a, float b) { } }
	public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float h) { } }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction a) => listeners.Add(a);
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public Material material;
	}
	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public void OnPointerClick(PointerEventData e) { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData e); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData e); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData e); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData e); }

	/// <summary>The base of a script that takes pointer events; here it does nothing itself.</summary>
	public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
	{
		public virtual void OnPointerEnter(PointerEventData e) { }
		public virtual void OnPointerExit(PointerEventData e) { }
		public virtual void OnPointerClick(PointerEventData e) { }
	}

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
