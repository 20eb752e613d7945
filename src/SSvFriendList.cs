/// <summary>
/// Plain data holder for one user entry in a friend list. The empty constructor sets nothing, so
/// numbers start at zero and strings and arrays start as null until the fields are filled.
/// </summary>
public class SSvFriendList{
	public int       user_id;
	public string    name;
	public int       rank;
	/// <summary>
	/// lasttime, l_uid and sup_uid are long, while the other ID-like fields are int.
	/// </summary>
	public long      lasttime;
	public int       l_bid;
	public long      l_uid;
	public int       l_lv;
	public int       l_skill_id;
	public int       l_skill_lv;
	public int       l_skl_lv_a;
	public int       l_mind_id;
	public int       l_mind_lv;
	public int       l_hp;
	public int       l_atk;
	public int       l_def;
	public int       l_agi;
	public int       l_total;
	/// <summary>
	/// The l_ values come in two sets, with a 2 suffix on the second; in both sets the mov value is
	/// float and the rest are int.
	/// </summary>
	public float     l_mov;
	public int       l_hp2;
	public int       l_atk2;
	public int       l_def2;
	public int       l_agi2;
	public float     l_mov2;
	public int       l_total2;
	public int       lb;
	public int       fcb;
	public int       coin;
	public int       sup_bid;
	public long      sup_uid;
	public int       p_chip_bid;
	public int       p_chip_rank;
	public int       kill;
	public int       skl_omega;
	public int       skl_xomega;
	public int       pc_personalize_id;
	public string    guild_name;
	public int       authority;
	public int       i_bid;
	public int       i_type;
	public string    comment;
	public int       is_g_member;
	public int       is_friend;
	/// <summary>
	/// Both arrays stay null until assigned, so readers must allow for a missing emblem or chip
	/// skill list.
	/// </summary>
	public SSvEmblemList[] emblem;
	public SSvUserPilotChipSkill[] p_chip_skill;
	public SSvFriendList() {}
}
