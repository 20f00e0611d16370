// Stand-in for NGUI (Localization): the texts of Resources/Localization.csv, one column a language.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static bool loaded;
	static string[] languages;
	static Dictionary<string, string[]> texts = new Dictionary<string, string[]>();
	static int current = -1;

	/// <summary>The language names of the CSV's first row; null when there is no data.</summary>
	public static string[] knownLanguages
	{
		get { Load(); return languages; }
	}

	/// <summary>The current language (the first column by default). Setting a known language
	/// updates the text of every enabled UILocalize; an unknown one is ignored.</summary>
	public static string language
	{
		get
		{
			Load();
			return current >= 0 ? languages[current] : "";
		}
		set
		{
			Load();
			if (languages == null) return;
			int index = Array.IndexOf(languages, value);
			if (index < 0 || index == current) return;
			current = index;
			foreach (UILocalize loc in UnityEngine.Object.FindObjectsOfType<UILocalize>())
				if (loc.enabled) loc.OnLocalize();
		}
	}

	/// <summary>The text of key in the current language, or the key itself when it has none.</summary>
	public static string Get(string key)
	{
		Load();
		if (string.IsNullOrEmpty(key)) return key;
		string[] row;
		if (current >= 0 && texts.TryGetValue(key, out row) && current < row.Length && !string.IsNullOrEmpty(row[current]))
			return row[current];
		return key;
	}

	public static bool Exists(string key)
	{
		Load();
		return key != null && texts.ContainsKey(key);
	}

	static void Load()
	{
		if (loaded) return;
		loaded = true;
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		string csv = asset != null ? asset.text : null;
		if (string.IsNullOrEmpty(csv)) return;
		List<List<string>> rows = ReadCsv(csv);
		if (rows.Count == 0 || rows[0].Count < 2) return;
		List<string> header = rows[0];
		languages = new string[header.Count - 1];
		for (int i = 1; i < header.Count; i++) languages[i - 1] = header[i].Trim();
		for (int r = 1; r < rows.Count; r++)
		{
			List<string> row = rows[r];
			if (row.Count == 0 || string.IsNullOrEmpty(row[0])) continue;
			string[] values = new string[languages.Length];
			for (int i = 0; i < values.Length && i + 1 < row.Count; i++)
				values[i] = row[i + 1].Replace("\\n", "\n");
			texts[row[0].Trim()] = values;
		}
		current = 0;
	}

	/// <summary>Rows of fields; quoted fields may hold commas, line breaks and doubled quotes.</summary>
	static List<List<string>> ReadCsv(string text)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		bool any = false;
		int i = 0;
		if (text.Length > 0 && text[0] == '\uFEFF') i = 1;
		for (; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c == '"')
				{
					if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
					else quoted = false;
				}
				else field.Append(c);
			}
			else if (c == '"') { quoted = true; any = true; }
			else if (c == ',') { row.Add(field.ToString()); field.Clear(); any = true; }
			else if (c == '\r' || c == '\n')
			{
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
				if (any || field.Length > 0) row.Add(field.ToString());
				if (row.Count > 0) rows.Add(row);
				row = new List<string>();
				field.Clear();
				any = false;
			}
			else { field.Append(c); any = true; }
		}
		if (any || field.Length > 0) row.Add(field.ToString());
		if (row.Count > 0) rows.Add(row);
		return rows;
	}
}
