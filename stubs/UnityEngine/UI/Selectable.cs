// Stand-in for UnityEngine.UI.Selectable: a control that can be interactable and selected.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>Base of the controls: interactable state, selection on press, hover and press state.</summary>
	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
	{
		public enum Transition
		{
			None = 0,
			ColorTint = 1,
			SpriteSwap = 2,
			Animation = 3
		}

		[SerializeField]
		bool m_Interactable = true;
		[SerializeField]
		Transition m_Transition = Transition.ColorTint;
		[SerializeField]
		Graphic m_TargetGraphic;

		bool m_IsPointerInside;
		bool m_IsPointerDown;
		bool m_HasSelection;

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

		public Transition transition
		{
			get { return m_Transition; }
			set { m_Transition = value; }
		}

		public Graphic targetGraphic
		{
			get { return m_TargetGraphic; }
			set { m_TargetGraphic = value; }
		}

		public Image image
		{
			get { return m_TargetGraphic as Image; }
			set { m_TargetGraphic = value; }
		}

		/// <summary>Interactable, and no enclosing CanvasGroup forbids interaction.</summary>
		public virtual bool IsInteractable()
		{
			return m_Interactable && CanvasGroup.Allows(transform, false);
		}

		protected bool IsPressed()
		{
			return IsActive() && IsInteractable() && m_IsPointerInside && m_IsPointerDown;
		}

		protected bool IsHighlighted()
		{
			return IsActive() && IsInteractable() && (m_IsPointerInside || m_HasSelection);
		}

		/// <summary>Makes this the event system's selected object.</summary>
		public virtual void Select()
		{
			if (EventSystem.current == null || EventSystem.current.alreadySelecting)
			{
				return;
			}
			EventSystem.current.SetSelectedGameObject(gameObject);
		}

		protected override void OnDisable()
		{
			m_IsPointerInside = false;
			m_IsPointerDown = false;
			m_HasSelection = false;
			base.OnDisable();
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
			m_IsPointerDown = true;
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left)
			{
				m_IsPointerDown = false;
			}
		}

		public virtual void OnPointerEnter(PointerEventData eventData)
		{
			m_IsPointerInside = true;
		}

		public virtual void OnPointerExit(PointerEventData eventData)
		{
			m_IsPointerInside = false;
		}

		public virtual void OnSelect(BaseEventData eventData)
		{
			m_HasSelection = true;
		}

		public virtual void OnDeselect(BaseEventData eventData)
		{
			m_HasSelection = false;
		}
	}
}
