/*
 * Checks the game's texts in English and German. Texts built from keys must resolve to strings,
 * screens must show no raw keys, and lookups fall back first to English and then to the key
 * itself. RAW_KEY finds text that still looks like a key: a known prefix with an underscore, or a
 * quoted name that starts with UI. Both AssertHasString overloads use it. Tests that change the
 * language set it back to the default in a finally block, so other tests aren't affected.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The game's texts in two languages.</summary>
public class TextTests
{
	/// <summary>A key shown as it is: the prefixes the code builds its keys from.</summary>
	static readonly Regex RAW_KEY = new Regex("\\b(Title|Btn|LevelName|LevelDesc|StructureName|StructureDesc|AbilityName|AbilityDesc|UpgradeName|Quest|TT|Obj|Goal|Dlg)_\\w+|\"UI[A-Z]\\w*\"");

	[Fact]
	public void TheSecondLanguageToggleChangesTheScreenAndTheFlag()
	{
		Play.Start();
		try
		{
			// The language menu is opened first, so the German toggle can be set.
			Play.Do("click MainMenuCanvas.ClickedLanguageButton");
			Play.Do("set GermanToggle on");
			string screen = Commands.Screen();
			Assert.Contains("CampaignButton/Text: \"Kampagne\"", screen);
			Assert.Contains("AchievementsButton/Text: \"Erfolge\"", screen);
			Assert.Contains("LanguageButton/Icon: image Flag_German", screen);
			Assert.Contains("GermanToggle: toggle on", screen);
			Assert.Contains("EnglishToggle: toggle off", screen);
		}
		finally
		{
			// Restores the default language even when an assertion fails.
			MultiLanguageManager.SetLanguage(MultiLanguageManager.DEFAULT_LANGUAGE);
		}
	}

	[Fact]
	public void FrontendScreensShowWordsAndNoRawKeysInEitherLanguage()
	{
		try
		{
			// The same run of screens is gathered once per language.
			foreach (string language in new string[] { "English", "German" })
			{
				StringBuilder seen = new StringBuilder();
				Play.Start(development: true);
				MultiLanguageManager.SetLanguage(language);
				seen.Append(Commands.Screen());

				// A won level 1 waiting for its report, then level select, the bay and the shop.
				PersistentData data = PersistentDataManager.GetData();
				data.SelectedLevelSet(0);
				data.CampaignLevelSetCurrentComplete();
				data.SelectedLevelSet(1);
				// Fake waiting rewards make the reloaded frontend open the battle report, so its
				// text is checked too; the endless map and laser unlocks fill more screens.
				data.RewardsForceFake();
				data.EndlessMapSetUnlocked(1);
				data.StructureSetUnlocked(StructureType.LaserTurret);
				EngineHost.LoadScene(GlobalDefines.FRONTEND_SCENE_NAME);
				// Eight seconds lets the battle report show.
				EngineHost.Run(8f);
				seen.Append(Commands.Screen());
				Play.Do("click BattleReportCanvas.ClickedBackBtn");
				Play.Do("click DailyQuestCanvas.BackButtonPressed");
				Play.Do("click LevelSelectCanvas.ClickedDifficultyPanelBtn");
				seen.Append(Commands.Screen());
				Play.Do("click NavigationCanvas.ClickedEngineeringBayBtn");
				Play.Do("click EngineeringBayCanvas.WeaponSelectButtonPressed 0");
				seen.Append(Commands.Screen());
				Play.Do("click EngineeringBayCanvas.WeaponSelectButtonPressed 2");
				seen.Append(Commands.Screen());
				Play.Do("click NavigationCanvas.ClickedShopBtn");
				seen.Append(Commands.Screen());

				Match raw = RAW_KEY.Match(seen.ToString());
				// The first raw key found is named in the failure message.
				Assert.False(raw.Success, language + " shows " + raw.Value);
				// The laser's name must show on some screen in the current language.
				Assert.Contains(MultiLanguageManager.GetString("StructureName_LaserTurret"), seen.ToString());
			}
		}
		finally
		{
			MultiLanguageManager.SetLanguage(MultiLanguageManager.DEFAULT_LANGUAGE);
		}
	}

	[Fact]
	public void EveryComposedKeyHasItsString()
	{
		foreach (Difficulty d in Enum.GetValues(typeof(Difficulty)))
			AssertHasString("Btn_" + d);
		foreach (StructureType s in Enum.GetValues(typeof(StructureType)))
		{
			// The UI key is checked for every structure type, Unknown included.
			AssertHasString("UI" + s);
			if (s != StructureType.Unknown)
			{
				AssertHasString(TextDataManager.GetStructureNameText(s), "StructureName_" + s);
				AssertHasString(TextDataManager.GetStructureDestriptionText(s), "StructureDesc_" + s);
				AssertHasString("TT_" + s + "ShortDesc");
			}
		}
		// Only EMP and Nova are checked for ability texts.
		foreach (StationAbilityType a in new StationAbilityType[] { StationAbilityType.EMP, StationAbilityType.Nova })
		{
			AssertHasString(TextDataManager.GetStationAbilityNameText(a), a.ToString());
			AssertHasString(TextDataManager.GetStationAbilityDescriptionText(a), a.ToString());
			AssertHasString("TT_" + a + "ShortDesc");
		}
		foreach (PersistentUpgradeType u in Enum.GetValues(typeof(PersistentUpgradeType)))
			AssertHasString(TextDataManager.GetPersistentUpgradeNameText(u), u.ToString());
		foreach (DailyQuestType q in Enum.GetValues(typeof(DailyQuestType)))
			AssertHasString("Quest_" + q);
		// Campaign levels run from 0 up to and including CAMPAIGN_NUM_LEVELS; endless maps run
		// from 1.
		for (int level = 0; level <= GlobalDefines.CAMPAIGN_NUM_LEVELS; ++level)
		{
			AssertHasString(TextDataManager.GetLevelNameText(1, level, GameMode.Campaign), "level " + level);
			AssertHasString(TextDataManager.GetLevelDescriptionText(1, level, GameMode.Campaign), "level " + level);
		}
		for (int map = 1; map <= GlobalDefines.ENDLESS_NUM_LEVELS; ++map)
			AssertHasString(TextDataManager.GetLevelNameText(1, map, GameMode.Protect), "map " + map);

		// Every line of the strings file has its second language.
		foreach (string line in Resources.Load<TextAsset>(MultiLanguageManager.STRINGS_RESOURCE).text.Split('\n'))
		{
			// Blank lines and lines that begin with # are skipped. Every other line must split
			// into exactly three tab-separated fields, with no empty field between two tabs.
			if (line.Trim().Length > 0 && !line.StartsWith("#"))
				Assert.True(line.TrimEnd('\r').Split('\t').Length == 3 && !line.Contains("\t\t"), line);
		}
	}

	[Fact]
	public void MissingStringsFallBackToEnglishThenToTheKeyWithOneWarning()
	{
		Play.Start();
		// The random suffix makes the key new, so its warning can't have been logged already.
		string key = "No_Such_Key_" + Guid.NewGuid().ToString("N");
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		try
		{
			MultiLanguageManager.SetLanguage("Klingon");
			// A language with no strings falls back to English.
			Assert.Equal("Close", MultiLanguageManager.GetString("Btn_Close"));
			// Console output is captured only around the two missing-key lookups.
			Console.SetOut(log);
			Assert.Equal(key, MultiLanguageManager.GetString(key));
			Assert.Equal(key, MultiLanguageManager.GetString(key));
		}
		finally
		{
			Console.SetOut(console);
			MultiLanguageManager.SetLanguage(MultiLanguageManager.DEFAULT_LANGUAGE);
		}
		// Two lookups of the missing key return the key both times but log it once.
		Assert.Single(Regex.Matches(log.ToString(), key));

		// A label beside its Text shows the string of the key it is given.
		GameObject go = new GameObject("Label");
		UnityEngine.UI.Text text = go.AddComponent<UnityEngine.UI.Text>();
		// Giving the key to MLTText sets the Text beside it at once.
		go.AddComponent<MLTText>().SetTextKey("Btn_Close");
		Assert.Equal("Close", text.text);
	}

	static void AssertHasString(string key)
	{
		// A missing key comes back as itself, so any other result means a string exists.
		Assert.NotEqual(key, MultiLanguageManager.GetString(key));
	}

	static void AssertHasString(string text, string what)
	{
		// The text must be non-empty and must not look like a raw key; the failure message names
		// the thing checked and what it showed.
		Assert.False(string.IsNullOrEmpty(text) || RAW_KEY.IsMatch(text), what + ": " + text);
	}
}
