using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

public class SSvMultiSimplePartyUnit
{
	public long	uid;		// unitID
	public int	bid;		// Trader ID
	public int	lv;			// level
	/// <summary>
	/// 1 is the captain, 2 is child 1, and 3 is child 2.
	/// </summary>
	public byte	posi;		// Trader Announcement( 1：Captain / 2 のChild 1 / 3:Child 2)
	public byte	limit;		// Break limit level
	public int p_chip_bid;		// Pilot Chip BID
	public byte	bonus;			// Special appointment bonus (1: Day appointment bonus only: 2: Leader position only: 3: All)
	public int skl_omega;		// Omega skill level
	public int skl_xomega;		// Exceed Omega Skill Level
	public int pc_personalize_id;	// Personalized ID of uniform
}
