// Stand-in for UnityEngine.Ray and RaycastHit.
using System;

namespace UnityEngine
{
	/// <summary>A half-line: an origin and a unit direction.</summary>
	public struct Ray
	{
		private Vector3 m_Origin;
		private Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin { get { return m_Origin; } }
		public Vector3 direction { get { return m_Direction; } }

		public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }

		public override string ToString() { return "Origin: " + m_Origin + ", Dir: " + m_Direction; }
	}

	/// <summary>What a raycast hit.</summary>
	public struct RaycastHit
	{
		private float m_Distance;
		private Collider m_Collider;

		internal RaycastHit(float distance, Collider collider)
		{
			m_Distance = distance;
			m_Collider = collider;
		}

		public float distance { get { return m_Distance; } }
		public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
		public Transform transform
		{
			get
			{
				Rigidbody body = rigidbody;
				if (body != null) return body.transform;
				return m_Collider != null ? m_Collider.transform : null;
			}
		}
	}
}
