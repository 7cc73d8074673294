// Stand-in for Unity's colliders (sphere geometry).
using System;

namespace UnityEngine
{
	/// <summary>Base of the colliders; Physics queries find the ones on active scene objects.</summary>
	public class Collider : Component
	{
		/// <summary>The Rigidbody on this object or the nearest parent that has one.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				Transform t = transform;
				while (t != null)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null) return body;
					t = t.parent;
				}
				return null;
			}
		}

		/// <summary>The world-space axis-aligned box around the collider.</summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		/// <summary>The point on (or in) the collider nearest to position.</summary>
		public virtual Vector3 ClosestPoint(Vector3 position) { return transform.position; }

		internal virtual bool RaycastShape(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			return false;
		}

		internal static float MaxAbsScale(Vector3 s)
		{
			return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
		}
	}

	//////////////////////////////////////////////////////////////////////////
	/// <summary>A sphere: world centre transform.TransformPoint(center), world radius radius * the largest scale.</summary>
	public class SphereCollider : Collider
	{
		private Vector3 m_Center = Vector3.zero;
		private float m_Radius = 0.5f;

		public float radius { get { return m_Radius; } set { m_Radius = value; } }

		internal Vector3 worldCenter { get { return transform.TransformPoint(m_Center); } }
		internal float worldRadius { get { return m_Radius * MaxAbsScale(transform.lossyScale); } }

		public override Bounds bounds
		{
			get
			{
				float r = worldRadius;
				return new Bounds(worldCenter, new Vector3(r * 2f, r * 2f, r * 2f));
			}
		}

		public override Vector3 ClosestPoint(Vector3 position)
		{
			Vector3 c = worldCenter;
			Vector3 d = position - c;
			float r = worldRadius;
			if (d.sqrMagnitude <= r * r) return position;
			return c + d.normalized * r;
		}

		internal override bool RaycastShape(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Vector3 c = worldCenter;
			float r = worldRadius;
			Vector3 oc = ray.origin - c;
			float b = Vector3.Dot(oc, ray.direction);
			float cc = oc.sqrMagnitude - r * r;
			if (cc <= 0f) return false; // rays starting inside a collider don't hit it
			float disc = b * b - cc;
			if (disc < 0f) return false;
			float t = -b - (float)Math.Sqrt(disc);
			if (t < 0f || t > maxDistance) return false;
			hit = new RaycastHit(t, this);
			return true;
		}
	}
}
