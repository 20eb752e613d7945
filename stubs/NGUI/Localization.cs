// Stand-in for NGUI's Localization: the table of interface texts by key, one column per
// language, read from CSV text assets (the first row names the columns: KEY, then languages).
// The table is the text asset "Localization" of the resources, read on first use; LoadCSV adds
// more. Get answers the text in the current language, or the key itself when it has none. A
// change of language is sent (OnLocalize) to the active objects under each UIRoot.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, string[]> mDictionary = new Dictionary<string, string[]>();
	static List<string> mLanguages = new List<string>();
	static string mLanguage;
	static bool mLoaded = false;

	public static string language
	{
		get
		{
			EnsureLoaded();
			if (string.IsNullOrEmpty(mLanguage) && mLanguages.Count > 0) mLanguage = mLanguages[0];
			return mLanguage;
		}
		set
		{
			EnsureLoaded();
			if (mLanguage == value) return;
			mLanguage = value;
			for (int i = 0; i < UIRoot.list.Count; ++i)
			{
				if (UIRoot.list[i] != null) Broadcast(UIRoot.list[i].transform);
			}
		}
	}

	/// Tells the active objects of an interface that the language has changed (OnLocalize).
	static void Broadcast(Transform t)
	{
		if (!t.gameObject.activeInHierarchy) return;
		t.gameObject.SendMessage("OnLocalize", SendMessageOptions.DontRequireReceiver);
		for (int i = 0; i < t.childCount; ++i)
		{
			Broadcast(t.GetChild(i));
		}
	}

	static void EnsureLoaded()
	{
		if (mLoaded) return;
		mLoaded = true;
		TextAsset asset = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
		if (asset != null) LoadCSV(asset, true);
	}

	/// Reads a CSV table. With merge, its rows and languages are added to those already known;
	/// without, it replaces them.
	public static bool LoadCSV(TextAsset asset, bool merge)
	{
		EnsureLoaded();
		if (asset == null || asset.text == null) return false;
		List<List<string>> rows = ReadCSV(asset.text);
		if (rows.Count == 0 || rows[0].Count < 2) return false;

		if (!merge)
		{
			mDictionary.Clear();
			mLanguages.Clear();
		}

		List<string> header = rows[0];
		int[] columns = new int[header.Count];
		for (int c = 1; c < header.Count; ++c)
		{
			int index = mLanguages.IndexOf(header[c]);
			if (index < 0)
			{
				mLanguages.Add(header[c]);
				index = mLanguages.Count - 1;
			}
			columns[c] = index;
		}

		for (int r = 1; r < rows.Count; ++r)
		{
			List<string> row = rows[r];
			if (row.Count == 0 || string.IsNullOrEmpty(row[0])) continue;
			string[] values;
			if (!mDictionary.TryGetValue(row[0], out values)) values = new string[0];
			if (values.Length < mLanguages.Count) System.Array.Resize(ref values, mLanguages.Count);
			for (int c = 1; c < row.Count && c < header.Count; ++c)
			{
				values[columns[c]] = row[c];
			}
			mDictionary[row[0]] = values;
		}
		return true;
	}

	/// The key's text in the current language, or the key when there is none.
	public static string Get(string key)
	{
		if (string.IsNullOrEmpty(key)) return null;
		EnsureLoaded();
		string[] values;
		if (mDictionary.TryGetValue(key, out values))
		{
			int index = mLanguages.IndexOf(language);
			if (index < 0) index = 0;
			if (index < values.Length && values[index] != null) return values[index];
		}
		return key;
	}

	/// Splits CSV text into rows of fields: commas separate fields, double quotes enclose fields
	/// that hold commas, quotes ("" for one) or line breaks.
	static List<List<string>> ReadCSV(string text)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		bool any = false;
		for (int i = 0; i < text.Length; ++i)
		{
			char c = text[i];
			if (quoted)
			{
				if (c == '"')
				{
					if (i + 1 < text.Length && text[i + 1] == '"')
					{
						field.Append('"');
						++i;
					}
					else quoted = false;
				}
				else field.Append(c);
				continue;
			}
			if (c == '"')
			{
				quoted = true;
				any = true;
			}
			else if (c == ',')
			{
				row.Add(field.ToString());
				field.Length = 0;
				any = true;
			}
			else if (c == '\n' || c == '\r')
			{
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') ++i;
				if (any || field.Length > 0)
				{
					row.Add(field.ToString());
					rows.Add(row);
				}
				row = new List<string>();
				field.Length = 0;
				any = false;
			}
			else
			{
				field.Append(c);
				any = true;
			}
		}
		if (any || field.Length > 0)
		{
			row.Add(field.ToString());
			rows.Add(row);
		}
		return rows;
	}
}
