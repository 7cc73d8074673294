/*
 * Supplies fixed enemy wave tables for campaign levels. Each EnemyWave records an enemy type, a
 * position, a count, a spawn time and a pause flag, and EnemyWaveData keeps one array of waves per
 * level in a static jagged table. GetWaveDataForLevel reads the selected game mode, campaign and
 * level from the persistent data and returns that level's row, or null when no row applies. Only
 * campaign 1 is served; other campaigns, other game modes and the two level slots whose row is
 * null all get null.
 */
using UnityEngine;

/// <summary>
/// Helper class to pass in Enemy waves
/// </summary>
public class EnemyWave
{
	/// <summary>
	/// Stores each argument as given, with no range checks, so the table entries are used exactly
	/// as written.
	/// </summary>
	public EnemyWave(EnemyType type, int pos, int quantity, float spawnTime, bool pauseAfterWaveSpawned)
	{
		m_Type = type;
		m_Position = pos;
		m_Quantity = quantity;
		m_SpawnTime = spawnTime;
		m_bPauseAfterWaveSpawned = pauseAfterWaveSpawned;
	}
	
	public EnemyType m_Type;
	/// <summary>
	/// A plain int taken straight from the table; the shown entries use values from 0 to 350.
	/// </summary>
	public int m_Position;
	/// <summary>
	/// The initializer of 1 is always overwritten, because the only constructor assigns quantity;
	/// the table uses counts from 1 to 15.
	/// </summary>
	public int m_Quantity = 1;
	/// <summary>
	/// Float taken straight from the table; the shown entries use values from 1 to 123.
	/// </summary>
	public float m_SpawnTime;
	/// <summary>
	/// Set on only a few entries, for example the final wave of the last level and the first wave
	/// of the level at index 12.
	/// </summary>
	public bool m_bPauseAfterWaveSpawned;
}

public static class EnemyWaveData
{
	/// <summary>
	/// Returns the shared row, not a copy, so changing the returned array or its EnemyWave objects
	/// changes what later calls return for that level. Callers must handle null, which comes back
	/// for non-campaign modes, campaigns other than 1, level indices at or past the table length,
	/// and the null rows at indices 5 and 15.
	/// </summary>
	public static EnemyWave[] GetWaveDataForLevel()
	{
		PersistentData data = PersistentDataManager.GetData();
		// GetLength(0) on this jagged array is its outer length, 18 rows, so level indices 0 to 17
		// pass. For example, level 17 returns the last row of four fighter waves, while level 18
		// fails the check and falls through to null. The && chain stops early, so the level is
		// read for the bounds check only after mode and campaign match.
		if(data.SelectedGameModeGet() == GameMode.Campaign && data.SelectedCampaignGet() == 1 && data.SelectedLevelGet() < m_CampaignWaves.GetLength(0))
		{
			// Indices 5 and 15 hold null rows, so this can still return null even after the bounds
			// check has passed.
			return m_CampaignWaves[data.SelectedLevelGet()];
		}
		
		// Reached for any other mode, any campaign other than 1, or a level index past the end of
		// the table.
		return null;
	}
	
	/// <summary>
	/// The outer index is the zero-based level number from SelectedLevelGet, and each inner array
	/// keeps its waves in listed order; rows hold between 2 and 18 waves. The null rows must keep
	/// their slots, because removing or shifting one would move every later level to a different
	/// index. The field is built once when the type is first used and is shared by all callers.
	/// </summary>
	static private EnemyWave[][] m_CampaignWaves = 
	{
		new EnemyWave[] {
			new EnemyWave(EnemyType.Fighter, 320, 5, 1.0f, false),
			new EnemyWave(EnemyType.Fighter, 190, 5, 1.0f, false),
			new EnemyWave(EnemyType.Fighter, 80, 5, 1.0f, false),
			new EnemyWave(EnemyType.Destroyer, 20, 1, 1.0f, false),
			new EnemyWave(EnemyType.Destroyer, 90, 1, 1.0f, false),
			new EnemyWave(EnemyType.BattleShip, 260, 1, 1.0f, false)
		},
		new EnemyWave[] {
			new EnemyWave(EnemyType.Fighter, 80, 1, 2.0f, true),
			new EnemyWave(EnemyType.Fighter, 140, 1, 2.0f, false),
			new EnemyWave(EnemyType.Fighter, 40, 2, 7.0f, true),
		},
		new EnemyWave[] {
			new EnemyWave(EnemyType.Fighter, 200, 1, 20f, false),
			new EnemyWave(EnemyType.Fighter, 270, 1, 25f, false),
			new EnemyWave(EnemyType.Fighter, 350, 1, 25f, false),
			new EnemyWave(EnemyType.Fighter, 40, 2, 45f, false),	
			new EnemyWave(EnemyType.Fighter, 70, 2, 15f, false),
			new EnemyWave(EnemyType.Fighter, 50, 2, 15f, false),		
		},		
		new EnemyWave[] {
			new EnemyWave(EnemyType.Fighter, 1, 1, 5.0f, false),
			new EnemyWave(EnemyType.Fighter, 80, 3, 10.0f, false),
			new EnemyWave(EnemyType.Frigate, 280, 2, 10.0f, false),
			new EnemyWave(EnemyType.Fighter, 300, 5, 10.0f, false),
			new EnemyWave(EnemyType.Frigate, 150, 3, 15.0f, false),
			new EnemyWave(EnemyType.Fighter, 200, 10, 15.0f, false)
		},
		new EnemyWave[] {
			new EnemyWave(EnemyType.Fighter, 1, 1, 40f, false),
			new EnemyWave(EnemyType.Fighter, 270, 2, 60f, false),
			new EnemyWave(EnemyType.Frigate, 100, 2, 15f, false),
			new EnemyWave(EnemyType.Fighter, 120, 3, 15f, false),
			new EnemyWave(EnemyType.Frigate, 50, 2, 45f, false),
			new EnemyWave(EnemyType.Fighter, 170, 4, 15f, false)
		},		
		null,
		new EnemyWave[] {
			new EnemyWave(EnemyType.Fighter, 300, 3, 80f, false),
			new EnemyWave(EnemyType.Frigate, 250, 1, 35f, false),
			new EnemyWave(EnemyType.Fighter, 350, 4, 35f, false),
			new EnemyWave(EnemyType.Frigate, 200, 2, 45f, false),
			new EnemyWave(EnemyType.Fighter, 270, 5, 25f, false),
			new EnemyWave(EnemyType.Fighter, 290, 10, 60f, false),
			new EnemyWave(EnemyType.Fighter, 250, 10, 20f, false),
			new EnemyWave(EnemyType.Fighter, 300, 10, 60f, false),
			new EnemyWave(EnemyType.Fighter, 200, 10, 10f, false),
			new EnemyWave(EnemyType.Fighter, 270, 15, 45f, false),
			new EnemyWave(EnemyType.Fighter, 180, 15, 25f, false),
			new EnemyWave(EnemyType.Fighter, 330, 15, 10f, true)
		},	
		new EnemyWave[] {
			new EnemyWave(EnemyType.Fighter, 0, 2, 60f, false),
			new EnemyWave(EnemyType.Destroyer, 340, 1, 40f, false),
			new EnemyWave(EnemyType.Fighter, 200, 4, 45f, false),
			new EnemyWave(EnemyType.Frigate, 120, 2, 60f, false),
			new EnemyWave(EnemyType.Destroyer, 190, 1, 40f, false),
			new EnemyWave(EnemyType.Destroyer, 270, 1, 15f, false),
			new EnemyWave(EnemyType.Destroyer, 340, 1, 15f, false),
			new EnemyWave(EnemyType.Fighter, 160, 10, 60f, false),
			new EnemyWave(EnemyType.Destroyer, 250, 2, 60f, false),
		},
		new EnemyWave[] {
			new EnemyWave(EnemyType.Fighter, 45, 2, 50f, false),
			new EnemyWave(EnemyType.Fighter, 90, 2, 10f, false),
			new EnemyWave(EnemyType.Frigate, 120, 1, 10f, false),
			
			new EnemyWave(EnemyType.Destroyer, 270, 1, 30f, false),
			new EnemyWave(EnemyType.Fighter, 0, 3, 15f, false),
			new EnemyWave(EnemyType.Fighter, 200, 3, 15f, false),
			new EnemyWave(EnemyType.Frigate, 200, 2, 15f, false),
			
			new EnemyWave(EnemyType.Destroyer, 180, 1, 40f, false),
			new EnemyWave(EnemyType.Destroyer, 100, 1, 5f, false),
			new EnemyWave(EnemyType.Destroyer, 40, 1, 5f, false),
			new EnemyWave(EnemyType.Destroyer, 300, 1, 5f, false),
			
			new EnemyWave(EnemyType.Fighter, 280, 5, 45f, false),
			new EnemyWave(EnemyType.Fighter, 100, 5, 20f, false),
			new EnemyWave(EnemyType.Frigate, 30, 4, 20f, false),
			new EnemyWave(EnemyType.Fighter, 250, 5, 20f, false),
			new EnemyWave(EnemyType.Destroyer, 90, 1, 10f, false),
			new EnemyWave(EnemyType.Destroyer, 270, 1, 10f, false),
			new EnemyWave(EnemyType.Fighter, 30, 5, 10f, false),
		},
		new EnemyWave[] {
			new EnemyWave(EnemyType.Fighter, 100, 2, 60f, false),
			new EnemyWave(EnemyType.Fighter, 45, 2, 10f, false),
			new EnemyWave(EnemyType.Frigate, 170, 1, 10f, false),
			new EnemyWave(EnemyType.Fighter, 90, 4, 60f, false),
			new EnemyWave(EnemyType.Destroyer, 120, 1, 60f, false),
			new EnemyWave(EnemyType.Fighter, 120, 3, 60f, false),
			new EnemyWave(EnemyType.Destroyer, 180, 1, 30f, false),
			new EnemyWave(EnemyType.Fighter, 180, 5, 10f, false),
			new EnemyWave(EnemyType.Frigate, 250, 2, 60f, false),
			new EnemyWave(EnemyType.Fighter, 270, 4, 20f, false),
			new EnemyWave(EnemyType.Fighter, 300, 3, 20f, false),
			new EnemyWave(EnemyType.Frigate, 350, 3, 20f, false),
			new EnemyWave(EnemyType.Destroyer, 90, 1, 60f, false),
			new EnemyWave(EnemyType.Fighter, 50, 8, 65f, false)
		},
		new EnemyWave[] {
			new EnemyWave(EnemyType.Fighter, 180, 2, 40f, false),
			new EnemyWave(EnemyType.Fighter, 240, 3, 20f, false),
			new EnemyWave(EnemyType.Frigate, 280, 1, 40f, false),
			new EnemyWave(EnemyType.Destroyer, 160, 1, 30f, false),
			new EnemyWave(EnemyType.Fighter, 190, 6, 15f, false),
			new EnemyWave(EnemyType.Destroyer, 260, 1, 40f, false),
			new EnemyWave(EnemyType.Destroyer, 170, 1, 5f, false),
			new EnemyWave(EnemyType.Fighter, 70, 3, 60f, false),
			new EnemyWave(EnemyType.Destroyer, 90, 1, 30f, false)
		},
		new EnemyWave[] {
			new EnemyWave(EnemyType.Fighter, 170, 1, 30f, false),
			new EnemyWave(EnemyType.Destroyer, 40, 1, 30f, false),
			new EnemyWave(EnemyType.Fighter, 90, 4, 40f, false),
			new EnemyWave(EnemyType.Fighter, 330, 1, 30f, false),
			new EnemyWave(EnemyType.Destroyer, 190, 1, 60f, false),
			new EnemyWave(EnemyType.Fighter, 270, 5, 15f, false),
			new EnemyWave(EnemyType.Fighter, 340, 5, 15f, false),
			new EnemyWave(EnemyType.Frigate, 30, 4, 40f, false),
			new EnemyWave(EnemyType.Destroyer, 300, 2, 50f, false)
		},
		new EnemyWave[] {
			new EnemyWave(EnemyType.Fighter, 280, 10, 123f, true),
			new EnemyWave(EnemyType.StealthFighter, 240, 1, 2f, false)
		},
		new EnemyWave[] {
			new EnemyWave(EnemyType.Fighter, 330, 1, 40f, false),
			new EnemyWave(EnemyType.Fighter, 260, 1, 10f, false),
			new EnemyWave(EnemyType.Fighter, 220, 3, 30f, false),
			new EnemyWave(EnemyType.Fighter, 0, 3, 10f, false),
			new EnemyWave(EnemyType.Fighter, 20, 3, 5f, false),
			new EnemyWave(EnemyType.Frigate, 300, 1, 5f, false),
			new EnemyWave(EnemyType.Destroyer, 280, 1, 30f, false),
			new EnemyWave(EnemyType.Destroyer, 100, 1, 30f, false),
			new EnemyWave(EnemyType.Fighter, 130, 5, 20f, false),
			new EnemyWave(EnemyType.Frigate, 150, 3, 5f, false),
			new EnemyWave(EnemyType.StealthFighter, 60, 1, 40f, false),
			new EnemyWave(EnemyType.StealthFighter, 280, 1, 5f, false),
			new EnemyWave(EnemyType.StealthFighter, 330, 1, 5f, false),
			new EnemyWave(EnemyType.StealthFighter, 180, 1, 5f, false),
			new EnemyWave(EnemyType.StealthFighter, 100, 1, 5f, false),
			new EnemyWave(EnemyType.Fighter, 90, 8, 40f, false)
		},
		new EnemyWave[] {
			new EnemyWave(EnemyType.Fighter, 180, 2, 40f, false),
			new EnemyWave(EnemyType.Fighter, 270, 3, 20f, false),
			new EnemyWave(EnemyType.Frigate, 300, 2, 40f, false),
			new EnemyWave(EnemyType.Destroyer, 80, 1, 60f, false),
			new EnemyWave(EnemyType.Destroyer, 50, 1, 10f, false),
			new EnemyWave(EnemyType.Fighter, 190, 6, 15f, true),
			new EnemyWave(EnemyType.BattleShip, 40, 1, 2f, true)
		},
		null,
		new EnemyWave[] {
			new EnemyWave(EnemyType.Fighter, 330, 1, 10f, false),
			new EnemyWave(EnemyType.Fighter, 260, 1, 10f, false),
			new EnemyWave(EnemyType.Fighter, 180, 3, 60f, false),
			new EnemyWave(EnemyType.Frigate, 40, 2, 10f, false),
			new EnemyWave(EnemyType.Fighter, 300, 3, 50f, false),
			new EnemyWave(EnemyType.StealthFighter, 270, 2, 40f, false),
			new EnemyWave(EnemyType.StealthFighter, 140, 2, 5f, false),
			new EnemyWave(EnemyType.Destroyer, 0, 1, 50f, false),
			new EnemyWave(EnemyType.Destroyer, 250, 1, 10f, false),
			new EnemyWave(EnemyType.StealthFighter, 270, 2, 50f, false),
			new EnemyWave(EnemyType.Destroyer, 0, 2, 5f, true),
			new EnemyWave(EnemyType.MotherShip, 300, 1, 3f, true)
		},
		new EnemyWave[] {
			new EnemyWave(EnemyType.Fighter, 330, 5, 1f, false),
			new EnemyWave(EnemyType.Fighter, 20, 5, 1f, false),
			new EnemyWave(EnemyType.Fighter, 100, 5, 1f, false),
			new EnemyWave(EnemyType.Fighter, 200, 5, 1f, true),
		}
	};
}
