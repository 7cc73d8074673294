using UnityEngine;

/// <summary>
/// Holds the table of levels and the one chosen to play. The choice is static, so it survives the
/// scene load from the frontend into the level. A level scene started on its own finds none and
/// falls back to its test level name.
/// </summary>
public static class LevelDefinitionManager
{
	private static LevelDefinition m_CurrentLevel = null;

	////
	//// External API
	////

	/// <summary>
	/// Chooses the level by campaign, level and mode. Protect plays the endless maps. An unknown
	/// level clears the choice and logs an error.
	/// </summary>
	public static void SetLevel(int campaign, int level, GameMode mode)
	{
		m_CurrentLevel = null;

		foreach (LevelDefinition def in m_LevelDefinitions)
		{
			if (def.m_CampaignIndex == campaign && def.m_LevelIndex == level && def.m_GameMode == mode)
			{
				m_CurrentLevel = def;
				return;
			}
		}

		Debug.LogError("Level definition not found: campaign " + campaign + ", level " + level + ", mode " + mode);
	}

	/// <summary>
	/// Chooses the level by its name, e.g. "Level1", "Endless2", "Protect2" or "Online1".
	/// </summary>
	public static void SetLevel(string levelName)
	{
		m_CurrentLevel = null;

		foreach (LevelDefinition def in m_LevelDefinitions)
		{
			if (def.m_Name == levelName)
			{
				m_CurrentLevel = def;
				return;
			}
		}

		Debug.LogError("Level definition not found: " + levelName);
	}

	public static LevelDefinition GetCurrentLevelDefinition()
	{
		return m_CurrentLevel;
	}

	////
	//// Table helpers
	////

	private static LevelDefinition Campaign(int level, AsteroidManagerData data)
	{
		return new LevelDefinition("Level" + level, 1, level, GameMode.Campaign, data);
	}

	private static LevelDefinition Endless(int map, AsteroidManagerData data)
	{
		return new LevelDefinition("Endless" + map, 1, map, GameMode.Endless, data);
	}

	private static LevelDefinition Protect(int map, AsteroidManagerData data)
	{
		return new LevelDefinition("Protect" + map, 1, map, GameMode.Protect, data);
	}

	/// <summary>
	/// An asteroid field: the random crystal to spawn with its coef, size range and spawn range,
	/// then the placed asteroids.
	/// </summary>
	private static AsteroidManagerData Field(float totalCrystal, float crystalCoef, float sizeMin, float sizeMax, float rangeMax, params AsteroidData[] asteroids)
	{
		AsteroidManagerData data = new AsteroidManagerData();
		data.m_TotalCrystalToSpawn = totalCrystal;
		data.m_CrystalCoef = crystalCoef;
		data.m_AsteroidSizeMin = sizeMin;
		data.m_AsteroidSizeMax = sizeMax;
		data.m_RangeMax = rangeMax;
		data.m_Asteroids = asteroids;
		return data;
	}

	/// <summary>
	/// A placed asteroid. Its crystal follows its scale. A name lets objectives and camera moves
	/// find it.
	/// </summary>
	private static AsteroidData Rock(string name, float x, float y, float scale)
	{
		AsteroidData data = new AsteroidData();
		data.m_NameOverride = name;
		data.m_Position = new Vector2(x, y);
		data.m_Scale = new Vector3(scale, scale, scale);
		return data;
	}

	private static AsteroidData Rock(float x, float y, float scale)
	{
		return Rock(null, x, y, scale);
	}

	////
	//// Level table
	////

	/// <summary>
	/// Campaign 1 levels 0 (the prologue) to 18, the endless maps 1 to 5 for Endless and for
	/// Protect, and the online level. "AsteroidObjective" is the asteroid the camera moves of
	/// levels 0, 2, 5 and 13 point at.
	/// </summary>
	private static LevelDefinition[] m_LevelDefinitions =
	{
		// Campaign 1
		Campaign(0,  Field(1000f, 1.0f, 1.0f, 2.5f, 30f, Rock("AsteroidObjective", 10f, 5f, 2.0f))),
		Campaign(1,  Field(1500f, 1.0f, 1.0f, 2.5f, 35f, Rock(-10f, 6f, 2.0f), Rock(11f, -5f, 1.5f))),
		Campaign(2,  Field(2000f, 1.0f, 1.0f, 3.0f, 40f, Rock("AsteroidObjective", 12f, 4f, 2.0f), Rock(-11f, -6f, 1.5f))),
		Campaign(3,  Field(2200f, 1.0f, 1.0f, 3.0f, 40f, Rock(-12f, 5f, 2.0f), Rock(9f, -9f, 2.0f))),
		Campaign(4,  Field(2400f, 1.0f, 1.0f, 3.0f, 40f, Rock(12f, 6f, 2.0f), Rock(-10f, -8f, 1.5f))),
		Campaign(5,  Field(2600f, 1.0f, 1.0f, 3.0f, 45f, Rock("AsteroidObjective", -14f, 6f, 2.5f), Rock(10f, -7f, 1.5f))),
		Campaign(6,  Field(2800f, 1.0f, 1.0f, 3.0f, 45f, Rock(13f, 5f, 2.0f), Rock(-12f, -6f, 2.0f))),
		Campaign(7,  Field(3000f, 1.0f, 1.0f, 3.0f, 45f, Rock(-11f, 9f, 2.0f), Rock(12f, -6f, 2.0f))),
		Campaign(8,  Field(3200f, 1.0f, 1.0f, 3.0f, 45f, Rock(14f, 3f, 2.0f), Rock(-9f, -10f, 2.0f))),
		Campaign(9,  Field(3400f, 1.0f, 1.0f, 3.0f, 50f, Rock(-13f, 4f, 2.5f), Rock(8f, 11f, 1.5f))),
		Campaign(10, Field(3600f, 1.0f, 1.0f, 3.0f, 50f, Rock(12f, -8f, 2.5f), Rock(-10f, 9f, 2.0f))),
		Campaign(11, Field(3800f, 1.0f, 1.0f, 3.0f, 50f, Rock(-14f, -4f, 2.5f), Rock(11f, 8f, 2.0f))),
		Campaign(12, Field(4000f, 1.0f, 1.0f, 3.0f, 50f, Rock(13f, 7f, 2.5f), Rock(-12f, -7f, 2.0f))),
		Campaign(13, Field(4200f, 1.0f, 1.0f, 3.0f, 50f, Rock("AsteroidObjective", 16f, 2f, 3.0f), Rock(-11f, 8f, 2.0f))),
		Campaign(14, Field(4400f, 1.0f, 1.0f, 3.0f, 55f, Rock(-13f, 8f, 2.5f), Rock(12f, -9f, 2.5f))),
		Campaign(15, Field(4600f, 1.0f, 1.0f, 3.0f, 55f, Rock(14f, 8f, 2.5f), Rock(-14f, -6f, 2.5f))),
		Campaign(16, Field(4800f, 1.0f, 1.0f, 3.0f, 55f, Rock(-15f, 5f, 2.5f), Rock(10f, -12f, 2.5f))),
		Campaign(17, Field(5000f, 1.0f, 1.0f, 3.0f, 55f, Rock(12f, 11f, 2.5f), Rock(-13f, -9f, 2.5f))),
		Campaign(18, Field(5200f, 1.0f, 1.0f, 3.0f, 60f, Rock(-12f, 11f, 3.0f), Rock(14f, -8f, 2.5f))),

		// Endless maps: mined out, they end in victory.
		Endless(1, Field(4000f, 1.0f, 1.0f, 3.0f, 45f, Rock(11f, 6f, 2.0f), Rock(-11f, -6f, 2.0f))),
		Endless(2, Field(5000f, 1.0f, 1.0f, 3.0f, 50f, Rock(-12f, 7f, 2.5f), Rock(12f, -7f, 2.0f))),
		Endless(3, Field(6000f, 1.0f, 1.0f, 3.0f, 55f, Rock(13f, 8f, 2.5f), Rock(-13f, -8f, 2.5f))),
		Endless(4, Field(7000f, 1.0f, 1.0f, 3.0f, 60f, Rock(-14f, 9f, 3.0f), Rock(14f, -9f, 2.5f))),
		Endless(5, Field(8000f, 1.0f, 1.0f, 3.0f, 60f, Rock(15f, 10f, 3.0f), Rock(-15f, -10f, 3.0f))),

		// The same maps for Protect.
		Protect(1, Field(4000f, 1.0f, 1.0f, 3.0f, 45f, Rock(11f, 6f, 2.0f), Rock(-11f, -6f, 2.0f))),
		Protect(2, Field(5000f, 1.0f, 1.0f, 3.0f, 50f, Rock(-12f, 7f, 2.5f), Rock(12f, -7f, 2.0f))),
		Protect(3, Field(6000f, 1.0f, 1.0f, 3.0f, 55f, Rock(13f, 8f, 2.5f), Rock(-13f, -8f, 2.5f))),
		Protect(4, Field(7000f, 1.0f, 1.0f, 3.0f, 60f, Rock(-14f, 9f, 3.0f), Rock(14f, -9f, 2.5f))),
		Protect(5, Field(8000f, 1.0f, 1.0f, 3.0f, 60f, Rock(15f, 10f, 3.0f), Rock(-15f, -10f, 3.0f))),

		// Online: the sector level, selected as level 1.
		new LevelDefinition("Online1", 1, 1, GameMode.Online, Field(4000f, 1.0f, 1.0f, 3.0f, 50f, Rock(12f, 6f, 2.5f), Rock(-12f, -6f, 2.5f))),
	};
}
