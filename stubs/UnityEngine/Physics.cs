// Stand-in for UnityEngine.Physics: queries over the sphere and box colliders, and the Rigidbody step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>How AddForce and its kin change a Rigidbody's velocity.</summary>
	public enum ForceMode
	{
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2
	}

	/// <summary>Scene queries over the enabled colliders of active scene objects, and the Rigidbody step.</summary>
	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = ~0;

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		public static bool queriesHitTriggers = true;

		//////////////////////////////////////////////////////////////////////////
		/// <summary>The colliders a query may see: enabled, on active scene objects, in the layer mask.</summary>
		private static List<Collider> Candidates(int layerMask)
		{
			List<Collider> list = new List<Collider>();
			Collider[] all = Object.FindObjectsOfType<Collider>();
			for (int i = 0; i < all.Length; i++)
			{
				Collider c = all[i];
				if (c == null || !c.enabled || !c.gameObject.activeInHierarchy) continue;
				if (c.isTrigger && !queriesHitTriggers) continue;
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				list.Add(c);
			}
			return list;
		}

		//////////////////////////////////////////////////////////////////////////
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			float best = float.PositiveInfinity;
			List<Collider> list = Candidates(layerMask);
			for (int i = 0; i < list.Count; i++)
			{
				RaycastHit hit;
				if (list[i].RaycastShape(ray, maxDistance, out hit) && hit.distance < best)
				{
					best = hit.distance;
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, float maxDistance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(ray, out hit, maxDistance, layerMask);
		}
		public static bool Raycast(Ray ray, float maxDistance) { return Raycast(ray, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray) { return Raycast(ray, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), maxDistance, layerMask);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
		{
			return Raycast(new Ray(origin, direction), maxDistance, DefaultRaycastLayers);
		}

		/// <summary>Every hit along the ray, in no particular order (as Unity).</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			List<Collider> list = Candidates(layerMask);
			for (int i = 0; i < list.Count; i++)
			{
				RaycastHit hit;
				if (list[i].RaycastShape(ray, maxDistance, out hit)) hits.Add(hit);
			}
			return hits.ToArray();
		}
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return RaycastAll(ray, maxDistance, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers); }

		//////////////////////////////////////////////////////////////////////////
		/// <summary>The colliders touching or inside the sphere.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> result = new List<Collider>();
			List<Collider> list = Candidates(layerMask);
			for (int i = 0; i < list.Count; i++)
			{
				Vector3 p = list[i].ClosestPoint(position);
				if ((p - position).sqrMagnitude <= radius * radius) result.Add(list[i]);
			}
			return result.ToArray();
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers); }

		public static bool CheckSphere(Vector3 position, float radius, int layerMask) { return OverlapSphere(position, radius, layerMask).Length > 0; }
		public static bool CheckSphere(Vector3 position, float radius) { return CheckSphere(position, radius, DefaultRaycastLayers); }

		//////////////////////////////////////////////////////////////////////////
		/// <summary>One physics step: each non-kinematic Rigidbody on an active object takes its pending forces, gravity and drag, and moves its transform by its velocity.</summary>
		public static void Simulate(float step)
		{
			if (step <= 0f) return;
			Rigidbody[] bodies = Object.FindObjectsOfType<Rigidbody>();
			for (int i = 0; i < bodies.Length; i++)
			{
				Rigidbody body = bodies[i];
				if (body == null || !body.gameObject.activeInHierarchy) continue;
				body.Step(step);
			}
		}
	}
}
