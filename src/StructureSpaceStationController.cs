/*
 * Drives the player's space station. When it starts, it applies persistent upgrades to its maximum
 * health, power generation speed, power capacity, carrier count and the damage of child weapons.
 * Percentage upgrades are applied as value plus value times effect, so an effect of 0.2 on 500
 * health gives 600. Each frame it ends an expired energy-charge boost and plays speech when health
 * has dropped since the last frame or when power is low. EMP and Nova spend power only when the
 * matching HasEnoughPower check passes. A level-end warp spawns the station's own warp effect and
 * destroys the power node.
 */
using System;
using UnityEngine;

public class StructureSpaceStationController : StructureController
{
	public override void Awake()
	{
		base.Awake();
		this.m_Refinery = base.GetComponent<Refinery>();
	}

	public override void Start()
	{
		PersistentData data = PersistentDataManager.GetData();
		if (this.m_Health)
		{
			this.m_Health.SetHealthMax(this.m_Health.GetHealthMax() + this.m_Health.GetHealthMax() * data.PersistentUpgradeGetEffect((int)PersistentUpgradeType.Station_Health));
		}
		if (this.m_PowerGenerator)
		{
			this.m_PowerGenerator.SetPowerGenSpeed(this.m_PowerGenerator.GetPowerGenSpeed() + this.m_PowerGenerator.GetPowerGenSpeed() * data.PersistentUpgradeGetEffect((int)PersistentUpgradeType.Station_PowerGen_Speed));
			this.m_PowerGenerator.SetPowerMax(this.m_PowerGenerator.GetPowerMax() + this.m_PowerGenerator.GetPowerMax() * data.PersistentUpgradeGetEffect((int)PersistentUpgradeType.Station_Power_Capacity));
		}
		if (this.m_Refinery)
		{
			// The carrier effect is cast to int and so truncated, so an effect of 1.9 adds one
			// carrier.
			this.m_Refinery.AddMaxCarriers((int)data.PersistentUpgradeGetEffect((int)PersistentUpgradeType.Station_Crystal_Carriers));
		}
		// Iterating a Transform visits only direct children, so weapons nested deeper keep their
		// unboosted damage.
		foreach (Transform child in base.transform)
		{
			Weapon weapon = child.GetComponent<Weapon>();
			if (weapon)
			{
				weapon.SetShotDamage(weapon.GetShotDamage() + weapon.GetShotDamage() * data.PersistentUpgradeGetEffect((int)PersistentUpgradeType.Station_Defense_Damage));
			}
		}
		UIBar[] bars = base.GetComponents<UIBar>();
		// Station bars are drawn twice as wide as the normal scale and at normal height.
		Vector2 uiBarSizeModifier = new Vector2(2f, 1f);
		foreach (UIBar uibar in bars)
		{
			uibar.SetNormalBarScale(uiBarSizeModifier);
		}
		// The upgrade scaling above runs before base.Start.
		base.Start();
		base.SetState(StructureState.Normal);
		// Seeding the last health here keeps the first Update from reading the starting value as a
		// hit.
		this.m_LastHealth = this.m_Health.GetCurrentHealth();
	}

	public override void Update()
	{
		base.Update();
		if (this.m_BoostEnergyChargeTimer > 0f)
		{
			this.m_BoostEnergyChargeTimer -= Time.deltaTime;
			if (this.m_BoostEnergyChargeTimer <= 0f)
			{
				this.m_BoostEnergyChargeTimer = 0f;
				if (this.m_PowerGenerator)
				{
					// Dividing by the same multiplier that ActivateBoostEnergyCharge used restores
					// the generation speed it had before the boost.
					this.m_PowerGenerator.SetPowerGenSpeed(this.m_PowerGenerator.GetPowerGenSpeed() / GlobalDefines.GEM_BOOST_STATION_ENERGY_CHARGE_MULTI);
				}
				if (this.m_BoostEnergyChargeFX)
				{
					UnityEngine.Object.Destroy(this.m_BoostEnergyChargeFX);
				}
			}
		}
		float currentHealth = this.m_Health.GetCurrentHealth();
		// Health is compared with the previous frame, so the attack speech plays on every frame in
		// which damage lands.
		if (currentHealth < this.m_LastHealth)
		{
			AudioManager.PlayManagedSFX(AudioManager.ManagedSFX.SpeechSSAttack);
		}
		this.m_LastHealth = this.m_Health.GetCurrentHealth();
		// The power fraction is compared with the threshold each frame, so 10 of 100 power gives
		// 0.1, and the speech is requested on every frame spent below the threshold.
		if (this.m_PowerGenerator && this.m_PowerGenerator.GetPower() / this.m_PowerGenerator.GetPowerMax() < GlobalDefines.STRUCTURE_SPACE_STATION_LOW_POWER_WARNING)
		{
			AudioManager.PlayManagedSFX(AudioManager.ManagedSFX.SpeechPowerLow);
		}
	}

	public override StructureType GetStructureType()
	{
		return StructureType.SpaceStation;
	}

	public override void Kill()
	{
		GameCameraController.StartCameraShake(GlobalDefines.CAMERA_SHAKE_SS_DESTROY_DURATION, GlobalDefines.CAMERA_SHAKE_SS_DESTROY_MAGNITUDE);
		base.Kill();
	}

	public void ActivateEMP()
	{
		if (this.HasEnoughPowerForEMP())
		{
			// Power is removed only after the check passes, so a failed activation costs nothing
			// and spawns no EMP.
			this.m_PowerGenerator.RemovePower(GlobalDefines.STRUCTURE_SPACE_STATION_EMP_POWER_COST);
			FXManager.SpawnEMP(base.transform.position);
		}
	}

	public bool HasEnoughPowerForEMP()
	{
		return this.m_PowerGenerator.GetPower() >= GlobalDefines.STRUCTURE_SPACE_STATION_EMP_POWER_COST;
	}

	public void ActivateNova()
	{
		if (this.HasEnoughPowerForNova())
		{
			this.m_PowerGenerator.RemovePower(GlobalDefines.STRUCTURE_SPACE_STATION_NOVA_POWER_COST);
			FXManager.SpawnNova(base.transform.position);
		}
	}

	public bool HasEnoughPowerForNova()
	{
		return this.m_PowerGenerator.GetPower() >= GlobalDefines.STRUCTURE_SPACE_STATION_NOVA_POWER_COST;
	}

	public void ActivateBoostEnergyCharge()
	{
		// Only an activation with no boost running multiplies the speed; activating during a boost
		// only extends its time, so the multiplier never stacks.
		if (this.m_BoostEnergyChargeTimer <= 0f)
		{
			if (this.m_PowerGenerator)
			{
				this.m_PowerGenerator.SetPowerGenSpeed(this.m_PowerGenerator.GetPowerGenSpeed() * GlobalDefines.GEM_BOOST_STATION_ENERGY_CHARGE_MULTI);
			}
			if (this.m_BoostEnergyChargeFX == null)
			{
				this.m_BoostEnergyChargeFX = FXManager.SpawnPowerBoostFX(base.transform.position);
				if (this.m_BoostEnergyChargeFX)
				{
					this.m_BoostEnergyChargeFX.transform.SetParent(base.transform);
				}
			}
		}
		// The duration is added rather than set, so repeated activations extend the remaining
		// boost time.
		this.m_BoostEnergyChargeTimer += GlobalDefines.GEM_BOOST_STATION_ENERGY_CHARGE_DURATION;
	}

	public override bool ActivateEndOfLevelWarp(bool spawnDefaultWarp = false)
	{
		// Whatever argument is passed, the base is always called with false, and the station
		// spawns its own warp effect instead.
		if (base.ActivateEndOfLevelWarp(false))
		{
			FXManager.SpawnStationWarpFX(base.transform.position);
			if (this.m_PowerNode)
			{
				UnityEngine.Object.Destroy(this.m_PowerNode);
			}
			return true;
		}
		return false;
	}

	private Refinery m_Refinery;

	protected float m_BoostEnergyChargeTimer;

	protected GameObject m_BoostEnergyChargeFX;

	protected float m_LastHealth;
}
