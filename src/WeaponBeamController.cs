/*
 * Draws a beam as a two-point line from the parent position to the target position, with optional
 * flares at both ends. A beam with a negative lifetime deals all its damage once in Start. A beam
 * with a positive lifetime deals damage per second each frame, and in FixedUpdate it pushes the
 * target's rigidbody along the beam. When the lifetime ends, or the target or parent is lost, the
 * line and flares fade over half a second and the object then destroys itself.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class WeaponBeamController : WeaponController
{
	public override void Start()
	{
		base.Start();
		if (this.m_FlareSize > 0f)
		{
			this.m_FlareParent = FXManager.SpawnFlareFX(base.transform);
			this.m_FlareTarget = FXManager.SpawnFlareFX(base.transform);
			this.m_FlareParent.SetColor(this.m_FlareColor);
			this.m_FlareParent.SetSize(this.m_FlareSize);
			this.m_FlareTarget.SetColor(this.m_FlareColor);
			this.m_FlareTarget.SetSize(this.m_FlareSize);
		}
		this.m_LineRenderer = base.GetComponent<LineRenderer>();
		this.UpdateBeamPositions();
		if (this.m_LifeTime < 0f)
		{
			// A negative lifetime marks an instant beam, so the whole damage is applied at once.
			this.ApplyDamage(this.m_Damage);
		}
		AudioManager.PlayManagedSFX(this.m_SFXType);
	}

	public override void Update()
	{
		if (this.m_Target == null || this.m_Parent == null)
		{
			// Losing either end ends the beam early and sends it into the fade branch below.
			this.m_LifeTime = -1f;
		}
		float damageTime = 0f;
		if (this.m_LifeTime > 0f)
		{
			damageTime = Time.deltaTime;
			// This is measured before base.Update subtracts the frame time, and the last partial
			// frame is clamped to the time left. With 0.01 seconds left and a 0.016 second frame,
			// only 0.01 times DPS is dealt, so the total stays near m_Damage.
			if (this.m_LifeTime < Time.deltaTime)
			{
				damageTime = this.m_LifeTime;
			}
		}
		base.Update();
		this.UpdateBeamPositions();
		if (damageTime > 0f && this.m_DPS > 0f)
		{
			this.ApplyDamage(damageTime * this.m_DPS);
		}
		if (this.m_LifeTime == -1f)
		{
			this.m_FadeTimer -= Time.deltaTime;
			if (this.m_FadeTimer > 0f)
			{
				Color color = Color.white;
				// Alpha falls linearly over FADE_TIME, so 0.25 seconds left gives 0.5.
				color.a = this.m_FadeTimer / FADE_TIME;
				this.m_LineRenderer.endColor = color;
				this.m_LineRenderer.startColor = color;
				if (this.m_FlareParent && this.m_FlareTarget)
				{
					// The flares keep their own color and have their alpha scaled by the same
					// fade.
					Color flareColor = new Color(this.m_FlareColor.r, this.m_FlareColor.g, this.m_FlareColor.b, this.m_FlareColor.a * color.a);
					this.m_FlareParent.SetColor(flareColor);
					this.m_FlareTarget.SetColor(flareColor);
					return;
				}
			}
			else
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}

	private void FixedUpdate()
	{
		if (this.m_PhysicsForce > 0f && this.m_LifeTime > 0f && this.m_Target)
		{
			Rigidbody targetBody = this.m_Target.GetComponent<Rigidbody>();
			if (targetBody)
			{
				// The force points along the beam, from the parent end toward the target end.
				Vector3 beamDir = this.m_TargetPos - this.m_ParentPos;
				targetBody.AddForceAtPosition(beamDir.normalized * this.m_PhysicsForce, this.m_TargetPos, ForceMode.Force);
			}
		}
	}

	protected void UpdateBeamPositions()
	{
		this.m_LineRenderer.SetPosition(0, this.m_ParentPos);
		this.m_LineRenderer.SetPosition(1, this.m_TargetPos);
		if (this.m_FlareParent)
		{
			this.m_FlareParent.transform.position = this.m_ParentPos;
		}
		if (this.m_FlareTarget)
		{
			this.m_FlareTarget.transform.position = this.m_TargetPos;
		}
	}

	protected void ApplyDamage(float Damage)
	{
		if (this.m_DamageRange > 0f)
		{
			Utils.ApplyDamageToTargetsInArea(this.m_TargetPos, this.m_DamageRange, Damage, LayerMask.GetMask(this.m_DamageRangeLayers), true);
			return;
		}
		Utils.ApplyDamageToTarget(this.m_Target, Damage);
	}

	public AudioManager.ManagedSFX m_SFXType = AudioManager.ManagedSFX.None;

	public float m_FlareSize;

	public float m_PhysicsForce = 5f;

	public Color m_FlareColor = Color.white;

	protected LineRenderer m_LineRenderer;

	protected float m_FadeTimer = FADE_TIME;

	protected const float FADE_TIME = 0.5f;

	private FlareFX m_FlareParent;

	private FlareFX m_FlareTarget;
}
