/*
 * Dialog opened when a bucks spend cannot be afforded; it shows the shortfall, and both Yes and No
 * end the pending bucks spend flow as failed, with Yes also opening the shop.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShopOutOfBucksPanel : MonoBehaviour
{
	public Text m_RequiredBucksText;
	public Text m_VisitShopText;
	public GameObject m_YesButton;
	public GameObject m_NoButton;
	public GameObject m_OKButton;


	// Use this for initialization
	void Start ()
	{
		// Show the yes/no controls and hide the OK button
		if( m_YesButton )
		{
			m_YesButton.SetActive( true );
		}
		if( m_NoButton )
		{
			m_NoButton.SetActive( true );
		}
		if( m_OKButton )
		{
			m_OKButton.SetActive( false );
		}
	}


	public void SetRequiredBucksAmount( int bucks )
	{
		if( m_RequiredBucksText )
		{
			// The amount is the shortfall, computed by the caller, not the full price: 50 needed
			// with 30 held shows 20.
			m_RequiredBucksText.text = MultiLanguageManager.GetString( "Title_YouNeed" ) + " <color=#FFDF54FF><b>" + bucks.ToString() + "</b></color> " + MultiLanguageManager.GetString( "Title_More" );
		}
	}

	
	public void YesButtonClicked()
	{
		gameObject.SetActive( false );

		// Tell the shop
		ShopManager.SendBucksSpendFlowCompleteCB( false );

		// Go to the shop
		ShopManager.ShopOpen();
	}
	
	
	public void NoButtonClicked()
	{
		gameObject.SetActive( false );

		// Only the most recently registered bucks callback fires, and it is then removed.
		ShopManager.SendBucksSpendFlowCompleteCB( false );
	}
}
