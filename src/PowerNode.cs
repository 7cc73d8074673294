using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Links up to m_MaxLinks structures within its range to the power network; a linked structure can
/// draw power to be built. The links are worked out again every CMP_POWER_NODE_PATHFIND_TIME.
/// </summary>
public class PowerNode : MonoBehaviour
{
	public int m_MaxLinks = 4;
	public float m_Range = 15f;

	protected List<StructureController> m_Links = new List<StructureController>();
	protected float m_LinkTimer;
	protected StructureController m_Structure;

	protected static List<PowerNode> s_Nodes = new List<PowerNode>();

	////
	//// General Unity callbacks
	////
	void Awake()
	{
		m_Structure = GetComponent<StructureController>();
	}

	void OnEnable()
	{
		if (!s_Nodes.Contains(this))
		{
			s_Nodes.Add(this);
		}
	}

	void OnDisable()
	{
		s_Nodes.Remove(this);
		m_Links.Clear();
	}

	void OnDestroy()
	{
		s_Nodes.Remove(this);
	}

	void Update()
	{
		m_LinkTimer -= Time.deltaTime;
		if (m_LinkTimer <= 0f)
		{
			m_LinkTimer = GlobalDefines.CMP_POWER_NODE_PATHFIND_TIME;
			UpdateLinks();
		}
	}

	////
	//// External functions
	////
	public int GetNumSpareLinks()
	{
		m_Links.RemoveAll(s => s == null);
		return Mathf.Max(m_MaxLinks - m_Links.Count, 0);
	}

	public bool IsLinked(StructureController structure)
	{
		return m_Links.Contains(structure);
	}

	/// <summary>
	/// True when a working power node links the structure.
	/// </summary>
	public static bool IsStructureLinked(StructureController structure)
	{
		foreach (PowerNode node in s_Nodes)
		{
			if (node && node.IsWorking() && node.IsLinked(structure))
			{
				return true;
			}
		}
		return false;
	}

	////
	//// Helper functions
	////
	protected bool IsWorking()
	{
		return m_Structure == null || m_Structure.IsOperational();
	}

	/// <summary>
	/// Links the nearest structures in range that no other node links yet.
	/// </summary>
	protected void UpdateLinks()
	{
		m_Links.Clear();
		if (!IsWorking())
		{
			return;
		}
		StructureController[] structures = FindObjectsOfType<StructureController>();
		List<StructureController> candidates = new List<StructureController>();
		foreach (StructureController s in structures)
		{
			if (s == null || s == m_Structure || s.GetState() == StructureState.Placing || s.IsKilled())
			{
				continue;
			}
			if ((s.transform.position - transform.position).sqrMagnitude > m_Range * m_Range)
			{
				continue;
			}
			bool bLinkedElsewhere = false;
			foreach (PowerNode node in s_Nodes)
			{
				if (node != this && node && node.IsLinked(s))
				{
					bLinkedElsewhere = true;
					break;
				}
			}
			if (!bLinkedElsewhere)
			{
				candidates.Add(s);
			}
		}
		Vector3 pos = transform.position;
		candidates.Sort((a, b) => (a.transform.position - pos).sqrMagnitude.CompareTo((b.transform.position - pos).sqrMagnitude));
		for (int i = 0; i < candidates.Count && m_Links.Count < m_MaxLinks; i++)
		{
			m_Links.Add(candidates[i]);
		}
	}
}
