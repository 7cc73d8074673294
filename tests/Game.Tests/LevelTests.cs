/*
 * Plays the intro and level scenes through clicks, pointer commands and simulated time, then
 * checks the screen dump, the save and static manager state. StartFromLevelSelect reaches level 1
 * the way a player does, while StartLevel sets the save and LevelDefinitionManager directly and
 * loads the level scene, which reaches any campaign level including the prologue. Tests that set a
 * GlobalDefines debug flag clear it in finally, since the flag is static and would otherwise carry
 * into later tests.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The level and intro scenes, their flow, objectives and dialogs.</summary>
public class LevelTests
{
	[Fact]
	public void NewPlayersCampaignPlaysTheIntroAndThePrologueWonWithItsDialogsPagedLeadsToLevelSelect()
	{
		Play.Start();
		Play.Do("click MainMenuCanvas.ClickedCampaignBtn");
		EngineHost.Run(2f);
		Play.Do("click IntroController.SkipPressed");
		EngineHost.Run(3f);
		Assert.True(LevelManager.IsPrologue());

		// The station and the prologue's railgun turret hold the waves off.
		for (int t = 0; t < 180 && Play.Find<LevelSelectCanvas>() == null; t++)
		{
			// Each of up to 180 one-second steps first pages through any open dialog, until level
			// select appears.
			DismissDialog();
			EngineHost.Run(1f);
		}
		PersistentData data = PersistentDataManager.GetData();
		Assert.NotNull(Play.Find<LevelSelectCanvas>());
		Assert.False(data.RewardsAreWaiting());
		// Campaign 1, difficulty 0, level 0, the prologue, is complete and level 1 is unlocked.
		Assert.True(data.CampaignLevelIsComplete(1, 0, 0));
		Assert.True(data.CampaignLevelIsUnlocked(1, 0, 1));
	}

	[Fact]
	public void EachCampaignLevelHoldsTheFinishedStructuresItsDialogsShowAndOnlyLevels5And8TheOutposts()
	{
		// The campaign's camera moves are read from a private static field by reflection.
		CameraMove[] moves = (CameraMove[])typeof(CameraMoveData).GetField("m_CampaignCameraMoves", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		// Runs from 0 through CAMPAIGN_NUM_LEVELS inclusive, so the prologue is checked too.
		for (int level = 0; level <= GlobalDefines.CAMPAIGN_NUM_LEVELS; level++)
		{
			StartLevel(level);
			foreach (CameraMove move in moves)
			{
				if (move.m_Level != level || move.m_TargetObjectName == null)
					continue;
				GameObject target = GameObject.Find(move.m_TargetObjectName);
				Assert.True(target != null, move.m_TargetObjectName + " in level " + level);
				StructureController structure = target.GetComponent<StructureController>();
				if (structure != null)
				{
					// A structure's object name must begin with the name of its StructureType
					// value, and it must already be in the Normal state.
					Assert.StartsWith(structure.GetStructureType().ToString(), target.name);
					Assert.Equal(StructureState.Normal, structure.GetState());
				}
			}
			// Outposts exist in levels 5 and 8 and in no other.
			Assert.Equal(level == 5 || level == 8, OutpostManager.GetNumOutposts() > 0);
		}
	}

	[Fact]
	public void TheIntroEndsOnItsOwnInThePrologue()
	{
		Play.Start("Intro");
		// 33 s is enough for the intro to end and load the prologue unaided.
		EngineHost.Run(33f);
		Assert.NotNull(Play.Find<LevelManager>());
		Assert.True(LevelManager.IsPrologue());
	}

	[Fact]
	public void ALevelFromLevelSelectShowsItsDialogHudAndMenusAndQuitCountsItNotWon()
	{
		StartFromLevelSelect();
		string screen = Commands.Screen();
		Assert.Contains("DialogText: \"Welcome to your new sector", screen);
		Assert.Contains("ObjectiveText: \"Destroy all enemy waves.\"", screen);
		Assert.Contains("PlayerCrystal: \"500\"", screen);
		Assert.Contains("StationHealth: slider 1", screen);

		Play.Do("click GameUIManager.OptionsButtonClicked");
		// The pause menu stops time; resuming restores a scale of 1.
		Assert.Equal(0f, Time.timeScale);
		Play.Do("click GameUIManager.PauseMenuOptionsClicked");
		Play.Do("click GameUIManager.HelpMenuClicked");
		screen = Commands.Screen();
		Assert.Contains("HelpGuidePanel:", screen);
		Assert.DoesNotContain("OptionsPanel:", screen);
		Play.Do("click GameUIManager.PauseMenuResumeClicked");
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("PauseMenuPanel:", Commands.Screen());

		// Each press of the time button steps the scale from 1 to 2, then 0.5, then back to 1.
		float[] speeds = { 2f, 0.5f, 1f };
		foreach (float speed in speeds)
		{
			Play.Do("click GameUIManager.TimeButtonClicked");
			Assert.Equal(speed, Time.timeScale);
		}

		Play.Do("click GameUIManager.OptionsButtonClicked");
		Play.Do("click GameUIManager.PauseMenuQuitClicked");
		// Quit leads to the battle report marked Failed, and the level stays incomplete in the
		// save.
		EngineHost.Run(3f);
		Assert.Contains("statusBlock/Text: \"Failed\"", Commands.Screen());
		Assert.False(PersistentDataManager.GetData().CampaignLevelIsComplete(1, (int)Difficulty.Normal, 1));
	}

	[Fact]
	public void CompletedObjectivesRunTheVictorySequenceAndAClickCountsTheLevel()
	{
		StartFromLevelSelect();
		GlobalDefines.DEBUG_QUICK_OBJECTIVES = true;
		try
		{
			DismissDialog();
			// With quick objectives, 6 s of play bring another dialog, which must also be
			// dismissed before the victory sequence runs.
			EngineHost.Run(6f);
			Assert.True(DialogManager.IsDialogInProgress());
			DismissDialog();
			// The sequence runs at half speed: 9 s of game time.
			EngineHost.Run(19f);
		}
		finally
		{
			GlobalDefines.DEBUG_QUICK_OBJECTIVES = false;
		}
		// The fly-by ends out past the level's starting distance, and the station has warped out.
		Assert.True(Camera.main.transform.position.z < -50f);
		Assert.True(GameObject.Find("SpaceStation").GetComponent<StructureSpaceStationController>().IsWarped());
		Assert.Contains("VictoryPanel:", Commands.Screen());

		// A tap at the screen centre leaves the victory panel.
		Click();
		EngineHost.Run(3f);
		Assert.Contains("statusBlock/Text: \"Success\"", Commands.Screen());
		Assert.True(PersistentDataManager.GetData().CampaignLevelIsComplete(1, (int)Difficulty.Normal, 1));
	}

	[Fact]
	public void TheStationDestroyedShowsGameOverAfterTwoSecondsAndAClickLeaves()
	{
		StartFromLevelSelect();
		// A million damage destroys the station outright.
		GameObject.Find("SpaceStation").GetComponent<Health>().ChangeHealth(-1000000f);
		// The station is gone by 2.1 s; the game over panel is absent at 3.6 s and present by 4.6
		// s.
		EngineHost.Run(2.1f);
		Assert.Null(GameObject.Find("SpaceStation"));
		EngineHost.Run(1.5f);
		Assert.DoesNotContain("GameOverPanel:", Commands.Screen());
		EngineHost.Run(1f);
		Assert.Contains("GameOverPanel:", Commands.Screen());

		Click();
		EngineHost.Run(3f);
		Assert.NotNull(Play.Find<FrontendManager>());
		Assert.Contains("statusBlock/Text: \"Failed\"", Commands.Screen());
	}

	[Fact]
	public void LosingEveryOutpostFailsTheProtectObjectiveOnceItsDialogIsRead()
	{
		StartLevel(8);
		DismissDialog();
		foreach (FriendlyOutpostController outpost in Object.FindObjectsOfType<FriendlyOutpostController>())
			outpost.GetComponent<Health>().ChangeHealth(-1000000f);
		EngineHost.Run(4f);
		// Losing the outposts shows this dialog first; game over waits until it is dismissed and
		// then follows within 2.5 s.
		Assert.Contains(TextDataManager.GetText("Dlg_C1L8_5"), Commands.Screen());
		Assert.DoesNotContain("GameOverPanel:", Commands.Screen());

		DismissDialog();
		EngineHost.Run(2.5f);
		Assert.Contains("GameOverPanel:", Commands.Screen());
	}

	[Fact]
	public void DraggingMovesTheCameraAndTheReturnButtonBringsItBackToTheStation()
	{
		StartLevel(1);
		DismissDialog();
		EngineHost.Run(2f);
		Vector3 start = Camera.main.transform.position;
		// Dragging 160 pixels to the right moves the camera left by more than one unit.
		Play.Do("pointer 640 360 down");
		Play.Do("pointer 800 360");
		Play.Do("pointer 800 360 up");
		Assert.True(Camera.main.transform.position.x < start.x - 1f);

		Play.Do("click GameUIManager.SpaceStationReturnClicked");
		EngineHost.Run(2f);
		Vector3 station = GameObject.Find("SpaceStation").transform.position;
		// Compared to two decimal places, as the return move must settle on the station.
		Assert.Equal(station.x, Camera.main.transform.position.x, 2);
		Assert.Equal(station.y, Camera.main.transform.position.y, 2);
	}

	////////////////////////////////////////////////////////////////////////////

	/// <summary>A player who has won the prologue presses Play on level 1.</summary>
	static void StartFromLevelSelect()
	{
		Play.Start();
		PersistentData data = PersistentDataManager.GetData();
		data.SelectedLevelSet(0);
		data.CampaignLevelSetCurrentComplete();
		data.SelectedLevelSet(1);
		Play.Do("click MainMenuCanvas.ClickedCampaignBtn");
		Play.Do("click LevelSelectCanvas.ClickedLevelStartBtn");
		EngineHost.Run(3f);
		Assert.NotNull(Play.Find<LevelManager>());
	}

	/// <summary>The level chosen as level select chooses it, then its scene.</summary>
	static void StartLevel(int level)
	{
		Play.Start();
		PersistentData data = PersistentDataManager.GetData();
		data.SelectedGameModeSet(GameMode.Campaign);
		data.SelectedLevelSet(level);
		// The level is set in the definition manager as well as the save, before the scene loads.
		LevelDefinitionManager.SetLevel(1, level, GameMode.Campaign);
		EngineHost.LoadScene(GlobalDefines.LEVEL_SCENE_NAME);
		EngineHost.Run(1f);
	}

	static void DismissDialog()
	{
		while (DialogManager.IsDialogInProgress())
			Play.Do("click GameUIManager.DialogClicked");
	}

	static void Click()
	{
		// A tap at (640, 360), the centre these tests use.
		Play.Do("pointer 640 360 down");
		Play.Do("pointer 640 360 up");
	}
}
