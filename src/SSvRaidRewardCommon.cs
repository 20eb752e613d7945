using UnityEngine;
using Ionic.Zip;

/// <summary>
/// Contribution values the raid rewards are based on.
/// </summary>
public class SSvRaidRewardCommon
{
	public int	attack;		// offense
	public int	discover;		// cutting
	public int	mvp;			// At the time of MVP
	/// <summary>
	/// Total contribution across all users, held as a long.
	/// </summary>
	public long	usr_total;	// Total contribution of all users
}
