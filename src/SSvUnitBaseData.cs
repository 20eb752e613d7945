/*
 * Holds one unit master row as public fields with no methods or initializers, so every int, float
 * and byte starts at 0 and every string at null until filled. Most values come in numbered
 * families that share one layout: stats, attributes, bonuses and skill slots.
 */
using System;
using UnityEngine;


using BattleData;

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
    /// <summary>
    /// attr1 to attr5 are five parallel int slots of the same kind.
    /// </summary>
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
    /// <summary>
    /// hp, atk, def and agi each use the same five ints: _s, _e, _lb, 1 and 2.
    /// </summary>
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
    /// <summary>
    /// The adapt flags and fly are bytes, not ints, so each holds 0 to 255.
    /// </summary>
    public byte adapt_fld;
    public byte adapt_sea;
    public byte adapt_sky;
    public byte adapt_spc;
    public byte fly;
    /// <summary>
    /// Finisher slots f1 to f3 each pair an ID with its s field.
    /// </summary>
    public int skl_f1;
    public int skl_f1s;
    public int skl_f2;
    public int skl_f2s;
    public int skl_f3;
    public int skl_f3s;
    /// <summary>
    /// Mind slots m1 to m3 each carry an ID, _lv, _omega and s field.
    /// </summary>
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
    /// <summary>
    /// u1 to u4 each pair an ID with its f field.
    /// </summary>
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
    /// <summary>
    /// sp1 to sp8 are eight int skill slots.
    /// </summary>
    public int skl_sp1;
    public int skl_sp2;
    public int skl_sp3;
    public int skl_sp4;
    public int skl_sp5;
    public int skl_sp6;
    public int skl_sp7;
    public int skl_sp8;
    /// <summary>
    /// A float, like critical above; the two are separate fields.
    /// </summary>
    public float critical_rate;
    public string live2d;
    public int notice_skill_id;
    public int album_hidden;

    public int voice;
    /// <summary>
    /// skl_f_omega sits outside the numbered finisher slots f1 to f3.
    /// </summary>
    public int skl_f_omega;
    public int sell_group_id;
}
