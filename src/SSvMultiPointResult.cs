using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

public class SSvMultiPointResult
{
	public long	pt_this;	// A total of multi points gained for the current battle
	public long	pt_my_after;	// Multi-total score after current battle
	public long	pt_room_after;	// Multi-total score in the room after the current battle
	public SSvPointRewardPrize[]	pt_reward_list = null;	// Treasure box acquisition category list
}
