/*
 * Crossfades between the frontend and in-game music sources. The current source is faded out to
 * zero, stopped, and the new source is played and faded in to full volume, each fade taking
 * FADE_TIME seconds at most. Only one switch coroutine runs at a time. A new request stops the
 * running one mid-fade, and the next switch fades out from whatever volume was reached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GlobalMusicManager : MonoBehaviour
{
	public AudioSource m_FrontendMusic;
	public AudioSource m_IngameMusic;

	private AudioSource m_MusicSource;
	private Coroutine m_MusicSwitchRoutine;

	private static GlobalMusicManager m_Instance;

    /// <summary>
    /// Seconds for a full fade between 0 and 1. A fade from a partial volume takes proportionally
    /// less.
    /// </summary>
    private const float FADE_TIME = 0.6f;

	////
	//// General Unity callbacks
	////
	void Awake()
	{
		if (m_Instance == null)
		{
			m_Instance = this;
		}
	}

	////
	//// Helper functions
	////
	private void SwitchToAudioSource(AudioSource src)
	{
		if (m_MusicSwitchRoutine != null)
		{
			// After an interruption, m_MusicSource is whichever source was last assigned, still at
			// its partial volume, and the new switch fades that one out.
			StopCoroutine(m_MusicSwitchRoutine);
		}

		m_MusicSwitchRoutine = StartCoroutine(MusicSwitch(src));
	}

	private IEnumerator MusicSwitch(AudioSource src)
	{
		// Switching to the source that is already current and at full volume does nothing.
		if (m_MusicSource == src && (src == null || src.volume >= 1.0f))
		{
			m_MusicSwitchRoutine = null;
            yield break;
		}

		float vol;

		// Base music volume
		if (m_MusicSource != null)
		{
            vol = m_MusicSource.volume;
            while (vol > 0.0f)
            {
                // Example: at 60 fps each step is about 0.0167 / 0.6 ≈ 0.028, so a full fade-out
                // takes about 36 frames.
                vol -= Time.deltaTime / FADE_TIME;
                if (vol < 0.0f)
                {
                    vol = 0.0f;
                }

                // Lower source volume
                m_MusicSource.volume = vol;

                yield return null;
            }

            // A source faded out this way is stopped, so playing it again later restarts it from
            // the beginning.
            m_MusicSource.Stop();
		}

		// Transition music
        if (src != null)
        {
            // Assigned before fading in, so if this switch is interrupted, the next one fades this
            // source out.
            m_MusicSource = src;
            m_MusicSource.Play();

            // The fade-in always begins from silence, even when src was the current source at a
            // partial volume, because it was just faded out above.
            vol = 0.0f;
            while (vol < 1.0f)
            {
                vol += Time.deltaTime / FADE_TIME;
                if (vol > 1.0f)
                {
                    vol = 1.0f;
                }

                // Raise source volume
                m_MusicSource.volume = vol;

                yield return null;
            }
        }

		m_MusicSwitchRoutine = null;
	}

	////
	//// External functions
	////
	public static void SwitchToFrontendMusic()
	{
		m_Instance.SwitchToAudioSource(m_Instance.m_FrontendMusic);
	}

	public static void SwitchToIngameMusic()
	{
		m_Instance.SwitchToAudioSource(m_Instance.m_IngameMusic);
	}
}
