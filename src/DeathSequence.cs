using System;
using UnityEngine;

/// <summary>
/// Lets a dying object play out (smoke, then a last explosion) before it is destroyed. Weapons and
/// targeting ignore an object while its sequence is active.
/// </summary>
public class DeathSequence : MonoBehaviour
{
	public float m_Duration = 1.5f;

	protected bool m_bActive;
	protected float m_Timer;
	protected GameObject m_SmokeFX;

	////
	//// General Unity callbacks
	////
	void Update()
	{
		if (m_bActive)
		{
			m_Timer -= Time.deltaTime;
			if (m_SmokeFX)
			{
				m_SmokeFX.transform.position = transform.position;
			}
			if (m_Timer <= 0f)
			{
				FXManager.SpawnExplosion(transform.position, 1f);
				if (m_SmokeFX)
				{
					ObjectPoolManager.DespawnObject(m_SmokeFX);
					m_SmokeFX = null;
				}
				Destroy(gameObject);
			}
		}
	}

	////
	//// External functions
	////
	public void StartDeathSequence()
	{
		if (m_bActive)
		{
			return;
		}
		m_bActive = true;
		m_Timer = m_Duration;
		m_SmokeFX = FXManager.SpawnSmokeTrailFX(transform.position);
	}

	public bool IsDeathSequenceActive()
	{
		return m_bActive;
	}
}
