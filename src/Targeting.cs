using System;
using UnityEngine;

/// <summary>
/// Picks the nearest live object on its target layers within range, looking again every
/// CMP_TARGETING_TIME seconds or as soon as the current target is lost.
/// </summary>
public class Targeting : MonoBehaviour
{
	public string[] m_TargetLayers = new string[] { "Enemy" };
	public float m_Range = 10f;

	protected GameObject m_CurrentTarget;
	protected float m_RetargetTimer;
	protected int m_LayerMask = -1;

	////
	//// General Unity callbacks
	////
	void Update()
	{
		m_RetargetTimer -= Time.deltaTime;
	}

	////
	//// External functions
	////
	public GameObject GetCurrentTarget()
	{
		if (!IsValidTarget(m_CurrentTarget) || m_RetargetTimer <= 0f)
		{
			m_CurrentTarget = FindTarget();
			m_RetargetTimer = GlobalDefines.CMP_TARGETING_TIME;
		}
		return m_CurrentTarget;
	}

	public float GetRange()
	{
		return m_Range;
	}

	public void SetRange(float range)
	{
		m_Range = range;
	}

	/// <summary>
	/// True for an active object that is not dying, not a structure still being placed, and in
	/// range.
	/// </summary>
	public bool IsValidTarget(GameObject target)
	{
		if (target == null || !target.activeInHierarchy)
		{
			return false;
		}
		DeathSequence death = target.GetComponent<DeathSequence>();
		if (death && death.IsDeathSequenceActive())
		{
			return false;
		}
		ObjectController controller = target.GetComponent<ObjectController>();
		if (controller && controller.IsKilled())
		{
			return false;
		}
		StructureController structure = target.GetComponent<StructureController>();
		if (structure && structure.GetState() == StructureState.Placing)
		{
			return false;
		}
		return Utils.GetXYDistSquared(target.transform.position, transform.position) <= m_Range * m_Range;
	}

	////
	//// Helper functions
	////
	protected GameObject FindTarget()
	{
		if (m_LayerMask == -1)
		{
			m_LayerMask = LayerMask.GetMask(m_TargetLayers);
		}
		Collider[] hits = Physics.OverlapSphere(transform.position, m_Range, m_LayerMask);
		GameObject best = null;
		float bestDist = float.MaxValue;
		bool bestDoomed = true;
		foreach (Collider col in hits)
		{
			GameObject candidate = col.gameObject;
			if (candidate == gameObject || !IsValidTarget(candidate))
			{
				continue;
			}
			// Targets that shots already on their way will finish come last.
			Health health = candidate.GetComponent<Health>();
			bool doomed = health && health.IsGuaranteedToDie();
			float dist = Utils.GetXYDistSquared(candidate.transform.position, transform.position);
			if ((bestDoomed && !doomed) || (doomed == bestDoomed && dist < bestDist))
			{
				best = candidate;
				bestDist = dist;
				bestDoomed = doomed;
			}
		}
		return best;
	}
}
