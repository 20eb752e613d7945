using System.Collections.Generic;

/// <summary>
/// Player status. Each of AP, BP, EP and MP comes as a current value, a max, and an auto-recovery
/// value with its own max.
/// </summary>
public class SSvUserStatus
{
    // RESPONCE
    public string name = null; // お名前
    public int rank = 0; // 英雄ランクN
    public int exp = 0; // 経験値N
    public int exp_next = 0; // 次ランクまでの必要経験値
    public int st = 0; // AP N
    public int st_max = 0; // AP_max
    public int st_time = 0; // 自動回復AP
    public int st_time_max = 0; // 自動回復AP_max
    public int bp = 0; // BP N
    public int bp_max = 0; //BP_max
    public int bp_time = 0; // 自動回復BP
    public int bp_time_max = 0; // 自動回復
    public int ep = 0; // EP N
    public int ep_max = 0; //EP_max
    public int ep_time = 0; // 自動回復EP
    public int ep_time_max = 0; // 自動回復EP_max
    public int mp = 0; // MP N
    public int mp_max = 0; // MP_max
    public int mp_time = 0; // 自動回復MP
    public int mp_time_max = 0; // 自動回復MP_max
    public int cost_max = 0;	// コスト上限
    /// <summary>
    /// Paid and free CP are kept apart, so the total is cp_buy + cp_free.
    /// </summary>
    public int cp_buy = 0; // 有料CP
    public int cp_free = 0; // 無料CP
    public int c_frag = 0; // カケラ数
    /// <summary>
    /// card and card_max are the count held and the holding limit. parts and vparts pair with their
    /// _max fields the same way.
    /// </summary>
    public int card = 0;// 保有カード数及び保有リミット数
    public int card_max = 0;
    public int parts = 0;// 保有PC数及び保有リミット数
    public int parts_max = 0;
    public int vparts = 0;// 保有VPC数及び保有リミット数
    public int vparts_max = 0;// 保有VPC数及び保有リミット数
	public SSvInventory[] i_list = null;
}
