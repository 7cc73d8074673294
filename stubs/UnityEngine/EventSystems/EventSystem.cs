// Stand-in for UnityEngine.EventSystems.EventSystem: the selection, the UI raycasts and the input module's per-frame run.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Holds the selected object and lets its input module turn the pointer into UI events each frame.
	/// The last enabled EventSystem is current.
	/// </summary>
	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> m_EventSystems = new List<EventSystem>();

		[SerializeField]
		int m_DragThreshold = 10;

		GameObject m_CurrentSelected;
		BaseInputModule m_CurrentInputModule;
		bool m_SelectionGuard;

		public static EventSystem current
		{
			get { return m_EventSystems.Count > 0 ? m_EventSystems[0] : null; }
		}

		public int pixelDragThreshold
		{
			get { return m_DragThreshold; }
		}

		public GameObject currentSelectedGameObject
		{
			get { return m_CurrentSelected; }
		}

		////
		//// Selection
		////

		/// <summary>Selects the object: the old one gets Deselect, the new one Select.</summary>
		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			if (m_SelectionGuard)
			{
				Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
				return;
			}
			m_SelectionGuard = true;
			if (selected == m_CurrentSelected)
			{
				m_SelectionGuard = false;
				return;
			}
			ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
			m_CurrentSelected = selected;
			ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
			m_SelectionGuard = false;
		}

		public void SetSelectedGameObject(GameObject selected)
		{
			SetSelectedGameObject(selected, new BaseEventData(this));
		}

		////
		//// Raycasts
		////

		/// <summary>The UI objects under the pointer from every enabled raycaster, topmost first.</summary>
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			BaseRaycaster[] raycasters = BaseRaycaster.s_Raycasters.ToArray();
			// higher sorting order first: the canvas drawn last is hit first
			Array.Sort(raycasters, (a, b) => b.sortOrderPriority.CompareTo(a.sortOrderPriority));
			foreach (BaseRaycaster r in raycasters)
			{
				if (r != null && r.IsActive())
				{
					r.Raycast(eventData, raycastResults);
				}
			}
		}

		////
		//// Lifecycle
		////

		protected override void OnEnable()
		{
			base.OnEnable();
			m_EventSystems.Add(this);
		}

		protected override void OnDisable()
		{
			m_EventSystems.Remove(this);
			base.OnDisable();
		}

		/// <summary>Lets the first active input module on this object process the pointer (none: no UI input).</summary>
		protected virtual void Update()
		{
			if (current != this)
			{
				return;
			}
			if (m_CurrentInputModule == null || !m_CurrentInputModule.IsActive())
			{
				m_CurrentInputModule = null;
				foreach (BaseInputModule module in GetComponents<BaseInputModule>())
				{
					if (module.IsActive())
					{
						m_CurrentInputModule = module;
						break;
					}
				}
			}
			if (m_CurrentInputModule != null)
			{
				m_CurrentInputModule.Process();
			}
		}
	}
}
