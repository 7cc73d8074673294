// Stand-in for UnityEngine.Audio's mixer: its groups by path and its exposed parameters; no sound is mixed.
using System;
using System.Collections.Generic;

namespace UnityEngine.Audio
{
	/// <summary>A mixer: a tree of groups ("Master/Music" style paths) and exposed float parameters.</summary>
	public class AudioMixer : Object
	{
		private List<AudioMixerGroup> m_Groups = new List<AudioMixerGroup>();

		public AudioMixer() { }

		/// <summary>For the host: a mixer with the groups at these paths (and their parents), in order.</summary>
		public static AudioMixer Create(string name, params string[] groupPaths)
		{
			AudioMixer mixer = new AudioMixer();
			mixer.name = name;
			for (int i = 0; i < groupPaths.Length; i++) mixer.AddGroup(groupPaths[i]);
			return mixer;
		}

		/// <summary>Adds the group at that path, and any missing parent; returns it.</summary>
		public AudioMixerGroup AddGroup(string path)
		{
			string[] parts = path.Split('/');
			AudioMixerGroup group = null;
			string sub = "";
			for (int i = 0; i < parts.Length; i++)
			{
				sub = i == 0 ? parts[0] : sub + "/" + parts[i];
				group = FindGroup(sub);
				if (group == null)
				{
					group = new AudioMixerGroup(this, parts[i], sub);
					m_Groups.Add(group);
				}
			}
			return group;
		}

		private AudioMixerGroup FindGroup(string path)
		{
			for (int i = 0; i < m_Groups.Count; i++)
			{
				if (m_Groups[i].path == path) return m_Groups[i];
			}
			return null;
		}

		//////////////////////////////////////////////////////////////////////////
		/// <summary>As Unity: the groups at subPath and below it; a path not from the root matches a group anywhere ending in it.</summary>
		public AudioMixerGroup[] FindMatchingGroups(string subPath)
		{
			List<AudioMixerGroup> result = new List<AudioMixerGroup>();
			string key = subPath.Trim('/');
			for (int i = 0; i < m_Groups.Count; i++)
			{
				string p = m_Groups[i].path;
				if (key.Length == 0 || PathMatches(p, key)) result.Add(m_Groups[i]);
			}
			return result.ToArray();
		}

		private static bool PathMatches(string path, string key)
		{
			string[] parts = path.Split('/');
			string[] keys = key.Split('/');
			for (int start = 0; start + keys.Length <= parts.Length; start++)
			{
				bool ok = true;
				for (int k = 0; k < keys.Length && ok; k++) ok = parts[start + k] == keys[k];
				if (ok) return true;
			}
			return false;
		}

		//////////////////////////////////////////////////////////////////////////
		/// <summary>Sets an exposed parameter (every name counts as exposed here; nothing reads it back).</summary>
		public bool SetFloat(string name, float value)
		{
			return true;
		}
	}

	/// <summary>A group of a mixer, with its path from the root.</summary>
	public class AudioMixerGroup : Object
	{
		private AudioMixer m_Mixer;
		private string m_Path;

		internal AudioMixerGroup(AudioMixer mixer, string name, string path)
		{
			m_Mixer = mixer;
			m_Path = path;
			this.name = name;
		}

		public AudioMixer audioMixer { get { return m_Mixer; } }
		/// <summary>"Master/SoundFX/Weapons" style.</summary>
		public string path { get { return m_Path; } }
	}
}
