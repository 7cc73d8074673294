/*
 * Shows IAP progress text and, when the flow ends, an OK button; the stored result goes to
 * ShopManager only when OK is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopIAPProgressPanel : MonoBehaviour
{
	public Text					m_ProgressMessageText;
	public Button				m_OKButton;

	protected bool				m_bSuccess;
	protected string			m_ProductName;
	/// <summary>
	/// Chooses which ShopManager callback OKButtonClicked uses; set it and SetSuccess, and
	/// SetProductName for purchases, before OK is shown.
	/// </summary>
	protected bool				m_bRestoreMode;
	

	void Awake()
	{
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	}


	public void					SetSuccess(bool bSuccess)
	{
		m_bSuccess = bSuccess;
	}


	public void					SetProductName(string productName)
	{
		m_ProductName = productName;
	}


	public void					SetRestoreMode(bool bRestore)
	{
		m_bRestoreMode = bRestore;
	}


	public void					SetText(string text, bool okButtonActive)
	{
		if (m_ProgressMessageText)
		{
			m_ProgressMessageText.text = text;
		}

		if (m_OKButton)
		{
			m_OKButton.gameObject.SetActive(okButtonActive);
		}
	}

	public void					OKButtonClicked()
	{
		gameObject.SetActive(false);
		if (m_bRestoreMode)
		{
			ShopManager.SendIAPRestoreFlowCompleteCB(m_bSuccess);
		}
		else
		{
			ShopManager.SendIAPFlowCompleteCB(m_ProductName, m_bSuccess);
		}
	}
}
