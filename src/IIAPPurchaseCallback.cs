/// <summary>
/// Receives IAPManager's store results (ShopManager implements it).
/// </summary>
public interface IIAPPurchaseCallback
{
	void	IAPConnected();
	void	IAPPurchaseFinished(string productName, bool bSuccess);
	void	IAPRestoreFinished(bool bSuccess);
}
