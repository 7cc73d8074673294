using System;
using UnityEngine;

/// <summary>
/// A pooled muzzle flash that follows the shooter's muzzle for a moment, then goes back to the pool.
/// </summary>
public class MuzzleFlashFX : MonoBehaviour
{
	public float m_LifeTime = 0.1f;

	protected GameObject m_Parent;
	protected Vector3 m_LocalOffset;
	protected float m_Timer;

	////
	//// General Unity callbacks
	////
	void OnEnable()
	{
		m_Timer = m_LifeTime;
	}

	void LateUpdate()
	{
		if (m_Parent)
		{
			transform.position = m_Parent.transform.TransformPoint(m_LocalOffset);
		}
		m_Timer -= Time.deltaTime;
		if (m_Timer <= 0f)
		{
			m_Parent = null;
			ObjectPoolManager.DespawnObject(gameObject);
		}
	}

	////
	//// External functions
	////
	/// <summary>
	/// Follows parent at localOffset (in the parent's space) for its lifetime.
	/// </summary>
	public void SetManualParent(GameObject parent, Vector3 localOffset)
	{
		m_Parent = parent;
		m_LocalOffset = localOffset;
		m_Timer = m_LifeTime;
		if (m_Parent)
		{
			transform.position = m_Parent.transform.TransformPoint(m_LocalOffset);
		}
	}
}
