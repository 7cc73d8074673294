using System;
using UnityEngine;

/// <summary>
/// An enemy ship. It flies at ENEMY_FLY_HEIGHT toward the nearest friendly structure or outpost
/// and stops in range to let its Weapon work. Its health is scaled by the difficulty (and the
/// endless wave bonus). Its death counts as a kill and may drop a space gem.
/// </summary>
public class EnemyController : ObjectController
{
	public EnemyType m_EnemyType = EnemyType.Fighter;
	public float m_Speed = 4f;
	/// <summary>
	/// Stops this far (on the plane) from its target structure.
	/// </summary>
	public float m_AttackRange = 6f;
	/// <summary>
	/// Chance (0 to 1) of dropping a space gem on death.
	/// </summary>
	public float m_GemDropChance = 0.05f;

	protected Health m_Health;
	protected float m_HealthBonus = 1f;
	protected Transform m_Target;				// the structure or outpost it heads for
	protected float m_RetargetTimer;

	protected const float RETARGET_TIME = 1f;

	////
	//// General Unity callbacks
	////
	public override void Awake()
	{
		base.Awake();
		m_Health = GetComponent<Health>();
		Vector3 pos = transform.position;
		transform.position = new Vector3(pos.x, pos.y, GlobalDefines.ENEMY_FLY_HEIGHT);
	}

	public override void Start()
	{
		base.Start();
		if (m_Health)
		{
			int difficulty = (int)PersistentDataManager.GetData().SelectedDifficultyGet();
			difficulty = Mathf.Clamp(difficulty, 0, GlobalDefines.DIFFICULTY_ENEMY_HEALTH_MULTI.Length - 1);
			m_Health.SetHealthMax(m_Health.GetHealthMax() * GlobalDefines.DIFFICULTY_ENEMY_HEALTH_MULTI[difficulty] * m_HealthBonus);
		}
	}

	public override void Update()
	{
		base.Update();
		if (!IsActiveUnit())
		{
			return;
		}
		m_RetargetTimer -= Time.deltaTime;
		StructureController structure = m_Target ? m_Target.GetComponent<StructureController>() : null;
		if (m_Target == null || (structure && structure.IsKilled()) || m_RetargetTimer <= 0f)
		{
			m_RetargetTimer = RETARGET_TIME;
			m_Target = FindNearestStructure();
		}
		if (m_Target)
		{
			Vector3 pos = transform.position;
			Vector3 target = m_Target.position;
			target.z = GlobalDefines.ENEMY_FLY_HEIGHT;
			Vector3 toTarget = target - pos;
			if (toTarget.sqrMagnitude > m_AttackRange * m_AttackRange)
			{
				transform.position = Vector3.MoveTowards(pos, target, m_Speed * Time.deltaTime);
			}
			if (toTarget.sqrMagnitude > 0.0001f)
			{
				transform.rotation = Quaternion.LookRotation(toTarget, Vector3.back);
			}
		}
	}

	////
	//// External functions
	////
	/// <summary>
	/// Extra health multiplier (endless waves); set before Start.
	/// </summary>
	public void SetHealthBonus(float bonus)
	{
		m_HealthBonus = bonus;
	}

	public override void Kill()
	{
		if (m_bKilled)
		{
			return;
		}
		DailyQuestManager.NotifyEnemyKilled(m_EnemyType);
		PlayerManager.AddEnemyKilled(m_EnemyType);
		Vector3 pos = transform.position;
		if (UnityEngine.Random.Range(0f, 1f) < m_GemDropChance)
		{
			FXManager.SpawnSpaceGemPickup(new Vector3(pos.x, pos.y, 0f));
		}
		if (m_EnemyType == EnemyType.Destroyer || m_EnemyType == EnemyType.BattleShip || m_EnemyType == EnemyType.MotherShip)
		{
			GameCameraController.StartCameraShake(GlobalDefines.CAMERA_SHAKE_ENEMY_DESTROY_DURATION, GlobalDefines.CAMERA_SHAKE_ENEMY_DESTROY_MAGNITUDE);
			AudioManager.PlayManagedSFX(AudioManager.ManagedSFX.ExplosionLarge1);
		}
		else
		{
			AudioManager.PlayManagedSFX(AudioManager.ManagedSFX.ExplosionSmall1);
		}
		base.Kill();
	}

	/// <summary>
	/// A stun that starts now counts for the EMP daily quest.
	/// </summary>
	public override void EMP(float empTime)
	{
		bool wasStunned = IsEMPStunned();
		base.EMP(empTime);
		if (!wasStunned && IsEMPStunned())
		{
			DailyQuestManager.NotifyEnemyEMPStunned();
		}
	}

	////
	//// Helper functions
	////
	/// <summary>
	/// The nearest (on the plane) live StructureController or FriendlyOutpostController; null if none.
	/// </summary>
	protected Transform FindNearestStructure()
	{
		Transform best = null;
		float bestDist = float.MaxValue;
		foreach (StructureController s in FindObjectsOfType<StructureController>())
		{
			if (s == null || s.IsKilled() || s.IsWarped() || s.GetState() == StructureState.Placing)
			{
				continue;
			}
			CheckNearer(s.transform, ref best, ref bestDist);
		}
		foreach (FriendlyOutpostController o in FindObjectsOfType<FriendlyOutpostController>())
		{
			CheckNearer(o.transform, ref best, ref bestDist);
		}
		return best;
	}

	void CheckNearer(Transform t, ref Transform best, ref float bestDist)
	{
		float dist = Utils.GetXYDistSquared(t.position, transform.position);
		if (dist < bestDist)
		{
			best = t;
			bestDist = dist;
		}
	}
}
