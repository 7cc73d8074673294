// Frontend scene, part two: the shop, daily quest and timed reward canvases, the backup panel
// and the online panel, built the way the scene file holds them.
using UnityEngine;
using UnityEngine.UI;

public static class FrontendPanels
{
	/// <summary>The shop canvas (ShopManager with its panels).</summary>
	public static GameObject BuildShopCanvas()
	{
		// Inactive in the scene: FrontendManager.Awake switches it on.
		GameObject canvas = SceneKit.Canvas("ShopManagerCanvas", null, false);
		ShopManager shop = canvas.AddComponent<ShopManager>();
		shop.m_BackgroundBG = SceneKit.Image("BackgroundBG", canvas.transform, "ShopBackground");

		shop.m_MainPanel = BuildShopMainPanel(canvas.transform);

		//// Out of bucks
		GameObject outOfBucks = SceneKit.Image("OutOfBucksPanel", canvas.transform, "PanelBG").gameObject;
		ShopOutOfBucksPanel outPanel = outOfBucks.AddComponent<ShopOutOfBucksPanel>();
		Label("TitleText", outOfBucks.transform, "Title_NotEnoughBucks");
		outPanel.m_RequiredBucksText = SceneKit.Text("RequiredBucksText", outOfBucks.transform);
		outPanel.m_VisitShopText = SceneKit.Text("VisitShopText", outOfBucks.transform, "Visit the shop?");
		outPanel.m_YesButton = Btn("YesButton", outOfBucks.transform, outPanel, "YesButtonClicked", null, "Btn_Yes").gameObject;
		outPanel.m_NoButton = Btn("NoButton", outOfBucks.transform, outPanel, "NoButtonClicked", null, "Btn_No").gameObject;
		outPanel.m_OKButton = Btn("OKButton", outOfBucks.transform, outPanel, "NoButtonClicked", null, "Btn_OK").gameObject;
		shop.m_OutOfBucksPanel = outPanel;

		//// Bucks spend confirmation
		GameObject confirm = SceneKit.Image("ConfirmationPanel", canvas.transform, "PanelBG").gameObject;
		ShopConfirmationPanel confirmPanel = confirm.AddComponent<ShopConfirmationPanel>();
		confirmPanel.m_ConfirmationText = SceneKit.Text("ConfirmationText", confirm.transform);
		Btn("OKButton", confirm.transform, confirmPanel, "OKPressed", null, "Btn_OK");
		Btn("CancelButton", confirm.transform, confirmPanel, "CancelPressed", null, "Btn_Cancel");
		shop.m_ConfirmationPanel = confirmPanel;

		//// IAP progress
		GameObject progress = SceneKit.Image("IAPProgressPanel", canvas.transform, "PanelBG").gameObject;
		ShopIAPProgressPanel progressPanel = progress.AddComponent<ShopIAPProgressPanel>();
		progressPanel.m_ProgressMessageText = SceneKit.Text("ProgressMessageText", progress.transform);
		progressPanel.m_OKButton = Btn("OKButton", progress.transform, progressPanel, "OKButtonClicked", null, "Btn_OK");
		shop.m_IAPProgressPanel = progressPanel;

		//// Buy campaign
		GameObject campaign = SceneKit.Image("BuyCampaignPanel", canvas.transform, "PanelBG").gameObject;
		ShopBuyCampaignPanel campaignPanel = campaign.AddComponent<ShopBuyCampaignPanel>();
		Label("TitleText", campaign.transform, "Title_BuyCampaign");
		SceneKit.Image("CampaignImage", campaign.transform, "Campaign1");
		Button buy = SceneKit.Button("BuyButton", campaign.transform, campaignPanel, "BuyBtnPressed");
		campaignPanel.m_BuyCampaignButtonText = SceneKit.Text("Text", buy.transform);
		Btn("NoButton", campaign.transform, campaignPanel, "NoBtnPressed", null, "Btn_No");
		shop.m_BuyCampaignPanel = campaignPanel;

		return canvas;
	}

	/// <summary>The shop's main panel: the gem packs, gem selling, the campaign offer and back.</summary>
	static ShopMainPanel BuildShopMainPanel(Transform parent)
	{
		GameObject main = SceneKit.Image("MainPanel", parent, "ShopPanelBG").gameObject;
		ShopMainPanel panel = main.AddComponent<ShopMainPanel>();
		Label("TitleText", main.transform, "Title_Shop");

		int numPacks = 4;
		panel.m_GemPackSizes = new Text[numPacks];
		panel.m_GemPackPrices = new Text[numPacks];
		panel.m_GemPackBonuses = new Text[numPacks];
		panel.m_ServerBonusPanels = new GameObject[numPacks];
		for (int i = 0; i < numPacks; ++i)
		{
			GameObject pack = SceneKit.UI("GemPack" + (i + 1), main.transform);
			SceneKit.Image("Icon", pack.transform, "GemPack" + (i + 1));
			panel.m_GemPackSizes[i] = SceneKit.Text("SizeText", pack.transform);
			panel.m_GemPackPrices[i] = SceneKit.Text("PriceText", pack.transform);
			GameObject bonus = SceneKit.Image("BonusPanel", pack.transform, "BonusBadge").gameObject;
			panel.m_ServerBonusPanels[i] = bonus;
			panel.m_GemPackBonuses[i] = SceneKit.Text("BonusText", bonus.transform);
			Btn("BuyButton", pack.transform, panel, "ClickedBuyGems", i, "Btn_Buy");
		}

		GameObject sell = SceneKit.UI("SellGemsPanel", main.transform);
		Label("TitleText", sell.transform, "Title_SellGems");
		int[] sellSizes = { 1, 10, 100 };
		for (int i = 0; i < sellSizes.Length; ++i)
		{
			Button b = Btn("SellButton" + sellSizes[i], sell.transform, panel, "ClickedSellGems", i, "Btn_Sell");
			SceneKit.Text("GemsText", b.transform, sellSizes[i].ToString());
			SceneKit.Text("BucksText", b.transform, (sellSizes[i] * 10).ToString());
		}

		GameObject offer = SceneKit.UI("CampaignOffer", main.transform);
		panel.m_BuyCampaignPanel = offer;
		Label("TitleText", offer.transform, "Title_BuyCampaign");
		panel.m_CampaignPrice = SceneKit.Text("PriceText", offer.transform);
		Btn("BuyCampaignButton", offer.transform, panel, "ClickedBuyCampaignButton", null, "Btn_Buy");

		panel.m_RestorePurchaseButton = Btn("RestorePurchaseButton", main.transform, panel, "ClickedRestorePurchases", null, "Btn_Restore").gameObject;
		Btn("BackButton", main.transform, panel, "ClickedBackBtn", null, "Btn_Back");
		return panel;
	}

	/// <summary>The daily quest canvas.</summary>
	public static GameObject BuildDailyQuestCanvas()
	{
		GameObject canvas = SceneKit.Canvas("DailyQuestCanvas", null, false);
		DailyQuestCanvas quests = canvas.AddComponent<DailyQuestCanvas>();
		GameObject panel = SceneKit.Image("Panel", canvas.transform, "QuestPanelBG").gameObject;
		Label("TitleText", panel.transform, "Title_DailyQuests");

		quests.m_QuestSlots = new GameObject[GlobalDefines.DAILY_QUEST_ACTIVE_NUM_MAX];
		for (int i = 0; i < quests.m_QuestSlots.Length; ++i)
		{
			GameObject slot = SceneKit.Image("QuestSlot" + (i + 1), panel.transform, "QuestSlotBG").gameObject;
			SceneKit.Text("questText", slot.transform);
			SceneKit.Text("progressText", slot.transform);
			Text reward = SceneKit.Text("rewardText", slot.transform);
			SceneKit.Image("RewardIcon", reward.transform, "BucksIcon");
			Btn("CollectButton", slot.transform, quests, "CollectButtonPressed", i, "Btn_Collect");
			Btn("CancelButton", slot.transform, quests, "CancelButtonPressed", i, "Btn_Cancel");
			quests.m_QuestSlots[i] = slot;
		}

		Btn("BackButton", panel.transform, quests, "BackButtonPressed", null, "Btn_Back");
		return canvas;
	}

	/// <summary>The timed reward (scout drone) canvas.</summary>
	public static GameObject BuildTimedRewardCanvas()
	{
		GameObject canvas = SceneKit.Canvas("TimedRewardCanvas", null, false);
		TimedRewardCanvas reward = canvas.AddComponent<TimedRewardCanvas>();
		GameObject panel = SceneKit.Image("Panel", canvas.transform, "DronePanelBG").gameObject;
		Label("TitleText", panel.transform, "Title_ScoutDrone");
		SceneKit.Image("DroneImage", panel.transform, "ScoutDrone");
		reward.m_ProgressText = SceneKit.Text("ProgressText", panel.transform);

		GameObject rewardPanel = SceneKit.UI("RewardPanel", panel.transform);
		reward.m_RewardPanel = rewardPanel;
		reward.m_RewardText = SceneKit.Text("RewardText", rewardPanel.transform);
		reward.m_RewardButton = Btn("ClaimButton", rewardPanel.transform, reward, "ClaimRewardButtonPressed", null, "Btn_Claim").gameObject;

		Btn("BackButton", panel.transform, reward, "BackButtonPressed", null, "Btn_Back");
		return canvas;
	}

	/// <summary>The main menu's backup panel (CloudSavePanel with its confirmation panel and list), under parent.</summary>
	public static CloudSavePanel BuildBackupPanel(Transform parent)
	{
		// Active in the scene so its Awake registers the conflict listener; MainMenuCanvas hides it.
		GameObject go = SceneKit.Image("BackupPanel", parent, "BackupPanelBG").gameObject;
		CloudSavePanel panel = go.AddComponent<CloudSavePanel>();
		Label("TitleText", go.transform, "Title_CloudBackup");
		panel.m_StatusText = SceneKit.Text("StatusText", go.transform);
		panel.m_DeviceNameText = SceneKit.Text("DeviceNameText", go.transform);

		Texture2D icon = new Texture2D();
		icon.name = "GoogleSaveIcon";
		panel.m_GoogleSaveIcon = icon;

		GameObject list = SceneKit.UI("SaveGameList", go.transform);
		list.AddComponent<ToggleGroup>();
		panel.m_SaveGameList = list.GetComponent<RectTransform>();
		panel.m_SaveGameInfoPrefab = BuildSaveGameInfoPrefab();

		panel.m_UploadButton = Btn("UploadButton", go.transform, panel, "UploadButtonClicked", null, "Btn_Upload");
		panel.m_DownloadButton = Btn("DownloadButton", go.transform, panel, "DownloadButtonClicked", null, "Btn_Download");
		Btn("CloseButton", go.transform, panel, "ToggleOpen", null, "Btn_Close");

		GameObject confirm = SceneKit.Image("ConfirmationPanel", go.transform, "PanelBG").gameObject;
		CloudSaveConfirmationPanel confirmPanel = confirm.AddComponent<CloudSaveConfirmationPanel>();
		confirmPanel.m_Text = SceneKit.Text("Text", confirm.transform);
		confirmPanel.m_YesButton = Btn("YesButton", confirm.transform, confirmPanel, "YesButtonPressed", null, "Btn_Yes").gameObject;
		confirmPanel.m_NoButton = Btn("NoButton", confirm.transform, confirmPanel, "NoButtonPressed", null, "Btn_No").gameObject;
		confirmPanel.m_OKButton = Btn("OKButton", confirm.transform, confirmPanel, "OKButtonPressed", null, "Btn_OK").gameObject;
		confirmPanel.m_CloudSavePanel = panel;
		panel.m_ConfirmationPanel = confirmPanel;

		return panel;
	}

	/// <summary>The save list's row prefab: a toggle showing one save's time and device.</summary>
	static GameObject BuildSaveGameInfoPrefab()
	{
		GameObject row = SceneKit.Prefab("SaveGameInfo", true);
		row.AddComponent<Image>();
		Toggle toggle = row.AddComponent<Toggle>();
		CloudSaveGameInfoButton info = row.AddComponent<CloudSaveGameInfoButton>();
		toggle.graphic = SceneKit.Image("Checkmark", row.transform, "Checkmark");
		info.m_ModificationTimeText = SceneKit.Text("ModificationTimeText", row.transform);
		info.m_DeviceText = SceneKit.Text("DeviceText", row.transform);
		toggle.onValueChanged.AddPersistentListener(info, "OnToggle");
		return row;
	}

	/// <summary>The level select's online panel (OnlineGamePanel), under parent.</summary>
	public static GameObject BuildOnlinePanel(Transform parent)
	{
		// LevelSelectCanvas.Start hides it; OnlineGamePanel.Start finds the labels by path.
		GameObject go = SceneKit.Image("OnlineGamePanel", parent, "OnlinePanelBG").gameObject;
		OnlineGamePanel panel = go.AddComponent<OnlineGamePanel>();
		Label("TitleText", go.transform, "Title_OnlineSector");

		GameObject info = SceneKit.UI("InfoPanel", go.transform);
		Caption(info.transform, "ConnectedLabel", "Connection");
		Caption(info.transform, "PlayerAuthenticatedLabel", "Authenticated");
		Caption(info.transform, "PlayerGameCenterLabel", "Game Center");
		Caption(info.transform, "PlayerNameLabel", "Player");
		Caption(info.transform, "PlayerIDLabel", "Player ID");

		GameObject sector = SceneKit.UI("SectorPanel", go.transform);
		Caption(sector.transform, "NameLabel", "Sector");
		Caption(sector.transform, "CrystalLabel", "Crystal");
		Caption(sector.transform, "OwnedPlayerLabel", "Owner");

		Btn("FindSectorButton", go.transform, panel, "FindSectorButtonPressed", null, "Title_NextSector");
		Btn("PlayButton", go.transform, panel, "PlayButtonPressed", null, "Btn_Play");
		Btn("BackButton", go.transform, panel, "BackButtonPressed", null, "Btn_Back");
		return go;
	}

	////////////////////////////////////////////////////////////////////////////////
	// Helpers

	/// <summary>A text showing the string of key in the current language (MLTText).</summary>
	static Text Label(string name, Transform parent, string key)
	{
		Text t = SceneKit.Text(name, parent);
		t.gameObject.AddComponent<MLTText>().m_TextKey = key;
		return t;
	}

	/// <summary>A button with a localised label.</summary>
	static Button Btn(string name, Transform parent, Component target, string method, object argument, string key)
	{
		Button b = SceneKit.Button(name, parent, target, method, argument);
		Label("Text", b.transform, key);
		return b;
	}

	/// <summary>A value label (filled by code) with a fixed caption before it.</summary>
	static Text Caption(Transform parent, string labelName, string caption)
	{
		SceneKit.Text(labelName + "Caption", parent, caption);
		return SceneKit.Text(labelName, parent);
	}
}
