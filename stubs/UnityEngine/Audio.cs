// Stand-in for Unity's audio: sources keep their settings and play state; no sound is made.
using System;
using UnityEngine.Audio;

namespace UnityEngine
{
	/// <summary>A sound asset: a name and a length in seconds.</summary>
	public class AudioClip : Object
	{
		private float m_Length = 1f;

		public AudioClip() { }
		public AudioClip(string name, float length) { this.name = name; m_Length = length; }

		public float length { get { return m_Length; } }
	}

	/// <summary>
	/// Plays a clip (silently): isPlaying from Play until Stop, or until the clip's length has passed
	/// in real time (scaled by pitch) when it doesn't loop. playOnAwake doesn't start it here.
	/// </summary>
	public class AudioSource : Behaviour
	{
		private AudioClip m_Clip;
		private float m_Volume = 1f;
		private bool m_Playing = false;
		private bool m_Paused = false;
		private float m_Position = 0f;		// seconds into the clip when last started or paused
		private float m_StartStamp = 0f;	// Time.unscaledTime when last started

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public AudioMixerGroup outputAudioMixerGroup { get; set; }

		private float Elapsed { get { return (Time.unscaledTime - m_StartStamp) * Math.Abs(pitch); } }

		public bool isPlaying
		{
			get
			{
				if (!m_Playing || m_Clip == null) return false;
				if (loop) return true;
				return m_Position + Elapsed < m_Clip.length;
			}
		}

		//////////////////////////////////////////////////////////////////////////
		/// <summary>Plays the clip from its start (or from where Pause left it).</summary>
		public void Play()
		{
			if (m_Clip == null) return;
			if (!m_Paused) m_Position = 0f;
			m_Paused = false;
			m_Playing = true;
			m_StartStamp = Time.unscaledTime;
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
			m_Position = 0f;
		}
	}

	/// <summary>The ears of the scene.</summary>
	public class AudioListener : Behaviour
	{
	}
}
