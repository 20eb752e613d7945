/// <summary>
/// Plain records made only of public fields, with no methods. SSvUnit holds one unit's levels, stat
/// values and related uid/bid pairs, and nests a part array and a chip object. SSvPilotChipBaseData
/// and SSvSkillLeaderBaseData hold flat rows of ids, numbers and strings.
/// </summary>
public class SSvUnit
{
	public byte posi;
	public long uid;
	public int bid;
	public byte is_lock;
	public int lv;
	public byte limit;
	public int p_hp;
	public int p_atk;
	public int p_def;
	public int p_agi;
	public int m_hp;
	public int m_atk;
	public int m_def;
	public int m_agi;
	public byte cstm_hp;
	public byte cstm_atk;
	public byte cstm_def;
	public byte cstm_agi;
	public int total;
	public int exp;
	public int f1_lv;
	public int f2_lv;
	public int f3_lv;
	public int fa1_lv;
	public int fa2_lv;
	public int fa3_lv;
	public int m1_lv;
	public int m2_lv;
	public int m3_lv;
	public int m1_exp;
	public int m2_exp;
	public int m3_exp;
	public int btl_finish;
	public int btl_mind;
	public int arn_finish;
	public int arn_mind;
	public int bns1;			// ストーリーでのチャージまでの距離
	public int bns2;
	public int bns3;
	public byte u1_flg;
	public byte u2_flg;
	public byte u3_flg;
	public byte u4_flg;
	public byte c_seq;
	public long p1_uid;
	public long p2_uid;
	public long p3_uid;
	public int p1_bid;
	public int p2_bid;
	public int p3_bid;
	public int p1_lk;
	public int p2_lk;
	public int p3_lk;
	public long p_chip_uid;
	public int p_chip_bid;
	public int kill;

	public int v_hp;
	public int v_atk;
	public int v_def;
	public int v_agi;
	public float v_crt;
	public float v_crt_dmg;
	public float v_anm;
	public float v_anm_rst;
	public float v_hit;
	public float v_avoid;
	public float v_guard;
	/// <summary>
	/// This array reference stays null until something assigns it, so readers have to handle both
	/// null and an empty array.
	/// </summary>
	public SSvCardArenaParts[] v_list;

	public SSvInventoryPilotChip chip;
	public int skl_omega;
	public int skl_xomega;
}

public class SSvPilotChipBaseData
{
	public int pilot_chip_id;
	public string pilot_chip_name;
	public int pilot_rarity;
	public int l_skill_id;
	/// <summary>
	/// Each of the three m_skill slots groups a skill id, a serif id and an _omega id under the
	/// same number, 1 to 3.
	/// </summary>
	public int m_skill_id1;
	public int m_skill_serif1_id;
	public int m_skill_id1_omega;
	public int m_skill_id2;
	public int m_skill_serif2_id;
	public int m_skill_id2_omega;
	public int m_skill_id3;
	public int m_skill_serif3_id;
	public int m_skill_id3_omega;
	public string image;
	public int sale_gold;
	public int exchange_gold;
	public int title_id;
	public string detail;
	public string live2d;
	public short voice;
	public byte rank_max;
	public byte skill_cost;
	public int growth_id;
	public byte skill_table_id;
}

public class SSvSkillLeaderBaseData
{
	public int leader_skill_id;
	public string leader_skill_name;
	/// <summary>
	/// One condition pair and five parameter pairs; each pairs an int type code with a float value,
	/// and the two are read together as one unit.
	/// </summary>
	public int cond1_type;
	public float cond1_val;
	public int param1_type;
	public float param1_val;
	public int param2_type;
	public float param2_val;
	public int param3_type;
	public float param3_val;
	public int param4_type;
	public float param4_val;
	public int param5_type;
	public float param5_val;
	public string sprite_image;
	public string icon_image;
	public string detail;
}
