using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

public class SSvTraderArenaParts
{
	public int	id;			// Item ID
	public string	name;	// Item name
	public int	num;		// Quantity
	public int	ma;			// PMaterial 1 Quantity
	public int	mb;			// Material 2 quantity
	public int	mc;			// Material 3 quantity
	public int	md;			// Material 4 quantity
	public int	no;			// No limit
	public int	equip;		// Wearing location
	public int	rarity;		// Rarity
	public int	attr;		// Race
	public int	a_num;		// 攻撃百分数値Number of gauges to be incremented by stage
	public int	a_type;		// AAT reinforcement type
	public float	a_val;	// Attack percentage value Multiplications at each stage
	public int	m_type;		// MMovement bonus reinforced type
	public float	m_val;	// M-Moving bonus multiplier
	/// <summary>
	/// Null when there are no sub parts.
	/// </summary>
	public SSvSubParts[] sub = null;		// Sub List
}

public class SSvArenaPartsStrength
{
	public int	idx;		// Stage number
	public int	lv;			// Level
	/// <summary>
	/// 0 means not yet reached and 1 means reachable.
	/// </summary>
	public byte	flg;		// 0:inbound/1:reachable
	public float	m_val;	// Movement Bonus Reinforcement multiplier:MNo limit
	public int	s1_type;	// First sub fact type
	public float	s1_val;	// First sub factor multiplier value
	public int	s2_type;	// Second sub type
	public float	s2_val;	// Second sub multiplier value
	public int	s3_type;	// Third sub-factor type
	public float	s3_val;	// Third sub-factor multiplier value
	public int	s4_type;	// Fourth sub-factor type
	public float	s4_val;	// Fourth sub-factor multiplier value
	public int	use_gold;	// Consumption gold
	public int	prob;		// Success rate
	public int	cp_prob;	// Success prediction rate:MNo limit
}
