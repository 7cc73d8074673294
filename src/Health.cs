using System;
using UnityEngine;

/// <summary>
/// Hit points of a unit or structure. Negative changes are damage; at zero the owner's Kill runs.
/// A health bar follows the object once it has been hurt.
/// </summary>
public class Health : MonoBehaviour
{
	public float m_HealthMax = 100f;

	/// <summary>
	/// Height of the health bar above the object, in world units.
	/// </summary>
	public float m_BarOffset = 2f;

	protected float m_Health = -1f;
	protected float m_IncomingDamage;
	protected float m_IncomingDamageTimer;
	protected float m_InvulnerableTimer;
	protected GameObject m_InvulnerableFX;
	protected UIBar m_UIBar;
	protected bool m_bDead;

	// Incoming damage that has not landed within this time is forgotten.
	protected const float INCOMING_DAMAGE_FORGET_TIME = 3f;

	////
	//// General Unity callbacks
	////
	void Awake()
	{
		if (m_Health < 0f)
		{
			m_Health = m_HealthMax;
		}
	}

	void Update()
	{
		if (m_IncomingDamageTimer > 0f)
		{
			m_IncomingDamageTimer -= Time.deltaTime;
			if (m_IncomingDamageTimer <= 0f)
			{
				m_IncomingDamage = 0f;
			}
		}
		if (m_InvulnerableTimer > 0f)
		{
			m_InvulnerableTimer -= Time.deltaTime;
			if (m_InvulnerableTimer <= 0f)
			{
				m_InvulnerableTimer = 0f;
				if (m_InvulnerableFX)
				{
					Destroy(m_InvulnerableFX);
				}
			}
		}
	}

	////
	//// External functions
	////
	/// <summary>
	/// Adds delta to the health (negative for damage). Damage is ignored while invulnerable; at zero
	/// the owner's ObjectController.Kill runs, or the object is destroyed when it has none.
	/// </summary>
	public void ChangeHealth(float delta)
	{
		if (m_bDead || (delta < 0f && IsInvulnerable()))
		{
			return;
		}
		m_Health = Mathf.Clamp(m_Health + delta, 0f, m_HealthMax);
		if (delta < 0f)
		{
			m_IncomingDamage = Mathf.Max(0f, m_IncomingDamage + delta);
			ShowBar();
		}
		else if (m_UIBar)
		{
			m_UIBar.SetBarCoefNoDisplay(GetHealthCoef());
		}
		if (m_Health <= 0f)
		{
			m_bDead = true;
			ObjectController controller = GetComponent<ObjectController>();
			if (controller)
			{
				controller.Kill();
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}

	/// <summary>
	/// A shot on its way reports its damage here so targeting can skip targets already doomed.
	/// </summary>
	public void AddIncomingDamage(float damage)
	{
		m_IncomingDamage += damage;
		m_IncomingDamageTimer = INCOMING_DAMAGE_FORGET_TIME;
	}

	public bool IsGuaranteedToDie()
	{
		return m_IncomingDamage >= m_Health;
	}

	public float GetCurrentHealth()
	{
		return m_Health;
	}

	public float GetHealthMax()
	{
		return m_HealthMax;
	}

	/// <summary>
	/// Sets a new maximum. The current health keeps its share of the maximum.
	/// </summary>
	public void SetHealthMax(float healthMax)
	{
		float coef = (m_HealthMax > 0f && m_Health >= 0f) ? m_Health / m_HealthMax : 1f;
		m_HealthMax = healthMax;
		m_Health = healthMax * coef;
	}

	public void SetCurrentHealth(float health)
	{
		m_Health = Mathf.Clamp(health, 0f, m_HealthMax);
	}

	public float GetHealthCoef()
	{
		return (m_HealthMax > 0f) ? m_Health / m_HealthMax : 0f;
	}

	/// <summary>
	/// No damage is taken for the given number of seconds (the station's gem shield).
	/// </summary>
	public void SetInvulnerable(float time)
	{
		if (m_InvulnerableTimer <= 0f && m_InvulnerableFX == null)
		{
			m_InvulnerableFX = FXManager.SpawnStructureInvincibilityFX(transform);
		}
		m_InvulnerableTimer = Mathf.Max(m_InvulnerableTimer, time);
	}

	public bool IsInvulnerable()
	{
		return m_InvulnerableTimer > 0f;
	}

	////
	//// Helper functions
	////
	protected void ShowBar()
	{
		if (m_UIBar == null)
		{
			m_UIBar = gameObject.AddComponent<UIBar>();
			m_UIBar.SetBarType(UIBar.Type.Normal);
			m_UIBar.SetAnchorObject(transform);
			m_UIBar.SetOffset(new Vector3(0f, m_BarOffset, 0f));
		}
		m_UIBar.SetBarCoef(GetHealthCoef());
	}
}
