/*
 * Drives the main menu's backup panel as a player would: each test picks a device name through the
 * GAME_DEVICE_NAME environment variable, starts the game, opens the panel and then sends click and
 * set commands through Play.Do. Results are read back from the row buttons found in the scene,
 * from the panel's child objects and from the save managers. The environment variables are
 * process-wide, so each test sets the ones it depends on before acting rather than relying on
 * values left by another test.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The main menu's cloud backup panel through CloudSaveManager and the cloud stand-in.</summary>
public class CloudSaveTests
{
	[Fact]
	public void EmptyCloudShowsNoRowsAndUploadSavesAtOnce()
	{
		OpenBackup("DevA");
		Assert.Empty(Rows());
		Assert.True(Button("UploadButton").interactable);

		Play.Do("click CloudSavePanel.UploadButtonClicked");
		Assert.False(Panel("ConfirmationPanel").activeSelf);
		CloudSaveGameInfoButton row = Assert.Single(Rows());
		Assert.Equal("DevA", row.m_DeviceText.text);
		// The modification time must show a four-digit year, then two-digit month, day, hours,
		// minutes and seconds.
		Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d$", row.m_ModificationTimeText.text);
	}

	[Fact]
	public void UploadsFromTwoDevicesAskToResolveAndResolvingKeepsTheChosenOne()
	{
		OpenBackup("DevA");
		Play.Do("click CloudSavePanel.UploadButtonClicked");
		// Changing the variable between uploads is enough for the second upload to carry DevB, as
		// the row names asserted below show.
		Environment.SetEnvironmentVariable("GAME_DEVICE_NAME", "DevB");
		Play.Do("click CloudSavePanel.UploadButtonClicked");
		Play.Do("click CloudSaveConfirmationPanel.YesButtonPressed");

		CloudSaveGameInfoButton[] rows = Rows();
		// Rows() orders by object name, so this order is that of the row names, not of the
		// uploads.
		Assert.Equal(new[] { "DevB", "DevA" }, Array.ConvertAll(rows, r => r.m_DeviceText.text));
		Assert.Equal("Choose Best Save", Play.Find<CloudSavePanel>().m_StatusText.text);
		Assert.False(Button("UploadButton").interactable);

		// rows[1] is the DevA row by the assertion above; selecting it and downloading keeps that
		// snapshot and drops the other.
		Play.Do("set " + rows[1].gameObject.name + " on");
		Play.Do("click CloudSavePanel.DownloadButtonClicked");
		Assert.Equal("DevA", Assert.Single(Rows()).m_DeviceText.text);
		Assert.True(Button("UploadButton").interactable);
		Assert.Equal(1, CloudSaveManager.GetNumSaves());

		// DevB has seen the kept snapshot: its next upload replaces it, with no conflict.
		Play.Do("click CloudSavePanel.UploadButtonClicked");
		Play.Do("click CloudSaveConfirmationPanel.YesButtonPressed");
		Assert.Equal("DevB", Assert.Single(Rows()).m_DeviceText.text);
	}

	[Fact]
	public void AConfirmedDownloadReplacesTheSaveAndNoKeepsIt()
	{
		OpenBackup("DevA");
		PersistentData data = PersistentDataManager.GetData();
		data.SpaceBucksAdd(700);
		data.StructureSetUnlocked(StructureType.Radar);
		DailyQuestManager.IssueFirstQuest();
		TimedRewardManager.ActivateScoutingDroneReward();
		int quests = DailyQuestManager.GetNumActiveQuests();
		Assert.True(quests > 0);
		Play.Do("click CloudSavePanel.UploadButtonClicked");

		// The local save and quests are wiped so a refused download can be told apart from an
		// accepted one: No must leave 0 bucks.
		PersistentDataManager.Reset();
		DailyQuestManager.ReInit();
		Play.Do("click CloudSavePanel.DownloadButtonClicked");
		Play.Do("click CloudSaveConfirmationPanel.NoButtonPressed");
		Assert.Equal(0, PersistentDataManager.GetData().SpaceBucksGet());

		Play.Do("click CloudSavePanel.DownloadButtonClicked");
		Assert.True(Panel("ConfirmationPanel").activeSelf);
		Play.Do("click CloudSaveConfirmationPanel.YesButtonPressed");
		data = PersistentDataManager.GetData();
		Assert.Equal(700, data.SpaceBucksGet());
		Assert.True(data.StructureIsUnlocked(StructureType.Radar));
		Assert.Equal(quests, DailyQuestManager.GetNumActiveQuests());
		Assert.True(TimedRewardManager.IsRewardActive());
	}

	[Fact]
	public void AnUnreachableCloudFailsTheListWithTheConnectionError()
	{
		Play.Start();
		string file = Path.Combine(EngineHost.PersistentDataPath, "cloudfile");
		File.WriteAllText(file, "");
		// The cloud directory is pointed at an ordinary empty file instead of a folder, and the
		// listing is then expected to fail with the connection error text.
		Environment.SetEnvironmentVariable("GAME_CLOUD_DIR", file);
		EngineHost.Run(1f);
		Play.Do("click MainMenuCanvas.ClickedBackupBtn");

		Assert.Equal(TextDataManager.GetText("CloudSaveConnectionError"), Play.Find<CloudSaveConfirmationPanel>().m_Text.text);
		Assert.True(Panel("OKButton").activeSelf);
		Assert.False(Button("UploadButton").interactable);
		Assert.False(Button("DownloadButton").interactable);
	}

	////

	static void OpenBackup(string device)
	{
		Environment.SetEnvironmentVariable("GAME_DEVICE_NAME", device);
		Play.Start();
		DailyQuestManager.ReInit();	// a new process loads the quests of this save
		EngineHost.Run(1f);
		Play.Do("click MainMenuCanvas.ClickedBackupBtn");
	}

	static CloudSaveGameInfoButton[] Rows()
	{
		CloudSaveGameInfoButton[] rows = UnityEngine.Object.FindObjectsOfType<CloudSaveGameInfoButton>();
		// Sorting ordinally by name gives the tests a fixed row order to index and compare.
		Array.Sort(rows, (a, b) => string.CompareOrdinal(a.name, b.name));
		return rows;
	}

	static GameObject Panel(string name)
	{
		// OKButton is a child of ConfirmationPanel, so it alone is looked up by that path; every
		// other name is a direct child of the panel.
		return Play.Find<CloudSavePanel>().transform.Find(name == "OKButton" ? "ConfirmationPanel/OKButton" : name).gameObject;
	}

	static Button Button(string name)
	{
		return Panel(name).GetComponent<Button>();
	}
}
