// Frontend scene, part two: the shop, daily quest and timed reward canvases, the backup panel
// and the online panel, built the way the scene file holds them.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder creates a canvas or panel, adds its controller component, and fills that
/// component's fields with the children it creates. The caller keeps or parents the returned
/// object.
/// </summary>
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
		// The component sits on the panel's own background image object, and each field is filled
		// as its child is created.
		ShopOutOfBucksPanel outPanel = outOfBucks.AddComponent<ShopOutOfBucksPanel>();
		SceneKit.Label("TitleText", outOfBucks.transform, "Title_NotEnoughBucks");
		outPanel.m_RequiredBucksText = SceneKit.Text("RequiredBucksText", outOfBucks.transform);
		outPanel.m_VisitShopText = SceneKit.Text("VisitShopText", outOfBucks.transform, "Visit the shop?");
		outPanel.m_YesButton = SceneKit.KeyButton("YesButton", outOfBucks.transform, outPanel, "YesButtonClicked", "Btn_Yes").gameObject;
		outPanel.m_NoButton = SceneKit.KeyButton("NoButton", outOfBucks.transform, outPanel, "NoButtonClicked", "Btn_No").gameObject;
		// OKButton passes the same method name as NoButton. A "click
		// ShopOutOfBucksPanel.NoButtonClicked" therefore finds two buttons and succeeds if either
		// one is pressable.
		outPanel.m_OKButton = SceneKit.KeyButton("OKButton", outOfBucks.transform, outPanel, "NoButtonClicked", "Btn_OK").gameObject;
		shop.m_OutOfBucksPanel = outPanel;

		//// Bucks spend confirmation
		GameObject confirm = SceneKit.Image("ConfirmationPanel", canvas.transform, "PanelBG").gameObject;
		ShopConfirmationPanel confirmPanel = confirm.AddComponent<ShopConfirmationPanel>();
		confirmPanel.m_ConfirmationText = SceneKit.Text("ConfirmationText", confirm.transform);
		// These two buttons are not kept in any field; their method names are the only link to the
		// panel.
		SceneKit.KeyButton("OKButton", confirm.transform, confirmPanel, "OKPressed", "Btn_OK");
		SceneKit.KeyButton("CancelButton", confirm.transform, confirmPanel, "CancelPressed", "Btn_Cancel");
		shop.m_ConfirmationPanel = confirmPanel;

		//// IAP progress
		GameObject progress = SceneKit.Image("IAPProgressPanel", canvas.transform, "PanelBG").gameObject;
		ShopIAPProgressPanel progressPanel = progress.AddComponent<ShopIAPProgressPanel>();
		progressPanel.m_ProgressMessageText = SceneKit.Text("ProgressMessageText", progress.transform);
		// Unlike the confirmation panel's buttons, this OK button is handed to its panel.
		progressPanel.m_OKButton = SceneKit.KeyButton("OKButton", progress.transform, progressPanel, "OKButtonClicked", "Btn_OK");
		shop.m_IAPProgressPanel = progressPanel;

		//// Buy campaign
		GameObject campaign = SceneKit.Image("BuyCampaignPanel", canvas.transform, "PanelBG").gameObject;
		ShopBuyCampaignPanel campaignPanel = campaign.AddComponent<ShopBuyCampaignPanel>();
		SceneKit.Label("TitleText", campaign.transform, "Title_BuyCampaign");
		SceneKit.Image("CampaignImage", campaign.transform, "Campaign1");
		// A plain Button without a key is used because its label is a separate Text, which the
		// panel fills through m_BuyCampaignButtonText.
		Button buy = SceneKit.Button("BuyButton", campaign.transform, campaignPanel, "BuyBtnPressed");
		campaignPanel.m_BuyCampaignButtonText = SceneKit.Text("Text", buy.transform);
		SceneKit.KeyButton("NoButton", campaign.transform, campaignPanel, "NoBtnPressed", "Btn_No");
		shop.m_BuyCampaignPanel = campaignPanel;

		return canvas;
	}

	/// <summary>The shop's main panel: the gem packs, gem selling, the campaign offer and back.</summary>
	static ShopMainPanel BuildShopMainPanel(Transform parent)
	{
		GameObject main = SceneKit.Image("MainPanel", parent, "ShopPanelBG").gameObject;
		ShopMainPanel panel = main.AddComponent<ShopMainPanel>();
		SceneKit.Label("TitleText", main.transform, "Title_Shop");

		// All four arrays are sized from numPacks, so index i in each refers to the same pack and
		// matches the i passed to its buy button.
		int numPacks = 4;
		panel.m_GemPackSizes = new Text[numPacks];
		panel.m_GemPackPrices = new Text[numPacks];
		panel.m_GemPackBonuses = new Text[numPacks];
		panel.m_ServerBonusPanels = new GameObject[numPacks];
		for (int i = 0; i < numPacks; ++i)
		{
			// Object names count from 1 while the index counts from 0; GemPack1 holds index 0.
			GameObject pack = SceneKit.UI("GemPack" + (i + 1), main.transform);
			SceneKit.Image("Icon", pack.transform, "GemPack" + (i + 1));
			panel.m_GemPackSizes[i] = SceneKit.Text("SizeText", pack.transform);
			panel.m_GemPackPrices[i] = SceneKit.Text("PriceText", pack.transform);
			GameObject bonus = SceneKit.Image("BonusPanel", pack.transform, "BonusBadge").gameObject;
			panel.m_ServerBonusPanels[i] = bonus;
			panel.m_GemPackBonuses[i] = SceneKit.Text("BonusText", bonus.transform);
			// The pack index is the button's argument, so "click ShopMainPanel.ClickedBuyGems 2"
			// presses GemPack3's button.
			SceneKit.KeyButton("BuyButton", pack.transform, panel, "ClickedBuyGems", "Btn_Buy", i);
		}

		GameObject sell = SceneKit.UI("SellGemsPanel", main.transform);
		SceneKit.Label("TitleText", sell.transform, "Title_SellGems");
		// The buttons pass the index, not the size: SellButton100 passes 2.
		int[] sellSizes = { 1, 10, 100 };
		for (int i = 0; i < sellSizes.Length; ++i)
		{
			Button b = SceneKit.KeyButton("SellButton" + sellSizes[i], sell.transform, panel, "ClickedSellGems", "Btn_Sell", i);
			SceneKit.Text("GemsText", b.transform, sellSizes[i].ToString());
			// The bucks label is fixed when the scene is built. With IAP_GEM_BUCKS_VALUE at v, the
			// 10-gem button reads 10×v.
			SceneKit.Text("BucksText", b.transform, (sellSizes[i] * GlobalDefines.IAP_GEM_BUCKS_VALUE).ToString());
		}

		GameObject offer = SceneKit.UI("CampaignOffer", main.transform);
		// The offer object is the main panel's m_BuyCampaignPanel, which is separate from the
		// ShopBuyCampaignPanel component held by the shop.
		panel.m_BuyCampaignPanel = offer;
		SceneKit.Label("TitleText", offer.transform, "Title_BuyCampaign");
		panel.m_CampaignPrice = SceneKit.Text("PriceText", offer.transform);
		SceneKit.KeyButton("BuyCampaignButton", offer.transform, panel, "ClickedBuyCampaignButton", "Btn_Buy");

		// The restore button is kept as a GameObject, not as a Button.
		panel.m_RestorePurchaseButton = SceneKit.KeyButton("RestorePurchaseButton", main.transform, panel, "ClickedRestorePurchases", "Btn_Restore").gameObject;
		SceneKit.KeyButton("BackButton", main.transform, panel, "ClickedBackBtn", "Btn_Back");
		return panel;
	}

	/// <summary>The daily quest canvas.</summary>
	public static GameObject BuildDailyQuestCanvas()
	{
		GameObject canvas = SceneKit.Canvas("DailyQuestCanvas", null, false);
		DailyQuestCanvas quests = canvas.AddComponent<DailyQuestCanvas>();
		GameObject panel = SceneKit.Image("Panel", canvas.transform, "QuestPanelBG").gameObject;
		SceneKit.Label("TitleText", panel.transform, "Title_DailyQuests");

		// The number of slots follows DAILY_QUEST_ACTIVE_NUM_MAX, and the slot array is created at
		// that length before the loop fills it.
		quests.m_QuestSlots = new GameObject[GlobalDefines.DAILY_QUEST_ACTIVE_NUM_MAX];
		for (int i = 0; i < quests.m_QuestSlots.Length; ++i)
		{
			GameObject slot = SceneKit.Image("QuestSlot" + (i + 1), panel.transform, "QuestSlotBG").gameObject;
			// The slot's text labels are not stored in any field; only the slot object is kept,
			// and the labels are found under it by their exact lowercase names.
			SceneKit.Text("questText", slot.transform);
			SceneKit.Text("progressText", slot.transform);
			Text reward = SceneKit.Text("rewardText", slot.transform);
			SceneKit.Image("RewardIcon", reward.transform, "BucksIcon");
			// Both buttons carry the slot index, so Collect and Cancel act on the slot they sit
			// in.
			SceneKit.KeyButton("CollectButton", slot.transform, quests, "CollectButtonPressed", "Btn_Collect", i);
			SceneKit.KeyButton("CancelButton", slot.transform, quests, "CancelButtonPressed", "Btn_Cancel", i);
			quests.m_QuestSlots[i] = slot;
		}

		// The back button sits on the panel, outside the slot loop, and carries no argument.
		SceneKit.KeyButton("BackButton", panel.transform, quests, "BackButtonPressed", "Btn_Back");
		return canvas;
	}

	/// <summary>The timed reward (scout drone) canvas.</summary>
	public static GameObject BuildTimedRewardCanvas()
	{
		GameObject canvas = SceneKit.Canvas("TimedRewardCanvas", null, false);
		TimedRewardCanvas reward = canvas.AddComponent<TimedRewardCanvas>();
		GameObject panel = SceneKit.Image("Panel", canvas.transform, "DronePanelBG").gameObject;
		SceneKit.Label("TitleText", panel.transform, "Title_ScoutDrone");
		SceneKit.Image("DroneImage", panel.transform, "ScoutDrone");
		reward.m_ProgressText = SceneKit.Text("ProgressText", panel.transform);

		// RewardPanel groups the reward text and the claim button so they can be shown or hidden
		// together through m_RewardPanel.
		GameObject rewardPanel = SceneKit.UI("RewardPanel", panel.transform);
		reward.m_RewardPanel = rewardPanel;
		reward.m_RewardText = SceneKit.Text("RewardText", rewardPanel.transform);
		reward.m_RewardButton = SceneKit.KeyButton("ClaimButton", rewardPanel.transform, reward, "ClaimRewardButtonPressed", "Btn_Claim").gameObject;

		SceneKit.KeyButton("BackButton", panel.transform, reward, "BackButtonPressed", "Btn_Back");
		return canvas;
	}

	/// <summary>The main menu's backup panel (CloudSavePanel with its confirmation panel and list), under parent.</summary>
	public static CloudSavePanel BuildBackupPanel(Transform parent)
	{
		// Active in the scene so its Awake registers the conflict listener; MainMenuCanvas hides it.
		GameObject go = SceneKit.Image("BackupPanel", parent, "BackupPanelBG").gameObject;
		// The component sits on the background image object, and its fields are filled below.
		CloudSavePanel panel = go.AddComponent<CloudSavePanel>();
		SceneKit.Label("TitleText", go.transform, "Title_CloudBackup");
		panel.m_StatusText = SceneKit.Text("StatusText", go.transform);
		panel.m_DeviceNameText = SceneKit.Text("DeviceNameText", go.transform);

		Texture2D icon = new Texture2D();
		icon.name = "GoogleSaveIcon";
		panel.m_GoogleSaveIcon = icon;

		GameObject list = SceneKit.UI("SaveGameList", go.transform);
		list.AddComponent<ToggleGroup>();
		panel.m_SaveGameList = list.GetComponent<RectTransform>();
		// The row prefab is built once here, and the panel holds it in m_SaveGameInfoPrefab.
		panel.m_SaveGameInfoPrefab = BuildSaveGameInfoPrefab();

		panel.m_UploadButton = SceneKit.KeyButton("UploadButton", go.transform, panel, "UploadButtonClicked", "Btn_Upload");
		panel.m_DownloadButton = SceneKit.KeyButton("DownloadButton", go.transform, panel, "DownloadButtonClicked", "Btn_Download");
		// The close button calls ToggleOpen and is not stored in any field.
		SceneKit.KeyButton("CloseButton", go.transform, panel, "ToggleOpen", "Btn_Close");

		GameObject confirm = SceneKit.Image("ConfirmationPanel", go.transform, "PanelBG").gameObject;
		CloudSaveConfirmationPanel confirmPanel = confirm.AddComponent<CloudSaveConfirmationPanel>();
		confirmPanel.m_Text = SceneKit.Text("Text", confirm.transform);
		confirmPanel.m_YesButton = SceneKit.KeyButton("YesButton", confirm.transform, confirmPanel, "YesButtonPressed", "Btn_Yes").gameObject;
		confirmPanel.m_NoButton = SceneKit.KeyButton("NoButton", confirm.transform, confirmPanel, "NoButtonPressed", "Btn_No").gameObject;
		confirmPanel.m_OKButton = SceneKit.KeyButton("OKButton", confirm.transform, confirmPanel, "OKButtonPressed", "Btn_OK").gameObject;
		// The confirmation panel and the backup panel each hold a reference to the other.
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
		// A Unity Toggle shows its graphic only while it is on, so the checkmark marks the
		// selected save.
		toggle.graphic = SceneKit.Image("Checkmark", row.transform, "Checkmark");
		info.m_ModificationTimeText = SceneKit.Text("ModificationTimeText", row.transform);
		info.m_DeviceText = SceneKit.Text("DeviceText", row.transform);
		// Every change of the toggle's state calls OnToggle on the row's info component.
		toggle.onValueChanged.AddPersistentListener(info, "OnToggle");
		return row;
	}

	/// <summary>The level select's online panel (OnlineGamePanel), under parent.</summary>
	public static GameObject BuildOnlinePanel(Transform parent)
	{
		// LevelSelectCanvas.Start hides it; OnlineGamePanel.Start finds the labels by path.
		GameObject go = SceneKit.Image("OnlineGamePanel", parent, "OnlinePanelBG").gameObject;
		OnlineGamePanel panel = go.AddComponent<OnlineGamePanel>();
		SceneKit.Label("TitleText", go.transform, "Title_OnlineSector");

		// Each Caption call adds a fixed caption Text followed by an empty value Text. For
		// example, "ConnectedLabelCaption" reads "Connection", and "InfoPanel/ConnectedLabel" is
		// left for code to fill.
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

		// The find-sector button takes its text from the Title_NextSector key, not from a Btn_
		// key.
		SceneKit.KeyButton("FindSectorButton", go.transform, panel, "FindSectorButtonPressed", "Title_NextSector");
		SceneKit.KeyButton("PlayButton", go.transform, panel, "PlayButtonPressed", "Btn_Play");
		SceneKit.KeyButton("BackButton", go.transform, panel, "BackButtonPressed", "Btn_Back");
		return go;
	}

	////////////////////////////////////////////////////////////////////////////////
	// Helpers

	/// <summary>A value label (filled by code) with a fixed caption before it.</summary>
	static Text Caption(Transform parent, string labelName, string caption)
	{
		// The caption is created first, so it comes before its value label among the siblings.
		SceneKit.Text(labelName + "Caption", parent, caption);
		return SceneKit.Text(labelName, parent);
	}
}
