/*
 * Holds one shared audio mixer and sets its exposed volume and pitch values through static
 * methods. The first instance to wake serves every static call, and later instances are ignored.
 * On Start, the stored music, voice and SFX volumes are pushed back into the mixer. Each volume
 * setter writes to the mixer and also records the value in the persistent data object, so the same
 * levels come back on the next load.
 */
using UnityEngine;
using UnityEngine.Audio;

public class GlobalAudioMixerManager : MonoBehaviour
{
    public AudioMixer m_MasterAudioMixer;

	////
	//// Static data
	////
    protected static GlobalAudioMixerManager m_Instance = null;

	////
	//// Main API for rest of the game code
	////
    public static AudioMixer GetMixer()
    {
        // Reads from whichever instance registered first in Awake.
        return m_Instance.m_MasterAudioMixer;
    }

	////
	//// General Unity callbacks
	////
	void Awake()
	{
		// Only the first instance to wake is registered; later ones stay in the scene but the
		// static API never uses them.
		if (m_Instance == null)
		{
			m_Instance = this;
		}
	}

    void Start()
    {
        PersistentData Data = PersistentDataManager.GetData();
        // These go through the public setters, so the loaded values are also written back into the
        // persistent data object.
        SetGlobalMusicVolume(Data.VolumeMusicGet());
        SetGlobalVoiceVolume(Data.VolumeVoiceGet());
        SetGlobalSFXVolume(Data.VolumeSFXGet());
    }

	////
	//// External functions
	////
	public static void SetGlobalSFXPitch(float pitch)
	{
        // Before any instance has woken, every setter silently does nothing.
        if (m_Instance)
        {
            // The group is only used to reach its owning mixer. The path must match at least one
            // group, or indexing [0] throws.
            AudioMixerGroup[] matchingGroups = m_Instance.m_MasterAudioMixer.FindMatchingGroups("Master/SoundFX");
            matchingGroups[0].audioMixer.SetFloat("SoundFXPitch", pitch);
        }
	}

    public static void SetGlobalMusicVolume(float vol)
    {
        if (m_Instance)
        {
            AudioMixerGroup[] matchingGroups = m_Instance.m_MasterAudioMixer.FindMatchingGroups("Master/Music");
            matchingGroups[0].audioMixer.SetFloat("MusicVolume", vol);
            // Storing the value here is what lets Start reapply it later.
            PersistentDataManager.GetData().VolumeMusicSet(vol);
        }
    }

    public static void SetGlobalSFXVolume(float vol)
    {
        if (m_Instance)
        {
            AudioMixerGroup[] matchingGroups = m_Instance.m_MasterAudioMixer.FindMatchingGroups("Master/SoundFX");
            matchingGroups[0].audioMixer.SetFloat("SoundFXVolume", vol);
            PersistentDataManager.GetData().VolumeSFXSet(vol);
        }
    }

    public static void SetGlobalVoiceVolume(float vol)
    {
        if (m_Instance)
        {
            AudioMixerGroup[] matchingGroups = m_Instance.m_MasterAudioMixer.FindMatchingGroups("Master/Voice");
            matchingGroups[0].audioMixer.SetFloat("VoiceVolume", vol);
            PersistentDataManager.GetData().VolumeVoiceSet(vol);
        }
    }
}
