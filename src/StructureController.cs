using System;
using UnityEngine;

/// <summary>
/// Base of every structure the player builds (and of the space station). A structure is dragged as
/// a preview (Placing), bought and then powered up through the construction split (Building), and
/// works once Normal. It can be upgraded with crystal and sold for part of what was spent.
/// </summary>
public class StructureController : ObjectController
{
	public StructureType m_StructureType = StructureType.Unknown;
	/// <summary>
	/// Name key; the build bar tooltip is "TT_" + this + "ShortDesc".
	/// </summary>
	public string m_DisplayName;
	/// <summary>
	/// [0] is the build price; [i] the price of upgrade level i. The last level is the maximum.
	/// </summary>
	public int[] m_UpgradeCrystalPrices = new int[] { 100, 100, 150 };
	/// <summary>
	/// Power that construction takes before the structure works.
	/// </summary>
	public float m_BuildPower = 20f;
	/// <summary>
	/// Share of the base range and of the base effectiveness that each upgrade level adds.
	/// </summary>
	public float m_UpgradeRangeCoef = 0.1f;
	public float m_UpgradeEffectivenessCoef = 0.25f;
	/// <summary>
	/// Nothing friendly or neutral may be closer than this when the structure is placed.
	/// </summary>
	public float m_PlacementRadius = 1.5f;

	public Health m_Health;
	public PowerGenerator m_PowerGenerator;
	public PowerNode m_PowerNode;

	protected StructureState m_State = StructureState.Normal;
	protected int m_UpgradeLevel;
	protected int m_CrystalSpent;
	protected float m_BuildProgress;
	protected bool m_bWarped;
	protected UIBar m_BuildBar;

	// Values from the prefab, before upgrades.
	protected bool m_bStatsInitialised;
	protected float m_BaseRange;
	protected Weapon[] m_Weapons;
	protected float[] m_BaseDamage;
	protected float m_BasePowerGenSpeed;
	protected Miner m_Miner;
	protected Refinery m_Refinery;

	////
	//// General Unity callbacks
	////
	public override void Awake()
	{
		base.Awake();
		if (m_Health == null)
		{
			m_Health = GetComponent<Health>();
		}
		if (m_PowerGenerator == null)
		{
			m_PowerGenerator = GetComponent<PowerGenerator>();
		}
		if (m_PowerNode == null)
		{
			m_PowerNode = GetComponent<PowerNode>();
		}
		m_Miner = GetComponent<Miner>();
		m_Refinery = GetComponent<Refinery>();
	}

	public override void Start()
	{
		base.Start();
		// The station applies its own persistent upgrades.
		if (GetStructureType() != StructureType.SpaceStation)
		{
			InitStats();
			if (m_Health)
			{
				m_Health.SetHealthMax(m_Health.GetHealthMax() * (1f + GetPersistentUpgradeEffect("_Health")));
			}
			if (m_PowerGenerator)
			{
				m_PowerGenerator.SetPowerMax(m_PowerGenerator.GetPowerMax() * (1f + GetPersistentUpgradeEffect("_Capacity")));
			}
			if (m_Refinery)
			{
				m_Refinery.AddMaxCarriers((int)GetPersistentUpgradeEffect("_Crystal_Carriers"));
			}
			ApplyStats();
		}
	}

	public override void Update()
	{
		base.Update();
		if (m_State == StructureState.Building && !m_bKilled)
		{
			UpdateBuilding();
		}
	}

	////
	//// External functions
	////
	public virtual StructureType GetStructureType()
	{
		return m_StructureType;
	}

	public virtual void SetState(StructureState state)
	{
		m_State = state;
		if (state == StructureState.Building)
		{
			m_BuildProgress = 0f;
			m_BuildBar = gameObject.AddComponent<UIBar>();
			m_BuildBar.SetBarType(UIBar.Type.Timer);
			m_BuildBar.SetAnchorObject(transform);
			m_BuildBar.SetBarForceDisplay(true);
			m_BuildBar.SetBarCoefNoDisplay(0f);
		}
		else if (state == StructureState.Normal)
		{
			if (m_BuildBar)
			{
				Destroy(m_BuildBar);
				m_BuildBar = null;
			}
		}
	}

	public StructureState GetState()
	{
		return m_State;
	}

	/// <summary>
	/// Built, alive, not stunned and not warped away: it may fire, mine and generate.
	/// </summary>
	public bool IsOperational()
	{
		return m_State == StructureState.Normal && !m_bKilled && !m_bWarped && m_EMPTimer <= 0f;
	}

	public override bool IsActiveUnit()
	{
		return IsOperational();
	}

	/// <summary>
	/// Ends the drag: a free spot and enough crystal buy the structure and start construction;
	/// otherwise the preview is removed.
	/// </summary>
	public void Build()
	{
		if (m_State != StructureState.Placing)
		{
			return;
		}
		int price = m_UpgradeCrystalPrices[0];
		if (!CanPlaceHere() || !PlayerManager.RemoveCrystal(price))
		{
			FXManager.SpawnCantPlaceObject(transform.position);
			Destroy(gameObject);
			return;
		}
		m_CrystalSpent = price;
		SetState(StructureState.Building);
		if (m_Health)
		{
			m_Health.SetCurrentHealth(m_Health.GetHealthMax() * GlobalDefines.STRUCTURE_BUILD_HEALTH_POWER_MULTI);
		}
		FXManager.SpawnBuildFX(transform);
		FXManager.SpawnStructureBuildAudioFX(transform);
		DailyQuestManager.NotifyStructureBuilt(GetStructureType());
	}

	public bool CanSell()
	{
		return m_State != StructureState.Placing && !m_bKilled && !m_bWarped && GetStructureType() != StructureType.SpaceStation;
	}

	public int GetSellPrice()
	{
		return (int)(m_CrystalSpent * GlobalDefines.STRUCTURE_SELL_PERCENT / 100f);
	}

	/// <summary>
	/// Returns the sell price to the player and removes the structure.
	/// </summary>
	public virtual void Sell()
	{
		if (!CanSell())
		{
			return;
		}
		PlayerManager.AddCrystal(GetSellPrice());
		m_bKilled = true;
		FXManager.SpawnWarpFX(transform.position);
		Destroy(gameObject);
	}

	public int GetCurrentUpgradeLevel()
	{
		return m_UpgradeLevel;
	}

	public bool IsMaxUpgradeLevel()
	{
		return m_UpgradeLevel >= m_UpgradeCrystalPrices.Length - 1;
	}

	public int GetUpgradePrice()
	{
		return IsMaxUpgradeLevel() ? 0 : m_UpgradeCrystalPrices[m_UpgradeLevel + 1];
	}

	/// <summary>
	/// Takes the upgrade price and raises the level, with its range and effectiveness.
	/// </summary>
	public virtual void Upgrade()
	{
		if (IsMaxUpgradeLevel() || m_State == StructureState.Placing || m_bKilled)
		{
			return;
		}
		int price = GetUpgradePrice();
		if (!PlayerManager.RemoveCrystal(price))
		{
			return;
		}
		m_UpgradeLevel++;
		m_CrystalSpent += price;
		if (m_Refinery && GetStructureType() == StructureType.Refinery)
		{
			m_Refinery.AddMaxCarriers(1);
		}
		ApplyStats();
		FXManager.SpawnBuildFX(transform);
		DailyQuestManager.NotifyStructureUpgraded(GetStructureType());
	}

	/// <summary>
	/// The range the overlay shows: base range with the persistent and level upgrades.
	/// </summary>
	public float GetRangeOverlayRange()
	{
		InitStats();
		return m_BaseRange * (1f + GetPersistentUpgradeEffect("_Range") + m_UpgradeLevel * m_UpgradeRangeCoef);
	}

	public float GetRangeIncreaseForLevel(int level)
	{
		InitStats();
		return (level > 0) ? m_BaseRange * m_UpgradeRangeCoef : 0f;
	}

	/// <summary>
	/// Percent for damage, speed and power; a count for carriers, drones and fighters.
	/// </summary>
	public virtual float GetCurrentEffectiveness()
	{
		StructureType type = GetStructureType();
		if (type == StructureType.Refinery)
		{
			return m_Refinery ? m_Refinery.GetMaxCarriers() : 0f;
		}
		if (type == StructureType.RepairStation)
		{
			return 1 + m_UpgradeLevel;
		}
		if (type == StructureType.PowerNode || type == StructureType.Radar)
		{
			return 0f;
		}
		return GetEffectivenessCoef() * 100f;
	}

	public virtual float GetEffectivenessIncreaseForLevel(int level)
	{
		if (level <= 0)
		{
			return 0f;
		}
		StructureType type = GetStructureType();
		if (type == StructureType.Refinery || type == StructureType.RepairStation)
		{
			return 1f;
		}
		if (type == StructureType.PowerNode || type == StructureType.Radar)
		{
			return 0f;
		}
		return m_UpgradeEffectivenessCoef * 100f;
	}

	public override void Kill()
	{
		if (m_bKilled)
		{
			return;
		}
		if (m_State != StructureState.Placing)
		{
			DailyQuestManager.NotifyStructureDestroyed(GetStructureType());
		}
		base.Kill();
	}

	/// <summary>
	/// At victory the structure warps out: it stops working and takes no more damage. False when it
	/// already has, or cannot.
	/// </summary>
	public virtual bool ActivateEndOfLevelWarp(bool spawnDefaultWarp = false)
	{
		if (m_bWarped || m_bKilled || m_State == StructureState.Placing)
		{
			return false;
		}
		m_bWarped = true;
		if (spawnDefaultWarp)
		{
			// The default warp takes the structure out of sight.
			FXManager.SpawnWarpFX(transform.position);
			foreach (Renderer rend in GetComponentsInChildren<Renderer>())
			{
				rend.enabled = false;
			}
		}
		if (m_Health)
		{
			m_Health.SetInvulnerable(float.MaxValue);
		}
		return true;
	}

	public bool IsWarped()
	{
		return m_bWarped;
	}

	/// <summary>
	/// Total effect of this type's persistent upgrades whose name ends in suffix ("_Health",
	/// "_Range", "_Damage", "_Speed", "_Capacity", "_Crystal_Carriers", "_Fighter_Health" ...).
	/// </summary>
	public float GetPersistentUpgradeEffect(string suffix)
	{
		int type = (int)GetStructureType();
		if (type < 0 || type >= GlobalDefines.STRUCTURE_PERSISTENT_UPGRADES.Length)
		{
			return 0f;
		}
		PersistentUpgradeType[] upgrades = GlobalDefines.STRUCTURE_PERSISTENT_UPGRADES[type];
		if (upgrades == null)
		{
			return 0f;
		}
		float effect = 0f;
		PersistentData data = PersistentDataManager.GetData();
		foreach (PersistentUpgradeType upgrade in upgrades)
		{
			string name = upgrade.ToString();
			if (name.Substring(name.IndexOf('_')) == suffix)
			{
				effect += data.PersistentUpgradeGetEffect((int)upgrade);
			}
		}
		return effect;
	}

	////
	//// Helper functions
	////
	/// <summary>
	/// Damage, mining speed or power generation multiplier: 1 plus the persistent and level
	/// upgrades.
	/// </summary>
	protected float GetEffectivenessCoef()
	{
		float persistent = GetPersistentUpgradeEffect("_Damage") + GetPersistentUpgradeEffect("_Speed");
		return 1f + persistent + m_UpgradeLevel * m_UpgradeEffectivenessCoef;
	}

	protected void InitStats()
	{
		if (m_bStatsInitialised)
		{
			return;
		}
		m_bStatsInitialised = true;
		if (m_MainTargeting)
		{
			m_BaseRange = m_MainTargeting.GetRange();
		}
		else if (m_Miner)
		{
			m_BaseRange = m_Miner.m_MiningRange;
		}
		else if (m_PowerNode)
		{
			m_BaseRange = m_PowerNode.m_Range;
		}
		m_Weapons = GetComponentsInChildren<Weapon>();
		m_BaseDamage = new float[m_Weapons.Length];
		for (int i = 0; i < m_Weapons.Length; i++)
		{
			m_BaseDamage[i] = m_Weapons[i].GetShotDamage();
		}
		if (m_PowerGenerator)
		{
			m_BasePowerGenSpeed = m_PowerGenerator.GetPowerGenSpeed();
		}
	}

	/// <summary>
	/// Pushes the current range and effectiveness into the parts that use them.
	/// </summary>
	protected virtual void ApplyStats()
	{
		InitStats();
		float range = GetRangeOverlayRange();
		if (m_BaseRange > 0f)
		{
			if (m_MainTargeting)
			{
				m_MainTargeting.SetRange(range);
			}
			if (m_Miner)
			{
				m_Miner.m_MiningRange = range;
			}
			if (m_PowerNode && GetStructureType() == StructureType.PowerNode)
			{
				m_PowerNode.m_Range = range;
			}
		}
		float coef = GetEffectivenessCoef();
		for (int i = 0; i < m_Weapons.Length; i++)
		{
			if (m_Weapons[i])
			{
				m_Weapons[i].SetShotDamage(m_BaseDamage[i] * coef);
			}
		}
		if (m_Miner)
		{
			m_Miner.m_SpeedCoef = coef;
		}
		if (m_PowerGenerator)
		{
			m_PowerGenerator.SetPowerGenSpeed(m_BasePowerGenSpeed * coef);
		}
	}

	protected bool CanPlaceHere()
	{
		Collider[] hits = Physics.OverlapSphere(transform.position, m_PlacementRadius, LayerMask.GetMask("Friendly", "Neutral"));
		foreach (Collider col in hits)
		{
			if (col.gameObject != gameObject && col.transform.parent != transform)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Construction draws power from the generators at the construction split's share of the build
	/// speed, while a power node links the structure.
	/// </summary>
	protected void UpdateBuilding()
	{
		if (m_BuildPower <= 0f)
		{
			SetState(StructureState.Normal);
			return;
		}
		float share = StructureManager.ConstructionGetEnabledPercentage() / 100f;
		if (share <= 0f || !IsPowered())
		{
			return;
		}
		float wanted = Mathf.Min(GlobalDefines.STRUCTURE_BUILD_POWER_DRAIN_SPEED * share * Time.deltaTime, m_BuildPower - m_BuildProgress);
		float power = PowerGenerator.DrawPower(wanted);
		if (power <= 0f)
		{
			return;
		}
		m_BuildProgress += power;
		float coef = (m_BuildPower > 0f) ? m_BuildProgress / m_BuildPower : 1f;
		if (m_Health)
		{
			m_Health.ChangeHealth(m_Health.GetHealthMax() * (1f - GlobalDefines.STRUCTURE_BUILD_HEALTH_POWER_MULTI) * power / Mathf.Max(m_BuildPower, 0.001f));
		}
		if (m_BuildBar)
		{
			m_BuildBar.SetBarCoefNoDisplay(coef);
		}
		if (m_BuildProgress >= m_BuildPower - 0.0001f)
		{
			SetState(StructureState.Normal);
			FXManager.SpawnStructureActiveAudioFXPrefab(transform);
		}
	}

	/// <summary>
	/// A structure is powered by its own generator or by a power node's link.
	/// </summary>
	public bool IsPowered()
	{
		return m_PowerGenerator != null || PowerNode.IsStructureLinked(this);
	}
}
