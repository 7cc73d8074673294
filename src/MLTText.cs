using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits beside a Text and shows the string of m_TextKey in the current language. It shows it anew
/// when enabled, when the key is set and when the language changes.
/// </summary>
public class MLTText : MonoBehaviour
{
	public string m_TextKey;

	private Text m_Text = null;

	void OnEnable()
	{
		Refresh();
	}

	public void SetTextKey(string key)
	{
		m_TextKey = key;
		Refresh();
	}

	/// <summary>
	/// Writes the key's string into the Text. An empty key leaves the Text as it is.
	/// </summary>
	public void Refresh()
	{
		if (m_Text == null)
		{
			m_Text = GetComponent<Text>();
		}
		if (m_Text && !string.IsNullOrEmpty(m_TextKey))
		{
			m_Text.text = MultiLanguageManager.GetString(m_TextKey);
		}
	}
}
