/*
 * Loads the level's objectives at Start and activates objective 1 right away in Online mode. Every
 * frame, each objective is asked to check its completion, and newly completed or failed objectives
 * are reported to metrics and to the dialog system. The manager records the active goal text and
 * hides the objective UI when nothing is active. Once every objective is complete and no dialog is
 * playing, it requests the victory sequence. LevelManager ignores repeat requests, so asking on
 * each later frame is harmless.
 */
using UnityEngine;

public class ObjectiveManager : MonoBehaviour
{
    protected static ObjectiveManager m_Instance = null;

    private Objective[] m_Objectives;

    /// <summary>
    /// Set from the active objective but never cleared, so the last text remains after no objective
    /// is active.
    /// </summary>
    private string m_ActiveObjectiveGoalText;

	////
	//// General Unity callbacks
	////
    void Awake()
	{
		m_Instance = this;
	}

    void Start()
    {
        // Create objectives for level
        m_Objectives = ObjectiveData.GetObjectivesForLevel();

        if (PersistentDataManager.GetData().SelectedGameModeGet() == GameMode.Online)
        {
            ActivateObjective(1);
        }
    }

    void Update()
    {
        if (m_Objectives != null && m_Objectives.Length > 0)
        {
            // bAllComplete stays true only if every objective is Complete, so a single Failed
            // objective prevents victory.
            bool bActiveObj = false;
            bool bAllComplete = true;

            // Update all objectives
            foreach (Objective obj in m_Objectives)
            {
                // Update objective, and check if it just completed
                if (obj.CheckCompletion())
                {
                    // Completion?
                    if (obj.m_Status == Objective.Status.Complete)
                    {
						Debug.Log("Objective " + obj.m_ID + " complete!");

                        if (MetricsManager.IsLevel1Selected())
                        {
                            MetricsManager.Level1ObjectiveCompleted(obj.m_ID);
                        }

                        // Lets dialog react to the completion, which may delay the victory check
                        // below.
                        DialogManager.ObjectiveHasBeenCompleted(obj.m_ID);
                    }
                    // Failed objective
                    else if (obj.m_Status == Objective.Status.Failed)
                    {
						Debug.Log("Objective " + obj.m_ID + " failed!");

                        DialogManager.ObjectiveHasBeenFailed(obj.m_ID);
                    }
                }

                // Track active objective
                if (obj.m_Status == Objective.Status.Active)
                {
                    bActiveObj = true;

                    // If several objectives are active, the last one in array order supplies the
                    // text.
                    m_ActiveObjectiveGoalText = obj.GetGoalText();
                }
                if (obj.m_Status != Objective.Status.Complete)
                {
                    bAllComplete = false;
                }
            }

            // Set the UI
            if (!bActiveObj)
            {
                GameUIManager.HideObjective();
            }

            // Waiting for dialog to end lets a completion dialog finish before the victory
            // sequence starts.
            if (bAllComplete && !DialogManager.IsDialogInProgress())
            {
                LevelManager.ActivateVictorySequence();
            }
        }
    }

    ////
    //// External functions
    ////
    public static void ActivateObjective(int id)
    {
        if (m_Instance)
        {
            // m_Objectives must already be loaded by Start. Every objective with a matching id is
            // activated, since the loop does not stop at the first match.
            foreach (Objective obj in m_Instance.m_Objectives)
            {
                if (obj.m_ID == id)
                {
                    obj.Activate();

    				Debug.Log("Objective " + id + " activated");

                    if (MetricsManager.IsLevel1Selected())
                    {
                        MetricsManager.Level1ObjectiveStarted(id);
                    }

					// Show in UI
					if (obj.m_TextKey != string.Empty)
					{
						// An empty key means the objective is activated without being shown.
						GameUIManager.ShowObjective(TextDataManager.GetText(obj.m_TextKey));
					}
                }
            }
        }
    }

    public static string GetActiveObjectiveGoalText()
    {
        return m_Instance.m_ActiveObjectiveGoalText;
    }
}
