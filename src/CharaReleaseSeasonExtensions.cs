/// <summary>
/// Turns a release season into its folder name and version string, empty for unlisted seasons, and
/// builds prefab paths. Season_1_0 with a prefab id gives
/// Assets/Design/Prefabs/Character/Season_1_0/Chara/ followed by the id's file name, and the Mini
/// variant uses the Mini folder and the mini file name.
/// </summary>
public static class CharaReleaseSeasonExtensions
{
	public static string ToName(this CharaReleaseSeason self)
	{
		switch (self)
		{
		case CharaReleaseSeason.Season_1_0: return "Season_1_0";
		case CharaReleaseSeason.Season_1_5: return "Season_1_5";
		}
		return string.Empty;
	}

	public static string ToValueString(this CharaReleaseSeason self)
	{
		switch (self)
		{
		case CharaReleaseSeason.Season_1_0: return "1.0";
		case CharaReleaseSeason.Season_1_5: return "1.5";
		}
		return string.Empty;
	}

	public static string ToPrefabFullPath(this CharaReleaseSeason self, int prefabID)
	{
		return string.Format("{0}/{1}/Chara/{2}", CharaConstants.CharaPrefabDirectory, self.ToName(), CharaPrefabUtility.PrefabIDToFileName(prefabID));
	}

	public static string ToPrefabFullPathMini(this CharaReleaseSeason self, int prefabID)
	{
		return string.Format("{0}/{1}/Mini/{2}", CharaConstants.CharaPrefabDirectory, self.ToName(), CharaPrefabUtility.PrefabIDToFileNameMini(prefabID));
	}
}
