/*
 * Builds, upgrades and sells structures in a real level, driven by pointer events on the build bar
 * and taps on world points. It also checks that miners and carriers move crystal, how the power
 * split works, station abilities paid with gems, and the shipyard. StartLevel loads level 12 with
 * every structure owned, 30 gems, 500 crystal at the start and a BuildMiners quest in the first
 * slot. ButtonX, Drag and Tap turn build bar indices and world points into pointer commands; world
 * points go through Camera.main. The constants are build bar indices and a free point beside an
 * asteroid; the tests depend on the level's layout around them.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Structures and the crystal economy.</summary>
public class StructureTests
{
	/// <summary>
	/// Indices of the build bar buttons, turned into screen x by ButtonX.
	/// </summary>
	const int MINER = 1, LASER = 2, SHIPYARD = 7;
	static readonly Vector3 BY_ROCK = new Vector3(-10f, -5f, 0f);	// beside level 12's asteroid at (-12, -7)

	[Fact]
	public void DraggingABuildButtonOutBuildsTheStructure()
	{
		PersistentData data = StartLevel();
		Play.Do("trigger BuildButton" + MINER + " PointerEnter");
		EngineHost.Run(1f);
		// Hovering over the Miner button for a second shows its short tooltip.
		Assert.Contains("ToolTipPanel/TooltipText: \"" + MultiLanguageManager.GetString("TT_MinerShortDesc") + "\"", Commands.Screen());
		Drag(MINER, BY_ROCK);
		// The Miner costs 100 of the 500 crystal, leaving 400.
		Assert.Equal(400f, PlayerManager.GetCrystal());
		StructureController miner = Play.Find<Miner>().GetComponent<StructureController>();
		Assert.Equal(StructureState.Building, miner.GetState());
		// Ten seconds is enough for the build to finish; the finished Miner counts 1 toward the
		// BuildMiners quest.
		EngineHost.Run(10f);
		Assert.Equal(StructureState.Normal, miner.GetState());
		Assert.Equal(1, data.DailyQuestGetData()[0].m_Progress);
	}

	[Fact]
	public void ABuildNeedsADragFreeSpaceAndTheCrystal()
	{
		StartLevel();
		Play.Do("pointer " + ButtonX(MINER) + " 30 down");
		Play.Do("pointer " + ButtonX(MINER) + " 30 up");
		// A press and release without a drag builds nothing and shows the click error.
		Assert.Contains("ErrorText: \"" + MultiLanguageManager.GetString("BuildClickError") + "\"", Commands.Screen());
		// Dropping on the station builds nothing and takes no crystal.
		Drag(MINER, Vector3.zero);	// onto the station
		Assert.Null(Play.Find<Miner>());
		Assert.Equal(500f, PlayerManager.GetCrystal());

		// With 50 crystal left, the Miner's 100 can't be paid: the button isn't highlighted and
		// the drag builds nothing.
		PlayerManager.RemoveCrystal(450f);
		Play.Do("pointer " + ButtonX(MINER) + " 30 down");
		Assert.DoesNotContain("BuildButton1/Highlight", Commands.Screen());
		Drag(MINER, BY_ROCK);
		Assert.Null(Play.Find<Miner>());
	}

	[Fact]
	public void UpgradesTakeTheirPriceUpToTheMaximumAndSellPaysBack()
	{
		StartLevel();
		Drag(MINER, BY_ROCK);
		StructureController miner = Play.Find<Miner>().GetComponent<StructureController>();
		EngineHost.Run(10f);
		float crystal = PlayerManager.GetCrystal();
		Tap(BY_ROCK);
		// The first upgrade costs 80. The two upgrades cost 200 in all, so the second costs 120.
		Assert.Contains("UpgradePrice: \"80\"", Commands.Screen());
		Play.Do("click GameUIManager.SelectedObjectPanelUpgradeButtonClicked");
		Tap(BY_ROCK);
		Play.Do("click GameUIManager.SelectedObjectPanelUpgradeButtonClicked");
		Assert.Equal(2, miner.GetCurrentUpgradeLevel());
		Assert.Equal(crystal - 200f, PlayerManager.GetCrystal(), 0);

		Tap(BY_ROCK);
		string screen = Commands.Screen();
		Assert.DoesNotContain("UpgradeButton", screen);
		// At the top level the upgrade button is gone. The sell price is 225, against 300 spent in
		// all (100 + 80 + 120).
		Assert.Contains("SellPrice: \"225\"", screen);
		crystal = PlayerManager.GetCrystal();
		Play.Do("click GameUIManager.SelectedObjectPanelSellButtonClicked");
		// Unity's == says a destroyed object is null, so this shows the Miner was destroyed.
		Assert.True(miner == null);
		Assert.Equal(crystal + 225f, PlayerManager.GetCrystal(), 0);
	}

	[Fact]
	public void AMinerFillsTheCrystalUntilItsAsteroidIsMinedOut()
	{
		StartLevel();
		Drag(MINER, BY_ROCK);
		Miner miner = Play.Find<Miner>();
		EngineHost.Run(10f);
		Tap(BY_ROCK);
		float crystal = PlayerManager.GetCrystal(), load = miner.GetLoad();
		// After ten seconds the Miner holds more than 1 crystal.
		Assert.True(load > 1f);
		Play.Do("click GameUIManager.SelectedObjectPanelCallCarrierClicked");
		CrystalCarrier carrier = Play.Find<CrystalCarrier>();	// from the station, 11 units away
		Assert.NotNull(carrier);
		// Calling a carrier doesn't pay at once; the crystal arrives with the carrier.
		Assert.Equal(crystal, PlayerManager.GetCrystal());
		EngineHost.Run(4f);
		Assert.True(carrier == null);
		// Within 4 seconds the carrier is gone and at least the load has been added.
		Assert.True(PlayerManager.GetCrystal() >= crystal + load);

		EngineHost.Run(20f);	// carriers from the station bring the loads home
		// Twenty more seconds bring in more than 40 further crystal.
		Assert.True(PlayerManager.GetCrystal() > crystal + load + 40f);

		int asteroids = AsteroidManager.GetAsteroidsRemaining();
		CrystalStore rock = NearestRock(BY_ROCK);
		// Leaving the rock 1 crystal lets it be mined out within 2 seconds; it is then destroyed,
		// the asteroid count falls by one and the finished-miner count shows 1.
		rock.m_Crystal = 1f;	// nearly mined out
		EngineHost.Run(2f);
		Assert.True(rock == null);
		Assert.Equal(asteroids - 1, AsteroidManager.GetAsteroidsRemaining());
		Assert.Contains("FinishedMiners: \"1\"", Commands.Screen());
	}

	[Fact]
	public void ThePowerSplitsDriveConstructionAndMining()
	{
		StartLevel();
		Drag(MINER, BY_ROCK);
		Miner miner = Play.Find<Miner>();
		EngineHost.Run(10f);
		// The button sets mining power from 100% to 0%, so the load holds still over 3 seconds.
		Play.Do("click GameUIManager.MinerPanelActiveMinersPressed");	// 100% -> 0%
		float load = miner.GetLoad();
		EngineHost.Run(3f);
		Assert.Equal(load, miner.GetLoad());

		// With construction power at 0%, a laser is still building after the 10 seconds that were
		// enough for the Miner at full power.
		Play.Do("click GameUIManager.ConstructionPercentagePressed");	// 100% -> 0%
		Drag(LASER, new Vector3(-6f, -6f, 0f));
		EngineHost.Run(10f);
		StructureController laser = null;
		// The laser is found by its structure type among all structure controllers.
		foreach (StructureController s in UnityEngine.Object.FindObjectsOfType<StructureController>())
			if (s.GetStructureType() == StructureType.LaserTurret)
				laser = s;
		Assert.Equal(StructureState.Building, laser.GetState());
	}

	[Fact]
	public void StationAbilitiesTakeTheirPowerAndGems()
	{
		PersistentData data = StartLevel();
		StructureSpaceStationController station = StructureManager.GetSpaceStation();
		Tap(Vector3.zero);
		Play.Do("click GameUIManager.SpaceStationPanelNovaClicked");
		// Nova drops the station's power coefficient to 0.2, checked to 1 decimal place; with the
		// power spent, neither EMP nor Nova can be pressed.
		Assert.Equal(0.2f, StructureManager.SpaceStationGetPowerCoef(), 1);
		Tap(Vector3.zero);
		Assert.False(Commands.Execute("click GameUIManager.SpaceStationPanelEMPClicked"));
		Assert.False(Commands.Execute("click GameUIManager.SpaceStationPanelNovaClicked"));

		float speed = station.m_PowerGenerator.GetPowerGenSpeed();
		// Each boost needs its confirm panel first. The energy boost takes 5 of the 30 gems and
		// triples the power generation speed.
		Play.Do("click GameUIManager.ConfirmBoostPanel");
		Play.Do("click GameUIManager.SpaceStationPanelBoostEnergyChargeClicked");
		Assert.Equal(25, data.SpaceGemsGet());
		Assert.Equal(speed * 3f, station.m_PowerGenerator.GetPowerGenSpeed());
		Play.Do("click GameUIManager.ConfirmBoostShieldPanel");
		// The shield boost takes 20 more, leaving 5, and makes the station invulnerable; a second
		// shield can't be bought with 5 gems.
		Play.Do("click GameUIManager.SpaceStationPanelBoostShieldClicked");
		Assert.Equal(5, data.SpaceGemsGet());
		Assert.True(station.m_Health.IsInvulnerable());
		Play.Do("click GameUIManager.ConfirmBoostShieldPanel");
		Assert.False(Commands.Execute("click GameUIManager.SpaceStationPanelBoostShieldClicked"));
	}

	[Fact]
	public void TheShipyardBuildsFightersAndAGemPickupIsCollected()
	{
		StartLevel();
		Drag(SHIPYARD, BY_ROCK);
		EngineHost.Run(10f);
		Tap(BY_ROCK);
		float crystal = PlayerManager.GetCrystal();
		Play.Do("click GameUIManager.ShipyardPanelBuildFighterClicked");
		Play.Do("click GameUIManager.ShipyardPanelUnitBehaviourButtonClicked");
		string screen = Commands.Screen();
		// One fighter of 4 costs 40 crystal, and the behaviour button sets it to attack.
		Assert.Contains("NumFighters: \"1/4\"", screen);
		Assert.Contains("UnitBehaviour: \"" + MultiLanguageManager.GetString("Title_UnitBehaviourAttack") + "\"", screen);
		Assert.Equal(crystal - 40f, PlayerManager.GetCrystal(), 0);

		FXManager.SpawnSpaceGemPickup(new Vector3(-5f, 5f, 0f));	// an enemy's drop
		// Tapping the spawned gem pickup collects it.
		Tap(new Vector3(-5f, 5f, 0f));
		Assert.Equal(1, PlayerManager.GetSpaceGemsCollected());

		// A fighter, no structure, on the plain panel: its stats button opens the info panel without a fault.
		EngineHost.Run(3f);
		// Everything logged while the fighter is tapped and its info panel opened must hold no
		// exception.
		Assert.DoesNotContain("Exception", Play.Logged(() =>
		{
			Tap(Play.Find<FighterController>().transform.position);
			Play.Do("click GameUIManager.StructureInfoPanel");
			EngineHost.Run(0.5f);
		}));
	}

	////////////////////////////////////////////////////////////////////////////

	/// <summary>Level 12 (no structures of its own) with every structure on the build bar, 30 gems and a BuildMiners quest.</summary>
	static PersistentData StartLevel()
	{
		// The game starts in the Level scene and the save is edited; the scene is then loaded
		// again so it reads the edited save.
		Play.Start("Level");
		PersistentData data = PersistentDataManager.GetData();
		// The structure types from PowerNode through BeamTurret are taken as one range of the enum
		// and all bought.
		for (int i = (int)StructureType.PowerNode; i <= (int)StructureType.BeamTurret; i++)
			data.StructureSetPurchased((StructureType)i);
		data.StationAbilitySetPurchased(StationAbilityType.Nova);
		data.SelectedLevelSet(12);	// past the tutorial levels that hide the power and boost buttons
		LevelDefinitionManager.SetLevel(1, 12, GameMode.Campaign);
		data.SpaceGemsAdd(30);
		// The first quest slot is set by hand, so the Miner test can count its progress from 0.
		data.DailyQuestGetData()[0].m_Type = DailyQuestType.BuildMiners;
		data.DailyQuestGetData()[0].m_Progress = 0;
		EngineHost.LoadScene("Level");
		EngineHost.Run(1f);
		return data;
	}

	static int ButtonX(int button)
	{
		// Buttons are 68 apart from x = 50, so the Miner (1) is at 118 and the shipyard (7) at
		// 526; all presses are at y 30.
		return 50 + 68 * button;
	}

	/// <summary>Presses build bar button n, drags out over the world point and lets go.</summary>
	static void Drag(int button, Vector3 world)
	{
		// The world point goes through the main camera to the screen point; the drag moves to it
		// and lets go there.
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		Play.Do("pointer " + ButtonX(button) + " 30 down");
		Play.Do("pointer " + (int)p.x + " " + (int)p.y);
		Play.Do("pointer " + (int)p.x + " " + (int)p.y + " up");
	}

	static void Tap(Vector3 world)
	{
		// A press and release at one point, with no movement between, counts as a tap.
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		Play.Do("pointer " + (int)p.x + " " + (int)p.y + " down");
		Play.Do("pointer " + (int)p.x + " " + (int)p.y + " up");
	}

	static CrystalStore NearestRock(Vector3 pos)
	{
		// Finds the closest rock by squared distance. On a tie the first rock found is kept, and
		// with no rocks the result is null.
		CrystalStore best = null;
		foreach (CrystalStore rock in UnityEngine.Object.FindObjectsOfType<CrystalStore>())
			if (best == null || (rock.transform.position - pos).sqrMagnitude < (best.transform.position - pos).sqrMagnitude)
				best = rock;
		return best;
	}
}
