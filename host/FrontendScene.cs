// The Frontend scene, built the way the scene file holds it: the global managers, the cameras,
// the backdrop, the main menu, and FrontendManager with its prefabs (navigation bar, level select,
// battle report, engineering bay, loading screen), UI sounds and icon list. The level select,
// battle report and engineering bay prefabs are in FrontendSceneScreens.cs; the shop, daily
// quest and timed reward canvases come from FrontendPanels.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static partial class FrontendScene
{
	/// <summary>The second language of the strings file, beside English.</summary>
	const string SECOND_LANGUAGE = "German";

	/// <summary>
	/// The global managers come first, then the EventSystem, cameras and backdrop, then
	/// FrontendManager with every prefab and canvas it is given.
	/// </summary>
	public static void Build()
	{
		BuildGlobalManagers();

		SceneKit.EventSystem();

		// Cameras: the main (UI and backdrop) camera, and the camera that renders the weapon previews.
		GameObject mainCam = SceneKit.Obj("Main Camera");
		// The MainCamera tag is what Unity's Camera.main looks for.
		mainCam.tag = "MainCamera";
		// At z -10 the camera looks along +z, towards the station at z 10 and the planet at z 20.
		mainCam.transform.position = new Vector3(0f, 0f, -10f);
		Camera frontEndCam = mainCam.AddComponent<Camera>();
		mainCam.AddComponent<AudioListener>();

		GameObject weaponCam = SceneKit.Obj("FrontEndWeaponCam");
		// The weapon camera sits 100 units below the backdrop. Its WeaponPivot child is 2.5 units
		// in front of it and moves with it.
		weaponCam.transform.position = new Vector3(0f, -100f, -10f);
		weaponCam.AddComponent<Camera>();
		// Bloom is added to the weapon preview camera only, not to the main camera.
		weaponCam.AddComponent<UnityStandardAssets.ImageEffects.BloomOptimized>();
		SceneKit.Obj("WeaponPivot", weaponCam.transform).transform.localPosition = new Vector3(0f, 0f, 2.5f);

		// Backdrop art.
		GameObject planet = SceneKit.Obj("Planet");
		planet.transform.position = new Vector3(0f, 0f, 20f);
		GameObject station = SceneKit.Obj("Station");
		station.transform.position = new Vector3(0f, 0f, 10f);

		// The manager comes before the main menu in the scene, so the menu it shows on its first
		// frame starts in that same frame.
		GameObject feObject = SceneKit.Obj("FrontendManager");
		FrontendManager fe = feObject.AddComponent<FrontendManager>();
		// BuildMainMenu returns the MainMenuCanvas component, and the manager stores that
		// component's GameObject.
		fe.m_MainMenu = BuildMainMenu().gameObject;
		fe.m_NavCanvas = BuildNavigationCanvas();
		fe.m_LevelSelect = BuildLevelSelect();
		fe.m_BattleReport = BuildBattleReport();
		fe.m_EngineeringBayCanvas = BuildEngineeringBay();
		fe.m_LoadingScreenPrefab = SceneKit.LoadingScreen(true);
		fe.m_TimedRewardCanvas = FrontendPanels.BuildTimedRewardCanvas();
		fe.m_DailyQuestCanvas = FrontendPanels.BuildDailyQuestCanvas();
		fe.m_ShopManagerCanvas = FrontendPanels.BuildShopCanvas();
		fe.m_Planet = planet;
		fe.m_Station = station;
		fe.m_FrontEndCam = frontEndCam;
		fe.m_FrontEndWeaponCam = weaponCam;

		// UI sounds, in UISound order.
		GameObject sounds = SceneKit.Obj("UISounds", feObject.transform);
		// The array length is UISound.Max. Index i is cast back to UISound to name its source, so
		// each source is "UI_" plus its enum name, in enum order.
		fe.m_UISounds = new AudioSource[(int)FrontendManager.UISound.Max];
		for (int i = 0; i < fe.m_UISounds.Length; ++i)
		{
			fe.m_UISounds[i] = SceneKit.Sound("UI_" + (FrontendManager.UISound)i, sounds.transform);
		}

		fe.m_IconList = BuildIconList();
	}

	////////////////////////////////////////////////////////////////////////// Global managers

	/// <summary>
	/// The managers that live across scenes: GlobalGameManager keeps its object (and the managers
	/// under it) on scene loads, and a later copy removes itself.
	/// </summary>
	public static GameObject BuildGlobalManagers()
	{
		GameObject global = SceneKit.Obj("GlobalGameManager");
		global.AddComponent<GlobalGameManager>();

		// The group names are slash paths under Master; MusicSource looks up "Master/Music" in
		// this list.
		AudioMixer mixer = AudioMixer.Create("Master",
			"Master/Music",
			"Master/Voice",
			"Master/SoundFX",
			"Master/SoundFX/Weapons/Lasers",
			"Master/SoundFX/Weapons/Explosions",
			"Master/SoundFX/Weapons/Missiles",
			"Master/SoundFX/Other");
		GameObject mixerObject = SceneKit.Obj("GlobalAudioMixerManager", global.transform);
		// The mixer is stored on GlobalAudioMixerManager, and the music sources below are routed
		// into it as well.
		mixerObject.AddComponent<GlobalAudioMixerManager>().m_MasterAudioMixer = mixer;

		GameObject musicObject = SceneKit.Obj("GlobalMusicManager", global.transform);
		GlobalMusicManager music = musicObject.AddComponent<GlobalMusicManager>();
		// Both music sources share the same object and the same Music group.
		music.m_FrontendMusic = MusicSource("FrontendMusic", musicObject.transform, mixer);
		music.m_IngameMusic = MusicSource("IngameMusic", musicObject.transform, mixer);

		SceneKit.Obj("GlobalFullscreenFader", global.transform).AddComponent<GlobalFullscreenFader>();
		return global;
	}

	static AudioSource MusicSource(string name, Transform parent, AudioMixer mixer)
	{
		AudioSource source = SceneKit.Sound(name, parent);
		source.loop = true;
		// Both music sources start silent; nothing here raises the volume.
		source.volume = 0f;
		// The first matching group is taken. If no group matched, the empty array would throw
		// here, so the path must appear in the mixer list above.
		source.outputAudioMixerGroup = mixer.FindMatchingGroups("Master/Music")[0];
		return source;
	}

	////////////////////////////////////////////////////////////////////////// Main menu

	static MainMenuCanvas BuildMainMenu()
	{
		// Unlike the shop, quest and reward canvases, the main menu canvas is created active.
		GameObject root = SceneKit.Canvas("MainMenuCanvas");
		MainMenuCanvas menu = root.AddComponent<MainMenuCanvas>();
		Transform t = root.transform;

		SceneKit.Image("Logo", t, "GameLogo");
		menu.m_VersionText = SceneKit.Text("VersionText", t);
		menu.m_SocialText = SceneKit.Text("SocialText", t);

		SceneKit.KeyButton("CampaignButton", t, menu, "ClickedCampaignBtn", "Btn_Campaign");
		SceneKit.KeyButton("OptionsButton", t, menu, "ClickedOptionsBtn", "Btn_Options");
		SceneKit.KeyButton("CreditsButton", t, menu, "ClickedCreditsButton", "Btn_Credits");
		// Only the buttons the menu needs to reach later are stored on it; Campaign, Options and
		// Credits are linked by their method names alone.
		menu.m_BackupButton = SceneKit.KeyButton("BackupButton", t, menu, "ClickedBackupBtn", "Btn_Backup");
		menu.m_AchievementsButton = SceneKit.KeyButton("AchievementsButton", t, menu, "ClickedSocialAchievementsBtn", "Btn_Achievements");
		menu.m_QuitButton = SceneKit.KeyButton("QuitButton", t, menu, "ClickedQuitBtn", "Btn_Quit");

		// News ticker.
		GameObject serverInfo = SceneKit.Image("ServerInfoPanel", t).gameObject;
		menu.m_ServerInfoPanel = serverInfo;
		menu.m_ServerInfoText = SceneKit.Text("ServerInfoText", serverInfo.transform);
		// The ticker component sits on the news text itself and scrolls it at 60.
		menu.m_ServerInfoText.gameObject.AddComponent<NewsFeedTicker>().scrollSpeed = 60f;

		// Language: the master button shows the current language's flag and opens the panel.
		Button languageButton = SceneKit.Button("LanguageButton", t, menu, "ClickedLanguageButton");
		LanguageMasterButton master = languageButton.gameObject.AddComponent<LanguageMasterButton>();
		master.m_Icon = SceneKit.Image("Icon", languageButton.transform);
		menu.m_LanguagePanel = BuildLanguagePanel(t, menu, master);
		// The master button and the language panel hold each other: the menu gets the panel, and
		// the master gets it as its select buttons' parent.
		master.m_LanguageSelectButtonParent = menu.m_LanguagePanel;

		menu.m_OptionsPanel = BuildOptionsPanel(t, menu);
		menu.m_CreditsPanel = BuildCreditsPanel(t, menu);
		menu.m_DebugPanel = BuildDebugPanel(t, menu);
		// The backup panel is parented under the main menu canvas like the other panels.
		menu.m_BackupPanel = FrontendPanels.BuildBackupPanel(t);
		return menu;
	}

	static GameObject BuildLanguagePanel(Transform parent, MainMenuCanvas menu, LanguageMasterButton master)
	{
		GameObject panel = SceneKit.Image("LanguagePanel", parent).gameObject;
		// The ToggleGroup keeps at most one language toggle on at a time.
		ToggleGroup group = panel.AddComponent<ToggleGroup>();
		SceneKit.Label("Title", panel.transform, "Title_Language");
		LanguageToggle(MultiLanguageManager.DEFAULT_LANGUAGE, panel.transform, group, master);
		LanguageToggle(SECOND_LANGUAGE, panel.transform, group, master);
		// The close button calls ClickedLanguageButton, as LanguageButton does. The same click
		// command therefore succeeds through whichever of the two is pressable.
		SceneKit.KeyButton("CloseButton", panel.transform, menu, "ClickedLanguageButton", "Btn_Close");
		return panel;
	}

	static void LanguageToggle(string language, Transform parent, ToggleGroup group, LanguageMasterButton master)
	{
		// For "German" this builds "GermanToggle", with the "Flag_German" sprite and a "German"
		// label.
		GameObject go = SceneKit.UI(language + "Toggle", parent);
		go.AddComponent<Image>();
		Toggle toggle = go.AddComponent<Toggle>();
		toggle.group = group;
		LanguageSelectButton select = go.AddComponent<LanguageSelectButton>();
		select.m_Language = language;
		select.m_LanguageIcon = SceneKit.Image("Icon", go.transform, "Flag_" + language);
		select.m_LanguageMasterButton = master;
		SceneKit.Text("Label", go.transform, language);
		// Each change of the toggle calls ButtonChangedState on its own LanguageSelectButton.
		toggle.onValueChanged.AddPersistentListener(select, "ButtonChangedState");
	}

	static GameObject BuildOptionsPanel(Transform parent, MainMenuCanvas menu)
	{
		// The options panel starts inactive and has no sprite.
		GameObject panel = SceneKit.Image("OptionsPanel", parent, null, false).gameObject;
		OptionsPanel options = panel.AddComponent<OptionsPanel>();
		Transform t = panel.transform;
		SceneKit.Label("Title", t, "Title_Options");

		// Volumes are mixer levels in dB: -80 is silent, 0 is full volume.
		SceneKit.Label("MusicLabel", t, "Title_Music");
		options.m_MusicVolSlider = RangeSlider("MusicVolSlider", t, options, "MusicVolChanged", -80f, 0f, false);
		SceneKit.Label("SFXLabel", t, "Title_SFX");
		options.m_SFXVolSlider = RangeSlider("SFXVolSlider", t, options, "SFXVolChanged", -80f, 0f, false);
		SceneKit.Label("VoiceLabel", t, "Title_Voice");
		options.m_VoiceVolSlider = RangeSlider("VoiceVolSlider", t, options, "VoiceVolChanged", -80f, 0f, false);
		SceneKit.Label("GFXLabel", t, "Title_Graphics");
		// The graphics slider uses whole numbers from 0 to 5, so "set GFXSlider 2.6" lands on 3.
		options.m_GFXSlider = RangeSlider("GFXSlider", t, options, "GFXQualityChanged", 0f, 5f, true);
		SceneKit.Label("BatterySaverLabel", t, "Title_BatterySaver");
		options.m_BatterySaverToggle = SceneKit.Toggle("BatterySaverToggle", t, options, "BatterySaverToggleChanged");
		// The tooltip delay runs continuously from 0 up to DISPLAY_TOOLTIP_DELAY_MAX.
		options.m_TooltipsSlider = RangeSlider("TooltipsSlider", t, options, "TooltipsSliderChanged", 0f, GlobalDefines.DISPLAY_TOOLTIP_DELAY_MAX, false);

		SceneKit.KeyButton("CloseButton", t, options, "CloseButtonPressed", "Btn_Close");
		return panel;
	}

	static GameObject BuildCreditsPanel(Transform parent, MainMenuCanvas menu)
	{
		// The credits panel starts inactive.
		GameObject panel = SceneKit.Image("CreditsPanel", parent, null, false).gameObject;
		SceneKit.Label("Title", panel.transform, "Title_Credits");
		Text credits = SceneKit.Text("CreditsText", panel.transform, "Thanks for playing!");
		// The scrolling CreditsPanel component sits on the text, not on the panel that bears its
		// name.
		credits.gameObject.AddComponent<CreditsPanel>().scrollSpeed = 20f;
		// This close button calls the same method as CreditsButton, so the same call both opens
		// and closes the panel.
		SceneKit.KeyButton("CloseButton", panel.transform, menu, "ClickedCreditsButton", "Btn_Close");
		return panel;
	}

	/// <summary>The debug tools, kept only in development builds.</summary>
	static GameObject BuildDebugPanel(Transform parent, MainMenuCanvas menu)
	{
		// The debug panel starts inactive. Its buttons have no key, so they show their fixed
		// English captions.
		GameObject panel = SceneKit.UI("DebugPanel", parent, false);
		Transform t = panel.transform;
		SceneKit.Button("ShowAdButton", t, menu, "ClickedShowAdButton", null, "Show Ad");
		SceneKit.Button("ShowAdRewardButton", t, menu, "ClickedShowAdRewardButton", null, "Show Reward Ad");
		SceneKit.Button("ResetDataButton", t, menu, "ClickedResetDataButton", null, "Reset Data");
		SceneKit.Button("TestNotificationButton", t, menu, "ClickedTestNotificationButton", null, "Test Notification");
		SceneKit.Button("TestCommsButton", t, menu, "ClickedTestComms", null, "Test Comms");
		SceneKit.Button("UnlockEverythingButton", t, menu, "ClickedUnlockEverything", null, "Unlock Everything");
		SceneKit.Button("CloudSaveButton", t, menu, "ClickedCloudSave", null, "Cloud Save");
		SceneKit.Button("CloudLoadButton", t, menu, "ClickedCloudLoad", null, "Cloud Load");
		SceneKit.Button("ForceExceptionButton", t, menu, "ClickedForceExceptionButton", null, "Force Exception");
		menu.m_AchievementsResetButton = SceneKit.Button("AchievementsResetButton", t, menu, "ClickedSocialResetAchievementsBtn", null, "Reset Achievements");
		return panel;
	}

	////////////////////////////////////////////////////////////////////////// Navigation bar

	/// <summary>The navigation bar prefab; inactive, as FrontendManager activates its copy once the camera is set.</summary>
	static GameObject BuildNavigationCanvas()
	{
		GameObject root = PrefabCanvas("NavigationCanvas");
		// The root is deactivated before the components are added, so Unity does not run their
		// Awake on the prefab itself.
		root.SetActive(false);
		NavigationCanvas nav = root.AddComponent<NavigationCanvas>();

		GameObject panel = SceneKit.UI("Panel", root.transform);
		Transform p = panel.transform;
		nav.m_NavPanel = panel;
		SceneKit.KeyButton("BackButton", p, nav, "ClickedBackBtn", "Btn_Back");
		nav.m_StarMapButton = SceneKit.KeyButton("StarMapButton", p, nav, "ClickedLevelSelectBtn", "Btn_LevelSelect").gameObject;
		nav.m_EngineeringButton = SceneKit.KeyButton("EngineeringButton", p, nav, "ClickedEngineeringBayBtn", "Btn_EngineeringBay").gameObject;
		nav.m_ShopButton = SceneKit.KeyButton("ShopButton", p, nav, "ClickedShopBtn", "Btn_Shop").gameObject;
		nav.m_DailyQuestButton = SceneKit.KeyButton("DailyQuestButton", p, nav, "ClickedQuestsBtn", "Title_DailyQuests").gameObject;
		nav.m_TimedRewardButton = SceneKit.KeyButton("TimedRewardButton", p, nav, "ClickedTimedRewardBtn", "Title_ScoutDrone").gameObject;
		// The timed reward badge is a child of its button, so it moves and hides with it.
		nav.m_TimedRewardBadge = SceneKit.Image("TimedRewardBadge", nav.m_TimedRewardButton.transform, "Badge").gameObject;
		// The engineering bay badge and its text are not stored in any field.
		GameObject engBadge = SceneKit.Image("EngineeringBayBadge", p, "Badge").gameObject;
		SceneKit.Text("Text", engBadge.transform);
		nav.m_ActiveMarker = SceneKit.Image("ActiveMarker", p, "NavActiveMarker").gameObject;

		// Currency stays on show without the bar (the battle report counts into it).
		GameObject currency = SceneKit.UI("CurrencyPanel", root.transform);
		GameObject bucks = SceneKit.Image("BucksPanel", currency.transform, "BucksIcon").gameObject;
		nav.m_BucksAmountText = SceneKit.Text("BucksAmountText", bucks.transform);
		nav.m_GemsDisplayPanel = SceneKit.Image("GemsDisplayPanel", currency.transform, "GemsIcon").gameObject;
		nav.m_GemsAmountText = SceneKit.Text("GemsAmountText", nav.m_GemsDisplayPanel.transform);
		return root;
	}

	////////////////////////////////////////////////////////////////////////// Icons

	/// <summary>An icon per name FrontendManager.GetIcon is asked for: each structure, each station ability, and "Endless".</summary>
	static FrontendManager.IconDefinition[] BuildIconList()
	{
		// Names are gathered in enum order: every structure, then every station ability, then
		// "Endless". The Unknown values are skipped.
		List<string> names = new List<string>();
		foreach (StructureType s in Enum.GetValues(typeof(StructureType)))
		{
			if (s != StructureType.Unknown)
				names.Add(s.ToString());
		}
		foreach (StationAbilityType a in Enum.GetValues(typeof(StationAbilityType)))
		{
			if (a != StationAbilityType.Unknown)
				names.Add(a.ToString());
		}
		names.Add("Endless");

		// Each definition pairs a name with the sprite "Icon_" plus that name; for example,
		// "Endless" gets "Icon_Endless".
		FrontendManager.IconDefinition[] icons = new FrontendManager.IconDefinition[names.Count];
		for (int i = 0; i < icons.Length; ++i)
		{
			icons[i] = new FrontendManager.IconDefinition();
			icons[i].name = names[i];
			icons[i].icon = SceneKit.Sprite("Icon_" + names[i]);
		}
		return icons;
	}

	////////////////////////////////////////////////////////////////////////// Helpers

	/// <summary>A UI prefab root with a canvas, its scaler and raycaster.</summary>
	static GameObject PrefabCanvas(string name)
	{
		// A canvas, its scaler and its raycaster are added to the root, in that order.
		GameObject root = SceneKit.Prefab(name, true);
		root.AddComponent<Canvas>();
		root.AddComponent<CanvasScaler>();
		root.AddComponent<GraphicRaycaster>();
		return root;
	}

	/// <summary>A slider with its range set as the inspector holds it.</summary>
	static Slider RangeSlider(string name, Transform parent, Component target, string method, float min, float max, bool wholeNumbers)
	{
		// The slider is created with its listener first; the range and the whole-number setting
		// are applied afterwards, in that order.
		Slider s = SceneKit.Slider(name, parent, target, method);
		s.minValue = min;
		s.maxValue = max;
		s.wholeNumbers = wholeNumbers;
		return s;
	}
}
