// Stand-in for UnityEngine.ParticleSystem: keeps its play state and settings; no particles are drawn.
using System;

namespace UnityEngine
{
	/// <summary>A float setting that may be a constant or a range (only the constant is kept here).</summary>
	public struct MinMaxCurve
	{
		public float constant;
		public float constantMin;
		public float constantMax;

		public MinMaxCurve(float constant) { this.constant = constant; constantMin = constant; constantMax = constant; }
		public MinMaxCurve(float min, float max) { constant = max; constantMin = min; constantMax = max; }

		public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
	}

	/// <summary>A colour setting that may be a constant or a range (only the colour is kept here).</summary>
	public struct MinMaxGradient
	{
		public Color color;
		public Color colorMin;
		public Color colorMax;

		public MinMaxGradient(Color color) { this.color = color; colorMin = color; colorMax = color; }
		public MinMaxGradient(Color min, Color max) { color = max; colorMin = min; colorMax = max; }

		public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
	}

	/// <summary>A particle effect: Play/Stop/Pause/Clear/Simulate state, and the emission and main modules, which write through to it as Unity's do.</summary>
	public class ParticleSystem : Component
	{
		/// <summary>The emission module: a handle on its system.</summary>
		public struct EmissionModule
		{
			private ParticleSystem m_System;

			internal EmissionModule(ParticleSystem system) { m_System = system; }

			public bool enabled { get { return m_System.m_EmissionEnabled; } set { m_System.m_EmissionEnabled = value; } }
			public MinMaxCurve rateOverTime { get { return m_System.m_RateOverTime; } set { m_System.m_RateOverTime = value; } }
			public float rateOverTimeMultiplier { get { return m_System.m_RateOverTime.constant; } set { m_System.m_RateOverTime = value; } }
		}

		/// <summary>The main module: a handle on its system.</summary>
		public struct MainModule
		{
			private ParticleSystem m_System;

			internal MainModule(ParticleSystem system) { m_System = system; }

			public float duration { get { return m_System.m_Duration; } set { m_System.m_Duration = value; } }
			public bool loop { get { return m_System.m_Loop; } set { m_System.m_Loop = value; } }
			public bool playOnAwake { get { return m_System.m_PlayOnAwake; } set { m_System.m_PlayOnAwake = value; } }
			public MinMaxCurve startLifetime { get { return m_System.m_StartLifetime; } set { m_System.m_StartLifetime = value; } }
			public MinMaxCurve startSpeed { get { return m_System.m_StartSpeed; } set { m_System.m_StartSpeed = value; } }
			public MinMaxCurve startSize { get { return m_System.m_StartSize; } set { m_System.m_StartSize = value; } }
			public MinMaxGradient startColor { get { return m_System.m_StartColor; } set { m_System.m_StartColor = value; } }
			public float simulationSpeed { get { return m_System.m_SimulationSpeed; } set { m_System.m_SimulationSpeed = value; } }
			public int maxParticles { get { return m_System.m_MaxParticles; } set { m_System.m_MaxParticles = value; } }
		}

		internal bool m_EmissionEnabled = true;
		internal MinMaxCurve m_RateOverTime = 10f;
		internal float m_Duration = 5f;
		internal bool m_Loop = true;
		internal bool m_PlayOnAwake = true;
		internal MinMaxCurve m_StartLifetime = 5f;
		internal MinMaxCurve m_StartSpeed = 5f;
		internal MinMaxCurve m_StartSize = 1f;
		internal MinMaxGradient m_StartColor = Color.white;
		internal float m_SimulationSpeed = 1f;
		internal int m_MaxParticles = 1000;

		private bool m_Controlled = false;	// Play/Stop/Pause/Simulate was called: playOnAwake no longer decides
		private bool m_Playing = false;
		private bool m_Paused = false;
		private float m_PlayStartTime = 0f;
		private float m_Time = 0f;
		private int m_Emitted = 0;

		public EmissionModule emission { get { return new EmissionModule(this); } }
		public MainModule main { get { return new MainModule(this); } }

		// the older direct settings
		public float duration { get { return m_Duration; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
		public Color startColor { get { return m_StartColor.color; } set { m_StartColor = value; } }
		public float startSize { get { return m_StartSize.constant; } set { m_StartSize = value; } }
		public float startSpeed { get { return m_StartSpeed.constant; } set { m_StartSpeed = value; } }
		public float startLifetime { get { return m_StartLifetime.constant; } set { m_StartLifetime = value; } }
		public float playbackSpeed { get { return m_SimulationSpeed; } set { m_SimulationSpeed = value; } }
		public bool enableEmission { get { return m_EmissionEnabled; } set { m_EmissionEnabled = value; } }

		//////////////////////////////////////////////////////////////////////////
		/// <summary>Playing: when playOnAwake until first controlled; after Play until Stop, or until a non-looping system's duration and particle lifetime have passed.</summary>
		public bool isPlaying
		{
			get
			{
				if (gameObject == null || !gameObject.activeInHierarchy) return false;
				if (!m_Controlled) return m_PlayOnAwake;
				if (!m_Playing) return false;
				if (!m_Loop && Time.time - m_PlayStartTime > m_Duration + m_StartLifetime.constant) return false;
				return true;
			}
		}
		public bool isPaused { get { return m_Paused; } }
		public bool isStopped { get { return !isPlaying && !m_Paused; } }
		public bool isEmitting { get { return isPlaying && m_EmissionEnabled; } }
		/// <summary>Seconds since Play (or the time Simulate set).</summary>
		public float time
		{
			get { return m_Playing ? m_Time + (Time.time - m_PlayStartTime) * m_SimulationSpeed : m_Time; }
			set { m_Time = value; m_PlayStartTime = Time.time; }
		}
		/// <summary>Live particles: Emit'ted ones, plus rate * elapsed (capped) while emitting.</summary>
		public int particleCount
		{
			get
			{
				int n = m_Emitted;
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

		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			m_Controlled = true;
			m_Playing = false;
			m_Paused = false;
			m_Time = 0f;
			if (withChildren) ForChildren(delegate(ParticleSystem ps) { ps.Stop(false); });
		}

		public void Pause() { Pause(true); }
		public void Pause(bool withChildren)
		{
			m_Controlled = true;
			m_Time = time;
			m_Playing = false;
			m_Paused = true;
			if (withChildren) ForChildren(delegate(ParticleSystem ps) { ps.Pause(false); });
		}

		public void Clear() { Clear(true); }
		public void Clear(bool withChildren)
		{
			m_Emitted = 0;
			if (withChildren) ForChildren(delegate(ParticleSystem ps) { ps.Clear(false); });
		}

		/// <summary>As Unity: fast-forwards by t seconds (from 0 when restart) and leaves the system paused.</summary>
		public void Simulate(float t) { Simulate(t, true, true); }
		public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
		public void Simulate(float t, bool withChildren, bool restart)
		{
			m_Controlled = true;
			float start = restart ? 0f : time;
			if (restart) m_Emitted = 0;
			m_Time = start + t;
			m_Playing = false;
			m_Paused = true;
			if (withChildren) ForChildren(delegate(ParticleSystem ps) { ps.Simulate(t, false, restart); });
		}

		public void Emit(int count) { m_Emitted = Math.Min(m_Emitted + count, m_MaxParticles); }

		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren) { return isPlaying || m_Emitted > 0; }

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
