/*
 * A build menu button with an optional highlight and a drag hint that shows for a set number of
 * seconds. The time is unscaled, so the hint still times out while Time.timeScale is zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIBuildButton : MonoBehaviour
{
	public Image 	m_Icon;
	public Animator m_IconAnimator;
	public Text		m_ItemName;
	public Text		m_Price;
	public Button 	m_Button;
	
	public GameObject	m_Highlight;
	
	public GameObject	m_DragAnim;
	
	private float		m_DragAnimTimer;

	private void Awake()
	{
		SetHightlight(false);
		
		if(m_DragAnim)
		{
			m_DragAnim.SetActive(false);
		}
	}
	
	private void Update()
	{
		// The timer only counts down while positive, so the hint is hidden once, on the frame the
		// timer crosses zero.
		if(m_DragAnimTimer > 0)
		{
			m_DragAnimTimer -= Time.unscaledDeltaTime;
			
			if(m_DragAnimTimer <= 0)
			{
				if(m_DragAnim)
				{
					m_DragAnim.SetActive(false);
				}
			}
		}
	}
	
	public void SetHightlight(bool bOn)
	{
		if(m_Highlight)
		{
			m_Highlight.SetActive(bOn);
		}
	}

	public void PlayDragAnim(float time = 5)
	{
		m_DragAnimTimer = time;
		if(m_DragAnim)
		{
			m_DragAnim.SetActive(true);
		}
	}
}
