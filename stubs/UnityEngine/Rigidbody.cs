// Stand-in for UnityEngine.Rigidbody: forces change its velocity; the physics step moves it.
using System;

namespace UnityEngine
{
	/// <summary>A body the physics step moves: forces change its velocity, Physics.Simulate moves its transform by it.</summary>
	public class Rigidbody : Component
	{
		private Vector3 m_Velocity = Vector3.zero;
		private Vector3 m_AngularVelocity = Vector3.zero;
		private Vector3 m_Force = Vector3.zero;
		private Vector3 m_Torque = Vector3.zero;
		private float m_Mass = 1f;
		private float m_Drag = 0f;
		private float m_AngularDrag = 0.05f;
		private bool m_UseGravity = true;

		public Rigidbody()
		{
			// the player loop steps the bodies once a frame, before FixedUpdate
			Engine.s_PhysicsStep = Physics.Simulate;
		}

		public float drag { get { return m_Drag; } set { m_Drag = value; } }
		public float angularDrag { get { return m_AngularDrag; } set { m_AngularDrag = value; } }
		public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
		public Vector3 worldCenterOfMass { get { return transform.position; } }

		//////////////////////////////////////////////////////////////////////////
		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: m_Force += force / m_Mass; break;
				case ForceMode.Acceleration: m_Force += force; break;
				case ForceMode.Impulse: m_Velocity += force / m_Mass; break;
				case ForceMode.VelocityChange: m_Velocity += force; break;
			}
		}

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: m_Torque += torque / m_Mass; break;
				case ForceMode.Acceleration: m_Torque += torque; break;
				case ForceMode.Impulse: m_AngularVelocity += torque / m_Mass; break;
				case ForceMode.VelocityChange: m_AngularVelocity += torque; break;
			}
		}

		/// <summary>The force, and the torque it makes about the centre of mass.</summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
		}

		/// <summary>As Unity: a push away from explosionPosition (moved down by upwardsModifier), falling off linearly to nothing at explosionRadius (radius 0: full force at any distance).</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			Vector3 centre = worldCenterOfMass;
			Collider col = GetComponent<Collider>();
			Vector3 nearest = col != null ? col.ClosestPoint(explosionPosition) : centre;
			float dist = (nearest - explosionPosition).magnitude;
			if (explosionRadius > 0f && dist > explosionRadius) return;
			float falloff = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			Vector3 origin = explosionPosition - new Vector3(0f, upwardsModifier, 0f);
			Vector3 dir = centre - origin;
			if (dir.sqrMagnitude < 1E-12f) dir = Vector3.up;
			AddForceAtPosition(dir.normalized * (explosionForce * falloff), nearest, mode);
		}
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			AddExplosionForce(explosionForce, explosionPosition, explosionRadius, 0f, ForceMode.Force);
		}

		//////////////////////////////////////////////////////////////////////////
		/// <summary>One step of dt seconds (called by Physics.Simulate).</summary>
		internal void Step(float dt)
		{
			Vector3 accel = m_Force;
			if (m_UseGravity) accel += Physics.gravity;
			m_Velocity += accel * dt;
			m_AngularVelocity += m_Torque * dt;
			m_Force = Vector3.zero;
			m_Torque = Vector3.zero;

			m_Velocity *= Mathf.Clamp01(1f - m_Drag * dt);
			m_AngularVelocity *= Mathf.Clamp01(1f - m_AngularDrag * dt);

			if (m_Velocity.sqrMagnitude > 0f) transform.position = transform.position + m_Velocity * dt;
			float angle = m_AngularVelocity.magnitude * dt * Mathf.Rad2Deg;
			if (angle > 0f) transform.rotation = Quaternion.AngleAxis(angle, m_AngularVelocity) * transform.rotation;
		}
	}
}
