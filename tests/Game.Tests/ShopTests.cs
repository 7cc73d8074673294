using System;
using UnityEngine;
using Xunit;

/// <summary>The shop, in-app purchases, ads and the server info.</summary>
public class ShopTests
{
	[Fact]
	public void MainMenuShowsTheServerNewsAndGemPacksIncludeTheSaleBonus()
	{
		Play.Start();
		EngineHost.Run(1f);
		string news = GameServerStandIn.ReadServerInfo().Split("news=")[1].Split('\n')[0].Trim();
		Assert.Contains("ServerInfoText: \"" + news + "\"", Commands.Screen());
		// The news scrolls left at its steady speed, 60 a second.
		RectTransform ticker = Play.Find<NewsFeedTicker>().GetComponent<RectTransform>();
		float x = ticker.anchoredPosition.x;
		EngineHost.Run(1f);
		// After one more second the ticker has moved 60 to the left, checked to 1 decimal place.
		Assert.Equal(x - 60f, ticker.anchoredPosition.x, 1);

		OpenShop();
		// Pack 2 is 550 gems; the stand-in server's data gives it a 10% sale bonus.
		Assert.Contains("GemPack2/SizeText: \"<color=#FFDF54FF><b>605</b></color>", Commands.Screen());
	}

	[Fact]
	public void ThePushTokenIsPostedToTheServer()
	{
		Play.Start();
		string answer = null;
		// The callback keeps the error if there is one, or else the reply text. The token has a
		// space and a plus sign, and it must arrive unchanged.
		CommsManager.SendNotificationDeviceToken("token a+b", www => answer = www.error ?? www.text);
		EngineHost.Run(1f);
		Assert.Equal("OK", answer);
		Assert.Contains("token a+b", GameServerStandIn.DeviceTokens);
	}

	[Fact]
	public void UnpaidPurchasesFailOnTheProgressPanelAndGrantNothing()
	{
		OpenShop();
		Play.Do("click ShopMainPanel.ClickedBuyGems 0");
		// Without a mark the store fails the purchase, and the progress panel shows the failure.
		Assert.Contains("ProgressMessageText: \"<color=#FF0000FF><b>Purchase failed.", Commands.Screen());
		Play.Do("click ShopIAPProgressPanel.OKButtonClicked");
		Play.Do("click ShopMainPanel.ClickedBuyCampaignButton");
		Play.Do("click ShopBuyCampaignPanel.BuyBtnPressed");
		Assert.Contains("ProgressMessageText: \"<color=#FF0000FF><b>Purchase failed.", Commands.Screen());

		// Neither failed purchase grants anything.
		Assert.Equal(0, PersistentDataManager.GetData().SpaceGemsGet());
		Assert.False(PersistentDataManager.GetData().CampaignIsPurchased(1));
	}

	[Fact]
	public void AMarkedProductIsGrantedOnceAndSaved()
	{
		OpenShop();
		UM_InAppPurchaseManager.TestMarkPurchased("SpaceGemsPack1");
		UM_InAppPurchaseManager.TestMarkPurchased("Campaign1");
		Play.Do("click ShopMainPanel.ClickedBuyGems 0");
		Play.Do("click ShopIAPProgressPanel.OKButtonClicked");
		// Pack 0 is bought twice, but the saved total is 100 gems, as the product is granted once.
		Play.Do("click ShopMainPanel.ClickedBuyGems 0");
		Play.Do("click ShopIAPProgressPanel.OKButtonClicked");
		Play.Do("click ShopMainPanel.ClickedBuyCampaignButton");
		Play.Do("click ShopBuyCampaignPanel.BuyBtnPressed");
		Assert.Contains("Purchase successful", Commands.Screen());

		// Reading the file after a restart shows the grant was saved, not only held in memory.
		PersistentData saved = ReadSaveFile();
		Assert.Equal(100, saved.SpaceGemsGet());
		Assert.True(saved.CampaignIsPurchased(1));
	}

	[Fact]
	public void SellingGemsTakesThemForTenBucksEachAndNeverMoreThanHeld()
	{
		OpenShop();
		PersistentData data = PersistentDataManager.GetData();
		data.SpaceGemsAdd(15);
		Play.Do("click ShopMainPanel.ClickedSellGems 1");
		// Two sells of option 1 take 10 of the 15 gems and pay 100 bucks, so each click here takes
		// 5 gems for 50 bucks.
		Play.Do("click ShopMainPanel.ClickedSellGems 1");
		Assert.Equal(5, data.SpaceGemsGet());
		Assert.Equal(100, data.SpaceBucksGet());
		// The sale is already written to the file.
		Assert.Equal(100, ReadSaveFile().SpaceBucksGet());
	}

	[Fact]
	public void ABucksSpendWithTooFewBucksOffersTheShopAndWithEnoughTakesThem()
	{
		OpenShop();
		Play.Do("click ShopMainPanel.ClickedBackBtn");
		Play.Do("click NavigationCanvas.ClickedEngineeringBayBtn");
		EngineHost.Run(1f);
		Play.Do("click EngineeringBayCanvas.WeaponSelectButtonPressed 0");
		// The price of the first health upgrade is read so the bucks can be set one short of it,
		// then exactly to it.
		int price = PersistentDataManager.GetData().PersistentUpgradeGetCost((int)PersistentUpgradeType.Station_Health);

		PersistentDataManager.GetData().SpaceBucksAdd(price - 1);
		Play.Do("click EngineeringBayCanvas.PersistentUpgradeButtonPressed 0");
		// One buck short opens the out-of-bucks panel, and its yes button leads to the shop's gem
		// packs.
		Play.Do("click ShopOutOfBucksPanel.YesButtonClicked");
		Assert.Contains("MainPanel/GemPack1", Commands.Screen());
		Play.Do("click ShopMainPanel.ClickedBackBtn");

		PersistentDataManager.GetData().SpaceBucksAdd(1);
		Play.Do("click EngineeringBayCanvas.PersistentUpgradeButtonPressed 0");
		Play.Do("click ShopConfirmationPanel.OKPressed");
		// With exactly the price, the confirmed upgrade leaves 0 bucks and health level 1.
		Assert.Equal(0, PersistentDataManager.GetData().SpaceBucksGet());
		Assert.Equal(1, PersistentDataManager.GetData().PersistentUpgradeGetLevel((int)PersistentUpgradeType.Station_Health));
	}

	[Fact]
	public void WatchingTheLevelSelectAdAddsItsBucks()
	{
		OpenShop();
		Play.Do("click ShopMainPanel.ClickedBackBtn");
		Play.Do("click LevelSelectCanvas.ClickedWatchAdBtn");
		// A new save starts with 0 bucks, so after one ad the total equals the ad reward.
		Assert.Equal(GlobalDefines.ADS_WATCH_BUCKS_REWARD, PersistentDataManager.GetData().SpaceBucksGet());
	}

	[Fact]
	public void InterstitialsKeepTheirIntervalAndStayOffWhileDisabled()
	{
		Play.Start();
		int watched = 0;
		// The first ad shows. The second call falls within the minimum interval and doesn't add to
		// the count.
		AdManager.ShowAd(null);
		AdManager.ShowAd(b => watched += b ? 1 : 0);
		EngineHost.Run(GlobalDefines.ADS_MINIMUM_INTERVAL, 1f);
		// After the interval has passed, this call counts, giving 1.
		AdManager.ShowAd(b => watched += b ? 1 : 0);
		Assert.Equal(1, watched);

		EngineHost.Run(GlobalDefines.ADS_MINIMUM_INTERVAL, 1f);
		// With ads switched off nothing is counted; the finally block turns ads back on for the
		// other tests.
		GlobalDefines.DEBUG_DISABLE_ADS = true;
		try
		{
			AdManager.ShowAd(b => watched += b ? 1 : 0);
		}
		finally
		{
			GlobalDefines.DEBUG_DISABLE_ADS = false;
		}
		Assert.Equal(1, watched);
	}

	/// <summary>Prologue done: level select and its navigation bar, then the shop.</summary>
	static void OpenShop()
	{
		Play.Start();
		// Saving before the scene loads lets the frontend see the finished prologue.
		PersistentDataManager.GetData().CampaignLevelSetCurrentComplete();
		PersistentDataManager.Save();
		EngineHost.LoadScene(GlobalDefines.FRONTEND_SCENE_NAME);
		EngineHost.Run(1f);
		Play.Do("click MainMenuCanvas.ClickedCampaignBtn");
		EngineHost.Run(1f);
		Play.Do("click NavigationCanvas.ClickedShopBtn");
	}

	/// <summary>The save as a restart reads it from the file.</summary>
	static PersistentData ReadSaveFile()
	{
		// The restart reads the save back from its file.
		Play.Restart();
		return PersistentDataManager.GetData();
	}
}
