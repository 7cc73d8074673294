/*
 * Positions and fills the single tooltip box. A null or empty key hides it, and any other key
 * shows it above the pointer with that key's localized text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ToolTipPanel : MonoBehaviour
{
	public UnityEngine.UI.Text 	m_TooltipText;
	
	private GameObject 			m_GO;
	
	private RectTransform 		m_RectTransform;
	
	private Camera 				m_UICam;

	private void Awake()
	{
		m_GO = gameObject;
		m_RectTransform = GetComponent<RectTransform>();
		m_UICam = Camera.main;

		// The box starts hidden.
		SetTooltipTextKey(null);
	}
	
	public bool IsShown()
	{
		return m_GO.activeSelf;
	}
	
	public void SetTooltipTextKey(string key)
	{
		if(string.IsNullOrEmpty(key))
		{
			if(m_GO.activeSelf)
			{
				m_GO.SetActive(false);
			}
		}
		else
		{
			if(!m_GO.activeSelf)
			{
				m_GO.SetActive(true);
			}
			
			if(m_UICam && m_RectTransform)
			{
				Vector2 uiPoint = m_UICam.ScreenToViewportPoint(InputManager.GetPrimaryPointerPosition());
				
				// Position the tooltip above the cursor position.
				uiPoint.y += 0.08f;
				
				// Try to keep the tooltip from going off the edge of the screen!
				uiPoint.x = Mathf.Clamp(uiPoint.x, 0.1f, 0.9f);
				// For example, a pointer at viewport (0.95, 0.90) becomes (0.95, 0.98) after the
				// lift and (0.90, 0.925) after clamping.
				uiPoint.y = Mathf.Clamp(uiPoint.y, 0.075f, 0.925f);
					
				// Equal min and max anchors pin the box to that fraction of its parent rectangle.
				m_RectTransform.anchorMin = uiPoint;
				m_RectTransform.anchorMax = uiPoint;
				
				if(m_TooltipText)
				{
					m_TooltipText.text = MultiLanguageManager.GetString(key);
				}
			}
		}
	}
}
