using System;
using UnityEngine;

/// <summary>
/// Base of every unit, structure and shot. It holds the main targeting, the EMP stun and the kill
/// that ends the object (through its DeathSequence when it has one).
/// </summary>
public class ObjectController : MonoBehaviour
{
	/// <summary>
	/// The targeting that weapons and shots of this object ask for a target. Taken from this object
	/// in Awake when the inspector leaves it empty.
	/// </summary>
	public Targeting m_MainTargeting;

	/// <summary>
	/// Shown while the player has this object selected (optional).
	/// </summary>
	public GameObject m_SelectionObject;

	protected bool m_bKilled;
	protected float m_EMPTimer;
	protected GameObject m_EMPStunFX;

	////
	//// General Unity callbacks
	////
	public virtual void Awake()
	{
		if (m_MainTargeting == null)
		{
			m_MainTargeting = GetComponent<Targeting>();
		}
		if (m_SelectionObject)
		{
			m_SelectionObject.SetActive(false);
		}
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (m_EMPTimer > 0f)
		{
			m_EMPTimer -= Time.deltaTime;
			if (m_EMPTimer <= 0f)
			{
				m_EMPTimer = 0f;
				if (m_EMPStunFX)
				{
					Destroy(m_EMPStunFX);
					m_EMPStunFX = null;
				}
			}
		}
	}

	////
	//// External functions
	////
	public virtual void UserSelect(bool bSelected)
	{
		if (m_SelectionObject)
		{
			m_SelectionObject.SetActive(bSelected);
		}
	}

	/// <summary>
	/// Ends the object: an explosion, then its DeathSequence plays out, or it is destroyed at once.
	/// A second call does nothing.
	/// </summary>
	public virtual void Kill()
	{
		if (m_bKilled)
		{
			return;
		}
		m_bKilled = true;
		FXManager.SpawnExplosion(transform.position, 1f);
		DeathSequence death = GetComponent<DeathSequence>();
		if (death)
		{
			death.StartDeathSequence();
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public bool IsKilled()
	{
		return m_bKilled;
	}

	/// <summary>
	/// Stuns the object for empTime seconds. A longer stun already running is kept.
	/// </summary>
	public virtual void EMP(float empTime)
	{
		if (m_bKilled || empTime <= m_EMPTimer)
		{
			return;
		}
		if (m_EMPTimer <= 0f && m_EMPStunFX == null)
		{
			m_EMPStunFX = FXManager.SpawnEMPStunFX(transform.position, 2f);
			if (m_EMPStunFX)
			{
				m_EMPStunFX.transform.SetParent(transform);
			}
		}
		m_EMPTimer = empTime;
	}

	public bool IsEMPStunned()
	{
		return m_EMPTimer > 0f;
	}

	/// <summary>
	/// False while stunned, dying or killed: the object neither moves nor fires.
	/// </summary>
	public virtual bool IsActiveUnit()
	{
		return !m_bKilled && m_EMPTimer <= 0f;
	}
}
