/*
 * Plain public fields, with no logic: ids, four ex abilities, a cost, four byte limits and six
 * float rates.
 */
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
    public int personalize_bonus_id;
    /// <summary>
    /// Byte is System.Byte, so each limit holds 0 to 255.
    /// </summary>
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
