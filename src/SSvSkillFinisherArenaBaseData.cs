/*
 * Holds one record of public fields with no methods, so each value is whatever the code that fills
 * it sets; any field left unset stays 0 for numbers and null for strings.
 */
using System;
using UnityEngine;


using BattleData;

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
    /// <summary>
    /// This is the first of nine groups with the same shape, p1 to p9: an int p?t followed by two
    /// floats p?v and p?u.
    /// </summary>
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
