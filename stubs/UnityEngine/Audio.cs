// Stand-in for Unity's audio: sources keep their settings and play state; no sound is made.
using System;
using UnityEngine.Audio;

namespace UnityEngine
{
	/// <summary>A sound asset: a name and a length in seconds.</summary>
	public class AudioClip : Object
	{
		private float m_Length = 1f;
		private int m_Channels = 1;
		private int m_Frequency = 44100;

		public AudioClip() { }
		public AudioClip(string name, float length) { this.name = name; m_Length = length; }

		public float length { get { return m_Length; } }
		public int channels { get { return m_Channels; } }
		public int frequency { get { return m_Frequency; } }
		public int samples { get { return (int)(m_Length * m_Frequency); } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip(name, frequency > 0 ? (float)lengthSamples / frequency : 0f);
			clip.m_Channels = channels;
			clip.m_Frequency = frequency;
			return clip;
		}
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
		private int m_OneShots = 0;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool mute { get; set; }
		public float spatialBlend { get; set; }
		public int priority { get; set; } = 128;
		public float panStereo { get; set; }
		public bool ignoreListenerPause { get; set; }
		public AudioMixerGroup outputAudioMixerGroup { get; set; }
		/// <summary>How many PlayOneShot calls it has had.</summary>
		public int oneShotCount { get { return m_OneShots; } }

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

		/// <summary>Seconds into the clip.</summary>
		public float time
		{
			get
			{
				if (m_Clip == null) return 0f;
				if (!m_Playing) return m_Position;
				float t = m_Position + Elapsed;
				if (loop && m_Clip.length > 0f) return t % m_Clip.length;
				return Math.Min(t, m_Clip.length);
			}
			set
			{
				m_Position = value;
				m_StartStamp = Time.unscaledTime;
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
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void PlayScheduled(double time) { Play(); }

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) m_OneShots++; }

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
			m_Position = 0f;
		}
		public void Pause()
		{
			if (!m_Playing) return;
			m_Position = time;
			m_Playing = false;
			m_Paused = true;
		}
		public void UnPause()
		{
			if (!m_Paused) return;
			m_Paused = false;
			m_Playing = true;
			m_StartStamp = Time.unscaledTime;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	/// <summary>The ears of the scene, with the global volume and pause.</summary>
	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
