/*
 * Holds game-wide tuning: compile-time constants for scene names, timings, controls, camera shake,
 * prices, rewards and structure, enemy, physics and audio settings. It also holds public static
 * arrays of per-index tables and static debug flags. Within this class only the two IAP methods
 * read any of it, both from IAP_CAMPAIGN_LEVEL_BUCKS_PRICES. The arrays and flags are mutable
 * statics shared for the whole run, so writing to them changes what every reader sees.
 */
using UnityEngine;

public static class GlobalDefines
{
    /// <summary>
    /// Values declared const are copied into the code that uses them at compile time, so changing
    /// one requires rebuilding that code. The arrays and flags below are fields read at run time.
    /// </summary>
    public const string	FRONTEND_SCENE_NAME							= "Frontend";
    public const string	LEVEL_SCENE_NAME							= "Level";
    public const string	INTRO_SCENE_NAME							= "Intro";

    public const float	DISPLAY_PROLOGUE_FADE_TIME					= 2.0f;
    public const float	DISPLAY_FULLSCREEN_FADE_TIME				= 0.5f;
    public const float	DISPLAY_TOOLTIP_DELAY_TIME_DEFAULT			= 0.5f;
    public const float	DISPLAY_TOOLTIP_DELAY_MAX					= 3.0f;

    public const float	CONTROLS_MOBILE_BUILDING_Y_OFFSET			= 96.0f;
    public const float	CONTROLS_MOBILE_TOUCH_ZOOM_SENSITIVITY		= 0.04f;
    public const float	CONTROLS_MOBILE_TOUCH_FILTER_INTERVAL		= 0.06f;
    public const float	CONTROLS_MOBILE_TOUCH_SCROLL_DEADZONE		= 0.01f;
    public const float	CONTROLS_DESKTOP_PUSH_SCROLL_BORDER_SIZE	= 5.0f;
    public const float	CONTROLS_DESKTOP_PUSH_SCROLL_SPEED			= 30.0f;

    public const float	CAMERA_LERP_TIME					= 1.5f;
    public const float	CAMERA_SHAKE_EMP_MAGNITUDE			= 0.7f;
    public const float	CAMERA_SHAKE_EMP_DURATION			= 1.0f;
    public const float	CAMERA_SHAKE_NOVA_MAGNITUDE			= 1.0f;
    public const float	CAMERA_SHAKE_NOVA_DURATION			= 1.2f;
    public const float	CAMERA_SHAKE_SS_DESTROY_MAGNITUDE	= 1.2f;
    public const float	CAMERA_SHAKE_SS_DESTROY_DURATION	= 1.0f;

    public const float	CAMERA_SHAKE_ENEMY_DESTROY_MAGNITUDE = 0.4f;
    public const float	CAMERA_SHAKE_ENEMY_DESTROY_DURATION = 0.6f;

    public const int	IAP_GEM_BUCKS_VALUE							= 10;
    public const int	GEM_BOOST_STATION_ENERGY_CHARGE_COST		= 5;
    public const float	GEM_BOOST_STATION_ENERGY_CHARGE_MULTI		= 3.0f;
    public const float	GEM_BOOST_STATION_ENERGY_CHARGE_DURATION	= 30.0f;
    public const int	GEM_INVULNERABILITY_COST					= 20;
    public const float	GEM_INVULNERABILITY_DURATION				= 45.0f;

    public const int	ADS_WATCH_BUCKS_REWARD						= 30;
    public const int	ADS_START_CAMPAIGN_LEVEL					= 3;
    public const float	ADS_MINIMUM_INTERVAL						= 300.0f;

    public const int	DAILY_QUEST_ACTIVE_NUM_MAX					= 3;
    /// <summary>
    /// A range of 0.5 to 1.2 days is 12 to 28.8 hours.
    /// </summary>
    public const float	TIMED_REWARD_DURATION_MIN_DAYS				= 0.5f;
    public const float	TIMED_REWARD_DURATION_MAX_DAYS				= 1.2f;

    /// <summary>
    /// CampaignData.m_Rewards has 18 entries, one for each level number 1 to 18, but GetReward
    /// bounds levels by that array's length, not by this constant. Its endless unlocks run from 1
    /// to ENDLESS_NUM_LEVELS (5).
    /// </summary>
    public const int	CAMPAIGN_NUM_LEVELS							= 18;
    public const int	ENDLESS_NUM_LEVELS							= 5;
    public const float	ENDLESS_REWARDS_BUCKS_CRYSTAL_MULTI			= 0.04f;
    public const float	ENDLESS_REWARDS_BUCKS_PROTECT_BONUS			= 0.3f;
    public const float	ENDLESS_REWARDS_BUCKS_VICTORY_BONUS			= 1.0f;

    public const float	ONLINE_ASTEROID_MAX_RANGE_CRYSTAL_COEF		= 400.0f;
    public const float	ONLINE_ASTEROID_MAX_SIZE_CRYSTAL_COEF		= 3500.0f;
    public const float	ONLINE_ENEMY_WAVE_SPAWN_TIME				= 20.0f;

    public const float	STRUCTURE_SELL_PERCENT						= 75.0f;
    public const float	STRUCTURE_BUILD_POWER_DRAIN_SPEED			= 2.5f;
    public const float	STRUCTURE_BUILD_HEALTH_POWER_MULTI			= 0.25f;
    public const int	STRUCTURE_REPAIR_STATION_NUM_DRONES_MAX		= 4;
    public const float	STRUCTURE_SPACE_STATION_EMP_POWER_COST		= 70.0f;
    public const float	STRUCTURE_SPACE_STATION_EMP_STUN_TIME		= 3.0f;
    public const float	STRUCTURE_SPACE_STATION_EMP_RANGE			= 25.0f;
    public const float	STRUCTURE_SPACE_STATION_EMP_LIFETIME		= 3.0f;
    public const float	STRUCTURE_SPACE_STATION_NOVA_POWER_COST		= 80.0f;
    public const float	STRUCTURE_SPACE_STATION_NOVA_BASE_DAMAGE	= 10.0f;
    public const float	STRUCTURE_SPACE_STATION_NOVA_RANGE			= 40.0f;
    public const float	STRUCTURE_SPACE_STATION_NOVA_LIFETIME		= 4.0f;
    public const float	STRUCTURE_SPACE_STATION_LOW_POWER_WARNING	= 0.25f;
    public const int	STRUCTURE_SHIPYARD_NUM_UNITS_MAX			= 16;
    public const int	STRUCTURE_SHIPYARD_NUM_UNITS_START			= 4;
    public const int	STRUCTURE_SHIPYARD_NUM_UNITS_EXTRA_PER_UPGRADE	= 2;
    public const float	STRUCTURE_SHIPYARD_HEAL_DISTANCE_SQU		= 16.0f;
    public const float	STRUCTURE_SHIPYARD_HEAL_POWER_MIN			= 0.5f;
    public const float	STRUCTURE_SHIPYARD_HEAL_POWER_DRAIN_SPEED	= 0.7f;
    public const float	STRUCTURE_SHIPYARD_HEAL_SPEED				= 0.4f;
    public const float	STRUCTURE_SHIPYARD_HEAL_DEFEND_RANGE		= 5.0f;
    public const float	STRUCTURE_OUTPOST_EMP_COOLDOWN_TIME			= 60.0f;
    public const float	STRUCTURE_REFINERY_CARRIER_HEIGHT			= 4.0f;
    public const float	STRUCTURE_REFINERY_CARRIER_PICKUP_HEIGHT	= 1.5f;
    public const float	STRUCTURE_STATUS_SIZE						= 0.013f;

    public const float	WEAPON_TARGET_VISUAL_OFFSET_BOUNDS_MULTI	= 0.6f;

    public const float	ENEMY_FLY_HEIGHT							= -2.0f;
    public const int	ENEMY_HEALTH_BONUS_START_WAVE				= 20;
    public const float	ENEMY_HEALTH_BONUS_PER_WAVE					= 0.035f;

    public const float	CMP_POWER_NODE_PATHFIND_TIME				= 1.0f;
    public const float	CMP_POWER_NODE_GEN_PATHFIND_MIN_POWER		= 1.0f;
    public const float	CMP_CRYSTAL_STORE_SCALE_MULTI				= 100.0f;
    public const float	CMP_CLOAKING_REVEAL_TIME					= 3.0f;
    public const float	CMP_RADAR_PING_TIME							= 0.8f;
    public const float	CMP_RADAR_PING_POWER						= 0.2f;
    public const float	CMP_TARGETING_TIME							= 0.5f;

    /// <summary>
    /// UIOffscreenIndicator adds this to its timer after each pass, so it recomputes at most about
    /// 40 times a second. At 60 frames a second that is about two of every three frames, and below
    /// 40 frames a second it is every frame.
    /// </summary>
    public const float	UI_OFFSCREEN_INDICATOR_UPDATE				= 0.025f;

    public const float	PHYSICS_EXPLOSION_FORCE						= 14.0f;
    public const float	PHYSICS_EXPLOSION_RANGE_MULTI				= 2.0f;
    public const float	PHYSICS_EMP_FORCE							= 6.0f;
    public const float	PHYSICS_NOVA_FORCE							= 8.0f;
    public const float	PHYSICS_PROJECTILE_FORCE					= 0.3f;
    public const float	PHYSICS_PROJECTILE_RAIL_FORCE				= 20.0f;

    public const float	OBJECT_CACHE_MANAGER_TAG_LIST_RESET_TIME		= 0.5f;
    public const float	OBJECT_CACHE_MANAGER_POWER_GEN_LIST_RESET_TIME	= 1.0f;
    public const float	OBJECT_CACHE_MANAGER_MINER_LIST_RESET_TIME		= 1.0f;

    public const int	AUDIO_MANAGED_SFX_NUM_SOURCES_MAX			= 8;
    public const float	AUDIO_SFX_PITCH_SLOW						= 0.6f;
    public const float	AUDIO_SFX_PITCH_FAST						= 1.2f;

    public const float	PERSISTENT_UPGRADE_PRICE_INCREASE_EXPONENT	= 1.2f;

    /// <summary>
    /// Returns the price for an in-range level index and 0 otherwise: index 6 gives 100, while
    /// index 19 or -1 gives 0, the same as a free level.
    /// </summary>
    public static int IAPGetBucksPriceForLevel(int levelIndex)
    {
        if (levelIndex >= 0 && levelIndex < IAP_CAMPAIGN_LEVEL_BUCKS_PRICES.Length)
        {
            return IAP_CAMPAIGN_LEVEL_BUCKS_PRICES[levelIndex];
        }
        return 0;
    }

    /// <summary>
    /// Finds the first priced index from 1 upward and returns the index before it; the first
    /// nonzero price is at index 6, so the result is 5. Index 0 is never checked, and if no later
    /// entry is priced the result is 0.
    /// </summary>
    public static int IAPGetHighestFreeLevelIndex()
    {
        for (int i = 1; i < IAP_CAMPAIGN_LEVEL_BUCKS_PRICES.Length; ++i)
        {
            if (IAP_CAMPAIGN_LEVEL_BUCKS_PRICES[i] > 0)
            {
                return i - 1;
            }
        }
        return 0;
    }

    // Stuff to overwrite all other state information to assist with debugging
    public static bool	DEBUG_UNLOCK_ALL_STRUCTURES				= false;
    /// <summary>
    /// These flags are static rather than const, so they can be changed while the game runs; all of
    /// them default to false.
    /// </summary>
    public static bool	DEBUG_UNLOCK_ALL_STATION_ABILITIES		= false;
    public static bool	DEBUG_UNLOCK_ALL_LEVELS					= false;
    public static bool	DEBUG_UNLOCK_ALL_ENDLESS_MAPS			= false;
    public static bool	DEBUG_PURCHASE_ALL_STRUCTURES			= false;
    public static bool	DEBUG_PURCHASE_ALL_STATION_ABILITIES	= false;
    public static bool	DEBUG_PURCHASE_ALL_LEVELS				= false;
    public static bool	DEBUG_NUFF_CRYSTALS						= false;
    public static bool	DEBUG_NUFF_SPACE_BUCKS					= false;
    public static bool	DEBUG_INSTANT_IAP_PURCHASE				= false;
    public static bool	DEBUG_FORCE_MOBILE_LOW_DETAIL			= false;
	public static bool	DEBUG_FORCE_OFFLINE_SECTOR_DATA			= false;
	public static bool	DEBUG_DISABLE_ADS						= false;
	public static bool	DEBUG_QUICK_OBJECTIVES					= false;
	public static bool	DEBUG_QUICK_LEVEL_VICTORY				= false;
	public static bool	DEBUG_DEEP_PROFILING					= false;
	public static bool	DEBUG_FORCE_BATTLE_REPORT				= false;

    /// <summary>
    /// Holds 19 entries, indexes 0 to 18, and the first six are 0.
    /// </summary>
    public static int[] IAP_CAMPAIGN_LEVEL_BUCKS_PRICES = new int[]{0, 0, 0, 0, 0, 0, 100, 100, 200, 400, 400, 400, 400, 600, 600, 600, 600, 600, 600};

	/// <summary>
	/// Seven entries, the same count as ENEMY_MANAGER_SPAWN_QUANTITY and ENEMY_MANAGER_MIN_WAVE.
	/// </summary>
	public static float[] ENDLESS_REWARDS_BUCKS_ENEMY_KILLS_MULTI = new float[]{0.0f, 0.05f, 0.1f, 0.5f, 0.2f, 0.5f, 1.0f};
	/// <summary>
	/// The two difficulty arrays and CAMPAIGN_COMPLETION_BUCKS_BONUS hold four entries each, so
	/// reading index 4 or higher throws IndexOutOfRangeException.
	/// </summary>
	public static float[] DIFFICULTY_ENEMY_HEALTH_MULTI = new float[]{0.9f, 1.4f, 2.0f, 3.0f};
	public static float[] DIFFICULTY_REWARD_BUCKS_BONUS = new float[]{0.0f, 0.2f, 0.4f, 0.6f};
	public static float[] CAMPAIGN_COMPLETION_BUCKS_BONUS = new float[]{0.05f, 0.1f, 0.15f, 0.3f};
	
	/// <summary>
	/// Holds 14 entries, the same as STRUCTURE_PERSISTENT_UPGRADES. Indexes 0 to 2 cost 0, which
	/// includes both indexes whose upgrade list is null.
	/// </summary>
	public static int[] STRUCTURE_PURCHASE_BUCKS_COST = new int[]{0, 0, 0, 50, 100, 300, 250, 500, 450, 500, 450, 1000, 400, 400};

	/// <summary>
	/// Three entries, matching STATION_ABILITY_PERSISTENT_UPGRADES; only index 2 has a cost (2000)
	/// and an upgrade list.
	/// </summary>
	public static int[] STATION_ABILITY_PURCHASE_BUCKS_COST = new int[]{0, 0, 2000 };
	
	/// <summary>
	/// The three PERSISTENT_UPGRADE arrays each hold 38 entries that line up by index. For example,
	/// the sixth entry has a maximum of 3, a price of 175 and an effect of 1.0 per level, while
	/// most entries have a maximum of 10 and a price of 50.
	/// </summary>
	public static int[] PERSISTENT_UPGRADE_LEVEL_MAX = new int[]{
		10,
		10,
		10,
		10,
		10,
		3,
		10,
		10,
		10,
		10,
		10,
		10,
		10,
		10,
		10,
		10,
		2,
		10,
		10,
		10,
		10,
		10,
		5,
		10,
		10,
		5,
		5,
		10,
		10,
		10,
		10,
		3,
		10,
		10,
		10,
		10,
		10,
		5
	};
	
	public static int[] PERSISTENT_UPGRADE_PRICES = new int[] {
		50,
		50,
		50,
		50,
		50,
		175,
		50,
		50,
		50,
		50,
		50,
		50,
		50,
		50,
		50,
		50,
		200,
		50,
		50,
		50,
		50,
		50,
		50,
		50,
		50,
		50,
		50,
		50,
		50,
		50,
		50,
		150,
		50,
		50,
		50,
		50,
		50,
		100
	};
	
	public static float[] PERSISTENT_UPGRADE_EFFECT_PER_LEVEL = new float[] {
		0.3f,
		0.02f,
		0.05f,
		0.02f,
		0.05f,
		1.0f,
		0.3f,
		0.04f,
		0.3f,
		0.08f,
		0.02f,
		0.3f,
		0.08f,
		0.01f,
		0.3f,
		0.02f,
		1.0f,
		0.3f,
		0.08f,
		0.2f,
		0.3f,
		0.05f,
		0.1f,
		0.3f,
		0.02f,
		0.1f,
		0.1f,
		0.3f,
		0.04f,
		0.01f,
		0.3f,
		1.0f,
		0.3f,
		0.08f,
		0.03f,
		0.05f,
		0.05f,
		0.2f
	};

	/// <summary>
	/// Both daily quest arrays hold 15 entries, and index 0 is zero in each.
	/// </summary>
	public static int[] DAILY_QUEST_TARGET = new int[]{0, 50, 100, 30, 40, 25, 20, 40, 30, 5, 3, 50, 20, 30, 30};
	public static int[] DAILY_QUEST_REWARD = new int[]{0, 220, 170, 130, 120, 250, 120, 180, 160, 280, 180, 120, 250, 150, 120};

	/// <summary>
	/// The three timed reward arrays hold ten entries each and line up by index: entries 0 to 3
	/// give only gems, 4 to 6 only bucks, and 7 to 9 both. The weights total 59.
	/// </summary>
	public static int[] TIMED_REWARD_WEIGHT = new int[]{10, 8, 5, 2, 10, 5, 2, 10, 5, 2};
	public static int[] TIMED_REWARD_GEMS = new int[]{1, 2, 5, 20, 0, 0, 0, 1, 5, 10};
	public static int[] TIMED_REWARD_BUCKS = new int[]{0, 0, 0, 0, 10, 50, 100, 10, 50, 80};

	/// <summary>
	/// Index 0 is 0 in both enemy manager arrays, and the minimum waves never decrease along the
	/// array, rising from 0 to 15.
	/// </summary>
	public static float[] ENEMY_MANAGER_SPAWN_QUANTITY = new float[]{0.0f, 0.4f, 0.15f, 0.1f, 0.25f, 0.04f, 0.02f};
	public static int[] ENEMY_MANAGER_MIN_WAVE = new int[]{0, 0, 0, 3, 5, 8, 15};
	
	/// <summary>
	/// Jagged and the same length as STRUCTURE_PURCHASE_BUCKS_COST. A null marks an index with no
	/// upgrade list, so readers must check for null before iterating.
	/// </summary>
	public static PersistentUpgradeType[][] STRUCTURE_PERSISTENT_UPGRADES = {
		null,
		new PersistentUpgradeType[]{
			PersistentUpgradeType.Station_Health,
			PersistentUpgradeType.Station_PowerGen_Speed,
			PersistentUpgradeType.Station_Power_Capacity,
			PersistentUpgradeType.Station_Synthesis_Rate,
			PersistentUpgradeType.Station_Defense_Damage,
			PersistentUpgradeType.Station_Crystal_Carriers },
		null,
		new PersistentUpgradeType[]{
			PersistentUpgradeType.Miner_Health,
			PersistentUpgradeType.Miner_Speed },
		new PersistentUpgradeType[]{
			PersistentUpgradeType.LaserTurret_Health,
			PersistentUpgradeType.LaserTurret_Damage,
			PersistentUpgradeType.LaserTurret_Range },
		new PersistentUpgradeType[]{
			PersistentUpgradeType.MissileTurret_Health,
			PersistentUpgradeType.MissileTurret_Damage,
			PersistentUpgradeType.MissileTurret_Range },
		new PersistentUpgradeType[]{
			PersistentUpgradeType.InterceptorTurret_Health,
			PersistentUpgradeType.InterceptorTurret_Range,
			PersistentUpgradeType.InterceptorTurret_Num_Lasers },
		new PersistentUpgradeType[]{ 
			PersistentUpgradeType.PowerGenerator_Health,
			PersistentUpgradeType.PowerGenerator_Speed,
			PersistentUpgradeType.PowerGenerator_Capacity },
		new PersistentUpgradeType[]{
			PersistentUpgradeType.RepairStation_Health,
			PersistentUpgradeType.RepairStation_Range,
			PersistentUpgradeType.RepairStation_Drone_Power_Capacity,
			PersistentUpgradeType.RepairStation_Drone_Heal_Speed },
		new PersistentUpgradeType[]{
			PersistentUpgradeType.Shipyard_Health,
			PersistentUpgradeType.Shipyard_Range,
			PersistentUpgradeType.Shipyard_Fighter_Health,
			PersistentUpgradeType.Shipyard_Fighter_Damage },
		new PersistentUpgradeType[]{
			PersistentUpgradeType.Radar_Range },
		new PersistentUpgradeType[]{
			PersistentUpgradeType.RailgunTurret_Health,
			PersistentUpgradeType.RailgunTurret_Damage,
			PersistentUpgradeType.RailgunTurret_Range },
		new PersistentUpgradeType[]{
			PersistentUpgradeType.Refinery_Health,
			PersistentUpgradeType.Refinery_Crystal_Carriers },
		new PersistentUpgradeType[]{
			PersistentUpgradeType.BeamTurret_Health,
			PersistentUpgradeType.BeamTurret_Damage,
			PersistentUpgradeType.BeamTurret_Range }
	};
	
	/// <summary>
	/// Only index 2 has an upgrade list; indexes 0 and 1 are null.
	/// </summary>
	public static PersistentUpgradeType[][] STATION_ABILITY_PERSISTENT_UPGRADES = {
		null,
		null,
		new PersistentUpgradeType[]{
			PersistentUpgradeType.Nova_Damage }
	};
}
