using System;
using UnityEngine;

/// <summary>
/// The player's save: selection, campaign and endless progress, unlocks and purchases, upgrades,
/// currencies, the pending battle rewards, daily quest and timed reward records and the settings.
/// PersistentDataManager loads and writes it through BinaryFormatter, so every field is plain data.
/// </summary>
[Serializable]
public class PersistentData
{
	public const int NUM_CAMPAIGNS = 2;			// campaign 1 is the only one; index 0 is unused
	public const int NUM_DIFFICULTIES = 4;
	public const int NUM_CAMPAIGN_LEVELS = GlobalDefines.CAMPAIGN_NUM_LEVELS + 1;	// level 0 is the prologue
	public const int NUM_ENDLESS_MAPS = GlobalDefines.ENDLESS_NUM_LEVELS + 1;		// maps 1 to 5; index 0 is unused
	public const int NUM_STRUCTURES = 14;
	public const int NUM_STATION_ABILITIES = 3;
	public const int NUM_PERSISTENT_UPGRADES = 38;
	public const int NUM_DAILY_QUESTS = GlobalDefines.DAILY_QUEST_ACTIVE_NUM_MAX;

	//// Selection
	private int m_SelectedCampaign = 1;
	private int m_SelectedLevel = 0;
	private GameMode m_SelectedGameMode = GameMode.Campaign;
	private Difficulty m_SelectedDifficulty = Difficulty.Normal;

	//// Campaign progress
	private bool[] m_CampaignLevelUnlocked = new bool[NUM_CAMPAIGNS * NUM_DIFFICULTIES * NUM_CAMPAIGN_LEVELS];
	private bool[] m_CampaignLevelComplete = new bool[NUM_CAMPAIGNS * NUM_DIFFICULTIES * NUM_CAMPAIGN_LEVELS];
	private bool[] m_CampaignLevelPurchased = new bool[NUM_CAMPAIGNS * NUM_CAMPAIGN_LEVELS];
	private bool[] m_CampaignPurchased = new bool[NUM_CAMPAIGNS];

	//// Endless maps (Protect shares them)
	private bool[] m_EndlessMapUnlocked = new bool[NUM_ENDLESS_MAPS];
	private int[] m_EndlessMapBestMiningPercent = new int[NUM_ENDLESS_MAPS * NUM_DIFFICULTIES];

	//// Structures, station abilities and persistent upgrades
	private bool[] m_StructureUnlocked = new bool[NUM_STRUCTURES];
	private bool[] m_StructurePurchased = new bool[NUM_STRUCTURES];
	private bool[] m_StationAbilityUnlocked = new bool[NUM_STATION_ABILITIES];
	private bool[] m_StationAbilityPurchased = new bool[NUM_STATION_ABILITIES];
	private int[] m_PersistentUpgradeLevel = new int[NUM_PERSISTENT_UPGRADES];

	//// Currencies
	private int m_SpaceBucks = 0;
	private int m_SpaceGems = 0;

	//// Pending battle rewards
	private bool m_RewardsWaiting = false;
	private int m_RewardsCampaign;
	private int m_RewardsLevel;
	private bool m_RewardsWasComplete;
	private GameMode m_RewardsGameMode;
	private Difficulty m_RewardsDifficulty;
	private int m_RewardsCrystalMined;
	private int m_RewardsMinedPercent;
	private int m_RewardsEnemiesKilled;
	private int m_RewardsTimeSurvived;
	private int m_RewardsObjectivesMet;
	private int m_RewardsSpaceBucksCollected;
	private int m_RewardsGemsCollected;

	//// Daily quests
	private bool m_DailyQuestSystemActive = false;
	private long m_DailyQuestLastCheckedDay = 0;
	private long m_DailyQuestLastCanceledDay = 0;
	private DailyQuestSaveData[] m_DailyQuestData = new DailyQuestSaveData[NUM_DAILY_QUESTS];
	private int m_DailyQuestNotificationID = -1;

	//// Timed reward (the scout drone), kept for TimedRewardManager
	private bool m_TimedRewardActive = false;
	private long m_TimedRewardStartTicks = 0;
	private long m_TimedRewardDurationTicks = 0;
	private TimedRewardType m_TimedRewardType = TimedRewardType.Gems1;
	private int m_TimedRewardNotificationID = -1;

	//// Settings
	private float m_VolumeMusic = 0.0f;		// mixer volumes in dB, 0 is full volume
	private float m_VolumeSFX = 0.0f;
	private float m_VolumeVoice = 0.0f;
	private bool m_BatterySaver = false;
	private float m_TooltipDelay = GlobalDefines.DISPLAY_TOOLTIP_DELAY_TIME_DEFAULT;

	/// <summary>
	/// A new player's save: the prologue open, the campaign unpurchased, and everything with a
	/// purchase cost of 0 owned.
	/// </summary>
	public PersistentData()
	{
		for (int d = 0; d < NUM_DIFFICULTIES; ++d)
		{
			m_CampaignLevelUnlocked[CampaignLevelIndex(1, d, 0)] = true;
		}

		for (int i = 0; i < NUM_STRUCTURES; ++i)
		{
			if (GlobalDefines.STRUCTURE_PURCHASE_BUCKS_COST[i] == 0)
			{
				m_StructureUnlocked[i] = true;
				m_StructurePurchased[i] = true;
			}
		}

		for (int i = 0; i < NUM_STATION_ABILITIES; ++i)
		{
			if (GlobalDefines.STATION_ABILITY_PURCHASE_BUCKS_COST[i] == 0)
			{
				m_StationAbilityUnlocked[i] = true;
				m_StationAbilityPurchased[i] = true;
			}
		}

		for (int i = 0; i < NUM_DAILY_QUESTS; ++i)
		{
			m_DailyQuestData[i] = new DailyQuestSaveData();
		}
	}

	////
	//// Selection
	////
	public int SelectedCampaignGet()							{ return m_SelectedCampaign; }
	public int SelectedLevelGet()								{ return m_SelectedLevel; }
	public void SelectedLevelSet(int level)						{ m_SelectedLevel = level; }
	public GameMode SelectedGameModeGet()						{ return m_SelectedGameMode; }
	public void SelectedGameModeSet(GameMode mode)				{ m_SelectedGameMode = mode; }
	public Difficulty SelectedDifficultyGet()					{ return m_SelectedDifficulty; }
	public void SelectedDifficultySet(Difficulty difficulty)	{ m_SelectedDifficulty = difficulty; }

	////
	//// Campaign
	////
	public bool CampaignLevelIsUnlocked(int campaign, int difficulty, int level)
	{
		int i = CampaignLevelIndex(campaign, difficulty, level);
		return i >= 0 && m_CampaignLevelUnlocked[i];
	}

	/// <summary>
	/// Whether the level's button is shown at this difficulty: the level is open there.
	/// </summary>
	public bool CampaignLevelIsAvailable(int campaign, int difficulty, int level)
	{
		return CampaignLevelIsUnlocked(campaign, difficulty, level);
	}

	public bool CampaignLevelIsComplete(int campaign, int difficulty, int level)
	{
		int i = CampaignLevelIndex(campaign, difficulty, level);
		return i >= 0 && m_CampaignLevelComplete[i];
	}

	/// <summary>
	/// Free levels (price 0) and every level of a bought campaign count as purchased.
	/// </summary>
	public bool CampaignLevelIsPurchased(int campaign, int level)
	{
		if (CampaignIsPurchased(campaign) || GlobalDefines.IAPGetBucksPriceForLevel(level) == 0)
		{
			return true;
		}
		int i = CampaignLevelPurchaseIndex(campaign, level);
		return i >= 0 && m_CampaignLevelPurchased[i];
	}

	public void CampaignLevelSetPurchased(int campaign, int level)
	{
		int i = CampaignLevelPurchaseIndex(campaign, level);
		if (i >= 0)
		{
			m_CampaignLevelPurchased[i] = true;
		}
	}

	public bool CampaignIsPurchased(int campaign)
	{
		return campaign >= 0 && campaign < NUM_CAMPAIGNS && m_CampaignPurchased[campaign];
	}

	public void CampaignSetPurchased(int campaign)
	{
		if (campaign >= 0 && campaign < NUM_CAMPAIGNS)
		{
			m_CampaignPurchased[campaign] = true;
		}
	}

	/// <summary>
	/// A difficulty is complete once the last level has been completed at it.
	/// </summary>
	public bool CampaignDifficultyIsComplete(int campaign, int difficulty)
	{
		return CampaignLevelIsComplete(campaign, difficulty, GlobalDefines.CAMPAIGN_NUM_LEVELS);
	}

	/// <summary>
	/// Completed levels 1 to 18 at this difficulty, 0 to 100.
	/// </summary>
	public int CampaignDifficultyGetProgressPercent(int campaign, int difficulty)
	{
		int numComplete = 0;
		for (int level = 1; level <= GlobalDefines.CAMPAIGN_NUM_LEVELS; ++level)
		{
			if (CampaignLevelIsComplete(campaign, difficulty, level))
			{
				++numComplete;
			}
		}
		return numComplete * 100 / GlobalDefines.CAMPAIGN_NUM_LEVELS;
	}

	/// <summary>
	/// Marks the level of the pending rewards (else the selected level) complete at its difficulty
	/// and opens the next one there. The prologue counts for every difficulty. Returns true when
	/// the level had not been completed at that difficulty before.
	/// </summary>
	public bool CampaignLevelSetCurrentComplete()
	{
		int campaign = m_RewardsWaiting ? m_RewardsCampaign : m_SelectedCampaign;
		int level = m_RewardsWaiting ? m_RewardsLevel : m_SelectedLevel;
		int difficulty = (int)(m_RewardsWaiting ? m_RewardsDifficulty : m_SelectedDifficulty);

		if (CampaignLevelIndex(campaign, difficulty, level) < 0)
		{
			return false;
		}

		bool bNewlyComplete = !CampaignLevelIsComplete(campaign, difficulty, level);
		for (int d = 0; d < NUM_DIFFICULTIES; ++d)
		{
			if (d == difficulty || level == 0)
			{
				m_CampaignLevelComplete[CampaignLevelIndex(campaign, d, level)] = true;
				m_CampaignLevelUnlocked[CampaignLevelIndex(campaign, d, level)] = true;
				if (level + 1 < NUM_CAMPAIGN_LEVELS)
				{
					m_CampaignLevelUnlocked[CampaignLevelIndex(campaign, d, level + 1)] = true;
				}
			}
		}
		return bNewlyComplete;
	}

	////
	//// Endless maps
	////
	public bool EndlessMapIsUnlocked(int map)
	{
		return map >= 0 && map < NUM_ENDLESS_MAPS && m_EndlessMapUnlocked[map];
	}

	/// <summary>
	/// Returns true when the map was locked until now.
	/// </summary>
	public bool EndlessMapSetUnlocked(int map)
	{
		if (map < 0 || map >= NUM_ENDLESS_MAPS || m_EndlessMapUnlocked[map])
		{
			return false;
		}
		m_EndlessMapUnlocked[map] = true;
		return true;
	}

	public int EndlessMapGetBestMiningPercent(int map, int difficulty)
	{
		int i = EndlessMapIndex(map, difficulty);
		return (i >= 0) ? m_EndlessMapBestMiningPercent[i] : 0;
	}

	/// <summary>
	/// Keeps the percent if it beats the best for the map and difficulty; returns true then.
	/// </summary>
	public bool EndlessMapSetBestMiningPercent(int percent, int map, int difficulty)
	{
		int i = EndlessMapIndex(map, difficulty);
		if (i < 0 || percent <= m_EndlessMapBestMiningPercent[i])
		{
			return false;
		}
		m_EndlessMapBestMiningPercent[i] = percent;
		return true;
	}

	////
	//// Structures
	////
	public bool StructureIsUnlocked(StructureType type)
	{
		int i = (int)type;
		return i >= 0 && i < NUM_STRUCTURES && m_StructureUnlocked[i];
	}

	/// <summary>
	/// Returns true when the structure was locked until now.
	/// </summary>
	public bool StructureSetUnlocked(StructureType type)
	{
		int i = (int)type;
		if (i < 0 || i >= NUM_STRUCTURES || m_StructureUnlocked[i])
		{
			return false;
		}
		m_StructureUnlocked[i] = true;
		return true;
	}

	public bool StructureIsPurchased(StructureType type)
	{
		int i = (int)type;
		return i >= 0 && i < NUM_STRUCTURES && m_StructurePurchased[i];
	}

	/// <summary>
	/// Unlocked and not yet bought.
	/// </summary>
	public bool StructureIsPurchasable(StructureType type)
	{
		return StructureIsUnlocked(type) && !StructureIsPurchased(type);
	}

	public void StructureSetPurchased(StructureType type)
	{
		int i = (int)type;
		if (i >= 0 && i < NUM_STRUCTURES)
		{
			m_StructureUnlocked[i] = true;
			m_StructurePurchased[i] = true;
		}
	}

	public int StructureGetNumPurchasable()
	{
		int num = 0;
		for (int i = 0; i < NUM_STRUCTURES; ++i)
		{
			if (StructureIsPurchasable((StructureType)i))
			{
				++num;
			}
		}
		return num;
	}

	////
	//// Station abilities
	////
	public bool StationAbilityIsUnlocked(StationAbilityType type)
	{
		int i = (int)type;
		return i >= 0 && i < NUM_STATION_ABILITIES && m_StationAbilityUnlocked[i];
	}

	/// <summary>
	/// Returns true when the ability was locked until now.
	/// </summary>
	public bool StationAbilitySetUnlocked(StationAbilityType type)
	{
		int i = (int)type;
		if (i < 0 || i >= NUM_STATION_ABILITIES || m_StationAbilityUnlocked[i])
		{
			return false;
		}
		m_StationAbilityUnlocked[i] = true;
		return true;
	}

	public bool StationAbilityIsPurchased(StationAbilityType type)
	{
		int i = (int)type;
		return i >= 0 && i < NUM_STATION_ABILITIES && m_StationAbilityPurchased[i];
	}

	/// <summary>
	/// Unlocked and not yet bought.
	/// </summary>
	public bool StationAbilityIsPurchasable(StationAbilityType type)
	{
		return StationAbilityIsUnlocked(type) && !StationAbilityIsPurchased(type);
	}

	public void StationAbilitySetPurchased(StationAbilityType type)
	{
		int i = (int)type;
		if (i >= 0 && i < NUM_STATION_ABILITIES)
		{
			m_StationAbilityUnlocked[i] = true;
			m_StationAbilityPurchased[i] = true;
		}
	}

	public int StationAbilityGetNumPurchasable()
	{
		int num = 0;
		for (int i = 0; i < NUM_STATION_ABILITIES; ++i)
		{
			if (StationAbilityIsPurchasable((StationAbilityType)i))
			{
				++num;
			}
		}
		return num;
	}

	////
	//// Persistent upgrades (all take (int)PersistentUpgradeType)
	////
	public int PersistentUpgradeGetLevel(int upgrade)
	{
		return (upgrade >= 0 && upgrade < NUM_PERSISTENT_UPGRADES) ? m_PersistentUpgradeLevel[upgrade] : 0;
	}

	public bool PersistentUpgradeCanAddLevel(int upgrade)
	{
		return upgrade >= 0 && upgrade < NUM_PERSISTENT_UPGRADES
			&& m_PersistentUpgradeLevel[upgrade] < GlobalDefines.PERSISTENT_UPGRADE_LEVEL_MAX[upgrade];
	}

	/// <summary>
	/// Bucks for the next level: the base price times (next level) ^ PRICE_INCREASE_EXPONENT.
	/// 0 at the maximum level.
	/// </summary>
	public int PersistentUpgradeGetCost(int upgrade)
	{
		if (!PersistentUpgradeCanAddLevel(upgrade))
		{
			return 0;
		}
		int nextLevel = m_PersistentUpgradeLevel[upgrade] + 1;
		return (int)(GlobalDefines.PERSISTENT_UPGRADE_PRICES[upgrade] * Math.Pow(nextLevel, GlobalDefines.PERSISTENT_UPGRADE_PRICE_INCREASE_EXPONENT));
	}

	/// <summary>
	/// The total bonus as a fraction: level times the effect per level.
	/// </summary>
	public float PersistentUpgradeGetEffect(int upgrade)
	{
		if (upgrade < 0 || upgrade >= NUM_PERSISTENT_UPGRADES)
		{
			return 0.0f;
		}
		return m_PersistentUpgradeLevel[upgrade] * GlobalDefines.PERSISTENT_UPGRADE_EFFECT_PER_LEVEL[upgrade];
	}

	public void PersistentUpgradeAddLevel(int upgrade)
	{
		if (PersistentUpgradeCanAddLevel(upgrade))
		{
			++m_PersistentUpgradeLevel[upgrade];
		}
	}

	////
	//// Currencies
	////
	public int SpaceBucksGet()					{ return m_SpaceBucks; }
	public void SpaceBucksAdd(int amount)		{ m_SpaceBucks += amount; }

	/// <summary>
	/// Takes the amount, or returns false and takes nothing when there are too few.
	/// </summary>
	public bool SpaceBucksRemove(int amount)
	{
		if (amount > m_SpaceBucks)
		{
			return false;
		}
		m_SpaceBucks -= amount;
		return true;
	}

	public int SpaceGemsGet()					{ return m_SpaceGems; }
	public void SpaceGemsAdd(int amount)		{ m_SpaceGems += amount; }

	/// <summary>
	/// Takes the amount, or returns false and takes nothing when there are too few.
	/// </summary>
	public bool SpaceGemsRemove(int amount)
	{
		if (amount > m_SpaceGems)
		{
			return false;
		}
		m_SpaceGems -= amount;
		return true;
	}

	////
	//// Pending battle rewards
	////

	/// <summary>
	/// Stores what the level counted (PlayerManager) for the current selection, waiting for the
	/// battle report.
	/// </summary>
	public void RewardsSetForCurrentLevel(bool victory)
	{
		m_RewardsWaiting = true;
		m_RewardsCampaign = m_SelectedCampaign;
		m_RewardsLevel = m_SelectedLevel;
		m_RewardsWasComplete = victory;
		m_RewardsGameMode = m_SelectedGameMode;
		m_RewardsDifficulty = m_SelectedDifficulty;
		m_RewardsCrystalMined = PlayerManager.GetCrystalMined();
		m_RewardsMinedPercent = PlayerManager.GetMinedPercent();
		m_RewardsEnemiesKilled = PlayerManager.GetEnemiesKilled();
		m_RewardsTimeSurvived = PlayerManager.GetTimeSurvived();
		m_RewardsObjectivesMet = PlayerManager.GetObjectivesMet();
		m_RewardsSpaceBucksCollected = PlayerManager.GetSpaceBucksCollected();
		m_RewardsGemsCollected = PlayerManager.GetSpaceGemsCollected();
	}

	/// <summary>
	/// Debug: a won level at the current selection with some counts, so the battle report shows.
	/// </summary>
	public void RewardsForceFake()
	{
		m_RewardsWaiting = true;
		m_RewardsCampaign = m_SelectedCampaign;
		m_RewardsLevel = m_SelectedLevel;
		m_RewardsWasComplete = true;
		m_RewardsGameMode = m_SelectedGameMode;
		m_RewardsDifficulty = m_SelectedDifficulty;
		m_RewardsCrystalMined = 1500;
		m_RewardsMinedPercent = 60;
		m_RewardsEnemiesKilled = 40;
		m_RewardsTimeSurvived = 425;
		m_RewardsObjectivesMet = 3;
		m_RewardsSpaceBucksCollected = 20;
		m_RewardsGemsCollected = 2;
	}

	public bool RewardsAreWaiting()
	{
		return m_RewardsWaiting;
	}

	/// <summary>
	/// Returns whether rewards are waiting; the out values are the stored record.
	/// </summary>
	public bool RewardsGet(out int campaign, out int level, out bool wasComplete, out GameMode mode, out Difficulty diff,
		out int crystalMined, out int minedPercent, out int enemiesKilled, out int timeSurvived,
		out int objectivesMet, out int spaceBucksCollected, out int gemsCollected)
	{
		campaign = m_RewardsCampaign;
		level = m_RewardsLevel;
		wasComplete = m_RewardsWasComplete;
		mode = m_RewardsGameMode;
		diff = m_RewardsDifficulty;
		crystalMined = m_RewardsCrystalMined;
		minedPercent = m_RewardsMinedPercent;
		enemiesKilled = m_RewardsEnemiesKilled;
		timeSurvived = m_RewardsTimeSurvived;
		objectivesMet = m_RewardsObjectivesMet;
		spaceBucksCollected = m_RewardsSpaceBucksCollected;
		gemsCollected = m_RewardsGemsCollected;
		return m_RewardsWaiting;
	}

	public void RewardsClear()
	{
		m_RewardsWaiting = false;
		m_RewardsWasComplete = false;
		m_RewardsCrystalMined = 0;
		m_RewardsMinedPercent = 0;
		m_RewardsEnemiesKilled = 0;
		m_RewardsTimeSurvived = 0;
		m_RewardsObjectivesMet = 0;
		m_RewardsSpaceBucksCollected = 0;
		m_RewardsGemsCollected = 0;
	}

	////
	//// Daily quests
	////
	public bool DailyQuestSystemIsActive()				{ return m_DailyQuestSystemActive; }
	public void DailyQuestSystemActivate()				{ m_DailyQuestSystemActive = true; }
	public long DailyQuestGetLastCheckedDay()			{ return m_DailyQuestLastCheckedDay; }
	public void DailyQuestUpdateLastCheckedDay()		{ m_DailyQuestLastCheckedDay = DailyQuestManager.GetCurrentQuestDay(); }
	public long DailyQuestGetLastCanceledDay()			{ return m_DailyQuestLastCanceledDay; }
	public void DailyQuestUpdateLastCanceledDay()		{ m_DailyQuestLastCanceledDay = DailyQuestManager.GetCurrentQuestDay(); }

	/// <summary>
	/// The three quest records, by reference: DailyQuest changes them in place.
	/// </summary>
	public DailyQuestSaveData[] DailyQuestGetData()		{ return m_DailyQuestData; }

	public int DailyQuestGetNotificationID()			{ return m_DailyQuestNotificationID; }
	public void DailyQuestSetNotificationID(int id)		{ m_DailyQuestNotificationID = id; }
	public void DailyQuestClearNotificationID()			{ m_DailyQuestNotificationID = -1; }

	////
	//// Timed reward
	////
	public bool TimedRewardIsActive()							{ return m_TimedRewardActive; }
	public void TimedRewardSetActive(bool active)				{ m_TimedRewardActive = active; }
	public long TimedRewardGetStartTicks()						{ return m_TimedRewardStartTicks; }
	public void TimedRewardSetStartTicks(long ticks)			{ m_TimedRewardStartTicks = ticks; }
	public long TimedRewardGetDurationTicks()					{ return m_TimedRewardDurationTicks; }
	public void TimedRewardSetDurationTicks(long ticks)			{ m_TimedRewardDurationTicks = ticks; }
	public TimedRewardType TimedRewardGetType()					{ return m_TimedRewardType; }
	public void TimedRewardSetType(TimedRewardType type)		{ m_TimedRewardType = type; }

	public int TimedRewardGetNotificationID()			{ return m_TimedRewardNotificationID; }
	public void TimedRewardSetNotificationID(int id)	{ m_TimedRewardNotificationID = id; }
	public void TimedRewardClearNotificationID()		{ m_TimedRewardNotificationID = -1; }

	////
	//// Settings
	////
	public float VolumeMusicGet()						{ return m_VolumeMusic; }
	public void VolumeMusicSet(float vol)				{ m_VolumeMusic = vol; }
	public float VolumeSFXGet()							{ return m_VolumeSFX; }
	public void VolumeSFXSet(float vol)					{ m_VolumeSFX = vol; }
	public float VolumeVoiceGet()						{ return m_VolumeVoice; }
	public void VolumeVoiceSet(float vol)				{ m_VolumeVoice = vol; }
	public bool BatterySaverGet()						{ return m_BatterySaver; }
	public void BatterySaverSet(bool enabled)			{ m_BatterySaver = enabled; }
	public float TooltipDelayGet()						{ return m_TooltipDelay; }
	public void TooltipDelaySet(float delay)			{ m_TooltipDelay = delay; }

	////
	//// Debug
	////

	/// <summary>
	/// Unlocks every campaign level at every difficulty, every endless map, structure and station
	/// ability. Buys nothing.
	/// </summary>
	public void UnlockEverything()
	{
		for (int i = 0; i < m_CampaignLevelUnlocked.Length; ++i)
		{
			m_CampaignLevelUnlocked[i] = true;
		}
		for (int i = 1; i < NUM_ENDLESS_MAPS; ++i)
		{
			m_EndlessMapUnlocked[i] = true;
		}
		for (int i = 1; i < NUM_STRUCTURES; ++i)
		{
			m_StructureUnlocked[i] = true;
		}
		for (int i = 1; i < NUM_STATION_ABILITIES; ++i)
		{
			m_StationAbilityUnlocked[i] = true;
		}
	}

	////
	//// Indexing
	////
	private static int CampaignLevelIndex(int campaign, int difficulty, int level)
	{
		if (campaign < 0 || campaign >= NUM_CAMPAIGNS || difficulty < 0 || difficulty >= NUM_DIFFICULTIES || level < 0 || level >= NUM_CAMPAIGN_LEVELS)
		{
			return -1;
		}
		return (campaign * NUM_DIFFICULTIES + difficulty) * NUM_CAMPAIGN_LEVELS + level;
	}

	private static int CampaignLevelPurchaseIndex(int campaign, int level)
	{
		if (campaign < 0 || campaign >= NUM_CAMPAIGNS || level < 0 || level >= NUM_CAMPAIGN_LEVELS)
		{
			return -1;
		}
		return campaign * NUM_CAMPAIGN_LEVELS + level;
	}

	private static int EndlessMapIndex(int map, int difficulty)
	{
		if (map < 0 || map >= NUM_ENDLESS_MAPS || difficulty < 0 || difficulty >= NUM_DIFFICULTIES)
		{
			return -1;
		}
		return map * NUM_DIFFICULTIES + difficulty;
	}
}
