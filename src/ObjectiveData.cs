using UnityEngine;

/// <summary>
/// The objectives of each level: campaign 1 levels 0 to 18, Endless, Protect and Online. IDs start
/// at 1; the dialogs activate them in order (DialogData).
/// </summary>
public static class ObjectiveData
{
	/// <summary>
	/// Fresh objectives for the selected level. Never null: a level with no entry gets an empty
	/// array.
	/// </summary>
	public static Objective[] GetObjectivesForLevel()
	{
		PersistentData data = PersistentDataManager.GetData();
		GameMode mode = data.SelectedGameModeGet();
		Objective[] table = null;

		if (mode == GameMode.Campaign)
		{
			int level = data.SelectedLevelGet();
			if (data.SelectedCampaignGet() == 1 && level >= 0 && level < m_Campaign1Objectives.Length)
			{
				table = m_Campaign1Objectives[level];
			}
		}
		else if (mode == GameMode.Endless)
		{
			table = m_EndlessObjectives;
		}
		else if (mode == GameMode.Protect)
		{
			table = m_ProtectObjectives;
		}
		else if (mode == GameMode.Online)
		{
			table = m_OnlineObjectives;
		}

		if (table == null)
		{
			return new Objective[0];
		}

		// Copies, so a level's progress never changes the table.
		Objective[] objectives = new Objective[table.Length];
		for (int i = 0; i < table.Length; i++)
		{
			objectives[i] = new Objective(table[i]);
		}
		return objectives;
	}

	/// <summary>
	/// Indexed by level. Build goals use only what the level is sure to have: the Miner (required
	/// from level 2) and the Shipyard (required for level 9). Levels 5, 15 and 18 have no enemy waves.
	/// </summary>
	private static Objective[][] m_Campaign1Objectives =
	{
		// 0: prologue
		new Objective[] {
			new Objective(1, Objective.Type.DestroyAllWaves, 0.0f, "Obj_DestroyWaves")
		},
		// 1
		new Objective[] {
			new Objective(1, Objective.Type.DestroyAllWaves, 0.0f, "Obj_DestroyWaves")
		},
		// 2
		new Objective[] {
			new Objective(1, StructureType.Miner, 1, "Obj_BuildMiner"),
			new Objective(2, Objective.Type.MineCrystal, 200.0f, "Obj_MineCrystal"),
			new Objective(3, Objective.Type.DestroyAllWaves, 0.0f, "Obj_DestroyWaves")
		},
		// 3
		new Objective[] {
			new Objective(1, Objective.Type.MineCrystal, 300.0f, "Obj_MineCrystal"),
			new Objective(2, Objective.Type.DestroyAllWaves, 0.0f, "Obj_DestroyWaves")
		},
		// 4
		new Objective[] {
			new Objective(1, Objective.Type.SurviveTime, 180.0f, "Obj_Survive"),
			new Objective(2, Objective.Type.DestroyAllWaves, 0.0f, "Obj_DestroyWaves")
		},
		// 5
		new Objective[] {
			new Objective(1, Objective.Type.MineCrystal, 600.0f, "Obj_MineCrystal")
		},
		// 6
		new Objective[] {
			new Objective(1, Objective.Type.MineCrystal, 400.0f, "Obj_MineCrystal"),
			new Objective(2, Objective.Type.DestroyAllWaves, 0.0f, "Obj_DestroyWaves")
		},
		// 7
		new Objective[] {
			new Objective(1, Objective.Type.SurviveTime, 240.0f, "Obj_Survive"),
			new Objective(2, Objective.Type.DestroyAllWaves, 0.0f, "Obj_DestroyWaves")
		},
		// 8
		new Objective[] {
			new Objective(1, Objective.Type.ProtectOutposts, 0.0f, "Obj_ProtectOutposts")
		},
		// 9
		new Objective[] {
			new Objective(1, StructureType.Shipyard, 1, "Obj_BuildShipyard"),
			new Objective(2, Objective.Type.DestroyAllWaves, 0.0f, "Obj_DestroyWaves")
		},
		// 10
		new Objective[] {
			new Objective(1, Objective.Type.MineCrystal, 800.0f, "Obj_MineCrystal"),
			new Objective(2, Objective.Type.DestroyAllWaves, 0.0f, "Obj_DestroyWaves")
		},
		// 11
		new Objective[] {
			new Objective(1, Objective.Type.SurviveTime, 300.0f, "Obj_Survive"),
			new Objective(2, Objective.Type.DestroyAllWaves, 0.0f, "Obj_DestroyWaves")
		},
		// 12
		new Objective[] {
			new Objective(1, Objective.Type.DestroyAllWaves, 0.0f, "Obj_DestroyWaves")
		},
		// 13
		new Objective[] {
			new Objective(1, Objective.Type.MineCrystal, 1000.0f, "Obj_MineCrystal"),
			new Objective(2, Objective.Type.DestroyAllWaves, 0.0f, "Obj_DestroyWaves")
		},
		// 14
		new Objective[] {
			new Objective(1, Objective.Type.SurviveTime, 300.0f, "Obj_Survive"),
			new Objective(2, Objective.Type.DestroyAllWaves, 0.0f, "Obj_DestroyWaves")
		},
		// 15
		new Objective[] {
			new Objective(1, Objective.Type.MineCrystal, 1500.0f, "Obj_MineCrystal")
		},
		// 16
		new Objective[] {
			new Objective(1, Objective.Type.MineCrystal, 1200.0f, "Obj_MineCrystal"),
			new Objective(2, Objective.Type.DestroyAllWaves, 0.0f, "Obj_DestroyWaves")
		},
		// 17
		new Objective[] {
			new Objective(1, Objective.Type.DestroyAllWaves, 0.0f, "Obj_DestroyWaves")
		},
		// 18
		new Objective[] {
			new Objective(1, Objective.Type.MineCrystal, 2000.0f, "Obj_MineCrystal")
		}
	};

	private static Objective[] m_EndlessObjectives =
	{
		new Objective(1, Objective.Type.MineAllAsteroids, 0.0f, "Obj_MineAllAsteroids")
	};

	private static Objective[] m_ProtectObjectives =
	{
		new Objective(1, Objective.Type.SurviveTime, 600.0f, "Obj_Protect")
	};

	/// <summary>
	/// ObjectiveManager activates objective 1 itself in Online mode.
	/// </summary>
	private static Objective[] m_OnlineObjectives =
	{
		new Objective(1, Objective.Type.DestroyOpponent, 1000.0f, "Obj_Online")
	};
}
