using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shipyard: builds fighters for crystal, up to a number of slots that upgrades raise, and tells
/// them how to fight (defend the shipyard's range, or attack anywhere).
/// </summary>
public class StructureShipyardController : StructureController
{
	public enum UnitBehaviour
	{
		Defend,
		Attack,
	}

	public GameObject m_FighterPrefab;
	public int m_FighterCrystalPrice = 40;
	/// <summary>
	/// Fighters defend enemies within this range of the shipyard (before upgrades).
	/// </summary>
	public float m_DefendRange = 20f;

	protected List<FighterController> m_Fighters = new List<FighterController>();
	protected UnitBehaviour m_UnitBehaviour = UnitBehaviour.Defend;

	////
	//// General Unity callbacks
	////
	public override void Awake()
	{
		base.Awake();
		m_BaseRange = m_DefendRange;
	}

	////
	//// External functions
	////
	public override StructureType GetStructureType()
	{
		return StructureType.Shipyard;
	}

	/// <summary>
	/// Takes the fighter price and launches a fighter, while a slot is free.
	/// </summary>
	public void BuildFighter()
	{
		if (!IsOperational() || m_FighterPrefab == null || GetNumUsedSlots() >= GetNumUnitsMax())
		{
			return;
		}
		if (!PlayerManager.RemoveCrystal(m_FighterCrystalPrice))
		{
			return;
		}
		GameObject fighterObject = Instantiate(m_FighterPrefab, transform.position, Quaternion.identity);
		FighterController fighter = fighterObject.GetComponent<FighterController>();
		if (fighter)
		{
			fighter.SetHome(this);
			m_Fighters.Add(fighter);
		}
		Health health = fighterObject.GetComponent<Health>();
		if (health)
		{
			health.SetHealthMax(health.GetHealthMax() * (1f + GetPersistentUpgradeEffect("_Fighter_Health")));
		}
		float damageCoef = 1f + GetPersistentUpgradeEffect("_Fighter_Damage");
		foreach (Weapon weapon in fighterObject.GetComponentsInChildren<Weapon>())
		{
			weapon.SetShotDamage(weapon.GetShotDamage() * damageCoef);
		}
		AudioManager.PlayManagedSFX(AudioManager.ManagedSFX.FighterLaunch);
		DailyQuestManager.NotifyFriendlyUnitBuilt(FriendlyUnitType.Fighter);
	}

	public void NextUnitBehaviour()
	{
		m_UnitBehaviour = (m_UnitBehaviour == UnitBehaviour.Defend) ? UnitBehaviour.Attack : UnitBehaviour.Defend;
	}

	public UnitBehaviour GetUnitBehaviour()
	{
		return m_UnitBehaviour;
	}

	/// <summary>
	/// Text key "Title_UnitBehaviour" + the behaviour's name.
	/// </summary>
	public string GetUnitBehaviourString()
	{
		return MultiLanguageManager.GetString("Title_UnitBehaviour" + m_UnitBehaviour.ToString());
	}

	public string GetNumFightersString()
	{
		return GetNumUsedSlots() + "/" + GetNumUnitsMax();
	}

	/// <summary>
	/// STRUCTURE_SHIPYARD_NUM_UNITS_START, plus EXTRA_PER_UPGRADE each level, up to NUM_UNITS_MAX.
	/// </summary>
	public int GetNumUnitsMax()
	{
		return Mathf.Min(GlobalDefines.STRUCTURE_SHIPYARD_NUM_UNITS_START + m_UpgradeLevel * GlobalDefines.STRUCTURE_SHIPYARD_NUM_UNITS_EXTRA_PER_UPGRADE, GlobalDefines.STRUCTURE_SHIPYARD_NUM_UNITS_MAX);
	}

	public int GetNumUsedSlots()
	{
		m_Fighters.RemoveAll(f => f == null);
		return m_Fighters.Count;
	}

	public void FighterDestroyed(FighterController fighter)
	{
		m_Fighters.Remove(fighter);
	}

	public override float GetCurrentEffectiveness()
	{
		return GetNumUnitsMax();
	}

	public override float GetEffectivenessIncreaseForLevel(int level)
	{
		return (level > 0) ? GlobalDefines.STRUCTURE_SHIPYARD_NUM_UNITS_EXTRA_PER_UPGRADE : 0f;
	}
}
