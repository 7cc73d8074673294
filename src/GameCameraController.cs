using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The level camera. It looks along +z at the z = 0 plane; its distance from the plane is the
/// zoom. The player pans it (drag, keys) and zooms it (scroll wheel, pinch); dialogs and the
/// victory sequence move it on their own.
/// </summary>
public class GameCameraController : MonoBehaviour
{
	public Camera m_EMPCamera;							// extra camera the EMP shockwave renders with

	public float m_ZoomMin = 15.0f;						// closest distance to the plane
	public float m_ZoomMax = 90.0f;						// farthest distance from the plane
	public float m_ZoomSpeed = 20.0f;					// distance change per unit of zoom input
	public float m_ScrollSpeed = 30.0f;					// key scroll speed, world units per second at zoom 1
	public float m_PanLimit = 60.0f;					// the camera stays within this many units of the origin
	public float m_VictorySplineTime = 9.0f;			// scaled seconds of the victory fly-by

	protected static GameCameraController m_Instance = null;

	private const float DEFAULT_DISTANCE = 40.0f;
	private const float DRAG_THRESHOLD = 10.0f;			// pixels the pointer must move before a press becomes a drag

	protected float m_DefaultDistance;					// the distance at zoom 1
	protected Vector3 m_Position;						// the camera position without shake

	// Lerp
	protected bool m_bLerping;
	protected Vector3 m_LerpFrom;
	protected Vector3 m_LerpTo;
	protected float m_LerpTimer;

	// Shake
	protected float m_ShakeTimer;
	protected float m_ShakeDuration;
	protected float m_ShakeMagnitude;

	// Drag
	protected bool m_bPointerDragActive;
	protected bool m_bDragging;
	protected Vector2 m_PressPosition;
	protected Vector2 m_LastDragPosition;

	// Victory
	protected bool m_bVictorySpline;
	protected float m_VictoryTimer;
	protected Vector3 m_VictoryP0;
	protected Vector3 m_VictoryP1;
	protected Vector3 m_VictoryP2;

	////
	//// General Unity callbacks
	////
	void Awake()
	{
		m_Instance = this;

		m_Position = transform.position;
		m_DefaultDistance = (m_Position.z < 0.0f) ? -m_Position.z : DEFAULT_DISTANCE;
		m_Position.z = -m_DefaultDistance;
		transform.position = m_Position;
	}

	void OnDestroy()
	{
		if (m_Instance == this)
		{
			m_Instance = null;
		}
	}

	void Update()
	{
		// The filtered touch values change only here, once per frame.
		InputManager.UpdateInputSmoothing();

		if (m_bVictorySpline)
		{
			UpdateVictorySpline();
		}
		else
		{
			if (!LevelManager.IsGamePaused())
			{
				UpdatePlayerInput();
			}

			if (m_bLerping)
			{
				UpdateLerp();
			}
		}

		if (m_ShakeTimer > 0.0f)
		{
			m_ShakeTimer -= Time.unscaledDeltaTime;
		}
	}

	void LateUpdate()
	{
		Vector3 pos = m_Position;

		// The shake fades out over its duration.
		if (m_ShakeTimer > 0.0f && m_ShakeDuration > 0.0f)
		{
			float strength = m_ShakeMagnitude * (m_ShakeTimer / m_ShakeDuration);
			pos.x += Random.Range(-1.0f, 1.0f) * strength;
			pos.y += Random.Range(-1.0f, 1.0f) * strength;
		}

		transform.position = pos;
	}

	////
	//// External functions
	////

	/// <summary>
	/// False when the pointer release ends a camera drag, or while the victory fly-by runs, so
	/// that dragging the view does not also select what is under the pointer.
	/// </summary>
	public static bool IsWorldClickAllowed()
	{
		if (m_Instance)
		{
			return !m_Instance.m_bDragging && !m_Instance.m_bVictorySpline;
		}
		return true;
	}

	public static void LerpToStation()
	{
		Vector3 target = Vector3.zero;
		GameObject station = GameObject.Find("SpaceStation");
		if (station != null)
		{
			target = station.transform.position;
		}

		StartCameraLerp(target, 1.0f);
	}

	/// <summary>
	/// Moves the camera over GlobalDefines.CAMERA_LERP_TIME real seconds to look at position.
	/// A zoom of 1 is the level's starting distance; 0.5 is half of it.
	/// </summary>
	public static void StartCameraLerp(Vector3 position, float zoom)
	{
		if (m_Instance && !m_Instance.m_bVictorySpline)
		{
			m_Instance.m_bLerping = true;
			m_Instance.m_LerpTimer = 0.0f;
			m_Instance.m_LerpFrom = m_Instance.m_Position;
			m_Instance.m_LerpTo = new Vector3(position.x, position.y, -m_Instance.m_DefaultDistance * zoom);
		}
	}

	public static void StartCameraShake(float duration, float magnitude)
	{
		if (m_Instance && duration > 0.0f)
		{
			// A weaker shake does not cut a stronger one short.
			if (m_Instance.m_ShakeTimer <= 0.0f || magnitude >= m_Instance.m_ShakeMagnitude)
			{
				m_Instance.m_ShakeDuration = duration;
				m_Instance.m_ShakeTimer = duration;
				m_Instance.m_ShakeMagnitude = magnitude;
			}
		}
	}

	/// <summary>
	/// The end-of-level fly-by: in to the station, then out and to the side, over
	/// m_VictorySplineTime scaled seconds. Player camera control stops for good.
	/// </summary>
	public static void StartCameraVictorySpline()
	{
		if (m_Instance)
		{
			Vector3 station = Vector3.zero;
			GameObject stationObj = GameObject.Find("SpaceStation");
			if (stationObj != null)
			{
				station = stationObj.transform.position;
			}

			float dist = m_Instance.m_DefaultDistance;
			m_Instance.m_bVictorySpline = true;
			m_Instance.m_bLerping = false;
			m_Instance.m_VictoryTimer = 0.0f;
			m_Instance.m_VictoryP0 = m_Instance.m_Position;
			m_Instance.m_VictoryP1 = new Vector3(station.x, station.y, -dist * 0.5f);
			m_Instance.m_VictoryP2 = new Vector3(station.x + dist * 0.25f, station.y + dist * 0.15f, -dist * 1.5f);
		}
	}

	////
	//// Helper functions
	////
	protected void UpdatePlayerInput()
	{
		bool bBuilding = GameUIManager.IsBuildObjectActive();

		// Return to the station
		if (InputManager.GetReturnCameraPressed())
		{
			LerpToStation();
		}

		// Zoom
		float zoomDelta = InputManager.GetZoomDelta();
		if (zoomDelta != 0.0f)
		{
			m_bLerping = false;
			float dist = Mathf.Clamp(-m_Position.z - zoomDelta * m_ZoomSpeed, m_ZoomMin, m_ZoomMax);
			m_Position.z = -dist;
		}

		// Key scroll, faster when zoomed out
		float zoomCoef = -m_Position.z / m_DefaultDistance;
		float scrollX = InputManager.GetHorizontalScrollDelta();
		float scrollY = InputManager.GetVerticalScrollDelta();
		if (scrollX != 0.0f || scrollY != 0.0f)
		{
			m_bLerping = false;
			m_Position.x += scrollX * m_ScrollSpeed * zoomCoef * Time.unscaledDeltaTime;
			m_Position.y += scrollY * m_ScrollSpeed * zoomCoef * Time.unscaledDeltaTime;
		}

		// Drag: the primary pointer once it moved past the threshold (not while placing a
		// structure), or the right or middle button at once.
		Vector2 pointer = InputManager.GetPrimaryPointerPosition();
		if (InputManager.GetPrimaryPointerPressed() || InputManager.GetRightButtonPressed() || InputManager.GetMiddleButtonPressed())
		{
			m_bDragging = false;
			m_bPointerDragActive = !bBuilding && !IsPointerOverUI();
			m_PressPosition = pointer;
			m_LastDragPosition = pointer;
		}

		bool bDown = InputManager.GetPrimaryPointerIsDown() || InputManager.GetRightButtonIsDown() || InputManager.GetMiddleButtonIsDown();
		if (bDown && m_bPointerDragActive && !bBuilding)
		{
			if (!m_bDragging)
			{
				bool bOtherButton = InputManager.GetRightButtonIsDown() || InputManager.GetMiddleButtonIsDown();
				if (bOtherButton || (pointer - m_PressPosition).magnitude > DRAG_THRESHOLD)
				{
					m_bDragging = true;
				}
			}

			if (m_bDragging && pointer != m_LastDragPosition)
			{
				m_bLerping = false;
				Vector3 from = Utils.ScreenPosToWorldPos(m_LastDragPosition);
				Vector3 to = Utils.ScreenPosToWorldPos(pointer);
				m_Position.x += from.x - to.x;
				m_Position.y += from.y - to.y;
			}
			m_LastDragPosition = pointer;
		}
		else if (!bDown)
		{
			m_bPointerDragActive = false;
		}

		m_Position.x = Mathf.Clamp(m_Position.x, -m_PanLimit, m_PanLimit);
		m_Position.y = Mathf.Clamp(m_Position.y, -m_PanLimit, m_PanLimit);
	}

	protected bool IsPointerOverUI()
	{
		return EventSystem.current != null && EventSystem.current.currentSelectedGameObject != null;
	}

	protected void UpdateLerp()
	{
		m_LerpTimer += Time.unscaledDeltaTime;
		float t = Mathf.Clamp01(m_LerpTimer / GlobalDefines.CAMERA_LERP_TIME);
		// Eases in and out.
		t = t * t * (3.0f - 2.0f * t);
		m_Position = Vector3.Lerp(m_LerpFrom, m_LerpTo, t);

		if (m_LerpTimer >= GlobalDefines.CAMERA_LERP_TIME)
		{
			m_bLerping = false;
		}
	}

	protected void UpdateVictorySpline()
	{
		m_VictoryTimer += Time.deltaTime;
		float t = Mathf.Clamp01(m_VictoryTimer / m_VictorySplineTime);
		t = t * t * (3.0f - 2.0f * t);

		// Quadratic Bezier through the three points.
		Vector3 a = Vector3.Lerp(m_VictoryP0, m_VictoryP1, t);
		Vector3 b = Vector3.Lerp(m_VictoryP1, m_VictoryP2, t);
		m_Position = Vector3.Lerp(a, b, t);
	}
}
