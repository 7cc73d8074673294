// Stand-in for the Ultimate Mobile billing plug-in (UM_InAppPurchaseManager and its client): it
// connects, lists the game's products with plain prices, and answers every purchase unpaid. Only a
// test's own call (TestMarkPurchased) can make a product bought; no setting or flag does.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The billing client. Callbacks are raised at once, inside the call that caused them.
/// </summary>
public class UM_InAppPurchaseManager
{
	private static UM_InAppPurchaseManager		m_Client = null;
	private static List<UM_InAppProduct>		m_Products = CreateProducts();
	// Products that a test marked bought: the next purchase of each succeeds.
	private static HashSet<string>				m_TestMarked = new HashSet<string>();

	private bool		m_bConnected = false;

	public event Action<UM_BillingConnectionResult>	OnServiceConnected;
	public event Action<UM_PurchaseResult>			OnPurchaseFinished;
	public event Action<UM_BaseResult>				OnRestoreFinished;


	public static UM_InAppPurchaseManager		Client
	{
		get
		{
			if (m_Client == null)
			{
				m_Client = new UM_InAppPurchaseManager();
			}
			return (m_Client);
		}
	}


	public static List<UM_InAppProduct>		InAppProducts
	{
		get { return (m_Products); }
	}


	public static UM_InAppProduct			GetProductById(string id)
	{
		foreach (UM_InAppProduct product in m_Products)
		{
			if (product.id == id)
			{
				return (product);
			}
		}
		return (null);
	}


	////
	//// Test hooks
	////

	/// <summary>
	/// Marks a product bought, as a test's store account would own it: the next Purchase of it
	/// succeeds, and a non-consumable then reads as purchased.
	/// </summary>
	public static void		TestMarkPurchased(string productId)
	{
		m_TestMarked.Add(productId);
	}


	/// <summary>
	/// Forgets every mark and the connection, for a fresh test.
	/// </summary>
	public static void		TestReset()
	{
		m_TestMarked.Clear();
		m_Client = null;
	}


	////
	//// Client
	////

	public bool			IsConnected
	{
		get { return (m_bConnected); }
	}


	public void			Connect()
	{
		m_bConnected = true;
		Debug.Log("Billing stand-in: connected, " + m_Products.Count + " products");
		UM_BillingConnectionResult result = new UM_BillingConnectionResult();
		result.isSuccess = true;
		if (OnServiceConnected != null)
		{
			OnServiceConnected(result);
		}
	}


	public void			Purchase(string productId)
	{
		UM_InAppProduct product = GetProductById(productId);
		if (product == null)
		{
			product = new UM_InAppProduct(productId, productId, string.Empty, "0.00", true);
		}

		UM_PurchaseResult result = new UM_PurchaseResult();
		result.product = product;
		result.isSuccess = m_bConnected && m_TestMarked.Contains(productId);
		if (result.isSuccess && product.IsConsumable)
		{
			// a consumable's mark pays for one purchase only
			m_TestMarked.Remove(productId);
		}
		result.Google_PurchaseInfo = new GooglePurchaseTemplate();
		result.Google_PurchaseInfo.OriginalJson = "{\"productId\":\"" + productId + "\",\"purchaseState\":" + (result.isSuccess ? "0" : "1") + "}";
		result.Google_PurchaseInfo.Signature = "stand-in-unsigned";

		Debug.Log("Billing stand-in: purchase of " + productId + (result.isSuccess ? " paid (marked by a test)" : " unpaid"));
		if (OnPurchaseFinished != null)
		{
			OnPurchaseFinished(result);
		}
	}


	public void			RestorePurchases()
	{
		UM_BaseResult result = new UM_BaseResult();
		result.IsSucceeded = m_bConnected;
		Debug.Log("Billing stand-in: restore " + (result.IsSucceeded ? "done" : "failed, not connected"));
		if (OnRestoreFinished != null)
		{
			OnRestoreFinished(result);
		}
	}


	/// <summary>
	/// True only for a non-consumable that a test marked bought.
	/// </summary>
	public bool			IsProductPurchased(string productId)
	{
		UM_InAppProduct product = GetProductById(productId);
		return (product != null && !product.IsConsumable && m_TestMarked.Contains(productId));
	}


	private static List<UM_InAppProduct>	CreateProducts()
	{
		List<UM_InAppProduct> products = new List<UM_InAppProduct>();
		products.Add(new UM_InAppProduct("SpaceGemsPack1", "Space Gems Pack 1", "A small pack of space gems", "0.99", true));
		products.Add(new UM_InAppProduct("SpaceGemsPack2", "Space Gems Pack 2", "A pack of space gems", "4.99", true));
		products.Add(new UM_InAppProduct("SpaceGemsPack3", "Space Gems Pack 3", "A large pack of space gems", "9.99", true));
		products.Add(new UM_InAppProduct("SpaceGemsPack4", "Space Gems Pack 4", "A huge pack of space gems", "19.99", true));
		products.Add(new UM_InAppProduct("Campaign1", "Campaign 1", "The full first campaign", "2.99", false));
		return (products);
	}
}
