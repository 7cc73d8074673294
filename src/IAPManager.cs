/*
 * Connects to the store client, runs purchases and restores, and credits what was bought. Init or
 * Connect starts a single connection attempt. When it succeeds, the connect handler credits
 * non-consumables the player already owns and then tells the callback object. PurchaseProduct and
 * RestorePurchases each subscribe a one-shot handler to the client's finish event before starting
 * the store call, and each handler unsubscribes itself when it runs. Every successful purchase or
 * restore goes through ProductPurchased, which turns a product id into gems or a campaign unlock
 * and saves it. The one callback object set through SetCallbackObject receives every result; while
 * it is null, results are only logged and credited.
 */
using UnityEngine;

public static class IAPManager
{
	/// <summary>
	/// Set when Connect subscribes and cleared only by the connect handler, so at most one attempt
	/// is pending at a time.
	/// </summary>
	private static bool				m_bConnecting;
	/// <summary>
	/// Replaced, not added to, by each SetCallbackObject call; null means results go unreported.
	/// </summary>
	private static IIAPPurchaseCallback		m_CallbackObject = null;


	public static void				Init()
	{
		// Don't wait for the shop manager to open as the connection process can
		// take a few seconds. Instead do it straight away.
		Connect();
	}
		

	public static void				Connect()
	{
		// Skips when already connected or still connecting, so repeated calls never stack a second
		// subscription of the connect handler.
		if (!IsStoreReady() && !m_bConnecting)
		{
			m_bConnecting = true;
			// Subscribe to billing connect result
			UM_InAppPurchaseManager.Client.OnServiceConnected	+= OnBillingConnectFinishedAction;
			
			// Initializing In App Purchases 
			UM_InAppPurchaseManager.Client.Connect();
		}
	}


	public static bool				IsStoreReady()
	{
		return (UM_InAppPurchaseManager.Client.IsConnected);
	}


	public static void				SetCallbackObject(IIAPPurchaseCallback obj)
	{
		m_CallbackObject = obj;
	}


	public static void				PurchaseProduct(string productName)
	{
		// Debug switch: credits the product and reports success at once without the store, so no
		// transaction event or receipt is recorded.
		if (GlobalDefines.DEBUG_INSTANT_IAP_PURCHASE)
		{
			ProductPurchased(productName);
			if (m_CallbackObject != null)
			{
				m_CallbackObject.IAPPurchaseFinished(productName, true);
			}
		}
		else
		{
			if (IsStoreReady())
			{
				// Subscribed just before the call so the handler receives this purchase's result;
				// the handler removes itself when it runs.
				UM_InAppPurchaseManager.Client.OnPurchaseFinished	+= OnPurchaseFlowFinishedAction;	
				UM_InAppPurchaseManager.Client.Purchase(productName);
			}
			else
			{
				// With the store disconnected, failure is reported synchronously, before
				// PurchaseProduct returns.
				if (m_CallbackObject != null)
				{
					m_CallbackObject.IAPPurchaseFinished(productName, false);
				}
			}
		}
	}


	public static void				RestorePurchases()
	{
		if (IsStoreReady())
		{
			UM_InAppPurchaseManager.Client.OnRestoreFinished += OnPurchasesRestoreFinishedAction;	
			UM_InAppPurchaseManager.Client.RestorePurchases();
		}
		else
		{
			if (m_CallbackObject != null)
			{
				m_CallbackObject.IAPRestoreFinished(false);
			}
		}
	}


	public static bool				IsProductPurchased(string productName)
	{
		// Returns false while disconnected, so a caller cannot tell "not owned" from "store
		// unavailable".
		if (IsStoreReady())
		{
			return (UM_InAppPurchaseManager.Client.IsProductPurchased(productName));
		}
		else
		{
			return (false);
		}
	}


	public static string				GetProductPriceString(string productName)
	{
		// Returns the localized price, or an empty string when disconnected or when the id is
		// unknown to the store.
		if (IsStoreReady())
		{
			UM_InAppProduct product = UM_InAppPurchaseManager.GetProductById(productName);
			if (product != null)
			{
				return (product.LocalizedPrice);
			}
		}
		return (string.Empty);
	}




	private static void				OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
	{
		// Cleared whatever the result, so a later Connect can retry after a failed attempt.
		m_bConnecting = false;
		UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;
		if (result.isSuccess)
		{
			Debug.Log("IAP Connected");

			foreach(UM_InAppProduct product in UM_InAppPurchaseManager.InAppProducts)
			{
				Debug.Log("id: " + product.id + " title: " + product.DisplayName + " description: " + product.Description + " price: " + product.ActualPrice);
				// Here it is how you check if user already bought non-consumabale product
				if (!product.IsConsumable)
				{
					// Only non-consumables are re-credited on connect; ProductPurchased ignores
					// Campaign1 if it is already marked purchased.
					if (UM_InAppPurchaseManager.Client.IsProductPurchased(product.id))
					{
						ProductPurchased(product.id);
					}
				}
			}

			if (m_CallbackObject != null)
			{
				// Sent only on success; a failed connection reports nothing to the callback
				// object.
				m_CallbackObject.IAPConnected();
			}
		}
		else
		{
			Debug.Log("IAP Failed to connect");
		}
	}


	private static void				OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
	{
		UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;
		
		if (result.isSuccess)
		{
			Debug.Log("Product " + result.product.id + " purchase Success");

			string receipt = null;
			string signature = null;
			// Receipt and signature are read from Google_PurchaseInfo and forwarded with the
			// analytics transaction.
			receipt = result.Google_PurchaseInfo.OriginalJson;
			signature = result.Google_PurchaseInfo.Signature;

			// ActualPrice is parsed with decimal.Parse, which uses the current culture's number
			// format.
			MetricsManager.IAPTransactionEvent(result.product.id, decimal.Parse(result.product.ActualPrice), result.product.CurrencyCode, 
				receipt, signature);

			// Credited before the callback runs, so the callback already sees the updated gem or
			// campaign data.
			ProductPurchased(result.product.id);

			if (m_CallbackObject != null)
			{
				m_CallbackObject.IAPPurchaseFinished(result.product.id, true);
			}
		}
		else
		{
			Debug.Log("Product " + result.product.id + " purchase Failed");
			if (m_CallbackObject != null)
			{
				m_CallbackObject.IAPPurchaseFinished(result.product.id, false);
			}
		}
	}




	private static void				OnPurchasesRestoreFinishedAction(UM_BaseResult result)
	{
		UM_InAppPurchaseManager.Client.OnRestoreFinished -= OnPurchasesRestoreFinishedAction;

		if (result.IsSucceeded)
		{
			// Unlike the connect handler, this loop does not filter on IsConsumable; each owned
			// product goes through ProductPurchased.
			foreach(UM_InAppProduct product in UM_InAppPurchaseManager.InAppProducts)
			{
				if (UM_InAppPurchaseManager.Client.IsProductPurchased(product.id))
				{
					ProductPurchased(product.id);
				}
			}

			Debug.Log("Product Restore Success");
			if (m_CallbackObject != null)
			{
				m_CallbackObject.IAPRestoreFinished(true);
			}
		}
		else
		{
			Debug.Log("Product Restore Failed");
			if (m_CallbackObject != null)
			{
				m_CallbackObject.IAPRestoreFinished(false);
			}
		}
	}


	/// <summary>
	/// Maps a product id to its reward and saves immediately. A gem pack is recognized by a
	/// positive pack size: SpaceGemsPack2 with a 50 percent server bonus gives 550 + 275 = 825
	/// gems. Campaign1 is credited only once because of the CampaignIsPurchased check, while gem
	/// packs add gems on every call.
	/// </summary>
	private static void				ProductPurchased(string productName)
	{
		Debug.Log("PRODUCT PURCHASED OR RESTORED: " + productName);
		int packCount = IAPProductDefinitions.SpaceGemGetPackSize(productName);
		if (packCount > 0)
		{
			// The pack index sent here is 1 to 4, because this branch runs only for ids that have
			// a positive pack size.
			MetricsManager.IAPGemPurchaseCompleteEvent(IAPProductDefinitions.SpaceGemGetPackIndexFromProduct(productName));
			PersistentDataManager.GetData().SpaceGemsAdd(packCount);
			PersistentDataManager.Save();
		}
		else if (productName == "Campaign1")
		{
			if (!PersistentDataManager.GetData().CampaignIsPurchased(1))
			{
				MetricsManager.IAPBuyCampaignCompleteEvent(1);
				PersistentDataManager.GetData().CampaignSetPurchased(1);
				PersistentDataManager.Save();
			}
		}
		else
		{
			// Ids that are neither a gem pack nor Campaign1 are logged and nothing is credited.
			Debug.Log("Unknown IAP Product Purchased: " + productName);
		}
	}
}
