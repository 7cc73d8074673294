/*
 * Draws a full-screen color overlay every OnGUI and animates that color toward a target with at
 * most one fade coroutine at a time. Starting a fade or setting the color directly stops any
 * running fade, and the stopped fade's callback never runs. When a fade completes, the optional
 * callback is invoked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GlobalFullscreenFader : MonoBehaviour
{
    private Color m_ScreenColor = Color.black;

	private Coroutine m_FadeCoroutine;

	private static GlobalFullscreenFader m_Instance;

	////
	//// General Unity callbacks
	////
	void Awake()
	{
		if (m_Instance == null)
		{
			m_Instance = this;
		}
	}
	
	void Update()
	{
	}
	
	void OnGUI()
	{
        // Once a fade to Color.clear finishes, no overlay is drawn at all.
        if (m_ScreenColor != Color.clear)
        {
            Utils.UIDrawFullScreenOverlay(m_ScreenColor);
        }
	}

	private IEnumerator FadeCoroutine(Color endColor, float time, OnFullScreenFadeFinished finishedCB)
	{
		// The fade starts from the current color, so an interrupted fade continues from its
		// partway color.
		Color startColor = m_ScreenColor;

		if (startColor != endColor)
		{
			float currentTime = 0.0f;
			// If time is zero or negative, the loop is skipped and the color jumps straight to
			// endColor.
			while (currentTime < time)
			{
				currentTime += Time.deltaTime;
				// Lerp clamps t above 1. For example, time 0.5 with 0.1 s frames gives t = 0.2,
				// 0.4 … 1.0.
				m_ScreenColor = Color.Lerp(startColor, endColor, currentTime / time);

				yield return null;
			}
		}

		m_ScreenColor = endColor;

		// The handle is cleared before the callback, so the callback can safely start a new fade.
		m_FadeCoroutine = null;
		if (finishedCB != null)
		{
			finishedCB.Invoke();
		}
	}

    public delegate void OnFullScreenFadeFinished();

	////
	//// External functions
	////
    public static void StartFade(Color endColor, float time, OnFullScreenFadeFinished finishedCB = null)
	{
		if (m_Instance.m_FadeCoroutine != null)
		{
			m_Instance.StopCoroutine(m_Instance.m_FadeCoroutine);
		}

		m_Instance.m_FadeCoroutine = m_Instance.StartCoroutine(m_Instance.FadeCoroutine(endColor, time, finishedCB));
	}

    public static void SetScreenColor(Color col)
    {
        if (m_Instance.m_FadeCoroutine != null)
        {
            m_Instance.StopCoroutine(m_Instance.m_FadeCoroutine);
            m_Instance.m_FadeCoroutine = null;
        }

        m_Instance.m_ScreenColor = col;
    }
}
