/*
 * Parses tips setting text into a map from telop type to an array of ids. Each line reads
 * TYPE:ids, with ids separated by commas. The constructor runs parse once and exposes the result
 * through TelopDir. Whitespace is stripped, and blank lines, lines starting with # and lines
 * without a colon are skipped. Unknown type names and lines whose value is all add no entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Tipsのパーサー
/// Prefabを読み込んではいるが、アセットバンドル前提のパーサー実装になっている
/// </summary>
public class TipsSettingParser {
	private const string settingFilename = "TipsSetting.txt";
	private const string localizeFilename = "TipsLocalization.txt";
	public const string SettingPath = "Assets/Design/Texts/Tips/TipsSetting.txt";
	public const string LocalizePath = "Assets/Design/Texts/Tips/TipsLocalization.txt";

	/// <summary>
	/// Keys must match the text before the colon exactly, including case; any other name makes the
	/// line be skipped.
	/// </summary>
	private Dictionary<string, AssetBundleWaitMain.TelopType> typeNameDic = new Dictionary<string, AssetBundleWaitMain.TelopType>() {
		{"TUTORIAL", AssetBundleWaitMain.TelopType.TUTORIAL},
		{"STORY", AssetBundleWaitMain.TelopType.STORY},
		{"CHALLENGE", AssetBundleWaitMain.TelopType.CHALLENGE},
		{"CHARACTER", AssetBundleWaitMain.TelopType.CHARACTER},
		{"YOUBI", AssetBundleWaitMain.TelopType.YOUBI},
		{"TOUHA", AssetBundleWaitMain.TelopType.TOUHA},
		{"TOUHA_PROLOGUE", AssetBundleWaitMain.TelopType.TOUHA_PROLOGUE},
		{"TOUHA_EPILOGUE", AssetBundleWaitMain.TelopType.TOUHA_EPILOGUE},
		{"RAID", AssetBundleWaitMain.TelopType.RAID},
		{"RAID_PROLOGUE", AssetBundleWaitMain.TelopType.RAID_PROLOGUE},
		{"RAID_EPILOGUE", AssetBundleWaitMain.TelopType.RAID_EPILOGUE},
		{"RAID_BOSS", AssetBundleWaitMain.TelopType.RAID_BOSS},
		{"KOURIN", AssetBundleWaitMain.TelopType.KOURIN},
		{"SEIHA", AssetBundleWaitMain.TelopType.SEIHA},
		{"TOUHA_BONUS", AssetBundleWaitMain.TelopType.TOUHA_BONUS},
		{"RAID_BONUS", AssetBundleWaitMain.TelopType.RAID_BONUS},
		{"KOURIN_BONUS", AssetBundleWaitMain.TelopType.KOURIN_BONUS},
		{"ARENA", AssetBundleWaitMain.TelopType.ARENA},
		{"ARENA_SEIHA", AssetBundleWaitMain.TelopType.ARENA_SEIHA},
		{"MULTI", AssetBundleWaitMain.TelopType.MULTI},
		{"ALL_DOWNLOAD", AssetBundleWaitMain.TelopType.ALL_DOWNLOAD },
	};
	public Dictionary<AssetBundleWaitMain.TelopType, int[]> TelopDir { get; private set; }

	public TipsSettingParser(string text) {
		TelopDir = new Dictionary<AssetBundleWaitMain.TelopType, int[]>();
		// parse returns an empty dictionary on null text, so TelopDir is never null.
		TelopDir = parse(text);
	}

	private Dictionary<AssetBundleWaitMain.TelopType, int[]> parse(string text) {
		var dir = new Dictionary<AssetBundleWaitMain.TelopType, int[]>();
		if (text == null) return dir;

		// Only CR, tab and space are removed, so "STORY : 1, 2" becomes "STORY:1,2".
		text = text.Replace("\r", string.Empty);
		text = text.Replace("\t", string.Empty);
		text = text.Replace(" ", string.Empty);

		var textArray = text.Split('\n');
		foreach (var str in textArray) {
			if (str.Length <= 0) continue;

			if (str[0] == '#') continue;

			// Only the first two pieces are read; anything after a second colon is ignored.
			var parameters = str.Split(':');
			if (parameters.Length < 2) continue;

			string typeKey = parameters[0].Replace(" ", string.Empty);
			if (!typeNameDic.ContainsKey(typeKey)) {
				continue;
			}
			AssetBundleWaitMain.TelopType type = typeNameDic[typeKey];

			// The comparison is case-sensitive, so only lowercase all matches; such a type ends up
			// with no entry, as if it were never listed.
			if (parameters[1] == "all") continue;

			//指定の場合
			var idArray = parameters[1].Split(',');
			if (0 < idArray.Length) {
				//valueをInt配列化
				var idList = new List<int>();
				foreach (var id in idArray) {
					// Values that ToInt turns into -1 are left out of the array.
					int num = id.ToInt(-1);
					if (num != -1)
						idList.Add(num);
				}
				// Dictionary.Add throws ArgumentException if a type appears on two lines, so each
				// type may be listed once; "STORY:" adds an empty array.
				dir.Add(type, idList.ToArray());
			}
		}

		return dir;
	}
}
