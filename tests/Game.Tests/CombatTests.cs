/*
 * Plays campaign level 1 and one endless level through the game's own input, then checks waves,
 * kills, quest progress and win state. StartCampaignLevel1 prepares the save (prologue done, laser
 * turret bought) and enters the level, Build drags a structure from the build bar to a world point
 * through screen coordinates, and RunUntil advances simulated time in quarter-second steps until a
 * condition holds. Quest types are overwritten in the save and DailyQuestManager.ReInit is called
 * after, so the manager counts the progress the tests check.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Enemies, waves and weapons, played in campaign level 1 and an endless level.</summary>
public class CombatTests
{
	[Fact]
	public void Level1WavesArriveOnTimeATurretKillsThemAndTheObjectiveCompletes()
	{
		PersistentData data = StartCampaignLevel1();
		DailyQuestSaveData[] quests = data.DailyQuestGetData();
		// Both quests reach 1 after the scout dies, so that one kill counts as a fighter kill and
		// as an enemy kill.
		quests[0].m_Type = DailyQuestType.FighterKills;
		quests[1].m_Type = DailyQuestType.EnemyKills;
		DailyQuestManager.ReInit();
		Build(2, new Vector3(14f, 2.5f, 0f));	// a laser turret toward wave 1, past the station's guns

		// Wave 1 (one scout) comes 2 s in; its enemy has Normal's health.
		Assert.Equal(0, EnemyManager.GetNumWavesSpawned());
		// Runs up to 2.5 s after level load; with the second already run in StartCampaignLevel1
		// that is about 1.5 s more, just past wave 1's 2 s mark.
		EngineHost.Run(2.5f - Time.timeSinceLevelLoad);
		Assert.Equal(1, EnemyManager.GetNumWavesSpawned());
		Assert.Contains("IncomingWaveText: \"Scouts\"", Commands.Screen());
		Health health = Play.Find<EnemyController>().GetComponent<Health>();
		// 20 is the scout's base health, scaled by the Normal difficulty multiplier.
		Assert.Equal(20f * GlobalDefines.DIFFICULTY_ENEMY_HEALTH_MULTI[(int)Difficulty.Normal], health.GetHealthMax());

		// It pauses the level's waves until it is destroyed; wave 2 follows 2 s later.
		RunUntil(() => EnemyManager.GetNumWavesDestroyed() == 1, 20f);
		Assert.Equal(1, PlayerManager.GetEnemiesKilled());
		Assert.Equal(1, quests[0].m_Progress);
		Assert.Equal(1, quests[1].m_Progress);
		// 1.5 s after the kill wave 2 has not come yet; 1 s later, past its 2 s delay, it has.
		EngineHost.Run(1.5f);
		Assert.Equal(1, EnemyManager.GetNumWavesSpawned());
		EngineHost.Run(1f);
		Assert.Equal(2, EnemyManager.GetNumWavesSpawned());

		// The last wave destroyed completes the objective, and the level is won.
		RunUntil(() => EnemyManager.GetNumWavesDestroyed() == 3, 60f);
		// Four kills over three waves, so one of the later waves holds more than one enemy.
		Assert.Equal(4, PlayerManager.GetEnemiesKilled());
		// At most ten clicks, so a dialog that never ends fails on the victory wait instead of
		// looping forever.
		for (int i = 0; i < 10 && DialogManager.IsDialogInProgress(); i++)
			Play.Do("click GameUIManager.DialogClicked");
		RunUntil(() => LevelManager.GetLevelState() == LevelManager.LevelState.Victory, 30f);
		Assert.Contains("VictoryPanel/Title", Commands.Screen());
	}

	[Fact]
	public void AnEnemyDestroysAStructureOutOfTheStationsReachAndTheLossIsCounted()
	{
		PersistentData data = StartCampaignLevel1();
		data.DailyQuestGetData()[0].m_Type = DailyQuestType.StructuresDestroyed;
		DailyQuestManager.ReInit();
		Build(0, new Vector3(14f, 2.5f, 0f));	// a power node toward wave 1's bearing
		GameObject node = GameObject.Find("PowerNode(Clone)");

		// With no turret built, the node is expected to be destroyed within 60 s.
		RunUntil(() => node == null, 60f);
		Assert.Equal(1, data.DailyQuestGetData()[0].m_Progress);
		// The station keeps its full 1000 health, and still only one wave has spawned when the
		// node falls.
		Assert.Equal(1000f, Play.Find<StructureSpaceStationController>().GetComponent<Health>().GetCurrentHealth());
		Assert.Equal(1, EnemyManager.GetNumWavesSpawned());
	}

	[Fact]
	public void TheStationsEMPStunsTheEnemiesNearItAndItsNovaDamagesThem()
	{
		PersistentData data = StartCampaignLevel1();
		data.DailyQuestGetData()[0].m_Type = DailyQuestType.EMPStunEnemies;
		DailyQuestManager.ReInit();
		EngineHost.Run(9f - Time.timeSinceLevelLoad);	// wave 1's scout 20 units out
		EnemyController enemy = Play.Find<EnemyController>();
		SelectStation();
		Play.Do("click GameUIManager.SpaceStationPanelEMPClicked");
		RunUntil(() => enemy.IsEMPStunned(), 3f);
		Assert.Equal(1, data.DailyQuestGetData()[0].m_Progress);
		Vector3 stunnedAt = enemy.transform.position;
		EngineHost.Run(1f);
		// A stunned enemy drifts less than one unit in a second.
		Assert.True((enemy.transform.position - stunnedAt).magnitude < 1f);

		// A fresh level for the Nova half, with the ability bought in the save before the scout
		// comes near.
		data = StartCampaignLevel1();
		data.StationAbilitySetPurchased(StationAbilityType.Nova);
		EngineHost.Run(6f - Time.timeSinceLevelLoad);	// the scout 35 units out, out of the guns' reach
		enemy = Play.Find<EnemyController>();
		SelectStation();
		Play.Do("click GameUIManager.SpaceStationPanelNovaClicked");
		EngineHost.Run(3f);
		// The enemy either lost health or was destroyed outright, which leaves it null.
		Assert.True(enemy == null || enemy.GetComponent<Health>().GetCurrentHealth() < enemy.GetComponent<Health>().GetHealthMax());
	}

	[Fact]
	public void EndlessWavesKeepComingAndGrowUntilTheAsteroidsAreMinedOut()
	{
		Play.Start(development: true);
		Play.Do("click MainMenuCanvas.ClickedUnlockEverything");
		PersistentData data = PersistentDataManager.GetData();
		data.SelectedLevelSet(0);
		data.CampaignLevelSetCurrentComplete();
		Play.Do("click MainMenuCanvas.ClickedCampaignBtn");
		Play.Do("click LevelSelectCanvas.ClickedEndlessLevelStartBtn 1");
		Play.Do("click LevelSelectCanvas.ClickedLevelStartBtn");
		EngineHost.Run(1f);
		Assert.Equal(GameMode.Endless, LevelDefinitionManager.GetCurrentLevelDefinition().m_GameMode);

		// Up to 101 s since level load, by which three waves have come; the wave counter shows 3
		// inside a white colour tag.
		EngineHost.Run(101f - Time.timeSinceLevelLoad);
		Assert.Equal(3, EnemyManager.GetNumWavesSpawned());
		Assert.Contains("IncomingWaveTextVal: \"<color=#FFFFFFFF>3</color>", Commands.Screen());

		// Taking every asteroid's whole crystal store ends the level in victory; 65 s more with no
		// fourth wave shows endless spawning stops there.
		foreach (CrystalStore asteroid in UnityEngine.Object.FindObjectsOfType<CrystalStore>())
			asteroid.MineCrystal(asteroid.m_Crystal);
		RunUntil(() => LevelManager.GetLevelState() == LevelManager.LevelState.Victory, 30f);
		EngineHost.Run(65f);
		Assert.Equal(3, EnemyManager.GetNumWavesSpawned());
	}

	////

	/// <summary>Prologue done; level select, campaign 1 level 1, Play; the level's first second.</summary>
	static PersistentData StartCampaignLevel1()
	{
		Play.Start();
		PersistentData data = PersistentDataManager.GetData();
		data.SelectedLevelSet(0);
		data.CampaignLevelSetCurrentComplete();
		data.StructureSetPurchased(StructureType.LaserTurret);
		Play.Do("click MainMenuCanvas.ClickedCampaignBtn");
		Play.Do("click LevelSelectCanvas.ClickedCampaignLevelStartBtn 1");
		Play.Do("click LevelSelectCanvas.ClickedLevelStartBtn");
		EngineHost.Run(1f);
		Assert.Equal("Level", EngineHost.ActiveSceneName);
		return data;
	}

	/// <summary>Drags build bar button n out onto the world point.</summary>
	static void Build(int n, Vector3 world)
	{
		// The world point is turned into screen pixels so the release lands over it.
		Vector3 screen = Camera.main.WorldToScreenPoint(world);
		// The press starts at screen point (100, 30); the button gets PointerDown then
		// PointerExit, as when a finger drags off it, and the pointer then moves to the target and
		// lifts there.
		Play.Do("pointer 100 30 down");
		Play.Do("trigger BuildButton" + n + " PointerDown");
		Play.Do("trigger BuildButton" + n + " PointerExit");
		Play.Do("pointer " + screen.x + " " + screen.y);
		Play.Do("pointer " + screen.x + " " + screen.y + " up");
	}

	/// <summary>Taps the station where the screen shows it, which opens its panel.</summary>
	static void SelectStation()
	{
		// The station sits at the world origin.
		Vector3 screen = Camera.main.WorldToScreenPoint(Vector3.zero);
		Play.Do("pointer " + screen.x + " " + screen.y + " down");
		Play.Do("pointer " + screen.x + " " + screen.y + " up");
	}

	static void RunUntil(Func<bool> done, float maxSeconds)
	{
		// done is checked before each step, so a met condition costs no time; e.g. maxSeconds 3
		// allows twelve 0.25 s steps, and the check at t = 3 fails with "timed out".
		for (float t = 0f; !done(); t += 0.25f)
		{
			Assert.True(t < maxSeconds, "timed out");
			EngineHost.Run(0.25f);
		}
	}
}
