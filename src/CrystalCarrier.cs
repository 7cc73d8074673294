/*
 * Flies the carrier to its miner, takes up to its capacity there, flies back and delivers, then
 * destroys itself. A vanished miner sends it back empty, and a vanished refinery makes it deliver
 * at once to the player's crystals.
 */
using System;
using UnityEngine;

/// <summary>
/// A refinery's carrier: flies to a miner, takes its load and flies back to deliver it.
/// </summary>
public class CrystalCarrier : MonoBehaviour
{
	protected Refinery m_Refinery;
	protected Miner m_Miner;
	protected float m_Speed;
	protected float m_Capacity;
	protected float m_Load;
	protected bool m_bReturning;
	protected Vector3 m_HomePos;

	////
	//// General Unity callbacks
	////
	void Update()
	{
		if (m_Refinery)
		{
			m_HomePos = m_Refinery.transform.position;
		}
		if (!m_bReturning)
		{
			if (m_Miner == null)
			{
				m_bReturning = true;
				return;
			}
			if (MoveTo(m_Miner.transform.position))
			{
				m_Load = m_Miner.TakeLoad(m_Capacity);
				m_Miner.CarrierDone();
				m_bReturning = true;
			}
		}
		else if (m_Refinery == null || MoveTo(m_HomePos))
		{
			Deliver();
		}
	}

	void OnDestroy()
	{
		// CarrierDone is sent here only while outbound, because Update already sends it at pickup;
		// this keeps it to once per carrier.
		if (m_Miner && !m_bReturning)
		{
			m_Miner.CarrierDone();
		}
	}

	////
	//// External functions
	////
	public void Init(Refinery refinery, Miner miner, float speed, float capacity)
	{
		m_Refinery = refinery;
		m_Miner = miner;
		m_Speed = speed;
		m_Capacity = capacity;
		m_HomePos = refinery.transform.position;
	}

	////
	//// Helper functions
	////
	protected bool MoveTo(Vector3 target)
	{
		transform.position = Vector3.MoveTowards(transform.position, target, m_Speed * Time.deltaTime);
		// MoveTowards lands exactly on the target once it is within one step, so this equality
		// test is what ends each leg.
		return transform.position == target;
	}

	protected void Deliver()
	{
		if (m_Refinery)
		{
			m_Refinery.CarrierReturned(m_Load);
		}
		else
		{
			PlayerManager.AddCrystal(m_Load);
		}
		m_Load = 0f;
		m_Miner = null;
		Destroy(gameObject);
	}
}
