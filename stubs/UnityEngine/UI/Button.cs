// Stand-in for UnityEngine.UI.Button: a control whose click runs onClick.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>A push button: a left click while it is active and interactable runs onClick.</summary>
	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField]
		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
		}

		void Press()
		{
			if (!IsActive() || !IsInteractable())
			{
				return;
			}
			m_OnClick.Invoke();
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}
			Press();
		}
	}
}
