/// <summary>
/// Asset folders, prefab prefix and naming pattern for character files, plus the release seasons;
/// the pattern needs an uppercase letter, two three-digit groups each ending in an underscore, and
/// a lowercase-or-digit tail such as run.
/// </summary>
public class CharaConstants
{
	public const string MainCharaDirectory = "Assets/Design/Character";
	public const string WorkCharaDirectory = "Assets/WorkAssets/Character";
	public const string CharaPrefabDirectory = "Assets/Design/Prefabs/Character";
	public const string CharaCommonEffectDirectory = "Assets/Design/Prefabs/Effects/CharaCommon";
	public const string CharaPrefixRegexPattern = "^[A-Z]([0-9]{3}_){2}([a-z0-9][a-z0-9_]?)*[a-z0-9]$";
	public const string CharaPrefabPrefix = "chara_";

	public static readonly CharaReleaseSeason[] Seasons = new CharaReleaseSeason[]
	{
		CharaReleaseSeason.Season_1_0,
		CharaReleaseSeason.Season_1_5,
	};
}
