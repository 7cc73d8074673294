using UnityEngine;

/// <summary>
/// The Intro scene: plays the story intro for m_IntroLength seconds, or until the player skips it,
/// then loads the prologue (campaign 1, level 0).
/// </summary>
public class IntroController : MonoBehaviour
{
	public float m_IntroLength = 30.0f;			// real seconds before the intro ends by itself

	protected float m_Timer;
	protected bool m_bFinished;

	////
	//// General Unity callbacks
	////
	void Start()
	{
		MetricsManager.IntroStarted();

		GlobalFullscreenFader.SetScreenColor(Color.black);
		GlobalFullscreenFader.StartFade(Color.clear, GlobalDefines.DISPLAY_FULLSCREEN_FADE_TIME);
	}

	void Update()
	{
		if (!m_bFinished)
		{
			m_Timer += Time.unscaledDeltaTime;
			if (m_Timer >= m_IntroLength)
			{
				FinishIntro(false);
			}
		}
	}

	////
	//// Button handlers
	////
	public void SkipPressed()
	{
		FinishIntro(true);
	}

	////
	//// Helper functions
	////
	protected void FinishIntro(bool bSkipped)
	{
		if (m_bFinished)
		{
			return;
		}
		m_bFinished = true;

		MetricsManager.IntroFinished(bSkipped);

		// Select the prologue, as level select does for level 0.
		PersistentData data = PersistentDataManager.GetData();
		data.SelectedGameModeSet(GameMode.Campaign);
		data.SelectedLevelSet(0);
		LevelDefinitionManager.SetLevel(1, 0, GameMode.Campaign);

		MetricsManager.LevelStartEvent(data.SelectedCampaignGet(), data.SelectedLevelGet(), data.SelectedDifficultyGet(), data.SelectedGameModeGet());
		DailyQuestManager.ResetQuestProgressMonitor();

		GlobalFullscreenFader.StartFade(Color.black, GlobalDefines.DISPLAY_FULLSCREEN_FADE_TIME, IntroFadeFinished);
	}

	protected void IntroFadeFinished()
	{
		LoadingScreen.AsyncLevelLoad(GlobalDefines.LEVEL_SCENE_NAME);
	}
}
