// Stand-in for UnityEngine.Bounds.
using System;

namespace UnityEngine
{
	/// <summary>An axis-aligned box: centre and extents (half the size).</summary>
	public struct Bounds
	{
		private Vector3 m_Center;
		private Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 size { get { return m_Extents * 2f; } }

		public override string ToString() { return "Center: " + m_Center + ", Extents: " + m_Extents; }
	}
}
