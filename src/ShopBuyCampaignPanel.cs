/*
 * Offers the Campaign1 purchase. It shows the localized price each time it is enabled, hides
 * itself when a purchase starts through ShopManager, and forwards the result to ShopManager's
 * campaign flow callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopBuyCampaignPanel : MonoBehaviour
{
	public Text					m_BuyCampaignButtonText;


	private void OnEnable()
	{
		if (m_BuyCampaignButtonText)
		{
			// While the store is disconnected the price is empty, so the label shows only the Buy
			// text.
			m_BuyCampaignButtonText.text = MultiLanguageManager.GetString("Btn_Buy") + " " + IAPManager.GetProductPriceString("Campaign1");
		}
	}


	////////////////////////////////////////////////////////////////////////////////
	// Callbacks

	public void BuyBtnPressed()
	{
		gameObject.SetActive(false);
		ShopManager.StartIAPPurchaseFlow("Campaign1", OnShopIAPPurchaseFlowFinished);
	}
	
	public void NoBtnPressed()
	{
		gameObject.SetActive(false);
	}


	private void OnShopIAPPurchaseFlowFinished(string productName, bool bSuccess)
	{
		gameObject.SetActive(false);
		ShopManager.SendCampaignFlowCompleteCB(bSuccess);
	}
}
