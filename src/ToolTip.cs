/*
 * Makes a UI element report pointer enter and exit to ToolTipController under its text key.
 * m_TTActive keeps those reports paired.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ToolTip : MonoBehaviour
{
	
	public string m_MLTKey;
	
	private bool m_TTActive;
	
	private void Start()
	{
		// Reuses an existing EventTrigger or adds one, then appends entries so any triggers
		// already on it stay.
		var trigger = GetComponent<EventTrigger>();
		
		if(trigger == null)
		{
			trigger = gameObject.AddComponent<EventTrigger>();
		}
		
		var entryEnter = new EventTrigger.Entry();
		entryEnter.eventID = EventTriggerType.PointerEnter;
		entryEnter.callback.AddListener((data) => { OnTooltipEnter(); });
		trigger.triggers.Add (entryEnter);
		
		var entryExit = new EventTrigger.Entry();
		entryExit.eventID = EventTriggerType.PointerExit;
		entryExit.callback.AddListener((data) => { OnTooltipExit(); });
		trigger.triggers.Add (entryExit);
	}
	
	/// <summary>
	/// Sending a leave on destroy and on disable stops a tooltip staying up after a hovered element
	/// goes away.
	/// </summary>
	private void OnDestroy()
	{
		OnTooltipExit();
	}
	
	private void OnDisable()
	{
		OnTooltipExit();
	}

	private void OnTooltipEnter()
	{
		if(!m_TTActive)
		{
			m_TTActive = true;
			ToolTipController.ToolTipEnter(this);
		}
	}
	
	private void OnTooltipExit()
	{
		if(m_TTActive)
		{
			m_TTActive = false;
			ToolTipController.ToolTipLeave(this);
		}
	}
}
