/*
 * Checks the social and online features: achievements through SocialManager and the
 * UM_GameServiceManager singleton, GameSparksManager's online panel, and the Online1 level. Log
 * output from a click is captured with Play.Logged and searched for achievement names, and
 * GlobalDefines debug flags are set only inside try, with finally clearing them, as they are
 * static.
 */
using System;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game services behind SocialManager, GameSparksManager's online panel and the Online1 level.</summary>
public class OnlineTests
{
	[Fact]
	public void MainMenuShowsThePlayerAndTheAchievementButtonsWork()
	{
		Play.Start(development: true);
		EngineHost.Run(1f);
		SocialManager.UnlockAchievement("Campaign1Level3");

		string screen = Commands.Screen();
		// Without GAME_PLAYER_NAME set, the expected name falls back to Player.
		Assert.Contains("SocialText: \"" + (Environment.GetEnvironmentVariable("GAME_PLAYER_NAME") ?? "Player") + "\"", screen);
		// Carriage returns are removed so the line end after button matches on either line-ending
		// style.
		Assert.Contains("AchievementsButton: button\n", screen.Replace("\r", ""));
		Assert.Contains("Campaign1Level3", Play.Logged(() => Play.Do("click MainMenuCanvas.ClickedSocialAchievementsBtn")));
		Play.Do("click MainMenuCanvas.ClickedSocialResetAchievementsBtn");
		Assert.Empty(Singleton<UM_GameServiceManager>.Instance.UnlockedAchievements);
	}

	[Fact]
	public void AWonCampaignLevelUnlocksItsAchievementOnTheDashboard()
	{
		StartLevelSelect();
		SocialManager.ResetAllAchievements();
		GlobalDefines.DEBUG_QUICK_LEVEL_VICTORY = true;
		try
		{
			Play.Do("click LevelSelectCanvas.ClickedLevelStartBtn");
			// With quick victory the level is won within 10 s; the tap below then leaves it for
			// the battle report.
			EngineHost.Run(10f);
		}
		finally
		{
			GlobalDefines.DEBUG_QUICK_LEVEL_VICTORY = false;
		}
		Play.Do("pointer 640 360 down");
		Play.Do("pointer 640 360 up");
		EngineHost.Run(10f);

		Assert.NotNull(Play.Find<BattleReportCanvas>());
		Play.Do("click BattleReportCanvas.ClickedBackBtn");
		EngineHost.Run(1f);
		// Two Back presses return to the main menu, where the achievements button logs the one
		// unlock.
		Play.Do("click NavigationCanvas.ClickedBackBtn");
		EngineHost.Run(1f);
		Assert.Contains("Achievements (1): Campaign1Level1", Play.Logged(() => Play.Do("click MainMenuCanvas.ClickedSocialAchievementsBtn")));
	}

	[Fact]
	public void OnlinePanelShowsThePlayerAndFindSectorServesTheSectorsInTurn()
	{
		// The backend starts disconnected; opening the panel must still show it connected and the
		// player authenticated.
		OnlineBackendStandIn.Disconnect();
		OpenOnlinePanel();
		string screen = Commands.Screen();
		Assert.Contains("InfoPanel/ConnectedLabel: \"Connected\"", screen);
		Assert.Contains("InfoPanel/PlayerAuthenticatedLabel: \"Yes\"", screen);
		Assert.Contains("InfoPanel/PlayerNameLabel: \"" + GameSparksManager.GetPlayerName() + "\"", screen);
		// The player ID is P followed by eight uppercase hex digits.
		Assert.Matches("InfoPanel/PlayerIDLabel: \"P[0-9A-F]{8}\"", screen);

		// Two presses: the second sector served is the one checked below.
		Play.Do("click OnlineGamePanel.FindSectorButtonPressed");
		Play.Do("click OnlineGamePanel.FindSectorButtonPressed");
		screen = Commands.Screen();
		Assert.Contains("SectorPanel/NameLabel: \"Orion Reach\"", screen);
		Assert.Contains("SectorPanel/CrystalLabel: \"2500\"", screen);
		Assert.Contains("SectorPanel/OwnedPlayerLabel: \"P5E6F1A22\"", screen);
	}

	[Fact]
	public void PlayLoadsOnline1WithTheOpponentsStructuresAndObjective1Active()
	{
		OpenOnlinePanel();
		GlobalDefines.DEBUG_FORCE_OFFLINE_SECTOR_DATA = true;
		try
		{
			Play.Do("click OnlineGamePanel.FindSectorButtonPressed");
		}
		finally
		{
			GlobalDefines.DEBUG_FORCE_OFFLINE_SECTOR_DATA = false;
		}
		SectorData sector = GameSparksManager.GetCurrentSectorData();
		Assert.Equal("Offline Sector", sector.name);
		Play.Do("click OnlineGamePanel.PlayButtonPressed");
		EngineHost.Run(4f);

		Assert.Equal("Online1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Transform structures = GameObject.Find("OpponentStructures").transform;
		// One child more than the laser defences; child 0 is skipped and each later child must sit
		// at its defence's x and y.
		Assert.Equal(1 + sector.opponentLaserDefenses.Length, structures.childCount);
		for (int i = 0; i < sector.opponentLaserDefenses.Length; i++)
		{
			Vector3 p = structures.GetChild(i + 1).position;
			Assert.Equal(sector.opponentLaserDefenses[i], new Vector2(p.x, p.y));
		}
		// The objectives are read from a private field by reflection.
		Objective[] objectives = (Objective[])EngineHost.GetField(Play.Find<ObjectiveManager>(), "m_Objectives");
		Assert.Equal(Objective.Status.Active, Array.Find(objectives, o => o.m_ID == 1).m_Status);
	}

	////

	/// <summary>The prologue done, then level select.</summary>
	static void StartLevelSelect()
	{
		Play.Start();
		PersistentData data = PersistentDataManager.GetData();
		// Marks the new save's selected level complete, then selects level 1.
		data.CampaignLevelSetCurrentComplete();
		data.SelectedLevelSet(1);
		EngineHost.Run(1f);
		Play.Do("click MainMenuCanvas.ClickedCampaignBtn");
		EngineHost.Run(1f);
	}

	static void OpenOnlinePanel()
	{
		StartLevelSelect();
		Play.Do("click LevelSelectCanvas.ClickedOnlineGameBtn");
	}
}
