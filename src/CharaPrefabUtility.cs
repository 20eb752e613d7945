/*
 * Resolves character prefab names, IDs and asset paths from one of two sources: when
 * ResourceLoader.NeedDownloadData is set it queries the ABD download dictionaries, otherwise it
 * probes the file system under Assets/Design/Prefabs/Character/<season>/Chara or /Mini. The
 * ID-to-name helpers feed the path resolvers, and the path resolvers feed the existence checks.
 * GetPrefabSavePath builds that same folder layout for a chosen season. It also collects locator
 * transforms from a character object and maps season names back to CharaReleaseSeason values.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class CharaPrefabUtility : MonoBehaviour
{
	public static List<string> GetPrefabPathList()
	{
		return new List<string>(CharaPrefabUtility.GetPrefabPaths());
	}

	/// <summary>
	/// Gathers file names from every ABD directory whose key starts with the character prefab root,
	/// so subfolders such as each season's Chara and Mini folders are included. The order follows
	/// the dictionary's enumeration.
	/// </summary>
	public static string[] GetPrefabPaths()
	{
		List<string> list = new List<string>();
		foreach (string text in ABD.DirectoryDictionary.Keys)
		{
			if (text.StartsWith("Assets/Design/Prefabs/Character"))
			{
				foreach (DownloadData downloadData in ABD.DirectoryDictionary[text])
				{
					list.Add(downloadData.FileName);
				}
			}
		}
		return list.ToArray();
	}

	public static string[] GetPrefabNames()
	{
		return CharaPrefabUtility.GetPrefabNameList().ToArray();
	}

	public static List<string> GetPrefabNameList()
	{
		List<string> prefabPathList = CharaPrefabUtility.GetPrefabPathList();
		List<string> nameList = new List<string>();
		// Path.GetFileNameWithoutExtension strips both folder and ".prefab", e.g.
		// ".../Chara/chara_12345.prefab" becomes "chara_12345".
		prefabPathList.ForEach(delegate(string path)
		{
			nameList.AddSafely(Path.GetFileNameWithoutExtension(path));
		});
		return nameList;
	}

	public static int GetPrefabCount()
	{
		return CharaPrefabUtility.GetPrefabPaths().Length;
	}

	public static bool PrefabExists(string prefabName)
	{
		// In download mode existence means the resolved path is a key in ABD.DataDictionary;
		// otherwise the file must exist on disk.
		if (ResourceLoader.NeedDownloadData)
		{
			return ABD.DataDictionary.ContainsKey(CharaPrefabUtility.PrefabNameToFullPath(prefabName));
		}
		return File.Exists(CharaPrefabUtility.PrefabNameToFullPath(prefabName));
	}

	public static bool PrefabExists(int prefabID)
	{
		return CharaPrefabUtility.PrefabExists(CharaPrefabUtility.PrefabIDToName(prefabID));
	}

	public static bool PrefabExistsMini(int prefabID)
	{
		if (ResourceLoader.NeedDownloadData)
		{
			return ABD.DataDictionary.ContainsKey(CharaPrefabUtility.PrefabIDToFullPathMini(prefabID));
		}
		return File.Exists(CharaPrefabUtility.PrefabIDToFullPathMini(prefabID));
	}

	/// <summary>
	/// Takes a bare name without extension. In download mode the name plus ".prefab" is looked up
	/// directly in ABD.NameDictionary. Otherwise each season in CharaConstants.Seasons is tried in
	/// order, and the first existing file wins. Example: "chara_12345" is tried as
	/// "Assets/Design/Prefabs/Character/&lt;season name&gt;/Chara/chara_12345.prefab".
	/// </summary>
	public static string PrefabNameToFullPath(string prefabName)
	{
		string prefabFileName = prefabName + ".prefab";
		if (ResourceLoader.NeedDownloadData)
		{
			if (ABD.NameDictionary.ContainsKey(prefabFileName))
			{
				return ABD.NameDictionary[prefabFileName].loadPath;
			}
		}
		else
		{
			foreach (CharaReleaseSeason arg in CharaConstants.Seasons)
			{
				string text = string.Concat(new string[]
				{
					"Assets/Design/Prefabs/Character/",
					arg.ToName(),
					"/Chara/",
					prefabFileName
				});
				if (File.Exists(text))
				{
					return text;
				}
			}
		}
		// Returned when nothing is found in either mode, so callers must test for an empty result
		// rather than null.
		return string.Empty;
	}

	public static string PrefabIDToFullPath(int prefabID)
	{
		return CharaPrefabUtility.PrefabNameToFullPath(CharaPrefabUtility.PrefabIDToName(prefabID));
	}

	/// <summary>
	/// Same lookup as PrefabNameToFullPath but for the "mini_" name and the season's Mini folder.
	/// </summary>
	public static string PrefabIDToFullPathMini(int prefabID)
	{
		string prefabFileName = CharaPrefabUtility.PrefabIDToNameMini(prefabID) + ".prefab";
		if (ResourceLoader.NeedDownloadData)
		{
			if (ABD.NameDictionary.ContainsKey(prefabFileName))
			{
				return ABD.NameDictionary[prefabFileName].loadPath;
			}
		}
		else
		{
			foreach (CharaReleaseSeason arg in CharaConstants.Seasons)
			{
				string text = string.Concat(new string[]
				{
					"Assets/Design/Prefabs/Character/",
					arg.ToName(),
					"/Mini/",
					prefabFileName
				});
				if (File.Exists(text))
				{
					return text;
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Always pads to nine digits, e.g. 12345 gives "mini_000012345".
	/// </summary>
	public static string PrefabIDToNameMini(int prefabID)
	{
		return "mini_" + prefabID.ToString("D9");
	}

	public static string PrefabIDToFileNameMini(int prefabID)
	{
		return CharaPrefabUtility.PrefabIDToNameMini(prefabID) + ".prefab";
	}

	public static string PrefabIDToFileName(int prefabID)
	{
		return CharaPrefabUtility.PrefabIDToName(prefabID) + ".prefab";
	}

	public static string PrefabIDToName(int prefabID)
	{
		// IDs below 100000 are not padded, so 12345 gives "chara_12345". Larger IDs are padded to
		// nine digits, so 1234567 gives "chara_001234567".
		if (prefabID < 100000)
		{
			return "chara_" + prefabID.ToString();
		}
		return "chara_" + prefabID.ToString("D9");
	}

	public static int PrefabNameToPrefabID(string prefabName)
	{
		// Removes every "chara_" occurrence, so "chara_001234567" parses from "001234567". A
		// "mini_" name keeps its prefix and is not a plain number.
		string s = prefabName.Replace("chara_", string.Empty);
		return s.ToInt(0);
	}

	public static List<string> GetLocatorNameList(GameObject charaObject)
	{
		return (from loc in CharaPrefabUtility.GetLocatorList(charaObject)
		select loc.name).ToList<string>();
	}

	/// <summary>
	/// Collects all descendants once, then appends matches grouped by prefix: "root" first, then
	/// "eff_", then "mot_". Each group keeps the child list's order. The three prefixes cannot
	/// overlap, so no transform is listed twice.
	/// </summary>
	public static List<Transform> GetLocatorList(GameObject charaObject)
	{
		List<GameObject> childListRecursively = charaObject.GetChildListRecursively();
		List<Transform> list = new List<Transform>(from child in childListRecursively
		where child.name.StartsWith("root")
		select child.transform);
		list.AddRange(from child in childListRecursively
		where child.name.StartsWith("eff_")
		select child.transform);
		list.AddRange(from child in childListRecursively
		where child.name.StartsWith("mot_")
		select child.transform);
		return list;
	}

	/// <summary>
	/// Builds the path without checking that the file exists. It uses the same Chara/Mini layout
	/// and naming that the non-download branches of the path resolvers search.
	/// </summary>
	public static string GetPrefabSavePath(CharaReleaseSeason season, int prefabID, bool isMini = false)
	{
		string text = isMini ? "Mini" : "Chara";
		string str = (isMini ? CharaPrefabUtility.PrefabIDToNameMini(prefabID) : CharaPrefabUtility.PrefabIDToName(prefabID)) + ".prefab";
		return string.Concat(new string[]
		{
			"Assets/Design/Prefabs/Character/",
			season.ToName(),
			"/",
			text,
			"/",
			str
		});
	}

	/// <summary>
	/// Compares against each season's ToName() in CharaConstants.Seasons order. A null or empty
	/// string, or one with no match, falls back to Season_1_0.
	/// </summary>
	public static CharaReleaseSeason StringToSeason(string seasonString)
	{
		if (!seasonString.IsNullOrEmpty())
		{
			foreach (CharaReleaseSeason charaReleaseSeason in CharaConstants.Seasons)
			{
				if (charaReleaseSeason.ToName() == seasonString)
				{
					return charaReleaseSeason;
				}
			}
		}
		return CharaReleaseSeason.Season_1_0;
	}
}
