/*
 * Moves a pooled projectile toward its target position each frame and resolves the hit when it
 * arrives. Speed can ramp up from a quarter of full speed, and an extra velocity set by
 * SetVelocity fades out over 0.6 seconds. On arrival it deals area damage with an explosion when
 * the damage range is positive. Otherwise it pushes and damages the single target and spawns a
 * laser or rail impact effect. It then returns to the object pool, optionally after a delay during
 * which selected objects are hidden. Unity calls Start itself only on the first use, so InitReady
 * calls it again on each later reuse.
 */
using UnityEngine;

public class ProjectileController : WeaponController
{
	public float m_Speed = 25f;

	public override void Awake()
	{
		base.Awake();
		this.m_TrailRenderers = base.GetComponentsInChildren<TrailRenderer>();
	}

	public override void Start()
	{
		base.Start();
		AudioManager.PlayManagedSFX(this.m_SFXType);
		AudioSource audioSource = base.GetComponent<AudioSource>();
		if (audioSource)
		{
			audioSource.Play();
		}
		if (this.m_Acceleration > 0f)
		{
			// Accelerating projectiles start at a quarter of m_Speed, so the default 25 starts at
			// 6.25, and Update ramps them up to m_Speed.
			this.m_CurrentSpeed = this.m_Speed / 4f;
		}
		else
		{
			this.m_CurrentSpeed = this.m_Speed;
		}
		FXManager.SpawnMuzzleFlashFX(base.transform.position).GetComponent<MuzzleFlashFX>().SetManualParent(this.m_Parent, this.m_ParentLocalOffset);
		// Re-shows any objects hidden during an earlier despawn delay of this reused instance.
		this.ShowAllDespawnDelayObjects(true);
		if (this.m_TrailRenderers != null)
		{
			// Clearing the trails stops a reused instance from drawing a streak from where it last
			// despawned.
			foreach (TrailRenderer trailRenderer in this.m_TrailRenderers)
			{
				if (trailRenderer != null)
				{
					trailRenderer.Clear();
				}
			}
		}
	}

	public override void Update()
	{
		// While the despawn delay runs, the projectile neither moves nor deals damage; it only
		// counts down and then returns to the pool.
		if (this.m_DespawnDelayTimer > 0f)
		{
			this.m_DespawnDelayTimer -= Time.deltaTime;
			if (this.m_DespawnDelayTimer <= 0f)
			{
				this.m_DespawnDelayTimer = 0f;
				ObjectPoolManager.DespawnObject(base.gameObject);
			}
			return;
		}
		base.Update();
		if (this.m_Acceleration > 0f && this.m_CurrentSpeed < this.m_Speed)
		{
			this.m_CurrentSpeed += Time.deltaTime * this.m_Acceleration;
			if (this.m_CurrentSpeed > this.m_Speed)
			{
				this.m_CurrentSpeed = this.m_Speed;
			}
		}
		Vector3 position = base.transform.position;
		Vector3 startPosition = position;
		if (this.m_AddVelDampTimer > 0f)
		{
			// The added velocity scales with the remaining timer: it is full right after
			// SetVelocity and half of m_AddVel with 0.3 seconds left.
			Vector3 addVel = this.m_AddVel * (this.m_AddVelDampTimer / ADDVEL_DAMP_TIME);
			position += addVel * Time.deltaTime;
			this.m_AddVelDampTimer -= Time.deltaTime;
		}
		// MoveTowards never overshoots and returns the target exactly once it is within reach,
		// which is what makes the equality test below hold on arrival.
		position = Vector3.MoveTowards(position, this.m_TargetPos, this.m_CurrentSpeed * Time.deltaTime);
		base.transform.position = position;
		Vector3 movement = position - startPosition;
		// A zero movement gives no usable look direction, so the rotation is kept.
		if (movement.sqrMagnitude > 0f)
		{
			base.transform.rotation = Quaternion.LookRotation(movement, Vector3.right);
		}
		if (position == this.m_TargetPos)
		{
			if (this.m_DamageRange > 0f)
			{
				FXManager.SpawnExplosion(base.transform.position, this.m_DamageRange / 2f);
				Utils.ApplyDamageToTargetsInArea(this.m_TargetPos, this.m_DamageRange, this.m_Damage, LayerMask.GetMask(this.m_DamageRangeLayers), true);
			}
			else
			{
				Vector3 moveDir = movement.normalized;
				if (this.m_Target)
				{
					Rigidbody targetBody = this.m_Target.GetComponent<Rigidbody>();
					if (targetBody)
					{
						// Rail impacts use a stronger impulse than every other impact type.
						float impulse = (this.m_ImpactType == ProjectileController.ImpactType.Rail) ? GlobalDefines.PHYSICS_PROJECTILE_RAIL_FORCE : GlobalDefines.PHYSICS_PROJECTILE_FORCE;
						targetBody.AddForceAtPosition(moveDir * impulse, position, ForceMode.Impulse);
					}
				}
				if (this.m_Target != null)
				{
					if (this.m_ImpactType == ProjectileController.ImpactType.Laser)
					{
						FXManager.SpawnLaserImpactFX(position);
					}
					else if (this.m_ImpactType == ProjectileController.ImpactType.Rail)
					{
						FXManager.SpawnRailImpactFX(position, moveDir);
					}
				}
				Utils.ApplyDamageToTarget(this.m_Target, this.m_Damage);
			}
			// The hidden objects and the timer branch at the top of Update take over from here
			// until the delay ends.
			if (this.m_DespawnDelay > 0f)
			{
				this.m_DespawnDelayTimer = this.m_DespawnDelay;
				this.ShowAllDespawnDelayObjects(false);
				return;
			}
			ObjectPoolManager.DespawnObject(base.gameObject);
		}
	}

	public void InitReady()
	{
		// The first use is skipped because Unity already calls Start by itself; every later reuse
		// runs it from here.
		if (!this.m_FirstUse)
		{
			this.Start();
		}
		this.m_FirstUse = false;
	}

	public void SetVelocity(Vector3 vel)
	{
		this.m_AddVel = vel;
		// Restarting the timer makes each new velocity fade from full to zero over
		// ADDVEL_DAMP_TIME.
		this.m_AddVelDampTimer = ADDVEL_DAMP_TIME;
	}

	private void ShowAllDespawnDelayObjects(bool bShow)
	{
		if (this.m_DespawnDelayHideObjects != null)
		{
			foreach (GameObject hideObject in this.m_DespawnDelayHideObjects)
			{
				if (hideObject != null)
				{
					hideObject.SetActive(bShow);
				}
			}
		}
	}

	public AudioManager.ManagedSFX m_SFXType = AudioManager.ManagedSFX.None;

	public ProjectileController.ImpactType m_ImpactType = ProjectileController.ImpactType.Laser;

	public float m_Acceleration;

	public float m_DespawnDelay;

	public GameObject[] m_DespawnDelayHideObjects;

	protected bool m_FirstUse = true;

	protected Vector3 m_AddVel = Vector3.zero;

	protected float m_AddVelDampTimer;

	protected const float ADDVEL_DAMP_TIME = 0.6f;

	protected float m_CurrentSpeed;

	protected float m_DespawnDelayTimer;

	protected TrailRenderer[] m_TrailRenderers;

	public enum ImpactType
	{
		None,
		Laser,
		Rail
	}
}
