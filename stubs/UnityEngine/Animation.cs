// Stand-in for Unity's animation components: they keep the clip, state and time the code sets and reads; nothing moves.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>What a clip does at its end.</summary>
	public enum WrapMode
	{
		Default = 0,
		Loop = 2
	}

	/// <summary>An animation clip: a name and a length in seconds.</summary>
	public class AnimationClip : Object
	{
		public AnimationClip() { }
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }

		public float length { get; set; } = 1f;
	}

	/// <summary>The playback state of one clip in an Animation: its time runs with game time while enabled.</summary>
	public class AnimationState : TrackedReference
	{
		private AnimationClip m_Clip;
		private float m_Time = 0f;
		private float m_Stamp = 0f;
		private bool m_Enabled = false;

		internal AnimationState(AnimationClip clip)
		{
			m_Clip = clip;
		}

		public float length { get { return m_Clip.length; } }
		public float speed { get; } = 1f;
		public WrapMode wrapMode { get; }

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				m_Time = time;
				m_Stamp = Time.time;
				m_Enabled = value;
			}
		}

		/// <summary>Seconds into the clip; advances with Time.time while enabled.</summary>
		public float time
		{
			get { return m_Enabled ? m_Time + (Time.time - m_Stamp) * speed : m_Time; }
			set { m_Time = value; m_Stamp = Time.time; }
		}
		public float normalizedTime
		{
			get { return length > 0f ? time / length : 1f; }
			set { time = value * length; }
		}

		/// <summary>Enabled and not past the end of a clip that stops there.</summary>
		internal bool playing
		{
			get
			{
				if (!m_Enabled) return false;
				return time < length;
			}
		}
	}

	/// <summary>Unity's base of AnimationState.</summary>
	public class TrackedReference
	{
	}

	/// <summary>The legacy animation component: clips by name, each with its AnimationState.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		private List<AnimationClip> m_Clips = new List<AnimationClip>();
		private List<string> m_ClipNames = new List<string>();
		private AnimationClip m_Clip;
		private Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

		public bool playAutomatically { get; set; } = true;

		public void AddClip(AnimationClip clip, string newName)
		{
			int index = m_ClipNames.IndexOf(newName);
			if (index >= 0)
			{
				m_Clips[index] = clip;
				m_States.Remove(newName);
			}
			else
			{
				m_Clips.Add(clip);
				m_ClipNames.Add(newName);
			}
			if (m_Clip == null) m_Clip = clip;
		}

		/// <summary>The state of the clip of that name, or null.</summary>
		public AnimationState this[string name]
		{
			get
			{
				int index = m_ClipNames.IndexOf(name);
				if (index < 0) return null;
				AnimationState state;
				if (!m_States.TryGetValue(name, out state))
				{
					state = new AnimationState(m_Clips[index]);
					m_States[name] = state;
				}
				return state;
			}
		}

		public IEnumerator GetEnumerator()
		{
			List<AnimationState> states = new List<AnimationState>();
			for (int i = 0; i < m_ClipNames.Count; i++) states.Add(this[m_ClipNames[i]]);
			return states.GetEnumerator();
		}

		//////////////////////////////////////////////////////////////////////////

		/// <summary>Plays the default clip from its start (false when there is none).</summary>
		public bool Play()
		{
			if (m_Clip == null) return false;
			int index = m_Clips.IndexOf(m_Clip);
			return index >= 0 && Play(m_ClipNames[index]);
		}
		/// <summary>Plays the named clip from its start, stopping the others (false when there is no such clip).</summary>
		public bool Play(string animation)
		{
			AnimationState target = this[animation];
			if (target == null) return false;
			for (int i = 0; i < m_ClipNames.Count; i++)
			{
				AnimationState state = this[m_ClipNames[i]];
				if (state != target) state.enabled = false;
			}
			if (!target.playing) target.time = 0f;
			target.enabled = true;
			return true;
		}

		/// <summary>Applies the states at their current times (nothing to move here).</summary>
		public void Sample() { }
	}

	//////////////////////////////////////////////////////////////////////////
	/// <summary>The Mecanim animator: nothing reads its state back, so Play only takes the call.</summary>
	public class Animator : Behaviour
	{
		public void Play(string stateName) { }
	}
}
