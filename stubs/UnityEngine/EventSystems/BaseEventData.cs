// Stand-in for UnityEngine.EventSystems' event data: what a handler is told about the event.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	/// <summary>Data of an event: the event system it came from and its selection.</summary>
	public class BaseEventData
	{
		protected readonly EventSystem m_EventSystem;
		bool m_Used;
		GameObject m_Selected;

		public BaseEventData(EventSystem eventSystem)
		{
			m_EventSystem = eventSystem;
		}

		public bool used
		{
			get { return m_Used; }
		}

		public void Use()
		{
			m_Used = true;
		}

		public void Reset()
		{
			m_Used = false;
		}

		public BaseInputModule currentInputModule
		{
			get { return m_EventSystem != null ? m_EventSystem.currentInputModule : null; }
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

	/// <summary>A move direction from the keys or a pad.</summary>
	public enum MoveDirection
	{
		Left,
		Up,
		Right,
		Down,
		None
	}

	/// <summary>Data of a move event.</summary>
	public class AxisEventData : BaseEventData
	{
		public Vector2 moveVector;
		public MoveDirection moveDir;

		public AxisEventData(EventSystem eventSystem) : base(eventSystem)
		{
			moveDir = MoveDirection.None;
		}
	}

	/// <summary>Data of a pointer event: where, which button, and the objects it went to.</summary>
	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left = 0,
			Right = 1,
			Middle = 2
		}

		public GameObject pointerEnter;
		public GameObject lastPress;
		public GameObject rawPointerPress;
		public GameObject pointerDrag;
		public RaycastResult pointerCurrentRaycast;
		public RaycastResult pointerPressRaycast;
		public List<GameObject> hovered = new List<GameObject>();
		public bool eligibleForClick;
		public int pointerId;
		public Vector2 position;
		public Vector2 delta;
		public Vector2 pressPosition;
		public float clickTime;
		public int clickCount;
		public Vector2 scrollDelta;
		public bool useDragThreshold = true;
		public bool dragging;
		public InputButton button;

		GameObject m_PointerPress;

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
			pointerId = -1;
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
		public BaseRaycaster module;
		public float distance;
		public int index;
		public int depth;
		public int sortingOrder;
		public Vector3 worldPosition;
		public Vector2 screenPosition;

		public bool isValid
		{
			get { return module != null && gameObject != null; }
		}

		public void Clear()
		{
			gameObject = null;
			module = null;
			distance = 0f;
			index = 0;
			depth = 0;
			sortingOrder = 0;
		}
	}
}
