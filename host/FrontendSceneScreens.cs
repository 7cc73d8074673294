// The Frontend scene's screen prefabs that FrontendManager spawns: level select, battle report and
// engineering bay, with every child their code finds by path and every handler wired to a button.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class FrontendScene
{
	/// <summary>The engineering bay's weapon buttons, in button index order (the FEWeapons/weapon index).</summary>
	static readonly string[] WEAPON_BUTTONS =
	{
		"SpaceStation", "Miner", "LaserTurret", "MissileTurret", "InterceptorTurret", "PowerGenerator",
		"RepairStation", "Shipyard", "Radar", "RailgunTurret", "Nova", "Refinery", "BeamTurret",
	};

	////////////////////////////////////////////////////////////////////////// Level select

	static GameObject BuildLevelSelect()
	{
		// The LevelSelectCanvas is added first because every button below is wired to it; each
		// field it uses is assigned as its child is made, so a child built without its assignment
		// leaves that field unset on the component.
		GameObject root = PrefabCanvas("LevelSelectCanvas");
		LevelSelectCanvas ls = root.AddComponent<LevelSelectCanvas>();
		Transform t = root.transform;
		SceneKit.Label("Title", t, "Title_LevelSelect");

		// The star map: campaign levels, endless maps and the selection marker.
		GameObject content = SceneKit.UI("LevelSelectContentView", t);
		Transform c = content.transform;
		ls.m_LevelSelectContentView = content;
		// Campaign buttons are numbered from 1 to CAMPAIGN_NUM_LEVELS, and each passes its own
		// number to ClickedCampaignLevelStartBtn; the number also forms the child names, such as
		// Level3Button and Level3_unlocked.
		for (int level = 1; level <= GlobalDefines.CAMPAIGN_NUM_LEVELS; ++level)
		{
			Button b = SceneKit.Button("Level" + level + "Button", c, ls, "ClickedCampaignLevelStartBtn", level, level.ToString());
			// The buttons zig-zag over three rows: x steps 56 per level from -540 and y cycles
			// with level % 3, so level 1 sits at (-484, 0), level 2 at (-428, 80) and level 3 at
			// (-372, -80).
			b.GetComponent<RectTransform>().anchoredPosition = new Vector2(-540f + level * 56f, (level % 3) * 80f - 80f);
			// The unlocked image is a sibling of its button on the content view, not its child, so
			// it does not follow the position set on the button.
			SceneKit.Image("Level" + level + "_unlocked", c, "LevelUnlocked");
		}
		// Endless maps have their own numbering from 1 and their own handler, and are labelled E1,
		// E2 and so on.
		for (int map = 1; map <= GlobalDefines.ENDLESS_NUM_LEVELS; ++map)
		{
			Button b = SceneKit.Button("Endless" + map + "Button", c, ls, "ClickedEndlessLevelStartBtn", map, "E" + map);
			// Endless buttons share one row at y -220, 100 apart: map 1 at x -200, map 2 at x
			// -100.
			b.GetComponent<RectTransform>().anchoredPosition = new Vector2(-300f + map * 100f, -220f);
			// Each endless button carries its own bestPercent badge with a Text child, so these
			// paths repeat under every endless button.
			GameObject best = SceneKit.Image("bestPercent", b.transform, "BestPercentBG").gameObject;
			SceneKit.Text("Text", best.transform);
		}
		// The prologue reuses the campaign handler with level 0, so that handler receives 0 for
		// the prologue and 1 and up for the numbered levels.
		ls.m_PrologueButton = SceneKit.KeyButton("PrologueButton", c, ls, "ClickedCampaignLevelStartBtn", "Btn_Prologue", 0).gameObject;
		ls.m_IntroButton = SceneKit.KeyButton("IntroButton", c, ls, "ClickedIntroButton", "Btn_Intro").gameObject;
		ls.m_ActiveMarker = SceneKit.Image("ActiveMarker", c, "LevelActiveMarker").gameObject;

		// Difficulty: the button that opens the panel, and a button per difficulty.
		ls.m_DifficultyPanelButton = SceneKit.Button("DifficultyPanelButton", t, ls, "ClickedDifficultyPanelBtn", null, "").gameObject;
		GameObject diffPanel = SceneKit.Image("DifficultyPanel", t).gameObject;
		ls.m_DifficultyPanel = diffPanel;
		// Both arrays are sized 4 to match the loop, and slot i belongs to the button for
		// (Difficulty)i.
		ls.m_DifficultyButton = new Button[4];
		ls.m_DifficultyProgressImage = new Image[4];
		for (int i = 0; i < 4; ++i)
		{
			// The enum name of i gives the child name and the localisation key, such as
			// <name>Button and Btn_<name>; Difficulty needs values 0 to 3 for these to be names
			// and not numbers.
			string name = ((Difficulty)i).ToString();
			Button b = SceneKit.KeyButton(name + "Button", diffPanel.transform, ls, "ClickedDifficultyLevelButton", "Btn_" + name, i);
			SceneKit.Image("selected", b.transform, "DifficultySelected");
			SceneKit.Image("locked", b.transform, "DifficultyLocked");
			Image progress = SceneKit.Image("progress", b.transform, "DifficultyProgress");
			// The Filled type lets a difficulty's progress show through the image's fill amount.
			progress.type = Image.Type.Filled;
			ls.m_DifficultyButton[i] = b;
			ls.m_DifficultyProgressImage[i] = progress;
		}

		// The selected level's details.
		GameObject details = SceneKit.Image("LevelDetailsPanel", t).gameObject;
		Transform d = details.transform;
		ls.m_LevelDetailsPanel = details;
		GameObject titleBG = SceneKit.Image("titleBG", d).gameObject;
		SceneKit.Text("levelNameText", titleBG.transform);
		SceneKit.Text("levelDescriptionText", d);
		// Play and Buy are wired to the same ClickedLevelStartBtn handler, and each is kept on its
		// own field.
		ls.m_PlayButton = SceneKit.KeyButton("PlayButton", d, ls, "ClickedLevelStartBtn", "Btn_Play").gameObject;
		Button buy = SceneKit.KeyButton("BuyButton", d, ls, "ClickedLevelStartBtn", "Btn_Buy");
		SceneKit.Text("price", buy.transform);
		ls.m_BuyButton = buy.gameObject;
		GameObject reward = SceneKit.Image("RewardPanel", d).gameObject;
		ls.m_RewardPanel = reward;
		SceneKit.Label("Title", reward.transform, "Title_Reward");
		ls.m_LevelRewardIcon = SceneKit.Image("RewardIcon", reward.transform);
		ls.m_LevelRewardName = SceneKit.Text("RewardName", reward.transform);
		GameObject endless = SceneKit.UI("EndlessModePanel", d);
		ls.m_EndlessModePanel = endless;
		// The protect toggle gets no handler, and its label is made a child so it sits on the
		// toggle.
		Toggle protect = SceneKit.Toggle("ProtectButton", endless.transform, null, null);
		SceneKit.Label("Label", protect.transform, "Btn_Protect");
		ls.m_ProtectButton = protect.gameObject;

		// Reward ad and online game.
		ls.m_WatchRewardAdBG = SceneKit.Image("WatchRewardAdBG", t, "WatchAdBG").gameObject;
		// The whole ad panel is a button, and its Text child is kept on the component so the label
		// can be changed.
		Button watch = SceneKit.Button("WatchRewardAdPanel", t, ls, "ClickedWatchAdBtn");
		ls.m_WatchRewardAdPanel = watch.gameObject;
		ls.m_WatchRewardAdButtonText = SceneKit.Text("Text", watch.transform);
		SceneKit.KeyButton("OnlineButton", t, ls, "ClickedOnlineGameBtn", "Btn_Online");

		// Pop-ups.
		GameObject buyPanel = SceneKit.Image("BuyLevelPanel", t).gameObject;
		ls.m_BuyLevelPanel = buyPanel;
		GameObject frame = SceneKit.Image("panelFrame", buyPanel.transform).gameObject;
		SceneKit.Label("Title", frame.transform, "Title_BuyLevel");
		SceneKit.Text("LevelNameText", frame.transform);
		Button bucksBuy = SceneKit.Button("BucksBuyBtn", frame.transform, ls, "BuyLevelPanelClickedBucksBuyBtn");
		SceneKit.Text("BucksBuyTxt", bucksBuy.transform);
		SceneKit.KeyButton("CampaignBuyBtn", frame.transform, ls, "BuyLevelPanelClickedCampaignBuyBtn", "Title_BuyCampaign");
		SceneKit.KeyButton("CancelBtn", frame.transform, ls, "BuyLevelPanelClickedCancelBtn", "Btn_Cancel");

		GameObject reqPanel = SceneKit.Image("LevelRequirementPanel", t).gameObject;
		ls.m_LevelRequirementPanel = reqPanel;
		// frame is reused for this panel's own panelFrame; paths such as panelFrame/Title repeat
		// between the two pop-ups and differ only in the panel above them.
		frame = SceneKit.Image("panelFrame", reqPanel.transform).gameObject;
		SceneKit.Label("Title", frame.transform, "Title_LevelRequirement");
		SceneKit.Text("MissingItemText", frame.transform);
		SceneKit.Image("MissingItemIcon", frame.transform);
		SceneKit.KeyButton("OKBtn", frame.transform, ls, "LevelRequirementPanelClickedOKBtn", "Btn_OK");

		// The locked difficulty pop-up has no frame: its text and OK button sit directly on the
		// panel.
		GameObject lockedPanel = SceneKit.Image("LockedDifficultyPanel", t).gameObject;
		ls.m_LockedDifficultyPanel = lockedPanel;
		SceneKit.Label("Text", lockedPanel.transform, "Title_LockedDifficulty");
		SceneKit.KeyButton("OKBtn", lockedPanel.transform, ls, "LockedDifficultyPanelClickedOKBtn", "Btn_OK");

		// FrontendPanels builds the online panel under the same root, and the returned object is
		// kept on the component.
		ls.m_OnlineGamePanel = FrontendPanels.BuildOnlinePanel(t);
		return root;
	}

	////////////////////////////////////////////////////////////////////////// Battle report

	static GameObject BuildBattleReport()
	{
		// The report nests as Panel/MainPanel/Panel for the status block, the title bar and the
		// title, with Summary beside that inner Panel under MainPanel.
		GameObject root = PrefabCanvas("BattleReportCanvas");
		BattleReportCanvas br = root.AddComponent<BattleReportCanvas>();

		GameObject panel = SceneKit.UI("Panel", root.transform);
		Transform p = panel.transform;
		GameObject main = SceneKit.Image("MainPanel", p).gameObject;
		GameObject inner = SceneKit.UI("Panel", main.transform);
		GameObject status = SceneKit.Image("statusBlock", inner.transform, "StatusBlock").gameObject;
		SceneKit.Text("Text", status.transform);
		GameObject titleBar = SceneKit.Image("titleBar", inner.transform).gameObject;
		SceneKit.Text("levelTitle", titleBar.transform);
		SceneKit.Label("Title", inner.transform, "Title_BattleReport");

		GameObject summary = SceneKit.UI("Summary", main.transform);
		SceneKit.Label("CrystalMinedLabel", summary.transform, "Title_CrystalMined");
		br.m_SummaryCrystalMinedText = SceneKit.Text("CrystalMinedText", summary.transform);
		SceneKit.Label("EnemiesKilledLabel", summary.transform, "Title_EnemiesKilled");
		br.m_SummaryEnemiesKilledText = SceneKit.Text("EnemiesKilledText", summary.transform);
		SceneKit.Label("TimeSurvivedLabel", summary.transform, "Title_TimeSurvived");
		br.m_SummarTimeSurvivedText = SceneKit.Text("TimeSurvivedText", summary.transform);

		// The bucks and gems rewards sit on the outer Panel; only the gems image is kept on a
		// field, while the bucks texts are reached by path.
		GameObject bucks = SceneKit.Image("statsRewards", p, "BucksIcon").gameObject;
		SceneKit.Text("RewardBucksText", bucks.transform);
		SceneKit.Text("RewardBucksBonusText", bucks.transform);
		GameObject gems = SceneKit.Image("statsRewardGems", p, "GemsIcon").gameObject;
		SceneKit.Text("RewardGemsText", gems.transform);
		br.m_GemsRewardPanel = gems;

		GameObject mined = SceneKit.Image("MinedPercentPanel", p).gameObject;
		br.m_MinedPercentPanel = mined;
		SceneKit.Label("Title", mined.transform, "Title_MinedPercent");
		br.m_MinedPercentText = SceneKit.Text("MinedPercentText", mined.transform);
		br.m_BestMinedPercentText = SceneKit.Text("BestMinedPercentText", mined.transform);
		br.m_NewBestLabel = SceneKit.Label("NewBestLabel", mined.transform, "Title_NewBest").gameObject;

		GameObject unlock = SceneKit.Image("UnlockPanel", p).gameObject;
		br.m_UnlockPanel = unlock;
		br.m_UnlockRewardText = SceneKit.Text("UnlockRewardText", unlock.transform);
		br.m_UnlockText = SceneKit.Text("UnlockText", unlock.transform);
		br.m_UnlockImage = SceneKit.Image("UnlockImage", unlock.transform);
		// The unlock weapon image gets a RawImage instead of an Image, so it shows a texture and
		// not a sprite.
		GameObject weaponImage = SceneKit.UI("UnlockWeaponImage", unlock.transform);
		weaponImage.AddComponent<RawImage>();
		br.m_UnlockWeaponImage = weaponImage;

		// The report's OK button is wired to ClickedBackBtn.
		br.m_OKButton = SceneKit.KeyButton("OKButton", p, br, "ClickedBackBtn", "Btn_OK").gameObject;

		// The campaign complete panel hangs from the root, outside Panel, so activating or
		// deactivating Panel does not change it.
		GameObject complete = SceneKit.Image("CampaignCompletePanel", root.transform).gameObject;
		br.m_CampaignCompletePanel = complete;
		SceneKit.Label("Title", complete.transform, "Title_CampaignComplete");
		br.m_CampaignDifficultyCompleteText = SceneKit.Text("CampaignDifficultyCompleteText", complete.transform);
		br.m_CampaignBonusText = SceneKit.Text("CampaignBonusText", complete.transform);
		br.m_CampaignBonusTotalText = SceneKit.Text("CampaignBonusTotalText", complete.transform);
		// This OKButton shares its name with the report's but has a different parent and its own
		// handler, ClickedCampaignCompleteOKBtn.
		br.m_CampaignCompleteOKButton = SceneKit.KeyButton("OKButton", complete.transform, br, "ClickedCampaignCompleteOKBtn", "Btn_OK").gameObject;
		return root;
	}

	////////////////////////////////////////////////////////////////////////// Engineering bay

	static GameObject BuildEngineeringBay()
	{
		GameObject root = PrefabCanvas("EngineeringBayCanvas");
		EngineeringBayCanvas eb = root.AddComponent<EngineeringBayCanvas>();
		Transform t = root.transform;

		GameObject titleBG = SceneKit.Image("titleBG", t).gameObject;
		SceneKit.Label("TitleText", titleBG.transform, "Title_EngineeringBay");
		SceneKit.Text("selectedButtonText", t);

		// The weapon buttons, each with its label first and its research badge.
		GameObject select = SceneKit.Image("WeaponSelectPanel", t).gameObject;
		// The HorizontalLayoutGroup positions its children when layout runs, so it can replace the
		// positions set on the weapon buttons below.
		select.AddComponent<HorizontalLayoutGroup>();
		eb.m_WeaponSelectPanel = select;
		// One button per WEAPON_BUTTONS entry, each passing its index to
		// WeaponSelectButtonPressed, so the array order is the index the handler gets: 0 for
		// SpaceStation up to 12 for BeamTurret.
		for (int i = 0; i < WEAPON_BUTTONS.Length; ++i)
		{
			string name = WEAPON_BUTTONS[i];
			Button b = SceneKit.Button(name + "Button", select.transform, eb, "WeaponSelectButtonPressed", i, name);
			// The buttons are 96 apart from -600: index 0 at x -600 and index 12 at x 552.
			b.GetComponent<RectTransform>().anchoredPosition = new Vector2(-600f + i * 96f, 0f);
			SceneKit.Image(name + "AvailableToResearchBadge", b.transform, "ResearchBadge");
		}
		// The marker is created after the loop, so it comes after all the weapon buttons in the
		// panel.
		eb.m_ActiveMarker = SceneKit.Image("ActiveMarker", select.transform, "WeaponActiveMarker").gameObject;

		// Purchase panel.
		GameObject purchase = SceneKit.Image("WeaponPurchasePanel", t).gameObject;
		Transform pt = purchase.transform;
		eb.m_WeaponPurchasePanel = purchase;
		GameObject purchaseTitle = SceneKit.Image("titleBG", pt).gameObject;
		SceneKit.Text("WeaponNameText", purchaseTitle.transform);
		SceneKit.Text("WeaponDescriptionText", pt);
		SceneKit.Label("ResearchLabel", pt, "Title_Research");
		// BuyButton passes no argument and starts with an empty label.
		SceneKit.Button("BuyButton", pt, eb, "WeaponPurchaseBuyButtonPressed", null, "");
		// The purchase and upgrade panels each get their own WeaponRender RawImage, kept on
		// separate fields.
		eb.m_PurchaseWeapon_Render = SceneKit.UI("WeaponRender", pt);
		eb.m_PurchaseWeapon_Render.AddComponent<RawImage>();

		// Upgrade panel: child 0 the stats frame (its child 2 the stats), child 1 the six upgrade slots.
		GameObject upgrade = SceneKit.Image("WeaponUpgradePanel", t).gameObject;
		eb.m_WeaponUpgradePanel = upgrade;
		// Creation order fixes the child indices: StatsFrame is child 0 of the upgrade panel, and
		// inside it backGlow is 0, WeaponRender 1 and Panel 2, so reordering these lines moves the
		// stats away from child 2.
		GameObject stats = SceneKit.Image("StatsFrame", upgrade.transform).gameObject;
		SceneKit.Image("backGlow", stats.transform, "BackGlow");
		eb.m_UpgradeWeapon_Render = SceneKit.UI("WeaponRender", stats.transform);
		eb.m_UpgradeWeapon_Render.AddComponent<RawImage>();
		GameObject statsPanel = SceneKit.UI("Panel", stats.transform);
		SceneKit.Text("WeaponNameText", statsPanel.transform);
		SceneKit.Text("WeaponDescriptionText", statsPanel.transform);
		// Upgrades is child 1 only because it is created right after StatsFrame.
		GameObject upgrades = SceneKit.UI("Upgrades", upgrade.transform);
		SceneKit.Label("Title", upgrades.transform, "Title_Upgrades");
		// The slots are named UpgradePanel1 to UpgradePanel6, while their buttons pass the
		// zero-based index 0 to 5.
		for (int i = 0; i < 6; ++i)
		{
			GameObject slot = SceneKit.Image("UpgradePanel" + (i + 1), upgrades.transform).gameObject;
			Transform s = slot.transform;
			SceneKit.Text("Name", s);
			SceneKit.Text("CurrentLevel", s);
			SceneKit.Text("NextLevel", s);
			SceneKit.Text("NumUpgrades", s);
			SceneKit.Button("UpgradeButton", s, eb, "PersistentUpgradeButtonPressed", i, "");
			// DummyButton has no target or handler and cannot be clicked; it only carries the
			// Title_Max label.
			Button dummy = SceneKit.Button("DummyButton", s, null, null);
			dummy.interactable = false;
			SceneKit.Label("Text", dummy.transform, "Title_Max");
		}

		// Render textures the weapon camera draws the previews into.
		RenderTexture rt = new RenderTexture(512, 512, 24);
		rt.name = "WeaponRenderTexture";
		RenderTexture rtMobile = new RenderTexture(256, 256, 24);
		rtMobile.name = "WeaponRenderTexture_mobile";
		eb.m_RenderTexture = rt;
		eb.m_RenderTexture_mobile = rtMobile;

		SceneKit.KeyButton("BackButton", t, eb, "BackButtonPressed", "Btn_Back");
		return root;
	}
}
