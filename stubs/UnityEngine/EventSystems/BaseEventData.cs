// Stand-in for UnityEngine.EventSystems' event data: what a handler is told about the event.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	/// <summary>Data of an event: the event system it came from and its selection.</summary>
	public class BaseEventData
	{
		protected readonly EventSystem m_EventSystem;
		GameObject m_Selected;

		public BaseEventData(EventSystem eventSystem)
		{
			m_EventSystem = eventSystem;
		}

		/// <summary>The event system's selected object (setting it selects the object).</summary>
		public GameObject selectedObject
		{
			get { return m_EventSystem != null ? m_EventSystem.currentSelectedGameObject : m_Selected; }
			set
			{
				if (m_EventSystem != null)
				{
					m_EventSystem.SetSelectedGameObject(value, this);
				}
				else
				{
					m_Selected = value;
				}
			}
		}
	}

	/// <summary>Data of a pointer event: where, which button, and the objects it went to.</summary>
	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left = 0
		}

		public GameObject pointerEnter;
		public GameObject lastPress;
		public GameObject pointerDrag;
		public List<GameObject> hovered = new List<GameObject>();
		public bool eligibleForClick;
		public Vector2 position;
		public Vector2 delta;
		public Vector2 pressPosition;
		public float clickTime;
		public int clickCount;
		public bool dragging;
		public InputButton button;

		GameObject m_PointerPress;

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}

		public GameObject pointerPress
		{
			get { return m_PointerPress; }
			set
			{
				if (m_PointerPress != value)
				{
					lastPress = m_PointerPress;
					m_PointerPress = value;
				}
			}
		}

		public bool IsPointerMoving()
		{
			return delta.sqrMagnitude > 0f;
		}
	}

	/// <summary>One graphic hit by a raycast, topmost first.</summary>
	public struct RaycastResult
	{
		public GameObject gameObject;
		public int depth;
	}
}
