using UnityEngine;

/// <summary>
/// Keeps a pool of AudioSources for each managed effect on one "ManagedSFX" object, plus a single
/// music source.
/// </summary>
public class AudioManager : MonoBehaviour
{

    //-------------------------------------------

    public enum ManagedSFX
    {
        /// <summary>
        /// None is -1, so the first entry is 0 and Max equals the count, 47. The entries index
        /// NUM_SOURCES, MIXER_GROUP, PITCH_RANGE, MIN_INTERVAL and m_ManagedSFXClips, which must
        /// all follow this order.
        /// </summary>
        None = -1,
        SpeechSSAttack,
        SpeechIncoming,
        SpeechPowerLow,
        SpeechSpare2,
        SpeechSpare3,
        SpeechSpare4,
        SpeechSpare5,
        /// <summary>
        /// Variant groups must stay consecutive: Laser1-4, ExplosionSmall1-4, ExplosionLarge1-4,
        /// RailGun1-3, EnemyLaser1-3, SpiralDeath1-3, BeamTurret1-3, InterceptorTurret1-3,
        /// Missile1-3 and EnemyMissile1-2. PlayManagedSFX picks a variant by adding an offset to
        /// the first member.
        /// </summary>
        Laser1,
        Laser2,
        Laser3,
        Laser4,
        ExplosionSmall1,
        ExplosionSmall2,
        ExplosionSmall3,
        ExplosionSmall4,
        ExplosionLarge1,
        ExplosionLarge2,
        ExplosionLarge3,
        ExplosionLarge4,
        RailGun1,
        RailGun2,
        RailGun3,
        GemPickup,
        Upgrade,
        EnemyLaser1,
        EnemyLaser2,
        EnemyLaser3,
        SpiralDeath1,
        SpiralDeath2,
        SpiralDeath3,
        CloakActivate,
        CloakDeActivate,
        FighterLaunch,
        BeamShot1,
        BeamTurret1,
        BeamTurret2,
        BeamTurret3,
        InterceptorTurret1,
        InterceptorTurret2,
        InterceptorTurret3,
        Sell,
        Crystal_Dropoff,
        Missile1,
        Missile2,
        Missile3,
        EnemyMissile1,
        EnemyMissile2,
        Max
    }

    // Sound data.
    protected static int[] NUM_SOURCES = new int[]
    {                                                       // Num Sources
        1,              // SpeechSSAttack                   1
        1,              // SpeechIncoming                   1
        1,              // SpeechPowerLow                   1
        0,              // SpeechSpare2                   
        0,              // SpeechSpare3
        0,              // SpeechSpare4
        0,              // SpeechSpare5
        1,              // Laser1                           1
        1,              // Laser2                           1
        1,              // Laser3                           1              
        1,              // Laser4                           1
        1,              // ExplosionSmall1                  1
        1,              // ExplosionSmall2                  1
        1,              // ExplosionSmall3                  1
        1,              // ExplosionSmall4                  1
        1,              // ExplosionLarge1                  1
        1,              // ExplosionLarge2                  1
        1,              // ExplosionLarge3                  1
        1,              // ExplosionLarge4                  1
        1,              // RailGun1                         1
        1,              // RailGun2                         1
        1,              // RailGun3                         1
        1,              // GemPickup                        1
        1,              // Upgrade                          1
        1,              // EnemyLaser1                      1
        1,              // EnemyLaser2                      1
        1,              // EnemyLaser3                      1
        1,              // SpiralDeath1                     1
        1,              // SpiralDeath2                     1
        1,              // SpiralDeath3                     1
        1,              // CloakActivate                    1
        1,              // CloakDeActivate                  1
        1,              // FighterLaunch                    1
        3,              // BeamShot1                        3
        1,              // BeamTurret1                      1
        1,              // BeamTurret2                      1
        1,              // BeamTurret3                      1      
        1,              // InterceptorTurret1               1
        1,              // InterceptorTurret2               1
        1,              // InterceptorTurret3               1
        1,              // Sell                             1
        1,              // Crystal_Dropoff                  1
        1,              // Missile1                         1
        1,              // Missile2                         1
        1,              // Missile3                         1
        1,              // EnemyMissile1                    1
        1,              // EnemyMissile2                    1
    };

    /// <summary>
    /// One mixer path per effect, in enum order. Start uses the first group FindMatchingGroups
    /// returns, so every path must match at least one group in the mixer.
    /// </summary>
    protected static string[] MIXER_GROUP = new string[]
    {
        "Master/Voice",                         // SpeechSSAttack
        "Master/Voice",                         // SpeechIncoming
        "Master/Voice",                         // SpeechPowerLow
        "Master/Voice",                         // SpeechSpare2
        "Master/Voice",                         // SpeechSpare3
        "Master/Voice",                         // SpeechSpare4
        "Master/Voice",                         // SpeechSpare5
        "Master/SoundFX/Weapons/Lasers",        // Laser1
        "Master/SoundFX/Weapons/Lasers",        // Laser2
        "Master/SoundFX/Weapons/Lasers",        // Laser3
        "Master/SoundFX/Weapons/Lasers",        // Laser4
        "Master/SoundFX/Weapons/Explosions",    // ExplosionSmall1
        "Master/SoundFX/Weapons/Explosions",    // ExplosionSmall2
        "Master/SoundFX/Weapons/Explosions",    // ExplosionSmall3
        "Master/SoundFX/Weapons/Explosions",    // ExplosionSmall4
        "Master/SoundFX/Weapons/Explosions",    // ExplosionLarge1
        "Master/SoundFX/Weapons/Explosions",    // ExplosionLarge2
        "Master/SoundFX/Weapons/Explosions",    // ExplosionLarge3
        "Master/SoundFX/Weapons/Explosions",    // ExplosionLarge4
        "Master/SoundFX/Weapons/Lasers",        // RailGun1
        "Master/SoundFX/Weapons/Lasers",        // RailGun2
        "Master/SoundFX/Weapons/Lasers",        // RailGun3
        "Master/SoundFX/Other",                 // GemPickup
        "Master/SoundFX/Other",                 // Upgrade
        "Master/SoundFX/Weapons/Lasers",        // EnemyLaser1
        "Master/SoundFX/Weapons/Lasers",        // EnemyLaser2
        "Master/SoundFX/Weapons/Lasers",        // EnemyLaser3
        "Master/SoundFX/Weapons/Explosions",    // SpiralDeath1
        "Master/SoundFX/Weapons/Explosions",    // SpiralDeath2
        "Master/SoundFX/Weapons/Explosions",    // SpiralDeath3
        "Master/SoundFX/Other",                 // CloakActivate
        "Master/SoundFX/Other",                 // CloakDeActivate
        "Master/SoundFX/Other",                 // FighterLaunch
        "Master/SoundFX/Weapons/Lasers",        // BeamShot1
        "Master/SoundFX/Weapons/Lasers",        // BeamTurret1
        "Master/SoundFX/Weapons/Lasers",        // BeamTurret2
        "Master/SoundFX/Weapons/Lasers",        // BeamTurret3
        "Master/SoundFX/Weapons/Lasers",        // InterceptorTurret1
        "Master/SoundFX/Weapons/Lasers",        // InterceptorTurret2
        "Master/SoundFX/Weapons/Lasers",        // InterceptorTurret3
        "Master/SoundFX/Other",                 // Sell
        "Master/SoundFX/Other",                 // Crystal_Dropoff
        "Master/SoundFX/Weapons/Missiles",      // Missile1 missile launch
        "Master/SoundFX/Weapons/Missiles",      // Missile2 missile detonate
        "Master/SoundFX/Weapons/Missiles",      // Missile3 incoming missile
        "Master/SoundFX/Weapons/Missiles",      // EnemyMissile1 missile launch
        "Master/SoundFX/Weapons/Missiles",      // EnemyMissile2 missile detonate
    };

    // fraction of the pitch to randomly vary for each sound. use 0 for voice ( no variation )
    // note: this is not percentage of pitch ratio, rather it is percentage of sound pitch itself.
    protected static float[] PITCH_RANGE = new float[]
    {
        0f,                 // SpeechSSAttack
        0f,                 // SpeechIncoming
        0f,                 // SpeechPowerLow
        0f,                 // SpeechSpare2
        0f,                 // SpeechSpare3
        0f,                 // SpeechSpare4
        0f,                 // SpeechSpare5
        0.4f,               // Laser1
        0.4f,               // Laser2
        0.4f,               // Laser3              
        0.4f,               // Laser4
        0.2f,               // ExplosionSmall1
        0.2f,               // ExplosionSmall2
        0.2f,               // ExplosionSmall3
        0.2f,               // ExplosionSmall4
        0.2f,               // ExplosionLarge1
        0.2f,               // ExplosionLarge2
        0.2f,               // ExplosionLarge3
        0.2f,               // ExplosionLarge4
        0.4f,               // RailGun1
        0.4f,               // RailGun2
        0.4f,               // RailGun3
        0f,                 // GemPickup
        0f,                 // Upgrade
        0.4f,               // EnemyLaser1
        0.4f,               // EnemyLaser2
        0.4f,               // EnemyLaser3
        0.2f,               // SpiralDeath1
        0.2f,               // SpiralDeath2
        0.2f,               // SpiralDeath3
        0.2f,               // CloakActivate
        0.2f,               // CloakDeActivate
        0.2f,               // FighterLaunch
        0.3f,               // BeamShot1
        0.3f,               // BeamTurret1
        0.3f,               // BeamTurret2
        0.3f,               // BeamTurret3
        0.3f,               // InterceptorTurret1
        0.3f,               // InterceptorTurret2
        0.3f,               // InterceptorTurret3
        0f,                 // Sell
        0f,                 // Crystal_Dropoff
        0.3f,               // Missile1
        0.3f,               // Missile2
        0.3f,               // Missile3
        0.3f,               // EnemyMissile1
        0.3f,               // EnemyMissile2
    };

    // min beween playing same sound in seconds - useful for not hearing same voice over & over, and for not playing sounds 
    // that might clobber our sound engine
    protected static float[] MIN_INTERVAL = new float[]
    {
        10f,                // SpeechSSAttack
        5f,                 // SpeechIncoming
        20f,                // SpeechPowerLow
        0f,                 // SpeechSpare2
        0f,                 // SpeechSpare3
        0f,                 // SpeechSpare4
        0f,                 // SpeechSpare5
        0f,                 // Laser1
        0f,                 // Laser2
        0f,                 // Laser3              
        0f,                 // Laser4
        0f,                 // ExplosionSmall1
        0f,                 // ExplosionSmall2
        0f,                 // ExplosionSmall3
        0f,                 // ExplosionSmall4
        0f,                 // ExplosionLarge1
        0f,                 // ExplosionLarge2
        0f,                 // ExplosionLarge3
        0f,                 // ExplosionLarge4
        0f,                 // RailGun1
        0f,                 // RailGun2
        0f,                 // RailGun3
        0f,                 // GemPickup
        0f,                 // Upgrade
        0f,                 // EnemyLaser1
        0f,                 // EnemyLaser2
        0f,                 // EnemyLaser3
        0f,                 // SpiralDeath1
        0f,                 // SpiralDeath2
        0f,                 // SpiralDeath3
        0f,                 // CloakActivate
        0f,                 // CloakDeActivate
        0f,                 // FighterLaunch
        0f,                 // BeamShot1
        0f,                 // BeamTurret1
        0f,                 // BeamTurret2
        0f,                 // BeamTurret3
        0f,                 // InterceptorTurret1
        0f,                 // InterceptorTurret2
        0f,                 // InterceptorTurret3
        0f,                 // Sell
        0f,                 // Crystal_Dropoff
        0f,                 // Missile1
        0f,                 // Missile2
        0f,                 // Missile3
        0f,                 // EnemyMissile1
        0f,                 // EnemyMissile2
    };

    //-------------------------------------------

    // Audio.
    [Tooltip("Must be in same order as ManagedSFX enum!")]
    public AudioClip[] m_ManagedSFXClips = new AudioClip[(int)ManagedSFX.Max];
    /// <summary>
    /// Both music clips play once, without looping, on the same music source.
    /// </summary>
    public AudioClip m_GameOverMusicClip;
    public AudioClip m_VictoryMusicClip;


    //-------------------------------------------

    // Variables
    protected static AudioManager m_Instance = null;

    /// <summary>
    /// Every pooled source and the music source are components on this one object.
    /// </summary>
    protected GameObject m_ManagedSFXObject;
    /// <summary>
    /// Dimension 47 is one row per effect, and 8 is the most sources an effect can have. A
    /// NUM_SOURCES entry above 8 would index past the array.
    /// </summary>
    protected AudioSource[,] m_ManagedSFXSources = new AudioSource[(int)ManagedSFX.Max, GlobalDefines.AUDIO_MANAGED_SFX_NUM_SOURCES_MAX];
    /// <summary>
    /// Seconds left before this exact index may play again. 0 means it can play now.
    /// </summary>
    protected float[] m_ManagedSFXIntervalTimer = new float[(int)ManagedSFX.Max];
    protected AudioSource m_MusicAudioSource;

    //-------------------------------------------

    void Awake()
    {
        m_Instance = this;
    }

    //-------------------------------------------

    void Start()
    {
        // Sources are created in Start, not Awake. Until Start runs, every slot is null and
        // PlayManagedSFX plays nothing.
        m_ManagedSFXObject = new GameObject("ManagedSFX");
        for (int i = 0; i < ((int)ManagedSFX.Max); i++)
        {
            // At least one source and a valid clip?
            if (NUM_SOURCES[i] > 0 && m_ManagedSFXClips[i] != null)
            {
                // Find matching groups.
                UnityEngine.Audio.AudioMixerGroup[] matchingGroups = GlobalAudioMixerManager.GetMixer().FindMatchingGroups(MIXER_GROUP[i]);

                // Create sources.
                for (int j = 0; j < NUM_SOURCES[i]; j++)
                {
                    // Add AudioSource.
                    m_ManagedSFXSources[i, j] = m_ManagedSFXObject.AddComponent<AudioSource>();
                    m_ManagedSFXSources[i, j].playOnAwake = false;
                    m_ManagedSFXSources[i, j].clip = m_ManagedSFXClips[i];
                    // A path with no matching group leaves the array empty and throws an
                    // IndexOutOfRangeException here.
                    m_ManagedSFXSources[i, j].outputAudioMixerGroup = matchingGroups[0];
                }
            }
        }

        // Music
        m_MusicAudioSource = m_ManagedSFXObject.AddComponent<AudioSource>();
        // The mixer must contain a "Master/Music" group, or this index throws.
        m_MusicAudioSource.outputAudioMixerGroup = GlobalAudioMixerManager.GetMixer().FindMatchingGroups("Master/Music")[0];
    }

    //-------------------------------------------

    void Update()
    {
        // Decrement interval timers.
        for (int i = 0; i < (int)AudioManager.ManagedSFX.Max; i++)
        {
            // Clear.
            if (m_ManagedSFXIntervalTimer[i] > 0f)
            {
                // Unscaled time keeps cooldowns running while Time.timeScale is 0. For example,
                // SpeechPowerLow waits 20 real seconds between plays.
                m_ManagedSFXIntervalTimer[i] -= Time.unscaledDeltaTime;
                if (m_ManagedSFXIntervalTimer[i] < 0f)
                {
                    // Clamped to exactly 0 because PlayManagedSFX only plays when the timer equals
                    // 0.
                    m_ManagedSFXIntervalTimer[i] = 0f;
                }
            }
        }
    }

    //-------------------------------------------
    #region SFX

    //-------------------------------------------

    public static void PlayManagedSFX(AudioManager.ManagedSFX type)
    {
        // None is ignored because -1 would index below every table.
        if (type == AudioManager.ManagedSFX.None)
        {
            return;
        }

        int index = (int)type;

        // Some sounds, like lasers, should have more than 1 clip so they don't sound robotic.
        if (type == AudioManager.ManagedSFX.ExplosionSmall1)
        {
            // Random.Range with int arguments excludes the maximum, so (0, 4) picks
            // ExplosionSmall1 to ExplosionSmall4.
            index = index + Random.Range(0, 4);
        }
        else if (type == AudioManager.ManagedSFX.ExplosionLarge1)
        {
            index = index + Random.Range(0, 4);
        }
        else if (type == AudioManager.ManagedSFX.Laser1)
        {
            index = index + Random.Range(0, 4);
        }
        else if (type == AudioManager.ManagedSFX.RailGun1)
        {
            // (0, 3) picks one of three variants, RailGun1 to RailGun3. The same holds for the
            // other three-variant groups below.
            index = index + Random.Range(0, 3);
        }
        else if (type == AudioManager.ManagedSFX.EnemyLaser1)
        {
            index = index + Random.Range(0, 3);
        }
        else if (type == AudioManager.ManagedSFX.SpiralDeath1)
        {
            index = index + Random.Range(0, 3);
        }
        else if (type == AudioManager.ManagedSFX.BeamTurret1)
        {
            index = index + Random.Range(0, 3);
        }
        else if (type == AudioManager.ManagedSFX.InterceptorTurret1)
        {
            index = index + Random.Range(0, 3);
        }
        else if (type == AudioManager.ManagedSFX.Missile1)
        {
            // Picks among Missile1, Missile2 and Missile3.
            index = index + Random.Range(0, 3);
        }
        else if (type == AudioManager.ManagedSFX.EnemyMissile1)
        {
            // (0, 2) picks EnemyMissile1 or EnemyMissile2.
            index = index + Random.Range(0, 2);
        }

        // Play only if not min interval from last time.
        if (m_Instance.m_ManagedSFXIntervalTimer[index] == 0f)
        {
            // The cooldown is checked for the chosen variant, so Laser1 cooling down does not
            // block Laser2. If every source is busy, the request is dropped and no cooldown
            // starts.
            for (int i = 0; i < GlobalDefines.AUDIO_MANAGED_SFX_NUM_SOURCES_MAX; i++)
            {
                // Only idle sources are used, so a playing sound is never cut off. Float
                // Random.Range includes both ends: a PITCH_RANGE of 0.4 gives pitch 0.6 to 1.4,
                // and 0 gives exactly 1.
                if (m_Instance.m_ManagedSFXSources[index, i] != null && !m_Instance.m_ManagedSFXSources[index, i].isPlaying)
                {
                    // Set pitch.
                    m_Instance.m_ManagedSFXSources[index, i].pitch = Random.Range(1f - PITCH_RANGE[index], 1f + PITCH_RANGE[index]);

                    // Play.
                    m_Instance.m_ManagedSFXSources[index, i].Play();

                    // Init interval.
                    m_Instance.m_ManagedSFXIntervalTimer[index] = MIN_INTERVAL[index];

                    // Break
                    return;
                }
            }
        }
    }

    //-------------------------------------------
    #endregion

    //-------------------------------------------
    #region Music

    //-------------------------------------------

    public static void PlayGameOverMusic()
    {
        // Game over and victory share one source, so the later call replaces the earlier one. If
        // the clip is missing, the current music keeps playing.
        if (m_Instance.m_MusicAudioSource != null && m_Instance.m_GameOverMusicClip != null)
        {
            m_Instance.m_MusicAudioSource.Stop();
            m_Instance.m_MusicAudioSource.loop = false;
            m_Instance.m_MusicAudioSource.clip = m_Instance.m_GameOverMusicClip;
            m_Instance.m_MusicAudioSource.Play();
        }
    }

    //-------------------------------------------

    public static void PlayVictoryMusic()
    {
        // Same steps as PlayGameOverMusic, using the victory clip.
        if (m_Instance.m_MusicAudioSource != null && m_Instance.m_VictoryMusicClip != null)
        {
            m_Instance.m_MusicAudioSource.Stop();
            m_Instance.m_MusicAudioSource.loop = false;
            m_Instance.m_MusicAudioSource.clip = m_Instance.m_VictoryMusicClip;
            m_Instance.m_MusicAudioSource.Play();
        }
    } 

    //-------------------------------------------
    #endregion
}
