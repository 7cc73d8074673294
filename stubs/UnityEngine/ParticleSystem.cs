// Stand-in for UnityEngine.ParticleSystem: keeps its play state and settings; no particles are drawn.
using System;

namespace UnityEngine
{
	/// <summary>A float setting that may be a constant or a range (only the constant is kept here).</summary>
	public struct MinMaxCurve
	{
		public float constant;

		public MinMaxCurve(float constant) { this.constant = constant; }

		public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
	}

	/// <summary>A particle effect: Play/Simulate state, and the emission module, which writes through to it as Unity's does.</summary>
	public class ParticleSystem : Component
	{
		/// <summary>The emission module: a handle on its system.</summary>
		public struct EmissionModule
		{
			private ParticleSystem m_System;

			internal EmissionModule(ParticleSystem system) { m_System = system; }

			public bool enabled { get { return m_System.m_EmissionEnabled; } set { m_System.m_EmissionEnabled = value; } }
		}

		internal bool m_EmissionEnabled = true;
		internal MinMaxCurve m_RateOverTime = 10f;
		internal bool m_PlayOnAwake = true;
		internal MinMaxCurve m_StartLifetime = 5f;
		internal float m_SimulationSpeed = 1f;
		internal int m_MaxParticles = 1000;

		private bool m_Controlled = false;	// Play/Stop/Pause/Simulate was called: playOnAwake no longer decides
		private bool m_Playing = false;
		private bool m_Paused = false;
		private float m_PlayStartTime = 0f;
		private float m_Time = 0f;

		public EmissionModule emission { get { return new EmissionModule(this); } }

		//////////////////////////////////////////////////////////////////////////
		/// <summary>Playing: when playOnAwake until first controlled; after Play.</summary>
		public bool isPlaying
		{
			get
			{
				if (gameObject == null || !gameObject.activeInHierarchy) return false;
				if (!m_Controlled) return m_PlayOnAwake;
				if (!m_Playing) return false;
				return true;
			}
		}
		public bool isEmitting { get { return isPlaying && m_EmissionEnabled; } }
		/// <summary>Seconds since Play (or the time Simulate set).</summary>
		public float time
		{
			get { return m_Playing ? m_Time + (Time.time - m_PlayStartTime) * m_SimulationSpeed : m_Time; }
		}
		/// <summary>Live particles: rate * elapsed (capped) while emitting.</summary>
		public int particleCount
		{
			get
			{
				int n = 0;
				if (isEmitting) n += (int)(m_RateOverTime.constant * Math.Min(time, m_StartLifetime.constant));
				return Math.Min(n, m_MaxParticles);
			}
		}

		//////////////////////////////////////////////////////////////////////////
		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			bool resume = m_Paused;
			if (!resume && isPlaying && m_Controlled) return;
			m_Controlled = true;
			if (!resume) m_Time = 0f;
			m_Playing = true;
			m_Paused = false;
			m_PlayStartTime = Time.time;
			if (withChildren) ForChildren(delegate(ParticleSystem ps) { ps.Play(false); });
		}

		public void Simulate(float t, bool withChildren, bool restart)
		{
			m_Controlled = true;
			float start = restart ? 0f : time;
			m_Time = start + t;
			m_Playing = false;
			m_Paused = true;
			if (withChildren) ForChildren(delegate(ParticleSystem ps) { ps.Simulate(t, false, restart); });
		}

		private void ForChildren(Action<ParticleSystem> action)
		{
			ParticleSystem[] all = GetComponentsInChildren<ParticleSystem>(true);
			for (int i = 0; i < all.Length; i++)
			{
				if (all[i] != this) action(all[i]);
			}
		}
	}
}
