/// <summary>
/// Card record with current stats, the pre-limit-break copies of them (the "2" fields), and level
/// and team data.
/// </summary>
public class SSvCard
{
    public long uniq_id;	// Card uniq_id
    public int type;		// type: GameDef.CARD_TYPE_* (unit, captain, support, reinforce)
    public int bid;		// bid (card id normal)
    public byte is_lock;	// lock
    public byte limit;		// limit break count
    public int exp;		// exp
    public int lv;		// level
    public int hp;		// HP
    public int atk;		// ATK
    public int def;		// DEF
    public int agi;		// SPD
    public float mov;
    public int hp2;		// HP 2nd (HP before limit break)
    public int atk2;		// ATK 2nd (ATK before limit break)
    public int def2;		// DEF 2nd (DEF before limit break)
    public int agi2;		// SPDs 2nd (SPD before limit break)
    public float mov2;		// 2nd move
    public int rec;		// REC stat
    /// <summary>
    /// total includes the limit break bonus and total2 leaves it out, the same split as the hp/hp2
    /// pairs.
    /// </summary>
    public int total;		// COST with limit break
    public int total2;		// COST no limit break
    public int f1_lv;		// Fact 1 lv
    public int f2_lv;		// Fact 2 lv
    public int f3_lv;		// Fact 3 lv
    public int fa1_lv;
    public int fa2_lv;
    public int fa3_lv;
    public byte cstm_hp;
    public byte cstm_atk;
    public byte cstm_def;
    public byte cstm_agi;   // custom values data
    public int bns1;		// bonus line 1 (color shows order)
    public int bns2;		// bonus line 2
    public int bns3;		// bonus line 3
    public int skl_lv;
    /// <summary>
    /// team only tells own units (0) from enemy units (1); it is separate from type, which tells
    /// own cards from guild skirmish cards.
    /// </summary>
    public int team;		// team: 0 -> own units, 1 enemy units
    public int p_chip_uid;	//pilot chip uid
    public int p_chip_bid;	//pilot chip bid
    public int skl_omega;
    public int skl_xomega;
}
