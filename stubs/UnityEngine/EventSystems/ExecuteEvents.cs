// Stand-in for UnityEngine.EventSystems.ExecuteEvents: sends an event to the handlers on an object.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	/// <summary>Sends events to the components of an object that implement the handler interface.</summary>
	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static readonly EventFunction<IPointerEnterHandler> pointerEnterHandler = (h, d) => h.OnPointerEnter((PointerEventData)d);
		public static readonly EventFunction<IPointerExitHandler> pointerExitHandler = (h, d) => h.OnPointerExit((PointerEventData)d);
		public static readonly EventFunction<IPointerDownHandler> pointerDownHandler = (h, d) => h.OnPointerDown((PointerEventData)d);
		public static readonly EventFunction<IPointerUpHandler> pointerUpHandler = (h, d) => h.OnPointerUp((PointerEventData)d);
		public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (h, d) => h.OnPointerClick((PointerEventData)d);
		public static readonly EventFunction<IInitializePotentialDragHandler> initializePotentialDrag = (h, d) => h.OnInitializePotentialDrag((PointerEventData)d);
		public static readonly EventFunction<IBeginDragHandler> beginDragHandler = (h, d) => h.OnBeginDrag((PointerEventData)d);
		public static readonly EventFunction<IDragHandler> dragHandler = (h, d) => h.OnDrag((PointerEventData)d);
		public static readonly EventFunction<IEndDragHandler> endDragHandler = (h, d) => h.OnEndDrag((PointerEventData)d);
		public static readonly EventFunction<IDropHandler> dropHandler = (h, d) => h.OnDrop((PointerEventData)d);
		public static readonly EventFunction<ISelectHandler> selectHandler = (h, d) => h.OnSelect(d);
		public static readonly EventFunction<IDeselectHandler> deselectHandler = (h, d) => h.OnDeselect(d);

		/// <summary>The enabled handlers of type T on the object, in component order.</summary>
		static List<T> GetHandlers<T>(GameObject target) where T : IEventSystemHandler
		{
			List<T> handlers = new List<T>();
			if (target == null || !target.activeInHierarchy)
			{
				return handlers;
			}
			foreach (Component c in target.GetComponents<Component>())
			{
				if (!(c is T))
				{
					continue;
				}
				Behaviour b = c as Behaviour;
				if (b != null && !b.isActiveAndEnabled)
				{
					continue;
				}
				handlers.Add((T)(object)c);
			}
			return handlers;
		}

		/// <summary>Runs functor on every handler of type T on target; true when there was one.</summary>
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			List<T> handlers = GetHandlers<T>(target);
			for (int i = 0; i < handlers.Count; i++)
			{
				try
				{
					functor(handlers[i], eventData);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			return handlers.Count > 0;
		}

		/// <summary>Sends the event to the first object up the hierarchy that handles it; that object or null.</summary>
		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
		{
			GameObject handler = GetEventHandler<T>(root);
			if (handler != null)
			{
				Execute(handler, eventData, callbackFunction);
			}
			return handler;
		}

		public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler
		{
			return GetHandlers<T>(go).Count > 0;
		}

		/// <summary>The object itself or its nearest parent that handles T, or null.</summary>
		public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
		{
			if (root == null)
			{
				return null;
			}
			Transform t = root.transform;
			while (t != null)
			{
				if (CanHandleEvent<T>(t.gameObject))
				{
					return t.gameObject;
				}
				t = t.parent;
			}
			return null;
		}
	}
}
