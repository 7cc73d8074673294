using System;
using UnityEngine;

/// <summary>
/// Generates power over time up to its maximum while its structure works. Construction and the
/// station's abilities take power from it.
/// </summary>
public class PowerGenerator : MonoBehaviour
{
	/// <summary>
	/// Power per second.
	/// </summary>
	public float m_PowerGenSpeed = 2f;
	public float m_PowerMax = 100f;
	/// <summary>
	/// Share of the maximum held at the start.
	/// </summary>
	public float m_StartPowerCoef = 1f;

	protected float m_Power = -1f;
	protected StructureController m_Structure;

	////
	//// General Unity callbacks
	////
	void Awake()
	{
		m_Structure = GetComponent<StructureController>();
	}

	void Start()
	{
		if (m_Power < 0f)
		{
			m_Power = m_PowerMax * m_StartPowerCoef;
		}
	}

	void Update()
	{
		if (m_Power < 0f || (m_Structure && !m_Structure.IsOperational()))
		{
			return;
		}
		m_Power = Mathf.Min(m_Power + m_PowerGenSpeed * Time.deltaTime, m_PowerMax);
	}

	////
	//// External functions
	////
	public float GetPower()
	{
		return Mathf.Max(m_Power, 0f);
	}

	public void RemovePower(float power)
	{
		m_Power = Mathf.Max(GetPower() - power, 0f);
	}

	public float GetPowerGenSpeed()
	{
		return m_PowerGenSpeed;
	}

	public void SetPowerGenSpeed(float speed)
	{
		m_PowerGenSpeed = speed;
	}

	public float GetPowerMax()
	{
		return m_PowerMax;
	}

	public void SetPowerMax(float powerMax)
	{
		m_PowerMax = powerMax;
	}

	/// <summary>
	/// Takes up to amount from the working generators (the fullest first) and returns what it got.
	/// </summary>
	public static float DrawPower(float amount)
	{
		float taken = 0f;
		PowerGenerator[] generators = ObjectCacheManager.GetPowerGenerators();
		while (taken < amount)
		{
			PowerGenerator best = null;
			foreach (PowerGenerator gen in generators)
			{
				if (gen && gen.GetPower() > 0f && (gen.m_Structure == null || gen.m_Structure.IsOperational())
					&& (best == null || gen.GetPower() > best.GetPower()))
				{
					best = gen;
				}
			}
			if (best == null)
			{
				break;
			}
			float take = Mathf.Min(best.GetPower(), amount - taken);
			best.RemovePower(take);
			taken += take;
		}
		return taken;
	}
}
