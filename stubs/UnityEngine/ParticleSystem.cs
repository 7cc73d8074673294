// Stand-in for UnityEngine.ParticleSystem: keeps its play state and emission switch; no particles are drawn.
using System;

namespace UnityEngine
{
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
		private bool m_Playing = true;	// playOnAwake

		public EmissionModule emission { get { return new EmissionModule(this); } }

		/// <summary>Live particles: some while it plays and emits, none once emission is off (their fading out is not modelled).</summary>
		public int particleCount
		{
			get { return m_Playing && m_EmissionEnabled && gameObject.activeInHierarchy ? 1 : 0; }
		}

		//////////////////////////////////////////////////////////////////////////
		public void Play()
		{
			m_Playing = true;
			ForChildren(delegate(ParticleSystem ps) { ps.m_Playing = true; });
		}

		/// <summary>Moves the effect to time t and leaves it paused.</summary>
		public void Simulate(float t, bool withChildren, bool restart)
		{
			m_Playing = false;
			if (withChildren) ForChildren(delegate(ParticleSystem ps) { ps.m_Playing = false; });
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
