using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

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
