/*
 * Shows a localized error text for a given number of seconds of unscaled time, then hides its own
 * GameObject.
 */
using UnityEngine;

public class ErrorPanel : MonoBehaviour
{
	public MLTText	m_ErrorText;

	private float	m_DisplayTimer;
	
	private void Update()
	{
		// Update runs only while the object is active, so the countdown only advances while the
		// error is shown.
		m_DisplayTimer -= Time.unscaledDeltaTime;

		if(m_DisplayTimer <= 0)
		{
			SetActive(false);
		}
	}
	
	public void SetActive(bool active)
	{
		gameObject.SetActive(active);
	}
	
	public void ShowError(string mltKey, float time = 5)
	{
		SetActive(true);
		m_ErrorText.SetTextKey(mltKey);
		m_DisplayTimer = time;
	}
}
