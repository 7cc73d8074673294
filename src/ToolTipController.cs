/*
 * A scene-wide tooltip timer. ToolTip components report enter and leave through the static
 * methods, which reach the last instance to wake, and Update shows the panel once the pointer has
 * rested on one key for the stored delay.
 */
using UnityEngine;

public class ToolTipController : MonoBehaviour
{
	
	private static ToolTipController m_Instance;

	public ToolTipPanel 	m_ToolTipPanel;
	
	private string 			m_Key = string.Empty;
	
	private float 			m_DelayTimer;
	
	private void Awake()
	{
		m_Instance = this;
		// Update stays off until the first Enter turns it on.
		enabled = false;
	}

	private void Update()
	{
		float delay = PersistentDataManager.GetData().TooltipDelayGet();
		
		// A stored delay at or above the maximum turns tooltips off.
		if(delay < GlobalDefines.DISPLAY_TOOLTIP_DELAY_MAX)
		{
			if(!string.IsNullOrEmpty(m_Key))
			{
				// Once the timer passes the delay it stops growing, so the panel is set only when
				// the delay is reached. With a delay of 0.5, that is the first frame the timer
				// reaches 0.5.
				if(m_DelayTimer <= delay)
				{ 
					m_DelayTimer += Time.unscaledDeltaTime;
					
					if(m_DelayTimer >= delay && m_ToolTipPanel)
					{
						m_ToolTipPanel.SetTooltipTextKey(m_Key);
					}
				}
			}
		}
	}
	
	private void Enter(string TooltipKey)
	{
		// Re-entering the same key keeps the running timer. A new key restarts it, hides the
		// panel and lets Update run the timer.
		if(m_Key.Equals(TooltipKey) == false)
		{
			m_DelayTimer = 0;
			m_Key = TooltipKey;
			enabled = true;

			if(m_ToolTipPanel)
			{
				m_ToolTipPanel.SetTooltipTextKey(null);
			}
		}
	}
	
	private void Leave(string TooltipKey)
	{
		// Only the key being timed is cleared, so a late leave from a previous element does not
		// hide the current tooltip.
		if(m_Key.Equals(TooltipKey))
		{
			m_Key = string.Empty;
			
			if(m_ToolTipPanel)
			{
				m_ToolTipPanel.SetTooltipTextKey(null);
			}
		}
	}
	
	public static void ToolTipEnter(ToolTip tt)
	{
		if(m_Instance && tt)
		{
			m_Instance.Enter(tt.m_MLTKey);
		}
	}
	
	public static void ToolTipLeave(ToolTip tt)
	{
		if(m_Instance && tt)
		{
			m_Instance.Leave(tt.m_MLTKey);
		}
	}
}
