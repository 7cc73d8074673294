using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls its Text to the left by scrollSpeed. It wraps back to the right once the text has moved
/// fully off.
/// </summary>
public class NewsFeedTicker : MonoBehaviour {

    //-------------------------------------------

    public float scrollSpeed;

    //-------------------------------------------

    private RectTransform messageRect;
    private Vector2 messagePos;
    private float messageRect_originWidth;
    private float messageTime;
    private Text m_Text;

    //-------------------------------------------

    private void Start()
    {
        messageTime = 0f;

        m_Text = GetComponent<Text>();
        messageRect = GetComponent<Text>().rectTransform; 
    }

    //-------------------------------------------

    private void Update()
    {
        // While the text is empty the ticker does not move.
        if (!string.IsNullOrEmpty(m_Text.text))
        {
            // Wraps when the x position reaches minus twice the width. With a width of 800, it
            // resets at x <= -1600 back to x = 800.
            if (messageRect.anchoredPosition.x + messageRect_originWidth <= -messageRect_originWidth)
            {
                messageRect.anchoredPosition = new Vector2(messageRect_originWidth, 0);
                messageTime = 0;
            }
            else
            {
                // messageTime is reset to 0 on each wrap and grows between wraps. Each frame
                // moves the text by this frame's time multiplied by scrollSpeed.
                messageTime += Time.deltaTime;

                // Start from the current anchored position.
                messagePos = messageRect.anchoredPosition;

                // x 를 계산한 다음 설정해준다.
                messageRect.anchoredPosition = new Vector2(messagePos.x - (Time.deltaTime * scrollSpeed), 0);
            }
        }
    }

    //-------------------------------------------

    public void SetText(string txt)
    {
        // Before Start runs, m_Text is null, so this call does nothing.
        if (m_Text)
        {
            m_Text.text = txt;

            // fix origin width
            messageRect_originWidth = m_Text.preferredWidth;

            // 텍스트 출력이 화면보다 너무 작게 나타나면 보정
            if (messageRect_originWidth <= Screen.width - 64)
            {
                // Short text is widened to Screen.width - 48. For example, with a 1080 px screen
                // and a preferred width of 500, the width becomes 1032.
                messageRect_originWidth = Screen.width - 48;
            }

            // 텍스트 출력 위치 보정 (메시지 출력 전에 보정하면 뉴스피드 끝단에서 깨지는 버그가 있음)
            messageRect.sizeDelta = new Vector2(messageRect_originWidth, 24);
        }
    }

}
