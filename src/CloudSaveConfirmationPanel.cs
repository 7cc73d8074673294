/*
 * Modal message shown by CloudSavePanel, either as a yes/no question whose answer goes back to
 * that panel through ConfirmationPanelResult, or as an OK-only notice that just closes.
 */
using UnityEngine;
using UnityEngine.UI;


public class CloudSaveConfirmationPanel : MonoBehaviour 
{
	public Text m_Text;
	public GameObject m_YesButton;
	public GameObject m_NoButton;
	public GameObject m_OKButton;

	public CloudSavePanel m_CloudSavePanel;


	public void Hide()
	{
		gameObject.SetActive (false);
	}

	public void SetProperties(string txt, bool okActive)
	{
		gameObject.SetActive (true);

		if (m_Text)
		{
			m_Text.text = txt;
		}

		// Buttons are switched only when all three are assigned; otherwise their previous states
		// remain.
		if (m_YesButton != null && m_NoButton != null && m_OKButton != null)
		{
			if (okActive)
			{
				m_OKButton.SetActive (true);
				m_YesButton.SetActive (false);
				m_NoButton.SetActive (false);
			}
			else
			{
				m_OKButton.SetActive (false);
				m_YesButton.SetActive (true);
				m_NoButton.SetActive (true);
			}
		}
	}

	public void YesButtonPressed()
	{
		if (m_CloudSavePanel) {
			m_CloudSavePanel.ConfirmationPanelResult (true);
		}
		gameObject.SetActive (false);
	}

	public void NoButtonPressed()
	{
		if (m_CloudSavePanel) {
			m_CloudSavePanel.ConfirmationPanelResult (false);
		}
		gameObject.SetActive (false);
	}

	/// <summary>
	/// The OK-only mode reports nothing back to the owner panel.
	/// </summary>
	public void OKButtonPressed()
	{
		gameObject.SetActive (false);
	}
}
