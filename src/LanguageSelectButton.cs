/*
 * Drives one language toggle: it shows as on when its language is current, and when switched on it
 * sets that language and has the master button refresh its icon.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class LanguageSelectButton : MonoBehaviour 
{
    public Image m_LanguageIcon;
    public string m_Language = "English";
    public LanguageMasterButton m_LanguageMasterButton;

    private Toggle m_Toggle = null;

	// Use this for initialization
	void Awake ()
    {
        m_Toggle = GetComponent<Toggle>();
	}

    /// <summary>
    /// Syncs the toggle to the current language each time the button is enabled.
    /// </summary>
    void OnEnable()
    {
        if (m_Toggle)
        {
            m_Toggle.isOn = MultiLanguageManager.GetCurrentLanguage().Equals(m_Language);
        }
    }

    /// <summary>
    /// Acts only while the toggle is on; a call while it is off changes nothing.
    /// </summary>
    public void ButtonChangedState()
    {
        if(m_Toggle && m_Toggle.isOn)
        {
			MultiLanguageManager.SetLanguage(m_Language);
			if (m_LanguageMasterButton)
			{
				m_LanguageMasterButton.UpdateIconToLanguage();
			}
        }
    }
}
