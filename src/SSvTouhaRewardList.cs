/// <summary>
/// Plain holder for one reward list entry, with three prize fields and three vparts_ fields, all at
/// defaults until assigned.
/// </summary>
public class SSvTouhaRewardList{
	public int       pt;
	public int       prize_type;
	public int       prize_id;
	public int       prize_num;
	public string    vparts_name;
	public int       vparts_rarity;
	public int       vparts_equip;
	public SSvTouhaRewardList() {}
}
