using UnityEngine;
using System.Collections;
using System.Runtime.Serialization;

/// <summary>
/// Contains data about a daily quest and allows for progress tracking
/// </summary>
public class DailyQuest
{
	/// <summary>
	/// Keeps a reference to the save record, so every change made here lands directly in the
	/// persisted object.
	/// </summary>
	public DailyQuest(DailyQuestSaveData data)
	{
		m_Data = data;
	}
	
	/// <summary>
	/// Current quest type
	/// </summary>
	/// <returns>what type of quest</returns>
	public DailyQuestType GetQuestType()
	{
		return m_Data.m_Type;
	}
	
	/// <summary>
	/// how long till completed
	/// </summary>
	/// <returns></returns>
	public int GetProgressTarget()
	{
		// The target table is indexed by the enum value, so it needs at least 14 entries because
		// random quest types reach 13.
		return GlobalDefines.DAILY_QUEST_TARGET[(int)m_Data.m_Type];
	}
	
	/// <summary>
	/// how far along is the quest
	/// </summary>
	/// <returns></returns>
	public int GetProgress()
	{
		return m_Data.m_Progress;
	}
	
	/// <summary>
	/// Check for an non incomplete active quest
	/// </summary>
	/// <returns>true if not complete and has an active type assigned</returns>
	public bool IsActive()
	{
		// Active and complete are mutually exclusive, and a blank slot is neither. The None check
		// short-circuits before the target lookup.
		return m_Data.m_Type != DailyQuestType.None && GetProgress() < GetProgressTarget();
	}
	
	/// <summary>
	/// checks to see if there is a quest loaded and it is complete
	/// </summary>
	/// <returns>true if complete</returns>
	public bool IsComplete()
	{
		return m_Data.m_Type != DailyQuestType.None && GetProgress() >= GetProgressTarget();
	}
	
	/// <summary>
	///  checks to see if this is a quest slot with no active quest in it
	/// </summary>
	/// <returns>true if quest is inactive and blank</returns>
	public bool IsBlank()
	{
		return m_Data.m_Type == DailyQuestType.None;
	}
	
	/// <summary>
	/// IncrementProgress on this quest if it is active
	/// </summary>
	public void IncrementProgress()
	{
		// There is no state check here. Progress stays within the target only because the manager
		// increments active quests alone.
		m_Data.m_Progress++;
	}
	
	/// <summary>
	/// Try to Collect the reward
	/// </summary>
	/// <returns>the number of crystals rewarded (0 if not allowed to collect)</returns>
	public int CollectReward()
	{
		if(IsComplete())
		{
			MetricsManager.DailyQuestCompleted(m_Data.m_Type);
			// Read the reward before Collect, which sets the type to None and would make this
			// lookup use the wrong index.
			int iNumCrystals = GlobalDefines.DAILY_QUEST_REWARD[(int)m_Data.m_Type];
			//Mark this quest as blank
			//This means you can rollover and be assigned a new quest.
			m_Data.Collect();
			NotificationManager.UpdateDailyQuestNotifications();
			return iNumCrystals;
		}
		
		return 0;
	}
	
	public void Cancel()
	{
		// Only unfinished quests can be cancelled. A complete quest stays until its reward is
		// collected.
		if(IsActive())
		{
			//Mark this quest as blank
			//This means you can rollover and be assigned a new quest.
			m_Data.Cancel();
		}
	}
	
	public long GetDayIssued()
	{
		return m_Data.m_DayIssued;
	}
	
	public bool CreateQuest()
	{
		if(IsBlank())
		{
			//update persistantly
			m_Data.Reset();
			DailyQuestType newType = DailyQuestType.None;
			do
			{
				//Generate random type
				newType = (DailyQuestType)Random.Range(1, 14);
			}
			while(DailyQuestManager.IsQuestAlreadyActive(newType));
			
			m_Data.m_Type = newType;
			m_Data.m_DayIssued = DailyQuestManager.GetCurrentQuestDay();
			return true;
		}
		
		return false;
	}
	
	protected DailyQuestSaveData m_Data;
}

[System.Serializable]
public class DailyQuestSaveData : ISerializable
{
	/// <summary>
	/// Current type
	/// </summary>
	public DailyQuestType m_Type;
	
	/// <summary>
	/// Day this quest was issued
	/// </summary>
	public long m_DayIssued;
	
	/// <summary>
	/// how far we have come
	/// </summary>
	public int m_Progress;
	
	/// <summary>
	/// Load save data from a info object
	/// </summary>
	/// <param name='info'>the information about this struct</param>
	/// <param name='context'>not sure what this is</param>
	public DailyQuestSaveData(SerializationInfo info, StreamingContext context) 
    {
		// Start from the defaults so entries missing from the stream leave None, day 0 and
		// progress 0. Unknown names fall through to default.
		Reset();
		
		SerializationEntry dataEntry;

		// Iterate using IEnumerator.
        SerializationInfoEnumerator enumerator = info.GetEnumerator();
        while (enumerator.MoveNext())
        {
		//Move to the data element
            dataEntry = enumerator.Current;
			
			//get the type and store the values appropriately
            switch (dataEntry.Name)
			{
			case "m_Type":
                // Unboxing needs the exact stored type, which GetObjectData ensures by writing
                // each value with its own runtime type.
                m_Type = (DailyQuestType)dataEntry.Value;
                break;
            case "m_DayIssued":
                m_DayIssued = (long)dataEntry.Value;
                break;
			case "m_Progress":
				m_Progress = (int)dataEntry.Value;
			break;
            default:
                break;
			}
        }
    }
	
	/// <summary>
	/// initilize from class so memory is set to 0
	/// </summary>
	public DailyQuestSaveData()
	{
		Reset();
	}
	
	/// <summary>
	/// These names must match the cases in the deserializing constructor, or the value is silently
	/// dropped on load.
	/// </summary>
	public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Using the AddValue method to save the type, day issued and progress
        // values to the SerializationInfo parameter, info.
        // Use the object's GetType to keep names unique and saveable
        info.AddValue("m_Type", m_Type, m_Type.GetType());
        info.AddValue("m_DayIssued", m_DayIssued, m_DayIssued.GetType());
		info.AddValue("m_Progress", m_Progress, m_Progress.GetType());
    }
	
	/// <summary>
	/// Reset all variables
	/// </summary>
	public void Reset()
	{
		m_Type = DailyQuestType.None;
		m_DayIssued = 0;
		m_Progress = 0;
	}
	
	/// <summary>
	/// clear the struct to be reused
	/// </summary>
	public void Collect()
	{
		m_Type = DailyQuestType.None;
		m_Progress = 0;
	}
	
	/// <summary>
	/// clear the struct to be reused
	/// </summary>
	public void Cancel()
	{
		m_Type = DailyQuestType.None;
		m_Progress = 0;
	}
}
