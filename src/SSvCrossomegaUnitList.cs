using UnityEngine;
using Ionic.Zip;

public class SSvCrossomegaUnitList
{
	public int id;		// Unit Ichiban trading ID
	public int base_id;	// Item table ID
	public int group_id;// Item group ID
	public string name;	// Item name
	public int gold_num;// Amount to acquire
	public long limit;	// Expiry date
	public int remain;	// Retention amount
	public int sort;	// Sort order
}

public class SSvTraderParts
{
	public int	id;			// Item ID
	public int	num;		// Quantity
	public int	ma;			// PMaterial 1 Quantity
	public int	mb;			// Material 2 quantity
	public int	mc;			// Material 3 quantity
	public int	md;			// Material 4 quantity
}
/// <summary>
/// Reset time for the time-limited gacha group.
/// </summary>
public class SSvTimeLimitGacha
{
	public int	gg_id;					// Gacha group ID
	public long	rg_time;				// Gacha reset time
}
