using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

public class SSvMultiBossResult
{
	public long	id;				// Event occurrence ID
	public int	attack_count;	// Number of attacks
	public long	damage_total;	// Total attack damage
	public int	damage_one_max;	// Maximum one attack damage
	/// <summary>
	/// 0 means unknown; the index counts up from 1.
	/// </summary>
	public int	last_attack;	// Final bet index（ 0：Unknown 1.。。）
	public int	assist_count;	// Number of other aid items
	public long	assist_damage;	// Total damage amount of aid items
	public SSvBoxRewardPrize[]	reward_list = null;	// Treasure box acquisition category list
}
