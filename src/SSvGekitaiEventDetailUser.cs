using System;
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

public class SSvGekitaiEventDetailUser
{
	public int detail_id;		// Main story ID
	public int entry_num;		// Number of registered
	public long gauge_now;		// current HP
	public int is_entry;		// entry
	public int try_count;		// Number of invasions
	public long pt_total;		// Total points
	public int pt_one_max;		// Maximum points one over time
	public int bonus_unit_num;	// Number of effective units
	public int rank;		// Total points ranking
	/// <summary>
	/// Null when there is no next reward.
	/// </summary>
	public SSvGekitaiPointReward[] next_reward = null;	// The next prize
}
