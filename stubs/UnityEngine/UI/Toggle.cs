// Stand-in for UnityEngine.UI.Toggle and ToggleGroup: on/off controls, one-of-many in a group.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// An on/off switch. Setting isOn to a new value fires onValueChanged (as in Unity); a click
	/// flips it. In a group, turning on turns the group's others off.
	/// </summary>
	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		public Graphic graphic;

		[SerializeField]
		ToggleGroup m_Group;
		[SerializeField]
		bool m_IsOn;

		public ToggleEvent onValueChanged = new ToggleEvent();

		public ToggleGroup group
		{
			get { return m_Group; }
			set
			{
				SetToggleGroup(value, true);
			}
		}

		public bool isOn
		{
			get { return m_IsOn; }
			set { Set(value, true); }
		}

		/// <summary>Sets the value without firing onValueChanged.</summary>
		public void SetIsOnWithoutNotify(bool value)
		{
			Set(value, false);
		}

		void Set(bool value, bool sendCallback)
		{
			if (m_IsOn == value)
			{
				return;
			}
			m_IsOn = value;
			if (m_Group != null && m_Group.isActiveAndEnabled && IsActive())
			{
				if (m_IsOn || !m_Group.AnyTogglesOn())
				{
					m_IsOn = true;
					m_Group.NotifyToggleOn(this, sendCallback);
				}
			}
			if (sendCallback)
			{
				onValueChanged.Invoke(m_IsOn);
			}
		}

		void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
		{
			if (m_Group != null)
			{
				m_Group.UnregisterToggle(this);
			}
			if (setMemberValue)
			{
				m_Group = newGroup;
			}
			if (newGroup != null && IsActive())
			{
				newGroup.RegisterToggle(this);
			}
			if (newGroup != null && m_IsOn && IsActive())
			{
				newGroup.NotifyToggleOn(this, true);
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			SetToggleGroup(m_Group, false);
		}

		protected override void OnDisable()
		{
			SetToggleGroup(null, false);
			base.OnDisable();
		}

		void InternalToggle()
		{
			if (!IsActive() || !IsInteractable())
			{
				return;
			}
			isOn = !isOn;
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}
			InternalToggle();
		}
	}

	/// <summary>Keeps exactly one of its toggles on.</summary>
	public class ToggleGroup : UIBehaviour
	{
		List<Toggle> m_Toggles = new List<Toggle>();

		/// <summary>Turns the group's other toggles off (their events fire when sendCallback).</summary>
		public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
		{
			foreach (Toggle t in m_Toggles.ToArray())
			{
				if (t == toggle)
				{
					continue;
				}
				if (sendCallback)
				{
					t.isOn = false;
				}
				else
				{
					t.SetIsOnWithoutNotify(false);
				}
			}
		}

		public void UnregisterToggle(Toggle toggle)
		{
			m_Toggles.Remove(toggle);
		}

		public void RegisterToggle(Toggle toggle)
		{
			if (!m_Toggles.Contains(toggle))
			{
				m_Toggles.Add(toggle);
			}
		}

		public bool AnyTogglesOn()
		{
			foreach (Toggle t in m_Toggles)
			{
				if (t.isOn)
				{
					return true;
				}
			}
			return false;
		}
	}
}
