using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

public class SSvMultiBehaviorRecord
{
	/// <summary>
	/// 1 is an event, 2 is an enemy attack, and 3 is an explanation.
	/// </summary>
	public int	act_kind;	// Actual classification( 1：Event/ 2:Enemy attack/ 3:Picture explanation)
	public int	user_id;	// Characters that acted（user_idEquivalent)
	public int	enemy_type;	// Enemy type(monotype/Large/small)
	public long	uniq_id;	// Attacked enemy ID（Boss card is enemy ID）
	public int	combo;		// Number of combo attacks
	public int	damage;		// Amount of damage committed by one act
	/// <summary>
	/// The action time is in milliseconds, unlike the other timestamps here.
	/// </summary>
	public long	rec_ts;		// Action time (unit ms)
}
