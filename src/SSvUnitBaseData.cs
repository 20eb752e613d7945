using System;
using UnityEngine;


using BattleData;

/// <summary>
/// 取得する情報の基盤となるクラス
/// </summary>
public class UnitParamArenaBaseData
{
    public int id;
    public int ex_ability_1;
    public int ex_ability_2;
    public int ex_ability_3;
    public int ex_ability_4;
    public int cost;
    /// <summary>
    /// Looked up as an arena unit skill by getPVPPilotDesignatedBonusBase; when no row exists, no
    /// designated bonus is added.
    /// </summary>
    public int personalize_bonus_id;
    public Byte ex_limit_1;
    public Byte ex_limit_2;
    public Byte ex_limit_3;
    public Byte ex_limit_4;
    
    public float critical;
    public float critical_damage;
    public float hit_rate;
    public float avoid_rate;
    public float abnormal_rate;
    public float abnormal_resist;
    
}

/// <summary>
/// Unit master row. The finish, mind, ability and prefab ID fields are checked by type during
/// battle data loading.
/// </summary>
public class SSvUnitBaseData
{
    public int id;
    public int group_id;
    public int rarity;
    public string m_name;
    public string m_code;
    public string p_name;
    public string p_nick;
    public string p_code1;
    public string p_code2;
    public string p_code3;
    public string p_code4;
    public string p_code5;
    public string p_sub;
    public string w_name;
    public int cost;
    public int size;
    public int role;
    public int attr1;
    public int attr2;
    public int attr3;
    public int attr4;
    public int attr5;
    public int ng_base;
    public int ng_mat;
    public int ng_sell;
    public int ring;
    public int gold;
    public int ss;
    public int exp;
    public int hp_s;
    public int hp_e;
    public int hp_lb;
    public int hp1;
    public int hp2;
    public int atk_s;
    public int atk_e;
    public int atk_lb;
    public int atk1;
    public int atk2;
    public int def_s;
    public int def_e;
    public int def_lb;
    public int def1;
    public int def2;
    public int agi_s;
    public int agi_e;
    public int agi_lb;
    public int agi1;
    public int agi2;
    public int grow_type;
    public int exp_type;
    public int r_cost;
    public int bns1;
    public int bns2;
    public int bns3;
    public int slot;
    public float mv;
    public float guard;
    public float cut;
    public float rds_bd;
    public float rds_atk_b;
    public float rds_atk_f;
    public float scale;
    public int search;
    public byte adapt_fld;
    public byte adapt_sea;
    public byte adapt_sky;
    public byte adapt_spc;
    public byte fly;
    public int skl_f1;
    public int skl_f1s;
    public int skl_f2;
    public int skl_f2s;
    public int skl_f3;
    public int skl_f3s;
    public int skl_m1;
    public int skl_m1_lv;
    /// <summary>
    /// The omega mind paired with skl_m1; it is used when the chosen mind ID equals skl_m1, and
    /// likewise for m2 and m3.
    /// </summary>
    public int skl_m1_omega;
    public int skl_m1s;
    public int skl_m2;
    public int skl_m2_lv;
    public int skl_m2_omega;
    public int skl_m2s;
    public int skl_m3;
    public int skl_m3_lv;
    public int skl_m3_omega;
    public int skl_m3s;
    public int skl_u1;
    public int skl_u1f;
    public int skl_u2;
    public int skl_u2f;
    public int skl_u3;
    public int skl_u3f;
    public int skl_u4;
    public int skl_u4f;
    public int pfb_id1;
    public int pfb_id2;
    public int pfb_id3;
    public float lower;
    public float upper;
    public float atk_speed;
    public float shot_speed;
    public float critical;
    public int range;
    public int w_attr;
    public string movie;
    public string img_p;
    public string img_m;
    public int title;
    public string detail_m;
    public string detail_p;
    public int skl_sp1;
    public int skl_sp2;
    public int skl_sp3;
    public int skl_sp4;
    public int skl_sp5;
    public int skl_sp6;
    public int skl_sp7;
    public int skl_sp8;
    public float critical_rate;
    public string live2d;
    public int notice_skill_id;
    public int album_hidden;

    public int voice;
    public int skl_f_omega;
    public int sell_group_id;
}


/// <summary>
/// Arena version of a finisher row, loaded by the same finish ID as the normal finisher when PVP
/// data is requested.
/// </summary>
public class SSvSkillFinisherArenaBaseData
{
    public int id;
    public string name;
    public int cost;
    public int type;
    //最終上限解放の範囲
    public string range;
    public int color;
    public int attr;
    public int ip;
    public int tr;
    public int hk;
    public float ba_d;
    public float ba_a;
    public float bl_d;
    public float bl_a;
    public int p1t;
    public float p1v;
    public float p1u;
    public int p2t;
    public float p2v;
    public float p2u;
    public int p3t;
    public float p3v;
    public float p3u;
    public int p4t;
    public float p4v;
    public float p4u;
    public int p5t;
    public float p5v;
    public float p5u;
    public int p6t;
    public float p6v;
    public float p6u;
    public int p7t;
    public float p7v;
    public float p7u;
    public int p8t;
    public float p8v;
    public float p8u;
    public int p9t;
    public float p9v;
    public float p9u;
    public string image;
    public byte effect;
    public string detail;
    public string omega_movie;
    public string arr_m_no;
}
