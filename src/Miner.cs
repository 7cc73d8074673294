using System;
using UnityEngine;

/// <summary>
/// Mines the nearest asteroid in range at a speed that StructureManager's miner split scales, and
/// keeps the load until a carrier from a Refinery (the station has one) takes it to the player.
/// A miner with no crystal left in range is finished.
/// </summary>
public class Miner : MonoBehaviour
{
	public float m_MiningRange = 8f;
	/// <summary>
	/// Crystal per second at a full split.
	/// </summary>
	public float m_MiningSpeed = 4f;
	public float m_MaxLoad = 60f;
	/// <summary>
	/// A carrier is called once the load reaches this.
	/// </summary>
	public float m_CarrierCallLoad = 20f;
	/// <summary>
	/// Upgrades multiply the mining speed by this.
	/// </summary>
	public float m_SpeedCoef = 1f;

	protected float m_Load;
	protected CrystalStore m_Asteroid;
	protected bool m_bFinished;
	protected float m_SearchTimer;
	protected bool m_bCarrierOnWay;
	protected StructureController m_Structure;

	protected const float SEARCH_TIME = 1f;

	////
	//// General Unity callbacks
	////
	void Awake()
	{
		m_Structure = GetComponent<StructureController>();
	}

	void Update()
	{
		if (m_Structure && !m_Structure.IsOperational())
		{
			return;
		}
		if (m_Asteroid == null || m_Asteroid.IsEmpty())
		{
			m_Asteroid = null;
			m_SearchTimer -= Time.deltaTime;
			if (m_SearchTimer <= 0f)
			{
				m_SearchTimer = SEARCH_TIME;
				m_Asteroid = FindAsteroid();
				m_bFinished = m_Asteroid == null;
			}
		}
		if (m_Asteroid)
		{
			float share = StructureManager.MinersGetEnabledPercentage() / 100f;
			float amount = Mathf.Min(m_MiningSpeed * m_SpeedCoef * share * Time.deltaTime, m_MaxLoad - m_Load);
			if (amount > 0f)
			{
				m_Load += m_Asteroid.MineCrystal(amount);
			}
		}
		if (m_Load >= m_CarrierCallLoad && !m_bCarrierOnWay)
		{
			CallCarrier();
		}
	}

	////
	//// External functions
	////
	public float GetLoad()
	{
		return m_Load;
	}

	/// <summary>
	/// Hands over up to amount of the load (to a carrier).
	/// </summary>
	public float TakeLoad(float amount)
	{
		float taken = Mathf.Min(amount, m_Load);
		m_Load -= taken;
		return taken;
	}

	/// <summary>
	/// Told by the carrier once it has been here.
	/// </summary>
	public void CarrierDone()
	{
		m_bCarrierOnWay = false;
	}

	/// <summary>
	/// No asteroid with crystal is left in range.
	/// </summary>
	public bool IsFinished()
	{
		return m_bFinished;
	}

	public bool CanManualCallForCarrier()
	{
		return m_Load >= 1f && !m_bCarrierOnWay;
	}

	/// <summary>
	/// The player's call, before the load reaches m_CarrierCallLoad: a carrier is sent as for the
	/// miner's own call, and the crystal comes with it.
	/// </summary>
	public void ManualCallForCarrier()
	{
		if (CanManualCallForCarrier())
		{
			CallCarrier();
		}
	}

	////
	//// Helper functions
	////
	/// <summary>
	/// The nearest refinery (or station) with a free carrier sends one here.
	/// </summary>
	protected void CallCarrier()
	{
		Refinery refinery = Refinery.FindRefineryWithFreeCarrier(transform.position);
		if (refinery)
		{
			m_bCarrierOnWay = refinery.SendCarrier(this);
		}
	}

	protected CrystalStore FindAsteroid()
	{
		CrystalStore[] stores = FindObjectsOfType<CrystalStore>();
		CrystalStore best = null;
		float bestDist = float.MaxValue;
		foreach (CrystalStore store in stores)
		{
			if (store == null || store.IsEmpty())
			{
				continue;
			}
			// The range reaches the asteroid's surface.
			float reach = m_MiningRange + store.GetAsteroidSize() / 2f;
			float dist = (store.transform.position - transform.position).sqrMagnitude;
			if (dist <= reach * reach && dist < bestDist)
			{
				best = store;
				bestDist = dist;
			}
		}
		return best;
	}
}
