/*
 * Plain record of one raid boss's state: appearance window, points, defeat counts, ranking, reward
 * and per-attack entries; all fields start at zero or null.
 */
using System.Collections.Generic;

public class SSvRaidInfo
{
    // REQUEST
    public long raid_st = 0L; // レイドボス出現開始時間
    public long raid_en = 0L; // レイドボス出現終了時間
    public long raid_pt = 0L;                 // レイドポイント
    public long raid_pt_next = 0L;            // 次の討伐数報酬までのpt
    public int raid_defeate_cnt = 0;         // 累計撃破（サポート含む）数
    public int raid_defeate_next = 0;        // 次の討伐数報酬までの残り数
    public int raid_rank = 0;                // ランキング順位
    public int raid_g_cnt = 0;               // ボス出現回数
    public int raid_reward_type = 0;         // 報酬内容type
    public int raid_reward_id = 0;           // 対象したchara.filename
    public int raid_reward_num = 0;          // charaとpc_equipで使う、対象(filename・biid)の所持数
    public int raid_chip_cnt = 0;            // 討伐報酬でもらうチップの数
    /// <summary>
    /// Stored as a byte rather than an int; defaults to zero.
    /// </summary>
    public byte raid_chip_open = 0;
    /// <summary>
    /// Stays null until assigned, holding attack records.
    /// </summary>
    public SSvRaidAttackInfo[] atk_info = null;  // 戦闘情報
	/// <summary>
	/// Null by default, unlike the numeric fields.
	/// </summary>
	public string raid_name = null; // レイドボスボスキャラ名
	public int raid_equip = 0; // レイドボスボス武器タイプ
	public int raid_rarity = 0; // レイドボスボスレア

}
