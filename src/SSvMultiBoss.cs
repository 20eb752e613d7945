using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

public class SSvMultiBoss
{
	public const int DEF_STATUS_UNSPAWN = 1;	// 未出現
	public const int DEF_STATUS_FIGHTING = 2;	// 戦闘中
	public const int DEF_STATUS_OVERTIME = 3;	// 超過討伐戦
	public const int DEF_STATUS_CLEAR = 4;		// 討伐・撤退済み
	public long	id;				// Event occurrence ID
	public int	boss_id;		// Boss's ID
	public int	img;			// Boss image ID
	/// <summary>
	/// 0 is waiting, 1 is dead, and 2 is escaped.
	/// </summary>
	public int	status;			// Boss status(0:Wait/1:Dead/ 2:Escape)
	/// <summary>
	/// Boss survival time given in seconds.
	/// </summary>
	public long	term;			// Boss survival time (seconds)
	public int	pt;				// PP value
	public int	x;				// X value
	public int	y;				// Y value
	public long	hp;				// HP of the boss
	public long	hp_max;			// HP max of boss
	public int	lv;				// level
	public string	name;		// name
	public int	model;			// Model ID
	public byte unknown;
	public int combo_cnt;			// Number of combo hits
	public float damage_bns;		// Combo hit damage bonus
	public long combo_end_tm;		// Combo hit end time
}
