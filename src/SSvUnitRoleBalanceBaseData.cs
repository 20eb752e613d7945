/*
 * Holds one role's balance values as public fields, an integer role and ten floats, with no
 * behavior.
 */
using UnityEngine;

/// <summary>
/// 初期化系の対象
/// </summary>
public class SSvUnitRoleBalanceBaseData
{
	public int role;
	public float	to_atk;
	public float	to_sht;
	public float	to_tnk;
	public float	to_brv;
	public float	to_can;
	public float	to_all_atk;
	public float	to_all_sht;
	public float	blw;
    public float    range;
    public float    range_rate;
}
