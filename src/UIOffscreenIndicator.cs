/*
 * Keeps a UI arrow at the screen edge, pointing toward this object, while the object is off
 * screen. Start spawns the arrow from GameUIManager, tints it and hides it. Update, throttled by a
 * timer, projects the object to screen space and clips the centre-to-object line against a
 * rectangle inset by BORDER_SIZE. It places and rotates the arrow at that point, and hides it
 * while the object is visible. OnDestroy removes the arrow.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIOffscreenIndicator : MonoBehaviour
{
	public Color	m_Color		= Color.white;
	
	private GameObject m_ArrowUIObject;
	private RectTransform m_RectTrans;
	private RectTransform m_ParentRectTrans;
	private Camera m_Camera;
    private Transform m_MyTransform;
    private float m_UpdateTimer;
    private const float BORDER_SIZE = 30f;

    void Start()
	{
		m_Camera = Camera.main;
        m_MyTransform = this.transform;
        m_ArrowUIObject = GameUIManager.SpawnUIArrowObject();
		if (m_ArrowUIObject != null)
		{
			m_RectTrans = m_ArrowUIObject.GetComponent<RectTransform>();
			m_ParentRectTrans = m_ArrowUIObject.transform.parent.GetComponent<RectTransform>();
			Image image = m_ArrowUIObject.GetComponent<Image>();
			if (image != null)
			{
                image.color = m_Color;
			}
			m_ArrowUIObject.SetActive(false);
		}
	}

    void Update()
    {
		if (LevelManager.IsPrologue())
			return;
		Utils.ProfilerStartSample("UpdateUIOffscreenIndicator");
		// The timer starts at 0, so the first pass runs at once. Adding the interval rather than
		// resetting the timer keeps the average rate steady when frames are long.
		m_UpdateTimer -= Time.deltaTime;
		if (m_UpdateTimer <= 0f)
		{
			if (m_ArrowUIObject != null && m_RectTrans != null)
			{
				Vector2 locOnScreen;
				Vector3 screenPos;
				screenPos = m_Camera.WorldToScreenPoint(m_MyTransform.position);
				// If the position is behind the camera, invert it
				if (screenPos.z < 0.0f)
				{
					// Without this flip about the screen centre a point behind the camera projects
					// mirrored and the arrow would point the opposite way.
					screenPos.x = Screen.width - screenPos.x;
					screenPos.y = Screen.height - screenPos.y;
				}
				locOnScreen = new Vector2(screenPos.x, screenPos.y);
				if (locOnScreen.x < 0.0f || locOnScreen.x > Screen.width || locOnScreen.y < 0.0f || locOnScreen.y > Screen.height)
				{
					if (!m_ArrowUIObject.activeSelf)
					{
						m_ArrowUIObject.SetActive(true);
					}

					Vector2[] linePts = new Vector2[4];
					linePts[0] = new Vector2(BORDER_SIZE, BORDER_SIZE);
					linePts[1] = new Vector2(Screen.width - BORDER_SIZE, BORDER_SIZE);
					linePts[2] = new Vector2(Screen.width - BORDER_SIZE, Screen.height - BORDER_SIZE);
					linePts[3] = new Vector2(BORDER_SIZE, Screen.height - BORDER_SIZE);
					// Screen.width is an int, so the centre truncates: a width of 1081 gives 540.
					Vector2 screenCenter = new Vector2(Screen.width / 2, Screen.height / 2);
					Vector2 intersectionPoint = locOnScreen;
					for (int i = 0; i < 4; ++i)
					{
						Vector2 isect;
						int nextIndex = (i == 3) ? 0 : i + 1;
						if (Utils.DoLinesIntersect(screenCenter, locOnScreen, linePts[i], linePts[nextIndex], out isect))
						{
							intersectionPoint = isect;
							break;
						}
					}
					// No edge was crossed, so the arrow falls back to the raw off-screen point.
					if (intersectionPoint == locOnScreen)
					{
						Debug.Log("UI Arrow Position Error!");
					}

					Vector2 locPosOnScreen;
					// Converts to the parent's local space using m_Camera, so that
					// anchoredPosition lands on the screen point.
					RectTransformUtility.ScreenPointToLocalPointInRectangle(m_ParentRectTrans, intersectionPoint, m_Camera, out locPosOnScreen);
					m_RectTrans.anchoredPosition = locPosOnScreen;
					Vector2 posNorm = locOnScreen - screenCenter;
					// The angle is measured from the screen centre with 0 degrees pointing right,
					// so a target straight above gives 90.
					float angDeg = Mathf.Atan2(posNorm.y, posNorm.x) * Mathf.Rad2Deg;
                    m_RectTrans.localRotation = Quaternion.Euler(0.0f, 0.0f, angDeg);

                }
				else
				{
					if (m_ArrowUIObject.activeSelf)
					{
						m_ArrowUIObject.SetActive(false);
					}
				}
			}
			m_UpdateTimer += GlobalDefines.UI_OFFSCREEN_INDICATOR_UPDATE;
		}
		Utils.ProfilerEndSample();
	}

	void OnDestroy()
	{
		// The arrow was spawned for this indicator in Start, so it is destroyed along with it.
		if (m_ArrowUIObject)
		{
			GameObject.Destroy(m_ArrowUIObject);
			m_ArrowUIObject = null;
		}
	}

}
