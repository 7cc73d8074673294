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
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	/// <summary>An animation clip: a name, a length in seconds and a wrap mode.</summary>
	public class AnimationClip : Object
	{
		public AnimationClip() { }
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }

		public float length { get; set; } = 1f;
		public float frameRate { get; set; } = 60f;
		public WrapMode wrapMode { get; set; } = WrapMode.Default;
		public bool legacy { get; set; } = true;
	}

	/// <summary>The playback state of one clip in an Animation: its time runs with game time while enabled.</summary>
	public class AnimationState : TrackedReference
	{
		private Animation m_Owner;
		private AnimationClip m_Clip;
		private string m_Name;
		private float m_Time = 0f;
		private float m_Stamp = 0f;
		private bool m_Enabled = false;

		internal AnimationState(Animation owner, AnimationClip clip, string name)
		{
			m_Owner = owner;
			m_Clip = clip;
			m_Name = name;
			wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : owner.wrapMode;
		}

		public AnimationClip clip { get { return m_Clip; } }
		public string name { get { return m_Name; } set { m_Name = value; } }
		public float length { get { return m_Clip.length; } }
		public float speed { get; set; } = 1f;
		public float weight { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }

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
				if (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever) return true;
				return time < length;
			}
		}
	}

	/// <summary>Unity's base of AnimationState.</summary>
	public class TrackedReference
	{
		public static implicit operator bool(TrackedReference exists) { return exists != null; }
	}

	/// <summary>The legacy animation component: clips by name, each with its AnimationState.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		private List<AnimationClip> m_Clips = new List<AnimationClip>();
		private List<string> m_ClipNames = new List<string>();
		private AnimationClip m_Clip;
		private Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		private int m_SampleCount = 0;

		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; } = WrapMode.Default;
		public bool animatePhysics { get; set; }

		/// <summary>The default clip, which Play() plays.</summary>
		public AnimationClip clip
		{
			get { return m_Clip; }
			set
			{
				m_Clip = value;
				if (value != null && GetClip(value.name) == null) AddClip(value, value.name);
			}
		}

		/// <summary>How many times Sample has run.</summary>
		public int sampleCount { get { return m_SampleCount; } }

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
		public void RemoveClip(string clipName)
		{
			int index = m_ClipNames.IndexOf(clipName);
			if (index < 0) return;
			m_Clips.RemoveAt(index);
			m_ClipNames.RemoveAt(index);
			m_States.Remove(clipName);
		}
		public int GetClipCount() { return m_Clips.Count; }
		public AnimationClip GetClip(string name)
		{
			int index = m_ClipNames.IndexOf(name);
			return index >= 0 ? m_Clips[index] : null;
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
					state = new AnimationState(this, m_Clips[index], name);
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
		public bool isPlaying
		{
			get
			{
				for (int i = 0; i < m_ClipNames.Count; i++)
				{
					if (this[m_ClipNames[i]].playing) return true;
				}
				return false;
			}
		}
		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.playing;
		}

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
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		public void Stop()
		{
			for (int i = 0; i < m_ClipNames.Count; i++) Stop(m_ClipNames[i]);
		}
		public void Stop(string name)
		{
			AnimationState state = this[name];
			if (state == null) return;
			state.enabled = false;
			state.time = 0f;
		}
		public void Rewind()
		{
			for (int i = 0; i < m_ClipNames.Count; i++) this[m_ClipNames[i]].time = 0f;
		}
		public void Rewind(string name)
		{
			AnimationState state = this[name];
			if (state != null) state.time = 0f;
		}

		/// <summary>Applies the states at their current times (nothing to move here).</summary>
		public void Sample() { m_SampleCount++; }
	}

	//////////////////////////////////////////////////////////////////////////
	/// <summary>The Mecanim animator: keeps the last state played and the parameters set.</summary>
	public class Animator : Behaviour
	{
		private string m_CurrentState = "";
		private int m_CurrentStateHash = 0;
		private float m_StateTime = 0f;
		private Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		private Dictionary<string, int> m_Ints = new Dictionary<string, int>();
		private Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		private HashSet<string> m_Triggers = new HashSet<string>();

		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }

		/// <summary>The name of the state last played ("" before any).</summary>
		public string currentStateName { get { return m_CurrentState; } }
		/// <summary>The hash of the state last played (Animator.StringToHash of its name).</summary>
		public int currentStateHash { get { return m_CurrentStateHash; } }
		/// <summary>The normalized time the last Play started the state at.</summary>
		public float currentStateStartTime { get { return m_StateTime; } }

		public static int StringToHash(string name) { return Shader.PropertyToID("anim:" + name); }

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime)
		{
			m_CurrentState = stateName;
			m_CurrentStateHash = StringToHash(stateName);
			m_StateTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
		}
		public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			m_CurrentState = "";
			m_CurrentStateHash = stateNameHash;
			m_StateTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
		}
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }

		public void SetTrigger(string name) { m_Triggers.Add(name); }
		public void ResetTrigger(string name) { m_Triggers.Remove(name); }
		/// <summary>Whether the trigger is set and not yet reset.</summary>
		public bool IsTriggerSet(string name) { return m_Triggers.Contains(name); }

		public void SetBool(string name, bool value) { m_Bools[name] = value; }
		public bool GetBool(string name)
		{
			bool b;
			return m_Bools.TryGetValue(name, out b) && b;
		}
		public void SetFloat(string name, float value) { m_Floats[name] = value; }
		public float GetFloat(string name)
		{
			float f;
			return m_Floats.TryGetValue(name, out f) ? f : 0f;
		}
		public void SetInteger(string name, int value) { m_Ints[name] = value; }
		public int GetInteger(string name)
		{
			int i;
			return m_Ints.TryGetValue(name, out i) ? i : 0;
		}
	}
}
