// Stand-in for the Ultimate Mobile billing plug-in's product description (UM_InAppProduct).
/// <summary>
/// One store product with its plain price (ActualPrice parses as an invariant decimal).
/// </summary>
public class UM_InAppProduct
{
	public string		id;
	public string		DisplayName;
	public string		Description;
	public string		ActualPrice;
	public string		LocalizedPrice;
	public string		CurrencyCode;
	public bool			IsConsumable;


	public UM_InAppProduct(string productId, string displayName, string description, string price, bool bConsumable)
	{
		id = productId;
		DisplayName = displayName;
		Description = description;
		ActualPrice = price;
		LocalizedPrice = "$" + price;
		CurrencyCode = "USD";
		IsConsumable = bConsumable;
	}
}
