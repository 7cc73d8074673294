// Stand-in for Unity's colliders (sphere and box geometry).
using System;

namespace UnityEngine
{
	/// <summary>Base of the colliders; Physics queries find the enabled ones on active scene objects.</summary>
	public class Collider : Component
	{
		private bool m_Enabled = true;
		private bool m_IsTrigger = false;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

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

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return RaycastShape(ray, maxDistance, out hitInfo);
		}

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

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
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
			Vector3 p = ray.GetPoint(t);
			hit = new RaycastHit(p, (p - c).normalized, t, this);
			return true;
		}
	}

	//////////////////////////////////////////////////////////////////////////
	/// <summary>A box, taken axis-aligned in world space (centre transform.TransformPoint(center), size scaled by lossyScale).</summary>
	public class BoxCollider : Collider
	{
		private Vector3 m_Center = Vector3.zero;
		private Vector3 m_Size = Vector3.one;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.TransformPoint(m_Center), new Vector3(Math.Abs(m_Size.x * s.x), Math.Abs(m_Size.y * s.y), Math.Abs(m_Size.z * s.z)));
			}
		}

		public override Vector3 ClosestPoint(Vector3 position)
		{
			Bounds b = bounds;
			Vector3 lo = b.min, hi = b.max;
			return new Vector3(Mathf.Clamp(position.x, lo.x, hi.x), Mathf.Clamp(position.y, lo.y, hi.y), Mathf.Clamp(position.z, lo.z, hi.z));
		}

		internal override bool RaycastShape(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Bounds b = bounds;
			if (b.Contains(ray.origin)) return false;
			Vector3 lo = b.min, hi = b.max;
			float tMin = 0f, tMax = maxDistance;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs(d) < 1E-8f)
				{
					if (o < lo[i] || o > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o) / d, t2 = (hi[i] - o) / d;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
				if (t1 > tMin) { tMin = t1; axis = i; }
				if (t2 < tMax) tMax = t2;
				if (tMin > tMax) return false;
			}
			if (axis < 0) return false;
			Vector3 n = Vector3.zero;
			n[axis] = -Math.Sign(ray.direction[axis]);
			hit = new RaycastHit(ray.GetPoint(tMin), n, tMin, this);
			return true;
		}
	}
}
