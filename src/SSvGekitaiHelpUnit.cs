using System;
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

public class SSvGekitaiHelpUnit
{
	public int user_id;		// user accounts(ID)
	public int bid;			// bid
	public int lv;			// level
	public byte limit;			// limitgo(Going over times)
	/// <summary>
	/// 1 is the day bonus only, 2 is the leader position only, and 3 is both.
	/// </summary>
	public byte bonus;			// Special appointment bonus (1: Day appointment bonus only: 2: Leader position only: 3: All)
	public int p_chip_bid;	// Pilot Chip bid
	public int sup_bid;		// Support skill bid
}
