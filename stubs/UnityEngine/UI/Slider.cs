// Stand-in for UnityEngine.UI.Slider: a value between min and max that the pointer drags.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// A value clamped to minValue..maxValue (rounded when wholeNumbers); a change fires
	/// onValueChanged. A press or drag sets it from the pointer's place along the slider's rect, left to right.
	/// </summary>
	public class Slider : Selectable, IDragHandler
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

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
			// No visuals follow a change here. Unity's Slider also calls UpdateVisuals to move its
			// fill and handle rects.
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
			// Maps the pointer over the slider's own rect, always left to right. Unity maps it
			// over the handle or fill container rect along the slider's direction, and does
			// nothing when neither is set.
			RectTransform rt = transform as RectTransform;
			Vector2 local;
			if (rt == null || !RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, eventData.position, null, out local))
			{
				return;
			}
			Rect r = rt.rect;
			float size = r.width;
			if (size <= 0f)
			{
				return;
			}
			normalizedValue = Mathf.Clamp01((local.x - r.xMin) / size);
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
	}
}
