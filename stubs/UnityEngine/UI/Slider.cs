// Stand-in for UnityEngine.UI.Slider: a value between min and max that the pointer drags.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// A value clamped to minValue..maxValue (rounded when wholeNumbers); a change fires
	/// onValueChanged. A press or drag sets it from the pointer's place along the slider's rect.
	/// </summary>
	public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler
	{
		public enum Direction
		{
			LeftToRight = 0,
			RightToLeft = 1,
			BottomToTop = 2,
			TopToBottom = 3
		}

		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField]
		RectTransform m_FillRect;
		[SerializeField]
		RectTransform m_HandleRect;
		[SerializeField]
		Direction m_Direction = Direction.LeftToRight;
		[SerializeField]
		float m_MinValue = 0f;
		[SerializeField]
		float m_MaxValue = 1f;
		[SerializeField]
		bool m_WholeNumbers;
		[SerializeField]
		protected float m_Value;
		[SerializeField]
		SliderEvent m_OnValueChanged = new SliderEvent();

		public RectTransform fillRect
		{
			get { return m_FillRect; }
			set { m_FillRect = value; }
		}

		public RectTransform handleRect
		{
			get { return m_HandleRect; }
			set { m_HandleRect = value; }
		}

		public Direction direction
		{
			get { return m_Direction; }
			set { m_Direction = value; }
		}

		public float minValue
		{
			get { return m_MinValue; }
			set
			{
				if (m_MinValue != value)
				{
					m_MinValue = value;
					Set(m_Value, true);
				}
			}
		}

		public float maxValue
		{
			get { return m_MaxValue; }
			set
			{
				if (m_MaxValue != value)
				{
					m_MaxValue = value;
					Set(m_Value, true);
				}
			}
		}

		public bool wholeNumbers
		{
			get { return m_WholeNumbers; }
			set
			{
				if (m_WholeNumbers != value)
				{
					m_WholeNumbers = value;
					Set(m_Value, true);
				}
			}
		}

		public virtual float value
		{
			get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; }
			set { Set(value, true); }
		}

		public float normalizedValue
		{
			get
			{
				return Mathf.InverseLerp(m_MinValue, m_MaxValue, value);
			}
			set { this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value); }
		}

		public SliderEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		public virtual void SetValueWithoutNotify(float input)
		{
			Set(input, false);
		}

		float ClampValue(float input)
		{
			float newValue = Mathf.Clamp(input, m_MinValue, m_MaxValue);
			if (m_WholeNumbers)
			{
				newValue = Mathf.Round(newValue);
			}
			return newValue;
		}

		protected virtual void Set(float input, bool sendCallback)
		{
			float newValue = ClampValue(input);
			if (m_Value == newValue)
			{
				return;
			}
			m_Value = newValue;
			if (sendCallback)
			{
				m_OnValueChanged.Invoke(newValue);
			}
		}

		////
		//// Pointer
		////

		void UpdateDrag(PointerEventData eventData)
		{
			RectTransform rt = transform as RectTransform;
			Vector2 local;
			if (rt == null || !RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, eventData.position, null, out local))
			{
				return;
			}
			Rect r = rt.rect;
			bool horizontal = m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft;
			float size = horizontal ? r.width : r.height;
			if (size <= 0f)
			{
				return;
			}
			float v = Mathf.Clamp01(horizontal ? (local.x - r.xMin) / size : (local.y - r.yMin) / size);
			if (m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom)
			{
				v = 1f - v;
			}
			normalizedValue = v;
		}

		public override void OnPointerDown(PointerEventData eventData)
		{
			if (!IsActive() || !IsInteractable() || eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}
			base.OnPointerDown(eventData);
			UpdateDrag(eventData);
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			if (!IsActive() || !IsInteractable() || eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}
			UpdateDrag(eventData);
		}

		public virtual void OnInitializePotentialDrag(PointerEventData eventData)
		{
			eventData.useDragThreshold = false;
		}
	}
}
