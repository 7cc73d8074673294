/*
 * Runs one level session: time speed, pausing, and the level's single outcome. Awake registers the
 * instance, picks a fallback level and sets the prologue flag. Start begins the in-game music,
 * fades in from black and looks up the SpaceStation. When the station is gone, Update starts the
 * failure sequence, which reports Failure two seconds later. The victory sequence slows time,
 * plays camera and warp effects, then reports Victory. SetLevelState accepts only the first change
 * away from InProgress. It drives the UI, music, quests, rewards, saving and metrics, and
 * Abandoned or a prologue win fades out and loads the frontend.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour
{
	public LoadingScreen m_LoadingScreenPrefab;

	public string m_TestLevelName = "Level1";

	/// <summary>
	/// Kept apart from Time.timeScale so unpausing can restore the chosen speed.
	/// </summary>
	protected float m_TimeMulti = 1.0f;

	protected GameObject m_SpaceStation;
	protected bool m_bPaused;
	
	protected LevelState m_LevelState;

	protected bool m_bFailureSequenceInProgress;
	protected bool m_bVictorySequenceInProgress;

    protected bool m_bPrologueMode;

	////
	//// Static data
	////

	protected static LevelManager m_Instance = null;
	
	public enum LevelState
	{
		/// <summary>
		/// The default value, so a new manager starts in progress.
		/// </summary>
		InProgress = 0,
		Failure,
		Abandoned,
		Victory,
	}
	
	////
	//// External API
	////
    public static void TimeAdvanceMulti()
    {
        // Cycles 1 → 2 → 0.5 → 1. Any other stored value is left unchanged.
        if (m_Instance)
        {
            // Normal
            if (m_Instance.m_TimeMulti == 1.0f)
            {
                TimeSetMulti(2.0f);
            }
            // Sped up
            else if (m_Instance.m_TimeMulti == 2.0f)
            {
                TimeSetMulti(0.5f);
            }
            // Slowed down
            else if (m_Instance.m_TimeMulti == 0.5f)
            {
                TimeSetMulti(1.0f);
            }
        }
    }
	
	public static void TimeSetMulti(float newMulti)
	{
        if (m_Instance)
        {
			// Set new time multiplier
			m_Instance.m_TimeMulti = newMulti;

			// Set Unity timescale
			Time.timeScale = newMulti;

			// SFX pitch
            if (newMulti < 1.0f)
            {
                // Speeds below normal get the slow SFX pitch, speeds above normal the fast one,
                // and exactly 1 resets the pitch to 1.
                GlobalAudioMixerManager.SetGlobalSFXPitch(GlobalDefines.AUDIO_SFX_PITCH_SLOW);
            }
            else if (newMulti > 1.0f)
            {
                GlobalAudioMixerManager.SetGlobalSFXPitch(GlobalDefines.AUDIO_SFX_PITCH_FAST);
            }
            else
            {
                GlobalAudioMixerManager.SetGlobalSFXPitch(1.0f);
            }
        }
	}
	
	public static float TimeGetMulti()
	{
        if (m_Instance)
        {
            return m_Instance.m_TimeMulti;
        }

		// Reports normal speed when no manager exists.
		return 1.0f;
	}
	
	public static void PauseGame(bool bPaused)
	{
        if (!m_Instance)
        {
            return;
        }

        // A repeated request for the current state does nothing, so the menu is not shown or
        // hidden twice.
        if (m_Instance.m_bPaused != bPaused)
		{
	        // Flip
	        m_Instance.m_bPaused = bPaused;

	        // Pause
	        if (m_Instance.m_bPaused)
	        {
	            // The multiplier stays stored while time is frozen.
	            Time.timeScale = 0.0f;

	            GameUIManager.ShowPauseMenu();
	        }
	        // Unpause
	        else
	        {
	            // Restores the chosen speed, for example 2 if the game was sped up before pausing.
	            Time.timeScale = m_Instance.m_TimeMulti;

	            GameUIManager.HidePauseMenu();
	        }
        }
	}
	
	public static bool IsGamePaused()
	{
        if (m_Instance)
        {
    		return m_Instance.m_bPaused;
        }

		return false;
	}
	
	public static void SetLevelState(LevelManager.LevelState newState)
	{
		// Only the first transition out of InProgress takes effect. Later calls, such as Failure
		// after Victory, are ignored, and InProgress itself is never accepted.
		if (m_Instance && m_Instance.m_LevelState == LevelState.InProgress && newState != LevelState.InProgress)
		{
	        // Set new level state
            m_Instance.m_LevelState = newState;
			
	        // Force show GUI
            if (newState == LevelState.Failure)
            {
                GameUIManager.ShowGameOverUI();

                AudioManager.PlayGameOverMusic();
            }
            else if (newState == LevelState.Victory)
            {
                // Handle prologue victory
                if (LevelManager.IsPrologue())
                {
                    // A prologue win skips the victory UI and music and fades straight to the
                    // frontend.
                    MetricsManager.PrologueFinished();

                    // Transition to frontend
                    m_Instance.StartPrologueVictory();
                }
                // Standard victory handling
                else
                {
                    GameUIManager.ShowVictoryUI();

                    AudioManager.PlayVictoryMusic();
                }
            }

            // Persistent data operations
            PersistentData pData = PersistentDataManager.GetData();

            if (newState == LevelState.Victory && pData.SelectedGameModeGet() == GameMode.Campaign)
            {
				DailyQuestManager.NotifyCampaignGameVictory();
            }

            // Endless and Protect count every ending except abandonment, so a failure also counts
            // as finished.
            if (newState != LevelState.Abandoned && (pData.SelectedGameModeGet() == GameMode.Endless || pData.SelectedGameModeGet() == GameMode.Protect))
            {
                DailyQuestManager.NotifyEndlessGameFinished();
            }

            // Rewards are granted only on Victory, and the save happens before metrics and any
            // scene switch.
            pData.RewardsSetForCurrentLevel(newState == LevelState.Victory);
            PersistentDataManager.Save();

            // Metrics
            MetricsManager.LevelEndEvent(pData.SelectedCampaignGet(), pData.SelectedLevelGet(), pData.SelectedDifficultyGet(), pData.SelectedGameModeGet(), newState);

            // Level1 handed separately
            if (MetricsManager.IsLevel1Selected())
            {
                MetricsManager.Level1Finished((newState == LevelState.Abandoned));
            }

            if (newState == LevelState.Abandoned)
            {
                // Only Abandoned leaves automatically. Failure and a normal Victory stay on the UI
                // shown above.
                SwitchToFrontend();
            }
		}
	}
	
    public static LevelManager.LevelState GetLevelState()
	{
		return m_Instance.m_LevelState;
	}
	
	public static bool ActivateFailureSequence()
	{
        // Update calls this every frame while the station is missing, so the flag ensures
        // FailureSequenceFinished is scheduled only once.
        if (!m_Instance.m_bFailureSequenceInProgress)
		{
			m_Instance.m_bFailureSequenceInProgress = true;

 			// Invoke finds the method by name, so renaming FailureSequenceFinished breaks this
 			// call.
 			m_Instance.Invoke("FailureSequenceFinished", 2.0f);

			return true;
		}
		return false;
	}
	
	public static bool ActivateVictorySequence()
	{
		if (!m_Instance.m_bVictorySequenceInProgress)
		{
			m_Instance.m_bVictorySequenceInProgress = true;
			
			m_Instance.StartCoroutine(m_Instance.VictorySequence());
			
			return true;
		}
		return false;
	}
	
	public static void SwitchToFrontend()
	{
		// The scene load happens in LevelSwitchFadeFinished, only once the screen is fully black.
		GlobalFullscreenFader.StartFade(Color.black, GlobalDefines.DISPLAY_FULLSCREEN_FADE_TIME, m_Instance.LevelSwitchFadeFinished);
	}

    public static bool IsPrologue()
    {
        return m_Instance.m_bPrologueMode;
    }

    public static void SkipPrologue()
    {
        if (m_Instance && LevelManager.IsPrologue())
        {
            // Going through SetLevelState runs the normal prologue victory path, including metrics
            // and the fade out.
            LevelManager.SetLevelState(LevelManager.LevelState.Victory);
        }
    }
	
	////
	//// General Unity callbacks
	////
	
	void Awake()
	{
		// Store singleton instance
		m_Instance = this;

        // GFX settings
        PlatformManager.GfxSettingsInitDefault();
        // The fallback level below is used when no level was chosen before this scene loaded.
        PlatformManager.GfxSettingsDebugLogQualityLevel();

		// Default level in editor
		if (LevelDefinitionManager.GetCurrentLevelDefinition() == null)
		{
			LevelDefinitionManager.SetLevel(m_TestLevelName);
		}

        // Prologue metrics fixup
        LevelDefinition currentLevel = LevelDefinitionManager.GetCurrentLevelDefinition();
        // m_bPrologueMode is set only here, so it stays fixed for the life of this manager.
        if (currentLevel != null && currentLevel.m_CampaignIndex == 1 && currentLevel.m_LevelIndex == 0 && currentLevel.m_GameMode == GameMode.Campaign)
        {
            m_bPrologueMode = true;

            MetricsManager.PrologueStarted();
        }
	}

	void Start()
	{
		GlobalMusicManager.SwitchToIngameMusic();

		// Loading menu
        if (m_LoadingScreenPrefab != null)
        {
            Instantiate(m_LoadingScreenPrefab);
        }
		
		// Fade out screen
		GlobalFullscreenFader.SetScreenColor(Color.black);
		// Forcing black first makes the fade-in always start from fully black, whatever color was
		// left from before.
		GlobalFullscreenFader.StartFade(Color.clear, GlobalDefines.DISPLAY_FULLSCREEN_FADE_TIME);
		
		// Get base player for defeat condition
		m_SpaceStation = GameObject.Find("SpaceStation");
		// If the station is missing here, Update starts the failure sequence on the first frame.
		if (m_SpaceStation == null)
		{
			Debug.LogError("Space Station object cannot be found!");
		}

		if (GlobalDefines.DEBUG_QUICK_LEVEL_VICTORY)
		{
			// Debug option: forces a win five seconds in.
			Invoke("FakeVictory", 5.0f);
		}
	}
	
	void Update()
	{
		// Unity's null check is also true for a destroyed object, so destroying the station starts
		// the failure sequence.
		if (m_SpaceStation == null)
		{
			ActivateFailureSequence();
		}
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		// Only going to the background pauses the game; coming back leaves it paused with the menu
		// shown.
		if (pauseStatus)
		{
			PauseGame(true);
		}
	}
	
	////
	//// |-- HELPER FUNCTIONS --|
	////
	private void FakeVictory()
	{
		SetLevelState(LevelState.Victory);
	}
	
	/// <summary>
	/// Callback for the fades started by SwitchToFrontend and StartPrologueVictory.
	/// </summary>
	protected void LevelSwitchFadeFinished()
	{
		// Revert time multi when leaving level to frontend
		TimeSetMulti(1.0f);

		// Load frontend async
		LoadingScreen.AsyncLevelLoad("Frontend");
	}
	
	protected void FailureSequenceFinished()
	{
		SetLevelState(LevelState.Failure);
	}

    protected void StartPrologueVictory()
    {
        GlobalFullscreenFader.StartFade(Color.black, GlobalDefines.DISPLAY_PROLOGUE_FADE_TIME, m_Instance.LevelSwitchFadeFinished);
    }
	
	private IEnumerator VictorySequence()
	{
		// Half speed also switches the SFX pitch to the slow setting.
		TimeSetMulti(0.5f);
		
		GameUIManager.TurnOffAllDynamicUI();
		GameUIManager.TurnOffGameplayControls();
		GameUIManager.TurnOffWorldUIObjects();

		GameCameraController.StartCameraVictorySpline();

        // WaitForSeconds uses scaled time, so at 0.5 speed this wait takes about 10 real seconds.
        yield return new WaitForSeconds(5.0f);

        OutpostManager.ActivateOutpostsEndOfLevelWarp();
        StructureManager.SpaceStationActivateEndOfLevelWarp();

		yield return new WaitForSeconds(4.0f);

		// If a failure was already reported during the sequence, this call is ignored.
		SetLevelState(LevelState.Victory);
	}
}
