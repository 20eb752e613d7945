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
