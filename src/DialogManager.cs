using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the level's story dialogs (DialogData): the start dialog on the first frame, then one for
/// each objective completed or failed. Each page is shown through GameUIManager.ShowDialog, moves
/// the camera (CameraMoveData) and may activate an objective as it is reached. Dialogs that come
/// up while one is showing wait their turn.
/// </summary>
public class DialogManager : MonoBehaviour
{
	protected static DialogManager m_Instance = null;

	protected bool m_bStarted;
	protected List<DialogPage> m_CurrentDialog;
	protected int m_CurrentPage;
	protected bool m_bCurrentDialogFails;
	protected Queue<List<DialogPage>> m_QueuedDialogs = new Queue<List<DialogPage>>();
	protected Queue<bool> m_QueuedDialogFails = new Queue<bool>();

	////
	//// General Unity callbacks
	////
	void Awake()
	{
		m_Instance = this;
	}

	void OnDestroy()
	{
		if (m_Instance == this)
		{
			m_Instance = null;
		}
	}

	void Update()
	{
		// The first frame, so every manager (ObjectiveManager's objectives above all) has started.
		if (!m_bStarted)
		{
			m_bStarted = true;
			StartLevelDialog();
		}
	}

	////
	//// External functions
	////
	public static bool IsDialogInProgress()
	{
		return m_Instance && m_Instance.m_CurrentDialog != null;
	}

	/// <summary>
	/// The player clicked the dialog: the next page, or the end of the dialog.
	/// </summary>
	public static void DialogDismissed()
	{
		if (m_Instance && m_Instance.m_CurrentDialog != null)
		{
			m_Instance.m_CurrentPage++;
			if (m_Instance.m_CurrentPage < m_Instance.m_CurrentDialog.Count)
			{
				m_Instance.ShowCurrentPage();
			}
			else
			{
				m_Instance.EndDialog();
			}
		}
	}

	/// <summary>
	/// Shows the objective's completion dialog. Without one, the next objective starts at once.
	/// </summary>
	public static void ObjectiveHasBeenCompleted(int objectiveID)
	{
		if (m_Instance)
		{
			List<DialogPage> pages = DialogData.GetDialog(DialogPage.Trigger.ObjectiveComplete, objectiveID);
			if (pages.Count > 0)
			{
				m_Instance.StartDialog(pages, false);
			}
			else
			{
				ObjectiveManager.ActivateObjective(objectiveID + 1);
			}
		}
	}

	/// <summary>
	/// A failed objective loses the level, after its dialog if it has one.
	/// </summary>
	public static void ObjectiveHasBeenFailed(int objectiveID)
	{
		if (m_Instance)
		{
			List<DialogPage> pages = DialogData.GetDialog(DialogPage.Trigger.ObjectiveFailed, objectiveID);
			if (pages.Count > 0)
			{
				m_Instance.StartDialog(pages, true);
			}
			else
			{
				LevelManager.ActivateFailureSequence();
			}
		}
	}

	////
	//// Helper functions
	////
	protected void StartLevelDialog()
	{
		List<DialogPage> pages = DialogData.GetDialog(DialogPage.Trigger.LevelStart, 0);
		if (pages.Count > 0)
		{
			StartDialog(pages, false);
		}
		else if (PersistentDataManager.GetData().SelectedGameModeGet() != GameMode.Online)
		{
			// A level without a start dialog starts its first objective straight away. Online
			// matches have theirs started by ObjectiveManager.
			ObjectiveManager.ActivateObjective(1);
		}
	}

	protected void StartDialog(List<DialogPage> pages, bool bFailure)
	{
		if (m_CurrentDialog != null)
		{
			m_QueuedDialogs.Enqueue(pages);
			m_QueuedDialogFails.Enqueue(bFailure);
			return;
		}

		m_CurrentDialog = pages;
		m_CurrentPage = 0;
		m_bCurrentDialogFails = bFailure;
		ShowCurrentPage();
	}

	protected void ShowCurrentPage()
	{
		DialogPage page = m_CurrentDialog[m_CurrentPage];

		GameUIManager.ShowDialog(TextDataManager.GetText(page.m_TextKey));
		CameraMoveData.TriggerCameraMoveForDialog(page.m_ID);

		if (page.m_ActivateObjectiveID > 0)
		{
			ObjectiveManager.ActivateObjective(page.m_ActivateObjectiveID);
		}
	}

	protected void EndDialog()
	{
		bool bFailure = m_bCurrentDialogFails;

		m_CurrentDialog = null;
		m_CurrentPage = 0;
		m_bCurrentDialogFails = false;
		GameUIManager.HideDialog();

		if (bFailure)
		{
			LevelManager.ActivateFailureSequence();
		}

		if (m_QueuedDialogs.Count > 0)
		{
			StartDialog(m_QueuedDialogs.Dequeue(), m_QueuedDialogFails.Dequeue());
		}
	}
}
