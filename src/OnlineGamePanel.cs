/*
 * Shows online connection, player and sector status, lets the player step to another sector, and
 * starts an online match. Start caches eight Text labels by fixed child paths under InfoPanel and
 * SectorPanel. Update then rewrites every label each frame from GameSparksManager queries. Play
 * stores the level, difficulty and mode in PersistentData and saves before loading the "Online1"
 * level.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineGamePanel : MonoBehaviour {

    //-------------------------------------------

    // label
    protected Text m_TextConnection;
    protected Text m_TextAuthenticated;
    protected Text m_TextGameCenter;
    protected Text m_TextPlayerName;
    protected Text m_TextPlayerID;
    protected Text m_TextSecName;
    protected Text m_TextSecCrystal;
    protected Text m_TextSecOwnedPlayer;

    //-------------------------------------------

    // Use this for initialization
    void Start () {
        // These child paths must match the hierarchy. If a child is missing, Find returns null and
        // the GetComponent call throws.
        m_TextConnection = transform.Find("InfoPanel/ConnectedLabel").GetComponent<Text>();
        m_TextAuthenticated = transform.Find("InfoPanel/PlayerAuthenticatedLabel").GetComponent<Text>();
        m_TextGameCenter = transform.Find("InfoPanel/PlayerGameCenterLabel").GetComponent<Text>();
        m_TextPlayerName = transform.Find("InfoPanel/PlayerNameLabel").GetComponent<Text>();
        m_TextPlayerID = transform.Find("InfoPanel/PlayerIDLabel").GetComponent<Text>();
        m_TextSecName = transform.Find("SectorPanel/NameLabel").GetComponent<Text>();
        m_TextSecCrystal = transform.Find("SectorPanel/CrystalLabel").GetComponent<Text>();
        m_TextSecOwnedPlayer = transform.Find("SectorPanel/OwnedPlayerLabel").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update () {
        // Labels are polled every frame rather than updated on events, so status changes appear
        // within one frame.
        UpdateControlsToData();
    }

    //-------------------------------

    public void BackButtonPressed()
    {
        // Only hides the panel. Start does not run again on re-enable, so the cached labels stay
        // valid.
        gameObject.SetActive(false);
    }

    //-------------------------------

    public void FindSectorButtonPressed()
    {
        // The sector that replaces the current one shows up on the next Update.
        GameSparksManager.NextSector();
    }

    //--------------------------------

    public void PlayButtonPressed()
    {
        // Without current sector data the button does nothing.
        if (GameSparksManager.GetCurrentSectorData() != null)
        {
            PersistentData data = PersistentDataManager.GetData();

            // Set selected level. (1-based)
            data.SelectedLevelSet(1);

            // Set mode.
            data.SelectedDifficultySet(Difficulty.Normal);
            // Online mode always uses level 1 on Normal difficulty.
            data.SelectedGameModeSet(GameMode.Online);

            // Saved before the level switch so the selection persists across the scene change.
            PersistentDataManager.Save();

            // Go to level.
            LevelDefinitionManager.SetLevel("Online1");
            // The same name goes to LevelDefinitionManager first, so the level definition is set
            // before the level loads.
            FrontendManager.SwitchToLevel("Online1", true);
        }
    }

    //--------------------------------

    protected void UpdateControlsToData()
    {
        if (GameSparksManager.IsConnected())
        {
            m_TextConnection.text = "Connected";
        }
        else
        {
            m_TextConnection.text = "Not Connected";
        }

        if (GameSparksManager.IsPlayerAuthenticated())
        {
            m_TextAuthenticated.text = "Yes";
        }
        else
        {
            m_TextAuthenticated.text = "No";
        }

        if (GameSparksManager.IsPlayerGameCenterAuthenticated())
        {
            m_TextGameCenter.text = "Yes";
        }
        else
        {
            m_TextGameCenter.text = "No";
        }

        m_TextPlayerName.text = GameSparksManager.GetPlayerName();
        m_TextPlayerID.text = GameSparksManager.GetPlayerID();

        // When there is no sector, all three sector labels read "Unknown".
        SectorData secData = GameSparksManager.GetCurrentSectorData();
        if (secData != null)
        {
            m_TextSecName.text = secData.name;
            m_TextSecCrystal.text = secData.crystalCurrent.ToString();
            m_TextSecOwnedPlayer.text = secData.ownerPlayerID;
        }
        else
        {
            m_TextSecName.text = "Unknown";
            m_TextSecCrystal.text = "Unknown";
            m_TextSecOwnedPlayer.text = "Unknown";
        }
    }
}
