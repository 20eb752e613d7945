/// <summary>
/// Data holder for arena rank, win counts, a message and reward prizes.
/// </summary>
public class SSvArenaRookieRewardList
{
	public int arena_rank;
	public int win_border;
	public int win_num;
	public string msg;
	public SSvRewardPrize[] pp_list;
}
