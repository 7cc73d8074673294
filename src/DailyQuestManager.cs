using UnityEngine;

/// <summary>
/// Holds the quests an allows update notifications
/// </summary>
public static class DailyQuestManager {
	//list of the various
	private static DailyQuest[] m_Quests;
	/// <summary>
	/// Set by any progress increment and cleared only by ResetQuestProgressMonitor. It reports
	/// progress since the last reset, not since the last read.
	/// </summary>
	private static bool m_bQuestProgressed;
	static DailyQuestManager()
	{
		// Runs on first use of the class, so the persistent data must be loadable by then.
		LoadDailyQuests();
	}
	
	/// <summary>
	/// re-initilizes the current quests
	/// </summary>
	public static void ReInit()
	{
		// Builds new quest wrappers. DailyQuest objects handed out earlier keep pointing at the
		// records they were made with.
		LoadDailyQuests();
	}
	
	/// <summary>
	/// Finds the number of active quests in this manager.
	/// </summary>
	/// <returns>
	/// The number of active quests in this manager.
	/// </returns>
	public static int GetNumActiveQuests()
	{
		int activeQuestCount = 0;
		foreach(DailyQuest quest in m_Quests)
		{
			if(quest.IsActive())
			{
				activeQuestCount++;
			}
		}
		
		return activeQuestCount;
	}
	
	/// <summary>
	/// Gets the number of complete quests.
	/// </summary>
	/// <returns>
	/// The number of complete quests.
	/// </returns>
	public static int GetNumCompleteQuests()
	{
		int completeQuestCount = 0;
		foreach(DailyQuest quest in m_Quests)
		{
			if(quest.IsComplete())
			{
				completeQuestCount++;
			}
		}
		
		return completeQuestCount;
	}
	
	/// <summary>
	/// Checks the elapsed time
	/// </summary>
	/// <returns>
	/// If true, one or more new quests were issued.
	/// </returns>
	public static bool CheckForNewQuests()
	{
		bool bNewQuestsIssued = false;
		
		// If we have any empty slots, issue quests for each to fill the hole
		PersistentData data = PersistentDataManager.GetData();
		
		if(data.DailyQuestSystemIsActive() == true)
		{
			long lStored = data.DailyQuestGetLastCheckedDay();
			// One quest per elapsed quest day, limited by blank slots. Example: last checked day
			// 100 and now 102 with two blank slots gives two new quests. With one blank slot the
			// spare day is lost.
			long lNumDays = GetCurrentQuestDay() - lStored;
			
			int daysUsed = 0;
			
			if(lNumDays > 0)
			{
				// A stored day of 0 means never checked, so it counts as one day rather than every
				// day since day 0.
				if(lStored == 0)
					lNumDays = 1;
				
				while (GetAvailableQuestIndex() >= 0 && lNumDays > 0)
				{
					m_Quests[GetAvailableQuestIndex()].CreateQuest();
					lNumDays--;
					daysUsed++;
					bNewQuestsIssued = true;
				}
			}
			
			// Stamped even when nothing was issued, so days passed with all slots full are not
			// banked.
			data.DailyQuestUpdateLastCheckedDay();

			if(daysUsed > 0)
			{
				MetricsManager.DailyQuestsIssued(daysUsed);
			}
			
			if(bNewQuestsIssued == true)
			{
				NotificationManager.UpdateDailyQuestNotifications();
			}
		}
		
		return bNewQuestsIssued;
	}
	
	/// <summary>
	/// Issues the first quest, activating the system, and marking it as used.
	/// </summary>
	/// <returns>Shortcut to CheckForNewQuets result</returns>
	public static bool IssueFirstQuest()
	{
		// Activation must come first because CheckForNewQuests does nothing while the system is
		// inactive.
		PersistentDataManager.GetData().DailyQuestSystemActivate();
		MetricsManager.DailyQuestFirstIssued();
		
		return CheckForNewQuests();
	}
	
	/// <summary>
	/// Checks whether a quest may still be cancelled today
	/// </summary>
	/// <returns>true if no quest was cancelled on the current quest day</returns>
	public static bool IsCancelAvailable()
	{
		// One cancel per quest day. The day is recorded only after a replacement quest is created.
		return PersistentDataManager.GetData().DailyQuestGetLastCanceledDay() != GetCurrentQuestDay();
	}
	
	/// <summary>
	/// Gets the current quest day.
	/// </summary>
	/// <returns>The current quest day.</returns>
	public static long GetCurrentQuestDay()
	{
		// Integer division truncates, so all timestamps within the same whole day of ticks share
		// one quest day.
		return Utils.SystemGetTimeStampTicks() / Utils.SystemGetTimeTicksForOneDay();
	}
	
	/// <summary>
	/// gets a quest of at the index out
	/// </summary>
	/// <param name='index'>what quest to get</param>
	public static DailyQuest GetQuest(int index)
	{
		// The index counts only occupied slots (active or complete), not slot positions. Example:
		// slots [blank, A, B] give GetQuest(0) = A and GetQuest(2) = null.
		int occupiedIndex = 0;
		foreach(DailyQuest quest in m_Quests)
		{
			if(quest.IsActive() || quest.IsComplete())
			{
				if(index == occupiedIndex)
				{
					return quest;
				}
				else
				{
					occupiedIndex++;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Gets the num available quest slots.
	/// </summary>
	/// <returns>The num available quest slots.</returns>
	public static int GetNumAvailableQuestSlots()
	{
		int iOpen = 0;
		for(int i=0; i < m_Quests.Length; i++)
		{
			if(m_Quests[i].IsBlank())
			{
				iOpen +=1;
			}
		}
		
		return iOpen;
	}
	
	/// <summary>
	/// attempts to cancel out a quest at an index
	/// </summary>
	/// <param name="index">index of the quest to cancel</param>
	/// <returns>true if cancelled</returns>
	public static bool CancelQuest(int index)
	{
		if(IsCancelAvailable())
		{
			DailyQuest quest = GetQuest(index);
			if(quest != null && quest.IsActive())
			{
				// Report before Cancel, which sets the type to None.
				MetricsManager.DailyQuestCanceled(quest.GetQuestType());
				
				quest.Cancel();
				
				//Create the new quest
				if(quest.CreateQuest())
				{
					// Only reached when a replacement was created, so a failed swap does not use
					// up the day's cancel.
					PersistentDataManager.GetData().DailyQuestUpdateLastCanceledDay();
					return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Checks to see if a quest is already active or complete for a given type
	/// </summary>
	/// <param name="type">type of quest to check</param>
	/// <returns>true if a quest is active already</returns>
	public static bool IsQuestAlreadyActive(DailyQuestType type)
	{
		foreach(DailyQuest quest in m_Quests)
		{
			// Complete but uncollected quests also count, so a type awaiting collection is not
			// issued a second time.
			if(quest.IsActive() || quest.IsComplete())
			{
				if(quest.GetQuestType() == type)
				{
					return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Resets the quest progress monitor.
	/// </summary>
	public static void ResetQuestProgressMonitor()
	{
		m_bQuestProgressed = false;
	}
	
	/// <summary>
	/// Checks if an active quest has progressed since the last check.
	/// </summary>
	/// <returns>
	/// true, if quest has progressed, false otherwise.
	/// </returns>
	public static bool HaveQuestsProgressed()
	{
		return m_bQuestProgressed;
	}
	
	
	/// <summary>
	/// States that i killed an enemy somewhere
	/// </summary>
	/// <param name="enemyType">Type of enemy that was killed</param>
	public static void NotifyEnemyKilled(EnemyType enemyType)
	{
		// A single kill can advance two quests: the general kill count plus the fighter or
		// destroyer one. Other enemy types count only as general kills.
		IncrementQuestOfType(DailyQuestType.EnemyKills);
		
		if(enemyType == EnemyType.Fighter)
		{
			IncrementQuestOfType(DailyQuestType.FighterKills);
		}
		else if (enemyType == EnemyType.Destroyer)
		{
			IncrementQuestOfType(DailyQuestType.DestroyerKills);
		}
	}
	
	/// <summary>
	/// States that i built a structure in the game
	/// </summary>
	/// <param name="structureType">Type of structure that was built</param>
	public static void NotifyStructureBuilt(StructureType structureType)
	{
		// A build always counts generally and also counts toward the laser turret or miner quest
		// for those types.
		IncrementQuestOfType(DailyQuestType.BuildStructures);
		
		if(structureType == StructureType.LaserTurret)
		{
			IncrementQuestOfType(DailyQuestType.BuildLaserTurrets);
		}
		else if (structureType == StructureType.Miner)
		{
			IncrementQuestOfType(DailyQuestType.BuildMiners);
		}
	}
	
	/// <summary>
	/// States that i have upgraded a structure in the game
	/// </summary>
	/// <param name="structureType">Type of structure that was upgraded</param>
	public static void NotifyStructureUpgraded(StructureType structureType)
	{
		IncrementQuestOfType(DailyQuestType.UpgradeStructures);
	}
	
	/// <summary>
	/// States that i have destroyed a structure in the game
	/// </summary>
	/// <param name="structureType">Type of structure that was destroyed</param>
	public static void NotifyStructureDestroyed(StructureType structureType)
	{
		IncrementQuestOfType(DailyQuestType.StructuresDestroyed);
	}
	
	/// <summary>
	/// States that one or more enemies have been EMPStunned.
	/// </summary>
	public static void NotifyEnemyEMPStunned()
	{
		IncrementQuestOfType(DailyQuestType.EMPStunEnemies);
	}
	
	/// <summary>
	/// States that an asteroid has been fully mined.
	/// </summary>
	public static void NotifyAsteroidFullyMined()
	{
		IncrementQuestOfType(DailyQuestType.MineAsteroids);
	}
	
	/// <summary>
	/// States that an endless game has finished (victoriously).
	/// </summary>
	public static void NotifyEndlessGameFinished()
	{
		IncrementQuestOfType(DailyQuestType.PlayEndlessGames);
	}
	
	/// <summary>
	/// States that a campaign game has been won (victoriously).
	/// </summary>
	public static void NotifyCampaignGameVictory()
	{
		IncrementQuestOfType(DailyQuestType.CompleteCampaignGames);
	}
	
	
	
	/// <summary>
	/// States that a friendly unit was built.
	/// </summary>
	/// <param name="fuType">The friendly unit type built.</param>
	public static void NotifyFriendlyUnitBuilt(FriendlyUnitType fuType)
	{
		// Only fighters count. Other friendly unit types are ignored.
		if(fuType == FriendlyUnitType.Fighter)
		{
			IncrementQuestOfType(DailyQuestType.BuildFriendlyFighters);
		}
	}
	
	/// <summary>
	/// States that a friendly unit was destroyed.
	/// </summary>
	/// <param name="fuType">The friendly unit type destroyed.</param>
	public static void NotifyFriendlyUnitDestroyed(FriendlyUnitType fuType)
	{	
		if(fuType == FriendlyUnitType.Fighter)
		{
			IncrementQuestOfType(DailyQuestType.FriendlyFightersDestroyed);
		}
	}
	
	/// <summary>
	/// Loads the daily quests from the save data
	/// </summary>
	private static void LoadDailyQuests()
	{
		PersistentData data = PersistentDataManager.GetData();
		
		//load the data from the save data folder
		DailyQuestSaveData[] questData = data.DailyQuestGetData();
		
		//load quests into the manager
		m_Quests = new DailyQuest[GlobalDefines.DAILY_QUEST_ACTIVE_NUM_MAX];
		// Exactly three slots, so DailyQuestGetData must return at least three records.
		for(int i=0; i < GlobalDefines.DAILY_QUEST_ACTIVE_NUM_MAX; i++)
		{
			m_Quests[i] = new DailyQuest(questData[i]);
		}
	}
	
	/// <summary>
	/// Gets the most recent quest day, or 0 if none.
	/// </summary>
	/// <returns>The most recent quest days.</returns>
	private static long GetMostRecentQuestDays()
	{
		// Day 0 also stands for never issued, so this returns 0 when every slot is unset.
		long theMostRecentDay = 0;
		
		foreach(DailyQuest quest in m_Quests)
		{
			if(quest.GetDayIssued() > theMostRecentDay)
			{
				theMostRecentDay = quest.GetDayIssued();
			}
		}
		
		return theMostRecentDay;
	}
	
	/// <returns>
	/// Gets the available quest index, or -1 if none are available.
	/// </returns>
	private static int GetAvailableQuestIndex()
	{
		// The lowest blank slot comes first, so quests fill slots from the front.
		for(int i=0; i < m_Quests.Length; i++)
		{
			if(m_Quests[i].IsBlank())
			{
				return i;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Increments the progress of any quest of the given type
	/// </summary>
	/// <param name="type">
	/// The type of quest to increment.
	/// </param>
	private static void IncrementQuestOfType(DailyQuestType type)
	{
		foreach(DailyQuest quest in m_Quests)
		{
			// Complete quests are skipped, so progress stops at the target and never overshoots
			// through events.
			if(quest.IsActive() && quest.GetQuestType() == type)
			{
				quest.IncrementProgress();
				m_bQuestProgressed = true;
			}
		}
	}
}
