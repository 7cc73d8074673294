/*
 * Turns shop, purchase, level, quest, ad and gameplay moments into Unity Analytics events. Each
 * method sends one event name: it builds a fresh dictionary of string or integer parameters and
 * passes it to Analytics.CustomEvent, or sends the bare name when there is nothing to add. Integer
 * ids are given a word prefix such as pack, campaign, level or objective, so they arrive as
 * strings like "pack2" rather than numbers. The methods keep no state. Only LevelEndEvent sends
 * more than one event per call. IsLevel1Selected reads the persisted selection so callers can
 * decide when the L1 events apply.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public static class MetricsManager
{
	/// <summary>
	/// Reports a real-money transaction; receipt and signature default to null, and IAPManager
	/// passes them in from the purchase result.
	/// </summary>
	public static void				IAPTransactionEvent(string productId, decimal price, string currency,
										string receipt = null, string signature = null)
	{
		Analytics.Transaction(productId, price, currency, receipt, signature);
	}


	/// <summary>
	/// Pack 3 is sent as "pack3"; the buy, purchase-complete and sell gem events all use the same
	/// "packIndex" key and format.
	/// </summary>
	public static void				ShopBuyGemsClickedEvent(int packIndex)
	{
		string							eventName = "ShopBuyGemsClicked";
		Dictionary<string, object>		dict = new Dictionary<string, object>();
		dict.Add("packIndex", "pack" + packIndex.ToString());
		Analytics.CustomEvent(eventName, dict);
	}

	/// <summary>
	/// IAPManager calls this only for ids with a positive pack size, so packIndex is 1 to 4.
	/// </summary>
	public static void				IAPGemPurchaseCompleteEvent(int packIndex)
	{
		// this is kind of pointless as the IAP event is already tracked, however by adding our own custom
		// event we can track things such as cascading complete (e.g. people who don't close the game during the
		// flow as a result of a network going down before the store reports back)
		string							eventName = "IAPGemPurchaseComplete";
		Dictionary<string, object>		dict = new Dictionary<string, object>();
		dict.Add("packIndex", "pack" + packIndex.ToString());
		Analytics.CustomEvent(eventName, dict);
	}

	public static void				ShopSellGemsClickedEvent(int packIndex)
	{
		string							eventName = "ShopSellGemsClicked";
		Dictionary<string, object>		dict = new Dictionary<string, object>();
		dict.Add("packIndex", "pack" + packIndex.ToString());
		Analytics.CustomEvent(eventName, dict);
	}

	/// <summary>
	/// Campaign 1 becomes "campaign1"; the three campaign purchase events share this key and
	/// format.
	/// </summary>
	public static void				ShopBuyCampaignClickedEvent(int campaignIndex)
	{
		string							eventName = "ShopBuyCampaignClicked";
		Dictionary<string, object>		dict = new Dictionary<string, object>();
		dict.Add("campaignIndex", "campaign" + campaignIndex.ToString());
		Analytics.CustomEvent(eventName, dict);
	}

	public static void				LevelSelectBuyCampaignClickedEvent(int campaignIndex)
	{
		string							eventName = "LevelSelectBuyCampaignClicked";
		Dictionary<string, object>		dict = new Dictionary<string, object>();
		dict.Add("campaignIndex", "campaign" + campaignIndex.ToString());
		Analytics.CustomEvent(eventName, dict);
	}

	/// <summary>
	/// ProductPurchased sends this only when campaign 1 changes from unpurchased to purchased, so
	/// restores and reconnects do not repeat it.
	/// </summary>
	public static void				IAPBuyCampaignCompleteEvent(int campaignIndex)
	{
		string							eventName = "IAPBuyCampaignComplete";
		Dictionary<string, object>		dict = new Dictionary<string, object>();
		dict.Add("campaignIndex", "campaign" + campaignIndex.ToString());
		Analytics.CustomEvent(eventName, dict);
	}


	/// <summary>
	/// Campaign 2, level 5 is sent as "campaign2" and "level5".
	/// </summary>
	public static void				LevelSelectLevelBucksPurchase(int campaign, int level)
	{
		string							eventName = "LevelPurchasedBucks";
		Dictionary<string, object>		dict = new Dictionary<string, object>();
		dict.Add("campaign", "campaign" + campaign.ToString());
		dict.Add("level", "level" + level.ToString());
		Analytics.CustomEvent(eventName, dict);
	}


	/// <summary>
	/// Difficulty and GameMode are sent by their enum names through ToString, so renaming an enum
	/// member changes the recorded value.
	/// </summary>
	public static void				LevelStartEvent(int campaign, int level, Difficulty difficulty, GameMode gameMode)
	{
		string							eventName = "LevelStart";
		Dictionary<string, object>		dict = new Dictionary<string, object>();
		dict.Add("campaign", "campaign" + campaign.ToString());
		dict.Add("level", "level" + level.ToString());
		dict.Add("difficulty", difficulty.ToString());
		dict.Add("gameMode", gameMode.ToString());
		Analytics.CustomEvent(eventName, dict);
	}


	public static void				LevelEndEvent(int campaign, int level, Difficulty difficulty, GameMode gameMode, 
										LevelManager.LevelState finishState)
	{
		// LevelEnd is always sent, then at most one follow-up: LevelVictory for Victory,
		// LevelFailed for Failure or Abandoned, and nothing for any other state.
		string							eventName = "LevelEnd";
		Dictionary<string, object>		dict = new Dictionary<string, object>();
		dict.Add("campaign", "campaign" + campaign.ToString());
		dict.Add("level", "level" + level.ToString());
		dict.Add("difficulty", difficulty.ToString());
		dict.Add("gameMode", gameMode.ToString());
		dict.Add("finishState", finishState.ToString());
		Analytics.CustomEvent(eventName, dict);

		if (finishState == LevelManager.LevelState.Victory)
		{
			string							victoryEventName = "LevelVictory";
			// A new dictionary is built for the follow-up event, and it leaves out finishState.
			dict = new Dictionary<string, object>();
			dict.Add("campaign", "campaign" + campaign.ToString());
			dict.Add("level", "level" + level.ToString());
			dict.Add("difficulty", difficulty.ToString());
			dict.Add("gameMode", gameMode.ToString());
			Analytics.CustomEvent(victoryEventName, dict);
		}
		else if ((finishState == LevelManager.LevelState.Failure) || 
				(finishState == LevelManager.LevelState.Abandoned))
		{
			string							failedEventName = "LevelFailed";
			dict = new Dictionary<string, object>();
			dict.Add("campaign", "campaign" + campaign.ToString());
			dict.Add("level", "level" + level.ToString());
			dict.Add("difficulty", difficulty.ToString());
			dict.Add("gameMode", gameMode.ToString());
			Analytics.CustomEvent(failedEventName, dict);
		}
	}


	public static bool				IsLevel1Selected()
	{
		PersistentData		data = PersistentDataManager.GetData();
		// True only for campaign 1, level 1, Normal difficulty and Campaign mode together; any
		// other difficulty or mode on the same level returns false.
		return ((data.SelectedCampaignGet() == 1) &&
				(data.SelectedLevelGet() == 1) &&
				(data.SelectedDifficultyGet() == Difficulty.Normal) &&
				(data.SelectedGameModeGet() == GameMode.Campaign));
	}


	/// <summary>
	/// Sent with no parameters; the L1 methods do not check IsLevel1Selected themselves, so callers
	/// decide when they apply.
	/// </summary>
	public static void				Level1Loaded()
	{
		string							eventName = "L1Loaded";
		Analytics.CustomEvent(eventName);
	}


	public static void				Level1Finished(bool bAbandoned)
	{
		string							eventName = "L1Finished";
		Dictionary<string, object>		dict = new Dictionary<string, object>();
		// The flag is sent as the string "yes" or "no" rather than as a boolean; IntroFinished
		// uses the same form.
		dict.Add("abandoned", (bAbandoned) ? "yes" : "no");
		Analytics.CustomEvent(eventName, dict);
	}


	public static void				Level1ObjectiveStarted(int objective)
	{
		string							eventName = "L1ObjectiveStart";
		Dictionary<string, object>		dict = new Dictionary<string, object>();
		// Objective 2 becomes "objective2"; the start and complete events use the same key, so
		// they can be paired.
		dict.Add("objective", "objective" + objective.ToString());
		Analytics.CustomEvent(eventName, dict);
	}


	public static void				Level1ObjectiveCompleted(int objective)
	{
		string							eventName = "L1ObjectiveComplete";
		Dictionary<string, object>		dict = new Dictionary<string, object>();
		dict.Add("objective", "objective" + objective.ToString());
		Analytics.CustomEvent(eventName, dict);
	}

	public static void				Level1PowerNodePlaced()
	{
		string							eventName = "L1PowerNodePlaced";
		Analytics.CustomEvent(eventName);
	}


	public static void				Level1PowerNodeBuilt()
	{
		string							eventName = "L1PowerNodeBuilt";
		Analytics.CustomEvent(eventName);
	}

	public static void				Level1PowerNodeSold()
	{
		string							eventName = "L1PowerNodeSold";
		Analytics.CustomEvent(eventName);
	}


	public static void				Level1MinerUpgraded()
	{
		string							eventName = "L1MinerUpgraded";
		Analytics.CustomEvent(eventName);
	}


	public static void				IntroStarted()
	{
		string							eventName = "IntroStarted";
		Analytics.CustomEvent(eventName);
	}

	public static void				IntroFinished(bool bSkipped)
	{
		string							eventName = "IntroFinished";
		Dictionary<string, object>		dict = new Dictionary<string, object>();
		dict.Add("skipped", (bSkipped) ? "yes" : "no");
		Analytics.CustomEvent(eventName, dict);
	}


	public static void				PrologueStarted()
	{
		string							eventName = "PrologueStarted";
		Analytics.CustomEvent(eventName);
	}

	public static void				PrologueFinished()
	{
		string							eventName = "PrologueFinished";
		Analytics.CustomEvent(eventName);
	}


	public static void				AddRewardsEvent(int campaign, int level, Difficulty difficulty, GameMode gameMode,
										int campaignBucks, int minedBucks, int collectedBucks, int enemyKillBucks, int modeBonusBucks, 
										int collectedGems)
	{
		string							eventName = "AddRewards";
		Dictionary<string, object>		dict = new Dictionary<string, object>();
		dict.Add("campaign", "campaign" + campaign.ToString());
		dict.Add("level", "level" + level.ToString());
		dict.Add("difficulty", difficulty.ToString());
		dict.Add("gameMode", gameMode.ToString());
		// The location fields are prefixed strings, while the six reward amounts are added as raw
		// integers and so arrive as numeric parameters.
		dict.Add("campaignBucks", campaignBucks);
		dict.Add("minedBucks", minedBucks);
		dict.Add("collectedBucks", collectedBucks);
		dict.Add("enemyKillBucks", enemyKillBucks);
		dict.Add("modeBonusBucks", modeBonusBucks);
		dict.Add("collectedGems", collectedGems);
		Analytics.CustomEvent(eventName, dict);
	}


	public static void				WeaponPurchaseEvent(StructureType struc, StationAbilityType ability)
	{
		string						weaponName;
		// The structure name is used unless it is StructureType.Unknown, so an ability purchase
		// has to pass Unknown as struc for the ability name to be recorded.
		if (struc != StructureType.Unknown)
		{
			weaponName = struc.ToString();
		}
		else
		{
			weaponName = ability.ToString();
		}
		string							eventName = "WeaponBuy";
		Dictionary<string, object>		dict = new Dictionary<string, object>();
		dict.Add("weaponName", weaponName);
		Analytics.CustomEvent(eventName, dict);
	}

	public static void				WeaponPersistentUpgradeEvent(PersistentUpgradeType upgradeType, int upgradeLevel)
	{
		string							eventName = "WeaponUpgrade";
		Dictionary<string, object>		dict = new Dictionary<string, object>();
		dict.Add("upgradeType", upgradeType.ToString());
		// Upgrade level 3 becomes "level3", the same form the level events use.
		dict.Add("upgradeLevel", "level" + upgradeLevel.ToString());
		Analytics.CustomEvent(eventName, dict);
	}


	public static void				DailyQuestFirstIssued()
	{
		string							eventName = "DailyQuestFirstIssued";
		Analytics.CustomEvent(eventName);
	}

	public static void				DailyQuestsIssued(int numQuests)
	{
		string							eventName = "DailyQuestsIssued";
		Dictionary<string, object>		dict = new Dictionary<string, object>();
		// The quest count is sent as a raw integer, without a prefix.
		dict.Add("numQuests", numQuests);
		Analytics.CustomEvent(eventName, dict);
	}

	public static void				DailyQuestCanceled(DailyQuestType type)
	{
		string							eventName = "DailyQuestCanceled";
		Dictionary<string, object>		dict = new Dictionary<string, object>();
		// The quest type is sent by its enum name; cancel and complete use the same "type" key.
		dict.Add("type", type.ToString());
		Analytics.CustomEvent(eventName, dict);
	}

	public static void				DailyQuestCompleted(DailyQuestType type)
	{
		string							eventName = "DailyQuestCompleted";
		Dictionary<string, object>		dict = new Dictionary<string, object>();
		dict.Add("type", type.ToString());
		Analytics.CustomEvent(eventName, dict);
	}


	public static void				PremiumBuffEnergyChargeUsed()
	{
		string							eventName = "PremiumBuffEnergyChargeUsed";
		Analytics.CustomEvent(eventName);
	}

	public static void				PremiumBuffInvincibilityUsed()
	{
		string							eventName = "PremiumBuffInvincibilityUsed";
		Analytics.CustomEvent(eventName);
	}


	public static void				RewardAdButtonClicked()
	{
		// The sent names start with Advert, which differs from these method names.
		string							eventName = "AdvertRewardClicked";
		Analytics.CustomEvent(eventName);
	}

	public static void				RewardAdRewardIssued()
	{
		string							eventName = "AdvertRewardIssued";
		Analytics.CustomEvent(eventName);
	}



	public static void				GameplayStructurePlaced(StructureType type)
	{
		string							eventName = "GameplayStructurePlaced";
		Dictionary<string, object>		dict = new Dictionary<string, object>();
		// Structure and ability types are sent by enum name under the key "type" in the placed,
		// sold and ability-used events.
		dict.Add("type", type.ToString());
		Analytics.CustomEvent(eventName, dict);
	}


	public static void				GameplayStructureSold(StructureType type)
	{
		string							eventName = "GameplayStructureSold";
		Dictionary<string, object>		dict = new Dictionary<string, object>();
		dict.Add("type", type.ToString());
		Analytics.CustomEvent(eventName, dict);
	}


	public static void				GameplayStationAbilityUsed(StationAbilityType type)
	{
		string							eventName = "GameplayStationAbilityUsed";
		Dictionary<string, object>		dict = new Dictionary<string, object>();
		dict.Add("type", type.ToString());
		Analytics.CustomEvent(eventName, dict);
	}
}
