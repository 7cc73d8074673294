/*
 * Wraps Unity input so game code asks for pointer, button, zoom and scroll state in one place. It
 * returns false or zero for mouse-only buttons on mobile and ignores the primary pointer while
 * several fingers touch. On mobile, touch position and two-finger pinch distance are smoothed in
 * static fields that only UpdateInputSmoothing changes, so it has to run each frame before
 * GetPrimaryPointerPosition and GetZoomDelta are read, or those return stale values.
 */
using UnityEngine;

public static class InputManager
{
	/// <summary>
	/// Smoothed single-touch position, reset to the raw touch on the frame a finger lands.
	/// </summary>
	static private Vector2 m_FilteredValue = Vector2.zero;
	static private float m_FilteredZoomMagnitude = 0.0f;
	/// <summary>
	/// Change in the filtered pinch distance over the last smoothing update.
	/// </summary>
	static private float m_FilteredZoomDelta = 0.0f;
	
	private const float TOUCH_INTERVAL = 1.0f / 60.0f;
	
	/// <summary>
	/// Each update moves the filtered value about 28% of the way toward the raw input: a filtered x
	/// of 100 and a touch at 200 give 127.78.
	/// </summary>
	private const float TOUCH_FILTER_FACTOR = 0.2777778f; // 1.0 = no filtering
	
	/// <summary>
	/// With two fingers this returns the smoothed pinch change scaled by sensitivity, but zero on
	/// the frame either finger lands, since the filter was just reset there. Any other touch count
	/// gives zero, and desktop reads the scroll wheel axis.
	/// </summary>
	public static float GetZoomDelta()
	{
		if(Application.isMobilePlatform)
		{
			if(Input.touchCount == 2)
			{
				Touch firstTouch = Input.GetTouch(0);
				Touch secondTouch = Input.GetTouch(1);
				
				if(firstTouch.phase == TouchPhase.Began || secondTouch.phase == TouchPhase.Began)
				{
					return 0.0f;
				}
				
				return m_FilteredZoomDelta * GlobalDefines.CONTROLS_MOBILE_TOUCH_ZOOM_SENSITIVITY;
			}
		}
		else
		{
			return Input.GetAxis("Mouse ScrollWheel");
		}
		
		return 0.0f;
	}

	public static bool GetPrimaryPointerPressed()
	{
		if(Application.isMobilePlatform && Input.touchCount > 1)
		{
			return false;
		}
		// With zero or one touch this falls back to mouse button 0, which Unity also drives from
		// touches when mouse simulation is on.
		return Input.GetMouseButtonDown(0);
	}
	
	
	public static bool GetPrimaryPointerReleased()
	{
		if(Application.isMobilePlatform && Input.touchCount > 1)
		{
			return false;
		}
		return Input.GetMouseButtonUp(0);
	}
	
	
	public static bool GetPrimaryPointerIsDown()
	{
		if(Application.isMobilePlatform && Input.touchCount > 1)
		{
			return false;
		}

		return Input.GetMouseButton(0);
	}

	
	/// <summary>
	/// Only a single touch uses the filtered value; zero or several touches on mobile fall back to
	/// Input.mousePosition.
	/// </summary>
	public static Vector2 GetPrimaryPointerPosition()
	{
		if(Application.isMobilePlatform && Input.touchCount == 1)
		{
			Touch first = Input.GetTouch(0);
			
			// Disable filter if finger just began pressing
			if(first.phase == TouchPhase.Began)
			{
				return first.position;
			}
			
			return m_FilteredValue;
		}
		
		return Input.mousePosition;
	}
	
	
	public static bool IsPrimaryPointerInWindow()
	{
		if(Application.isMobilePlatform)
		{
			return true;
		}
		
		// Ignore clicks on parts of the window. This is primarily to
		// ignore attempted drag-resize operations when browser-hosted.
		return new Rect(0, 0, Screen.width, Screen.height).Contains(Input.mousePosition);
	}

	
	public static bool GetRightButtonPressed()
	{
		if(Application.isMobilePlatform)
		{
			return false;
		}
		return Input.GetMouseButtonDown(1);
	}
	

	public static bool GetRightButtonReleased()
	{
		if(Application.isMobilePlatform)
		{
			return false;
		}
		return Input.GetMouseButtonUp(1);
	}
	
	
	public static bool GetRightButtonIsDown()
	{
		if(Application.isMobilePlatform)
		{
			return false;
		}

		return Input.GetMouseButton(1);
	}

	
	public static bool GetMiddleButtonPressed()
	{
		if(Application.isMobilePlatform)
		{
			return false;
		}
		return Input.GetMouseButtonDown(2);
	}

	
	public static bool GetMiddleButtonReleased()
	{
		if(Application.isMobilePlatform)
		{
			return false;
		}
		return Input.GetMouseButtonUp(2);
	}
	
	
	public static bool GetMiddleButtonIsDown()
	{
		if(Application.isMobilePlatform)
		{
			return false;
		}

		return Input.GetMouseButton(2);
	}

	
	/// <summary>
	/// True only on the frame the named button is released; each name must exist as an axis in the
	/// project's input settings.
	/// </summary>
	public static bool GetReturnCameraPressed()
	{
		return Input.GetButtonUp("Return Camera");
	}

	
	public static bool GetCancelPressed()
	{
		return Input.GetButtonUp("Cancel");
	}

	
	public static bool GetGameSpeedPressed()
	{
		return Input.GetButtonUp("Game Speed");
	}
	
	public static float GetHorizontalScrollDelta()
	{
		float deltaX = Input.GetAxis("Horizontal");
		return deltaX;
	}

	
	public static float GetVerticalScrollDelta()
	{
		float deltaY = Input.GetAxis("Vertical");
		return deltaY;
	}
	
	
	public static void UpdateInputSmoothing()
	{
		if(Application.isMobilePlatform)
		{
			if(Input.touchCount == 1)
			{
				Touch first = Input.GetTouch(0);

				if(first.phase == TouchPhase.Began)
				{
					m_FilteredValue = first.position;
				}
				else
				{
					m_FilteredValue = Vector2.Lerp(m_FilteredValue, first.position, TOUCH_FILTER_FACTOR);
				}
			}

			if(Input.touchCount == 2)
			{
				Touch first = Input.GetTouch(0);
				Touch second = Input.GetTouch(1);

				float magnitude = (first.position - second.position).magnitude;
				
				if(second.phase == TouchPhase.Began || first.phase == TouchPhase.Began)
				{
					// Restarts from the raw distance with no delta, so a new pinch does not jump
					// from the previous pinch's distance.
					m_FilteredZoomMagnitude = magnitude;
					m_FilteredZoomDelta = 0.0f;
				}
				else
				{
					// Example: a filtered distance of 100 with fingers now 190 apart gives 125, so
					// the delta is 25 and the stored distance becomes 125.
					float filteredMagnitude = Mathf.Lerp(m_FilteredZoomMagnitude, magnitude, TOUCH_FILTER_FACTOR);
					m_FilteredZoomDelta = filteredMagnitude - m_FilteredZoomMagnitude;
					m_FilteredZoomMagnitude = filteredMagnitude;
				}
			}
		}
	}
}
