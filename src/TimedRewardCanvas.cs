/*
 * Panel that shows the timed reward's progress and lets the player claim it. Awake registers a
 * static instance and then hides the panel, so it starts closed until NavigationCanvas opens it.
 * Each enable calls SetControlsToData. That method shows either the hours left, or a reward
 * summary built from the gem and buck tables indexed by the reward type. Claiming adds those
 * amounts to PersistentData, tells TimedRewardManager, then refreshes this panel and the
 * navigation canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimedRewardCanvas : MonoBehaviour
{

    //-------------------------------------------

    // Components

    public GameObject m_RewardPanel;
    public GameObject m_RewardButton;

    public Text m_ProgressText;
    public Text m_RewardText;

    //-------------------------------------------

    // Variables

    protected static TimedRewardCanvas m_Instance = null;

    //-------------------------------------------

    void Awake()
    {
        // The instance must be set before SetActive, because SetActive does nothing without one.
        m_Instance = this;
        SetActive(false);
    }

    //-------------------------------------------

    void Start()
    {

    }

    //-------------------------------------------

    void Update()
    {

    }

    //-------------------------------------------

    void OnEnable()
    {
        // The text is rebuilt on each enable, so the hours shown are current when the panel is
        // opened.
        SetControlsToData();
    }

    //-------------------------------------------

    public void ClaimRewardButtonPressed()
    {
        // Make sure we have a reward available.
        if (TimedRewardManager.IsRewardReadyToClaim())
        {
            // Get the reward.
            TimedRewardType type = TimedRewardManager.GetTimedRewardType();
            // The reward type's integer value indexes both tables, so each table needs an entry
            // for every TimedRewardType.
            int giftGems = GlobalDefines.TIMED_REWARD_GEMS[(int) type];
            int giftBucks = GlobalDefines.TIMED_REWARD_BUCKS[(int) type];

            // Apply rewards.
            PersistentData data = PersistentDataManager.GetData();
            // Zero amounts are skipped, so a reward can give gems only, bucks only or both.
            if (giftGems > 0)
            {
                data.SpaceGemsAdd(giftGems);
            }
            if (giftBucks > 0)
            {
                data.SpaceBucksAdd(giftBucks);
            }

            Debug.Log("Added Scout Drone Reward of " + giftGems.ToString() + " gems and " + giftBucks.ToString() + " bucks");

			// Claim reward.
			TimedRewardManager.ClaimTimedReward();
            // Called only after ClaimTimedReward, once the currency has been added.
            TimedRewardManager.ActivateScoutingDroneReward();

			// Refresh
			SetControlsToData();
            // Lets the navigation canvas refresh its gift badge and currency labels after the
            // claim.
            NavigationCanvas.Refresh();
        }
    }

    //-------------------------------------------

    public void BackButtonPressed()
    {
        SetActive(false);
        // Closing the panel also refreshes the level select canvas.
        LevelSelectCanvas.Refresh();
    }

    //-------------------------------------------

    public static void SetActive(bool bActive)
    {
        if (m_Instance)
        {
            m_Instance.gameObject.SetActive(bActive);
        }
    }

    //-------------------------------------------

    protected void SetControlsToData()
    {
        float hoursRemaining = TimedRewardManager.GetHoursRemaining();
        // A positive value means still waiting; zero or less means ready. The "#.0" format drops a
        // leading zero, so 0.5 hours prints ".5" and 2.5 prints "2.5".
        if (hoursRemaining > 0f)
        {
            // Still waiting.
            if (m_ProgressText && m_RewardPanel)
            {
                m_ProgressText.text = MultiLanguageManager.GetString("Title_Drone_Mission") + hoursRemaining.ToString("#.0") + MultiLanguageManager.GetString("Title_Drone_Hours");
                // Both references are needed here; if either is missing, nothing is updated.
                m_RewardPanel.SetActive(false);
            }
        }
        else
        {
            // Ready to claim.
            TimedRewardType type = TimedRewardManager.GetTimedRewardType();
            int giftGems = GlobalDefines.TIMED_REWARD_GEMS[(int)type];
            int giftBucks = GlobalDefines.TIMED_REWARD_BUCKS[(int)type];

            string rewardString = MultiLanguageManager.GetString("Title_Drone_Rewards");
            if (giftGems > 0)
            {
                // The gem number is followed by closing bold and color tags and a line break. With
                // 5 gems and 100 bucks the string becomes the rewards title, "5</b></color>", the
                // gems title, a line break, the "and" text, " <color=#FFDF54FF><b>",
                // "100</b></color> ", the bucks title and "!".
                rewardString += giftGems.ToString() + "</b></color>" + MultiLanguageManager.GetString("Title_Gems") + "\n";
            }
            if (giftGems > 0 && giftBucks > 0)
            {
                rewardString += MultiLanguageManager.GetString("Title_And") + " <color=#FFDF54FF><b>";
            }
            if (giftBucks > 0)
            {
                rewardString += giftBucks.ToString() + "</b></color> " + MultiLanguageManager.GetString("Title_Bucks");
            }
            rewardString += "!";

            // All four references must be assigned before the ready state is shown, although
            // m_RewardButton itself is not changed here.
            if (m_ProgressText && m_RewardPanel && m_RewardText && m_RewardButton)
            {
                m_ProgressText.text = MultiLanguageManager.GetString("Title_Drone_Ready");
                m_RewardPanel.SetActive(true);
                m_RewardText.text = rewardString;
            }
        }
    }

}
