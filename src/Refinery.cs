using System;
using UnityEngine;

/// <summary>
/// Sends crystal carriers to miners that call for one; each brings its load back here into the
/// player's crystal. The station has one; Refinery structures add more carriers.
/// </summary>
public class Refinery : MonoBehaviour
{
	public int m_MaxCarriers = 2;
	public float m_CarrierSpeed = 8f;
	public float m_CarrierCapacity = 60f;
	/// <summary>
	/// Optional look of a carrier; a blank object is used without it.
	/// </summary>
	public GameObject m_CarrierPrefab;

	protected int m_CarriersOut;
	protected StructureController m_Structure;

	////
	//// General Unity callbacks
	////
	void Awake()
	{
		m_Structure = GetComponent<StructureController>();
	}

	////
	//// External functions
	////
	public void AddMaxCarriers(int num)
	{
		m_MaxCarriers += num;
	}

	public int GetMaxCarriers()
	{
		return m_MaxCarriers;
	}

	public bool HasFreeCarrier()
	{
		return m_CarriersOut < m_MaxCarriers && (m_Structure == null || m_Structure.IsOperational());
	}

	/// <summary>
	/// Starts a carrier toward the miner. False when none is free.
	/// </summary>
	public bool SendCarrier(Miner miner)
	{
		if (!HasFreeCarrier() || miner == null)
		{
			return false;
		}
		GameObject carrierObject;
		if (m_CarrierPrefab)
		{
			carrierObject = Instantiate(m_CarrierPrefab, transform.position, Quaternion.identity);
		}
		else
		{
			carrierObject = new GameObject("CrystalCarrier");
			carrierObject.transform.position = transform.position;
		}
		CrystalCarrier carrier = carrierObject.GetComponent<CrystalCarrier>();
		if (carrier == null)
		{
			carrier = carrierObject.AddComponent<CrystalCarrier>();
		}
		carrier.Init(this, miner, m_CarrierSpeed, m_CarrierCapacity);
		m_CarriersOut++;
		return true;
	}

	/// <summary>
	/// A carrier is back (or lost); its crystal goes to the player.
	/// </summary>
	public void CarrierReturned(float crystal)
	{
		m_CarriersOut = Mathf.Max(m_CarriersOut - 1, 0);
		if (crystal > 0f)
		{
			PlayerManager.AddCrystal(crystal);
		}
	}

	/// <summary>
	/// The nearest refinery that can send a carrier now, or null.
	/// </summary>
	public static Refinery FindRefineryWithFreeCarrier(Vector3 pos)
	{
		Refinery best = null;
		float bestDist = float.MaxValue;
		foreach (Refinery refinery in FindObjectsOfType<Refinery>())
		{
			if (refinery && refinery.HasFreeCarrier())
			{
				float dist = (refinery.transform.position - pos).sqrMagnitude;
				if (dist < bestDist)
				{
					best = refinery;
					bestDist = dist;
				}
			}
		}
		return best;
	}
}
