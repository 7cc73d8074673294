/*
 * Checks the save game: its currency and unlock rules, its file, and how it lasts across restarts.
 * Some tests edit a bare PersistentData directly to test its rules, such as refused spends, the
 * purchasable state and capped upgrades. Others run the game, then use Play.Restart to show what
 * was written to the file and read back. In a development start the main menu can unlock
 * everything or reset the save; in a release start the reset click is refused. The last test
 * follows level rewards from the end of a level, through the battle report at the next start, to
 * their clearing.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The save game, its file and the rules the screens rest on.</summary>
public class SaveTests
{
	[Fact]
	public void DebugUnlockEverythingAndResetDataAreKeptAcrossARestart()
	{
		// A development start is needed for the unlock and reset buttons; the restart with true
		// keeps that mode.
		Play.Start(development: true);
		Play.Do("click MainMenuCanvas.ClickedUnlockEverything");
		Play.Restart(true);
		PersistentData data = PersistentDataManager.GetData();
		Assert.True(data.CampaignLevelIsUnlocked(1, 3, 18));
		Assert.True(data.EndlessMapIsUnlocked(5));
		Assert.True(data.StructureIsPurchasable(StructureType.BeamTurret));
		Assert.True(data.StationAbilityIsPurchasable(StationAbilityType.Nova));

		// The 500 bucks are saved so the reset is seen to clear a written save, not just memory.
		data.SpaceBucksAdd(500);
		PersistentDataManager.Save();
		Play.Do("click MainMenuCanvas.ClickedResetDataButton");
		Play.Restart(true);
		data = PersistentDataManager.GetData();
		Assert.Equal(0, data.SpaceBucksGet());
		Assert.False(data.EndlessMapIsUnlocked(5));
		Assert.False(data.StructureIsUnlocked(StructureType.BeamTurret));
		// After the reset only the first level of campaign 1 is open, and the campaign is not
		// bought.
		Assert.True(data.CampaignLevelIsUnlocked(1, 1, 0));
		Assert.False(data.CampaignLevelIsUnlocked(1, 1, 1));
		Assert.False(data.CampaignIsPurchased(1));
	}

	[Fact]
	public void AReleaseBuildsMainMenuHasNoResetToPressAndTheSaveIsKept()
	{
		Play.Start();
		PersistentDataManager.GetData().SpaceBucksAdd(500);
		// Without a development start the reset can't be clicked, so the 500 bucks stay.
		Assert.False(Commands.Execute("click MainMenuCanvas.ClickedResetDataButton"));
		Assert.Equal(500, PersistentDataManager.GetData().SpaceBucksGet());
	}

	[Fact]
	public void AnUnreadableFileGivesANewSaveAndSetDataBytesReplacesTheSave()
	{
		Play.Start();
		PersistentDataManager.GetData().SpaceGemsAdd(7);
		// These bytes hold the 7 gems and are put back later with SetDataBytes.
		byte[] other = PersistentDataManager.GetDataBytes();

		// Text that can't be read as a save makes the restart begin a new save with 0 gems.
		File.WriteAllText(Path.Combine(EngineHost.PersistentDataPath, PersistentDataManager.SAVE_FILE_NAME), "not a save");
		Play.Restart();
		Assert.Equal(0, PersistentDataManager.GetData().SpaceGemsGet());

		PersistentDataManager.SetDataBytes(other);
		// SetDataBytes replaces the save at once and also writes it, since a restart still reads 7
		// gems.
		Assert.Equal(7, PersistentDataManager.GetData().SpaceGemsGet());
		Play.Restart();
		Assert.Equal(7, PersistentDataManager.GetData().SpaceGemsGet());
	}

	[Fact]
	public void TooFewBucksOrGemsTakeNothing()
	{
		PersistentData data = new PersistentData();
		data.SpaceBucksAdd(100);
		// Asking for 101 of 100 takes nothing and returns false; asking for all 100 succeeds and
		// leaves 0.
		Assert.False(data.SpaceBucksRemove(101));
		Assert.Equal(100, data.SpaceBucksGet());
		Assert.True(data.SpaceBucksRemove(100));
		Assert.Equal(0, data.SpaceBucksGet());
		data.SpaceGemsAdd(3);
		Assert.False(data.SpaceGemsRemove(4));
		Assert.Equal(3, data.SpaceGemsGet());
	}

	[Fact]
	public void AStructureIsPurchasableOnlyOnceUnlockedAndUntilBought()
	{
		PersistentData data = new PersistentData();
		// The space station's cost is 0, so it counts as bought; the Miner is neither unlocked nor
		// purchasable.
		Assert.True(data.StructureIsPurchased(StructureType.SpaceStation));	// costs 0: owned from the start
		Assert.False(data.StructureIsPurchasable(StructureType.Miner));
		int before = data.StructureGetNumPurchasable();

		Assert.True(data.StructureSetUnlocked(StructureType.Miner));
		// Unlocking returns true only the first time, and it raises the purchasable count by one.
		Assert.False(data.StructureSetUnlocked(StructureType.Miner));
		Assert.True(data.StructureIsPurchasable(StructureType.Miner));
		Assert.Equal(before + 1, data.StructureGetNumPurchasable());

		data.StructureSetPurchased(StructureType.Miner);
		Assert.False(data.StructureIsPurchasable(StructureType.Miner));
		// Once bought, the Miner is no longer purchasable and the count falls back.
		Assert.Equal(before, data.StructureGetNumPurchasable());

		Assert.True(data.StationAbilityIsPurchased(StationAbilityType.EMP));
		Assert.False(data.StationAbilityIsPurchasable(StationAbilityType.Nova));
		data.StationAbilitySetUnlocked(StationAbilityType.Nova);
		// EMP is owned from the start; an unlocked Nova is then the only purchasable ability.
		Assert.Equal(1, data.StationAbilityGetNumPurchasable());
	}

	[Fact]
	public void AnUpgradeStopsAtItsMaximum()
	{
		PersistentData data = new PersistentData();
		// The first persistent upgrade of the space station is taken as the upgrade under test.
		int upgrade = (int)GlobalDefines.STRUCTURE_PERSISTENT_UPGRADES[(int)StructureType.SpaceStation][0];
		int max = GlobalDefines.PERSISTENT_UPGRADE_LEVEL_MAX[upgrade];
		int firstCost = data.PersistentUpgradeGetCost(upgrade);
		Assert.Equal(GlobalDefines.PERSISTENT_UPGRADE_PRICES[upgrade], firstCost);
		data.PersistentUpgradeAddLevel(upgrade);
		// Each level raises the cost above the first price.
		Assert.True(data.PersistentUpgradeGetCost(upgrade) > firstCost);

		// This makes max + 1 more calls after the first one, two past the maximum, so the level
		// must stop at max.
		for (int i = 1; i < max + 2; ++i)
		{
			data.PersistentUpgradeAddLevel(upgrade);
		}
		Assert.Equal(max, data.PersistentUpgradeGetLevel(upgrade));
		Assert.False(data.PersistentUpgradeCanAddLevel(upgrade));
		// At the maximum no level can be added and the cost is 0; the effect is max times the
		// per-level effect, to 4 decimal places.
		Assert.Equal(0, data.PersistentUpgradeGetCost(upgrade));
		Assert.Equal(max * GlobalDefines.PERSISTENT_UPGRADE_EFFECT_PER_LEVEL[upgrade], data.PersistentUpgradeGetEffect(upgrade), 4);
	}

	[Fact]
	public void RewardsWaitAfterALevelAndAreClearedAfterTheReport()
	{
		Play.Start();
		PersistentData data = PersistentDataManager.GetData();
		// Level 0 is marked complete so that level 1 counts as the current level.
		data.SelectedLevelSet(0);
		data.CampaignLevelSetCurrentComplete();
		data.SelectedLevelSet(1);
		data.SelectedDifficultySet(Difficulty.Easy);

		// What the level counted, kept by its PlayerManager.
		new GameObject("PlayerManager").AddComponent<PlayerManager>();
		PlayerManager.AddSpaceBucks(9);
		PlayerManager.AddSpaceGems(2);
		PlayerManager.AddObjectiveMet();
		// The level is stored as won, together with 9 bucks, 2 gems and 1 objective.
		data.RewardsSetForCurrentLevel(true);
		PersistentDataManager.Save();

		int campaign, level, crystal, percent, kills, time, objectives, bucks, gems;
		bool won;
		GameMode mode;
		Difficulty diff;
		Assert.True(data.RewardsGet(out campaign, out level, out won, out mode, out diff, out crystal, out percent, out kills, out time, out objectives, out bucks, out gems));
		// The fields are compared in one array so a single mismatch names all of them.
		Assert.Equal(new object[] { 1, 1, true, GameMode.Campaign, Difficulty.Easy, 1, 9, 2 }, new object[] { campaign, level, won, mode, diff, objectives, bucks, gems });

		// The next start opens the battle report, which grants them and clears them.
		Play.Restart();
		// The restart finds rewards waiting and opens the battle report, which grants them and
		// clears them.
		Assert.NotNull(Play.Find<BattleReportCanvas>());
		data = PersistentDataManager.GetData();
		Assert.False(data.RewardsAreWaiting());
		Assert.True(data.CampaignLevelIsComplete(1, 0, 1));
		Assert.True(data.CampaignLevelIsUnlocked(1, 0, 2));
		// Level 1 is now complete and level 2 is unlocked at the same index 0, but not at index 1;
		// the 2 gems have been paid.
		Assert.False(data.CampaignLevelIsUnlocked(1, 1, 2));
		Assert.Equal(2, data.SpaceGemsGet());
		Play.Restart();
		// A further restart finds nothing waiting, so the report can't pay twice.
		Assert.False(PersistentDataManager.GetData().RewardsAreWaiting());
	}
}
