/// <summary>
/// Plain data for one reward prize: messages, prize type, id and count, and vparts fields.
/// </summary>
public class SSvRewardPrize
{
    public string msg_title;
    public string msg_sub;
    public int prize_type;
    public int prize_id;
    public int prize_num;
    public string vparts_name;
    public int vparts_rarity;
    public int vparts_equip;
}
