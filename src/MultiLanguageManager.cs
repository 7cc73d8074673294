using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's strings in each language, read from Resources "Strings" (a tab-separated table:
/// a key column, then one column per language, with the language names in the header line).
/// A key missing in the current language gives the English string; a key missing entirely gives
/// the key itself and logs a warning once. The language is kept in memory, "English" at start.
/// </summary>
public static class MultiLanguageManager
{
	public const string DEFAULT_LANGUAGE = "English";
	public const string STRINGS_RESOURCE = "Strings";

	private static string m_CurrentLanguage = DEFAULT_LANGUAGE;
	private static List<string> m_Languages = null;
	private static Dictionary<string, string[]> m_Strings = null;
	private static HashSet<string> m_WarnedKeys = new HashSet<string>();

	////
	//// External functions
	////
	public static string GetCurrentLanguage()
	{
		return m_CurrentLanguage;
	}

	/// <summary>
	/// Switches the language and shows every active MLTText anew.
	/// </summary>
	public static void SetLanguage(string language)
	{
		LoadStrings();
		if (m_Languages.IndexOf(language) < 0)
		{
			Debug.LogWarning("MultiLanguageManager: no strings for language " + language + ", English is shown.");
		}
		m_CurrentLanguage = language;

		foreach (MLTText text in UnityEngine.Object.FindObjectsOfType<MLTText>())
		{
			text.Refresh();
		}
	}

	public static string GetString(string key)
	{
		if (string.IsNullOrEmpty(key))
		{
			return string.Empty;
		}

		LoadStrings();
		string[] row;
		if (m_Strings.TryGetValue(key, out row))
		{
			int column = m_Languages.IndexOf(m_CurrentLanguage);
			if (column >= 0 && column < row.Length && !string.IsNullOrEmpty(row[column]))
			{
				return row[column];
			}
			int english = m_Languages.IndexOf(DEFAULT_LANGUAGE);
			if (english >= 0 && english < row.Length && !string.IsNullOrEmpty(row[english]))
			{
				return row[english];
			}
		}

		if (m_WarnedKeys.Add(key))
		{
			Debug.LogWarning("MultiLanguageManager: no string for key " + key);
		}
		return key;
	}

	////
	//// Internal
	////
	private static void LoadStrings()
	{
		if (m_Strings != null)
		{
			return;
		}

		m_Languages = new List<string>();
		m_Strings = new Dictionary<string, string[]>();

		TextAsset asset = Resources.Load<TextAsset>(STRINGS_RESOURCE);
		if (asset == null)
		{
			Debug.LogError("MultiLanguageManager: Resources " + STRINGS_RESOURCE + " not found.");
			return;
		}

		string[] lines = asset.text.Split('\n');
		bool bHeaderRead = false;
		foreach (string rawLine in lines)
		{
			string line = rawLine.TrimEnd('\r');
			// Blank lines and # comments separate the sections.
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}

			string[] cells = line.Split('\t');
			if (!bHeaderRead)
			{
				// Header: Key, then the language names.
				for (int i = 1; i < cells.Length; ++i)
				{
					m_Languages.Add(cells[i].Trim());
				}
				bHeaderRead = true;
				continue;
			}

			string[] row = new string[m_Languages.Count];
			for (int i = 1; i < cells.Length && i <= row.Length; ++i)
			{
				// "\n" in the file stands for a line break.
				row[i - 1] = cells[i].Replace("\\n", "\n");
			}
			m_Strings[cells[0].Trim()] = row;
		}
	}
}
