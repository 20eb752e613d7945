/// <summary>
/// Index into an episode's unlock notice (MissionSelectionDatamodel.GetEpisodeNoticeInfo): a ship
/// (open_s), parts (open_p), a base (open_g) and a pilot chip prize (its id).
/// </summary>
public enum UnlockType
{
	SHIP = 0,
	PARTS = 1,
	BASE = 2,
	PILOT_CHIP = 3,
}
