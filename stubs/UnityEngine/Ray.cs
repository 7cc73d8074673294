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

		public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
		public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }

		public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }

		public override string ToString() { return "Origin: " + m_Origin + ", Dir: " + m_Direction; }
	}

	/// <summary>What a raycast hit.</summary>
	public struct RaycastHit
	{
		private Vector3 m_Point;
		private Vector3 m_Normal;
		private float m_Distance;
		private Collider m_Collider;

		internal RaycastHit(Vector3 point, Vector3 normal, float distance, Collider collider)
		{
			m_Point = point;
			m_Normal = normal;
			m_Distance = distance;
			m_Collider = collider;
		}

		public Vector3 point { get { return m_Point; } set { m_Point = value; } }
		public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }
		public Collider collider { get { return m_Collider; } }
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
