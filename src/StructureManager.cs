/*
 * Gives static access to the player's structures in the current level. The last manager to run
 * Awake holds the two power percentages and serves as the structures' parent transform. Every
 * accessor falls back to a default (100 percent, null or 0) when no manager exists. The space
 * station is found by its object name and cached in a static, which is looked up again whenever it
 * reads as null. A gem purchase removes the gems and saves persistent data before its effect
 * applies, and does nothing when SpaceGemsRemove refuses.
 */
using UnityEngine;

/// <summary>
/// Per-level owner of the player's structures: their parent transform (this object), the power
/// split between construction and miners, the gem-bought invulnerability, and the space station's
/// abilities, vitals and end-of-level warp.
/// </summary>
public class StructureManager : MonoBehaviour
{
	protected static StructureManager m_Instance = null;

	protected static StructureSpaceStationController m_SpaceStation = null;

	protected float m_ConstructionPercentage = 100.0f;
	protected float m_MinersPercentage = 100.0f;

	////
	//// General Unity callbacks
	////
	void Awake()
	{
		m_Instance = this;
	}

	void OnDestroy()
	{
		// A newer manager's Awake has already replaced the instance, so the old one's destruction
		// must not clear it.
		if (m_Instance == this)
		{
			m_Instance = null;
		}
	}

	////
	//// Power split
	////
	public static float ConstructionGetEnabledPercentage()
	{
		return m_Instance ? m_Instance.m_ConstructionPercentage : 100.0f;
	}

	public static void ConstructionSetEnabledPercentage(int percent)
	{
		if (m_Instance)
		{
			// The int Clamp keeps the value within 0..100, so 130 is stored as 100 and -5 as 0;
			// without a manager the call is dropped.
			m_Instance.m_ConstructionPercentage = Mathf.Clamp(percent, 0, 100);
		}
	}

	public static float MinersGetEnabledPercentage()
	{
		return m_Instance ? m_Instance.m_MinersPercentage : 100.0f;
	}

	public static void MinersSetEnabledPercentage(int percent)
	{
		if (m_Instance)
		{
			m_Instance.m_MinersPercentage = Mathf.Clamp(percent, 0, 100);
		}
	}

	////
	//// Structures
	////
	public static Transform GetStructureParentTransform()
	{
		return m_Instance ? m_Instance.transform : null;
	}

	/// <summary>
	/// Miners whose asteroid is used up.
	/// </summary>
	public static int MinersGetNumFinished()
	{
		int count = 0;
		foreach (Miner miner in ObjectCacheManager.GetMiners())
		{
			// A miner that reads as null because it was destroyed is skipped.
			if (miner && miner.IsFinished())
			{
				count++;
			}
		}
		return count;
	}

	public static void MinersSellAllFinished()
	{
		foreach (Miner miner in ObjectCacheManager.GetMiners())
		{
			if (miner && miner.IsFinished())
			{
				StructureController controller = miner.GetComponent<StructureController>();
				// A finished miner with no StructureController, or one whose CanSell refuses, is
				// left in place.
				if (controller && controller.CanSell())
				{
					controller.Sell();
				}
			}
		}
	}

	/// <summary>
	/// Costs GlobalDefines.GEM_INVULNERABILITY_COST gems: every friendly structure takes no damage
	/// for GlobalDefines.GEM_INVULNERABILITY_DURATION seconds.
	/// </summary>
	public static void ActivateStructureInvulnerability()
	{
		if (m_Instance == null)
		{
			return;
		}

		PersistentData data = PersistentDataManager.GetData();
		if (data.SpaceGemsRemove(GlobalDefines.GEM_INVULNERABILITY_COST))
		{
			PersistentDataManager.Save();

			// Only structures on the Friendly layer are covered; any other StructureController
			// found is skipped, whatever its Health.
			int friendlyLayer = LayerMask.NameToLayer("Friendly");
			foreach (StructureController structure in Object.FindObjectsOfType<StructureController>())
			{
				Health health = structure.GetComponent<Health>();
				if (health && structure.gameObject.layer == friendlyLayer)
				{
					health.SetInvulnerable(GlobalDefines.GEM_INVULNERABILITY_DURATION);
				}
			}
		}
	}

	////
	//// Space station
	////
	public static StructureSpaceStationController GetSpaceStation()
	{
		// Looked up again after a scene change or the station's destruction.
		if (m_SpaceStation == null)
		{
			GameObject stationObject = GameObject.Find("SpaceStation");
			// GameObject.Find returns only an active object, so a missing or inactive station
			// leaves null cached and the search repeats on the next call.
			m_SpaceStation = (stationObject != null) ? stationObject.GetComponent<StructureSpaceStationController>() : null;
		}
		return m_SpaceStation;
	}

	public static float SpaceStationGetHealthCoef()
	{
		StructureSpaceStationController station = GetSpaceStation();
		if (station)
		{
			Health health = station.GetComponent<Health>();
			if (health && health.GetHealthMax() > 0.0f)
			{
				// A ratio above 1 is clamped, and 30 of 120 gives 0.25; a missing station or
				// Health, or a maximum of zero or less, gives 0 and avoids a division by zero.
				return Mathf.Clamp01(health.GetCurrentHealth() / health.GetHealthMax());
			}
		}
		return 0.0f;
	}

	public static float SpaceStationGetPowerCoef()
	{
		StructureSpaceStationController station = GetSpaceStation();
		if (station)
		{
			PowerGenerator power = station.GetComponent<PowerGenerator>();
			if (power && power.GetPowerMax() > 0.0f)
			{
				// Same scheme as health: a power of 50 out of 200 gives 0.25, and a zero maximum
				// gives 0.
				return Mathf.Clamp01(power.GetPower() / power.GetPowerMax());
			}
		}
		return 0.0f;
	}

	public static void SpaceStationActivateEMP()
	{
		StructureSpaceStationController station = GetSpaceStation();
		if (station)
		{
			station.ActivateEMP();
		}
	}

	public static bool SpaceStationHasEnoughPowerForEMP()
	{
		StructureSpaceStationController station = GetSpaceStation();
		// A missing station counts as not having enough power.
		return station && station.HasEnoughPowerForEMP();
	}

	public static void SpaceStationActivateNova()
	{
		StructureSpaceStationController station = GetSpaceStation();
		if (station)
		{
			station.ActivateNova();
		}
	}

	public static bool SpaceStationHasEnoughPowerForNova()
	{
		StructureSpaceStationController station = GetSpaceStation();
		return station && station.HasEnoughPowerForNova();
	}

	/// <summary>
	/// Costs GlobalDefines.GEM_BOOST_STATION_ENERGY_CHARGE_COST gems; the station charges power
	/// three times as fast for 30 seconds.
	/// </summary>
	public static void SpaceStationBoostEnergyCharge()
	{
		StructureSpaceStationController station = GetSpaceStation();
		// With no station, no gems are spent.
		if (station)
		{
			PersistentData data = PersistentDataManager.GetData();
			if (data.SpaceGemsRemove(GlobalDefines.GEM_BOOST_STATION_ENERGY_CHARGE_COST))
			{
				PersistentDataManager.Save();

				station.ActivateBoostEnergyCharge();
			}
		}
	}

	public static void SpaceStationActivateEndOfLevelWarp()
	{
		StructureSpaceStationController station = GetSpaceStation();
		if (station)
		{
			station.ActivateEndOfLevelWarp();
		}
	}
}
