/*
 * Maps gem pack product ids to a pack index and a gem amount, and adds a sale bonus percent taken
 * from server info data.
 */
using UnityEngine;

public static class IAPProductDefinitions
{
	public static int				SpaceGemGetNumPacks()
	{
		return (4);
	}


	public static int				SpaceGemGetPackIndexFromProduct(string productName)
	{
		// Returns 1 to 4 for the four known ids and 0 for any other id; index 0 always gets a
		// bonus of 0.
		if (productName == "SpaceGemsPack1")
		{
			return (1);
		}
		else if (productName == "SpaceGemsPack2")
		{
			return (2);
		}
		else if (productName == "SpaceGemsPack3")
		{
			return (3);
		}
		else if (productName == "SpaceGemsPack4")
		{
			return (4);
		}
		else
		{
			return (0);
		}
	}


	public static int				SpaceGemGetPackSize(string productName)
	{
		// For an unknown id the index, bonus and base are all 0, so the result is 0, which callers
		// read as "not a gem pack".
		int		bonusPercent = SpaceGemGetCurrentBonusPercent(SpaceGemGetPackIndexFromProduct(productName));
		int		baseAmount = 0;

		if (productName == "SpaceGemsPack1")
		{
			baseAmount = 100;
		}
		else if (productName == "SpaceGemsPack2")
		{
			baseAmount = 550;
		}
		else if (productName == "SpaceGemsPack3")
		{
			baseAmount = 1200;
		}
		else if (productName == "SpaceGemsPack4")
		{
			baseAmount = 2500;
		}

		if (bonusPercent > 0)
		{
			// Rounds the bonus up to a whole gem: pack 1 with a bonus of 50 gives CeilToInt(100 *
			// 0.5) = 50, for 150 gems.
			float		amountTweak = Mathf.CeilToInt(baseAmount * (bonusPercent * 0.01f));
			baseAmount += (int)amountTweak;
		}

		return (baseAmount);
	}


	public static int				SpaceGemGetCurrentBonusPercent(int packIndex)
	{
		CommsManager.ServerInfoData		serverInfo = CommsManager.GetServerInfoData();
		// Only indices 1 through saleBonus.Length and values 0 to 100 are accepted; missing server
		// info or any other value yields 0, so a pack never gets more than twice its base amount.
		if (serverInfo != null && packIndex > 0 && packIndex <= serverInfo.saleBonus.Length && 
			serverInfo.saleBonus[packIndex - 1] >= 0 && serverInfo.saleBonus[packIndex - 1] <= 100)
		{
			return (serverInfo.saleBonus[packIndex - 1]);
		}
		else
		{
			return (0);
		}
	}
}
