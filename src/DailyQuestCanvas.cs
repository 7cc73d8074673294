using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Daily quest screen: the three quest slots with their text, progress and reward, a collect
/// button on a complete quest and a cancel button while a cancel is available today. It hides
/// itself in Awake and is shown through the static SetActive.
/// </summary>
public class DailyQuestCanvas : MonoBehaviour
{
	//-------------------------------------------

	// Components

	/// <summary>
	/// One per slot. Each holds the children questText, progressText, rewardText (Text) and
	/// CollectButton, CancelButton (Button).
	/// </summary>
	public GameObject[] m_QuestSlots = new GameObject[GlobalDefines.DAILY_QUEST_ACTIVE_NUM_MAX];

	//-------------------------------------------

	// Variables

	protected static DailyQuestCanvas m_Instance = null;

	//-------------------------------------------

	void Awake()
	{
		m_Instance = this;
		// Starts hidden. Showing it later triggers OnEnable, which refreshes the slots.
		SetActive(false);
	}

	//-------------------------------------------

	void OnDestroy()
	{
		if (m_Instance == this)
		{
			m_Instance = null;
		}
	}

	//-------------------------------------------

	void OnEnable()
	{
		SetControlsToData();
	}

	//-------------------------------------------
	#region Static API
	//-------------------------------------------

	public static void SetActive(bool bActive)
	{
		if (m_Instance)
		{
			m_Instance.gameObject.SetActive(bActive);
		}
	}

	/// <summary>
	/// Issues the quests due since the last check; when any were issued, saves and refreshes the
	/// screen and navigation bar.
	/// </summary>
	public static void CheckForNewQuests()
	{
		if (DailyQuestManager.CheckForNewQuests())
		{
			PersistentDataManager.Save();
			Refresh();
		}
	}

	/// <summary>
	/// Opens the screen when quests progressed since the last check or wait to be collected.
	/// </summary>
	public static void CheckForCompletedOrUpdatedQuests()
	{
		if (DailyQuestManager.HaveQuestsProgressed() || DailyQuestManager.GetNumCompleteQuests() > 0)
		{
			DailyQuestManager.ResetQuestProgressMonitor();
			SetActive(true);
		}
	}

	/// <summary>
	/// Starts the quest system with its first quest and shows it.
	/// </summary>
	public static void IssueFirstQuest()
	{
		DailyQuestManager.IssueFirstQuest();
		PersistentDataManager.Save();

		Refresh();
		SetActive(true);
	}

	//-------------------------------------------
	#endregion
	//-------------------------------------------
	#region Button handlers
	//-------------------------------------------

	public void CollectButtonPressed(int slot)
	{
		DailyQuest quest = DailyQuestManager.GetQuest(slot);
		if (quest != null && quest.IsComplete())
		{
			int reward = quest.CollectReward();
			if (reward > 0)
			{
				FrontendManager.PlaySound(FrontendManager.UISound.RewardClaimed);

				PersistentDataManager.GetData().SpaceBucksAdd(reward);
				PersistentDataManager.Save();

				Debug.Log("Added Daily Quest Reward of " + reward.ToString() + " bucks");
			}

			Refresh();
		}
	}

	public void CancelButtonPressed(int slot)
	{
		FrontendManager.PlaySound(FrontendManager.UISound.Select);

		if (DailyQuestManager.CancelQuest(slot))
		{
			PersistentDataManager.Save();
		}

		SetControlsToData();
	}

	public void BackButtonPressed()
	{
		FrontendManager.PlaySound(FrontendManager.UISound.Back);

		SetActive(false);
		// Closing refreshes the level select screen behind this panel.
		LevelSelectCanvas.Refresh();
	}

	//-------------------------------------------
	#endregion
	//-------------------------------------------

	/// <summary>
	/// Refreshes the screen (when it exists) and the navigation bar's bucks and quest button.
	/// </summary>
	protected static void Refresh()
	{
		if (m_Instance)
		{
			m_Instance.SetControlsToData();
		}
		NavigationCanvas.Refresh();
	}

	//-------------------------------------------

	protected void SetControlsToData()
	{
		bool bCancelAvailable = DailyQuestManager.IsCancelAvailable();

		for (int slot = 0; slot < m_QuestSlots.Length; ++slot)
		{
			GameObject slotObj = m_QuestSlots[slot];
			if (!slotObj)
			{
				continue;
			}

			// Quests are listed by occupied slot, so the empty ones come last.
			DailyQuest quest = DailyQuestManager.GetQuest(slot);

			if (quest != null)
			{
				int target = quest.GetProgressTarget();
				int progress = Mathf.Min(quest.GetProgress(), target);

				// The quest text holds {0} for the target, e.g. "Destroy {0} enemies".
				string questText = MultiLanguageManager.GetString("Quest_" + quest.GetQuestType().ToString()).Replace("{0}", target.ToString());

				Utils.UISetTextControl(slotObj.transform, "questText", questText);
				Utils.UISetTextControl(slotObj.transform, "progressText", progress.ToString() + " / " + target.ToString());
				Utils.UISetTextControl(slotObj.transform, "rewardText", GlobalDefines.DAILY_QUEST_REWARD[(int)quest.GetQuestType()].ToString());

				SetChildActive(slotObj, "progressText", true);
				SetChildActive(slotObj, "rewardText", true);
				SetChildActive(slotObj, "CollectButton", quest.IsComplete());
				SetChildActive(slotObj, "CancelButton", quest.IsActive() && bCancelAvailable);
			}
			else
			{
				// A free slot waits for the next quest day.
				Utils.UISetTextControl(slotObj.transform, "questText", MultiLanguageManager.GetString("Title_Quest_Empty"));

				SetChildActive(slotObj, "progressText", false);
				SetChildActive(slotObj, "rewardText", false);
				SetChildActive(slotObj, "CollectButton", false);
				SetChildActive(slotObj, "CancelButton", false);
			}
		}
	}

	//-------------------------------------------

	private static void SetChildActive(GameObject parent, string childName, bool bActive)
	{
		Transform child = parent.transform.Find(childName);
		if (child)
		{
			child.gameObject.SetActive(bActive);
		}
	}
}
