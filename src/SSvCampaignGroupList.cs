using UnityEngine;
using System.Text.RegularExpressions;
using Ionic.Zip;

/// <summary>
/// Campaign group shown on the arena screen; the times are server timestamps.
/// </summary>
public class SSvCampaignGroupList
{
	public int	g_id;					// Gacha group ID
    public string name;					// Group name
	public string detail;				// detail
	public long	start_ts;			// Start date
	public long	end_ts;				// End date
	public long	end_remain_ts;		// The time to obey the last display target condition
	/// <summary>
	/// 1 means cooperative and 0 means no cooperation.
	/// </summary>
	public int	tran;					// Cooperative or not: 1-Cooperative / 0-No cooperation
	public string	image;			// Banner image USIRU
}
