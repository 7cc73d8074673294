using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Floating bar that follows a world Transform. It is shown while m_Timer is positive. SetBarCoef
/// keeps it up for at least m_DisplayTime seconds, and SetBarForceDisplay(true) keeps it up for
/// 9999 seconds.
/// </summary>
public class UIBar : MonoBehaviour
{
	public enum Type
	{
		Normal,
		Timer,
		Resource,
	}
	
	protected Transform					m_Anchor;
	protected Vector3					m_Offset = Vector3.zero;
	
	protected Vector2					m_UIOffset = Vector2.zero;

	protected float						m_Timer;
	protected float						m_DisplayTime = 1f;
	
	protected float						m_BarCoef = 1.0f;
	
	// UI
	protected Camera					m_Camera;
	protected GameObject				m_BarUIObject;
	protected Image						m_BGObject;
	protected Image						m_FGObject;
	
	protected GameObject				m_PowerIcon;
	protected GameObject				m_PowerChargeIcon;
	protected GameObject				m_PowerDrainIcon;
	
	protected RectTransform				m_RectTrans;	
	protected RectTransform				m_CanvasRectTrans;

	protected Vector2					m_OldScreenPos;
	
	protected Type						m_Type;

	protected bool						m_PowerIconOn;
	protected bool						m_PowerChargeIconOn;
	protected bool						m_PowerDrainIconOn;
	
	void Update()
	{
		// Bars are neither counted down nor moved during the prologue.
		if(LevelManager.IsPrologue())
			return ;
			
		if(m_Timer > 0)
		{
			m_Timer -= Time.deltaTime;
			if(m_Timer < 0)
			{
				m_Timer = 0;
			}
		}
		
		UpdateObjects(false);
	}
	
	void OnDestroy()
	{
		if(m_BarUIObject)
		{
			Destroy(m_BarUIObject);
			m_BarUIObject = null;
		}
	}
	
	public void SetBarType(Type type)
	{
		// A new UI object is spawned only when the type changes or none exists. Any old one is
		// destroyed first.
		if(m_Type != type || m_BarUIObject == null)
		{
			// Delete any existing versions.
			if(m_BarUIObject)
			{
				Destroy(m_BarUIObject);
				m_BarUIObject = null;
			}
			
			m_BarUIObject = GameUIManager.SpawnUIBar(type);
			if(m_BarUIObject)
			{
				m_Type = type;
				
				m_Camera = Camera.main;
				
				m_RectTrans = m_BarUIObject.GetComponent<RectTransform>();
				
				// BarBackground and BarForeground are required children. The power icons are
				// optional and stay null when missing.
				m_BGObject = m_BarUIObject.transform.Find("BarBackground").GetComponent<Image>();
				m_FGObject = m_BarUIObject.transform.Find("BarForeground").GetComponent<Image>();
				
				Transform t;
				
				t = m_BarUIObject.transform.Find("powerIcon");
				m_PowerIcon = (t == null) ? null : t.gameObject;

				t = m_BarUIObject.transform.Find("statusCharge");
				m_PowerChargeIcon = (t == null) ? null : t.gameObject;

				t = m_BarUIObject.transform.Find("statusDrain");
				m_PowerDrainIcon = (t == null) ? null : t.gameObject;
				
				// The bar's parent is used as the canvas for the screen-to-local conversion.
				m_CanvasRectTrans = m_BarUIObject.transform.parent.GetComponent<RectTransform>();
				
				// With no timer running this hides the bar. It appears on a later Update once
				// m_Timer is positive.
				UpdateObjects(true);
				
				m_BarUIObject.SetActive(false);
				// The next Update places and shows the new bar even if the anchor has not moved.
				m_OldScreenPos = Vector2.zero;
			}
		}
	}

	public void SetOffset(Vector3 offset)
	{
		m_Offset = offset;
	}
	
	public void SetUIOffset(Vector2 offset)
	{
		m_UIOffset = offset;
	}
	
	/// <summary>
	/// Multiplies the current size, so repeated calls compound. For example, scale (2,1) applied
	/// twice makes the width four times larger. Applies to Normal bars only.
	/// </summary>
	public void SetNormalBarScale(Vector2 scale)
	{
		if(m_Type == Type.Normal)
		{
			Vector2 sizedelta = m_RectTrans.sizeDelta;
			sizedelta.x *= scale.x;
			sizedelta.y *= scale.y;
			m_RectTrans.sizeDelta = sizedelta;
		}
	}
	
	// Which object this UI is following.
	public void SetAnchorObject(Transform obj)
	{
		m_Anchor = obj;
	}

	public void SetBarCoef(float newCoef)
	{
		m_BarCoef = newCoef;
		// Only ever lengthens the timer, so a longer or forced display is not cut short.
		if(m_Timer < m_DisplayTime)
		{
			m_Timer = m_DisplayTime;
		}
	}
	
	public void SetBarCoefNoDisplay(float newCoef)
	{
		m_BarCoef = newCoef;
	}
	
	public void SetBarForceDisplay(bool bOn)
	{
		if(bOn)
		{
			m_Timer = 9999;
		}
		else
		{
			m_Timer = m_DisplayTime;
		}
	}
	
	public void SetBGColor(Color col)
	{
		// Background alpha is always 192/255, about 75%, whatever alpha is passed.
		col.a = 192f / 255f;
		m_BGObject.color = col;
	}
	
	public void SetFGColor(Color col)
	{
		m_FGObject.color = col;
	}
	
	public bool IsActive()
	{
		return m_Timer > 0;
	}
	
	public void SetPowerIcon(bool on)
	{
		m_PowerIconOn = on;
	}

	public void SetPowerChargeIcon(bool on)
	{
		m_PowerChargeIconOn = on;
	}

	public void SetPowerDrainIcon(bool on)
	{
		m_PowerDrainIconOn = on;
	}

	protected void UpdateObjects(bool bForce)
	{
		if(m_BarUIObject)
		{
			if(IsActive())
			{
				if(m_Anchor)
				{
					// Take the object world position and convert it to canvas space.
					
					// Calculate the point based on the object position plus the offset
					Vector2 vpoint = RectTransformUtility.WorldToScreenPoint(m_Camera, m_Anchor.position + m_Offset);
					
					// Only apply these to the bar UI if it has changed.
					if(bForce || m_OldScreenPos.x != vpoint.x || m_OldScreenPos.y != vpoint.y)
					{		
						// Don't show if the point is off the canvas.
						bool bContained = RectTransformUtility.RectangleContainsScreenPoint(m_CanvasRectTrans, vpoint, m_Camera);
						// The bar is only active when the anchor projects inside the canvas rect.
						if(bContained != m_BarUIObject.activeSelf)
						{
							m_BarUIObject.SetActive(bContained);
						}
						
						if(bContained)
						{
							// Calculate the new point based on if the canvas is scaled or not.
							Vector2 newpoint;
							RectTransformUtility.ScreenPointToLocalPointInRectangle(m_CanvasRectTrans, vpoint, m_Camera, out newpoint);
							
							// m_UIOffset is in canvas-local units and is added after the
							// conversion.
							newpoint += m_UIOffset;
							
							// Move the UI position to the new point.
							m_RectTrans.anchoredPosition = newpoint;
						}

						// Remembering the point lets unchanged frames skip the projection work
						// above.
						m_OldScreenPos = vpoint;
					}

					// Only do these if the bar is actually active on screen.
					if(m_BarUIObject.activeSelf)
					{
						// Update the bar coef on the UI.
						if(m_FGObject.fillAmount != m_BarCoef)
						{
							m_FGObject.fillAmount = m_BarCoef;
						}
		
		
						// Toggle on and off the power icon if it's been changed.
						if(m_PowerIcon && m_PowerIcon.activeSelf != m_PowerIconOn)
						{
							m_PowerIcon.SetActive(m_PowerIconOn);
						}
						// Toggle on and off the charge icon if it's been changed.
						if(m_PowerChargeIcon && m_PowerChargeIcon.activeSelf != m_PowerChargeIconOn)
						{
							m_PowerChargeIcon.SetActive(m_PowerChargeIconOn);
						}
						// Toggle on and off the drain icon if it's been changed.
						if(m_PowerDrainIcon && m_PowerDrainIcon.activeSelf != m_PowerDrainIconOn)
						{
							m_PowerDrainIcon.SetActive(m_PowerDrainIconOn);
						}
					}
				}
			}
			else
			{
				// Hide the UI bar object if not needed.
				if(m_BarUIObject.activeSelf)
				{
					m_BarUIObject.SetActive(false);
				}
				// Resetting the cached point makes the next visible frame reposition the bar even
				// if the anchor has not moved.
				m_OldScreenPos = Vector2.zero;
			}
		}
	}
}
