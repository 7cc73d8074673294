// Stand-in for UnityEngine.Plane.
using System;

namespace UnityEngine
{
	/// <summary>An infinite plane: points p with Dot(normal, p) + distance == 0.</summary>
	public struct Plane
	{
		private Vector3 m_Normal;
		private float m_Distance;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			m_Normal = inNormal.normalized;
			m_Distance = -Vector3.Dot(m_Normal, inPoint);
		}

		/// <summary>As Unity: true if the ray hits the plane in front of its origin; enter is the distance along the ray (negative when behind, 0 when parallel).</summary>
		public bool Raycast(Ray ray, out float enter)
		{
			float vdot = Vector3.Dot(ray.direction, m_Normal);
			float ndot = -Vector3.Dot(ray.origin, m_Normal) - m_Distance;
			if (Mathf.Approximately(vdot, 0f))
			{
				enter = 0f;
				return false;
			}
			enter = ndot / vdot;
			return enter > 0f;
		}
	}
}
