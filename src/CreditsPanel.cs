/*
 * Scrolls the credits upward at scrollSpeed units per second and, once they pass 1.75 times 544
 * (952), jumps them back to -1280 so they loop.
 */
using UnityEngine;

public class CreditsPanel : MonoBehaviour
{
    public float scrollSpeed;
    private RectTransform messageRect;
    private Vector2 messagePos;


	private float messageRect_originHeight;
    private float messageTime;


    void Start()
    {
		messageTime = 0f;
		messageRect = GetComponent<RectTransform>();
		messageRect_originHeight = 544f;
    }


    void Update()
    {
        if (messageRect.anchoredPosition.y >= messageRect_originHeight * 1.75f)
        {
			messageRect.anchoredPosition = new Vector2(0f, -1280f);
			messageTime = 0f;
        }
        else
        {
            messageTime += Time.deltaTime;

			messagePos = messageRect.anchoredPosition;
            // Each frame moves the text up by this frame's time multiplied by scrollSpeed.
            messageRect.anchoredPosition = new Vector2(0, messagePos.y + Time.deltaTime * scrollSpeed);
        }
    }
}
