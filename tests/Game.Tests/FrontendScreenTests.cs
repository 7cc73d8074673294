/*
 * Works the main menu, options, level select, shop, battle report and engineering bay by sending
 * named button clicks through Play.Do and reading the screen dump from Commands.Screen, whose
 * lines show a UI path with its text or control value. Tests that need a save past the prologue
 * call CompletePrologue, which edits PersistentData directly instead of playing it; those that
 * click ClickedUnlockEverything start with development set. Assertions mostly check for the
 * presence or absence of a UI path in the dump, so renaming an object breaks them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The frontend screens, used through the Frontend scene as a player would.</summary>
public class FrontendScreenTests
{
	[Fact]
	public void OptionsKeepTheVolumeAcrossARestartAndThePanelsOpenAndClose()
	{
		Play.Start();
		Assert.Contains("VersionText: \"" + Application.version + "\"", Commands.Screen());
		Play.Do("click MainMenuCanvas.ClickedOptionsBtn");
		// The slider is set to -20 and must read the same after Play.Restart below.
		Play.Do("set MusicVolSlider -20");
		Play.Do("click OptionsPanel.CloseButtonPressed");
		Play.Do("click MainMenuCanvas.ClickedCreditsButton");
		Play.Do("click MainMenuCanvas.ClickedLanguageButton");
		Assert.Contains("CreditsPanel/CloseButton", Commands.Screen());
		Assert.Contains("LanguagePanel/CloseButton", Commands.Screen());
		// Clicking the same two buttons again closes both panels; the substring Panel/CloseButton
		// covers both close buttons.
		Play.Do("click MainMenuCanvas.ClickedCreditsButton");
		Play.Do("click MainMenuCanvas.ClickedLanguageButton");
		Assert.DoesNotContain("Panel/CloseButton", Commands.Screen());

		Play.Restart();
		Play.Do("click MainMenuCanvas.ClickedOptionsBtn");
		Assert.Contains("OptionsPanel/MusicVolSlider: slider -20", Commands.Screen());
	}

	[Fact]
	public void LevelSelectShowsTheLevelAndPlayLoadsItsDefinition()
	{
		Play.Start();
		CompletePrologue();
		Play.Do("click MainMenuCanvas.ClickedCampaignBtn");
		// Level 7 is still locked, so the click is refused and Execute returns false.
		Assert.False(Commands.Execute("click LevelSelectCanvas.ClickedCampaignLevelStartBtn 7"));	// still locked
		Play.Do("click LevelSelectCanvas.ClickedCampaignLevelStartBtn 1");
		string screen = Commands.Screen();
		Assert.Contains("levelNameText: \"" + TextDataManager.GetLevelNameText(1, 1, GameMode.Campaign) + "\"", screen);
		Assert.Contains("levelDescriptionText: \"" + TextDataManager.GetLevelDescriptionText(1, 1, GameMode.Campaign) + "\"", screen);
		// Level 1's reward is the Miner.
		Assert.Contains("RewardName: \"" + TextDataManager.GetStructureNameText(StructureType.Miner) + "\"", screen);

		// Veteran needs Normal completed first; Easy is open.
		Play.Do("click LevelSelectCanvas.ClickedDifficultyPanelBtn");
		// The locked-difficulty panel shows and the save keeps Normal as its difficulty.
		Play.Do("click LevelSelectCanvas.ClickedDifficultyLevelButton 2");
		Assert.Contains("LockedDifficultyPanel/OKBtn", Commands.Screen());
		Assert.Equal(Difficulty.Normal, PersistentDataManager.GetData().SelectedDifficultyGet());
		Play.Do("click LevelSelectCanvas.LockedDifficultyPanelClickedOKBtn");
		// Button 0 is taken without the locked panel.
		Play.Do("click LevelSelectCanvas.ClickedDifficultyLevelButton 0");

		Play.Do("click LevelSelectCanvas.ClickedLevelStartBtn");
		EngineHost.Run(2f);
		Assert.Equal("Level", EngineHost.ActiveSceneName);
		LevelDefinition def = LevelDefinitionManager.GetCurrentLevelDefinition();
		Assert.Equal(1, def.m_LevelIndex);
		Assert.Equal(GameMode.Campaign, def.m_GameMode);
	}

	[Fact]
	public void ALockedLevelIsBoughtOnlyWithEnoughBucks()
	{
		Play.Start(development: true);
		CompletePrologue();
		PersistentData data = PersistentDataManager.GetData();
		data.SpaceBucksAdd(50);
		Play.Do("click MainMenuCanvas.ClickedUnlockEverything");
		Play.Do("click MainMenuCanvas.ClickedCampaignBtn");
		Play.Do("click LevelSelectCanvas.ClickedCampaignLevelStartBtn 6");
		Play.Do("click LevelSelectCanvas.ClickedLevelStartBtn");
		// 50 bucks is too few, so the out-of-bucks panel shows and nothing is charged.
		Play.Do("click LevelSelectCanvas.BuyLevelPanelClickedBucksBuyBtn");
		Assert.Contains("OutOfBucksPanel/NoButton", Commands.Screen());
		Assert.Equal(50, data.SpaceBucksGet());
		Play.Do("click ShopOutOfBucksPanel.NoButtonClicked");

		// 150 bucks in all; the 50 left after buying shows level 6 costs 100.
		data.SpaceBucksAdd(100);
		Play.Do("click LevelSelectCanvas.BuyLevelPanelClickedBucksBuyBtn");
		Play.Do("click ShopConfirmationPanel.OKPressed");
		Assert.Equal(50, data.SpaceBucksGet());
		Assert.True(data.CampaignLevelIsPurchased(1, 6));
		Assert.Contains("LevelDetailsPanel/PlayButton", Commands.Screen());
	}

	[Fact]
	public void BattleReportAddsTheRewardsUnlocksAnEndlessMapAndGoesBackToLevelSelect()
	{
		Play.Start();
		CompletePrologue();
		PersistentData data = PersistentDataManager.GetData();
		Assert.False(data.EndlessMapIsUnlocked(1));
		data.SelectedLevelSet(5);	// its reward opens endless map 1
		// Faked rewards with the frontend reloaded bring up the battle report for level 5.
		data.RewardsForceFake();
		EngineHost.LoadScene(GlobalDefines.FRONTEND_SCENE_NAME);
		EngineHost.Run(0.5f);
		string reward = Play.Find<BattleReportCanvas>().transform.Find("Panel/statsRewards/RewardBucksText").GetComponent<Text>().text;
		// The reward text is read right away and must be a positive number; the 8 s after let the
		// report pay it out.
		Assert.True(int.Parse(reward) > 0);
		EngineHost.Run(8f);

		string screen = Commands.Screen();
		Assert.Contains("BucksAmountText: \"" + data.SpaceBucksGet() + "\"", screen);
		Assert.Contains("GemsAmountText: \"2\"", screen);
		// The balance equals the reward, so the new save had no bucks before.
		Assert.Equal(int.Parse(reward), data.SpaceBucksGet());
		Assert.Contains("UnlockPanel/UnlockText: \"Random 1\"", screen);
		Play.Do("click BattleReportCanvas.ClickedBackBtn");
		Assert.NotNull(Play.Find<LevelSelectCanvas>());

		// A best-percent entry on the Endless1 button shows the map is now open.
		Assert.Contains("Endless1Button/bestPercent", Commands.Screen());
		Play.Do("click LevelSelectCanvas.ClickedEndlessLevelStartBtn 1");
		Play.Do("click LevelSelectCanvas.ClickedLevelStartBtn");
		EngineHost.Run(2f);
		Assert.Equal("Level", EngineHost.ActiveSceneName);
		Assert.Equal(GameMode.Endless, LevelDefinitionManager.GetCurrentLevelDefinition().m_GameMode);
	}

	[Fact]
	public void EngineeringBaySellsWeaponsAndUpgradesUpToTheirMaximum()
	{
		Play.Start(development: true);
		CompletePrologue();
		PersistentData data = PersistentDataManager.GetData();
		Play.Do("click MainMenuCanvas.ClickedUnlockEverything");
		Play.Do("click MainMenuCanvas.ClickedCampaignBtn");
		Play.Do("click NavigationCanvas.ClickedEngineeringBayBtn");
		// Buttons 0 to 12 each show exactly one of the buy panel or the upgrade panel; != on the
		// two checks acts as exclusive or.
		for (int i = 0; i < 13; ++i)
		{
			Play.Do("click EngineeringBayCanvas.WeaponSelectButtonPressed " + i);
			string screen = Commands.Screen();
			Assert.True(screen.Contains("WeaponPurchasePanel/BuyButton") != screen.Contains("WeaponUpgradePanel/Upgrades/UpgradePanel1/Name"), "weapon " + i);
		}

		// The laser turret (button 2): bought, then its first upgrade (armour) to its maximum.
		data.SpaceBucksAdd(GlobalDefines.STRUCTURE_PURCHASE_BUCKS_COST[(int)StructureType.LaserTurret]);
		Play.Do("click EngineeringBayCanvas.WeaponSelectButtonPressed 2");
		Play.Do("click EngineeringBayCanvas.WeaponPurchaseBuyButtonPressed");
		Play.Do("click ShopConfirmationPanel.OKPressed");
		// Exactly the turret's price was added, so the purchase leaves 0.
		Assert.Equal(0, data.SpaceBucksGet());
		Assert.True(data.StructureIsPurchased(StructureType.LaserTurret));

		// The turret's first persistent upgrade gives the index into the upgrade tables.
		int upgrade = (int)GlobalDefines.STRUCTURE_PERSISTENT_UPGRADES[(int)StructureType.LaserTurret][0];
		int max = GlobalDefines.PERSISTENT_UPGRADE_LEVEL_MAX[upgrade];
		for (int level = 1; level <= max; ++level)
		{
			// Each round adds the current level's cost and buys one level; e.g. with a maximum of
			// 3 it buys levels 1, 2 and 3, and a zero balance afterwards shows each buy charged
			// exactly its cost.
			data.SpaceBucksAdd(data.PersistentUpgradeGetCost(upgrade));
			Play.Do("click EngineeringBayCanvas.PersistentUpgradeButtonPressed 0");
			Play.Do("click ShopConfirmationPanel.OKPressed");
			Assert.Equal(level, data.PersistentUpgradeGetLevel(upgrade));
		}
		Assert.Equal(0, data.SpaceBucksGet());
		string bay = Commands.Screen();
		// At the maximum the upgrade button is replaced by a DummyButton.
		Assert.Contains("UpgradePanel1/DummyButton", bay);
		Assert.DoesNotContain("UpgradePanel1/UpgradeButton", bay);
	}

	////////////////////////////////////////////////////////////////////////// Helpers

	/// <summary>Completes the prologue in the save, as its battle report would.</summary>
	static void CompletePrologue()
	{
		// Level 0 is selected and marked complete, then level 1 becomes the selection.
		PersistentData data = PersistentDataManager.GetData();
		data.SelectedLevelSet(0);
		data.CampaignLevelSetCurrentComplete();
		data.SelectedLevelSet(1);
	}
}
