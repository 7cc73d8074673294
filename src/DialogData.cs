using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One page of an in-level dialog. Pages with the same level, trigger and trigger objective form
/// one dialog, shown in table order. The page ID is the one CameraMoveData keys its moves on.
/// </summary>
public class DialogPage
{
	public enum Trigger
	{
		LevelStart = 0,			// shown when the level begins
		ObjectiveComplete,		// shown when m_TriggerObjectiveID completes
		ObjectiveFailed,		// shown when m_TriggerObjectiveID fails
	}

	public GameMode m_GameMode;
	public int m_Campaign;
	public int m_Level;							// -1: any level of the mode
	public int m_ID;
	public string m_TextKey;
	public Trigger m_Trigger;
	public int m_TriggerObjectiveID;
	public int m_ActivateObjectiveID;			// activated when this page is shown; 0 for none

	/// <summary>
	/// A campaign 1 page.
	/// </summary>
	public DialogPage(int level, int id, string textKey, Trigger trigger, int triggerObjectiveID, int activateObjectiveID)
	{
		m_GameMode = GameMode.Campaign;
		m_Campaign = 1;
		m_Level = level;
		m_ID = id;
		m_TextKey = textKey;
		m_Trigger = trigger;
		m_TriggerObjectiveID = triggerObjectiveID;
		m_ActivateObjectiveID = activateObjectiveID;
	}

	/// <summary>
	/// A page for every level of a mode.
	/// </summary>
	public DialogPage(GameMode mode, int id, string textKey, Trigger trigger, int triggerObjectiveID, int activateObjectiveID)
	{
		m_GameMode = mode;
		m_Campaign = -1;
		m_Level = -1;
		m_ID = id;
		m_TextKey = textKey;
		m_Trigger = trigger;
		m_TriggerObjectiveID = triggerObjectiveID;
		m_ActivateObjectiveID = activateObjectiveID;
	}
}

public static class DialogData
{
	private const DialogPage.Trigger START = DialogPage.Trigger.LevelStart;
	private const DialogPage.Trigger DONE = DialogPage.Trigger.ObjectiveComplete;
	private const DialogPage.Trigger FAIL = DialogPage.Trigger.ObjectiveFailed;

	/// <summary>
	/// The pages of the selected level's dialog for this trigger, in order; empty if it has none.
	/// </summary>
	public static List<DialogPage> GetDialog(DialogPage.Trigger trigger, int objectiveID)
	{
		PersistentData data = PersistentDataManager.GetData();
		GameMode mode = data.SelectedGameModeGet();
		int campaign = data.SelectedCampaignGet();
		int level = data.SelectedLevelGet();

		List<DialogPage> pages = new List<DialogPage>();
		foreach (DialogPage page in m_Pages)
		{
			if (page.m_GameMode == mode
				&& (page.m_Campaign < 0 || page.m_Campaign == campaign)
				&& (page.m_Level < 0 || page.m_Level == level)
				&& page.m_Trigger == trigger
				&& (trigger == START || page.m_TriggerObjectiveID == objectiveID))
			{
				pages.Add(page);
			}
		}
		return pages;
	}

	/// <summary>
	/// Campaign 1 pages follow each level's objectives (ObjectiveData): the start dialog
	/// activates objective 1 as it opens, and each completion dialog the next one. IDs with a
	/// camera move in CameraMoveData look at the place the page talks about.
	/// </summary>
	private static DialogPage[] m_Pages =
	{
		// Level 0: prologue
		new DialogPage(0, 1, "Dlg_C1L0_1", START, 0, 1),
		new DialogPage(0, 2, "Dlg_C1L0_2", START, 0, 0),
		new DialogPage(0, 3, "Dlg_C1L0_3", START, 0, 0),
		new DialogPage(0, 4, "Dlg_C1L0_4", START, 0, 0),
		new DialogPage(0, 5, "Dlg_C1L0_5", DONE, 1, 0),
		new DialogPage(0, 6, "Dlg_C1L0_6", DONE, 1, 0),

		// Level 1
		new DialogPage(1, 1, "Dlg_C1L1_1", START, 0, 1),
		new DialogPage(1, 5, "Dlg_C1L1_5", START, 0, 0),
		new DialogPage(1, 6, "Dlg_C1L1_6", START, 0, 0),
		new DialogPage(1, 16, "Dlg_C1L1_16", DONE, 1, 0),
		new DialogPage(1, 33, "Dlg_C1L1_33", DONE, 1, 0),

		// Level 2
		new DialogPage(2, 1, "Dlg_C1L2_1", START, 0, 1),
		new DialogPage(2, 2, "Dlg_C1L2_2", START, 0, 0),
		new DialogPage(2, 3, "Dlg_C1L2_3", DONE, 1, 2),
		new DialogPage(2, 4, "Dlg_C1L2_4", DONE, 2, 3),
		new DialogPage(2, 5, "Dlg_C1L2_5", DONE, 3, 0),

		// Level 3
		new DialogPage(3, 1, "Dlg_C1L3_1", START, 0, 1),
		new DialogPage(3, 2, "Dlg_C1L3_2", START, 0, 0),
		new DialogPage(3, 3, "Dlg_C1L3_3", DONE, 1, 2),
		new DialogPage(3, 4, "Dlg_C1L3_4", DONE, 2, 0),

		// Level 4
		new DialogPage(4, 1, "Dlg_C1L4_1", START, 0, 1),
		new DialogPage(4, 2, "Dlg_C1L4_2", START, 0, 0),
		new DialogPage(4, 3, "Dlg_C1L4_3", DONE, 1, 2),
		new DialogPage(4, 4, "Dlg_C1L4_4", DONE, 2, 0),

		// Level 5
		new DialogPage(5, 1, "Dlg_C1L5_1", START, 0, 1),
		new DialogPage(5, 2, "Dlg_C1L5_2", START, 0, 0),
		new DialogPage(5, 3, "Dlg_C1L5_3", START, 0, 0),
		new DialogPage(5, 4, "Dlg_C1L5_4", DONE, 1, 0),

		// Level 6
		new DialogPage(6, 1, "Dlg_C1L6_1", START, 0, 1),
		new DialogPage(6, 2, "Dlg_C1L6_2", START, 0, 0),
		new DialogPage(6, 3, "Dlg_C1L6_3", START, 0, 0),
		new DialogPage(6, 4, "Dlg_C1L6_4", DONE, 1, 2),
		new DialogPage(6, 5, "Dlg_C1L6_5", DONE, 2, 0),

		// Level 7
		new DialogPage(7, 1, "Dlg_C1L7_1", START, 0, 1),
		new DialogPage(7, 2, "Dlg_C1L7_2", START, 0, 0),
		new DialogPage(7, 3, "Dlg_C1L7_3", START, 0, 0),
		new DialogPage(7, 4, "Dlg_C1L7_4", DONE, 1, 2),
		new DialogPage(7, 5, "Dlg_C1L7_5", DONE, 2, 0),

		// Level 8
		new DialogPage(8, 1, "Dlg_C1L8_1", START, 0, 1),
		new DialogPage(8, 2, "Dlg_C1L8_2", START, 0, 0),
		new DialogPage(8, 3, "Dlg_C1L8_3", START, 0, 0),
		new DialogPage(8, 4, "Dlg_C1L8_4", DONE, 1, 0),
		new DialogPage(8, 5, "Dlg_C1L8_5", FAIL, 1, 0),

		// Level 9
		new DialogPage(9, 1, "Dlg_C1L9_1", START, 0, 1),
		new DialogPage(9, 2, "Dlg_C1L9_2", START, 0, 0),
		new DialogPage(9, 3, "Dlg_C1L9_3", START, 0, 0),
		new DialogPage(9, 4, "Dlg_C1L9_4", DONE, 1, 2),
		new DialogPage(9, 5, "Dlg_C1L9_5", DONE, 2, 0),

		// Level 10
		new DialogPage(10, 1, "Dlg_C1L10_1", START, 0, 1),
		new DialogPage(10, 2, "Dlg_C1L10_2", START, 0, 0),
		new DialogPage(10, 3, "Dlg_C1L10_3", DONE, 1, 2),
		new DialogPage(10, 4, "Dlg_C1L10_4", DONE, 2, 0),

		// Level 11
		new DialogPage(11, 1, "Dlg_C1L11_1", START, 0, 1),
		new DialogPage(11, 2, "Dlg_C1L11_2", START, 0, 0),
		new DialogPage(11, 3, "Dlg_C1L11_3", DONE, 1, 2),
		new DialogPage(11, 4, "Dlg_C1L11_4", DONE, 2, 0),

		// Level 12
		new DialogPage(12, 1, "Dlg_C1L12_1", START, 0, 1),
		new DialogPage(12, 2, "Dlg_C1L12_2", START, 0, 0),
		new DialogPage(12, 3, "Dlg_C1L12_3", DONE, 1, 0),

		// Level 13
		new DialogPage(13, 1, "Dlg_C1L13_1", START, 0, 1),
		new DialogPage(13, 2, "Dlg_C1L13_2", START, 0, 0),
		new DialogPage(13, 3, "Dlg_C1L13_3", DONE, 1, 2),
		new DialogPage(13, 4, "Dlg_C1L13_4", DONE, 1, 0),
		new DialogPage(13, 5, "Dlg_C1L13_5", DONE, 2, 0),

		// Level 14
		new DialogPage(14, 1, "Dlg_C1L14_1", START, 0, 1),
		new DialogPage(14, 2, "Dlg_C1L14_2", START, 0, 0),
		new DialogPage(14, 5, "Dlg_C1L14_5", DONE, 1, 2),
		new DialogPage(14, 7, "Dlg_C1L14_7", DONE, 2, 0),

		// Level 15
		new DialogPage(15, 1, "Dlg_C1L15_1", START, 0, 1),
		new DialogPage(15, 2, "Dlg_C1L15_2", START, 0, 0),
		new DialogPage(15, 3, "Dlg_C1L15_3", DONE, 1, 0),

		// Level 16
		new DialogPage(16, 1, "Dlg_C1L16_1", START, 0, 1),
		new DialogPage(16, 2, "Dlg_C1L16_2", START, 0, 0),
		new DialogPage(16, 3, "Dlg_C1L16_3", DONE, 1, 2),
		new DialogPage(16, 4, "Dlg_C1L16_4", DONE, 2, 0),

		// Level 17
		new DialogPage(17, 1, "Dlg_C1L17_1", START, 0, 1),
		new DialogPage(17, 2, "Dlg_C1L17_2", START, 0, 0),
		new DialogPage(17, 3, "Dlg_C1L17_3", DONE, 1, 0),

		// Level 18
		new DialogPage(18, 1, "Dlg_C1L18_1", START, 0, 1),

		// Endless and Protect: a briefing that starts the objective
		new DialogPage(GameMode.Endless, 1, "Dlg_Endless_1", START, 0, 1),
		new DialogPage(GameMode.Protect, 1, "Dlg_Protect_1", START, 0, 1),

		// Online: ObjectiveManager starts objective 1 itself
		new DialogPage(GameMode.Online, 1, "Dlg_Online_1", START, 0, 0),
	};
}
