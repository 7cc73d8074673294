/*
 * Sets a master button's icon to match the current language by finding it among the
 * LanguageSelectButton children of a given parent, which are collected once in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageMasterButton : MonoBehaviour
{
    public GameObject m_LanguageSelectButtonParent;
    public Image m_Icon;

    LanguageSelectButton[] m_LangSelectButtons = null;

    void Awake()
    {
        if (m_LanguageSelectButtonParent)
        {
            m_LangSelectButtons = m_LanguageSelectButtonParent.GetComponentsInChildren<LanguageSelectButton>();
        }
    }

    void Start()
    {
        UpdateIconToLanguage();
    }

    /// <summary>
    /// Copies the sprite from the first child button whose language string equals the current one;
    /// the icon stays unchanged when nothing matches or the parent or icon is unset.
    /// </summary>
    public void UpdateIconToLanguage()
    {
        if (m_LangSelectButtons != null && m_Icon != null)
        {
            string lang = MultiLanguageManager.GetCurrentLanguage();
            foreach (LanguageSelectButton lsb in m_LangSelectButtons)
            {
                if (lsb != null)
                {
                    if (lsb.m_Language.Equals(lang))
                    {
                        m_Icon.sprite = lsb.m_LanguageIcon.sprite;
                        break;
                    }
                }
            }
        }
    }
}
