using System;
using UnityEngine;

/// <summary>
/// Fires its shot prefab (a ProjectileController or a WeaponBeamController) at the target of its
/// targeting, at its fire rate. The shot's own code deals the damage.
/// </summary>
public class Weapon : MonoBehaviour
{
	public GameObject m_ShotPrefab;
	public float m_ShotDamage = 5f;
	/// <summary>
	/// Shots per second.
	/// </summary>
	public float m_FireRate = 1f;
	/// <summary>
	/// Above 0 the shot damages everything on m_DamageRangeLayers within this radius.
	/// </summary>
	public float m_DamageRange;
	public string[] m_DamageRangeLayers;
	/// <summary>
	/// Beams: seconds the damage is spread over (-1 deals it all at once).
	/// </summary>
	public float m_ShotLifetime = -1f;
	/// <summary>
	/// Where the shot leaves, in this object's local space.
	/// </summary>
	public Vector3 m_MuzzleOffset = Vector3.zero;
	/// <summary>
	/// Taken from this object, then from its owner, when left empty.
	/// </summary>
	public Targeting m_Targeting;

	protected float m_FireTimer;
	protected ObjectController m_Owner;
	protected StructureController m_OwnerStructure;

	////
	//// General Unity callbacks
	////
	void Start()
	{
		m_Owner = GetComponent<ObjectController>();
		if (m_Owner == null && transform.parent)
		{
			m_Owner = transform.parent.GetComponent<ObjectController>();
		}
		m_OwnerStructure = m_Owner as StructureController;
		if (m_Targeting == null)
		{
			m_Targeting = GetComponent<Targeting>();
		}
		if (m_Targeting == null && m_Owner)
		{
			m_Targeting = m_Owner.m_MainTargeting;
		}
		m_FireTimer = UnityEngine.Random.Range(0f, GetFireInterval());
	}

	void Update()
	{
		if (m_FireTimer > 0f)
		{
			m_FireTimer -= Time.deltaTime;
		}
		if (m_FireTimer > 0f || m_ShotPrefab == null || m_Targeting == null || !CanFire())
		{
			return;
		}
		GameObject target = m_Targeting.GetCurrentTarget();
		if (target)
		{
			Fire(target);
			m_FireTimer = GetFireInterval();
		}
	}

	////
	//// External functions
	////
	public float GetShotDamage()
	{
		return m_ShotDamage;
	}

	public void SetShotDamage(float damage)
	{
		m_ShotDamage = damage;
	}

	public void Fire(GameObject target)
	{
		Vector3 pos = transform.TransformPoint(m_MuzzleOffset);
		GameObject shot = ObjectPoolManager.SpawnObject(m_ShotPrefab, pos, Quaternion.identity);
		if (shot == null)
		{
			shot = Instantiate(m_ShotPrefab, pos, Quaternion.identity);
		}
		WeaponController controller = shot.GetComponent<WeaponController>();
		if (controller == null)
		{
			return;
		}
		controller.m_MainTargeting = m_Targeting;
		controller.SetDamage(m_ShotDamage);
		controller.SetDamageRange(m_DamageRange);
		if (m_DamageRangeLayers != null && m_DamageRangeLayers.Length > 0)
		{
			controller.SetDamageRangeLayers(m_DamageRangeLayers);
		}
		controller.SetLifetime(m_ShotLifetime);
		controller.SetParent(gameObject, m_MuzzleOffset);
		controller.SetTarget(target);
		// A pooled projectile used before gets its Start again here; a new one waits for Unity's.
		ProjectileController projectile = controller as ProjectileController;
		if (projectile)
		{
			projectile.InitReady();
		}
	}

	////
	//// Helper functions
	////
	protected float GetFireInterval()
	{
		return (m_FireRate > 0f) ? 1f / m_FireRate : 1f;
	}

	/// <summary>
	/// Structures fire only once built; no owner fires while stunned, dying or warped away.
	/// </summary>
	protected bool CanFire()
	{
		if (m_OwnerStructure)
		{
			return m_OwnerStructure.IsOperational();
		}
		if (m_Owner)
		{
			return m_Owner.IsActiveUnit();
		}
		return true;
	}
}
