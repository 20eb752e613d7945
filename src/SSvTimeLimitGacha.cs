using UnityEngine;
using Ionic.Zip;

/// <summary>
/// Reset time for the time-limited gacha group.
/// </summary>
public class SSvTimeLimitGacha
{
	public int	gg_id;					// Gacha group ID
	public long	rg_time;				// Gacha reset time
}
