// Stand-in for UnityEngine.UI.Selectable: a control that can be interactable and selected.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>Base of the controls: interactable state and selection on press.</summary>
	public class Selectable : UIBehaviour, IPointerDownHandler, ISelectHandler
	{
		[SerializeField]
		bool m_Interactable = true;

		public bool interactable
		{
			get { return m_Interactable; }
			set
			{
				if (m_Interactable == value)
				{
					return;
				}
				m_Interactable = value;
				// a control made non-interactable loses the selection, as in Unity
				if (!value && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
				{
					EventSystem.current.SetSelectedGameObject(null);
				}
			}
		}

		/// <summary>Interactable (no CanvasGroup forbids it here).</summary>
		public virtual bool IsInteractable()
		{
			return m_Interactable;
		}

		////
		//// Events
		////

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}
			if (IsInteractable() && EventSystem.current != null)
			{
				EventSystem.current.SetSelectedGameObject(gameObject, eventData);
			}
		}

		/// <summary>A selectable takes the selection (the input module keeps a press on it selected).</summary>
		public virtual void OnSelect(BaseEventData eventData)
		{
		}
	}
}
