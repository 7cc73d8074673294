/*
 * Base for weapon shots. It tracks a parent and a target object and refreshes their world
 * positions for subclasses each time they are set and each frame. The parent position is a local
 * offset transformed by the parent. The target position adds a random offset sized by the target's
 * collider. Start derives damage per second from damage and lifetime and can register incoming
 * damage on the target's Health. Update drops a parent or target that is inactive or dying,
 * refills the target from m_MainTargeting, and counts the lifetime down to the expiry marker -1.
 */
using System;
using UnityEngine;

public class WeaponController : ObjectController
{
	public override void Start()
	{
		base.Start();
		if (this.m_LifeTime > 0f)
		{
			// For example, 10 damage over a 2 second lifetime gives 5 per second.
			this.m_DPS = this.m_Damage / this.m_LifeTime;
		}
		this.UpdateParentPos();
		this.UpdateTargetPos();
		// Incoming damage is registered for single-target shots, and for area shots only when
		// forced through SetForceAddGuaranteedDamage.
		if (((this.m_bForceAddGuaranteedDamage || this.m_DamageRange == 0f) && this.m_Target != null) && this.m_Target.GetComponent<Health>())
		{
			this.m_Target.GetComponent<Health>().AddIncomingDamage(this.m_Damage);
		}
	}

	public override void Update()
	{
		base.Update();
		this.CheckForObjectValidity(ref this.m_Parent);
		this.CheckForObjectValidity(ref this.m_Target);
		// A lost target is replaced by the current target of m_MainTargeting when that reference
		// is set.
		if (this.m_Target == null && this.m_MainTargeting != null)
		{
			this.m_Target = this.m_MainTargeting.GetCurrentTarget();
		}
		this.UpdateParentPos();
		this.UpdateTargetPos();
		if (this.m_LifeTime > 0f)
		{
			this.m_LifeTime -= Time.deltaTime;
			if (this.m_LifeTime <= 0f)
			{
				// -1 marks an expired lifetime, which subclasses test for.
				this.m_LifeTime = -1f;
			}
		}
	}

	public void SetDamage(float damage)
	{
		this.m_Damage = damage;
	}

	public void SetDamageRange(float range)
	{
		this.m_DamageRange = range;
	}

	public void SetDamageRangeLayers(string[] layers)
	{
		this.m_DamageRangeLayers = layers;
	}

	public void SetLifetime(float lifetime)
	{
		this.m_LifeTime = lifetime;
	}

	public void SetTarget(GameObject target)
	{
		if (this.m_Target != target)
		{
			this.m_Target = target;
			if (this.m_Target)
			{
				float offsetRange = 1f;
				Collider targetCollider = this.m_Target.GetComponent<Collider>();
				if (targetCollider)
				{
					// The offset on each axis spans half the collider's x size times the
					// multiplier; without a collider it spans minus 1 to 1.
					offsetRange = targetCollider.bounds.size.x / 2f * GlobalDefines.WEAPON_TARGET_VISUAL_OFFSET_BOUNDS_MULTI;
				}
				this.m_TargetPosOffset.Set(UnityEngine.Random.Range(-offsetRange, offsetRange), UnityEngine.Random.Range(-offsetRange, offsetRange), UnityEngine.Random.Range(-offsetRange, offsetRange));
			}
		}
		// This runs even when the target is unchanged, so the stored position is always refreshed.
		this.UpdateTargetPos();
	}

	public void SetForceAddGuaranteedDamage(bool bForce)
	{
		this.m_bForceAddGuaranteedDamage = bForce;
	}

	public void SetParent(GameObject parent, Vector3 parentLocalOffset)
	{
		this.m_Parent = parent;
		this.m_ParentLocalOffset = parentLocalOffset;
		this.UpdateParentPos();
	}

	protected void UpdateTargetPos()
	{
		if (this.m_Target)
		{
			this.m_TargetPos = this.m_Target.transform.position + this.m_TargetPosOffset;
		}
	}

	protected void UpdateParentPos()
	{
		if (this.m_Parent)
		{
			this.m_ParentPos = this.m_Parent.transform.TransformPoint(this.m_ParentLocalOffset);
		}
	}

	private void CheckForObjectValidity(ref GameObject obj)
	{
		if (obj != null)
		{
			// Inactive objects count as gone, as do objects whose death sequence is running.
			if (!obj.activeSelf)
			{
				obj = null;
				return;
			}
			DeathSequence deathSequence = obj.GetComponent<DeathSequence>();
			if (deathSequence && deathSequence.IsDeathSequenceActive())
			{
				obj = null;
			}
		}
	}

	public string[] m_DamageRangeLayers = new string[]
	{
		"Enemy",
		"SmallEnemy"
	};

	public float m_DamageRange;

	protected GameObject m_Target;

	protected Vector3 m_TargetPos;

	protected Vector3 m_TargetPosOffset;

	protected GameObject m_Parent;

	protected Vector3 m_ParentPos;

	protected Vector3 m_ParentLocalOffset;

	protected float m_Damage = 1f;

	protected float m_LifeTime = -1f;

	protected float m_DPS;

	protected bool m_bForceAddGuaranteedDamage;
}
