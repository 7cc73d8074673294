// Stand-in for UnityEngine.Physics: queries over the sphere colliders, and the Rigidbody step.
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

	/// <summary>Scene queries over the colliders of active scene objects, and the Rigidbody step.</summary>
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		//////////////////////////////////////////////////////////////////////////
		/// <summary>The colliders a query may see: on active scene objects, in the layer mask.</summary>
		private static List<Collider> Candidates(int layerMask)
		{
			List<Collider> list = new List<Collider>();
			Collider[] all = Object.FindObjectsOfType<Collider>();
			for (int i = 0; i < all.Length; i++)
			{
				Collider c = all[i];
				if (c == null || !c.gameObject.activeInHierarchy) continue;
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

		//////////////////////////////////////////////////////////////////////////
		/// <summary>One physics step: each Rigidbody on an active object takes its pending forces, gravity and drag, and moves its transform by its velocity.</summary>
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
