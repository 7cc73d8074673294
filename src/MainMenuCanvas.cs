using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main-menu screen. Awake stores the instance for the static SetActive and hides the screen until
/// it is shown.
/// </summary>
public class MainMenuCanvas : MonoBehaviour 
{
	public Text m_SocialText;
	public Button m_AchievementsButton;
	public Button m_AchievementsResetButton;
	public Button m_QuitButton;
	public GameObject m_DebugPanel;
	public GameObject m_OptionsPanel;
	public Text m_VersionText;
	public GameObject m_ServerInfoPanel;
	public Text m_ServerInfoText;
	public GameObject m_CreditsPanel;
    public Button m_BackupButton;
    public CloudSavePanel m_BackupPanel;
	public GameObject m_LanguagePanel;

	protected static MainMenuCanvas m_Instance = null;
 
	void Awake()
	{
		m_Instance = this;

		SetActive(false);
	}

	// Use this for initialization
	void Start ()
	{
		// Mobile platforms get no quit button.
		if (m_QuitButton && Application.isMobilePlatform)
		{
			Destroy (m_QuitButton.gameObject);
		}

		if (m_DebugPanel)
		{
			// Debug tools exist only in debug builds; release builds remove the panel entirely.
			if (Debug.isDebugBuild)
			{
				m_DebugPanel.SetActive(true);
			}
			else
			{
				Destroy(m_DebugPanel);
			}
		}

		if (m_OptionsPanel)
			m_OptionsPanel.SetActive(false);

		if (m_CreditsPanel)
			m_CreditsPanel.SetActive(false);

        if (m_BackupPanel)
            m_BackupPanel.gameObject.SetActive(false);

		if (m_LanguagePanel)
			m_LanguagePanel.SetActive(false);

		if (m_VersionText)
		{
			m_VersionText.text = Application.version;
		}

		UpdateControlsToData();
	}

	// Update is called once per frame
	void Update ()
	{
		// Polled every frame, so sign-in state and news follow changes without any event hook.
		UpdateControlsToData();
	}

	/// <summary>
	/// Set this GameObject to be active
	/// </summary>
	/// <param name="bActive">Whether or not the object is active or inactive.</param>
	public static void SetActive(bool bActive)
	{
		if (m_Instance)
		{
			m_Instance.gameObject.SetActive(bActive);
		}
	}
	
	// callback for campaign btn
	public void ClickedCampaignBtn()
	{
		PersistentData data = PersistentDataManager.GetData();
		// Campaign 1, difficulty 0, level 0 is the prologue. Until it is complete, this button
		// plays the intro instead of opening level select.
		if (data.CampaignLevelIsComplete(1, 0, 0))
		{
			FrontendManager.TransitionToScreen(FrontendManager.FEScreen.LevelSelect);
		}
		else
		{
			// special case for prologue
			FrontendManager.SwitchToLevel("Intro", false);
		}
	}
	
	// callback for Options btn
	public void ClickedOptionsBtn()
	{
		if (m_OptionsPanel)
		{
			if( m_OptionsPanel.activeSelf )
			{
				m_OptionsPanel.SetActive(false);
				// Settings are saved only when the options panel is closed with this button.
				PersistentDataManager.Save();
			}
			else
			{
				m_OptionsPanel.SetActive(true);
			}
		}
	}

    // callback for Backup btn
    public void ClickedBackupBtn()
    {
        if (m_BackupPanel)
			m_BackupPanel.ToggleOpen();
    }

	// callback for quit btn
	public void ClickedQuitBtn()
	{
		Application.Quit();
	}
	
	// callback for social achievements button
	public void ClickedSocialAchievementsBtn()
	{
		SocialManager.ShowAchievementDashboard();
	}
	
	// callback for social reset achievements button
	public void ClickedSocialResetAchievementsBtn()
	{
		SocialManager.ResetAllAchievements ();
	}
	
	// callback for testing ads
	public void ClickedShowAdButton()
	{
		AdManager.ShowAd(null);
	}
	
	// callback for testing the reward ad
	public void ClickedShowAdRewardButton()
	{
		AdManager.ShowRewardedAd(null);
	}
	
	// callback for data reset button
	public void ClickedResetDataButton()
	{
		PersistentDataManager.Reset ();
	}

	// callback for test notification button
	public void ClickedTestNotificationButton()
	{
		SocialManager.UnlockAchievementCampaignLevelComplete(1,(int)Difficulty.Veteran);
	}
	
	// callback for testing Comms
	public void ClickedTestComms()
	{
		GameSparksManager.CommsRequestSectorData();
	}
	
	// callback for unlock everything debug button
	public void ClickedUnlockEverything()
	{
		PersistentDataManager.GetData().UnlockEverything();
		PersistentDataManager.Save ();
	}
	
	// callback for debug cloud Save button
	public void ClickedCloudSave()
	{
		CloudSaveManager.SaveToCloud (null);
	}
	
	// callback for debug cloud Load button
	public void ClickedCloudLoad()
	{
		CloudSaveManager.DownloadSavedGamesList (null);
	}

	// callback for credits button
	public void ClickedCreditsButton()
	{
		if( !m_CreditsPanel.activeSelf )
		{
			m_CreditsPanel.SetActive(true);
		}
		else
		{
			m_CreditsPanel.SetActive(false);
		}
	}

	// callback for language button
	public void ClickedLanguageButton()
	{
		if (m_LanguagePanel)
		{
			m_LanguagePanel.SetActive(!m_LanguagePanel.activeSelf);
		}
	}

	// callback for language set button
	public void ClickedLanguageSetButton(Toggle toggle, string language)
	{
		Debug.Log("Pressed " + toggle.transform.name);
	}

	// callback for testing exceptions button
	class ExceptionTest
	{
		/// <summary>
		/// Never assigned, so it is always null.
		/// </summary>
		static ExceptionTest ptr = null;
		public static void CauseAnException()
		{
			ptr.CauseException ();
		}
		void CauseException()
		{
		}
	}
	public void ClickedForceExceptionButton()
	{
		Debug.Log ("FORCING AN EXCEPTION");
		// since ptr is stored as a static above, accessing one of it's non-
		// static methods should cause a NullReferenceException to be thrown.
		ExceptionTest.CauseAnException();
	}

	//---------------------------------------------------------------
	//	UpdateControlsToData()
	//
	// Update all labels to match the data
	//---------------------------------------------------------------
	protected void UpdateControlsToData()
	{
		// controls that display Name or social sign-in only if available on platform
		if (m_SocialText)
		{
			if (SocialManager.IsSignedIn())
			{
				m_SocialText.text = SocialManager.GetPlayerName ();
			}
			else
			{
				m_SocialText.text = MultiLanguageManager.GetString("Title_Offline");
			}
		}
		
		// only enable main menu controls if we are signed in (quit button does not care)
		if (m_AchievementsButton)
		{
			m_AchievementsButton.interactable = SocialManager.IsSignedIn();
		}
		
		if (m_AchievementsResetButton)
		{
			m_AchievementsResetButton.interactable = SocialManager.IsSignedIn();
		}
		
		// news
		if (m_ServerInfoPanel)
		{
			CommsManager.ServerInfoData info = CommsManager.GetServerInfoData();
			
			bool bNewsValid = (info != null && !string.IsNullOrEmpty(info.newsString));
			
			// only the panel can be turned on or off
			if (m_ServerInfoPanel.activeSelf != bNewsValid)
			{
				m_ServerInfoPanel.SetActive(bNewsValid);
			}
			
			// but if it's valid, the text is updated
			if (bNewsValid)
			{
				if (m_ServerInfoText)
				{
					NewsFeedTicker ticker = m_ServerInfoText.GetComponent<NewsFeedTicker>();
					if (ticker)
					{
						ticker.SetText(info.newsString);
					}
				}
			}
		}
	}
}
