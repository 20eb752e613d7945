using System;
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

public class SSvGekitaiBattleResultRank
{
	public int result_rank;		// Result rank
	public int border_lower;	// Borderline Lower limit
	public int border_upper;	// Upper limit of borderline
	public int reward_num;		// Number of prize list
	public int box_type;	// Box points
	public SSvGekitaiBattleReward[] reward_detail_list = null;	// Prize list details
}
