/// <summary>
/// Lists every background-music track the game can name, each tied to a cue sheet name through the
/// BGMInfo attribute. The extension class turns a track into its cue sheet name or its prefab asset
/// path, using switch tables rather than reading the attribute. Adding a track therefore means
/// adding the enum member, its attribute and a case in each of the two switches. If a case is
/// missing, the member falls to the default branch and gets an empty string from both methods.
/// </summary>
public enum BGMType
{
	/// <summary>
	/// Setting None to -1 makes the first real track, BGM_B01, equal 0, and each later member is
	/// one higher. With 44 tracks, BGM_F01 ends at 43. Inserting a member in the middle shifts the
	/// numbers of all members after it.
	/// </summary>
	None = -1,
	/// <summary>
	/// This is an alias with the same value -1. Because two names share one value, ToString on that
	/// value may give either name.
	/// </summary>
	NONE = None,
	
	/// <summary>
	/// The attribute text and the string returned by CueSheetName must be written the same way by
	/// hand, since neither one is derived from the other.
	/// </summary>
	[BGMInfo("bgm_b01_cue_sheet")]BGM_B01,
	[BGMInfo("bgm_b02_cue_sheet")]BGM_B02,
	[BGMInfo("bgm_b03_cue_sheet")]BGM_B03,
	[BGMInfo("bgm_b04_cue_sheet")]BGM_B04,
	[BGMInfo("bgm_b05_cue_sheet")]BGM_B05,
	[BGMInfo("bgm_b06_cue_sheet")]BGM_B06,
	[BGMInfo("bgm_b07_cue_sheet")]BGM_B07,
	[BGMInfo("bgm_b08_cue_sheet")]BGM_B08,
	[BGMInfo("bgm_b09_cue_sheet")]BGM_B09,
	[BGMInfo("bgm_b10_cue_sheet")]BGM_B10,
	[BGMInfo("bgm_m01_cue_sheet")]BGM_M01,
	[BGMInfo("bgm_s01_cue_sheet")]BGM_S01,
	[BGMInfo("bgm_s02_cue_sheet")]BGM_S02,
	[BGMInfo("bgm_s03_cue_sheet")]BGM_S03,
	[BGMInfo("bgm_s04_cue_sheet")]BGM_S04,
	[BGMInfo("bgm_s05_cue_sheet")]BGM_S05,
	[BGMInfo("bgm_s06_cue_sheet")]BGM_S06,
	[BGMInfo("bgm_s07_cue_sheet")]BGM_S07,
	[BGMInfo("bgm_s08_cue_sheet")]BGM_S08,
	[BGMInfo("bgm_s09_cue_sheet")]BGM_S09,
	[BGMInfo("bgm_s10_cue_sheet")]BGM_S10,
	[BGMInfo("bgm_t01_cue_sheet")]BGM_T01,
	[BGMInfo("bgm_a01_cue_sheet")]BGM_A01,
	[BGMInfo("bgm_a02_cue_sheet")]BGM_A02,
	[BGMInfo("bgm_c01_cue_sheet")]BGM_C01,
	[BGMInfo("bgm_c02_cue_sheet")]BGM_C02,
	[BGMInfo("bgm_e01_cue_sheet")]BGM_E01,
	[BGMInfo("bgm_e02_cue_sheet")]BGM_E02,
	[BGMInfo("bgm_e03_cue_sheet")]BGM_E03,
	[BGMInfo("bgm_e04_cue_sheet")]BGM_E04,
	[BGMInfo("bgm_e05_cue_sheet")]BGM_E05,
	[BGMInfo("bgm_e06_cue_sheet")]BGM_E06,
	[BGMInfo("bgm_e07_cue_sheet")]BGM_E07,
	[BGMInfo("bgm_e08_cue_sheet")]BGM_E08,
	[BGMInfo("bgm_e09_cue_sheet")]BGM_E09,
	[BGMInfo("bgm_e10_cue_sheet")]BGM_E10,
	[BGMInfo("bgm_g01_cue_sheet")]BGM_G01,
	[BGMInfo("bgm_g02_cue_sheet")]BGM_G02,
	[BGMInfo("bgm_v01_cue_sheet")]BGM_V01,
	[BGMInfo("bgm_v02_cue_sheet")]BGM_V02,
	[BGMInfo("bgm_d01_cue_sheet")]BGM_D01,
	[BGMInfo("bgm_d02_cue_sheet")]BGM_D02,
	[BGMInfo("bgm_d03_cue_sheet")]BGM_D03,
	[BGMInfo("bgm_f01_cue_sheet")]BGM_F01,
}

/// <summary>
/// Both methods use the same set of cases, so a track missing from one switch but present in the
/// other gets a cue sheet name with no prefab path, or the reverse.
/// </summary>
public static class BGMTypeExtensions
{
	// CueSheetNameを取得する
	public static string CueSheetName(this BGMType bgmType)
	{
		// Both None and NONE, or any integer cast to BGMType that matches no member, reach the
		// default case.
		switch (bgmType)
		{
			case BGMType.BGM_B01: return "bgm_b01_cue_sheet";
			case BGMType.BGM_B02: return "bgm_b02_cue_sheet";
			case BGMType.BGM_B03: return "bgm_b03_cue_sheet";
			case BGMType.BGM_B04: return "bgm_b04_cue_sheet";
			case BGMType.BGM_B05: return "bgm_b05_cue_sheet";
			case BGMType.BGM_B06: return "bgm_b06_cue_sheet";
			case BGMType.BGM_B07: return "bgm_b07_cue_sheet";
			case BGMType.BGM_B08: return "bgm_b08_cue_sheet";
			case BGMType.BGM_B09: return "bgm_b09_cue_sheet";
			case BGMType.BGM_B10: return "bgm_b10_cue_sheet";
			case BGMType.BGM_M01: return "bgm_m01_cue_sheet";
			case BGMType.BGM_S01: return "bgm_s01_cue_sheet";
			case BGMType.BGM_S02: return "bgm_s02_cue_sheet";
			case BGMType.BGM_S03: return "bgm_s03_cue_sheet";
			case BGMType.BGM_S04: return "bgm_s04_cue_sheet";
			case BGMType.BGM_S05: return "bgm_s05_cue_sheet";
			case BGMType.BGM_S06: return "bgm_s06_cue_sheet";
			case BGMType.BGM_S07: return "bgm_s07_cue_sheet";
			case BGMType.BGM_S08: return "bgm_s08_cue_sheet";
			case BGMType.BGM_S09: return "bgm_s09_cue_sheet";
			case BGMType.BGM_S10: return "bgm_s10_cue_sheet";
			case BGMType.BGM_T01: return "bgm_t01_cue_sheet";
			case BGMType.BGM_A01: return "bgm_a01_cue_sheet";
			case BGMType.BGM_A02: return "bgm_a02_cue_sheet";
			case BGMType.BGM_C01: return "bgm_c01_cue_sheet";
			case BGMType.BGM_C02: return "bgm_c02_cue_sheet";
			case BGMType.BGM_E01: return "bgm_e01_cue_sheet";
			case BGMType.BGM_E02: return "bgm_e02_cue_sheet";
			case BGMType.BGM_E03: return "bgm_e03_cue_sheet";
			case BGMType.BGM_E04: return "bgm_e04_cue_sheet";
			case BGMType.BGM_E05: return "bgm_e05_cue_sheet";
			case BGMType.BGM_E06: return "bgm_e06_cue_sheet";
			case BGMType.BGM_E07: return "bgm_e07_cue_sheet";
			case BGMType.BGM_E08: return "bgm_e08_cue_sheet";
			case BGMType.BGM_E09: return "bgm_e09_cue_sheet";
			case BGMType.BGM_E10: return "bgm_e10_cue_sheet";
			case BGMType.BGM_G01: return "bgm_g01_cue_sheet";
			case BGMType.BGM_G02: return "bgm_g02_cue_sheet";
			case BGMType.BGM_V01: return "bgm_v01_cue_sheet";
			case BGMType.BGM_V02: return "bgm_v02_cue_sheet";
			case BGMType.BGM_D01: return "bgm_d01_cue_sheet";
			case BGMType.BGM_D02: return "bgm_d02_cue_sheet";
			case BGMType.BGM_D03: return "bgm_d03_cue_sheet";
			case BGMType.BGM_F01: return "bgm_f01_cue_sheet";

			// For example, CueSheetName(BGMType.None) returns an empty string, so callers should
			// check for empty before using the result.
			default: return string.Empty;	// ありえないはずだけど一応
		}
	}

	// プレハブパスを取得する
	public static string PrefabPath(this BGMType bgmType)
	{
		// This path starts with "Assets/" and ends in ".prefab", so it is a project-relative asset
		// path, not the extension-less path that Resources.Load takes.
		string subPath1 = "Assets/Resources/Prefabs/Sounds/Bgm/";

		string subPath2 = "bgm_";
		switch (bgmType)
		{
			case BGMType.BGM_B01: subPath2 += "b01"; break;
			case BGMType.BGM_B02: subPath2 += "b02"; break;
			case BGMType.BGM_B03: subPath2 += "b03"; break;
			case BGMType.BGM_B04: subPath2 += "b04"; break;
			case BGMType.BGM_B05: subPath2 += "b05"; break;
			case BGMType.BGM_B06: subPath2 += "b06"; break;
			case BGMType.BGM_B07: subPath2 += "b07"; break;
			case BGMType.BGM_B08: subPath2 += "b08"; break;
			case BGMType.BGM_B09: subPath2 += "b09"; break;
			case BGMType.BGM_B10: subPath2 += "b10"; break;
			case BGMType.BGM_M01: subPath2 += "m01"; break;
			case BGMType.BGM_S01: subPath2 += "s01"; break;
			case BGMType.BGM_S02: subPath2 += "s02"; break;
			case BGMType.BGM_S03: subPath2 += "s03"; break;
			case BGMType.BGM_S04: subPath2 += "s04"; break;
			case BGMType.BGM_S05: subPath2 += "s05"; break;
			case BGMType.BGM_S06: subPath2 += "s06"; break;
			case BGMType.BGM_S07: subPath2 += "s07"; break;
			case BGMType.BGM_S08: subPath2 += "s08"; break;
			case BGMType.BGM_S09: subPath2 += "s09"; break;
			case BGMType.BGM_S10: subPath2 += "s10"; break;
			case BGMType.BGM_T01: subPath2 += "t01"; break;
			case BGMType.BGM_A01: subPath2 += "a01"; break;
			case BGMType.BGM_A02: subPath2 += "a02"; break;
			case BGMType.BGM_C01: subPath2 += "c01"; break;
			case BGMType.BGM_C02: subPath2 += "c02"; break;
			case BGMType.BGM_E01: subPath2 += "e01"; break;
			case BGMType.BGM_E02: subPath2 += "e02"; break;
			case BGMType.BGM_E03: subPath2 += "e03"; break;
			case BGMType.BGM_E04: subPath2 += "e04"; break;
			case BGMType.BGM_E05: subPath2 += "e05"; break;
			case BGMType.BGM_E06: subPath2 += "e06"; break;
			case BGMType.BGM_E07: subPath2 += "e07"; break;
			case BGMType.BGM_E08: subPath2 += "e08"; break;
			case BGMType.BGM_E09: subPath2 += "e09"; break;
			case BGMType.BGM_E10: subPath2 += "e10"; break;
			case BGMType.BGM_G01: subPath2 += "g01"; break;
			case BGMType.BGM_G02: subPath2 += "g02"; break;
			case BGMType.BGM_V01: subPath2 += "v01"; break;
			case BGMType.BGM_V02: subPath2 += "v02"; break;
			case BGMType.BGM_D01: subPath2 += "d01"; break;
			case BGMType.BGM_D02: subPath2 += "d02"; break;
			case BGMType.BGM_D03: subPath2 += "d03"; break;
			case BGMType.BGM_F01: subPath2 += "f01"; break;
			// This returns before ".prefab" is appended, so an unmatched value gives an empty
			// string rather than a partial path.
			default: return string.Empty;	// ありえないはずだけど一応
		}

		subPath2 += ".prefab";

		// For example, BGM_S03 gives "Assets/Resources/Prefabs/Sounds/Bgm/bgm_s03.prefab".
		return subPath1 + subPath2;
	}
}
