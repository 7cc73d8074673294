// Stand-in for UnityEngine.EventSystems' input modules: turn the mouse pointer into UI events.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	/// <summary>Base of the input modules; the event system calls Process once a frame.</summary>
	[RequireComponent(typeof(EventSystem))]
	public abstract class BaseInputModule : UIBehaviour
	{
		protected List<RaycastResult> m_RaycastResultCache = new List<RaycastResult>();

		protected EventSystem eventSystem
		{
			get { return GetComponent<EventSystem>(); }
		}

		public abstract void Process();

		/// <summary>The topmost hit (the list is sorted topmost first).</summary>
		protected static RaycastResult FindFirstRaycast(List<RaycastResult> candidates)
		{
			for (int i = 0; i < candidates.Count; i++)
			{
				if (candidates[i].gameObject != null)
				{
					return candidates[i];
				}
			}
			return new RaycastResult();
		}

		/// <summary>
		/// Sends Exit to the hovered objects that are not above newEnterTarget and Enter to those of
		/// newEnterTarget and its parents that were not hovered yet.
		/// </summary>
		protected void HandlePointerExitAndEnter(PointerEventData currentPointerData, GameObject newEnterTarget)
		{
			List<GameObject> chain = new List<GameObject>();
			for (Transform t = newEnterTarget != null ? newEnterTarget.transform : null; t != null; t = t.parent)
			{
				chain.Add(t.gameObject);
			}
			for (int i = currentPointerData.hovered.Count - 1; i >= 0; i--)
			{
				GameObject go = currentPointerData.hovered[i];
				if (!chain.Contains(go))
				{
					currentPointerData.hovered.RemoveAt(i);
					ExecuteEvents.Execute(go, currentPointerData, ExecuteEvents.pointerExitHandler);
				}
			}
			currentPointerData.pointerEnter = newEnterTarget;
			for (int i = chain.Count - 1; i >= 0; i--)
			{
				if (!currentPointerData.hovered.Contains(chain[i]))
				{
					currentPointerData.hovered.Add(chain[i]);
					ExecuteEvents.Execute(chain[i], currentPointerData, ExecuteEvents.pointerEnterHandler);
				}
			}
		}

		/// <summary>A press on something that is not the selection (or on nothing) clears the selection.</summary>
		protected void DeselectIfSelectionChanged(GameObject currentOverGo, BaseEventData pointerEvent)
		{
			GameObject selectHandlerGO = ExecuteEvents.GetEventHandler<ISelectHandler>(currentOverGo);
			if (selectHandlerGO != eventSystem.currentSelectedGameObject)
			{
				eventSystem.SetSelectedGameObject(null, pointerEvent);
			}
		}
	}

	/// <summary>
	/// The mouse as the pointer (left button): enter/exit, down/up/click, drag and selection, as
	/// Unity's standalone module does.
	/// </summary>
	public class StandaloneInputModule : BaseInputModule
	{
		PointerEventData m_Pointer;
		Vector2 m_LastPosition;

		/// <summary>
		/// Unity's standalone module also sends UpdateSelected to the selected object every frame
		/// and handles keyboard move, submit and cancel, touches and scrolling, none of which this
		/// stub does.
		/// </summary>
		public override void Process()
		{
			EventSystem es = eventSystem;
			if (m_Pointer == null)
			{
				m_Pointer = new PointerEventData(es);
				m_LastPosition = Input.mousePosition;
			}
			PointerEventData data = m_Pointer;
			Vector2 pos = Input.mousePosition;
			data.delta = pos - m_LastPosition;
			data.position = pos;
			m_LastPosition = pos;
			// Only the left mouse button is tracked, through a single pointer record; Unity's
			// module keeps separate pointer data for the left, right and middle buttons and
			// processes all three.
			data.button = PointerEventData.InputButton.Left;

			es.RaycastAll(data, m_RaycastResultCache);
			RaycastResult hit = FindFirstRaycast(m_RaycastResultCache);
			m_RaycastResultCache.Clear();
			GameObject currentOverGo = hit.gameObject;

			if (Input.GetMouseButtonDown(0))
			{
				ProcessPress(data, currentOverGo);
			}
			if (Input.GetMouseButtonUp(0))
			{
				ProcessRelease(data, currentOverGo);
			}
			if (data.pointerEnter != currentOverGo)
			{
				HandlePointerExitAndEnter(data, currentOverGo);
			}
			ProcessDrag(data);
		}

		void ProcessPress(PointerEventData data, GameObject currentOverGo)
		{
			data.eligibleForClick = true;
			data.delta = Vector2.zero;
			data.dragging = false;
			data.pressPosition = data.position;

			DeselectIfSelectionChanged(currentOverGo, data);

			if (data.pointerEnter != currentOverGo)
			{
				HandlePointerExitAndEnter(data, currentOverGo);
			}

			GameObject newPressed = ExecuteEvents.ExecuteHierarchy(currentOverGo, data, ExecuteEvents.pointerDownHandler);
			if (newPressed == null)
			{
				newPressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(currentOverGo);
			}
			float time = Time.unscaledTime;
			if (newPressed == data.lastPress && time - data.clickTime < 0.3f)
			{
				data.clickCount++;
			}
			else
			{
				data.clickCount = 1;
			}
			data.clickTime = time;
			data.pointerPress = newPressed;

			data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(currentOverGo);
			if (data.pointerDrag != null)
			{
				ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.initializePotentialDrag);
			}
		}

		void ProcessRelease(PointerEventData data, GameObject currentOverGo)
		{
			ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);

			GameObject pointerUpHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(currentOverGo);
			if (data.pointerPress != null && data.pointerPress == pointerUpHandler && data.eligibleForClick)
			{
				ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerClickHandler);
			}
			else if (data.pointerDrag != null && data.dragging)
			{
				ExecuteEvents.ExecuteHierarchy(currentOverGo, data, ExecuteEvents.dropHandler);
			}

			data.eligibleForClick = false;
			data.pointerPress = null;

			if (data.pointerDrag != null && data.dragging)
			{
				ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
			}
			data.dragging = false;
			data.pointerDrag = null;

			if (currentOverGo != data.pointerEnter)
			{
				HandlePointerExitAndEnter(data, null);
				HandlePointerExitAndEnter(data, currentOverGo);
			}
		}

		void ProcessDrag(PointerEventData data)
		{
			if (data.pointerDrag == null || !Input.GetMouseButton(0))
			{
				return;
			}
			if (!data.dragging && (data.pressPosition - data.position).sqrMagnitude >= eventSystem.pixelDragThreshold * eventSystem.pixelDragThreshold)
			{
				ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
				data.dragging = true;
			}
			if (data.dragging && data.IsPointerMoving())
			{
				// leaving the pressed object cancels its click
				if (data.pointerPress != data.pointerDrag)
				{
					ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
					data.eligibleForClick = false;
					data.pointerPress = null;
				}
				ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
			}
		}
	}
}
