using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Refreshes its labels on enable, on server bonus updates, after every purchase, restore or
/// campaign flow ends, and after each gem sale. The flow callbacks ignore their product and success
/// arguments because a full refresh covers every outcome.
/// </summary>
public class ShopMainPanel : MonoBehaviour
{
	public Text[] m_GemPackSizes;
	public Text[] m_GemPackPrices;
	public Text[] m_GemPackBonuses;
	public Text m_CampaignPrice;
	public GameObject m_BuyCampaignPanel;
	public GameObject[] m_ServerBonusPanels;
	public GameObject m_RestorePurchaseButton;

	/// <summary>
	/// Indexed by the button's pack index. Each gem sold is credited as 10 bucks.
	/// </summary>
	protected int[] GEM_SELL_PACK_SIZE = { 1, 10, 100 };


	void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{
		if( m_RestorePurchaseButton )
		{
			Destroy( m_RestorePurchaseButton );
		}
	}


	// This will be called each time the game goes to this panel
	void OnEnable()
	{
		UpdateControlsToData();
	}


	//
	// When we receive bonuses from the server we need to reflect this on the UI
	public void RefreshDisplay()
	{
		UpdateControlsToData();
	}


	//-------------------------------------------------------------------------------------


	public void ClickedBackBtn()
	{
		PersistentDataManager.Save();
		ShopManager.ShopClose();
	}


	public void ClickedRestorePurchases()
	{
		ShopManager.StartIAPRestoreFlow(OnShopIAPRestoreFlowFinished);
	}


	public void ClickedBuyGems( int packIndex )
	{
		if( packIndex >= 0 && packIndex < IAPProductDefinitions.SpaceGemGetNumPacks() )
		{
			MetricsManager.ShopBuyGemsClickedEvent( packIndex );

			// Product ids are 1-based: pack index 0 buys "SpaceGemsPack1". This must match the ids
			// built in UpdateControlsToData.
			ShopManager.StartIAPPurchaseFlow( "SpaceGemsPack" + (packIndex + 1).ToString(), OnShopIAPPurchaseFlowFinished );
		}
		else
		{
			Debug.Log( "Gem Buy Pack Index out of range!" );
		}
	}

	public void ClickedSellGems( int packIndex )
	{
		if( packIndex < GEM_SELL_PACK_SIZE.Length )
		{
			PersistentData pd = PersistentDataManager.GetData();

			// Nothing is credited, played or saved unless the removal reports success. Example:
			// index 2 removes 100 gems and adds 1000 bucks.
			if( pd.SpaceGemsRemove( GEM_SELL_PACK_SIZE[packIndex] ) )
			{
				MetricsManager.ShopSellGemsClickedEvent( packIndex );

				FrontendManager.PlaySound( FrontendManager.UISound.ItemPurchased );

				// Pack size 1 gets a multiplier of 10 because we want to discourage selling bucks range gems directly
				pd.SpaceBucksAdd( GEM_SELL_PACK_SIZE[packIndex] * GlobalDefines.IAP_GEM_BUCKS_VALUE );
				// Saved at once so the exchange persists even if the shop is never closed.
				PersistentDataManager.Save();
				UpdateControlsToData();
			}
		}
		else
		{
			Debug.Log( "Gem Sell Pack Index out of range!" );
		}
	}



	public void ClickedBuyCampaignButton()
	{
		MetricsManager.ShopBuyCampaignClickedEvent( 1 );

		ShopManager.StartBuyCampaignFlow( OnShopCampaignPurchaseFlowFinished );
	}

	//-------------------------------------------------------------------------------------


	//
	// This function gets called once the IAP flow is completed
	//
	void OnShopIAPPurchaseFlowFinished( string productName, bool bSuccess )
	{
		UpdateControlsToData();
	}


	//
	// This function gets called once the IAP flow is completed
	//
	void OnShopIAPRestoreFlowFinished( bool bSuccess )
	{
		UpdateControlsToData();
	}


	//
	// This function gets called after then campaign flow ends
	//
	void OnShopCampaignPurchaseFlowFinished( bool bSuccess )
	{
		UpdateControlsToData();
	}


	//-------------------------------------------------------------------------------------


	//
	// Updates the UI
	//
	protected void UpdateControlsToData()
	{
		PersistentData pd = PersistentDataManager.GetData();

		// Is the campaign already purchased?
		if( m_BuyCampaignPanel )
		{
			// Hidden for good once campaign 1 is owned.
			m_BuyCampaignPanel.transform.gameObject.SetActive( !pd.CampaignIsPurchased( 1 ) );
		}

		// Gem packs
		for( int i = 0; i < IAPProductDefinitions.SpaceGemGetNumPacks(); i++ )
		{
			// The label arrays may be shorter than the pack count or hold null slots. Those packs
			// simply get no text.
			if( i < m_GemPackSizes.Length && m_GemPackSizes[i] != null )
			{
				m_GemPackSizes[i].text = "<color=#FFDF54FF><b>" + IAPProductDefinitions.SpaceGemGetPackSize( "SpaceGemsPack" + (i + 1) ).ToString() + "</b></color> " + MultiLanguageManager.GetString( "Title_Gems" );
			}
			if( i < m_GemPackPrices.Length && m_GemPackPrices[i] != null )
			{
				m_GemPackPrices[i].text = IAPManager.GetProductPriceString( "SpaceGemsPack" + (i + 1).ToString() );
			}
		}

		// Campaign
		if( m_CampaignPrice )
		{
			m_CampaignPrice.text = IAPManager.GetProductPriceString( "Campaign1" );
		}

		// Server gem bonus area visibility based on result returned from server
		for( int i = 0; i < m_ServerBonusPanels.Length; i++ )
		{
			// Bonus lookup takes the 1-based pack number, so panel i belongs to pack i+1.
			int bonusPerc = IAPProductDefinitions.SpaceGemGetCurrentBonusPercent( i + 1 );

			if( m_ServerBonusPanels[i] != null && i < m_GemPackBonuses.Length && m_GemPackBonuses[i] != null )
			{
				// A zero or negative bonus hides the panel. The bonus text is only rewritten while
				// positive, so the hidden label keeps its last value.
				m_ServerBonusPanels[i].SetActive( bonusPerc > 0 );

				if( bonusPerc > 0 )
				{
					m_GemPackBonuses[i].text = "<b>+" + bonusPerc.ToString() + "%</b>\n" + MultiLanguageManager.GetString( "Title_Bonus" );
				}
			}
		}

		NavigationCanvas.Refresh();
	}
}
