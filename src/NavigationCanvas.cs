/*
 * Keeps one static instance, set in Awake, so that other screens can call its static methods to
 * show or hide it, toggle the nav bar, overwrite the currency labels or refresh it. On each enable
 * and each Refresh, SetControlsToData reads PersistentData and the timed-reward state to set the
 * engineering bay badge, the gift badge, button visibility and the bucks and gems labels. The
 * click handlers play a UI sound and close the other overlays and the shop. Some of them then move
 * to another frontend screen and slide the active marker to the pressed button. SetActive and
 * Refresh check for an instance; the other static methods assume Awake has already run.
 */
using UnityEngine;
using UnityEngine.UI;

public class NavigationCanvas : MonoBehaviour {

    //---------------------------------

    // Components to be overridden in the editor
    public GameObject m_TimedRewardBadge;
    /// <summary>
    /// Shown only while TimedRewardManager reports an active reward. SetControlsToData uses it
    /// without a null check, so it must be assigned in the inspector.
    /// </summary>
    public GameObject m_TimedRewardButton;
    /// <summary>
    /// Shown only while the daily quest system is active. It is used without a null check, so it
    /// must be assigned.
    /// </summary>
    public GameObject m_DailyQuestButton;

    public GameObject m_ShopButton;
    /// <summary>
    /// The marker moves to this button whenever the nav bar is shown and when the level select
    /// button is clicked.
    /// </summary>
    public GameObject m_StarMapButton;
    /// <summary>
    /// The marker moves to this button when the engineering bay is opened.
    /// </summary>
    public GameObject m_EngineeringButton;

    /// <summary>
    /// SetNavBarActive turns this panel on and off.
    /// </summary>
    public GameObject m_NavPanel;

    /// <summary>
    /// ForceBucksAmount writes to this label without a null check. SetControlsToData checks it
    /// first.
    /// </summary>
    public Text m_BucksAmountText;
    public Text m_GemsAmountText;

    /// <summary>
    /// The marker is placed by copying only a button's anchoredPosition. It lines up with that
    /// button only when the marker and the buttons share the same parent anchoring.
    /// </summary>
    public GameObject m_ActiveMarker;

    public GameObject m_GemsDisplayPanel; 

    //---------------------------------

    // Variables

    protected static NavigationCanvas m_Instance = null;

    //---------------------------------

    void Awake()
    {
        // If more than one instance wakes, the last one to do so is the one the static methods
        // reach.
        m_Instance = this;
    }

    //---------------------------------

    void Start()
    {
        // Screens of 639 pixels or less in height use Shrink mode. That mode scales the canvas
        // down until the whole reference layout fits, for example on a 600-pixel-tall screen.
        if (Screen.height <= 639)
        {
            m_Instance.GetComponent<CanvasScaler>().screenMatchMode = CanvasScaler.ScreenMatchMode.Shrink;
        }
    }

    //---------------------------------

    void Update()
    {

    }

    //---------------------------------

    void OnEnable()
    {
        // The badges and amounts are rebuilt every time the canvas is enabled, so values that
        // changed while it was hidden are picked up.
        SetControlsToData();
    }

    //---------------------------------

    void OnDisable()
    {

    }

    //---------------------------------

    public static void SetActive(bool bActive)
    {
        // A Unity object tests false when it is null or destroyed, so this call does nothing
        // before Awake or after the canvas is gone.
        if (m_Instance)
        {
            m_Instance.gameObject.SetActive(bActive);
        }
    }

    //---------------------------------

    public static void SetNavBarActive(bool bActive)
    {
        // Showing the bar always puts the marker on the star map button, whichever screen is
        // active.
        m_Instance.m_NavPanel.SetActive(bActive);

        // Update active marker.
        if (bActive)
        {
            Vector2 buttonLayout = m_Instance.m_StarMapButton.GetComponent<RectTransform>().anchoredPosition;
            m_Instance.m_ActiveMarker.GetComponent<RectTransform>().anchoredPosition = new Vector2(buttonLayout.x, buttonLayout.y);
        }
    }

    //---------------------------------

    public static void ForceBucksAmount(int value)
    {
        // This sets the label directly and skips PersistentData. The next SetControlsToData
        // overwrites it with the stored amount.
        m_Instance.m_BucksAmountText.text = value.ToString();
    }

    //---------------------------------

    public static void ForceGemsAmount(int value)
    {
        if (m_Instance.m_GemsAmountText != null)
        {
            m_Instance.m_GemsAmountText.text = value.ToString();
        }
    }

    //---------------------------------

    protected void SetActiveMarker(GameObject toObj)
    {
        // toObj must have a RectTransform. Only its anchored x and y are copied to the marker.
        Vector2 buttonLayout = toObj.GetComponent<RectTransform>().anchoredPosition;
        m_Instance.m_ActiveMarker.GetComponent<RectTransform>().anchoredPosition = new Vector2(buttonLayout.x, buttonLayout.y);
    }


    //---------------------------------

    public void ClickedEngineeringBayBtn()
    {
        // The order is: sound, close quests and rewards, close the shop, hide level select, change
        // screen, then move the marker.
        FrontendManager.PlaySound(FrontendManager.UISound.Select);
        DailyQuestCanvas.SetActive(false);
        TimedRewardCanvas.SetActive(false);

        // Make sure shop is closed first
        ShopManager.ShopClose();
        LevelSelectCanvas.SetActive(false);
        FrontendManager.TransitionToScreen(FrontendManager.FEScreen.EngineeringBay);
        SetActiveMarker(m_EngineeringButton);
    }

    //---------------------------------

    public void ClickedShopBtn()
    {
        // Opening the shop changes neither the screen nor the marker. The shop opens over whatever
        // is showing.
        FrontendManager.PlaySound(FrontendManager.UISound.Select);
        DailyQuestCanvas.SetActive(false);
        TimedRewardCanvas.SetActive(false);

        // Open shop
        ShopManager.ShopOpen();
    }

    //---------------------------------

    public void ClickedQuestsBtn()
    {
        FrontendManager.PlaySound(FrontendManager.UISound.Select);

        // The shop and the reward canvas are closed first, so the quest canvas is the only one of
        // the three overlays left open.
        ShopManager.ShopClose();
        TimedRewardCanvas.SetActive(false);

        // Show canvas
        DailyQuestCanvas.SetActive(true);
    }

    //--------------------------

    public void ClickedTimedRewardBtn()
    {
        FrontendManager.PlaySound(FrontendManager.UISound.Select);

        // Closing the shop and the quest canvas first leaves the reward canvas as the only open
        // overlay.
        ShopManager.ShopClose();
        DailyQuestCanvas.SetActive(false);

        // Show canvas
        TimedRewardCanvas.SetActive(true);
    }

    //---------------------------------

    public void ClickedLevelSelectBtn()
    {
        // Every overlay and the engineering bay are closed before the level select screen is
        // shown.
        FrontendManager.PlaySound(FrontendManager.UISound.Select);
        ShopManager.ShopClose();
        EngineeringBayCanvas.SetActive(false);
        DailyQuestCanvas.SetActive(false);
        TimedRewardCanvas.SetActive(false);

        FrontendManager.TransitionToScreen(FrontendManager.FEScreen.LevelSelect);
        SetActiveMarker(m_StarMapButton);
    }

    //---------------------------------

    public void ClickedBackBtn()
    {
        // Going back closes every canvas but does not move the marker.
        FrontendManager.PlaySound(FrontendManager.UISound.Back);

        ShopManager.ShopClose();
        EngineeringBayCanvas.SetActive(false);
        DailyQuestCanvas.SetActive(false);
        TimedRewardCanvas.SetActive(false);

        LevelSelectCanvas.SetActive(false);

        FrontendManager.TransitionToScreen(FrontendManager.FEScreen.MainMenu);
    }

    //---------------------------------

    public static void Refresh()
    {
        if (m_Instance)
        {
            // Static entry point so other canvases can rebuild this one after changing persistent
            // data.
            m_Instance.SetControlsToData();
        }
    }

    //---------------------------------

    protected void SetControlsToData()
    {
        // Update data
        PersistentData data = PersistentDataManager.GetData();

        // Engineering bay badge
        Transform engBayTransform = transform.Find("Panel/EngineeringBayBadge");
        // The badge is found by a fixed child path. If that child or its Text is missing, the
        // badge is left untouched.
        if (engBayTransform != null)
        {
            Text badgeText = engBayTransform.GetComponentInChildren<Text>();
            if (badgeText != null)
            {
                // Structures and Station Abilities
                int numPurchasable = data.StructureGetNumPurchasable() +
                    data.StationAbilityGetNumPurchasable();

                // The badge counts both purchasable structures and station abilities. For example,
                // 2 structures plus 1 ability shows "3"; a total of 0 hides the badge.
                if (numPurchasable <= 0)
                {
                    engBayTransform.gameObject.SetActive(false);
                }
                else
                {
                    engBayTransform.gameObject.SetActive(true);
                    badgeText.text = numPurchasable.ToString();
                }
            }
        }

        // Gifting badge
        if (m_TimedRewardBadge)
        {
            // The badge shows only when a reward is ready to claim. The button below shows for as
            // long as a reward is active.
            m_TimedRewardBadge.SetActive(TimedRewardManager.IsRewardReadyToClaim());
        }

        // Gifting button timer
        m_TimedRewardButton.SetActive(TimedRewardManager.IsRewardActive());

		// Daily quest badge
        m_DailyQuestButton.SetActive(data.DailyQuestSystemIsActive());

        // These labels are optional here and are skipped when unassigned.
        if (m_BucksAmountText)
        {
            m_BucksAmountText.text = data.SpaceBucksGet().ToString();
        }

        if (m_GemsAmountText)
        {
            m_GemsAmountText.text = data.SpaceGemsGet().ToString();
        }
    }

}
