/*
 * Asks the player to confirm spending bucks and reports the outcome to ShopManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopConfirmationPanel : MonoBehaviour
{
	public Text					m_ConfirmationText;
	/// <summary>
	/// Set by SetBucks, which must run before OK can be pressed so the right amount is removed.
	/// </summary>
	private int					m_BucksToSpend;


	public void					SetBucks(int bucks)
	{
		m_BucksToSpend = bucks;
		m_ConfirmationText.text = MultiLanguageManager.GetString("Title_SureSpend") + " <color=#FFDF54FF><b>" + bucks.ToString() + "</b></color> " + MultiLanguageManager.GetString("Title_BucksQuestion");
	}
	

	////////////////////////////////////////////////////////////////////////////////
	// Callbacks

	public void OKPressed()
	{
		gameObject.SetActive(false);
		PersistentData	data = PersistentDataManager.GetData();
		// The flow's success flag is SpaceBucksRemove's return value, passed straight to
		// ShopManager.
		ShopManager.SendBucksSpendFlowCompleteCB(data.SpaceBucksRemove(m_BucksToSpend));
	}
	
	public void CancelPressed()
	{
		gameObject.SetActive(false);
		ShopManager.SendBucksSpendFlowCompleteCB(false);
	}
}
