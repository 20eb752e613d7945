/// <summary>
/// Element of quest_bonus with int flags and a nested lineup array that stays null unless assigned.
/// </summary>
public class SSvQuestBonusBaseData
{
	public int qid;

	public int rank_s;

	public int rank_a;

	public int rank_b;

	public int rank_c;

	public int rank_none;

	public int is_bns_con_disp;

	public int is_bns_rate_disp;

	public int is_itm_lup_disp;

	public int is_itm_rate_disp;

	public SSvQuestBonusLineupBaseData[] lineup;
}
