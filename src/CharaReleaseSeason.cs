/// <summary>
/// Release season of a character prefab (CharaReleaseSeasonExtensions names each).
/// </summary>
public enum CharaReleaseSeason
{
	Season_1_0,
	Season_1_5,
}
