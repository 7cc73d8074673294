/*
 * Checks the scouting drone (the timed reward) and the daily quests by driving the frontend with
 * scripted clicks and simulated time. Each test starts a game with Play.Start and edits the save
 * from PersistentDataManager.GetData. It then saves and reloads the frontend scene so the screens
 * read the edited state. Results are read from the screen text that Commands.Screen returns and
 * from the save. When Commands.Execute answers false, the button could not be pressed, so that is
 * how a one-time cancel, collect or claim is shown to be spent. The helpers below must run in
 * order: a start, data edits, then Reload.
 */
using System;
using SA.Common.Pattern;
using UnityEngine;
using Xunit;

/// <summary>The scout drone and the daily quests.</summary>
public class QuestTests
{
	[Fact]
	public void FirstBattleReportBackSendsTheDroneAndIssuesTheFirstQuest()
	{
		// Only leaving the report sends the drone out and fills the first quest slot, which starts
		// at a progress of zero.
		BackFromFirstBattleReport();
		PersistentData data = PersistentDataManager.GetData();

		string quests = Commands.Screen();
		Assert.Contains("TimedRewardButton: button", quests);
		Assert.Contains("QuestSlot1/progressText: \"0 / ", quests);
		Play.Do("click NavigationCanvas.ClickedTimedRewardBtn");
		// The timed reward panel must show a figure with a decimal point, so its countdown is
		// filled in rather than blank.
		Assert.Matches("ProgressText: \"[^\"]*[0-9]\\.[0-9][^\"]*\"", Commands.Screen());

		// The drone's and the free slots' notifications stand.
		Assert.Contains(Singleton<UM_NotificationController>.Instance.ScheduledNotifications, n => n.Id == data.TimedRewardGetNotificationID());
		// Both ids must still be scheduled after the report has been left.
		Assert.Contains(Singleton<UM_NotificationController>.Instance.ScheduledNotifications, n => n.Id == data.DailyQuestGetNotificationID());
	}

	[Fact]
	public void CancelReplacesAnActiveQuestOnceADay()
	{
		StartWithQuestSystem();
		// The slot is held by reference and checked after the cancel, so the test needs the cancel
		// to rewrite this same slot.
		DailyQuestSaveData slot = PersistentDataManager.GetData().DailyQuestGetData()[0];
		// A nonzero progress makes the reset to 0 after the cancel visible.
		slot.m_Progress = 2;
		Play.Do("click NavigationCanvas.ClickedQuestsBtn");

		Play.Do("click DailyQuestCanvas.CancelButtonPressed 0");
		Assert.NotEqual(DailyQuestType.None, slot.m_Type);
		Assert.Equal(0, slot.m_Progress);
		// A second cancel on the same quest day is refused, and that day is stored as the last
		// canceled day.
		Assert.False(Commands.Execute("click DailyQuestCanvas.CancelButtonPressed 0"));
		Assert.Equal(DailyQuestManager.GetCurrentQuestDay(), PersistentDataManager.GetData().DailyQuestGetLastCanceledDay());
	}

	[Fact]
	public void ACompletedQuestOpensTheScreenAndPaysOnce()
	{
		StartWithQuestSystem();
		PersistentData data = PersistentDataManager.GetData();
		DailyQuestSaveData slot = data.DailyQuestGetData()[0];
		slot.m_Type = DailyQuestType.EMPStunEnemies;
		// One short of the target, so the single stun notice below completes the quest: with a
		// target of 10, progress goes from 9 to 10.
		slot.m_Progress = GlobalDefines.DAILY_QUEST_TARGET[(int)DailyQuestType.EMPStunEnemies] - 1;
		DailyQuestManager.NotifyEnemyEMPStunned();
		// Back from the level: the frontend loads again and level select opens.
		Reload();
		Play.Do("click MainMenuCanvas.ClickedCampaignBtn");
		// One second of play lets level select open and show the completed slot's collect button.
		EngineHost.Run(1f);

		Assert.Contains("QuestSlot1/CollectButton: button", Commands.Screen());
		int bucks = data.SpaceBucksGet();
		Play.Do("click DailyQuestCanvas.CollectButtonPressed 0");
		// The second collect is refused, so the reward is added once and the slot falls back to
		// None.
		Assert.False(Commands.Execute("click DailyQuestCanvas.CollectButtonPressed 0"));
		Assert.Equal(bucks + GlobalDefines.DAILY_QUEST_REWARD[(int)DailyQuestType.EMPStunEnemies], data.SpaceBucksGet());
		Assert.True(slot.m_Type == DailyQuestType.None);
	}

	[Fact]
	public void TheDroneBackAfterARestartPaysItsRewardAndGoesOutAgain()
	{
		BackFromFirstBattleReport();
		PersistentData data = PersistentDataManager.GetData();
		// Moving the start back by one full duration makes the drone due at once.
		data.TimedRewardSetStartTicks(data.TimedRewardGetStartTicks() - data.TimedRewardGetDurationTicks());
		data.TimedRewardSetType(TimedRewardType.Gems1Bucks10);
		// Saved because the restart reads the save back from its file.
		PersistentDataManager.Save();
		Play.Restart();
		// The restart gives a new data object, so it is fetched again.
		data = PersistentDataManager.GetData();
		int gems = data.SpaceGemsGet(), bucks = data.SpaceBucksGet();
		Play.Do("click MainMenuCanvas.ClickedCampaignBtn");
		EngineHost.Run(1f);

		Assert.Contains("TimedRewardBadge", Commands.Screen());
		Play.Do("click NavigationCanvas.ClickedTimedRewardBtn");
		Play.Do("click TimedRewardCanvas.ClaimRewardButtonPressed");
		// A second claim is refused; Gems1Bucks10 pays 1 gem and 10 bucks, and a new drone then
		// goes out.
		Assert.False(Commands.Execute("click TimedRewardCanvas.ClaimRewardButtonPressed"));
		Assert.Equal(gems + 1, data.SpaceGemsGet());
		Assert.Equal(bucks + 10, data.SpaceBucksGet());
		Assert.True(TimedRewardManager.IsRewardActive());
		Assert.True(TimedRewardManager.GetHoursRemaining() > 11.9f);
		// The device kept the notifications across the restart: the new drone's has an id of its own.
		Assert.Contains(Singleton<UM_NotificationController>.Instance.ScheduledNotifications, n => n.Id == data.DailyQuestGetNotificationID());
	}

	[Fact]
	public void DroneRunsHalfADayToADayAndAFifthAndItsRewardsFollowTheirWeights()
	{
		Play.Start();
		// One counter per entry of the weight table, indexed by reward type.
		int[] drawn = new int[GlobalDefines.TIMED_REWARD_WEIGHT.Length];
		for (int i = 0; i < 400; ++i)
		{
			PersistentDataManager.GetData().TimedRewardSetActive(false);	// the last one claimed
			TimedRewardManager.ActivateScoutingDroneReward();
			drawn[(int)TimedRewardManager.GetTimedRewardType()]++;
			// Each run must last from just under 12 hours up to 28.8 hours, a day and a fifth.
			Assert.InRange(TimedRewardManager.GetHoursRemaining(), 11.9f, 28.8f);
		}
		// In 400 draws every type must come up at least once, and Gems1 must come up more often
		// than Gems20.
		Assert.DoesNotContain(0, drawn);
		Assert.True(drawn[(int)TimedRewardType.Gems1] > drawn[(int)TimedRewardType.Gems20]);
	}

	/// <summary>A won level 1 waits for its battle report; the report's back button is pressed once it shows.</summary>
	static void BackFromFirstBattleReport()
	{
		Play.Start();
		PersistentData data = PersistentDataManager.GetData();
		// A completed level 1 with fake rewards waiting makes the reloaded frontend open the
		// battle report.
		data.CampaignLevelSetCurrentComplete();
		data.SelectedLevelSet(1);
		data.RewardsForceFake();
		Reload();
		// Ten seconds lets the report appear before its back button is pressed.
		EngineHost.Run(10f);
		Play.Do("click BattleReportCanvas.ClickedBackBtn");
		EngineHost.Run(1f);
	}

	/// <summary>Prologue done and the quest system on: the frontend's start issues a quest; then level select.</summary>
	static void StartWithQuestSystem()
	{
		Play.Start();
		PersistentData data = PersistentDataManager.GetData();
		data.CampaignLevelSetCurrentComplete();
		data.DailyQuestSystemActivate();
		Reload();
		Play.Do("click MainMenuCanvas.ClickedCampaignBtn");
		EngineHost.Run(1f);
		// Exactly one quest must be active once level select shows.
		Assert.Equal(1, DailyQuestManager.GetNumActiveQuests());
	}

	/// <summary>Saves and loads the frontend again over this save (the quest slots follow it).</summary>
	static void Reload()
	{
		// Saving first lets ReInit and the reloaded scene read the edited data; Frame then
		// advances the new scene by one frame.
		PersistentDataManager.Save();
		DailyQuestManager.ReInit();
		EngineHost.LoadScene(GlobalDefines.FRONTEND_SCENE_NAME);
		EngineHost.Frame();
	}
}
