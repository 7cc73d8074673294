/*
 * Runs the front-end menu scene. Awake records itself as the shared static instance, spawns the
 * navigation bar and screen canvases from prefabs into a table indexed by FEScreen, points those
 * canvases at the front-end camera and then enables the overlay canvases. Start fades in from
 * black and opens the battle report if rewards are pending, or the main menu otherwise. Most
 * static helpers use that instance without a null check, so they need Awake to have run first. A
 * level switch stores the target scene, fades to black and loads the scene from the fade callback.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FrontendManager : MonoBehaviour
{
    [System.Serializable]
    public class IconDefinition
    {
        public string name;
        public Sprite icon;
    }

    /// <summary>
    /// Set in Awake to the most recently woken FrontendManager and read by every static method, so
    /// a later instance replaces an earlier one.
    /// </summary>
    protected static FrontendManager m_Instance = null;

    public LoadingScreen m_LoadingScreenPrefab;

    public GameObject m_MainMenu;
    public GameObject m_LevelSelect;
    public GameObject m_LevelSelect_desktop;
    public GameObject m_BattleReport;
    public GameObject m_BattleReport_desktop;
    public GameObject m_EngineeringBayCanvas;
    public GameObject m_TimedRewardCanvas;
    public GameObject m_DailyQuestCanvas;
    public GameObject m_ShopManagerCanvas;
    public GameObject m_Planet;
    public GameObject m_Station;
    public GameObject m_NavCanvas;
    public GameObject m_NavCanvas_desktop;
	public Camera m_FrontEndCam;
	public GameObject m_FrontEndWeaponCam;

    /// <summary>
    /// Indexed by UISound values and sized to UISound.Max, giving each sound before Max its own
    /// slot.
    /// </summary>
    public AudioSource[] m_UISounds = new AudioSource[(int)UISound.Max];

    public IconDefinition[] m_IconList;

    /// <summary>
    /// Empty means no level switch is pending; while it holds a scene name, SwitchToLevel ignores
    /// further requests, so a second call during the fade is dropped.
    /// </summary>
    protected string m_LevelSwitchName = string.Empty;
    protected bool m_bLevelSwitchUseLoadScreen = true;


    /// <summary>
    /// The values double as indexes into m_Screens, and Max gives the array length, so it must stay
    /// last.
    /// </summary>
    public enum FEScreen
    {
        MainMenu,
        LevelSelect,
        BattleReport,
        EngineeringBay,
        Max
    }

    public enum UISound
    {
        Select,
        Back,
        ItemPurchased,
        RewardClaimed,
        NewUnlock,
        Max
    }


    
    /// <summary>
    /// One slot per FEScreen; TransitionToScreen enables the slot for the requested screen and
    /// disables the others.
    /// </summary>
    protected GameObject[] m_Screens = new GameObject[(int)FEScreen.Max];
    protected GameObject m_SpawnedNavCanvas;

	void Awake()
    {
		m_Instance = this;

        // Initialize Graphics Settings to Default Value
        PlatformManager.GfxSettingsInitDefault();
        PlatformManager.GfxSettingsDebugLogQualityLevel();

        // The main menu object is used as placed, not copied; the battle report slot gets the
        // serialized object here and is replaced below by a spawned copy when that field is set.
        m_Screens[(int)FEScreen.MainMenu] = m_MainMenu;
        m_Screens[(int)FEScreen.BattleReport] = m_BattleReport;

        if (m_NavCanvas)
        {
            m_SpawnedNavCanvas = Instantiate(m_NavCanvas);
        }

        if (m_BattleReport)
        {
			m_Screens[(int)FEScreen.BattleReport] = Instantiate(m_BattleReport);
			
        }
		if (m_LevelSelect)
		{
			m_Screens[(int)FEScreen.LevelSelect] = Instantiate(m_LevelSelect);
		}
        if (m_EngineeringBayCanvas)
        {
            m_Screens[(int)FEScreen.EngineeringBay] = Instantiate(m_EngineeringBayCanvas);
        }

		//Give the frontend UI canvases the correct UI camera before activating them
		if(m_FrontEndCam){
			if(m_SpawnedNavCanvas) m_SpawnedNavCanvas.GetComponent<Canvas>().worldCamera = m_FrontEndCam;
			if(m_Screens[(int)FEScreen.BattleReport]) m_Screens[(int)FEScreen.BattleReport].GetComponent<Canvas>().worldCamera = m_FrontEndCam;
			if(m_Screens[(int)FEScreen.LevelSelect]) m_Screens[(int)FEScreen.LevelSelect].GetComponent<Canvas>().worldCamera = m_FrontEndCam;
			if(m_Screens[(int)FEScreen.EngineeringBay]) m_Screens[(int)FEScreen.EngineeringBay].GetComponent<Canvas>().worldCamera = m_FrontEndCam;


			if(m_Screens[(int)FEScreen.EngineeringBay] && m_FrontEndWeaponCam){
				//Only the mobile render texture is used for the player weapon image
				m_FrontEndWeaponCam.GetComponent<Camera>().targetTexture = m_Screens[(int)FEScreen.EngineeringBay].GetComponent<EngineeringBayCanvas>().m_RenderTexture_mobile;
			}
			//Remove the bloom effect on the weapon camera
			if(m_FrontEndWeaponCam) m_FrontEndWeaponCam.GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized>().enabled = false;
		}
		


        if (m_SpawnedNavCanvas)
        {
            m_SpawnedNavCanvas.SetActive(true);
        }
        // The timed reward, daily quest and shop canvases are enabled as they are, without being
        // copied.
        if (m_TimedRewardCanvas)
        {
            m_TimedRewardCanvas.SetActive(true);
        }
        if (m_DailyQuestCanvas)
        {
            m_DailyQuestCanvas.SetActive(true);
        }
        if (m_ShopManagerCanvas)
        {
            m_ShopManagerCanvas.SetActive(true);
        } 
    }

    /// <summary>
    /// Runs after Awake, so the screen table and nav canvas exist before the first
    /// TransitionToScreen below.
    /// </summary>
    void Start()
    {
        //Start the correct music clip
        GlobalMusicManager.SwitchToFrontendMusic();
        
        if (m_LoadingScreenPrefab != null)
        {
            Instantiate(m_LoadingScreenPrefab);
        }
        // Snaps the screen to black, then fades to clear over the global fade time, with no
        // callback.
        GlobalFullscreenFader.SetScreenColor(Color.black);
        GlobalFullscreenFader.StartFade(Color.clear, GlobalDefines.DISPLAY_FULLSCREEN_FADE_TIME, null);

        //Debugging fake mission rewards
        if (GlobalDefines.DEBUG_FORCE_BATTLE_REPORT)
        {
            PersistentDataManager.GetData().RewardsForceFake();
        }

        // Pending rewards, real or forced by the debug flag above, send the player to the battle
        // report first.
        if (PersistentDataManager.GetData().RewardsAreWaiting())
        {
            TransitionToScreen(FEScreen.BattleReport);
        }
        else
        {
            TransitionToScreen(FEScreen.MainMenu);
        }

        NotificationManager.Init();
        NotificationManager.ResetApplicationBadgeNumber();
        DailyQuestCanvas.CheckForNewQuests(); 

        StartSocialManager();

        // send a server info request
        CommsManager.SendServerInfoRequest();
    }

	/// <summary>
	/// Unity passes false when the app resumes; only then are the badge count, daily quests and nav
	/// bar refreshed.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) 
	{
		if(!pauseStatus)
		{
			NotificationManager.ResetApplicationBadgeNumber();
            DailyQuestCanvas.CheckForNewQuests(); 
			NavigationCanvas.Refresh();
		}
		
	}




    /// <summary>
    /// Logs the error text when the request failed, otherwise the response body.
    /// </summary>
    void CommsCallback(WWW result)
    {
        if (result.error != null)
        {
            Debug.Log("Comms Error: " + result.error);
        }
        else
        {
            Debug.Log("Comms Response: " + result.text);
        }
    }

    /// <summary>
    /// First sets the nav bar and the station/planet backdrop for the screen, then shows only that
    /// screen's canvas. For example, EngineeringBay shows the station, hides the planet and turns
    /// on both the nav canvas and the nav bar.
    /// </summary>
    public static void TransitionToScreen(FEScreen screen)
    {
        if (screen == FEScreen.MainMenu)
        {
            NavigationCanvas.SetActive(false);
            NavigationCanvas.SetNavBarActive(false);
            // The backdrop is toggled only when both the station and the planet are assigned.
            if (m_Instance.m_Station && m_Instance.m_Planet)
            {
                m_Instance.m_Station.SetActive(false);
                m_Instance.m_Planet.SetActive(true);
            }
        }
        else if (screen == FEScreen.EngineeringBay || screen == FEScreen.LevelSelect)
        {
            if (m_Instance.m_Station && m_Instance.m_Planet && screen == FEScreen.EngineeringBay)
            {
                m_Instance.m_Station.SetActive(true);
                m_Instance.m_Planet.SetActive(false);
            }
            else if (m_Instance.m_Station && m_Instance.m_Planet && screen == FEScreen.LevelSelect)
            {
                m_Instance.m_Station.SetActive(false);
                m_Instance.m_Planet.SetActive(false);
            }
            NavigationCanvas.SetActive(true);
            NavigationCanvas.SetNavBarActive(true);
        }
        else if (m_Instance.m_Station && m_Instance.m_Planet && screen == FEScreen.BattleReport)
        {
            m_Instance.m_Station.SetActive(false);
            m_Instance.m_Planet.SetActive(false);

            NavigationCanvas.SetActive(true);
            NavigationCanvas.SetNavBarActive(false);
        }
        // Null slots, such as screens with no prefab assigned, are left untouched.
        for (int i = 0; i < (int)FEScreen.Max; ++i)
        {
            if (m_Instance.m_Screens[i] != null)
            {
                if ((int)screen == i)
                {
                    m_Instance.m_Screens[i].SetActive(true);
                }
                else
                {
                    m_Instance.m_Screens[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Only the first request is accepted while m_LevelSwitchName is empty; the scene load waits
    /// for the fade to black and happens in LevelSwitchFadeFinished.
    /// </summary>
    public static void SwitchToLevel(string levelName, bool useLoadingScreen = true)
    {
        if (m_Instance.m_LevelSwitchName.Equals(string.Empty))
        {
            m_Instance.m_LevelSwitchName = levelName;
            m_Instance.m_bLevelSwitchUseLoadScreen = useLoadingScreen;
			GlobalFullscreenFader.StartFade(Color.black, GlobalDefines.DISPLAY_FULLSCREEN_FADE_TIME, m_Instance.LevelSwitchFadeFinished);
        }
    }

    /// <summary>
    /// Linear search by exact name that returns the first match's sprite; null entries are skipped,
    /// and a warning is logged and null returned when nothing matches.
    /// </summary>
    public static Sprite GetIcon(string name)
    {
        foreach (var icon in m_Instance.m_IconList)
        {
            if (icon != null && icon.name.Equals(name))
            {
                return icon.icon;
            }
        }
        Debug.LogWarning("Frontend Icon " + name + " not found in Icon List");
        return null;
    }


    /// <summary>
    /// Does nothing when no instance exists or the index is past the end of m_UISounds.
    /// </summary>
    public static void PlaySound(UISound sound)
    {
        if (m_Instance)
        {
            int i = (int)sound;
            if(m_Instance.m_UISounds != null && i < m_Instance.m_UISounds.Length)
                m_Instance.m_UISounds[i].Play();
        }
    }

	/// <summary>
	/// Returns the assigned weapon camera object, or null when none is set.
	/// </summary>
	public static GameObject GetWeaponCam()
	{
		if(m_Instance.m_FrontEndWeaponCam)
		{
			return m_Instance.m_FrontEndWeaponCam;
		}
		
		return null;
	}

    /// <summary>
    /// Fade callback that loads the stored scene through the loading screen's async loader, or
    /// directly with SceneManager when the caller asked for no loading screen.
    /// </summary>
    protected void LevelSwitchFadeFinished()
    {
        if (m_bLevelSwitchUseLoadScreen)
        {
            LoadingScreen.AsyncLevelLoad(m_LevelSwitchName);
        }
        else
        {
            SceneManager.LoadScene(m_LevelSwitchName);
        }
    }

    private void StartSocialManager()
    {
        SocialManager.Init();       // Initialize Unity Social Manager
    }
}
