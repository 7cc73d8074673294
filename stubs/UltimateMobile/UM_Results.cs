// Stand-in for the Ultimate Mobile billing plug-in's result types: UM_BaseResult,
// UM_BillingConnectionResult, UM_PurchaseResult and Android Native's GooglePurchaseTemplate.

/// <summary>
/// A plain success flag.
/// </summary>
public class UM_BaseResult
{
	public bool			IsSucceeded;
}


/// <summary>
/// The answer to a billing Connect.
/// </summary>
public class UM_BillingConnectionResult
{
	public bool			isSuccess;
}


/// <summary>
/// Google Play's purchase receipt: the order JSON and its signature.
/// </summary>
public class GooglePurchaseTemplate
{
	public string		OriginalJson;
	public string		Signature;
}


/// <summary>
/// The answer to a Purchase, always carrying the product.
/// </summary>
public class UM_PurchaseResult
{
	public bool						isSuccess;
	public UM_InAppProduct			product;
	public GooglePurchaseTemplate	Google_PurchaseInfo;
}
