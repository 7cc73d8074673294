/*
 * Drives the level-select screen, which lets the player pick a campaign or endless level and a
 * difficulty, then play it, buy it, or learn what it still requires. Nearly every button callback
 * writes the selection into PersistentData and then calls SetControlsToData, which rebuilds the
 * whole screen from that data, so the saved data, not this object, holds the state. A single
 * static instance, set in Awake, lets the static SetActive and Refresh reach the canvas, and both
 * do nothing until one exists. Starting play runs SetLevel on LevelDefinitionManager and then
 * LoadGameLevel, with purchase and requirement panels in between when they are needed.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelSelectCanvas : MonoBehaviour
{
	public Image[] m_DifficultyProgressImage;		// reference to the difficulty progress image (for each status)
	/// <summary>
	/// Sized to NUM_DIFFICULTIES. SetControlsToData indexes this array and
	/// m_DifficultyProgressImage with the same index, from 0 to NUM_DIFFICULTIES - 1, so both need
	/// at least that many entries.
	/// </summary>
	public Button[] m_DifficultyButton = new Button[PersistentData.NUM_DIFFICULTIES];

	public GameObject m_RewardPanel;
	public GameObject m_PlayButton;
	public GameObject m_BuyButton;
	public GameObject m_EndlessModePanel;
	public GameObject m_LevelDetailsPanel;
	public GameObject m_LevelSelectContentView;
	public GameObject m_BuyLevelPanel;
	public GameObject m_LevelRequirementPanel;
	public GameObject m_ProtectButton;
	public GameObject m_LockedDifficultyPanel;
	public GameObject m_PrologueButton;
	public GameObject m_IntroButton;
	public GameObject m_DifficultyPanelButton;
	public GameObject m_DifficultyPanel;
	public GameObject m_OnlineGamePanel;
	public GameObject m_ActiveMarker;				// current level selection marker
	public Image m_LevelRewardIcon;					// the icon to show for the reward
	public Text m_LevelRewardName;					// the free reward of completing the level
	public GameObject m_WatchRewardAdPanel;			// watch ad reward panel
	public GameObject m_WatchRewardAdBG;			// watch ad reward background
	public Text m_WatchRewardAdButtonText;          // watch ad reward text
    
	public GameObject m_LevelSelectContentView_Desktop;
	public GameObject m_ActiveMarker_Desktop;		// desktop mode marker

	/// <summary>
	/// Cached in Awake from the watch-ad panel; Update sets its interactable flag every frame from
	/// whether a rewarded ad is ready.
	/// </summary>
	private Button m_WatchAdButton;					// reference to the watch ad button

	/// <summary>
	/// Set in Awake; the static SetActive and Refresh go through it and do nothing while it is
	/// null.
	/// </summary>
	protected static LevelSelectCanvas m_Instance = null;

	void Awake()
	{
		m_Instance = this;

        // hide these elements as we don't want them showing until we have a level selected
		if (m_DifficultyPanel)
			m_DifficultyPanel.SetActive (false);

		if (m_WatchRewardAdPanel)
			m_WatchAdButton = m_WatchRewardAdPanel.GetComponent<Button>();

		if (m_PlayButton)
			m_PlayButton.SetActive(false);

		if (m_BuyButton)
			m_BuyButton.SetActive(false);

		if (m_RewardPanel)
			m_RewardPanel.SetActive(false);

		if (m_LevelDetailsPanel)
			m_LevelDetailsPanel.SetActive(false);

		if (m_EndlessModePanel)
			m_EndlessModePanel.SetActive(false);

		// The canvas hides itself on wake and is only shown later through the static SetActive.
		SetActive(false);
	}

	// Use this for initialization
	void Start () 
	{
		// Outside debug builds the prologue and intro shortcut buttons are destroyed rather than
		// hidden.
		if (!Debug.isDebugBuild)
		{
			if (m_PrologueButton)
				Destroy(m_PrologueButton);

			if (m_IntroButton)
				Destroy(m_IntroButton);
		}

		// Unlike the null-checked fields in Awake, these four panels are used directly, so they
		// must be assigned.
		m_BuyLevelPanel.SetActive(false);
		m_LevelRequirementPanel.SetActive(false);
		m_OnlineGamePanel.SetActive(false);
		m_LockedDifficultyPanel.SetActive(false);

		SetControlsToData();

		// Screens 639 pixels tall or shorter switch the scaler to Shrink match mode; taller
		// screens keep the mode they already have.
		if (Screen.height <= 639)
		{
			m_Instance.GetComponent<CanvasScaler>().screenMatchMode = CanvasScaler.ScreenMatchMode.Shrink;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// interactibility of the watch ad button
		if (m_WatchAdButton)
			m_WatchAdButton.interactable = AdManager.IsRewardedAdReady();
	}

	// Unity callback
	void OnEnable()
	{
		SetControlsToData();
		// The UI is rebuilt before the quest check, so any quest update sees a screen that matches
		// the current data.
		DailyQuestCanvas.CheckForCompletedOrUpdatedQuests();
	}

	// Unity callback
	void OnDisable()
	{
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

	protected void SetActiveMarker(GameObject toObj)
	{
		// Copies the target's anchored position onto the marker, so the marker lands on the
		// button; both objects need a RectTransform.
		Vector2 pos2d = toObj.GetComponent<RectTransform>().anchoredPosition;

		m_ActiveMarker.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos2d.x,pos2d.y);
	}

	protected void SetActiveMarker_Desktop(GameObject toObjD)
	{
		// Same as SetActiveMarker, but moves the desktop-layout marker.
		Vector2 pos2d = toObjD.GetComponent<RectTransform>().anchoredPosition;

		m_ActiveMarker_Desktop.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos2d.x,pos2d.y);
	}

	// callback for level start button
	public void ClickedLevelStartBtn()
	{
		FrontendManager.PlaySound(FrontendManager.UISound.Select);
		PersistentData data = PersistentDataManager.GetData();
		int levelNumber = data.SelectedLevelGet();
		int campaignNumber = data.SelectedCampaignGet();

		GameMode mode = data.SelectedGameModeGet();

		// Endless and Protect share one path: if the map is unlocked and a protect toggle exists,
		// the toggle decides the final mode, which is saved back before loading. Otherwise the
		// click does nothing.
		if (mode == GameMode.Endless || mode == GameMode.Protect)
		{
			if (data.EndlessMapIsUnlocked(levelNumber) && m_ProtectButton)
			{
				mode = (m_ProtectButton.GetComponent<Toggle>().isOn) ? GameMode.Protect : GameMode.Endless;
				
				data.SelectedGameModeSet(mode);
				
				LevelDefinitionManager.SetLevel(campaignNumber, levelNumber, mode);
				LoadGameLevel();
			}
		}
		else
		{
			// check to see if the level has requirements that need to be met first
			bool bMeetsLevelRequirements = true;

			// A null result means the level has no requirements. If any listed structure is
			// unpurchased, the requirements panel opens with only the unpurchased ones, so the
			// array it gets is never empty.
			StructureType[] requiredStructures = CampaignData.GetRequiredStructuresForLevel(campaignNumber,levelNumber);
			if (requiredStructures != null)
			{
				for (int index = 0; index < requiredStructures.Length; ++index)
				{
					// if we don't own this structure yet
					if (!data.StructureIsPurchased(requiredStructures[index]))
					{
						bMeetsLevelRequirements = false;
						break;
					}
				}
			}

			if (bMeetsLevelRequirements)
			{
				// A locked level ignores the click. SetLevel runs before the purchase check, so
				// the definition is in place whether the level loads now or the buy panel opens.
				if (data.CampaignLevelIsUnlocked(campaignNumber, (int)data.SelectedDifficultyGet(), levelNumber))
				{
					LevelDefinitionManager.SetLevel(campaignNumber, levelNumber, mode);

					if (data.CampaignLevelIsPurchased(campaignNumber, levelNumber))
					{
						LoadGameLevel();
					}
					else
					{
						BuyLevelPanelOpen();
					}
				}
			}
			else
			{
				// open UI popup that shows what you need
				LevelRequirementsPanelOpen(System.Array.FindAll(requiredStructures, s => !data.StructureIsPurchased(s)));
			}
		}
	}

	/// <summary>
	/// Selecting a campaign level only records it and refreshes; level 0, the prologue, is the
	/// exception and loads at once as campaign 1, level 0.
	/// </summary>
	public void ClickedCampaignLevelStartBtn(int level)
	{
		FrontendManager.PlaySound(FrontendManager.UISound.Select);
		PersistentData data = PersistentDataManager.GetData();
		data.SelectedGameModeSet(GameMode.Campaign);
		data.SelectedLevelSet(level);
		
		// special case for prologue
		if (level == 0)
		{
			LevelDefinitionManager.SetLevel(1, 0, GameMode.Campaign);
			LoadGameLevel();
		}

		SetControlsToData();
	}

	// callback for Intro button
	public void ClickedIntroButton()
	{
		FrontendManager.SwitchToLevel("Intro", false);
	}

	// callback for Difficulty panel button
	public void ClickedDifficultyPanelBtn()
	{
		FrontendManager.PlaySound(FrontendManager.UISound.Select);
		if (m_DifficultyPanel.activeSelf)
		{
			m_DifficultyPanel.SetActive(false);
		}
		else
		{
			m_DifficultyPanel.SetActive(true);
		}
	}
	
	// callback for endless level start button
	public void ClickedEndlessLevelStartBtn(int level)
	{
		FrontendManager.PlaySound(FrontendManager.UISound.Select);
		PersistentData data = PersistentDataManager.GetData();
		data.SelectedGameModeSet(GameMode.Endless);
		data.SelectedLevelSet(level);
		
		SetControlsToData();
	}

	/// <summary>
	/// Difficulties 0 and 1 are always open; higher ones need the previous difficulty complete in
	/// the selected campaign. For example, difficulty 3 opens only once difficulty 2 is complete. A
	/// locked pick shows the locked-difficulty panel and changes nothing.
	/// </summary>
	public void ClickedDifficultyLevelButton(int difficulty)
	{
		FrontendManager.PlaySound(FrontendManager.UISound.Select);
		PersistentData data = PersistentDataManager.GetData();

		int campaign = data.SelectedCampaignGet();

		bool bIsUnlocked = (difficulty <= 1) || data.CampaignDifficultyIsComplete(campaign, (difficulty - 1));

		if (bIsUnlocked)
		{
			data.SelectedDifficultySet((Difficulty)difficulty);

			// if we were in campaign mode previously, automatically reset the level to be the last one unlocked just for convenience
			if (data.SelectedGameModeGet() == GameMode.Campaign)
			{
				int highestAvailable = 0;
				// Walks from level 0 up to CAMPAIGN_NUM_LEVELS inclusive and stops at the first
				// locked level, so the result is the top of the unbroken run of unlocked levels.
				// If levels 0 to 4 are unlocked and 5 is not, level 4 is selected; if level 0 is
				// locked, the value stays 0.
				for (int level = 0; level <= GlobalDefines.CAMPAIGN_NUM_LEVELS; ++level)
				{
					if (data.CampaignLevelIsUnlocked(campaign, difficulty, level))
					{
						highestAvailable = level;
					}
					else
					{
						break;
					}
				}

				data.SelectedLevelSet(highestAvailable);
			}

			SetControlsToData();
		}
		else
		{
			m_LockedDifficultyPanel.SetActive(true);
		}
	}
	
	// callback for reward ad
	public void ClickedWatchAdBtn()
	{
		FrontendManager.PlaySound(FrontendManager.UISound.Select);

		// show the 30-bucks version of the ad
		AdManager.ShowRewardedAd(OnAdManagerRewardAdShown);
	}
	
	// callback for online game button
	public void ClickedOnlineGameBtn()
	{
		FrontendManager.PlaySound(FrontendManager.UISound.Select);
		m_OnlineGamePanel.SetActive(true);
	}
	
	// callback for buying level with spacebucks
	public void BuyLevelPanelClickedBucksBuyBtn()
	{
		FrontendManager.PlaySound(FrontendManager.UISound.Select);
		// The price depends only on the selected level number, the same figure shown on the buy
		// panel and the buy button.
		int price = GlobalDefines.IAPGetBucksPriceForLevel(PersistentDataManager.GetData().SelectedLevelGet());
		ShopManager.StartBucksSpendFlow(price, OnBucksPurchaseFlowFinished);
	}

	// callback for buying the campaign
	public void BuyLevelPanelClickedCampaignBuyBtn()
	{
		FrontendManager.PlaySound(FrontendManager.UISound.Select);

		MetricsManager.LevelSelectBuyCampaignClickedEvent(1);

		ShopManager.StartBuyCampaignFlow(OnCampaignPurchaseFlowFinished);
	}
	
	// callback for canceling buy level
	public void BuyLevelPanelClickedCancelBtn()
	{
		FrontendManager.PlaySound(FrontendManager.UISound.Back);
		if (m_BuyLevelPanel)
			m_BuyLevelPanel.SetActive(false);
	}

	public void LevelRequirementPanelClickedOKBtn()
	{
		FrontendManager.PlaySound(FrontendManager.UISound.Select);
		m_LevelRequirementPanel.SetActive(false);
	}
	
	public void LockedDifficultyPanelClickedOKBtn()
	{
		FrontendManager.PlaySound(FrontendManager.UISound.Select);
		m_LockedDifficultyPanel.SetActive(false);
	}

	/// <summary>
	/// Refresh the UI from data
	/// </summary>
	public static void Refresh()
	{
		if (m_Instance)
		{
			m_Instance.SetControlsToData();
		}
	}

	/// <summary>
	/// On success this marks the selected level purchased, saves, logs the purchase, closes the buy
	/// panel and refreshes the screen; a failed flow changes nothing.
	/// </summary>
	void OnBucksPurchaseFlowFinished(bool bSuccess)
	{
		if (bSuccess)
		{
			PersistentData data = PersistentDataManager.GetData();
			int campaignNumber = data.SelectedCampaignGet();
			int levelNumber = data.SelectedLevelGet();
	
			data.CampaignLevelSetPurchased(campaignNumber, levelNumber);
			PersistentDataManager.Save();

			MetricsManager.LevelSelectLevelBucksPurchase(campaignNumber, levelNumber);

			if (m_BuyLevelPanel)
				m_BuyLevelPanel.SetActive(false);
			
			SetControlsToData();
		}
	}

	// callback when the campaign purchase flow is finished
	void OnCampaignPurchaseFlowFinished(bool bSuccess)
	{
		if (bSuccess)
		{
			if (m_BuyLevelPanel)
				m_BuyLevelPanel.SetActive(false);

			SetControlsToData();
		}
	}

	/// <summary>
	/// A completed ad adds the reward bucks, saves, and refreshes the navigation canvas, which
	/// shows the balance; a failed or skipped ad changes nothing.
	/// </summary>
	void OnAdManagerRewardAdShown(bool bSuccess)
	{
		if (bSuccess)
		{
			MetricsManager.RewardAdRewardIssued();

			Debug.Log("Adding Ad Reward");
			PersistentDataManager.GetData().SpaceBucksAdd(GlobalDefines.ADS_WATCH_BUCKS_REWARD);
			PersistentDataManager.Save();
			NavigationCanvas.Refresh();
		}
	}
	
	//---------------------------------------------------------------
	protected void SetControlsToData()
	{
		PersistentData data = PersistentDataManager.GetData();

		if (m_WatchRewardAdButtonText)
		{
			// The label reads the localized "Title_Earn", then the reward amount wrapped in a
			// rich-text color tag, then the localized "Title_Bucks".
			m_WatchRewardAdButtonText.text = MultiLanguageManager.GetString("Title_Earn") + " <color=#B9FB3CFF>" + GlobalDefines.ADS_WATCH_BUCKS_REWARD + "</color> " + MultiLanguageManager.GetString("Title_Bucks");
		}

		int levelNumber = data.SelectedLevelGet();
		int campaignNumber = data.SelectedCampaignGet();
		GameMode gamemode = data.SelectedGameModeGet();
		int difficulty = (int)data.SelectedDifficultyGet();

		// set all the button statuses
		for (int level = 1; level <= GlobalDefines.CAMPAIGN_NUM_LEVELS; ++level)
		{
			{
				Transform t = m_LevelSelectContentView.transform.Find("Level"+level.ToString()+"Button");
				if (t)
				{
					// A campaign level button shows when the level is available at the selected
					// difficulty, or when the debug unlock-all flag is set.
					t.gameObject.SetActive(GlobalDefines.DEBUG_UNLOCK_ALL_LEVELS || data.CampaignLevelIsAvailable(campaignNumber,difficulty,level));
				}
			}

			{
				Transform tUnlocked = m_LevelSelectContentView.transform.Find("Level"+level.ToString()+"_unlocked");
				if (tUnlocked)
				{
					tUnlocked.gameObject.SetActive(data.CampaignLevelIsPurchased(campaignNumber, level));
				}
			}
		}

		// set all the button statuses
		for (int level = 1; level <= GlobalDefines.ENDLESS_NUM_LEVELS; ++level)
		{
			{
				Transform t = m_LevelSelectContentView.transform.Find("Endless"+level.ToString()+"Button");
				if (t)
				{
					t.gameObject.SetActive(GlobalDefines.DEBUG_UNLOCK_ALL_LEVELS || data.EndlessMapIsUnlocked(level));
				}
			}

			{
				Transform t = m_LevelSelectContentView.transform.Find("Endless"+level.ToString()+"Button/bestPercent/Text");
				if (t)
				{
					// The best mining percent shown is the one for the selected difficulty, so
					// switching difficulty changes each endless button's figure.
					t.GetComponent<Text>().text = MultiLanguageManager.GetString("Title_BR_Best") + "\n<size=20>" + data.EndlessMapGetBestMiningPercent(level, (int)data.SelectedDifficultyGet()) + "</size>%";
				}
			}

			// The endless "_unlocked" overlays are only touched when the selected campaign is
			// purchased; otherwise they keep whatever state they had.
			if (data.CampaignIsPurchased(campaignNumber))
			{
				Transform tUnlocked = m_LevelSelectContentView.transform.Find("Endless"+level.ToString()+"_unlocked");
				if (tUnlocked)
				{
					tUnlocked.gameObject.SetActive(GlobalDefines.DEBUG_UNLOCK_ALL_LEVELS || data.CampaignLevelIsPurchased(campaignNumber, level));
				}
			}
		}

		// difficulty buttons
		for (int i = 0; i < PersistentData.NUM_DIFFICULTIES; ++i)
		{
			// lock/unlock
			bool bIsUnlocked = (i <= 1) || data.CampaignDifficultyIsComplete(campaignNumber, (i - 1));

			if (m_DifficultyButton[i] != null)
			{
				GameObject oSelected = m_DifficultyButton[i].transform.Find("selected").gameObject;
				if (oSelected)
				{
					// Only the button whose index equals the selected difficulty shows its
					// "selected" child.
					oSelected.SetActive((difficulty == i));
				}

				// update the difficulty panel button
				if (m_DifficultyPanelButton)
				{
					// The label shows "Title_Difficulty" and then the localized "Btn_" key built
					// from the Difficulty enum name of the current selection.
					m_DifficultyPanelButton.GetComponentInChildren<Text>().text = MultiLanguageManager.GetString("Title_Difficulty") + "\n<color="+"#77E8FFFF"+">" + MultiLanguageManager.GetString("Btn_"+((Difficulty)difficulty)) + "</color>";
				}
			}

			if (m_DifficultyProgressImage[i] != null)
			{
				GameObject oLocked = m_DifficultyButton[i].transform.Find("locked").gameObject;

				// update the progress meter
				m_DifficultyProgressImage[i].fillAmount = data.CampaignDifficultyGetProgressPercent(campaignNumber, i) / 100f;

				if (bIsUnlocked)
				{
					// set unlocked
					if (oLocked)
					{
						oLocked.SetActive(false);
					}
				}
				else
				{
					// set locked
					if (oLocked)
					{
						oLocked.SetActive(true);
					}
				}
			}
		}

		// level details
		if (m_LevelDetailsPanel)
		{
			// The details panel shows only for level numbers above 0, so selecting the prologue
			// (level 0) hides it and the buttons inside it.
			m_LevelDetailsPanel.SetActive(levelNumber > 0);

			if (m_LevelDetailsPanel.activeSelf)
			{
				// Title : update the level title to show the correct name
				Text levelText = m_LevelDetailsPanel.transform.Find("titleBG/levelNameText").GetComponent<Text>();
				if (levelText)
				{
					levelText.text = TextDataManager.GetLevelNameText(campaignNumber, levelNumber, gamemode);
				}

				// Level Description : a slightly boring description of the level
				Text descriptionText = m_LevelDetailsPanel.transform.Find("levelDescriptionText").GetComponent<Text>();
				if (descriptionText)
				{
					descriptionText.text = TextDataManager.GetLevelDescriptionText(campaignNumber, levelNumber, gamemode);
				}
				
				// Level Play status
				if (data.CampaignLevelIsPurchased(campaignNumber, levelNumber))
				{
					
					// play is free if already purchased
					if (m_PlayButton)
					{
						m_PlayButton.SetActive(true);
					}
					
					if (m_BuyButton)
					{
						m_BuyButton.SetActive(false);
					}
					
					// FREE REWARDS!!!
					if (m_RewardPanel)
					{
						Sprite icon = null;
						string name = string.Empty;
						// The reward panel appears only when GetAvailableRewardInfo finds a reward
						// the player does not yet have.
						if (GetAvailableRewardInfo(out icon, out name))
						{
							m_RewardPanel.SetActive(true);
							
							if (m_LevelRewardIcon && m_LevelRewardName)
							{
								m_LevelRewardIcon.sprite = icon;
								m_LevelRewardName.text = name;
							}
						}
						else
						{
							m_RewardPanel.SetActive(false);
						}
					}
				}
				else
				{
					if (m_PlayButton)
					{
						m_PlayButton.SetActive(false);
					}
					
					if (m_BuyButton)
					{
						m_BuyButton.SetActive(true);
						
						// update text with price
						Text tPrice = m_BuyButton.transform.Find("price").GetComponent<Text>();
						if (tPrice)
						{
							// The price text uses the same per-level price that
							// BuyLevelPanelClickedBucksBuyBtn charges.
							tPrice.text = GlobalDefines.IAPGetBucksPriceForLevel(levelNumber).ToString();
						}
					}
					
					if (m_RewardPanel)
					{
						m_RewardPanel.SetActive(false);
					}
				}
				
				Transform tFound = null;
				
				if (gamemode == GameMode.Campaign)
				{
					// Only Campaign uses the "Level" buttons; Endless and Protect both fall to the
					// "Endless" button.
					tFound = m_LevelSelectContentView.transform.Find("Level"+levelNumber.ToString()+"Button");
				}
				else
				{	
					tFound = m_LevelSelectContentView.transform.Find("Endless"+levelNumber.ToString()+"Button");
				}
				if (tFound)
				{
					SetActiveMarker (tFound.gameObject);
				}
				
				// endless mode panel
				if (m_EndlessModePanel)
				{
					// The endless panel is shown for Endless and Protect, and the toggle is set so
					// Protect reads as on; ClickedLevelStartBtn later reads the same toggle back.
					m_EndlessModePanel.SetActive((gamemode == GameMode.Endless) || (gamemode == GameMode.Protect));
					
					if (m_ProtectButton)
					{
						m_ProtectButton.GetComponent<Toggle>().isOn = (gamemode == GameMode.Protect);
					}
				}
			}
		}

		// Update navigation
		NavigationCanvas.Refresh();
	}
	
	/// <summary>
	/// Open the buy panel for the selected level
	/// </summary>
	protected void BuyLevelPanelOpen()
	{
		// Fills the panel with the selected level's name and its bucks price, read from
		// PersistentData at the moment it opens.
		if (m_BuyLevelPanel)
		{
			PersistentData data = PersistentDataManager.GetData();

			m_BuyLevelPanel.SetActive(true);

			Text textComp = m_BuyLevelPanel.transform.Find("panelFrame/LevelNameText").GetComponent<Text>();
			if (textComp)
			{
				textComp.text = TextDataManager.GetLevelNameText(data.SelectedCampaignGet(), data.SelectedLevelGet(), data.SelectedGameModeGet());
			}

			Text textBuyComp = m_BuyLevelPanel.transform.Find("panelFrame/BucksBuyBtn/BucksBuyTxt").GetComponent<Text>();
			if (textBuyComp)
			{
				textBuyComp.text = GlobalDefines.IAPGetBucksPriceForLevel(data.SelectedLevelGet()).ToString();
			}
		}

	}

	/// <summary>
	/// Opens the level requirements panel if this level needs requirements
	/// </summary>
	protected void LevelRequirementsPanelOpen(StructureType[] requiredStructures)
	{
		// The list must have at least one entry, because the icon is taken from the first one.
		// Names are joined with ", ", so two structures read "A, B".
		if (m_LevelRequirementPanel)
		{
			m_LevelRequirementPanel.SetActive(true);
			
			// Set the text of what's needed
			Text textComp = m_LevelRequirementPanel.transform.Find("panelFrame/MissingItemText").GetComponent<Text>();
			if (textComp)
			{
				string sRequiredStructures = string.Empty;
				for (int i = 0; i < requiredStructures.Length; ++i)
				{
					if( i > 0 )
					{
						sRequiredStructures += ", ";
					}

					sRequiredStructures += TextDataManager.GetStructureNameText(requiredStructures[i]);
				}

				textComp.text = sRequiredStructures;
			}
			
			// Set the icon for what's needed
			Image iconComp = m_LevelRequirementPanel.transform.Find("panelFrame/MissingItemIcon").GetComponent<Image>();
			if (iconComp)
			{
				iconComp.sprite = FrontendManager.GetIcon(requiredStructures[0].ToString());
			}
		}
	}

	/// <summary>
	/// For the current level if there's any reward, return the reward icon and name
	/// </summary>
	/// <param name="icon">Icon.</param>
	/// <param name="name">Name.</param>
	protected bool GetAvailableRewardInfo(out Sprite icon, out string name)
	{
		// Checks the reward kinds in a fixed order (structure, then station ability, then endless
		// map) and looks only at the first kind that is set. If the player already has that
		// unlock, no other kind is tried and the result is false.
		icon = null;
		name = null;

		PersistentData data = PersistentDataManager.GetData();

		// only rewards on campaign mode
		if (data.SelectedGameModeGet() != GameMode.Campaign)
			return false;

		CampaignData.Reward reward = CampaignData.GetReward(data.SelectedCampaignGet(), data.SelectedLevelGet());
		if (reward != null)
		{
			// structure
			if (reward.m_StructureUnlock != StructureType.Unknown)
			{
				if (!data.StructureIsUnlocked(reward.m_StructureUnlock))
				{
					icon = FrontendManager.GetIcon(reward.m_StructureUnlock.ToString());
					name = TextDataManager.GetStructureNameText(reward.m_StructureUnlock);
				}
			}
			// station ability
			else if (reward.m_StationAbilityUnlock != StationAbilityType.Unknown)
			{
				if (!data.StationAbilityIsUnlocked(reward.m_StationAbilityUnlock))
				{
					icon = FrontendManager.GetIcon(reward.m_StationAbilityUnlock.ToString());
					name = TextDataManager.GetStationAbilityNameText(reward.m_StationAbilityUnlock);
				}
			}
			// endless mode
			else if (reward.m_EndlessLevelUnlock >= 0)
			{
				if (!data.EndlessMapIsUnlocked(reward.m_EndlessLevelUnlock))
				{
					icon = FrontendManager.GetIcon("Endless");
					name = TextDataManager.GetLevelNameText(data.SelectedCampaignGet(), reward.m_EndlessLevelUnlock, GameMode.Endless);
				}
			}
		}

		// Success is judged by the name alone; outside campaign mode, or with no reward, it stays
		// null.
		return (name != null);
	}
	
	//////////////////////////////////////////////////////
	// REUSABLE STATIC FUNCTIONS
	public static void LoadGameLevel()
	{
		// Static so any screen can start play from the current selection: it logs the start
		// metrics, resets daily quest progress tracking, and then switches to the "Level" scene.
		PersistentData data = PersistentDataManager.GetData();
		
		MetricsManager.LevelStartEvent(data.SelectedCampaignGet(), data.SelectedLevelGet(), data.SelectedDifficultyGet(), data.SelectedGameModeGet());

		if (MetricsManager.IsLevel1Selected())
		{
			MetricsManager.Level1Loaded();
		}

		DailyQuestManager.ResetQuestProgressMonitor();

		FrontendManager.SwitchToLevel("Level", true);
	}
}
