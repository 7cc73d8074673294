// The Level scene (and Online1, the Level scene in Online mode), built the way the scene file holds it:
// the global managers, the level's managers with their prefabs, the camera, the environment, the
// space station and the level's own objects (outposts among them), and the HUD canvas (GameUICanvas) with its panels and wiring.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Level scene in code, in the same order and with the same names its scene file uses.
/// Other code finds several of these objects by the name given here: "BackgroundAsteroids",
/// "BackgroundSpace", "CloseButton" and the level objects' names. Renaming any of them means
/// changing the lookup too.
/// </summary>
public static class LevelScene
{
	/// <summary>
	/// Builds the plain Level scene. "Level1" is used only when no level definition is current yet,
	/// so a level chosen before the scene loads still wins.
	/// </summary>
	public static void Build()
	{
		BuildScene("Level1");
	}

	/// <summary>
	/// Online1: the same scene, whose test level is the online one; OpponentManager rebuilds the
	/// sector owner's base in Online mode.
	/// </summary>
	public static void BuildOnline()
	{
		// Same build as Build. Only the fallback level name passed to LevelManager and
		// BuildLevelObjects differs.
		BuildScene("Online1");
	}

	////////////////////////////////////////////////////////////////////////////

	static void BuildScene(string testLevelName)
	{
		// The global managers prefab every scene carries, so the scene also plays on its own; a
		// copy that finds them already kept from an earlier scene removes itself.
		FrontendScene.BuildGlobalManagers();

		// Prefabs
		LevelPrefabs.Shots shots = LevelPrefabs.BuildShots();
		// The carrier and fighter prefabs must exist before the structure prefabs, which take both
		// along with the shared shots. The same shots are also handed to the enemies, the
		// opponent's laser defense and the station.
		GameObject carrier = LevelPrefabs.BuildCarrierPrefab();
		GameObject fighter = LevelPrefabs.BuildFighterPrefab(shots);
		// One array serves three users. BuildLevelObjects looks prefabs up in it by name. The HUD
		// uses it for the build bar's objects and icons. Nothing here copies or reorders it, so
		// all three see the same prefabs.
		GameObject[] structures = LevelPrefabs.BuildStructurePrefabs(shots, fighter, carrier);

		// Managers
		LevelManager levelManager = SceneKit.Obj("LevelManager").AddComponent<LevelManager>();
		// The loading screen prefab comes from SceneKit. The meaning of the true argument is
		// SceneKit's.
		levelManager.m_LoadingScreenPrefab = SceneKit.LoadingScreen(true);
		// The same name goes to BuildLevelObjects below, so LevelManager and the level objects
		// share one fallback level.
		levelManager.m_TestLevelName = testLevelName;

		// These managers get no settings here. They are added only so they exist in the scene.
		SceneKit.Obj("PlayerManager").AddComponent<PlayerManager>();
		// Kept in a local because its transform becomes the parent of the structures placed by
		// BuildLevelObjects.
		StructureManager structureManager = SceneKit.Obj("StructureManager").AddComponent<StructureManager>();
		SceneKit.Obj("ObjectPoolManager").AddComponent<ObjectPoolManager>();
		SceneKit.Obj("ObjectCacheManager").AddComponent<ObjectCacheManager>();
		SceneKit.Obj("ObjectiveManager").AddComponent<ObjectiveManager>();
		SceneKit.Obj("DialogManager").AddComponent<DialogManager>();

		FXManager fx = SceneKit.Obj("FXManager").AddComponent<FXManager>();
		// LevelPrefabs fills the FX manager's effect prefabs. Nothing else here touches them.
		LevelPrefabs.FillFX(fx);

		AudioManager audio = SceneKit.Obj("AudioManager").AddComponent<AudioManager>();
		// The managed clips come from LevelPrefabs. The two music clips below are built here under
		// their own names.
		audio.m_ManagedSFXClips = LevelPrefabs.BuildManagedSFXClips();
		audio.m_GameOverMusicClip = new AudioClip("GameOverMusic", 20f);
		audio.m_VictoryMusicClip = new AudioClip("VictoryMusic", 20f);

		AsteroidManager asteroids = SceneKit.Obj("AsteroidManager").AddComponent<AsteroidManager>();
		// The asteroid manager gets only its prefab. Nothing here places any asteroids in the
		// level.
		asteroids.m_AsteroidPrefab = LevelPrefabs.BuildAsteroidPrefab();

		EnemyManager enemies = SceneKit.Obj("EnemyManager").AddComponent<EnemyManager>();
		// Enemy prefabs are built with the shared shots, like the structures, so enemy and player
		// shots come from one set.
		enemies.m_EnemyPrefabs = LevelPrefabs.BuildEnemyPrefabs(shots);

		OpponentManager opponent = SceneKit.Obj("OpponentManager").AddComponent<OpponentManager>();
		// OpponentManager gets the base and laser-defense prefabs. Per the summary above, it uses
		// them to rebuild the sector owner's base in Online mode.
		opponent.m_OpponentBasePrefab = LevelPrefabs.BuildOpponentBasePrefab();
		opponent.m_OpponentLaserDefensePrefab = LevelPrefabs.BuildOpponentLaserDefensePrefab(shots);

		// Camera and environment
		GameObject camera = BuildCamera();
		// Must run after BuildCamera. BuildEnvironment reads the camera's Skybox component, which
		// exists only once BuildCamera has added it.
		GameObject environment = BuildEnvironment(camera);

		// World
		LevelPrefabs.BuildStation(shots, carrier);
		// Runs after the managers are created, because placed structures are parented under the
		// StructureManager's transform.
		BuildLevelObjects(testLevelName, structures, structureManager.transform);

		// HUD
		BuildHUD(structures, environment);
		// Added last. The HUD's buttons, sliders and toggles only get pointer input while an
		// EventSystem is in the scene.
		SceneKit.EventSystem();
	}

	////////////////////////////////////////////////////////////////////////////
	//// The level's own objects
	////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// An object a campaign level's scene holds from its start, under the name CameraMoveData
	/// looks up: a Level scene structure prefab's name (a finished structure of the player's),
	/// FriendlyOutpost, or OpponentBase (the enemy station's model, a marker that takes no part in
	/// the fight).
	/// </summary>
	class LevelObject
	{
		/// <summary>
		/// Compared with the current definition's m_LevelIndex. Several rows may share a level, and
		/// all of them are placed.
		/// </summary>
		public int m_Level;
		/// <summary>
		/// The name the built object ends up with, set after building. Two different levels may
		/// reuse the same name.
		/// </summary>
		public string m_Name;
		/// <summary>
		/// Picks how the object is built. "FriendlyOutpost" and "OpponentBase" are special cases.
		/// Any other value must equal the name of one of the structure prefabs.
		/// </summary>
		public string m_What;
		/// <summary>
		/// A world position. It is assigned after any parenting, so a parent's transform does not
		/// shift it.
		/// </summary>
		public Vector3 m_Position;

		/// <summary>
		/// Only x and y are taken, and z is always 0. Every level object therefore lies on the
		/// plane the camera looks at from z = -40.
		/// </summary>
		public LevelObject(int level, string name, string what, float x, float y)
		{
			m_Level = level;
			m_Name = name;
			m_What = what;
			m_Position = new Vector3(x, y, 0f);
		}
	}

	/// <summary>
	/// Campaign 1's objects by level: each level shows the structure that winning it unlocks,
	/// within reach of the station's power node; the enemy station stands where the level's first
	/// waves come in from; levels 5 and 8 have the outposts.
	/// </summary>
	static readonly LevelObject[] m_LevelObjects =
	{
		new LevelObject(0,  "RailgunTurretObjective", "RailgunTurret", -4f, 3f),
		new LevelObject(1,  "MinerObjective", "Miner", -7f, 3f),
		new LevelObject(2,  "LaserTurretObjective2", "LaserTurret", -4f, 6f),
		new LevelObject(3,  "ShipyardObjective", "Shipyard", 6f, 6f),
		new LevelObject(4,  "RepairStationObjective", "RepairStation", -6f, 5f),
		new LevelObject(5,  "FriendlyOutpostObjective", "FriendlyOutpost", -24f, -14f),
		new LevelObject(5,  "FriendlyOutpost2", "FriendlyOutpost", 26f, 14f),
		new LevelObject(6,  "MissileTurretObjective", "MissileTurret", -5f, 6f),
		new LevelObject(7,  "InterceptorTurretObjective1", "InterceptorTurret", 6f, 5f),
		new LevelObject(7,  "InterceptorTurretObjective2", "InterceptorTurret", -6f, -5f),
		new LevelObject(8,  "FriendlyOutpostObjective", "FriendlyOutpost", -24f, -14f),
		new LevelObject(8,  "FriendlyOutpost2", "FriendlyOutpost", 26f, 14f),
		new LevelObject(9,  "EnemyStationObjective", "OpponentBase", 59f, -10f),
		new LevelObject(9,  "PowerGeneratorObjective1", "PowerGenerator", 5f, -6f),
		new LevelObject(10, "RefineryObjective", "Refinery", -6f, -5f),
		new LevelObject(11, "BeamTurretObjective", "BeamTurret", 5f, -5f),
		new LevelObject(13, "EnemyStationObjective", "OpponentBase", -30f, 52f),
		new LevelObject(14, "RailgunTurretObjective", "RailgunTurret", 5f, 6f),
	};

	/// <summary>
	/// Places the objects of the level chosen (or of the scene's test level).
	/// </summary>
	static void BuildLevelObjects(string testLevelName, GameObject[] structures, Transform structureParent)
	{
		// A null definition means the scene was opened on its own. The test level is then
		// selected, so the objects, LevelManager and anything else reading the current definition
		// agree on one level.
		if (LevelDefinitionManager.GetCurrentLevelDefinition() == null)
		{
			LevelDefinitionManager.SetLevel(testLevelName);
		}
		// Read again after SetLevel. It can still be null if the name selects nothing, and the
		// check below then places no objects.
		LevelDefinition level = LevelDefinitionManager.GetCurrentLevelDefinition();
		// Only campaign 1 has objects in the table. Other campaigns, other modes and a missing
		// definition leave the level empty of them.
		if (level == null || level.m_GameMode != GameMode.Campaign || level.m_CampaignIndex != 1)
		{
			return;
		}
		// The whole table is scanned for each build. For example, level 5 matches two rows and
		// gets outposts at (-24, -14) and (26, 14), while level 12 matches none and gets nothing.
		foreach (LevelObject obj in m_LevelObjects)
		{
			if (obj.m_Level != level.m_LevelIndex)
			{
				continue;
			}
			GameObject go;
			// String comparison against the two special names. Everything else falls through to
			// the structure prefabs.
			if (obj.m_What == "FriendlyOutpost")
			{
				// The outpost object comes ready-made from LevelPrefabs. Unlike structures, it is
				// not parented under the StructureManager here.
				go = LevelPrefabs.Outpost();
			}
			else if (obj.m_What == "OpponentBase")
			{
				// The enemy station is a bare object carrying only its model, named for m_What
				// until the rename below. As the summary says, it takes no part in the fight.
				go = SceneKit.Obj(obj.m_What);
				LevelPrefabs.Model(go.transform, obj.m_What);
			}
			else
			{
				// Array.Find returns null when no prefab is named m_What, and Unity's Instantiate
				// rejects a null original. Every structure row must therefore name an existing
				// prefab exactly.
				go = Object.Instantiate(System.Array.Find(structures, s => s.name == obj.m_What));
				// Structures live under the StructureManager. Outposts and the enemy station keep
				// whatever parent they were created with.
				go.transform.SetParent(structureParent);
			}
			// Replaces the "(Clone)" name Instantiate gives and the type name used above. This is
			// the name CameraMoveData looks up, per the class summary.
			go.name = obj.m_Name;
			// Set after SetParent, and since position is world-space, the result is the table's
			// coordinates whatever the parent's transform is.
			go.transform.position = obj.m_Position;
		}
	}

	////////////////////////////////////////////////////////////////////////////
	//// Camera and environment
	////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// The main camera, 40 units in front of the z = 0 plane looking along +z, with its extra EMP
	/// camera and the skybox.
	/// </summary>
	static GameObject BuildCamera()
	{
		// The "MainCamera" tag is what Unity's Camera.main looks for.
		GameObject go = SceneKit.Obj("Main Camera");
		go.tag = "MainCamera";
		// At 40 units from the z = 0 plane with a 60° vertical field of view, the visible height
		// of that plane is 2 × 40 × tan 30° ≈ 46.2 units.
		go.transform.position = new Vector3(0f, 0f, -40f);
		Camera cam = go.AddComponent<Camera>();
		cam.fieldOfView = 60f;
		cam.nearClipPlane = 0.3f;
		// The far plane at 1000 keeps the planet in view: at z = 80 it is 120 units from the
		// camera, well inside the range.
		cam.farClipPlane = 1000f;
		// The only AudioListener built here, so all scene audio is heard from the camera.
		go.AddComponent<AudioListener>();
		// Added empty. EnvironmentVariationManager receives this same component as its background
		// skybox.
		go.AddComponent<Skybox>();

		// A child of the main camera, so it follows the controller's camera moves without its own
		// transform being set.
		GameObject emp = SceneKit.Obj("EMPCamera", go.transform);
		Camera empCam = emp.AddComponent<Camera>();
		empCam.fieldOfView = 60f;
		// Depth 1 makes Unity draw it after any camera with a lower depth, so its image lies over
		// the main camera's.
		empCam.depth = 1f;

		GameCameraController controller = go.AddComponent<GameCameraController>();
		// The controller is handed the EMP camera directly instead of searching for it.
		controller.m_EMPCamera = empCam;
		return go;
	}

	/// <summary>
	/// The backdrop: planet, clouds, atmosphere, nebulae and the background layers, tinted by
	/// EnvironmentVariationManager.
	/// </summary>
	static GameObject BuildEnvironment(GameObject camera)
	{
		GameObject root = SceneKit.Obj("Environment");
		// Lives on the environment root. The child transforms and the camera's skybox are handed
		// to it at the end.
		EnvironmentVariationManager variation = root.AddComponent<EnvironmentVariationManager>();

		GameObject planet = SceneKit.Obj("Planet", root.transform);
		// Placed 80 units behind the play plane. The clouds and atmosphere are its children, so
		// they move with it.
		planet.transform.position = new Vector3(30f, -20f, 80f);
		planet.AddComponent<MeshRenderer>().sharedMaterial = LevelPrefabs.PlaceholderMaterial("Planet");
		GameObject clouds = SceneKit.Obj("PlanetClouds", planet.transform);
		clouds.AddComponent<MeshRenderer>().sharedMaterial = LevelPrefabs.PlaceholderMaterial("PlanetClouds");
		GameObject atmosphere = SceneKit.Obj("Atmosphere", planet.transform);
		atmosphere.AddComponent<MeshRenderer>().sharedMaterial = LevelPrefabs.PlaceholderMaterial("Atmosphere");

		// The name "BackgroundSpace" is looked up by BuildDebugPanel through Transform.Find. Both
		// names must stay in step.
		GameObject space = SceneKit.Obj("BackgroundSpace", root.transform);
		// Exactly three nebulae, named Nebula1 to Nebula3 because i counts from 0. The same array
		// is given to the variation manager.
		Transform[] nebulae = new Transform[3];
		for (int i = 0; i < nebulae.Length; i++)
		{
			GameObject nebula = SceneKit.Obj("Nebula" + (i + 1), space.transform);
			nebula.AddComponent<MeshRenderer>().sharedMaterial = LevelPrefabs.PlaceholderMaterial("Nebula");
			nebulae[i] = nebula.transform;
		}
		// Looked up by name in BuildDebugPanel. It is a direct child of the root, which is where
		// that Find searches.
		GameObject bgAsteroids = SceneKit.Obj("BackgroundAsteroids", root.transform);
		bgAsteroids.AddComponent<MeshRenderer>().sharedMaterial = LevelPrefabs.PlaceholderMaterial("BackgroundAsteroids");

		variation.m_Planet = planet.transform;
		variation.m_PlanetClouds = clouds.transform;
		variation.m_Atmosphere = atmosphere.transform;
		variation.m_Nebulae = nebulae;
		// Requires the camera built by BuildCamera. GetComponent returns null on a camera without
		// a Skybox.
		variation.m_BackgroundSkybox = camera.GetComponent<Skybox>();
		return root;
	}

	////////////////////////////////////////////////////////////////////////////
	//// HUD
	////////////////////////////////////////////////////////////////////////////

	static RectTransform Place(GameObject go, float ax, float ay, float x, float y, float w, float h)
	{
		// Only packs the six floats into an anchor, a position and a size for LevelPrefabs.Place,
		// and returns the RectTransform it gives back.
		return LevelPrefabs.Place(go, new Vector2(ax, ay), new Vector2(x, y), new Vector2(w, h));
	}

	/// <summary>
	/// The selection panels share one place at the left edge; GameUIManager also pins their
	/// anchors to the selected object's point on screen.
	/// </summary>
	static void SelectionPanel(GameObject panel)
	{
		// All four selection panels land on the same rectangle: anchor (0, 0.5), offset (10, -20),
		// 220 × 200.
		Place(panel, 0f, 0.5f, 10f, -20f, 220f, 200f);
	}

	/// <summary>
	/// GameUICanvas: GameUIManager and every panel, text and control it uses, wired to its
	/// handlers.
	/// </summary>
	static void BuildHUD(GameObject[] structures, GameObject environment)
	{
		// Every HUD object below is created under this canvas. LevelPrefabs.FillRest at the end
		// relies on that.
		GameObject canvas = SceneKit.Canvas("GameUICanvas");
		// GameUIManager sits on the canvas itself. Most of what follows is filling its fields and
		// naming its methods as button handlers.
		GameUIManager ui = canvas.AddComponent<GameUIManager>();
		Transform root = canvas.transform;

		// Spawned world UI (bars, arrows) stretches over the screen.
		GameObject worldUI = SceneKit.UI("SpawnedWorldUI", root);
		// Stretched over the whole canvas, so bars and arrows spawned under it can be positioned
		// anywhere on screen.
		LevelPrefabs.Stretch(worldUI);
		ui.m_SpawnedWorldUIParent = worldUI.transform;

		// Prefabs and art
		ui.m_BuildBarObjects = structures;
		// The icons are made from the same structures array the build bar holds, so bar objects
		// and icons come from one source.
		ui.m_BuildBarImage = LevelPrefabs.BuildStructureIcons(structures);
		ui.m_BuildBarButtonPrefab = LevelPrefabs.BuildBuildButtonPrefab();
		ui.m_UIArrowPrefab = LevelPrefabs.BuildUIArrowPrefab();
		// The three bars come from one builder and differ only in their name and flag. The flag's
		// meaning is LevelPrefabs'.
		ui.m_UIBarPrefab = LevelPrefabs.BuildUIBarPrefab("UIBar", true);
		ui.m_UIBarTimerPrefab = LevelPrefabs.BuildUIBarPrefab("UIBarTimer", false);
		ui.m_UIBarResourcePrefab = LevelPrefabs.BuildUIBarPrefab("UIBarResource", false);
		ui.m_EnemyImage = LevelPrefabs.BuildEnemyIcons();

		// Build bar
		GameObject buildPanel = SceneKit.Image("BuildPanel", root).gameObject;
		ui.m_BuildPanel = buildPanel;
		// The bar grows with its buttons, which line up from its left edge (the screen's).
		Place(buildPanel, 0f, 0f, -12f, 0f, 24f, 64f);
		// The frame is a child of the build panel, so it moves and sizes with it.
		ui.m_BuildPanelFrame = SceneKit.Image("Frame", buildPanel.transform, "ui_buildPanelFrame").transform;

		// Selection panels
		ui.m_SelectedObjectPanel = BuildSelectedObjectPanel(ui, root);
		ui.m_SpaceStationPanel = BuildSpaceStationPanel(ui, root);
		ui.m_ShipyardPanel = BuildShipyardPanel(ui, root);
		ui.m_OutpostsPanel = BuildOutpostsPanel(ui, root);
		ui.m_StructureInfoPanel = BuildStructureInfoPanel(root);
		SelectionPanel(ui.m_SelectedObjectPanel);
		SelectionPanel(ui.m_SpaceStationPanel);
		SelectionPanel(ui.m_ShipyardPanel);
		SelectionPanel(ui.m_OutpostsPanel);

		// Player, vitals and system panels
		BuildPlayerPanel(ui, root);
		BuildVitalsPanel(ui, root);
		BuildOutpostsVitalsPanel(ui, root);
		BuildSystemPanel(ui, root);

		// Incoming wave alert
		GameObject wave = SceneKit.Image("IncomingWavePanel", root, "ui_incomingWavePanel").gameObject;
		// The Animator is added with no controller assigned here.
		wave.AddComponent<Animator>();
		SceneKit.Label("Title", wave.transform, "Title_IncomingWave");
		// Starts with the enemy fighter icon. GameUIManager holds the reference and can change it.
		ui.m_IncomingWaveIcon = SceneKit.Image("IncomingWaveIcon", wave.transform, "icon_EnemyFighter");
		ui.m_IncomingWaveText = SceneKit.Text("IncomingWaveText", wave.transform);
		ui.m_IncomingWaveTextVal = SceneKit.Text("IncomingWaveTextVal", wave.transform);
		ui.m_IncomingWavePanel = wave;
		Place(wave, 0.5f, 1f, 0f, -10f, 300f, 70f);
		// The alert ping is a particle system under the canvas, stored on the manager.
		GameObject ping = SceneKit.Obj("AlertPing", root);
		ui.m_AlertPing = ping.AddComponent<ParticleSystem>();

		// Dialog and objective
		BuildDialogPanel(ui, root);
		GameObject objective = SceneKit.Image("ObjectivePanel", root, "ui_objectivePanel").gameObject;
		SceneKit.Label("Title", objective.transform, "Title_Objective");
		ui.m_ObjectiveText = SceneKit.Text("ObjectiveText", objective.transform);
		GameObject goal = SceneKit.UI("ObjectiveGoalPanel", objective.transform);
		// The goal text sits inside the goal panel, which sits inside the objective panel, so
		// hiding either panel hides the text.
		ui.m_ObjectiveGoalText = SceneKit.Text("ObjectiveGoalText", goal.transform);
		ui.m_ObjectivePanel = objective;
		Place(objective, 0f, 1f, 10f, -60f, 300f, 90f);
		ui.m_ObjectiveGoalPanel = goal;

		// Boost confirmations
		ui.m_ConfirmBoostPanel = ConfirmPanel("ConfirmBoostPanel", root, ui, "SpaceStationPanelBoostEnergyChargeClicked", "Title_EnergyBoost", GlobalDefines.GEM_BOOST_STATION_ENERGY_CHARGE_COST);
		ui.m_ConfirmBoostShieldPanel = ConfirmPanel("ConfirmBoostShieldPanel", root, ui, "SpaceStationPanelBoostShieldClicked", "Title_Shield", GlobalDefines.GEM_INVULNERABILITY_COST);
		// The two confirmations stack at the top right. Each is 60 high, at -60 and -130, leaving
		// a 10-unit gap between them.
		Place(ui.m_ConfirmBoostPanel, 1f, 1f, -240f, -60f, 180f, 60f);
		Place(ui.m_ConfirmBoostShieldPanel, 1f, 1f, -240f, -130f, 180f, 60f);

		// Pause menu, options and help
		BuildPauseMenu(ui, root);
		// The options panel is built by its own method and placed below together with the help
		// guide.
		ui.m_OptionsPanel = BuildOptionsPanel(root);
		GameObject help = SceneKit.Image("HelpGuidePanel", root, "ui_helpGuide", false).gameObject;
		// Calls the same handler as the pause menu's "?" button.
		SceneKit.Button("CloseButton", help.transform, ui, "HelpMenuClicked", null, "X");
		ui.m_HelpGuidePanel = help;
		Place(ui.m_OptionsPanel, 0.5f, 0.5f, 0f, 0f, 400f, 400f);
		Place(help, 0.5f, 0.5f, 0f, 0f, 600f, 400f);
		// Finds the button by the name it was created under two lines up. A different name would
		// make Find return null.
		Place(help.transform.Find("CloseButton").gameObject, 1f, 1f, -10f, -10f, 40f, 40f);

		// End screens
		GameObject gameOver = SceneKit.Image("GameOverPanel", root, "ui_gameOverPanel").gameObject;
		SceneKit.Label("Title", gameOver.transform, "Title_Defeat");
		ui.m_GameOverPanel = gameOver;
		GameObject victory = SceneKit.Image("VictoryPanel", root, "ui_victoryPanel").gameObject;
		SceneKit.Label("Title", victory.transform, "Title_Victory");
		ui.m_VictoryPanel = victory;
		// The defeat and victory panels share one centered 500 × 200 place.
		Place(gameOver, 0.5f, 0.5f, 0f, 0f, 500f, 200f);
		Place(victory, 0.5f, 0.5f, 0f, 0f, 500f, 200f);

		// Prologue
		ui.m_PrologueUI = SceneKit.Image("PrologueUI", root, "ui_prologueLetterbox").gameObject;
		// A child of the canvas, not of the letterbox, so it is placed on its own.
		ui.m_PrologueSkipButton = SceneKit.Button("PrologueSkipButton", root, ui, "SkipPrologueButtonPressed", null, "Skip").gameObject;
		Place(ui.m_PrologueUI, 0.5f, 0f, 0f, 0f, 1280f, 60f);
		// 70 up from the bottom edge puts the skip button just above the 60-high letterbox, with a
		// 10-unit gap.
		Place(ui.m_PrologueSkipButton, 1f, 0f, -10f, 70f, 120f, 40f);

		// Map
		ui.m_MapPanel = SceneKit.Image("MapPanel", root, "ui_map").gameObject;
		Place(ui.m_MapPanel, 0f, 0f, 10f, 80f, 200f, 200f);

		// Error popup
		GameObject error = SceneKit.Image("ErrorPanel", root, "ui_errorPanel").gameObject;
		// The ErrorPanel component holds an MLTText added to its text object, not the Text itself.
		ErrorPanel errorPanel = error.AddComponent<ErrorPanel>();
		Text errorText = SceneKit.Text("ErrorText", error.transform);
		errorPanel.m_ErrorText = errorText.gameObject.AddComponent<MLTText>();
		ui.m_ErrorPanel = errorPanel;
		// Centered horizontally and 150 units above the screen's middle.
		Place(error, 0.5f, 0.5f, 0f, 150f, 500f, 50f);

		// Tooltip (the build buttons' ToolTips go through the controller)
		ToolTipPanel tooltip = SceneKit.Image("ToolTipPanel", root, "ui_tooltipPanel").gameObject.AddComponent<ToolTipPanel>();
		tooltip.m_TooltipText = SceneKit.Text("TooltipText", tooltip.transform);
		// The controller lives on the canvas and owns the panel reference, so build buttons reach
		// the tooltip through it.
		canvas.AddComponent<ToolTipController>().m_ToolTipPanel = tooltip;
		Place(tooltip.gameObject, 0.5f, 0.5f, 0f, 0f, 300f, 40f);

		// Debug panel (shown in development builds) and frame rate
		ui.m_DebugPanel = BuildDebugPanel(root, buildPanel, environment);
		Place(ui.m_DebugPanel, 0f, 0f, 10f, 80f, 150f, 150f);
		Text fps = SceneKit.Text("FPSText", root);
		fps.gameObject.AddComponent<FPSText>();
		// With raycastTarget off, the frame-rate text never catches clicks meant for what lies
		// under it.
		fps.raycastTarget = false;
		Place(fps.gameObject, 0.5f, 1f, 0f, -90f, 100f, 20f);

		// UI sounds
		ui.m_UIAudioSelect = SceneKit.Sound("UIAudioSelect", root);
		ui.m_UIAudioBack = SceneKit.Sound("UIAudioBack", root);

		// Everything not placed above fills its parent.
		LevelPrefabs.FillRest(root);
	}

	static GameObject BuildSelectedObjectPanel(GameUIManager ui, Transform root)
	{
		// The panel for ordinary structures: shared structure controls plus a call-carrier button
		// and the power-links readout.
		GameObject panel = SceneKit.Image("SelectedObjectPanel", root, "ui_selectedPanel").gameObject;
		UISelectedObject sel = panel.AddComponent<UISelectedObject>();
		StructureControls(sel, ui, panel.transform);
		sel.m_CallCarrierButton = SceneKit.Button("CallCarrierButton", panel.transform, ui, "SelectedObjectPanelCallCarrierClicked", null, "Call Carrier");
		GameObject links = SceneKit.UI("PowerLinks", panel.transform);
		SceneKit.Label("Title", links.transform, "Title_PowerLinks");
		// The power-links text is kept on GameUIManager, not on this panel's UISelectedObject.
		ui.m_PowerLinksUsedText = SceneKit.Text("PowerLinksUsed", links.transform).gameObject;
		return panel;
	}

	static GameObject BuildSpaceStationPanel(GameUIManager ui, Transform root)
	{
		// The station panel takes no StructureControls. It gets only a name, the EMP and Nova
		// buttons and the stats button.
		GameObject panel = SceneKit.Image("SpaceStationPanel", root, "ui_stationPanel").gameObject;
		UISelectedObject sel = panel.AddComponent<UISelectedObject>();
		sel.m_ObjectName = SceneKit.Text("ObjectName", panel.transform);
		sel.m_EMPButton = SceneKit.Button("EMPButton", panel.transform, ui, "SpaceStationPanelEMPClicked", null, "EMP");
		SceneKit.Image("Icon", sel.m_EMPButton.transform, "icon_EMP");
		sel.m_NovaButton = SceneKit.Button("NovaButton", panel.transform, ui, "SpaceStationPanelNovaClicked", null, "Nova");
		SceneKit.Image("Icon", sel.m_NovaButton.transform, "icon_Nova");
		// Wired to the handler named "StructureInfoPanel", the same one StructureControls uses for
		// its stats button.
		sel.m_ShowStatsButton = SceneKit.Button("StatsButton", panel.transform, ui, "StructureInfoPanel", null, "i");
		return panel;
	}

	static GameObject BuildShipyardPanel(GameUIManager ui, Transform root)
	{
		GameObject panel = SceneKit.Image("ShipyardPanel", root, "ui_shipyardPanel").gameObject;
		UISelectedObject sel = panel.AddComponent<UISelectedObject>();
		// The shipyard has the shared structure controls, plus fighter building and unit
		// behaviour.
		StructureControls(sel, ui, panel.transform);
		sel.m_BuildFighterButton = SceneKit.Button("BuildFighterButton", panel.transform, ui, "ShipyardPanelBuildFighterClicked");
		sel.m_BuildFighterPrice = SceneKit.Text("BuildFighterPrice", sel.m_BuildFighterButton.transform);
		// The button is not stored. Only the text inside it is, so the manager updates its label
		// and not the button.
		Button behaviour = SceneKit.Button("UnitBehaviourButton", panel.transform, ui, "ShipyardPanelUnitBehaviourButtonClicked");
		sel.m_UnitBehaviour = SceneKit.Text("UnitBehaviour", behaviour.transform);
		sel.m_NumFighters = SceneKit.Text("NumFighters", panel.transform);
		sel.m_FightersTotal = SceneKit.Image("FightersTotal", panel.transform, "ui_fighterSlots");
		// Filled images let the fill amount show a fraction of the slot art. Total and active
		// slots are drawn as two layers.
		sel.m_FightersTotal.type = Image.Type.Filled;
		sel.m_FightersActive = SceneKit.Image("FightersActive", panel.transform, "ui_fighterSlotsActive");
		sel.m_FightersActive.type = Image.Type.Filled;
		return panel;
	}

	static GameObject BuildOutpostsPanel(GameUIManager ui, Transform root)
	{
		GameObject panel = SceneKit.Image("OutpostsPanel", root, "ui_outpostPanel").gameObject;
		UISelectedObject sel = panel.AddComponent<UISelectedObject>();
		sel.m_EMPButton = SceneKit.Button("EMPButton", panel.transform, ui, "OutpostPanelEMPClicked", null, "EMP");
		// The timer is a filled image on the EMP button itself.
		sel.m_EMPTimer = SceneKit.Image("EMPTimer", sel.m_EMPButton.transform, "ui_empTimer");
		sel.m_EMPTimer.type = Image.Type.Filled;
		return panel;
	}

	/// <summary>
	/// The name, sell, upgrade, bonus and stats controls shared by the structure panels.
	/// </summary>
	static void StructureControls(UISelectedObject sel, GameUIManager ui, Transform panel)
	{
		// Every panel that calls this gets the same child names ("SellButton", "UpgradeButton" and
		// so on) under its own transform.
		sel.m_ObjectName = SceneKit.Text("ObjectName", panel);
		sel.m_SellButton = SceneKit.Button("SellButton", panel, ui, "SelectedObjectPanelSellButtonClicked");
		SceneKit.Label("Label", sel.m_SellButton.transform, "Btn_Sell");
		sel.m_SellPrice = SceneKit.Text("SellPrice", sel.m_SellButton.transform);
		sel.m_UpgradeButton = SceneKit.Button("UpgradeButton", panel, ui, "SelectedObjectPanelUpgradeButtonClicked");
		SceneKit.Label("Label", sel.m_UpgradeButton.transform, "Btn_Upgrade");
		sel.m_UpgradePrice = SceneKit.Text("UpgradePrice", sel.m_UpgradeButton.transform);

		GameObject bonus = SceneKit.UI("Bonus", panel);
		sel.m_BonusRange = SceneKit.Text("BonusRange", bonus.transform);
		SceneKit.Image("Icon", sel.m_BonusRange.transform, "icon_BonusRange");
		sel.m_BonusDamage = SceneKit.Text("BonusDamage", bonus.transform);
		SceneKit.Image("Icon", sel.m_BonusDamage.transform, "icon_BonusDamage");
		// The six sprites are only stored on the component, not placed. The range and damage icons
		// above are the only ones shown as images.
		sel.m_BonusIconDamage = SceneKit.Sprite("icon_BonusDamage");
		sel.m_BonusIconPower = SceneKit.Sprite("icon_BonusPower");
		sel.m_BonusIconCarrier = SceneKit.Sprite("icon_BonusCarrier");
		sel.m_BonusIconDrone = SceneKit.Sprite("icon_BonusDrone");
		sel.m_BonusIconFighter = SceneKit.Sprite("icon_BonusFighter");
		sel.m_BonusIconSpeed = SceneKit.Sprite("icon_BonusSpeed");

		// The same handler name as the station panel's stats button, so all structure panels open
		// the info panel the same way.
		sel.m_ShowStatsButton = SceneKit.Button("StatsButton", panel, ui, "StructureInfoPanel", null, "i");
	}

	/// <summary>
	/// The persistent upgrades list: six rows of a name and a level bar.
	/// </summary>
	static GameObject BuildStructureInfoPanel(Transform root)
	{
		GameObject panel = SceneKit.Image("StructureInfoPanel", root, "ui_structureInfoPanel").gameObject;
		UIStructureInfo info = panel.AddComponent<UIStructureInfo>();
		// Four parallel arrays of six. Index i in each one refers to the same row.
		info.m_infoBlock = new GameObject[6];
		info.m_textName = new Text[6];
		info.m_barValueMax = new Image[6];
		info.m_barValue = new Image[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject block = SceneKit.UI("InfoBlock" + (i + 1), panel.transform);
			info.m_infoBlock[i] = block;
			info.m_textName[i] = SceneKit.Text("Name", block.transform);
			info.m_barValueMax[i] = SceneKit.Image("BarMax", block.transform, "ui_upgradeBarMax");
			info.m_barValue[i] = SceneKit.Image("Bar", block.transform, "ui_upgradeBar");
			// Only the value bar is filled. The max bar behind it stays whole.
			info.m_barValue[i].type = Image.Type.Filled;
		}
		// It is moved into the selection panel it describes and shows beside its right edge.
		RectTransform rect = Place(panel, 0.5f, 0.5f, 0f, 0f, 176f, 142f);
		// 110 + 5 + 88 = 203 is half a 220-wide selection panel, a 5-unit gap, and half this
		// panel's 176 width. This places it beside that panel. It runs after Place and overrides
		// Place's position.
		rect.localPosition = new Vector3(110f + 5f + 88f, 0f, 0f);
		return panel;
	}

	static void BuildPlayerPanel(GameUIManager ui, Transform root)
	{
		GameObject panel = SceneKit.UI("PlayerPanel", root);
		SceneKit.Image("CrystalIcon", panel.transform, "icon_Crystal");
		// The counter is a UINumberDisplay on the text's own object, kept by the manager instead
		// of the Text.
		ui.m_PlayerCrystal = SceneKit.Text("PlayerCrystal", panel.transform).gameObject.AddComponent<UINumberDisplay>();
		SceneKit.Image("GemsIcon", panel.transform, "icon_SpaceGem");
		ui.m_PlayerGems = SceneKit.Text("PlayerGems", panel.transform).gameObject.AddComponent<UINumberDisplay>();
		ui.m_PlayerPanel = panel;
		Place(panel, 0f, 1f, 10f, -10f, 260f, 40f);
	}

	static void BuildVitalsPanel(GameUIManager ui, Transform root)
	{
		GameObject panel = SceneKit.UI("VitalsPanel", root);
		Transform t = panel.transform;
		SceneKit.Label("HealthLabel", t, "Title_Health");
		// No target or handler is given, so the health and power sliders only display values.
		ui.m_StationHealth = SceneKit.Slider("StationHealth", t, null, null);
		SceneKit.Label("PowerLabel", t, "Title_Power");
		ui.m_StationPower = SceneKit.Slider("StationPower", t, null, null);

		// Pressing calls the named handler. The filled image inside it shows the share of power
		// set for mining.
		Button miners = SceneKit.Button("MinerPowerButton", t, ui, "MinerPanelActiveMinersPressed");
		SceneKit.Label("Label", miners.transform, "Title_Mining");
		ui.m_ActiveMinerPercent_Fill = SceneKit.Image("Fill", miners.transform, "ui_powerSplitFill");
		ui.m_ActiveMinerPercent_Fill.type = Image.Type.Filled;
		ui.m_MinerPowerButton = miners.gameObject;

		Button construct = SceneKit.Button("ConstructPowerButton", t, ui, "ConstructionPercentagePressed");
		SceneKit.Label("Label", construct.transform, "Title_Construction");
		ui.m_ActiveConstructionPercent_Fill = SceneKit.Image("Fill", construct.transform, "ui_powerSplitFill");
		ui.m_ActiveConstructionPercent_Fill.type = Image.Type.Filled;
		ui.m_ConstructPowerButton = construct.gameObject;

		Button sellMiners = SceneKit.Button("SellMinersButton", t, ui, "MinerPanelSellAllFinishedMiners");
		SceneKit.Image("Icon", sellMiners.transform, "icon_SellMiners");
		ui.m_FinishedMiners = SceneKit.Text("FinishedMiners", sellMiners.transform);
		ui.m_SellMinersButton = sellMiners.gameObject;

		// Its handler is named "ConfirmBoostPanel", and the confirmation panel built in BuildHUD
		// does the spending.
		Button boost = SceneKit.Button("BoostEnergyButton", t, ui, "ConfirmBoostPanel");
		SceneKit.Label("Label", boost.transform, "Title_EnergyBoost");
		ui.m_BoostEnergyButton = boost.gameObject;
		Button shield = SceneKit.Button("BoostShieldButton", t, ui, "ConfirmBoostShieldPanel");
		SceneKit.Label("Label", shield.transform, "Title_Shield");
		ui.m_BoostShieldButton = shield.gameObject;
		SceneKit.Image("GemsIcon", t, "icon_SpaceGem");
		// A second gem counter, separate from the player panel's, filled by the manager through
		// m_PlayerGems2.
		ui.m_PlayerGems2 = SceneKit.Text("PlayerGems2", t).gameObject.AddComponent<UINumberDisplay>();

		// The return button is not stored. It only calls its handler.
		SceneKit.Button("ReturnButton", t, ui, "SpaceStationReturnClicked");
		ui.m_VitalsPanel = panel;
		Place(panel, 1f, 1f, -10f, -10f, 220f, 220f);
	}

	static void BuildOutpostsVitalsPanel(GameUIManager ui, Transform root)
	{
		GameObject panel = SceneKit.UI("OutpostsVitalsPanel", root);
		SceneKit.Image("OutpostIcon", panel.transform, "icon_Outpost");
		ui.m_OutpostsRemaining = SceneKit.Text("OutpostsRemaining", panel.transform);
		ui.m_OutpostsVitalsPanel = panel;
		// Sits 240 from the right edge, the same column as the boost confirmations.
		Place(panel, 1f, 1f, -240f, -10f, 80f, 40f);
	}

	static void BuildSystemPanel(GameUIManager ui, Transform root)
	{
		GameObject panel = SceneKit.UI("SystemPanel", root);
		SceneKit.Button("OptionsButton", panel.transform, ui, "OptionsButtonClicked", null, "||");
		Button time = SceneKit.Button("TimeButton", panel.transform, ui, "TimeButtonClicked");
		// The speed text starts as "1x". The manager changes it through m_GameSpeedText.
		ui.m_GameSpeedText = SceneKit.Text("GameSpeedText", time.transform, "1x");
		ui.m_MapToggleButton = SceneKit.Button("MapToggleButton", panel.transform, ui, "MapPanel").gameObject;
		ui.m_SystemPanel = panel;
		Place(panel, 1f, 0f, -10f, 10f, 200f, 50f);
	}

	/// <summary>
	/// The dialog: a holder whose first child is the panel (a click dismisses the page), with the
	/// page text, its wipe animation and the next-page marker.
	/// </summary>
	static void BuildDialogPanel(GameUIManager ui, Transform root)
	{
		GameObject holder = SceneKit.UI("DialogPanelHolder", root);
		// The holder is stretched over the screen, and the dialog panel is placed inside it.
		LevelPrefabs.Stretch(holder);
		GameObject panel = SceneKit.Image("DialogPanel", holder.transform, "ui_dialogPanel").gameObject;
		// A click anywhere on the panel calls the manager's DialogClicked.
		SceneKit.OnClick(panel, ui, "DialogClicked");
		SceneKit.Image("Portrait", panel.transform, "ui_commanderPortrait");
		Text text = SceneKit.Text("DialogText", panel.transform);
		// UIDialogDisplay sits on the text's object and gets the wipe and marker below.
		UIDialogDisplay display = text.gameObject.AddComponent<UIDialogDisplay>();

		GameObject wipe = SceneKit.UI("PageWipe", panel.transform);
		GameObject wipeImage = SceneKit.Image("Wipe", wipe.transform, "ui_pageWipe").gameObject;
		Animation anim = wipeImage.AddComponent<Animation>();
		// The clip is registered under "ui_pageWipe", and playAutomatically is off, so it runs
		// only when started.
		anim.AddClip(new AnimationClip("ui_pageWipe", 0.3f), "ui_pageWipe");
		anim.playAutomatically = false;
		// The display holds the wipe's wrapper object, not the image that carries the Animation.
		display.m_PageWipe = wipe;
		display.m_PageMarker = SceneKit.Image("PageMarker", panel.transform, "ui_pageMarker").gameObject;

		ui.m_DialogPanelHolder = holder;
		Place(panel, 0.5f, 0f, 0f, 80f, 700f, 140f);
		ui.m_DialogText = display;
	}

	/// <summary>
	/// A boost confirmation: the panel itself is the button that spends the gems.
	/// </summary>
	static GameObject ConfirmPanel(string name, Transform root, GameUIManager ui, string method, string titleKey, int gems)
	{
		GameObject panel = SceneKit.Image(name, root, "ui_confirmPanel").gameObject;
		// The whole panel is the click target. No separate button is built.
		SceneKit.OnClick(panel, ui, method);
		SceneKit.Label("Title", panel.transform, titleKey);
		SceneKit.Image("GemsIcon", panel.transform, "icon_SpaceGem");
		// The cost text is fixed when the panel is built, from the int passed in.
		SceneKit.Text("Cost", panel.transform, gems.ToString());
		return panel;
	}

	static void BuildPauseMenu(GameUIManager ui, Transform root)
	{
		GameObject panel = SceneKit.Image("PauseMenuPanel", root, "ui_pausePanel").gameObject;
		SceneKit.Label("Title", panel.transform, "Title_Paused");
		// Each Label is attached to the button created inside the same call.
		SceneKit.Label("Label", SceneKit.Button("ResumeButton", panel.transform, ui, "PauseMenuResumeClicked").transform, "Btn_Resume");
		SceneKit.Label("Label", SceneKit.Button("OptionsButton", panel.transform, ui, "PauseMenuOptionsClicked").transform, "Btn_Options");
		SceneKit.Button("HelpButton", panel.transform, ui, "HelpMenuClicked", null, "?");
		SceneKit.Label("Label", SceneKit.Button("QuitButton", panel.transform, ui, "PauseMenuQuitClicked").transform, "Btn_Quit");
		ui.m_PauseMenuPanel = panel;
		Place(panel, 0.5f, 0.5f, 0f, 0f, 300f, 300f);
	}

	/// <summary>
	/// The in-level options: volumes, graphics quality, battery saver and tooltip delay.
	/// </summary>
	static GameObject BuildOptionsPanel(Transform root)
	{
		// Stored on GameUIManager by BuildHUD. Its controls are wired to OptionsPanel, not to the
		// manager.
		GameObject panel = SceneKit.Image("OptionsPanel", root, "ui_optionsPanel", false).gameObject;
		OptionsPanel options = panel.AddComponent<OptionsPanel>();
		Transform t = panel.transform;
		SceneKit.Label("Title", t, "Title_Options");
		SceneKit.Label("MusicLabel", t, "Title_Music");
		options.m_MusicVolSlider = SceneKit.Slider("MusicVolSlider", t, options, "MusicVolChanged");
		SceneKit.Label("SFXLabel", t, "Title_SFX");
		options.m_SFXVolSlider = SceneKit.Slider("SFXVolSlider", t, options, "SFXVolChanged");
		SceneKit.Label("VoiceLabel", t, "Title_Voice");
		options.m_VoiceVolSlider = SceneKit.Slider("VoiceVolSlider", t, options, "VoiceVolChanged");
		// The volumes are the mixer's, in dB: -80 is silent, 0 is full.
		foreach (Slider volume in new Slider[] { options.m_MusicVolSlider, options.m_SFXVolSlider, options.m_VoiceVolSlider })
		{
			volume.minValue = -80f;
			volume.maxValue = 0f;
		}
		SceneKit.Label("GraphicsLabel", t, "Title_Graphics");
		options.m_GFXSlider = SceneKit.Slider("GFXSlider", t, options, "GFXQualityChanged");
		// Whole numbers keep the graphics slider on integer steps. Its range is not set here.
		options.m_GFXSlider.wholeNumbers = true;
		SceneKit.Label("BatterySaverLabel", t, "Title_BatterySaver");
		options.m_BatterySaverToggle = SceneKit.Toggle("BatterySaverToggle", t, options, "BatterySaverToggleChanged");
		SceneKit.Label("TooltipsLabel", t, "Title_Tooltips");
		// The tooltip slider keeps its default range, since nothing here sets it.
		options.m_TooltipsSlider = SceneKit.Slider("TooltipsSlider", t, options, "TooltipsSliderChanged");
		SceneKit.Label("Label", SceneKit.Button("CloseButton", t, options, "CloseButtonPressed").transform, "Btn_Close");
		return panel;
	}

	/// <summary>
	/// The debug menu (DebugCanvas): build panel toggle and the draw menu's toggles.
	/// </summary>
	static GameObject BuildDebugPanel(Transform root, GameObject buildPanel, GameObject environment)
	{
		GameObject panel = SceneKit.UI("DebugPanel", root);
		// The debug buttons call DebugCanvas methods instead of GameUIManager's.
		DebugCanvas debug = panel.AddComponent<DebugCanvas>();
		Transform t = panel.transform;
		SceneKit.Button("ToggleBuildPanelButton", t, debug, "ToggleBuildPanelBtnPressed", null, "Build Panel");
		SceneKit.Button("ToggleDrawMenuButton", t, debug, "ToggleDrawMenuBtnPressed", null, "Draw Menu");
		debug.m_qualityText = SceneKit.Text("QualityText", t);

		// The draw toggles are grouped under their own panel so one button can show or hide them
		// all.
		GameObject draw = SceneKit.UI("DebugDrawPanel", t);
		Transform d = draw.transform;
		SceneKit.Button("ToggleUIButton", d, debug, "DrawMenuToggleUI", null, "UI");
		SceneKit.Button("ToggleBackgroundButton", d, debug, "DrawMenuToggleBackground", null, "Background");
		SceneKit.Button("ToggleBGAsteroidsButton", d, debug, "DrawMenuToggleBGAsteroids", null, "BG Asteroids");
		SceneKit.Button("ToggleBGSpaceButton", d, debug, "DrawMenuToggleBGSpace", null, "BG Space");
		SceneKit.Button("ToggleMeshesButton", d, debug, "DrawMenuToggleMeshes", null, "Meshes");
		SceneKit.Button("ToggleStructuresButton", d, debug, "DrawMenuToggleStructures", null, "Structures");
		SceneKit.Button("ToggleEnemiesButton", d, debug, "DrawMenuToggleEnemies", null, "Enemies");
		SceneKit.Button("ToggleVectrosityButton", d, debug, "DrawMenuToggleVectrosity", null, "Vectrosity");
		SceneKit.Button("ToggleAsteroidsButton", d, debug, "DrawMenuToggleAsteroids", null, "Asteroids");

		debug.m_DebugDrawPanel = draw;
		debug.m_buildpanel = buildPanel;
		debug.m_bg = environment;
		// Find searches only direct children of the environment, by the names BuildEnvironment
		// gave them. A renamed child makes Find return null, and .gameObject then throws.
		debug.m_bgAsteroids = environment.transform.Find("BackgroundAsteroids").gameObject;
		debug.m_bgSpace = environment.transform.Find("BackgroundSpace").gameObject;
		return panel;
	}

}
