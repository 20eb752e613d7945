using System;
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

public class SSvEventRankingReward
{
	public int rank_upper;				// Ranking upper limit
	public int rank_lower;				// rank limit
	public SSvEventRankingPrize[] prize_list = null;	// Prize list
}
