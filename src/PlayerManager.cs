using UnityEngine;

/// <summary>
/// Per-level player state: the crystal that building, upgrading and selling spend and refund, and
/// the counts the battle report's rewards are worked out from.
/// </summary>
public class PlayerManager : MonoBehaviour
{
	public float m_StartingCrystal = 500.0f;

	protected static PlayerManager m_Instance = null;

	private const float DEBUG_CRYSTAL_AMOUNT = 99999.0f;

	protected float m_Crystal;
	protected int m_EnemiesKilled;
	protected float m_TimeSurvived;
	protected int m_ObjectivesMet;
	protected float m_SpaceBucksCollected;
	protected int m_SpaceGemsCollected;

	////
	//// General Unity callbacks
	////
	void Awake()
	{
		m_Instance = this;

		m_Crystal = GlobalDefines.DEBUG_NUFF_CRYSTALS ? DEBUG_CRYSTAL_AMOUNT : m_StartingCrystal;
	}

	void OnDestroy()
	{
		if (m_Instance == this)
		{
			m_Instance = null;
		}
	}

	void Update()
	{
		// Scaled time: pausing stops the clock and faster game speed runs it faster.
		m_TimeSurvived += Time.deltaTime;
	}

	////
	//// Crystal
	////
	public static float GetCrystal()
	{
		if (m_Instance)
		{
			return m_Instance.m_Crystal;
		}
		return 0.0f;
	}

	public static void AddCrystal(float amount)
	{
		if (m_Instance && amount > 0.0f)
		{
			m_Instance.m_Crystal += amount;
		}
	}

	/// <summary>
	/// Takes the amount only if there is enough of it; false leaves the crystal unchanged.
	/// </summary>
	public static bool RemoveCrystal(float amount)
	{
		if (m_Instance && m_Instance.m_Crystal >= amount)
		{
			m_Instance.m_Crystal -= amount;
			return true;
		}
		return false;
	}

	////
	//// Counting hooks
	////
	public static void AddEnemyKilled(EnemyType enemyType)
	{
		if (m_Instance)
		{
			m_Instance.m_EnemiesKilled++;

			// Kills earn space bucks only in the endless modes.
			GameMode mode = PersistentDataManager.GetData().SelectedGameModeGet();
			if (mode == GameMode.Endless || mode == GameMode.Protect)
			{
				m_Instance.m_SpaceBucksCollected += GlobalDefines.ENDLESS_REWARDS_BUCKS_ENEMY_KILLS_MULTI[(int)enemyType];
			}
		}
	}

	public static void AddSpaceBucks(int amount)
	{
		if (m_Instance)
		{
			m_Instance.m_SpaceBucksCollected += amount;
		}
	}

	/// <summary>
	/// Gems picked up in the level. They reach the save when the battle report grants the rewards.
	/// </summary>
	public static void AddSpaceGems(int amount)
	{
		if (m_Instance)
		{
			m_Instance.m_SpaceGemsCollected += amount;
		}
	}

	public static void AddObjectiveMet()
	{
		if (m_Instance)
		{
			m_Instance.m_ObjectivesMet++;
		}
	}

	////
	//// Reward counts
	////

	/// <summary>
	/// Crystal taken out of the level's asteroids so far: their starting total less what they
	/// still hold.
	/// </summary>
	public static int GetCrystalMined()
	{
		if (Object.FindObjectsOfType<AsteroidManager>().Length == 0)
		{
			return 0;
		}

		float remaining = 0.0f;
		foreach (CrystalStore store in Object.FindObjectsOfType<CrystalStore>())
		{
			remaining += store.m_Crystal;
		}

		float mined = AsteroidManager.GetAsteroidTotalLevelStartingCrystal() - remaining;
		return Mathf.Max(0, Mathf.RoundToInt(mined));
	}

	/// <summary>
	/// 0 to 100: the share of the level's starting crystal that has been mined.
	/// </summary>
	public static int GetMinedPercent()
	{
		if (Object.FindObjectsOfType<AsteroidManager>().Length == 0)
		{
			return 0;
		}

		float total = AsteroidManager.GetAsteroidTotalLevelStartingCrystal();
		if (total <= 0.0f)
		{
			return 0;
		}
		return Mathf.Clamp(Mathf.RoundToInt(GetCrystalMined() / total * 100.0f), 0, 100);
	}

	public static int GetEnemiesKilled()
	{
		return m_Instance ? m_Instance.m_EnemiesKilled : 0;
	}

	/// <summary>
	/// Whole seconds of game time since the level started.
	/// </summary>
	public static int GetTimeSurvived()
	{
		return m_Instance ? (int)m_Instance.m_TimeSurvived : 0;
	}

	public static int GetObjectivesMet()
	{
		return m_Instance ? m_Instance.m_ObjectivesMet : 0;
	}

	public static int GetSpaceBucksCollected()
	{
		return m_Instance ? (int)m_Instance.m_SpaceBucksCollected : 0;
	}

	public static int GetSpaceGemsCollected()
	{
		return m_Instance ? m_Instance.m_SpaceGemsCollected : 0;
	}
}
