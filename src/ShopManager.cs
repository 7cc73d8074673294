using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Single scene instance reached through static methods. Each flow keeps a static callback list. A
/// completion fires only the most recently added callback and removes it, so nested flows resolve
/// last-in, first-out.
/// </summary>
public class ShopManager : MonoBehaviour, IIAPPurchaseCallback
{
	protected static ShopManager m_Instance = null;
	public ShopMainPanel m_MainPanel;
	public ShopIAPProgressPanel m_IAPProgressPanel;
	public ShopOutOfBucksPanel m_OutOfBucksPanel;
	public ShopBuyCampaignPanel m_BuyCampaignPanel;
	public ShopConfirmationPanel m_ConfirmationPanel;
	public Image m_BackgroundBG;

	static event OnShopIAPPurchaseFlowFinished m_IAPFinishedCB;
	public delegate void OnShopIAPPurchaseFlowFinished( string productName, bool bSuccess );

	static event OnShopIAPRestoreFlowFinished m_RestoreFinishedCB;
	public delegate void OnShopIAPRestoreFlowFinished( bool bSuccess );

	static event OnShopBucksPurchaseFlowFinished m_BucksFinishedCB;
	public delegate void OnShopBucksPurchaseFlowFinished( bool bSuccess );

	static event OnShopCampaignPurchaseFlowFinished m_CampaignFinishedCB;
	public delegate void OnShopCampaignPurchaseFlowFinished( bool bSuccess );

	void Awake()
	{
		// The last instance to wake becomes the one every static call uses.
		m_Instance = this;
	}


	/// <summary>
	/// The five panels are used without null checks here, so they must be assigned in the scene.
	/// </summary>
	void Start()
	{
		// Initially deactivate all panels
		m_MainPanel.gameObject.SetActive( false );
		m_IAPProgressPanel.gameObject.SetActive( false );
		m_OutOfBucksPanel.gameObject.SetActive( false );
		m_BuyCampaignPanel.gameObject.SetActive( false );
		m_ConfirmationPanel.gameObject.SetActive( false );

		if( m_BackgroundBG )
		{
			m_BackgroundBG.gameObject.SetActive( false );
		}

		// Initialize the IAP integration
		IAPManager.Init();
		// Cleared again in OnDestroy so the IAP integration stops calling into a destroyed
		// instance.
		IAPManager.SetCallbackObject( this );
	}


	void OnDestroy()
	{
		IAPManager.SetCallbackObject( null );
	}


	//
	// When this button is pressed in the shop menu
	//
	public void BackButtonPressed()
	{
		// Uses the static instance rather than this, so it acts on whichever shop last woke.
		if( m_Instance && m_Instance.m_MainPanel )
		{
			m_Instance.m_MainPanel.gameObject.SetActive( false );
		}

		if( m_BackgroundBG )
		{
			m_BackgroundBG.gameObject.SetActive( false );
		}

		LevelSelectCanvas.Refresh();
	}


	//
	// Called to go to shop panel
	//
	static public void ShopOpen()
	{
		if( m_Instance )
		{
			// Connect runs before showing the panel. IAPConnected refreshes the panel once the
			// service answers, which lets prices fill in late.
			IAPManager.Connect();
			
			if( m_Instance.m_MainPanel )
			{
				m_Instance.m_MainPanel.gameObject.SetActive( true );
			}

			if( m_Instance.m_BackgroundBG )
			{
				m_Instance.m_BackgroundBG.gameObject.SetActive( true );
			}
		}
	}


	//
	// Called to exit shop panel
	//
	static public void ShopClose()
	{
		if( m_Instance )
		{
			if( m_Instance.m_MainPanel )
			{
				m_Instance.m_MainPanel.gameObject.SetActive( false );
			}

			if( m_Instance.m_BackgroundBG )
			{
				m_Instance.m_BackgroundBG.gameObject.SetActive( false );
			}
		}
	}


	//
	// Start the IAP flow
	//
	static public void StartIAPPurchaseFlow( string productName, OnShopIAPPurchaseFlowFinished callback )
	{
		// Keep this callback
		m_IAPFinishedCB += callback;

		// The callback is queued before the instance check, so it stays in the list even when no
		// purchase starts.
		if( m_Instance )
		{
			// Display the IAP progress dialog
			m_Instance.m_IAPProgressPanel.gameObject.SetActive( true );
			m_Instance.m_IAPProgressPanel.SetText( MultiLanguageManager.GetString( "Title_PurchaseInProgress" ), false );
			m_Instance.m_IAPProgressPanel.SetProductName( productName );
			m_Instance.m_IAPProgressPanel.SetRestoreMode( false );

			// Start the actual purchase flow
			IAPManager.PurchaseProduct( productName );
		}
	}


	//
	// Start the IAP restore flow
	//
	static public void StartIAPRestoreFlow( OnShopIAPRestoreFlowFinished callback )
	{
		// Queued before the instance check, as with purchases.
		m_RestoreFinishedCB += callback;

		if( m_Instance )
		{
			// Display the IAP progress dialog
			m_Instance.m_IAPProgressPanel.gameObject.SetActive( true );
			m_Instance.m_IAPProgressPanel.SetText( MultiLanguageManager.GetString( "Title_RestoreInProgress" ), false );
			m_Instance.m_IAPProgressPanel.SetRestoreMode( true );

			// Start the actual restore flow
			IAPManager.RestorePurchases();
		}
	}


	//
	// Start the bucks spend flow
	//
	static public void StartBucksSpendFlow( int bucksAmount, OnShopBucksPurchaseFlowFinished callback )
	{
		// Unlike the other flows, this uses m_Instance without a check, so a shop instance must
		// exist.
		m_BucksFinishedCB += callback;

		PersistentData pd = PersistentDataManager.GetData();

		// Check for sufficient bucks
		if( pd.SpaceBucksGet() < bucksAmount )
		{
			m_Instance.m_OutOfBucksPanel.gameObject.SetActive( true );
			// Shows the shortfall only. Example: 30 owned and 100 needed shows 70.
			m_Instance.m_OutOfBucksPanel.SetRequiredBucksAmount( bucksAmount - pd.SpaceBucksGet() );
		}
		else
		{
			m_Instance.m_ConfirmationPanel.gameObject.SetActive( true );
			m_Instance.m_ConfirmationPanel.SetBucks( bucksAmount );
		}
	}


	//
	// Start the campaign flow
	//
	static public void StartBuyCampaignFlow( OnShopCampaignPurchaseFlowFinished callback )
	{
		m_CampaignFinishedCB += callback;

		if( m_Instance && m_Instance.m_BuyCampaignPanel )
		{
			m_Instance.m_BuyCampaignPanel.gameObject.SetActive( true );
		}
	}


	//
	// This will be called by the IAP integration when a flow has been completed
	//
	static public void SendIAPFlowCompleteCB( string productName, bool bSuccess )
	{
		// Fire the associated callback (most recent first)
		if( m_IAPFinishedCB != null )
		{
			// Only the last delegate in the invocation list runs; earlier ones wait for later
			// completions. With no callbacks the event is null and nothing happens.
			OnShopIAPPurchaseFlowFinished cb = (OnShopIAPPurchaseFlowFinished) m_IAPFinishedCB.GetInvocationList()[ m_IAPFinishedCB.GetInvocationList().Length - 1 ];
			cb( productName, bSuccess );

			// Remove the callback from the list
			m_IAPFinishedCB -= cb;
		}
	}


	//
	// This will be called by the IAP integration when a restore flow has been completed
	//
	static public void SendIAPRestoreFlowCompleteCB( bool bSuccess )
	{
		// Fire the associated callback (most recent first)
		if( m_RestoreFinishedCB != null )
		{
			OnShopIAPRestoreFlowFinished cb = (OnShopIAPRestoreFlowFinished) m_RestoreFinishedCB.GetInvocationList()[ m_RestoreFinishedCB.GetInvocationList().Length - 1 ];
			cb( bSuccess );

			// Remove the callback from the list
			m_RestoreFinishedCB -= cb;
		}
	}


	//
	// This will be called by the bucks integration when a flow has been completed
	//
	static public void SendBucksSpendFlowCompleteCB( bool bSuccess )
	{
		// Fire the associated callback (most recent first)
		if( m_BucksFinishedCB != null )
		{
			OnShopBucksPurchaseFlowFinished cb = (OnShopBucksPurchaseFlowFinished) m_BucksFinishedCB.GetInvocationList()[ m_BucksFinishedCB.GetInvocationList().Length - 1 ];
			cb( bSuccess );

			// Remove the callback from the list
			m_BucksFinishedCB -= cb;
		}
	}


	//
	// This will be called by the campaign integration when a flow has been completed
	//
	static public void SendCampaignFlowCompleteCB( bool bSuccess )
	{
		// Fire the associated callback (most recent first)
		if( m_CampaignFinishedCB != null )
		{
			OnShopCampaignPurchaseFlowFinished cb = (OnShopCampaignPurchaseFlowFinished) m_CampaignFinishedCB.GetInvocationList()[ m_CampaignFinishedCB.GetInvocationList().Length - 1 ];
			cb( bSuccess );

			// Remove the callback from the list
			m_CampaignFinishedCB -= cb;
		}
	}


	//
	// This will be called by the IAP integration when an IAP service has been connected
	//
	public void IAPConnected()
	{
		// Skipped while the panel is hidden, since OnEnable refreshes it when it next opens.
		if( m_MainPanel != null && m_MainPanel.gameObject.activeSelf )
		{
			m_MainPanel.RefreshDisplay();
		}
	}


	//
	// This will be called by the IAP integration when a purchase operation has completed
	//
	public void IAPPurchaseFinished( string productName, bool bSuccess )
	{
		// This result gets displayed on the IAP progress panel
		if( bSuccess )
		{
			m_IAPProgressPanel.SetText( "<color=#AAFF88FF><b>" + MultiLanguageManager.GetString( "Title_PurchaseSuccessful" ) + "</b></color>", true );
		}
		else
		{
			m_IAPProgressPanel.SetText( "<color=#FF0000FF><b>" + MultiLanguageManager.GetString( "Title_PurchaseFailed" ) + "</b></color>", true );
		}

		// The progress panel gets both the coloured result text and the raw success flag.
		m_IAPProgressPanel.SetSuccess( bSuccess );
		NavigationCanvas.Refresh();
	}


	//
	// This will be called by the IAP integration when a restore operation has completed
	//
	public void IAPRestoreFinished( bool bSuccess )
	{
		// This result gets displayed on the IAP progress panel
		if( bSuccess )
		{
			m_IAPProgressPanel.SetText( "<color=#AAFF88FF><b>" + MultiLanguageManager.GetString( "Title_RestoreSuccessful" ) + "</b></color>", true );
		}
		else
		{
			m_IAPProgressPanel.SetText( "<color=#FF0000FF><b>" + MultiLanguageManager.GetString( "Title_RestoreFailed" ) + "</b></color>", true );
		}

		m_IAPProgressPanel.SetSuccess( bSuccess );
		NavigationCanvas.Refresh();
	}
}
