/*
 * Controls the cloud save screen: uploads the local save, lists cloud saves, downloads a chosen
 * one, and resolves conflicts. Each action disables the buttons and starts a CloudSaveManager call
 * whose callback updates the status text and buttons, and most callbacks reload the save list.
 * Upload and download go through the confirmation panel first, with m_ConfirmStatus recording
 * which action is pending until ConfirmationPanelResult runs it. m_SelectedSave is the list row
 * used by download and conflict resolution.
 */
using UnityEngine;
using UnityEngine.UI;


public class CloudSavePanel : MonoBehaviour 
{
	public RectTransform m_SaveGameList;
	public GameObject m_SaveGameInfoPrefab;
	public Button m_UploadButton;
	public Button m_DownloadButton;

	public Text m_StatusText;
	public Text m_DeviceNameText;

	public CloudSaveConfirmationPanel m_ConfirmationPanel;

	public Texture2D m_GoogleSaveIcon;

	private enum ConfirmStatus
	{
		None,
		Upload,
		Download
	};

	GameObject[] m_SavedGameListObjects;
	int m_SelectedSave;
	ConfirmStatus m_ConfirmStatus;

	/// <summary>
	/// Passes the save icon to CloudSaveManager and registers for conflict notices, which reload
	/// the list.
	/// </summary>
	void Awake()
	{
		if (m_DeviceNameText) {
			m_DeviceNameText.text = "Description";
		}

		CloudSaveManager.SAVE_ICON = m_GoogleSaveIcon;
		CloudSaveManager.SetAndroidConflictListener (OnCloudAndroidConflict);
	}

	/// <summary>
	/// Opening clears the status, hides any leftover confirmation and reloads the save list.
	/// </summary>
	public void ToggleOpen()
	{
		if (gameObject.activeSelf) {
			gameObject.SetActive (false);
		} else {
			gameObject.SetActive (true);
			SetStatusText (string.Empty);
			if (m_ConfirmationPanel) {
				m_ConfirmationPanel.Hide ();
			}

			DownloadSavesList ();
		}
	}

	/// <summary>
	/// With no existing cloud save there is nothing to overwrite, so upload starts without
	/// confirmation. Nothing happens if no confirmation panel is assigned.
	/// </summary>
	public void UploadButtonClicked()
	{
		// Should have at least 1 save to overwrite.
		if (m_ConfirmationPanel) {
			if (CloudSaveManager.GetNumSaves () > 0) {
				m_ConfirmStatus = ConfirmStatus.Upload;
				m_ConfirmationPanel.SetProperties (TextDataManager.GetText ("CloudSaveUploadConfirm"), false);
			} else {
				StartSaveToCloudFlow ();
			}
		}
	}

	public void DownloadButtonClicked()
	{
		// Should have at least 1 save to overwrite.  Before you can download you must first select one.
		if (m_SelectedSave >= 0) {

			// If files are in conflict, then the "download" button becomes "Resolve"
			if (CloudSaveManager.IsCloudSaveConflicted ()) {
				SetAllButtons (false);
				CloudSaveManager.ResolveConflictedSave (m_SelectedSave, OnCloudResolveConflict);
			} else {

				// Normal download
				if (m_ConfirmationPanel && CloudSaveManager.GetNumSaves () > 0) {
					m_ConfirmStatus = ConfirmStatus.Download;
					m_ConfirmationPanel.SetProperties (TextDataManager.GetText ("CloudSaveDownloadConfirm"), false);
				}
			}
		}
	}

	public void InfoButtonSelected(int index, bool bOn)
	{
		if (bOn) {
			Debug.Log ("Selected Save is now " + index);
			// Only the newly selected row is stored, since the toggle group also reports the row
			// turning off.
			m_SelectedSave = index;
		}
	}

	public void ConfirmationPanelResult(bool bYes)
	{
		if (bYes) {
			if (m_ConfirmStatus == ConfirmStatus.Upload) 
			{
				StartSaveToCloudFlow ();
			}
			else if (m_ConfirmStatus == ConfirmStatus.Download && m_SelectedSave >= 0) 
			{
				StartDownloadGameDataFlow (m_SelectedSave);
			}
		}
		// Reset whether the answer was yes or no, so a later answer cannot repeat an old action.
		m_ConfirmStatus = ConfirmStatus.None;
	}

	void StartSaveToCloudFlow()
	{
		SetStatusText (MultiLanguageManager.GetString ("Title_SaveToCloud"));
		SetAllButtons (false);
		CloudSaveManager.SaveToCloud (OnCloudSaveFinished);
	}

	void DownloadSavesList()
	{
		SetAllButtons (false);
		CloudSaveManager.DownloadSavedGamesList (OnCloudLoadGameListFinished);
	}

	void StartDownloadGameDataFlow(int index)
	{
		SetStatusText (MultiLanguageManager.GetString ("Title_DownloadSave") + index);
		SetAllButtons (false);
		CloudSaveManager.DownloadSavedGameData (index, OnCloudGameDataFinishedLoading);
	}

	/// <summary>
	/// Called with false before every asynchronous call so no second request can start while one is
	/// running.
	/// </summary>
	void SetAllButtons(bool enabled)
	{
		if (m_UploadButton) {
			m_UploadButton.interactable = enabled;
		}
		if (m_DownloadButton) {
			m_DownloadButton.interactable = enabled;
		}
	}

	void SetButtonsDownloadOnly()
	{
		if (m_UploadButton) {
			m_UploadButton.interactable = false;
		}
		if (m_DownloadButton) {
			m_DownloadButton.interactable = true;
		}
	}

	void SetStatusText(string txt)
	{
		if (m_StatusText) {
			m_StatusText.text = txt;
		}
	}

	/// <summary>
	/// Rebuilds the rows from CloudSaveManager's current list, destroying old rows first and
	/// resetting the selection to row 0 to match the row Setup switches on.
	/// </summary>
	void UpdateSaveListDisplay()
	{
		if (m_SavedGameListObjects != null) {
			foreach (GameObject saveButton in m_SavedGameListObjects) {
				if (saveButton) {
					Destroy (saveButton);
				}
			}
			m_SavedGameListObjects = null;
		}

		// Select the first item in the list
		m_SelectedSave = 0;

		int numSaves = CloudSaveManager.GetNumSaves();

		if (numSaves > 0) {
			// Have had problems, had to move this to be generated here instead of as a pre-made child in the tree.
			m_SavedGameListObjects = new GameObject[numSaves];

			ToggleGroup toggleGroup = m_SaveGameList.GetComponent<ToggleGroup> ();

			for (int i = 0; i < numSaves; ++i) {

				// Instantiate
				m_SavedGameListObjects [i] = Instantiate (m_SaveGameInfoPrefab, new Vector3 (0.0f, 0.0f, 0.0f), Quaternion.identity);
				if (m_SavedGameListObjects[i]) {
					m_SavedGameListObjects[i].name = m_SavedGameListObjects[i].name + i;
					// Passing false keeps the instance's local layout values instead of its world
					// position, so it fits in the list.
					m_SavedGameListObjects [i].transform.SetParent (m_SaveGameList.transform, false);
					CloudSaveGameInfoButton infoButton = m_SavedGameListObjects [i].GetComponent<CloudSaveGameInfoButton> ();
					if (infoButton) {
						infoButton.Setup (this, i, toggleGroup);
						infoButton.SetModificationTimeText (CloudSaveManager.GetModificationTimeString (i));
						infoButton.SetDeviceText (CloudSaveManager.GetDeviceString (i));
					}
				}
			}
		}
	}

	void OnCloudSaveFinished(bool bSuccess)
	{
		if (bSuccess) {
			SetStatusText (MultiLanguageManager.GetString ("Title_SaveSuccess"));
		} else {
			SetStatusText (MultiLanguageManager.GetString ("Title_SaveFailed"));
		}

		// List the saves after saving
		DownloadSavesList ();
	}
		
	void OnCloudLoadGameListFinished(bool bSuccess)
	{
		if (bSuccess) {
			if (CloudSaveManager.IsCloudSaveConflicted()) {
				// While saves conflict only download stays enabled, because that button performs
				// the resolve.
				SetButtonsDownloadOnly ();
				SetStatusText ("Choose Best Save");
			} else {
				SetAllButtons (true);
			}
			UpdateSaveListDisplay ();
		} else {
			SetStatusText (MultiLanguageManager.GetString ("Title_SaveListFailure"));
			// On failure the buttons stay disabled and an OK-only message is shown.
			if (m_ConfirmationPanel) {
				m_ConfirmationPanel.SetProperties (TextDataManager.GetText ("CloudSaveConnectionError"), true);
			}
		}
	}

	void OnCloudGameDataFinishedLoading(bool bSuccess, byte[] data)
	{
		if (bSuccess) {
			SetStatusText (MultiLanguageManager.GetString ("Title_DownloadSuccess"));
			// After the downloaded bytes replace the save data, the daily quest and timed reward
			// managers are set up again against it.
			PersistentDataManager.SetDataBytes (data);
			DailyQuestManager.ReInit ();
			TimedRewardManager.ReInit ();
			SetAllButtons (true);
		} else {
			SetStatusText (MultiLanguageManager.GetString ("Title_DownloadFailed"));
			SetAllButtons (true);
		}
	}

	void OnCloudResolveConflict(bool bSuccess)
	{
		if (bSuccess) {
			SetStatusText (MultiLanguageManager.GetString ("Title_ResolveSuccess"));
		} else {
			SetStatusText (MultiLanguageManager.GetString ("Title_ResolveFailure"));
		}

		// Resolved please download the save list again
		DownloadSavesList ();
	}

	void OnCloudAndroidConflict()
	{
		Debug.Log ("Android Conflict, listing conflicting saves");

		// Conflict occurred on android
		DownloadSavesList ();
	}
}
