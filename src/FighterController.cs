using System;
using UnityEngine;

/// <summary>
/// A friendly fighter from a shipyard. It goes for the nearest enemy (near its shipyard when
/// defending, anywhere when attacking), lets its Weapon fire, and otherwise circles home. Its loss
/// counts for the daily quest.
/// </summary>
public class FighterController : ObjectController
{
	public float m_Speed = 8f;
	/// <summary>
	/// Keeps this close to its target while fighting.
	/// </summary>
	public float m_AttackDistance = 4f;
	/// <summary>
	/// How far an attacking fighter looks for enemies.
	/// </summary>
	public float m_AttackSearchRange = 200f;

	protected StructureShipyardController m_Home;
	protected Vector3 m_HomePos;
	protected GameObject m_Target;
	protected float m_SearchTimer;
	protected float m_OrbitAngle;

	////
	//// General Unity callbacks
	////
	public override void Start()
	{
		base.Start();
		if (m_Home == null)
		{
			m_HomePos = transform.position;
		}
		m_OrbitAngle = UnityEngine.Random.Range(0f, 360f);
	}

	public override void Update()
	{
		base.Update();
		if (!IsActiveUnit())
		{
			return;
		}
		if (m_Home)
		{
			m_HomePos = m_Home.transform.position;
		}
		m_SearchTimer -= Time.deltaTime;
		if (m_SearchTimer <= 0f || m_Target == null || !m_Target.activeInHierarchy)
		{
			m_SearchTimer = GlobalDefines.CMP_TARGETING_TIME;
			m_Target = FindEnemy();
		}
		Vector3 pos = transform.position;
		Vector3 dest;
		float stopDistance;
		if (m_Target)
		{
			dest = m_Target.transform.position;
			stopDistance = m_AttackDistance;
		}
		else
		{
			// Circle the shipyard while there is nothing to fight.
			m_OrbitAngle += 40f * Time.deltaTime;
			float a = m_OrbitAngle * Mathf.Deg2Rad;
			dest = m_HomePos + new Vector3(Mathf.Cos(a), Mathf.Sin(a), 0f) * 3f;
			stopDistance = 0f;
		}
		Vector3 toDest = dest - pos;
		if (toDest.sqrMagnitude > stopDistance * stopDistance)
		{
			transform.position = Vector3.MoveTowards(pos, dest, m_Speed * Time.deltaTime);
		}
		if (toDest.sqrMagnitude > 0.0001f)
		{
			transform.rotation = Quaternion.LookRotation(toDest, Vector3.back);
		}
	}

	////
	//// External functions
	////
	public void SetHome(StructureShipyardController home)
	{
		m_Home = home;
		if (home)
		{
			m_HomePos = home.transform.position;
		}
	}

	public override void Kill()
	{
		if (m_bKilled)
		{
			return;
		}
		DailyQuestManager.NotifyFriendlyUnitDestroyed(FriendlyUnitType.Fighter);
		if (m_Home)
		{
			m_Home.FighterDestroyed(this);
		}
		base.Kill();
	}

	////
	//// Helper functions
	////
	protected GameObject FindEnemy()
	{
		bool bDefend = m_Home == null || m_Home.GetUnitBehaviour() == StructureShipyardController.UnitBehaviour.Defend;
		float range = bDefend ? (m_Home ? m_Home.GetRangeOverlayRange() : m_AttackDistance * 4f) : m_AttackSearchRange;
		Vector3 centre = bDefend ? m_HomePos : transform.position;
		Collider[] hits = Physics.OverlapSphere(centre, range, LayerMask.GetMask("Enemy"));
		GameObject best = null;
		float bestDist = float.MaxValue;
		foreach (Collider col in hits)
		{
			GameObject enemy = col.gameObject;
			ObjectController controller = enemy.GetComponent<ObjectController>();
			if (!enemy.activeInHierarchy || (controller && controller.IsKilled()))
			{
				continue;
			}
			float dist = (enemy.transform.position - transform.position).sqrMagnitude;
			if (dist < bestDist)
			{
				best = enemy;
				bestDist = dist;
			}
		}
		return best;
	}
}
