/*
 * Runs an engineering-bay screen where the player picks one of thirteen buttons and then either
 * buys that item or buys persistent upgrades for it. Two static dictionaries map each button index
 * to either a structure type or a station ability. Awake collects the buttons, badges and upgrade
 * slots by hierarchy path, adjusts the layout, hides the canvas, and sends the weapon camera's
 * output to the two preview images. Selecting a button stores its index and calls
 * SetControlsToData, which reads PersistentData to choose and fill a panel. Buy and upgrade
 * presses start ShopManager's spend flow, whose callbacks record the purchase, save and refresh
 * the controls.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EngineeringBayCanvas : MonoBehaviour
{
    public GameObject m_WeaponSelectPanel;        // Panel showing buttons of all weapons; choose one to start purchase/upgrade.
    public GameObject m_WeaponPurchasePanel;        // Panel to control purchase of weapon.
    public GameObject m_WeaponUpgradePanel;        // Panel to control weapon upgrades.

    /// <summary>
    /// Filled in Awake with thirteen entries. Each slot's index is the same key used by the two
    /// dictionaries below and by the "FEWeapons/weapon" prefab names.
    /// </summary>
    protected GameObject[] m_WeaponButtons;
    /// <summary>
    /// Runs parallel to m_WeaponButtons, one badge per button. SetControlsToData shows a badge when
    /// PersistentData reports that item as purchasable.
    /// </summary>
    protected GameObject[] m_WeaponResearchBadges;
    /// <summary>
    /// A value of -1 means nothing is selected, and OnEnable sets it on every enable. Values 0 to
    /// 12 index m_WeaponButtons and are looked up in the dictionaries.
    /// </summary>
    protected int m_SelectedWeaponIndex;

    /// <summary>
    /// Six upgrade slots. The real button is shown when another level can be added, and the
    /// matching dummy button is shown otherwise.
    /// </summary>
    protected GameObject[] m_UpgradeButtons;
    protected GameObject[] m_UpgradeDummyButtons;
    /// <summary>
    /// Stored when an upgrade button starts a spend flow and read again in its callback, so the
    /// level goes to the upgrade that was pressed.
    /// </summary>
    protected PersistentUpgradeType m_SelectedUpgrade;

    public GameObject m_PurchaseWeapon;            // Game object that shows purchase weapon.
    public GameObject m_UpgradeWeapon;            // Game object that shows upgrade weapon.

    public GameObject m_PurchaseWeapon_Render;    // Rawimage that shows purchase weapon
    public GameObject m_UpgradeWeapon_Render;        // Rawimage that shows upgrade weapon.

    public GameObject m_ActiveMarker;                // Game object to move around to show selected button.
    public Camera m_RenderCamera;
    public RenderTexture m_RenderTexture;
    public RenderTexture m_RenderTexture_mobile;    // Render texture for mobile screens - fewer pixels

    /// <summary>
    /// Set in Awake. The static SetActive does nothing while it is null.
    /// </summary>
    protected static EngineeringBayCanvas m_Instance = null;

    /// <summary>
    /// Key 10 is absent here, so GetStructureTypeFromButtonIndex returns Unknown for it and callers
    /// fall through to the ability dictionary. Together the two dictionaries cover keys 0 to 12,
    /// matching the button order in Awake.
    /// </summary>
    protected static readonly Dictionary<int, StructureType> STRUCTURE_WEAPON_DICTIONARY = new Dictionary<int, StructureType>()
    {
        { 0, StructureType.SpaceStation },    // No real weapon, but considered a structure to purchase.
        { 1, StructureType.Miner },            // No real weapon, but considered a structure to purchase; has a visual but not functional miner drill.
        { 2, StructureType.LaserTurret },
        { 3, StructureType.MissileTurret },
        { 4, StructureType.InterceptorTurret },
        { 5, StructureType.PowerGenerator },    // No real weapon, but considered a structure to purchase.
        { 6, StructureType.RepairStation },    // No weapon, but considered a structure to purchase. Has visual, but not functional, repair beam.
        { 7, StructureType.Shipyard },        // No weapon, but considered a structure to purchase.
        { 8, StructureType.Radar },            // No weapon, but considered a structure to purchase.
        { 9, StructureType.RailgunTurret },
        { 11, StructureType.Refinery },        // No weapon, but considered a structure to purchase. Has visual, but not functional, drill.
        { 12, StructureType.BeamTurret },
    };

    /// <summary>
    /// The only button that maps to a station ability rather than a structure. Its key must not
    /// also appear in the structure dictionary, because structure lookups are checked first
    /// everywhere.
    /// </summary>
    protected static readonly Dictionary<int, StationAbilityType> STATION_ABILITY_WEAPON_DICTIONARY = new Dictionary<int, StationAbilityType>()
    {
        { 10, StationAbilityType.Nova },    // Special end weapon, uses space station.
    };

    private void Awake()
    {
        m_Instance = this;

        // Find all weapon buttons.
        m_WeaponButtons = new GameObject[13];
        m_WeaponButtons[0] = transform.Find("WeaponSelectPanel/SpaceStationButton").gameObject;
        m_WeaponButtons[1] = transform.Find("WeaponSelectPanel/MinerButton").gameObject;
        m_WeaponButtons[2] = transform.Find("WeaponSelectPanel/LaserTurretButton").gameObject;
        m_WeaponButtons[3] = transform.Find("WeaponSelectPanel/MissileTurretButton").gameObject;
        m_WeaponButtons[4] = transform.Find("WeaponSelectPanel/InterceptorTurretButton").gameObject;
        m_WeaponButtons[5] = transform.Find("WeaponSelectPanel/PowerGeneratorButton").gameObject;
        m_WeaponButtons[6] = transform.Find("WeaponSelectPanel/RepairStationButton").gameObject;
        m_WeaponButtons[7] = transform.Find("WeaponSelectPanel/ShipyardButton").gameObject;
        m_WeaponButtons[8] = transform.Find("WeaponSelectPanel/RadarButton").gameObject;
        m_WeaponButtons[9] = transform.Find("WeaponSelectPanel/RailgunTurretButton").gameObject;
        m_WeaponButtons[10] = transform.Find("WeaponSelectPanel/NovaButton").gameObject;
        m_WeaponButtons[11] = transform.Find("WeaponSelectPanel/RefineryButton").gameObject;
        m_WeaponButtons[12] = transform.Find("WeaponSelectPanel/BeamTurretButton").gameObject;

        m_WeaponResearchBadges = new GameObject[13];
        // Each badge is searched under its own button, so the buttons must be found first.
        m_WeaponResearchBadges[0] = m_WeaponButtons[0].transform.Find("SpaceStationAvailableToResearchBadge").gameObject;
        m_WeaponResearchBadges[1] = m_WeaponButtons[1].transform.Find("MinerAvailableToResearchBadge").gameObject;
        m_WeaponResearchBadges[2] = m_WeaponButtons[2].transform.Find("LaserTurretAvailableToResearchBadge").gameObject;
        m_WeaponResearchBadges[3] = m_WeaponButtons[3].transform.Find("MissileTurretAvailableToResearchBadge").gameObject;
        m_WeaponResearchBadges[4] = m_WeaponButtons[4].transform.Find("InterceptorTurretAvailableToResearchBadge").gameObject;
        m_WeaponResearchBadges[5] = m_WeaponButtons[5].transform.Find("PowerGeneratorAvailableToResearchBadge").gameObject;
        m_WeaponResearchBadges[6] = m_WeaponButtons[6].transform.Find("RepairStationAvailableToResearchBadge").gameObject;
        m_WeaponResearchBadges[7] = m_WeaponButtons[7].transform.Find("ShipyardAvailableToResearchBadge").gameObject;
        m_WeaponResearchBadges[8] = m_WeaponButtons[8].transform.Find("RadarAvailableToResearchBadge").gameObject;
        m_WeaponResearchBadges[9] = m_WeaponButtons[9].transform.Find("RailgunTurretAvailableToResearchBadge").gameObject;
        m_WeaponResearchBadges[10] = m_WeaponButtons[10].transform.Find("NovaAvailableToResearchBadge").gameObject;
        m_WeaponResearchBadges[11] = m_WeaponButtons[11].transform.Find("RefineryAvailableToResearchBadge").gameObject;
        m_WeaponResearchBadges[12] = m_WeaponButtons[12].transform.Find("BeamTurretAvailableToResearchBadge").gameObject;

        // Find darn upgrade buttons.
        if ( m_WeaponUpgradePanel )
        {
            // Panel names are 1-based, so slot i uses UpgradePanel(i+1). Both arrays stay null if
            // m_WeaponUpgradePanel is not assigned.
            m_UpgradeButtons = new GameObject[6];
            m_UpgradeDummyButtons = new GameObject[6];
            for ( int i = 0; i < 6; ++i )
            {
                m_UpgradeButtons[i] = transform.Find("WeaponUpgradePanel/Upgrades/UpgradePanel" + (i+1) + "/UpgradeButton").gameObject;
                m_UpgradeDummyButtons[i] = transform.Find("WeaponUpgradePanel/Upgrades/UpgradePanel" + (i+1) + "/DummyButton").gameObject;
            }
        }

        // Make things fit (cough - stupid hack alert :) - cough)
        m_Instance.GetComponent<CanvasScaler>().referenceResolution = new Vector2(960, 640);
        // Sets the select panel height to 96 and gives its layout group 16 of bottom padding and
        // -16 of top padding.
        RectTransform rTransform = m_Instance.m_WeaponSelectPanel.GetComponent<RectTransform>();
        rTransform.sizeDelta = new Vector2(rTransform.sizeDelta.x, 96);
        m_Instance.m_WeaponSelectPanel.GetComponent<HorizontalLayoutGroup>().padding.bottom = 16;
        m_Instance.m_WeaponSelectPanel.GetComponent<HorizontalLayoutGroup>().padding.top = -16;
        // Child 0 of the upgrade panel is anchored to its left edge and stretched vertically. It
        // sits 260 units right, with its top 6 units and its bottom 42 units below the stretched
        // edges.
        rTransform = m_Instance.m_WeaponUpgradePanel.transform.GetChild(0).GetComponent<RectTransform>();
        rTransform.anchorMin = new Vector2(0, 0);
        rTransform.anchorMax = new Vector2(0, 1);
        rTransform.anchoredPosition = new Vector2(260, rTransform.anchoredPosition.y);
        rTransform.offsetMin = new Vector2(rTransform.offsetMin.x, -42);
        rTransform.offsetMax = new Vector2(rTransform.offsetMax.x, -6);
        // Shrinks the glow inside that first child to 0.8 of its size.
        rTransform = m_Instance.m_WeaponUpgradePanel.transform.GetChild(0).Find("backGlow").GetComponent<RectTransform>();
        rTransform.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        rTransform = m_Instance.m_WeaponUpgradePanel.transform.GetChild(0).GetComponent<RectTransform>();
        // The third child of that frame is anchored along its top edge and placed 56 units below
        // it. These lookups depend on the sibling order in the hierarchy.
        RectTransform stats = rTransform.transform.GetChild(2).GetComponent<RectTransform>();
        stats.anchorMin = new Vector2(0, 1);
        stats.anchorMax = new Vector2(1, 1);
        stats.anchoredPosition = new Vector2(stats.anchoredPosition.x, -56);
        // Child 1 of the upgrade panel is centred vertically, stretched horizontally from 412
        // units in to the right edge, moved 40 units down, and has its rotation cleared.
        rTransform = m_Instance.m_WeaponUpgradePanel.transform.GetChild(1).GetComponent<RectTransform>();
        rTransform.anchorMin = new Vector2(0, 0.5f);
        rTransform.anchorMax = new Vector2(1, 0.5f);
        rTransform.rotation = Quaternion.Euler(0, 0, 0);
        rTransform.anchoredPosition = new Vector2(rTransform.anchoredPosition.x, -40);
        rTransform.offsetMin = new Vector2(412, rTransform.offsetMin.y);
        rTransform.offsetMax = new Vector2(0, rTransform.offsetMax.y);
        // Hides the selected-button caption and sets the title font to 24 below.
        GameObject textChild = m_Instance.transform.Find("selectedButtonText").gameObject;
        if ( textChild )
        {
            textChild.SetActive(false);
        }
        GameObject titleObj = m_Instance.transform.Find("titleBG/TitleText").gameObject;
        if ( titleObj )
        {
            titleObj.GetComponent<Text>().fontSize = 24;
        }

        // Stays hidden until the first selection, when SetActiveMarker shows it.
        if ( m_ActiveMarker )
        {
            m_ActiveMarker.SetActive(false);
        }

        // m_Instance is already assigned, so the static call hides this canvas until another
        // screen enables it.
        SetActive(false);

        // Falls back to the camera on FrontendManager's weapon-camera object.
        if ( m_RenderCamera == null )
        {
            m_RenderCamera = FrontendManager.GetWeaponCam().GetComponent<Camera>();
        }
        // The textures are rerouted only when the camera and both textures are present. Otherwise
        // the images keep whatever texture they already have.
        if ( m_RenderCamera && m_RenderTexture && m_RenderTexture_mobile )
        {
            // Assign render textures.
            RawImage upgradeImage = m_UpgradeWeapon_Render.GetComponent<RawImage>();
            RawImage purchaseImage = m_PurchaseWeapon_Render.GetComponent<RawImage>();

            // ALWAYS use the smaller texture so it can work on any screen.
            m_RenderCamera.targetTexture = m_RenderTexture_mobile;
            // Both previews show the same texture, so they share one camera output.
            upgradeImage.texture = m_RenderTexture_mobile;
            purchaseImage.texture = m_RenderTexture_mobile;
        }
    }

    private void OnEnable()
    {
        // Each enable starts with no selection. This hides both panels and refreshes every
        // button's state from PersistentData.
        SetSelectedWeapon(-1);
    }

    // Use this for initialization
    void Start ()
    {
        // Both previews fall back to the same child of the weapon camera. SetControlsToData clears
        // that parent's children before spawning a model, so only the panel being filled keeps a
        // model there.
        if ( m_PurchaseWeapon == null )
        {
            m_PurchaseWeapon = FrontendManager.GetWeaponCam().GetComponent<Transform>().GetChild(0).gameObject;
        }
        if ( m_UpgradeWeapon == null )
        {
            m_UpgradeWeapon = FrontendManager.GetWeaponCam().GetComponent<Transform>().GetChild(0).gameObject;
        }
    }

    // Update is called once per frame
    void Update ()
    {
    }

    /// <summary>
    /// Lets other code show or hide the canvas without a reference to it.
    /// </summary>
    public static void SetActive(bool bActive)
    {
        if ( m_Instance )
        {
            m_Instance.gameObject.SetActive(bActive);
        }
    }

    /// <summary>
    /// Copies the target button's anchored position and width onto the marker, and the marker's
    /// height ends up as 96. The target must have a RectTransform.
    /// </summary>
    protected void SetActiveMarker(GameObject toObj)
    {
        Vector2 anchor = toObj.GetComponent<RectTransform>().anchoredPosition;
        Vector2 sizeDelta = toObj.GetComponent<RectTransform>().sizeDelta;
        if ( m_ActiveMarker )
        {
            m_ActiveMarker.SetActive(true);
            m_ActiveMarker.GetComponent<RectTransform>().anchoredPosition = new Vector2(anchor.x, anchor.y);
            m_ActiveMarker.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeDelta.x, sizeDelta.y);
            m_ActiveMarker.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeDelta.x, 96);
        }
    }

    /// <summary>
    /// Pressing the button that is already selected only plays the sound and does not refresh.
    /// </summary>
    public void WeaponSelectButtonPressed( int buttonIndex )
    {
        FrontendManager.PlaySound( FrontendManager.UISound.Select );

        if ( m_SelectedWeaponIndex != buttonIndex )
        {
            SetSelectedWeapon(buttonIndex);
        }
    }

    /// <summary>
    /// Saves persistent data before leaving for the level-select screen.
    /// </summary>
    public void BackButtonPressed()
    {
        FrontendManager.PlaySound( FrontendManager.UISound.Back );
        PersistentDataManager.Save();
        FrontendManager.TransitionToScreen( FrontendManager.FEScreen.LevelSelect );
    }

    /// <summary>
    /// The price is 0 when the selected index maps to neither dictionary, for example -1. In that
    /// case no spend flow starts.
    /// </summary>
    public void WeaponPurchaseBuyButtonPressed()
    {
        FrontendManager.PlaySound(FrontendManager.UISound.Select);

        // Get price and validate with persistent data.
        int price = GetSelectedWeaponPurchaseBucksPrice();
        if ( price > 0 )
        {
            // Launch the shop to spend money.
            ShopManager.StartBucksSpendFlow(price, OnBucksPurchaseFlowFinished);
        }
    }

    /// <summary>
    /// The index is an upgrade slot from 0 to 5, in the order of
    /// GetPersistentUpgradesFromWeaponIndex, so a weapon must be selected. m_SelectedUpgrade is
    /// only set when a flow actually starts.
    /// </summary>
    public void PersistentUpgradeButtonPressed(int index)
    {
        FrontendManager.PlaySound(FrontendManager.UISound.Select);

        PersistentUpgradeType upgradeType = GetPersistentUpgradesFromWeaponIndex()[index];

        // Get price and validate with persistent data.
        int price = PersistentDataManager.GetData().PersistentUpgradeGetCost((int)upgradeType);
        if ( price > 0 )
        {
            m_SelectedUpgrade = upgradeType;

            // Launch the shop to spend money.
            ShopManager.StartBucksSpendFlow(price, OnBucksPersistentUpgradePurchaseFlowFinished);
        }
    }

    /// <summary>
    /// Only plays a sound, and the cancel handler below does the same.
    /// </summary>
    public void ConfirmationPanelOKPressed()
    {
        FrontendManager.PlaySound(FrontendManager.UISound.Select);
    }

    public void ConfirmationPanelCancelPressed()
    {
        FrontendManager.PlaySound(FrontendManager.UISound.Back);
    }

    /// <summary>
    /// The index is stored before refreshing, because SetControlsToData reads it. With -1 the
    /// marker keeps its last position and visibility.
    /// </summary>
    protected void SetSelectedWeapon( int buttonIndex )
    {
        m_SelectedWeaponIndex = buttonIndex;
        SetControlsToData();
        if ( m_SelectedWeaponIndex >= 0 )
        {
            SetActiveMarker(m_WeaponButtons[m_SelectedWeaponIndex]);
        }
    }

    /// <summary>
    /// Structure mappings win over ability mappings. The result is null when the index maps to
    /// neither.
    /// </summary>
    protected PersistentUpgradeType[] GetPersistentUpgradesFromWeaponIndex()
    {
        StructureType structure = GetStructureTypeFromButtonIndex(m_SelectedWeaponIndex);
        StationAbilityType ability = GetStationAbilityTypeFromButtonIndex(m_SelectedWeaponIndex);
        if ( structure != StructureType.Unknown )
        {
            return GlobalDefines.STRUCTURE_PERSISTENT_UPGRADES[(int)structure];
        }
        else if ( ability != StationAbilityType.Unknown )
        {
            return GlobalDefines.STATION_ABILITY_PERSISTENT_UPGRADES[(int)ability];
        }
        return null;
    }

    /// <summary>
    /// Works in three passes: choose which panel shows for the selection, refresh every select
    /// button and badge, then fill whichever panel is active.
    /// </summary>
    protected void SetControlsToData()
    {
        StructureType structure;
        StationAbilityType ability;
        PersistentData fData = PersistentDataManager.GetData();

        // Hiding both panels here makes the later panel-filling blocks skip, since they test
        // activeInHierarchy.
        if ( m_SelectedWeaponIndex < 0 )
        {
            m_WeaponPurchasePanel.SetActive(false);
            m_WeaponUpgradePanel.SetActive(false);
        }
        else
        {
            // An index that maps to neither dictionary logs a message and leaves this false, so
            // the purchase panel is shown.
            bool bItemIsPurchased = false;
            structure = GetStructureTypeFromButtonIndex(m_SelectedWeaponIndex);
            if ( structure != StructureType.Unknown )
            {
                bItemIsPurchased = fData.StructureIsPurchased(structure);
            }
            else
            {
                ability = GetStationAbilityTypeFromButtonIndex(m_SelectedWeaponIndex);
                if ( ability != StationAbilityType.Unknown )
                {
                    bItemIsPurchased = fData.StationAbilityIsPurchased(ability);
                }
                else
                {
                    Debug.Log("Bad Selected Weapon!");
                }
            }

            // Exactly one of the two panels is active for any selection of 0 or more.
            m_WeaponPurchasePanel.SetActive(bItemIsPurchased == false);
            m_WeaponUpgradePanel.SetActive(bItemIsPurchased == true);
        }

        // Take care of all weapon select buttons.
        // Enable/disable based on availabilty from persistent data.
        for ( int i = 0; i < m_WeaponButtons.Length; ++i )
        {
            // Each label uses the structure name, or the ability name when the index has no
            // structure. The font and button height are then forced to 16 and 22.
            if ( m_WeaponButtons[i] != null )
            {
                structure = GetStructureTypeFromButtonIndex(i);
                m_WeaponButtons[i].GetComponentInChildren<Text>().text = structure != StructureType.Unknown ? TextDataManager.GetStructureNameText(structure) : TextDataManager.GetStationAbilityNameText(GetStationAbilityTypeFromButtonIndex(i));
                m_WeaponButtons[i].GetComponentInChildren<Text>().fontSize = 16;
                RectTransform rt = m_WeaponButtons[i].GetComponent<RectTransform>();
                rt.sizeDelta = new Vector2(rt.sizeDelta.x, 22);
                if ( structure != StructureType.Unknown )
                {
                    // A button is clickable only while its item is unlocked. Its badge shows only
                    // while the item is purchasable.
                    m_WeaponButtons[i].GetComponent<Button>().interactable = fData.StructureIsUnlocked(structure);
                    if ( m_WeaponResearchBadges[i] )
                    {
                        m_WeaponResearchBadges[i].SetActive(fData.StructureIsPurchasable(structure));
                    }
                }
                else
                {
                    ability = GetStationAbilityTypeFromButtonIndex(i);
                    if ( ability != StationAbilityType.Unknown )
                    {
                        m_WeaponButtons[i].GetComponent<Button>().interactable = fData.StationAbilityIsUnlocked(ability);
                        if ( m_WeaponResearchBadges[i] )
                        {
                            m_WeaponResearchBadges[i].SetActive(fData.StationAbilityIsPurchasable(ability));
                        }
                    }
                    else
                    {
                        // Only reached for an index absent from both dictionaries.
                        Debug.Log("Unhandled weapon button index: " + i);
                    }
                }
            }
        }

        // Recomputed for the selected index. With -1 both are Unknown, but both panels are hidden
        // then, so neither block runs.
        structure = GetStructureTypeFromButtonIndex(m_SelectedWeaponIndex);
        ability = GetStationAbilityTypeFromButtonIndex(m_SelectedWeaponIndex);
        // activeInHierarchy also requires the canvas and every parent to be active. If they are
        // not, the panel is not filled even though SetActive(true) was called on it.
        if ( m_WeaponPurchasePanel.activeInHierarchy )
        {
            Text text;
            text = m_WeaponPurchasePanel.transform.Find("titleBG/WeaponNameText").GetComponent<Text>();
            if ( text )
            {
                if ( structure != StructureType.Unknown )
                {
                    text.text = TextDataManager.GetStructureNameText(structure);
                }
                else if ( ability != StationAbilityType.Unknown )
                {
                    text.text = TextDataManager.GetStationAbilityNameText(ability);
                }
            }
            text = m_WeaponPurchasePanel.transform.Find("WeaponDescriptionText").GetComponent<Text>();
            if ( text )
            {
                if ( structure != StructureType.Unknown )
                {
                    text.text = TextDataManager.GetStructureDestriptionText(structure);
                }
                else if ( ability != StationAbilityType.Unknown )
                {
                    text.text = TextDataManager.GetStationAbilityDescriptionText(ability);
                }
            }
            Button button = m_WeaponPurchasePanel.transform.Find("BuyButton").GetComponent<Button>();
            if ( button )
            {
                text = button.GetComponentInChildren<Text>();
                if ( text )
                {
                    // The Buy button's label is set to the same price that
                    // WeaponPurchaseBuyButtonPressed charges.
                    text.text = GetSelectedWeaponPurchaseBucksPrice().ToString() + string.Empty;
                }
            }
            if ( m_PurchaseWeapon )
            {
                // Destroy is deferred until the end of the frame, so the old preview exists
                // alongside the new one for the rest of this frame.
                foreach ( Transform child in m_PurchaseWeapon.transform )
                {
                    GameObject.Destroy(child.gameObject);
                }

                // The prefab is named by the button index, for example index 3 loads
                // "FEWeapons/weapon3". The as-cast gives null if the asset is not a GameObject,
                // and then nothing is parented.
                GameObject weaponInstance = Instantiate(Resources.Load("FEWeapons/weapon" + m_SelectedWeaponIndex), m_PurchaseWeapon.transform.position, Quaternion.Euler(0, 0, 0)) as GameObject;
                if ( weaponInstance != null )
                {
                    // The model is spawned at the anchor's position, then parented under it and
                    // given a local scale of 1.
                    weaponInstance.transform.parent = m_PurchaseWeapon.transform;
                    weaponInstance.transform.localScale = new Vector3(1, 1, 1);
                }
            }
        }
        if ( m_WeaponUpgradePanel.activeInHierarchy )
        {
            Text text;
            text = m_WeaponUpgradePanel.transform.Find("StatsFrame/Panel/WeaponNameText").GetComponent<Text>();
            if ( text )
            {
                if ( structure != StructureType.Unknown )
                {
                    text.text = TextDataManager.GetStructureNameText(structure);
                }
                else if ( ability != StationAbilityType.Unknown )
                {
                    text.text = TextDataManager.GetStationAbilityNameText(ability);
                }
            }

            text = m_WeaponUpgradePanel.transform.Find("StatsFrame/Panel/WeaponDescriptionText").GetComponent<Text>();
            if ( text )
            {
                if ( structure != StructureType.Unknown )
                {
                    text.text = TextDataManager.GetStructureDestriptionText(structure);
                }
                else if ( ability != StationAbilityType.Unknown )
                {
                    text.text = TextDataManager.GetStationAbilityDescriptionText(ability);
                }
            }
            if ( m_UpgradeWeapon )
            {
                foreach ( Transform child in m_UpgradeWeapon.transform )
                {
                    GameObject.Destroy(child.gameObject);
                }

                // Same spawn as in the purchase panel, under the upgrade anchor.
                GameObject weaponInstance = Instantiate(Resources.Load("FEWeapons/weapon" + m_SelectedWeaponIndex), m_UpgradeWeapon.transform.position, Quaternion.Euler(0, 0, 0)) as GameObject;
                if ( weaponInstance != null )
                {
                    weaponInstance.transform.parent = m_UpgradeWeapon.transform;
                    weaponInstance.transform.localScale = new Vector3(1, 1, 1);
                }
            }

            bool bCannotAddLevel;
            Transform panel;
            PersistentUpgradeType upgradeType;
            // Must be non-null here, because the loop reads its Length.
            PersistentUpgradeType[] eUpgradeTypes = GetPersistentUpgradesFromWeaponIndex();
            for ( int i = 0; i < 6; ++i )
            {
                panel = m_WeaponUpgradePanel.transform.Find("Upgrades/UpgradePanel" + (i + 1));
                // Slots beyond the weapon's upgrade count are hidden. For example, with four
                // upgrades, panels 5 and 6 are turned off.
                if ( eUpgradeTypes.Length > i )
                {
                    upgradeType = eUpgradeTypes[i];
                    panel.gameObject.SetActive(true);

                    // Gather up values for shizzle.
                    bCannotAddLevel = fData.PersistentUpgradeCanAddLevel((int)upgradeType) == false;

                    Utils.UISetTextControl(panel, "Name", TextDataManager.GetPersistentUpgradeNameText(upgradeType));
                    // Effects are shown as rounded percentages. An effect of 0.15 shows "15%", and
                    // the next level adds the per-level effect, so 0.15 + 0.05 shows "20%".
                    Utils.UISetTextControl(panel, "CurrentLevel", Mathf.Round(fData.PersistentUpgradeGetEffect((int)upgradeType) * 100).ToString() + "%");
                    if ( bCannotAddLevel == true )
                    {
                        // At the maximum level the next-level field is left blank.
                        Utils.UISetTextControl(panel, "NextLevel", string.Empty);
                    }
                    else
                    {
                        Utils.UISetTextControl(panel, "NextLevel", Mathf.Round((fData.PersistentUpgradeGetEffect((int)upgradeType) + GlobalDefines.PERSISTENT_UPGRADE_EFFECT_PER_LEVEL[(int)upgradeType]) * 100).ToString() + "%");
                    }
                    // Shows the current level over the maximum, for example "2/5".
                    Utils.UISetTextControl(panel, "NumUpgrades", fData.PersistentUpgradeGetLevel((int)upgradeType).ToString() + "/" + GlobalDefines.PERSISTENT_UPGRADE_LEVEL_MAX[(int)upgradeType].ToString());

                    // The pair is only toggled when both objects were found, which requires
                    // m_WeaponUpgradePanel to have been set in Awake.
                    if ( m_UpgradeButtons[i] && m_UpgradeDummyButtons[i] )
                    {
                        // Can't upgrade, so enable the torpid button.
                        if ( bCannotAddLevel == true )
                        {
                            m_UpgradeDummyButtons[i].SetActive(true);
                            m_UpgradeButtons[i].SetActive(false);
                        }
                        // Can upgrade, so enable the upgrade button.
                        else
                        {
                            m_UpgradeButtons[i].SetActive(true);
                            m_UpgradeDummyButtons[i].SetActive(false);
                            // Writes the cost onto the button's "Text" child. This is the same
                            // value PersistentUpgradeButtonPressed charges.
                            Utils.UISetTextControl(m_UpgradeButtons[i].transform, "Text", fData.PersistentUpgradeGetCost((int)upgradeType) + string.Empty);
                        }
                    }
                }
                else
                {
                    // Hidden slots keep their last button state, which is reset when they are next
                    // shown.
                    panel.gameObject.SetActive(false);
                }
            }

            // NavigationCanvas is refreshed only after the upgrade panel has been rebuilt.
            NavigationCanvas.Refresh();
        }
    }

    /// <summary>
    /// Returns Unknown for any index not in the table, including -1 and 10.
    /// </summary>
    protected StructureType GetStructureTypeFromButtonIndex( int buttonIndex )
    {
        StructureType structure;
        if ( STRUCTURE_WEAPON_DICTIONARY.TryGetValue( buttonIndex, out structure ) )
        {
            return structure;
        }
        return StructureType.Unknown;
    }

    protected StationAbilityType GetStationAbilityTypeFromButtonIndex( int buttonIndex )
    {
        StationAbilityType ability;
        if ( STATION_ABILITY_WEAPON_DICTIONARY.TryGetValue( buttonIndex, out ability ) )
        {
            return ability;
        }
        return StationAbilityType.Unknown;
    }

    /// <summary>
    /// Linear reverse lookup over the table. Because each value appears once, at most one key
    /// matches. Returns -1 when the structure has no button.
    /// </summary>
    public static int GetEngineeringBayWeaponIndexFromStructureType( StructureType structure )
    {
        foreach ( KeyValuePair<int, StructureType> pair in STRUCTURE_WEAPON_DICTIONARY )
        {
            if ( structure == pair.Value )
            {
                return pair.Key;
            }
        }
        return -1;
    }

    /// <summary>
    /// Reverse lookup over the ability table. Returns -1 for any ability without a button.
    /// </summary>
    public static int GetEngineeringBayWeaponIndexFromStationAbilityType( StationAbilityType ability )
    {
        foreach ( KeyValuePair<int, StationAbilityType> pair in STATION_ABILITY_WEAPON_DICTIONARY )
        {
            if ( ability == pair.Value )
            {
                return pair.Key;
            }
        }
        return -1;
    }

    /// <summary>
    /// Looks up the cost table by the enum's integer value, preferring the structure mapping.
    /// Returns 0 when neither mapping applies.
    /// </summary>
    protected int GetSelectedWeaponPurchaseBucksPrice()
    {
        StructureType structure = GetStructureTypeFromButtonIndex(m_SelectedWeaponIndex);
        StationAbilityType ability = GetStationAbilityTypeFromButtonIndex(m_SelectedWeaponIndex);
        if ( structure != StructureType.Unknown )
        {
            return GlobalDefines.STRUCTURE_PURCHASE_BUCKS_COST[ (int)structure ];
        }
        else if ( ability != StationAbilityType.Unknown )
        {
            return GlobalDefines.STATION_ABILITY_PURCHASE_BUCKS_COST[ (int)ability ];
        }
        return 0;
    }

    /// <summary>
    /// Does nothing on failure. On success it marks the item purchased, logs the metric with both
    /// types (one of them Unknown), saves, and refreshes, so the upgrade panel replaces the
    /// purchase panel.
    /// </summary>
    private void OnBucksPurchaseFlowFinished( bool bSuccess )
    {
        if ( bSuccess )
        {
            PersistentData fData = PersistentDataManager.GetData();
            StructureType structType = GetStructureTypeFromButtonIndex(m_SelectedWeaponIndex);
            StationAbilityType abilityType = GetStationAbilityTypeFromButtonIndex(m_SelectedWeaponIndex);
            if ( structType != StructureType.Unknown )
            {
                fData.StructureSetPurchased(structType);
            }
            else if ( abilityType != StationAbilityType.Unknown )
            {
                fData.StationAbilitySetPurchased(abilityType);
            }

            // Log metric.
            MetricsManager.WeaponPurchaseEvent( structType, abilityType );

            // Submit data up.
            PersistentDataManager.Save();

            // Update controls.
            SetControlsToData();
        }
    }

    /// <summary>
    /// Adds one level to the upgrade chosen when the flow began, and saves before logging. The
    /// metric therefore reports the new level, and the refresh then shows the new percentages and
    /// cost.
    /// </summary>
    private void OnBucksPersistentUpgradePurchaseFlowFinished( bool bSuccess )
    {
        if ( bSuccess )
        {
            PersistentData fData = PersistentDataManager.GetData();
            fData.PersistentUpgradeAddLevel((int)m_SelectedUpgrade);

            // Submit data up.
            PersistentDataManager.Save();

            // Log metric.
            MetricsManager.WeaponPersistentUpgradeEvent( m_SelectedUpgrade, fData.PersistentUpgradeGetLevel( (int)m_SelectedUpgrade ) );

            // Update controls.
            SetControlsToData();
        }
    }
}
