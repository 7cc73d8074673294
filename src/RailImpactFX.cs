using System;
using UnityEngine;

/// <summary>
/// A pooled railgun impact that sprays along the shot's direction, then goes back to the pool.
/// </summary>
public class RailImpactFX : MonoBehaviour
{
	public float m_LifeTime = 0.5f;

	protected float m_Timer;

	////
	//// General Unity callbacks
	////
	void OnEnable()
	{
		m_Timer = m_LifeTime;
	}

	void Update()
	{
		m_Timer -= Time.deltaTime;
		if (m_Timer <= 0f)
		{
			ObjectPoolManager.DespawnObject(gameObject);
		}
	}

	////
	//// External functions
	////
	public void SetDir(Vector3 dir)
	{
		if (dir.sqrMagnitude > 0f)
		{
			transform.rotation = Quaternion.LookRotation(dir, Vector3.back);
		}
		m_Timer = m_LifeTime;
	}
}
