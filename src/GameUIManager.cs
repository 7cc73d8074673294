/*
 * Runs the in-game HUD. The one component instance stores itself in a static field in Awake, so
 * static calls from elsewhere can show screens, dialogs and objectives, spawn world-space bars and
 * arrows, and query build state. Awake sets which panels start visible and creates one build-bar
 * button per structure prefab, with pointer-down, click and exit handlers; Start applies
 * campaign-level restrictions. Each Update polls input: it places structures dragged from the
 * build bar and raycasts world clicks for pickups and friendly selection. It then refreshes HUD
 * values, the selected-object panel and build-button affordability. Shared state is the selection
 * in m_SelectedObject and the drag pair m_BuildingUIButton and m_BuildingObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;	// List
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;   // UnityEvents

/// <summary>
/// Expected once per scene: Awake overwrites the static m_GUI, so the most recently awakened
/// instance is the one every static method acts on.
/// </summary>
public class GameUIManager : MonoBehaviour
{
	/// <summary>
	/// Structure prefabs offered on the build bar. Index i here matches m_BuildBarImage[i] and
	/// m_BuildBarButtons[i], and that index is how a pressed button finds its prefab.
	/// </summary>
	public GameObject[] m_BuildBarObjects;
	public GameObject m_UIArrowPrefab;
	public GameObject m_UIBarPrefab;
	public GameObject m_UIBarTimerPrefab;
	public GameObject m_UIBarResourcePrefab;
    public GameObject m_BuildBarButtonPrefab;
    /// <summary>
    /// Read by the same index as m_BuildBarObjects in InitBuildButtons, so it needs at least as
    /// many entries.
    /// </summary>
    public Sprite[] m_BuildBarImage;
	public GameObject m_BuildPanel;
	public GameObject m_SelectedObjectPanel;
    public GameObject m_SpaceStationPanel;
    public GameObject m_ShipyardPanel;
    public GameObject m_GameOverPanel;
    public GameObject m_VictoryPanel;
	public GameObject m_IncomingWavePanel;
    /// <summary>
    /// ShowIncomingWaveUI reads indices 0 to 4, so at least five sprites are needed.
    /// </summary>
    public Sprite[] m_EnemyImage;
    public GameObject m_DialogPanelHolder;
	public GameObject m_ObjectivePanel;
	public GameObject m_ObjectiveGoalPanel;
	public GameObject m_PauseMenuPanel;
    public GameObject m_ConfirmBoostPanel;
    public GameObject m_ConfirmBoostShieldPanel;
    public GameObject m_PlayerPanel;
	public GameObject m_VitalsPanel;
    public GameObject m_OutpostsVitalsPanel;
    public GameObject m_OutpostsPanel;
	public GameObject m_SystemPanel;
	public GameObject m_OptionsPanel;
	public GameObject m_DebugPanel;
    public GameObject m_SellMinersButton;
    public GameObject m_BoostEnergyButton;
    public GameObject m_BoostShieldButton;
    public GameObject m_MinerPowerButton;
    public GameObject m_ConstructPowerButton;
    public GameObject m_HelpGuidePanel;
    public GameObject m_PowerLinksUsedText;
    public GameObject m_StructureInfoPanel;
    public GameObject m_PrologueUI;
    public GameObject m_PrologueSkipButton;
    public GameObject m_MapToggleButton;
    public GameObject m_MapPanel;
    /// <summary>
    /// Activated in Awake and hidden by TurnOffWorldUIObjects; arrows and bars from
    /// SpawnUIArrowObject and SpawnUIBar are parented here.
    /// </summary>
    public Transform m_SpawnedWorldUIParent;        // the parent transform for UI elements spawned in the game world space
	public Transform m_BuildPanelFrame;
	public ParticleSystem m_AlertPing;
	public UINumberDisplay m_PlayerCrystal;
    public Text m_ObjectiveGoalText;
	public Slider m_StationHealth;
	public Slider m_StationPower;
	public UINumberDisplay m_PlayerGems;
    public UINumberDisplay m_PlayerGems2;
    public Text m_FinishedMiners;
    public Text m_OutpostsRemaining;
    public Text m_IncomingWaveText;
	public Text m_IncomingWaveTextVal;
	public Image m_IncomingWaveIcon;
	public UIDialogDisplay m_DialogText;
	public Text m_ObjectiveText;
	/// <summary>
	/// Fill is the enabled percentage divided by 100, so 50 percent shows as a half-filled image.
	/// </summary>
	public Image m_ActiveMinerPercent_Fill;
    public Image m_ActiveConstructionPercent_Fill;
    public Text m_GameSpeedText;
    public Text m_GameSpeedText_Desktop;
	public AudioSource m_UIAudioSelect;
	public AudioSource m_UIAudioBack;

	/// <summary>
	/// The live instance behind every static method; each static call does nothing while it is
	/// null.
	/// </summary>
	protected static GameUIManager m_GUI = null;

	/// <summary>
	/// The structure instance following the pointer during a drag. It stays null until the pointer
	/// leaves the armed button.
	/// </summary>
	protected GameObject m_BuildingObject = null;
	/// <summary>
	/// The build-bar button armed by a pointer press, set before any structure exists. Both this
	/// field and m_BuildingObject are cleared on release or cancel.
	/// </summary>
	protected GameObject m_BuildingUIButton = null;
	/// <summary>
	/// The friendly object whose panel is shown; null when nothing is selected.
	/// </summary>
	protected GameObject m_SelectedObject = null;
	/// <summary>
	/// Seconds left before the incoming-wave panel slides back up; zero means no countdown.
	/// </summary>
	protected float m_IncomingWaveTimer = 0f;

	/// <summary>
	/// One spawned button per entry of m_BuildBarObjects at the same index, including buttons
	/// hidden because their structure is not purchased.
	/// </summary>
	protected GameObject[] m_BuildBarButtons = null;

	/// <summary>
	/// First child of m_DialogPanelHolder, found in Awake; ShowDialog repositions it in the
	/// prologue.
	/// </summary>
	protected GameObject m_DialogPanel = null;

    /// <summary>
    /// Destroyed in Awake whenever it is assigned.
    /// </summary>
    public GameObject m_Desktop_SystemPanel;

    /// <summary>
    /// Shows the timed message when a build button is clicked instead of dragged.
    /// </summary>
    public ErrorPanel m_ErrorPanel;


	// Use this for initialization
	void Awake ()
    {
        // Registered first so that any static call made during the rest of setup already finds
        // this instance.
        m_GUI = this;
		
		if( m_BuildPanel )
			m_BuildPanel.SetActive( true );

		if( m_SelectedObjectPanel )
			m_SelectedObjectPanel.SetActive( false );

        if (m_SpaceStationPanel)
            m_SpaceStationPanel.SetActive(false);

        if (m_ShipyardPanel)
            m_ShipyardPanel.SetActive(false);

		if( m_GameOverPanel )
			m_GameOverPanel.SetActive( false );

		if( m_VictoryPanel )
			m_VictoryPanel.SetActive( false );

		if( m_IncomingWavePanel )
			m_IncomingWavePanel.SetActive( false );

        if (m_DialogPanelHolder)
        {
            // The holder must have at least one child, or GetChild(0) throws.
            m_DialogPanel = m_DialogPanelHolder.transform.GetChild(0).gameObject;
            m_DialogPanelHolder.SetActive(false);
        }

        if (m_MapPanel)
            m_MapPanel.SetActive(false);

        if (m_PrologueUI)
            m_PrologueUI.SetActive(false);

		// Activated here, but it is deactivated again further down in Awake. The panel therefore
		// starts hidden until ShowObjective opens it.
		if( m_ObjectivePanel )
			m_ObjectivePanel.SetActive( true );

        if( m_PauseMenuPanel )
			m_PauseMenuPanel.SetActive( false );


        if (m_BoostEnergyButton)
        {
            m_BoostEnergyButton.SetActive(true);
        }

        if (m_ConfirmBoostPanel)
        {
            m_ConfirmBoostPanel.SetActive(false);
        }

        if (m_BoostShieldButton)
        {
            m_BoostShieldButton.SetActive(true);
        }

        if (m_ConfirmBoostShieldPanel)
        {
            m_ConfirmBoostShieldPanel.SetActive(false);
        }

        if ( m_PlayerPanel )
			m_PlayerPanel.SetActive( true );

		if( m_VitalsPanel )
			m_VitalsPanel.SetActive( true );

        if (m_OutpostsVitalsPanel)
            m_OutpostsVitalsPanel.SetActive(false);

        if (m_OutpostsPanel)
            m_OutpostsPanel.SetActive(false);

        if (m_ObjectivePanel)
            m_ObjectivePanel.SetActive(false);

        if ( m_SystemPanel )
			m_SystemPanel.SetActive( true );

		if( m_OptionsPanel )
			m_OptionsPanel.SetActive( false );

        if (m_HelpGuidePanel)
            m_HelpGuidePanel.SetActive(false);

        // Visible only when Debug.isDebugBuild is true, as in the editor and development builds.
        if ( m_DebugPanel )
			m_DebugPanel.SetActive( Debug.isDebugBuild );

        if (m_ErrorPanel)
            m_ErrorPanel.SetActive(false);

        // Destroy takes effect at the end of the frame; later code still checks the field before
        // using it.
        if (m_Desktop_SystemPanel)
            Destroy(m_Desktop_SystemPanel);

        if (m_MapPanel)
            m_MapPanel.SetActive(false);

        if (m_MapToggleButton)
            m_MapToggleButton.SetActive(false);

        // On screens 639 pixels tall or less, the canvas uses Shrink so it scales down to fit. The
        // same object must carry a CanvasScaler, or GetComponent returns null here.
        if (Screen.height <= 639)       // scale small portrait/landscape
            GetComponent<CanvasScaler>().screenMatchMode = CanvasScaler.ScreenMatchMode.Shrink;

        if ( m_AlertPing )
		{
			// Emission starts off, so the ping stays silent until TriggerAlertPing enables it.
			var emission = m_AlertPing.emission;
			emission.enabled = false;
		}

		if( m_StructureInfoPanel )
			m_StructureInfoPanel.SetActive( false );


		// Must be assigned; it is re-enabled here in case TurnOffWorldUIObjects hid it earlier.
		m_SpawnedWorldUIParent.gameObject.SetActive( true );


		// create dynamic buttons
		m_BuildBarButtons = new GameObject[ m_BuildBarObjects.Length ];
		// One button per prefab, whether or not its structure is purchased; InitBuildButtons later
		// hides or positions each one.
		for( int i=0; i<m_BuildBarObjects.Length; i++ )
		{
			// Spawned at the prefab's own position and rotation, then parented below;
			// worldPositionStays false keeps the prefab's local layout.
			GameObject btn = Instantiate( m_BuildBarButtonPrefab, m_BuildBarButtonPrefab.transform.position, m_BuildBarButtonPrefab.transform.rotation );
			btn.transform.SetParent( m_BuildPanel.transform, false );
			// The index suffix is the only link BuildButtonPointerDown has back to the prefab, for
			// example "BuildButton12" for index 12. Recovering the index depends on the prefab
			// name not ending in a digit.
			btn.name = m_BuildBarButtonPrefab.name + i;

			// set up trigger events
			EventTrigger trigger = btn.GetComponent<EventTrigger>();
			// Handlers are added only when the prefab carries an EventTrigger; without one the
			// button cannot start a build.
			if( trigger )
			{
				EventTrigger.Entry entry = new EventTrigger.Entry();
				entry.eventID = EventTriggerType.PointerDown;
				// Down arms the button, click on the same armed button cancels, and exit spawns
				// the placing structure; together they make a drag gesture.
				entry.callback.AddListener( ( data ) => {BuildButtonPointerDown(data);} );
				trigger.triggers.Add( entry );

				entry = new EventTrigger.Entry();
				entry.eventID = EventTriggerType.PointerClick;
				entry.callback.AddListener( ( data ) => {BuildButtonPointerClick(data);} );
				trigger.triggers.Add( entry );

				entry = new EventTrigger.Entry();
				entry.eventID = EventTriggerType.PointerExit;
				entry.callback.AddListener( ( data ) => {BuildButtonPointerExit(data);} );
				trigger.triggers.Add( entry );
			}

			// set tool tip key
			ToolTip tooltip = btn.GetComponent<ToolTip>();
			if( tooltip )
				tooltip.m_MLTKey = "TT_" + GetName(m_BuildBarObjects[i])+"ShortDesc";

			m_BuildBarButtons[i] = btn;
		}

		// Runs after every button exists, because it indexes m_BuildBarButtons for each prefab.
		InitBuildButtons();
	}

	void Start()
    {
        // The outposts vitals panel is shown only when the level has at least one outpost.
        if (m_OutpostsVitalsPanel != null)
            if (OutpostManager.GetNumOutposts() > 0)
                    m_OutpostsVitalsPanel.SetActive(true);

        if (m_ActiveConstructionPercent_Fill)
        {
            // Syncs both power fills with the manager's current percentages, so the HUD is correct
            // before any button is pressed.
            m_ActiveConstructionPercent_Fill.fillAmount = StructureManager.ConstructionGetEnabledPercentage() / 100f;
        }

        if (m_ActiveMinerPercent_Fill)
        {
            m_ActiveMinerPercent_Fill.fillAmount = StructureManager.MinersGetEnabledPercentage() / 100f;
        }

        // Hide the power distribution controls for selected campaign levels
        PersistentData persistentData = PersistentDataManager.GetData();

        // Campaign 1 hides the power buttons up to level 2 and the boost buttons up to level 5.
        // RevealAndFlashPowerControlButtons can bring the power buttons back.
        if (persistentData.SelectedGameModeGet() == GameMode.Campaign && persistentData.SelectedCampaignGet() == 1)
        {
            if (persistentData.SelectedLevelGet() <= 2)
            {
                if (m_MinerPowerButton != null)
                    m_MinerPowerButton.SetActive(false);
                if (m_ConstructPowerButton != null)
                    m_ConstructPowerButton.SetActive(false);
            }
            if (persistentData.SelectedLevelGet() <= 5)
            {
                if (m_BoostEnergyButton)
                {
                    m_BoostEnergyButton.SetActive(false);
                }

                if (m_BoostShieldButton)
                {
                    m_BoostShieldButton.SetActive(false);
                }
            }
        }

        // If we are not playing the Prologue level: destroy the skip prologue button
        if (m_PrologueSkipButton && !LevelManager.IsPrologue())
            Destroy(m_PrologueSkipButton);
    }
	
	void Update()
	{
		// Cancel toggles pause through the same path as the options button.
		if( InputManager.GetCancelPressed() )
			OptionsButtonClicked();

		// The speed hotkey works only while the level is in progress and no dialog is open.
		if( LevelManager.GetLevelState() == LevelManager.LevelState.InProgress &&
			!DialogManager.IsDialogInProgress() &&
			InputManager.GetGameSpeedPressed() )
			TimeButtonClicked();

        // UpdateBuildObjects: CPU intensive?
        Utils.ProfilerStartSample("GameUIManagerStage1");
        // While a drag is active, releasing the pointer places the structure and clears both drag
        // fields; otherwise the object keeps following the pointer.
        if ( m_BuildingObject != null )
        {
            if ( !InputManager.GetPrimaryPointerIsDown() )
            {
                StructureController controller = m_BuildingObject.GetComponent<StructureController>();
                if ( controller != null )
                    controller.Build();

                if ( m_BuildingUIButton != null )
                {
                    m_BuildingUIButton.GetComponent<UIBuildButton>().SetHightlight(false);
                }

                m_BuildingObject = null;
                m_BuildingUIButton = null;
            }

            // Also runs on the release frame after the fields were cleared; the method checks for
            // null.
            UpdateBuildObjectPosition();
        }
        else if ( EventSystem.current.currentSelectedGameObject == null &&
                  InputManager.GetPrimaryPointerReleased() &&
                  GameCameraController.IsWorldClickAllowed() &&
                  !LevelManager.IsGamePaused() &&
                  !LevelManager.IsPrologue() )
        {
            // World clicks count only on the release frame, with no UI element selected, world
            // clicks allowed by the camera, the game unpaused and outside the prologue.
            Ray ray = Camera.main.ScreenPointToRay( InputManager.GetPrimaryPointerPosition() );
            RaycastHit hit;

            // check for pickup hit
            int mask = LayerMask.GetMask( "Pickup" );
            // Pickups within 100 units are collected first. The same click then also goes through
            // the friendly check below.
            bool bHit = Physics.Raycast( ray, out hit, 100, mask );
            if ( bHit )
            {
                Pickup pickup = hit.transform.gameObject.GetComponent<Pickup>();
                if ( pickup )
                    pickup.Collect();
                else
                    Debug.LogError( "Object on pickup layer withut a pickup component! : " + hit.transform.name );
            }

            // check friendly hit
            mask = LayerMask.GetMask( "Friendly" );
            bHit = Physics.Raycast( ray, out hit, 100, mask );

            // Deselecting before the hit test means a click on empty space clears the selection,
            // and a hit selects the new object.
            DeselectObjects();
            if ( bHit )
            {
                SelectObject( hit.transform.gameObject );
            }
        }
        Utils.ProfilerEndSample();

        Utils.ProfilerStartSample("GameUIManagerStage2");

        // reset level if not normal and screen was clicked
        if ( InputManager.GetPrimaryPointerPressed() && 
            LevelManager.GetLevelState() != LevelManager.LevelState.InProgress )
			LevelManager.SwitchToFrontend();

		// wave UI anim
		if ( m_IncomingWaveTimer > 0 )
		{
			// Counts down in scaled time, so pausing or a speed multiplier changes how long the
			// panel stays down.
			m_IncomingWaveTimer -= Time.deltaTime;
			if ( m_IncomingWaveTimer <= 0 )
			{
				m_IncomingWaveTimer = 0;

				// The panel is known to exist, because only ShowIncomingWaveUI sets the timer and
				// it checks the panel first.
				Animator anim = m_IncomingWavePanel.GetComponent<Animator>();
				if( anim )
					anim.Play( "ui_incomingSlideUp" );
			}
		}

		// player crystal
		if ( m_PlayerCrystal )
			m_PlayerCrystal.SetValue( (int)PlayerManager.GetCrystal() );

		// space gems
        int _spaceGems = PersistentDataManager.GetData().SpaceGemsGet();
        if (m_PlayerGems)
            m_PlayerGems.SetValue(_spaceGems);

        if (m_PlayerGems2)
            m_PlayerGems2.SetValue(_spaceGems);

        // vitals
        if (m_StationHealth)
			m_StationHealth.value = StructureManager.SpaceStationGetHealthCoef();

		if( m_StationPower )
			m_StationPower.value = StructureManager.SpaceStationGetPowerCoef();

        // The sell button appears only while at least one miner is finished and shows their count.
        if (m_FinishedMiners && m_SellMinersButton)
        {
            int numFinishedMiners = StructureManager.MinersGetNumFinished();
            if ( numFinishedMiners <= 0 )
            {
                m_SellMinersButton.gameObject.SetActive( false );
            }
            else
            {
                m_SellMinersButton.gameObject.SetActive( true );
                m_FinishedMiners.text = numFinishedMiners.ToString();
            }
        }

        if (m_OutpostsRemaining)
        {
            m_OutpostsRemaining.text = OutpostManager.GetNumOutposts().ToString();
        }

        /// OBJECTIVE GOAL UPDATE ///
        UpdateObjectiveGoal();

        Utils.ProfilerEndSample();

        // UpdateBuildObjects: CPU intensive?
        Utils.ProfilerStartSample("GameUIManagerStage3");

        // Refreshed every frame, so panel position, prices and button states follow the game.
        UpdateSelectedObjectUI();

        Utils.ProfilerEndSample();

        // UpdateBuildObjects: CPU intensive?
        Utils.ProfilerStartSample("GameUIManagerStage4");

        UpdateBuildObjects();

        Utils.ProfilerEndSample();
    }

	/// <summary>
	/// The selected object is the pressed button. Its index is read from the last two name
	/// characters, falling back to the last one, so "BuildButton12" gives 12 and "BuildButton3"
	/// gives 3. If both parses fail, index 0 is used.
	/// </summary>
	public void BuildButtonPointerDown( BaseEventData baseEvent )
	{
		int i = 0;
		if( baseEvent != null && baseEvent.selectedObject != null )
		{
			if( !int.TryParse( baseEvent.selectedObject.name.Substring( baseEvent.selectedObject.name.Length-2, 2 ), out i ) )
				   int.TryParse( baseEvent.selectedObject.name.Substring( baseEvent.selectedObject.name.Length-1, 1 ), out i );

			BuildButtonClicked( i );
		}
	}

	/// <summary>
	/// A full click on the armed button, without dragging off it, cancels the build. It destroys
	/// any spawned object, unhighlights the button, plays a five-second drag hint and shows the
	/// click error for five seconds.
	/// </summary>
	public void BuildButtonPointerClick( BaseEventData baseEvent )
	{
		if( baseEvent != null && baseEvent.selectedObject != null )
		{
			if( baseEvent.selectedObject == m_BuildingUIButton )
			{
				// click
				if( m_BuildingObject )
					Destroy( m_BuildingObject );

				if( m_BuildingUIButton )
				{
					UIBuildButton uibutton = m_BuildingUIButton.GetComponent<UIBuildButton>();
                    uibutton.SetHightlight(false);
                    uibutton.PlayDragAnim( 5.0f );
				}

                if ( m_ErrorPanel )
                    m_ErrorPanel.ShowError("BuildClickError", 5f);

				m_BuildingObject = null;
				m_BuildingUIButton = null;
			}

		}
	}

	/// <summary>
	/// Dragging off the armed button creates the structure at the pointer's world position under
	/// the structure parent and puts it in Placing state. Update then moves it until release, when
	/// Build is called.
	/// </summary>
	public void BuildButtonPointerExit( BaseEventData baseEvent )
	{
		if( baseEvent != null && baseEvent.selectedObject != null )
		{
			if( m_BuildingObject == null 
				&& m_BuildingUIButton != null 
				&& baseEvent.selectedObject == m_BuildingUIButton )
			{
				// create rendered version on-screen
				// lookup item
				for( int i=0; i<m_BuildBarButtons.Length; i++ )
				{
					// Matched by reference to find the prefab index of the armed button.
					if( m_BuildBarButtons[i] == m_BuildingUIButton )
					{
						Vector3 pos = Utils.ScreenPosToWorldPos( InputManager.GetPrimaryPointerPosition() );
						m_BuildingObject = Instantiate( m_BuildBarObjects[i], pos, Quaternion.identity );
						if( m_BuildingObject )
						{
							m_BuildingObject.transform.SetParent( StructureManager.GetStructureParentTransform() );
                            StructureController structController = m_BuildingObject.GetComponent<StructureController>();
                            if (structController)
                                structController.SetState(StructureState.Placing);
						}

						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Arms a button only when the index is below the prefab count, the prefab exists and the
	/// player can afford its base price. Otherwise the call does nothing and the selection stays.
	/// </summary>
	public void BuildButtonClicked( int BuildItemIndex )
	{
		if( BuildItemIndex < m_BuildBarObjects.Length
			&& m_BuildBarObjects[BuildItemIndex]
			&& PlayerManager.GetCrystal() >= GetPrice(m_BuildBarObjects[BuildItemIndex]) )
		{
			if( m_BuildBarButtons[BuildItemIndex] )
			{
				m_BuildingUIButton = m_BuildBarButtons[BuildItemIndex];
				UIBuildButton uibutton = m_BuildBarButtons[BuildItemIndex].GetComponent<UIBuildButton>();
                if (uibutton)
                    uibutton.SetHightlight(true);
			}

			// Any open selection panel closes so it does not overlap the drag.
			DeselectObjects();
		}
	}

	/// <summary>
	/// Deselects even when nothing was sold, so the panel always closes.
	/// </summary>
	public void SelectedObjectPanelSellButtonClicked()
	{
		if( m_SelectedObject )
		{
			StructureController controller = m_SelectedObject.GetComponent<StructureController>();
			if( controller )
				controller.Sell();
		}

		DeselectObjects();
	}

	public void SelectedObjectPanelUpgradeButtonClicked()
	{
		if( m_SelectedObject )
		{
			StructureController controller = m_SelectedObject.GetComponent<StructureController>();
			if( controller )
				controller.Upgrade();
		}

		DeselectObjects();
	}

    /// <summary>
    /// Unlike sell and upgrade, the panel stays open, so Update can hide the call button once the
    /// miner no longer allows it.
    /// </summary>
    public void SelectedObjectPanelCallCarrierClicked()
    {
        if (m_SelectedObject)
        {
            Miner miner = m_SelectedObject.GetComponent<Miner>();
            if (miner)
                miner.ManualCallForCarrier();
        }
    }

	public void OutpostPanelEMPClicked()
	{
		if( m_SelectedObject )
		{
			FriendlyOutpostController controller = m_SelectedObject.GetComponent<FriendlyOutpostController>();
			if( controller )
				controller.FireEMP();
		}

		DeselectObjects();
	}

	/// <summary>
	/// Deselects before firing, so the station panel closes first.
	/// </summary>
	public void SpaceStationPanelEMPClicked()
	{
		DeselectObjects();

		StructureManager.SpaceStationActivateEMP();
	}

	public void SpaceStationPanelNovaClicked()
	{
		DeselectObjects();

		StructureManager.SpaceStationActivateNova();
	}

    /// <summary>
    /// Applies the energy boost, then toggles the confirm-boost panel.
    /// </summary>
    public void SpaceStationPanelBoostEnergyChargeClicked()
    {
        DeselectObjects();

        StructureManager.SpaceStationBoostEnergyCharge();
        ConfirmBoostPanel();
    }

    /// <summary>
    /// Uses the same invulnerability call as SpaceStationPanelActivateInvulnerabilityClicked, then
    /// toggles the shield confirm panel.
    /// </summary>
    public void SpaceStationPanelBoostShieldClicked()
    {
        DeselectObjects();

        StructureManager.ActivateStructureInvulnerability();
        ConfirmBoostShieldPanel();
    }

    public void SpaceStationReturnClicked()
    {
        GameCameraController.LerpToStation();
    }

    public void SpaceStationPanelActivateInvulnerabilityClicked()
	{
		DeselectObjects();

		StructureManager.ActivateStructureInvulnerability();
	}

	/// <summary>
	/// The panel is refreshed right away, so fighter counts and affordability change on this frame.
	/// </summary>
	public void ShipyardPanelBuildFighterClicked()
	{
		if( m_SelectedObject )
		{
			StructureShipyardController shipyardController = m_SelectedObject.GetComponent<StructureShipyardController>();
			if( shipyardController )
				shipyardController.BuildFighter();

			UpdateSelectedObjectUI();
		}
	}

	public void ShipyardPanelUnitBehaviourButtonClicked()
	{
		if( m_SelectedObject )
		{
			StructureShipyardController shipyardController = m_SelectedObject.GetComponent<StructureShipyardController>();
			if( shipyardController )
				shipyardController.NextUnitBehaviour();

			UpdateSelectedObjectUI();
		}
	}

	/// <summary>
	/// Cycles 100 to 0, 0 to 50, and any other value to 100. A reading of 50 goes to 100, and so
	/// would 25. The fill is then re-read from the manager, so 0 becomes 50 and the fill becomes
	/// 0.5.
	/// </summary>
	public void MinerPanelActiveMinersPressed()
	{
		float percent = StructureManager.MinersGetEnabledPercentage();

		// cycle through 0%, 50%, 100%
		if( percent == 100 )
			StructureManager.MinersSetEnabledPercentage( 0 );
		else if( percent == 0 )
			StructureManager.MinersSetEnabledPercentage( 50 );
		else
			StructureManager.MinersSetEnabledPercentage( 100 );

		if( m_ActiveMinerPercent_Fill )
		{
			m_ActiveMinerPercent_Fill.fillAmount = StructureManager.MinersGetEnabledPercentage() / 100f;
		}
	}

	public void MinerPanelSellAllFinishedMiners()
	{
		DeselectObjects();
		StructureManager.MinersSellAllFinished();
	}

	/// <summary>
	/// Same three-step cycle and fill update as the miner power button, applied to construction
	/// power.
	/// </summary>
	public void ConstructionPercentagePressed()
	{
		float percent = StructureManager.ConstructionGetEnabledPercentage();

		// cycle through 0%, 50%, 100%
		if( percent == 100 )
			StructureManager.ConstructionSetEnabledPercentage( 0 );
		else if( percent == 0 )
			StructureManager.ConstructionSetEnabledPercentage( 50 );
		else
			StructureManager.ConstructionSetEnabledPercentage( 100 );

		if( m_ActiveConstructionPercent_Fill )
		{
			m_ActiveConstructionPercent_Fill.fillAmount = StructureManager.ConstructionGetEnabledPercentage() / 100f;
		}
	}

    /// <summary>
    /// Plays the select sound, advances the speed multiplier, then rewrites both speed labels.
    /// </summary>
    public void TimeButtonClicked()
	{
		PlayUIAudioSelect();

		LevelManager.TimeAdvanceMulti();

		UpdateGameSpeedDisplay();
	}
	
	/// <summary>
	/// Toggles pause. It first closes any selection and the help guide so they do not stay over the
	/// pause screen.
	/// </summary>
	public void OptionsButtonClicked()
	{
		DeselectObjects();

        if ( m_HelpGuidePanel )
            m_HelpGuidePanel.SetActive( false );

        LevelManager.PauseGame( !LevelManager.IsGamePaused() );
	}

	/// <summary>
	/// Closes the options and help panels before unpausing.
	/// </summary>
	public void PauseMenuResumeClicked()
	{
		if( m_OptionsPanel )
			m_OptionsPanel.SetActive( false );
		
        if( m_HelpGuidePanel )
			m_HelpGuidePanel.SetActive( false );

        LevelManager.PauseGame( false );
	}

	/// <summary>
	/// Toggles options and always closes help. m_HelpGuidePanel is used without a null check here,
	/// so it must be assigned.
	/// </summary>
	public void PauseMenuOptionsClicked()
	{
		if( m_OptionsPanel )
		{
			if( !m_OptionsPanel.activeSelf )
				m_OptionsPanel.SetActive( true );
			else
				m_OptionsPanel.SetActive( false );
		}

		if( m_HelpGuidePanel.activeSelf )
				m_HelpGuidePanel.SetActive( false );
	}

    /// <summary>
    /// Unpauses before marking the level Abandoned. With the state no longer InProgress, Update
    /// sends the next pointer press to SwitchToFrontend.
    /// </summary>
    public void PauseMenuQuitClicked()
    {
        LevelManager.PauseGame(false);

        LevelManager.SetLevelState(LevelManager.LevelState.Abandoned);
    }

    public void DialogClicked()
	{
		PlayUIAudioSelect();

		DialogManager.DialogDismissed();
	}


    /// <summary>
    /// Toggles help and closes options, so at most one of the two is open.
    /// </summary>
    public void HelpMenuClicked()
    {
        if (m_HelpGuidePanel)
        {
            if (!m_HelpGuidePanel.activeSelf)
                m_HelpGuidePanel.SetActive(true);
            else
                m_HelpGuidePanel.SetActive(false);
        }


        if (m_OptionsPanel != null && m_OptionsPanel.activeSelf == true)
            m_OptionsPanel.SetActive(false);
    }

    public void SkipPrologueButtonPressed()
    {
        LevelManager.SkipPrologue();
    }


    // UI methods

    protected void InitBuildButtons()
	{
		// Counts only visible buttons, placing each 68 pixels after the one before, starting at
		// 48. The third visible button has offset 136, giving x 184. Unpurchased structures are
		// hidden and take no slot.
		int objectCount = 0;

		UIBuildButton btn = null;
		for( int i=0; i<m_BuildBarObjects.Length; i++ )
		{
			if( m_BuildBarButtons[i] )
			{
				// Each spawned button must carry a UIBuildButton, or the lines below throw.
				btn = m_BuildBarButtons[i].GetComponent<UIBuildButton>();

				// set icon
				btn.m_Icon.sprite = m_BuildBarImage[i];

				// set item name. Do not save this, it is only to display in the UI.
				btn.m_ItemName.text = MultiLanguageManager.GetString( "UI"+m_BuildBarObjects[i].name );

				// set price
				btn.m_Price.text = GetPrice( m_BuildBarObjects[i] ).ToString();

				// disable the button if it isn't purchased
				if( !IsAvailable( m_BuildBarObjects[i] ) )
				{
					m_BuildBarButtons[i].SetActive( false );
				}
				else
				{
					// calculate the offset of the button
					int offset = objectCount * 68;

					RectTransform rectTransform = m_BuildBarButtons[i].GetComponent<RectTransform>();
					rectTransform.offsetMin = new Vector2( 48+offset, 0 );
					rectTransform.offsetMax = new Vector2( 48+offset, 0 );

					objectCount++;
				}
			}
		}

		// rescale the size of the panel
		if( m_BuildPanelFrame && m_BuildPanel )
		{
			RectTransform rectTransform = m_BuildPanel.GetComponent<RectTransform>();
			// The width fits the visible buttons, for example 3*68+24 = 228 by 64. It is resized
			// only when m_BuildPanelFrame is also assigned.
			rectTransform.sizeDelta = new Vector2( objectCount*68f+24, 64 );
		}
	}

	/// <summary>
	/// The first upgrade price is the build price. Prefabs without a StructureController cost 0, so
	/// they always count as affordable.
	/// </summary>
	protected int GetPrice( GameObject obj )
	{
		StructureController controller = obj.GetComponent<StructureController>();
		if( controller )
			return controller.m_UpgradeCrystalPrices[0];

		return 0;
	}

	protected string GetName( GameObject obj )
	{
		StructureController controller = obj.GetComponent<StructureController>();
		if( controller )
			return controller.m_DisplayName;

		return "??";
	}

	/// <summary>
	/// Prefabs without a StructureController always count as unavailable, so their buttons stay
	/// hidden.
	/// </summary>
	protected bool IsAvailable( GameObject obj )
	{
		StructureController controller = obj.GetComponent<StructureController>();
		if( controller )
			return PersistentDataManager.GetData().StructureIsPurchased( controller.GetStructureType() );

		return false;
	}

	/// <summary>
	/// Runs every frame on visible buttons only. An affordable button gets an opaque gold price at
	/// size 20 and the enabled animation; an unaffordable one gets half alpha, size 14 bold and the
	/// disabled animation.
	/// </summary>
	protected void UpdateBuildObjects()
	{
		UIBuildButton btn = null;
		for( int i=0; i<m_BuildBarObjects.Length; i++ )
		{
			if( m_BuildBarButtons[i] && m_BuildBarButtons[i].activeInHierarchy )
			{
				btn = m_BuildBarButtons[i].GetComponent<UIBuildButton>();

				if( PlayerManager.GetCrystal() >= GetPrice( m_BuildBarObjects[i] ) )
				{
					btn.m_Price.color = new Color( 1.0f, 0.85f, 0.0f, 1.0f );
					btn.m_Price.fontSize = 20;
					btn.m_Price.fontStyle = FontStyle.Normal;
					btn.m_IconAnimator.Play( "ui_buildEnabled" );
					btn.m_ItemName.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
				}
				else
				{
					btn.m_Price.color = new Color( 1.0f, 0.85f, 0.0f, 0.50f );
					btn.m_Price.fontSize = 14;
					btn.m_Price.fontStyle = FontStyle.Bold;
					btn.m_IconAnimator.Play( "ui_buildDisabled" );
					btn.m_ItemName.color = new Color( 1.0f, 1.0f, 1.0f, 0.50f );
				}
			}
		}
	}

	/// <summary>
	/// On mobile the screen point is shifted by CONTROLS_MOBILE_BUILDING_Y_OFFSET on the y axis
	/// before converting, so the structure sits away from the touch point.
	/// </summary>
	protected void UpdateBuildObjectPosition()
	{
		if( m_BuildingObject )
		{
            Vector2 pointerPos = InputManager.GetPrimaryPointerPosition();

            if (Application.isMobilePlatform)
                pointerPos.y += GlobalDefines.CONTROLS_MOBILE_BUILDING_Y_OFFSET;

            m_BuildingObject.transform.position = Utils.ScreenPosToWorldPos( pointerPos );
		}
	}

	/// <summary>
	/// A multiplier of 2 shows as "2x" on both the mobile and desktop labels.
	/// </summary>
	protected void UpdateGameSpeedDisplay()
	{
		string text = LevelManager.TimeGetMulti() + "x";

		if ( m_GameSpeedText )
		{
			m_GameSpeedText.text = text;
		}

		if ( m_GameSpeedText_Desktop )
		{
			m_GameSpeedText_Desktop.text = text;
		}
	}

	/// OBJECTS ///

	protected void SelectObject( GameObject obj )
	{
		m_SelectedObject = obj;

		ObjectController contr = obj.GetComponent<ObjectController>();
		if( contr )
			contr.UserSelect( true );

		UpdateSelectedObjectUI();
	}

	/// <summary>
	/// Hides all four selection panels and the structure info panel, then tells the old object it
	/// is no longer selected. Safe to call with nothing selected.
	/// </summary>
	protected void DeselectObjects()
	{
		if( m_SelectedObjectPanel )
			m_SelectedObjectPanel.SetActive( false );

        if (m_StructureInfoPanel)
            m_StructureInfoPanel.SetActive(false);

        if (m_SpaceStationPanel)
			m_SpaceStationPanel.SetActive( false );

        if ( m_ShipyardPanel )
			m_ShipyardPanel.SetActive( false );

		if( m_OutpostsPanel )
			m_OutpostsPanel.SetActive( false );

		if( m_SelectedObject )
		{
			ObjectController contr = m_SelectedObject.GetComponent<ObjectController>();
			if( contr )
				contr.UserSelect( false );
		}

        m_SelectedObject = null;
	}

	/// <summary>
	/// Picks one panel in priority order: station, shipyard, outpost, then the generic panel. It
	/// anchors the panel at the object's viewport point and fills it from the object's components.
	/// Runs every frame while something is selected.
	/// </summary>
	protected void UpdateSelectedObjectUI()
	{
		if( m_SelectedObject )
		{
			GameObject panel = m_SelectedObjectPanel;			// planet, generic
			if( m_SelectedObject.GetComponent<StructureSpaceStationController>() != null )
				panel = m_SpaceStationPanel;
			else if( m_SelectedObject.GetComponent<StructureShipyardController>() != null )
				panel = m_ShipyardPanel;
			else if( m_SelectedObject.GetComponent<FriendlyOutpostController>() != null )
				panel = m_OutpostsPanel;

			if( panel ) 
			{
				// position near selected object
                RectTransform rectTransform = panel.GetComponent<RectTransform>();
                if ( rectTransform )
				{
					// Viewport coordinates run from 0 to 1 across the screen, so they can be used
					// directly as anchors to pin the panel over the object.
					Vector2 viewPos = Camera.main.WorldToViewportPoint( m_SelectedObject.transform.position );
					rectTransform.anchorMin = viewPos;
					rectTransform.anchorMax = viewPos;
					
					panel.SetActive( true );
				}

                // update UI details
                UISelectedObject _UISelectedObjectPanel = panel.GetComponent<UISelectedObject>();

                StructureController structControl = m_SelectedObject.GetComponent<StructureController>();
				// Truncated to int, so 99.9 crystal counts as 99 when compared with prices.
				int crystal = (int)PlayerManager.GetCrystal();
				if( structControl )
				{
					if( _UISelectedObjectPanel.m_ObjectName )
                        _UISelectedObjectPanel.m_ObjectName.text = MultiLanguageManager.GetString("UI" + structControl.GetStructureType().ToString());

					if( _UISelectedObjectPanel.m_SellPrice )
					{
						if( structControl.CanSell() )
                            _UISelectedObjectPanel.m_SellPrice.text = structControl.GetSellPrice().ToString();
						else
							_UISelectedObjectPanel.m_SellPrice.text = string.Empty;
					}

					if( _UISelectedObjectPanel.m_SellButton )
					{
						bool active = structControl.CanSell();
						// Toggled only when the state changes, because this runs every frame.
						if( _UISelectedObjectPanel.m_SellButton.gameObject.activeSelf != active )
                            _UISelectedObjectPanel.m_SellButton.gameObject.SetActive(active);
					}

					if( _UISelectedObjectPanel.m_UpgradeButton )
					{
						// Upgrade controls and the bonus row show only while the structure is
						// below its maximum level.
						bool active = !structControl.IsMaxUpgradeLevel();
						if( _UISelectedObjectPanel.m_UpgradeButton.gameObject.activeSelf != active )
                            _UISelectedObjectPanel.m_UpgradeButton.gameObject.SetActive(active);

                        // Fill bonus values
                        if (_UISelectedObjectPanel.m_BonusRange && _UISelectedObjectPanel.m_BonusRange.transform.parent)
                        {
                            GameObject bonusParent = _UISelectedObjectPanel.m_BonusRange.transform.parent.gameObject;
                            if (bonusParent.activeSelf != active)
                                bonusParent.SetActive(active);
                        }

                        if ( active )
						{
							int upgradePrice = structControl.GetUpgradePrice();
							// The bonus preview describes the level the upgrade would reach.
							int nextUpgradeLevel = structControl.GetCurrentUpgradeLevel() + 1;

							if( _UISelectedObjectPanel.m_UpgradePrice )
                                _UISelectedObjectPanel.m_UpgradePrice.text = upgradePrice.ToString();

							if( _UISelectedObjectPanel.m_UpgradeButton )
                                _UISelectedObjectPanel.m_UpgradeButton.interactable = (crystal >= upgradePrice);

							// The range bonus is the increase as a share of the current range. A
							// range of 10 with an increase of 2.5 gives 25 percent; if either
							// value is 0, it stays 0 and the row is hidden.
							float rangeOverlay = structControl.GetRangeOverlayRange();
							float rangeUpgrade = structControl.GetRangeIncreaseForLevel( nextUpgradeLevel );
							int percentRange = 0;
							if( rangeOverlay > 0 && rangeUpgrade > 0 )
								percentRange = Mathf.RoundToInt( (rangeUpgrade/rangeOverlay*100) );

							// Effectiveness works the same way: 40 current with an increase of 10
							// shows +25%.
							float effOverlay = structControl.GetCurrentEffectiveness();
							float effUpgrade = structControl.GetEffectivenessIncreaseForLevel( nextUpgradeLevel );
							int percentEff = 0;
							if( effOverlay > 0 && effUpgrade > 0 )
								percentEff = Mathf.RoundToInt( (effUpgrade/effOverlay*100) );

							if( _UISelectedObjectPanel.m_BonusRange )
							{
								active = percentRange > 0;
								if( _UISelectedObjectPanel.m_BonusRange.gameObject.activeSelf != active )
                                    _UISelectedObjectPanel.m_BonusRange.gameObject.SetActive(active);

								if( active )
                                    _UISelectedObjectPanel.m_BonusRange.text = "+" + percentRange + "%";
							}

							if( _UISelectedObjectPanel.m_BonusDamage )
							{
								active = percentEff > 0;
								if( _UISelectedObjectPanel.m_BonusDamage.gameObject.activeSelf != active )
                                    _UISelectedObjectPanel.m_BonusDamage.gameObject.SetActive(active);

								if( active )
								{
									StructureType structType = structControl.GetStructureType();
									Image img = _UISelectedObjectPanel.m_BonusDamage.GetComponentInChildren<Image>();
									if( img )
									{
										// assign correct icon
										if( structType == StructureType.PowerGenerator )
											img.sprite = _UISelectedObjectPanel.m_BonusIconPower;
										else if( structType == StructureType.Shipyard )
											img.sprite = _UISelectedObjectPanel.m_BonusIconFighter;
										else if( structType == StructureType.Refinery )
											img.sprite = _UISelectedObjectPanel.m_BonusIconCarrier;
										else if( structType == StructureType.RepairStation )
											img.sprite = _UISelectedObjectPanel.m_BonusIconDrone;
										else if( structType == StructureType.Miner )
											img.sprite = _UISelectedObjectPanel.m_BonusIconSpeed;
										else
											img.sprite = _UISelectedObjectPanel.m_BonusIconDamage;
									}

									// these don't have a scalable range, so they use the percent display override
									string percentDisplay = "%";
									// These three show the raw increase truncated to an integer
									// with no percent sign, so an increase of 1 shows as "+1".
									if( structType == StructureType.Shipyard
										|| structType == StructureType.Refinery
										|| structType == StructureType.RepairStation )
									{
										percentEff = (int)effUpgrade;
										percentDisplay = string.Empty;
									}

                                    _UISelectedObjectPanel.m_BonusDamage.text = "+" + percentEff + percentDisplay;
								}
							}
						}
					}

					if( _UISelectedObjectPanel.m_ShowStatsButton )
					{
                        // Power nodes show link usage instead of a stats button. With 4 maximum
                        // links and 1 spare, the text is "3/4"; with none spare, it is the
                        // localized "Title_Max". Power nodes must carry a PowerNode component.
                        if ( structControl.GetStructureType() != StructureType.PowerNode )
                        {
                            _UISelectedObjectPanel.m_ShowStatsButton.gameObject.SetActive(true);

                            if ( m_PowerLinksUsedText )
                                m_PowerLinksUsedText.transform.parent.gameObject.SetActive(false);
                        }
                        else
                        {
                            _UISelectedObjectPanel.m_ShowStatsButton.gameObject.SetActive(false);

                            if ( m_PowerLinksUsedText )
                            {
                                m_PowerLinksUsedText.transform.parent.gameObject.SetActive(true);

                                PowerNode powerNode = structControl.GetComponent<PowerNode>();
                                int numLinksUsed = powerNode.m_MaxLinks - powerNode.GetNumSpareLinks();

                                if (numLinksUsed == powerNode.m_MaxLinks)
                                    m_PowerLinksUsedText.GetComponent<Text>().text = MultiLanguageManager.GetString("Title_Max");
                                else
                                    m_PowerLinksUsedText.GetComponent<Text>().text = numLinksUsed + "/" + powerNode.m_MaxLinks;
                            }
                        }
					}
				}

				// CONTROL OVERRIDES //

				// manual call garbage carrier ability to speed up backlog of ore counts in miners for the sake of gameplay
				if( _UISelectedObjectPanel.m_CallCarrierButton != null )
				{
					// Shown only for miners that currently allow a manual carrier call; hidden for
					// everything else.
					Miner miner = m_SelectedObject.GetComponent<Miner>();
					bool active = miner != null && miner.CanManualCallForCarrier();
					if( _UISelectedObjectPanel.m_CallCarrierButton.gameObject.activeSelf != active )
                        _UISelectedObjectPanel.m_CallCarrierButton.gameObject.SetActive(active);
				}

				if( panel == m_SpaceStationPanel )
				{
					// The station EMP needs both the purchased ability and enough power; Nova is
					// hidden until purchased.
					if( _UISelectedObjectPanel.m_EMPButton )
                        _UISelectedObjectPanel.m_EMPButton.interactable = PersistentDataManager.GetData().StationAbilityIsPurchased( StationAbilityType.EMP )
																	&& StructureManager.SpaceStationHasEnoughPowerForEMP();

					if( _UISelectedObjectPanel.m_NovaButton )
					{
						bool purchased = PersistentDataManager.GetData().StationAbilityIsPurchased( StationAbilityType.Nova );
						if( _UISelectedObjectPanel.m_NovaButton.gameObject.activeSelf != purchased )
                            _UISelectedObjectPanel.m_NovaButton.gameObject.SetActive(purchased);

						if( purchased )
                            _UISelectedObjectPanel.m_NovaButton.interactable = StructureManager.SpaceStationHasEnoughPowerForNova();
					}
				}

				StructureShipyardController shipyard = m_SelectedObject.GetComponent<StructureShipyardController>();
				if( shipyard )
				{
					if( _UISelectedObjectPanel.m_BuildFighterButton )
					{
                        // Fighters can be built when their price is at most the truncated crystal
                        // count.
                        if (shipyard.m_FighterCrystalPrice <= crystal)
                            _UISelectedObjectPanel.m_BuildFighterButton.interactable = true;
						else
                            _UISelectedObjectPanel.m_BuildFighterButton.interactable = false;
					}

					if( _UISelectedObjectPanel.m_BuildFighterPrice )
                        _UISelectedObjectPanel.m_BuildFighterPrice.text = shipyard.m_FighterCrystalPrice.ToString();

					if( _UISelectedObjectPanel.m_UnitBehaviour )
                        _UISelectedObjectPanel.m_UnitBehaviour.text = shipyard.GetUnitBehaviourString();

					if( _UISelectedObjectPanel.m_NumFighters )
                        _UISelectedObjectPanel.m_NumFighters.text = shipyard.GetNumFightersString();

					// Each unit fills a tenth of the bar, so 4 maximum units give 0.4 and 10 fill
					// it.
					if( _UISelectedObjectPanel.m_FightersTotal )
                        _UISelectedObjectPanel.m_FightersTotal.fillAmount = 0.1f * shipyard.GetNumUnitsMax();

					if( _UISelectedObjectPanel.m_FightersActive )
                        _UISelectedObjectPanel.m_FightersActive.fillAmount = 0.1f * shipyard.GetNumUsedSlots();
				}

				FriendlyOutpostController controller = m_SelectedObject.GetComponent<FriendlyOutpostController>();
				if( controller )
				{
					// The outpost EMP becomes usable when the cooldown coefficient reaches 1, and
					// the timer fill shows progress toward it.
					float cooldownCoef = controller.GetEMPCooldownCoef();
					if( _UISelectedObjectPanel.m_EMPButton )
						_UISelectedObjectPanel.m_EMPButton.interactable = cooldownCoef >= 1.0f;

					if( _UISelectedObjectPanel.m_EMPTimer )
						_UISelectedObjectPanel.m_EMPTimer.fillAmount = cooldownCoef;
				}

                // UPGRADE INFO
                if (m_StructureInfoPanel.activeSelf && structControl)
                {
                    PersistentUpgradeType[] upgrades = GlobalDefines.STRUCTURE_PERSISTENT_UPGRADES[(int)structControl.GetStructureType()];
                    if (upgrades != null)
                    {
                        // Set local transforms default and scale
                        m_StructureInfoPanel.transform.SetParent(panel.transform, false);
                        // Moved under the current panel each frame so it follows it. Height grows
                        // 20 per row, for example 3 upgrades give 22+60 = 82.
                        m_StructureInfoPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(176f, 22 + (upgrades.Length * 20));

                        UIStructureInfo structureInfo = m_StructureInfoPanel.GetComponent<UIStructureInfo>();
                        PersistentData persistentData = PersistentDataManager.GetData();

                        // hide/unhide
                        for (int i = 0; i < 6; i++)
                        {
                            if (upgrades.Length > i)
                            {
                                structureInfo.m_infoBlock[i].SetActive(true);

                                // set the status bar max relative to level max
                                structureInfo.m_barValueMax[i].GetComponent<RectTransform>().localScale = new Vector3(10f / GlobalDefines.PERSISTENT_UPGRADE_LEVEL_MAX[(int)upgrades[i]], 1f, 1f);
                                structureInfo.m_barValue[i].GetComponent<RectTransform>().localScale = new Vector3(10f / GlobalDefines.PERSISTENT_UPGRADE_LEVEL_MAX[(int)upgrades[i]], 1f, 1f);

                                structureInfo.m_textName[i].text = TextDataManager.GetPersistentUpgradeNameText(upgrades[i]);
                                structureInfo.m_barValue[i].fillAmount = 0.1f * persistentData.PersistentUpgradeGetLevel((int)upgrades[i]);
                            }
                            else
                            {
                                structureInfo.m_infoBlock[i].SetActive(false);
                            }
                        }
                    }
                }

            }
		}
	}


	protected void UpdateObjectiveGoal()
	{
		// m_ObjectivePanel must be assigned, because it is read before the null checks. The goal
		// panel shows only when there is goal text.
		if( m_ObjectivePanel.activeSelf
			&& m_ObjectiveGoalPanel && m_ObjectiveGoalText )
		{
			string goalText = ObjectiveManager.GetActiveObjectiveGoalText();
			if( string.IsNullOrEmpty( goalText ) )
			{
				if( m_ObjectiveGoalPanel.activeSelf )
					m_ObjectiveGoalPanel.SetActive( false );
			}
			else
			{
				if( !m_ObjectiveGoalPanel.activeSelf )
					m_ObjectiveGoalPanel.SetActive( true );

				m_ObjectiveGoalText.text = goalText;
			}
		}
	}

	/// STATIC ///

	public static void TurnOffAllDynamicUI()
	{
		if( m_GUI )
		{
			m_GUI.DeselectObjects();
		}
	}

	/// <summary>
	/// Hides the gameplay HUD and shows the prologue UI. m_BuildPanel, m_PlayerPanel,
	/// m_VitalsPanel, m_SystemPanel and m_PrologueUI must be assigned, since they are used without
	/// checks.
	/// </summary>
	public static void TurnOffGameplayControls()
	{
		if( m_GUI )
		{
			m_GUI.m_BuildPanel.SetActive( false );

            if (m_GUI.m_ConfirmBoostPanel)
            {
                m_GUI.m_ConfirmBoostPanel.SetActive(false);
            }

            if (m_GUI.m_ConfirmBoostShieldPanel)
            {
                m_GUI.m_ConfirmBoostShieldPanel.SetActive(false);
            }

            m_GUI.m_PlayerPanel.SetActive( false );
			m_GUI.m_VitalsPanel.SetActive( false );
			m_GUI.m_SystemPanel.SetActive( false );

            if (m_GUI.m_MapToggleButton)
                m_GUI.m_MapToggleButton.SetActive(false);

            if (m_GUI.m_MapPanel)
                m_GUI.m_MapPanel.SetActive(false);

            if (m_GUI.m_Desktop_SystemPanel)
                m_GUI.m_Desktop_SystemPanel.SetActive(false);

            m_GUI.m_PrologueUI.SetActive(true);

        }
    }

	public static void TurnOffWorldUIObjects()
	{
		if( m_GUI && m_GUI.m_SpawnedWorldUIParent != null )
			m_GUI.m_SpawnedWorldUIParent.gameObject.SetActive( false );
	}


	// screens
	public static void ShowGameOverUI()
	{
		if( m_GUI && m_GUI.m_GameOverPanel )
			m_GUI.m_GameOverPanel.SetActive( true );
	}

	public static void ShowVictoryUI()
	{
		if( m_GUI && m_GUI.m_VictoryPanel )
			m_GUI.m_VictoryPanel.SetActive( true );
	}

	/// <summary>
	/// Skipped during the prologue. Slides the panel down and starts an eight-second countdown;
	/// Update plays the slide-up when it ends.
	/// </summary>
	public static void ShowIncomingWaveUI(int numEnemies, string prefabName)
	{
		if( m_GUI
			&& m_GUI.m_IncomingWavePanel
            && LevelManager.IsPrologue() == false)
		{
			m_GUI.m_IncomingWavePanel.SetActive( true );
			m_GUI.m_IncomingWaveTimer = 8f;

			Animator anim = m_GUI.m_IncomingWavePanel.GetComponent<Animator>();
			if( anim )
				anim.Play( "ui_incomingSlideDown" );

			if( m_GUI.m_IncomingWaveText && m_GUI.m_IncomingWaveTextVal )
			{
				string wavePretty;

				// The spawned prefab name picks the label and icon. Any unlisted name shows
				// "Unknowns" with icon 0, and m_IncomingWaveIcon must be assigned.
				if( prefabName == "EnemyFighter" )
				{
					wavePretty = "Scouts";
					m_GUI.m_IncomingWaveIcon.sprite = m_GUI.m_EnemyImage[0];
				}
				else if( prefabName == "EnemyFrigate" )
				{
					wavePretty = "Frigates";
					m_GUI.m_IncomingWaveIcon.sprite = m_GUI.m_EnemyImage[2];
				}
				else if( prefabName == "EnemyDestroyer" )
				{
					wavePretty = "Destroyers";
					m_GUI.m_IncomingWaveIcon.sprite = m_GUI.m_EnemyImage[1];
				}
				else if( prefabName == "EnemyStealthFighter" )
				{
					wavePretty = "Stealth Fighters";
					m_GUI.m_IncomingWaveIcon.sprite = m_GUI.m_EnemyImage[0];
				}
				else if( prefabName == "EnemyBattleship" )
				{
					wavePretty = "Battleships";
					m_GUI.m_IncomingWaveIcon.sprite = m_GUI.m_EnemyImage[3];
				}
				else if( prefabName == "EnemyMothership" )
				{
					wavePretty = "Motherships";
					m_GUI.m_IncomingWaveIcon.sprite = m_GUI.m_EnemyImage[4];
				}
				else 
				{
					m_GUI.m_IncomingWaveIcon.sprite = m_GUI.m_EnemyImage[0];
					wavePretty = "Unknowns";
				}

				m_GUI.m_IncomingWaveText.text = wavePretty;

				// The count is white rich text followed by a smaller "X".
				m_GUI.m_IncomingWaveTextVal.text = "<color=#FFFFFFFF>"+numEnemies+"</color> <size=16>X</size>";
			}


		}
	}

	/// <summary>
	/// Returns the arrow inactive at the parent's local origin with unit scale, for the caller to
	/// position and show. Returns null when there is no instance or prefab.
	/// </summary>
	public static GameObject SpawnUIArrowObject()
	{
		if( m_GUI && m_GUI.m_UIArrowPrefab )
		{
			GameObject arrow = Instantiate( m_GUI.m_UIArrowPrefab, new Vector3(0,0,0), Quaternion.identity );
			if( arrow )
			{
				arrow.transform.SetParent( m_GUI.m_SpawnedWorldUIParent );

				RectTransform rect = arrow.GetComponent<RectTransform>();
				rect.localPosition = new Vector3(0,0,0);
				rect.localScale = new Vector3(1,1,1);

				arrow.SetActive( false );
				return arrow;
			}
		}
		return null;
	}

	public static GameObject SpawnUIBar( UIBar.Type barType )
	{
		// All three bar prefabs must be assigned, even though only one is used per call. An
		// unhandled type logs an error and returns null.
		if( m_GUI && m_GUI.m_UIBarPrefab && m_GUI.m_UIBarTimerPrefab && m_GUI.m_UIBarResourcePrefab )
		{
			GameObject bar = null;

			// select different objects here
			if( barType == UIBar.Type.Timer )
				bar = Instantiate( m_GUI.m_UIBarTimerPrefab, new Vector3(0,0,0), Quaternion.identity );
			else if( barType == UIBar.Type.Resource )
				bar = Instantiate( m_GUI.m_UIBarResourcePrefab, new Vector3(0,0,0), Quaternion.identity );
			else if( barType == UIBar.Type.Normal )
				bar = Instantiate( m_GUI.m_UIBarPrefab, new Vector3(0,0,0), Quaternion.identity );
			else
				Debug.LogError( "Unhandled UIBar type: " + barType );

			// common operations
			if( bar )
			{
				// Parented with world position kept, then reset to local origin, unit scale and no
				// rotation, so every bar starts the same under the world UI parent.
				bar.transform.SetParent( m_GUI.m_SpawnedWorldUIParent );

				RectTransform rect = bar.GetComponent<RectTransform>();
				rect.localPosition = new Vector3(0,0,0);
				rect.localScale = new Vector3(1,1,1);
				rect.localRotation = Quaternion.identity;

				return bar;
			}
		}
		return null;
	}

	public static void ShowDialog( string dialogText )
	{
		if( m_GUI && m_GUI.m_DialogPanelHolder && m_GUI.m_DialogPanel )
		{
            // Hard-code these settings is the PROLOGUE level
            if ( LevelManager.IsPrologue() )
            {
                // In the prologue the dialog is centered and placed 116 units below the middle.
                m_GUI.m_DialogPanel.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
                m_GUI.m_DialogPanel.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
                m_GUI.m_DialogPanel.GetComponent<RectTransform>().localPosition = new Vector3(0f, -116f, 0f);
            }

			m_GUI.m_DialogPanelHolder.SetActive( true );

			if( m_GUI.m_DialogText )
				m_GUI.m_DialogText.ShowPage( dialogText );
		}
	}

	/// <summary>
	/// Checks m_DialogPanel but hides the holder; m_DialogPanel is set only when the holder exists.
	/// </summary>
	public static void HideDialog()
	{
		if( m_GUI && m_GUI.m_DialogPanel )
		{
            m_GUI.m_DialogPanelHolder.SetActive( false );
		}
	}

	public static void ShowObjective( string objectiveText )
	{
		if( m_GUI && m_GUI.m_ObjectivePanel )
		{
			m_GUI.m_ObjectivePanel.SetActive( true );

			if( m_GUI.m_ObjectiveText )
				m_GUI.m_ObjectiveText.text = objectiveText;

			// The goal line is refreshed at once instead of waiting for the next Update.
			m_GUI.UpdateObjectiveGoal();
		}
	}
	public static void HideObjective()
	{
		if( m_GUI && m_GUI.m_ObjectivePanel )
		{
			m_GUI.m_ObjectivePanel.SetActive( false );
		}
	}

	public static void ShowPauseMenu()
	{
		if( m_GUI && m_GUI.m_PauseMenuPanel )
			m_GUI.m_PauseMenuPanel.SetActive( true );
	}

	public static void HidePauseMenu()
	{
		if( m_GUI && m_GUI.m_PauseMenuPanel )
			m_GUI.m_PauseMenuPanel.SetActive( false );
	}

	/// ACCESSORS ///

	public static GameObject[] GetBuildBarObjects()
	{
		if( m_GUI )
			return m_GUI.m_BuildBarObjects;
		return null;
	}

	/// <summary>
	/// True from the moment a button is armed, before any structure is spawned, until release or
	/// cancel.
	/// </summary>
	public static bool IsBuildObjectActive()
	{
		if( m_GUI )
			return m_GUI.m_BuildingObject != null || m_GUI.m_BuildingUIButton != null;

		return false;
	}

	public static void TriggerAlertPing()
	{
		if( m_GUI && m_GUI.m_AlertPing && m_GUI.m_AlertPing )
		{
			var emission = m_GUI.m_AlertPing.emission;

			// Hack to reset the 'PlayOnAwake' which is stopping subsequent Play()
			m_GUI.m_AlertPing.Simulate(0f, true, true);

			emission.enabled = true;
			m_GUI.m_AlertPing.Play();
		}
	}

	/// <summary>
	/// The index is a prefab index into m_BuildBarButtons, hidden buttons included; out-of-range
	/// values are ignored.
	/// </summary>
	public static void TriggerBuildButtonDragHintAnim( int buildButtonIndex )
	{
		if( m_GUI && buildButtonIndex >= 0 && buildButtonIndex < m_GUI.m_BuildBarButtons.Length )
		{
			if( m_GUI.m_BuildBarButtons[buildButtonIndex] )
			{
				UIBuildButton uibutton = m_GUI.m_BuildBarButtons[buildButtonIndex].GetComponent<UIBuildButton>();
				if( uibutton )
					uibutton.PlayDragAnim( 5.0f );
			}
		}
	}

	public static void PlayUIAudioSelect()
	{
		if( m_GUI && m_GUI.m_UIAudioSelect )
			m_GUI.m_UIAudioSelect.Play();
	}

	public static void PlayUIAudioBack()
	{
		if( m_GUI && m_GUI.m_UIAudioBack )
			m_GUI.m_UIAudioBack.Play();
	}

	public static void RevealAndFlashPowerControlButtons()
	{
		if (m_GUI)
			m_GUI.StartCoroutine(m_GUI.CoroutineRevealAndFlashPowerControlButtons());
	}

	/// <summary>
	/// Uses unscaled time, so it runs while paused or sped up. The first toggle happens on the
	/// first frame and then every 0.5 seconds. Five toggles go on, off, on, off, on, so the buttons
	/// end visible after about two seconds.
	/// </summary>
	IEnumerator CoroutineRevealAndFlashPowerControlButtons()
	{
		float time = 0f;
		float flashTime = 0.5f;
		int flashCount = 5;
		bool bActive = false;

		while (flashCount > 0)
		{
			time -= Time.unscaledDeltaTime;
			if (time <= 0f)
			{
				time += flashTime;

				bActive = !bActive;
				--flashCount;

				if (m_MinerPowerButton != null)
					m_MinerPowerButton.SetActive(bActive);
				if (m_ConstructPowerButton != null)
					m_ConstructPowerButton.SetActive(bActive);
			}

			yield return null;
		}
	}

    /// <summary>
    /// Toggles the confirm panel. On opening, its button is usable only with at least 5 space gems.
    /// </summary>
    public void ConfirmBoostPanel()
    {
        if (m_GUI && m_GUI.m_ConfirmBoostPanel)
        {
            if (m_GUI.m_ConfirmBoostPanel.activeSelf)
                m_GUI.m_ConfirmBoostPanel.SetActive(false);
            else
            {
                m_GUI.m_ConfirmBoostPanel.SetActive(true);

                Button _button = m_GUI.m_ConfirmBoostPanel.GetComponent<Button>();
                if (_button)
                {
                    // enable button if space gems are available
                    _button.interactable = PersistentDataManager.GetData().SpaceGemsGet() >= 5 ? true : false;
                }
            }
        }
    }

    /// <summary>
    /// Same toggle as ConfirmBoostPanel, but it requires 20 space gems.
    /// </summary>
    public void ConfirmBoostShieldPanel()
    {
        if (m_GUI && m_GUI.m_ConfirmBoostShieldPanel)
        {
            if (m_GUI.m_ConfirmBoostShieldPanel.activeSelf)
                m_GUI.m_ConfirmBoostShieldPanel.SetActive(false);
            else
            {
                m_GUI.m_ConfirmBoostShieldPanel.SetActive(true);

                Button _button = m_GUI.m_ConfirmBoostShieldPanel.GetComponent<Button>();
                if (_button)
                {
                    // enable button if space gems are available
                    _button.interactable = PersistentDataManager.GetData().SpaceGemsGet() >= 20 ? true : false;
                }
            }
        }
    }

    /// <summary>
    /// A button handler; the panel's contents appear on the next Update through
    /// UpdateSelectedObjectUI.
    /// </summary>
    public void StructureInfoPanel()
    {
        if (m_GUI)
        {
            // m_StructureInfoPanel must be assigned. While it is open, UpdateSelectedObjectUI
            // fills it every frame for a selected structure.
            if ( m_GUI.m_StructureInfoPanel.activeSelf )
                m_GUI.m_StructureInfoPanel.SetActive(false);
            else
                m_GUI.m_StructureInfoPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Toggles the map; m_MapPanel must be assigned, since it is read without a check.
    /// </summary>
    public void MapPanel()
    {
        if (m_GUI)
        {
            if ( m_GUI.m_MapPanel.activeSelf )
                m_GUI.m_MapPanel.SetActive(false);
            else
                m_GUI.m_MapPanel.SetActive(true);
        }
    }
}
