using UnityEngine;
using Ionic.Zip;

/// <summary>
/// One gacha group entry; the g1 fields describe a single pull and the g2 fields a multi pull.
/// </summary>
public class SSvGachaList
{
	public int id;				// ガチャグループID
	public string name;			// Gacha group name
	public string image;		// Main illustration
	public int pri1;			// Display order 1
	public int pri2;			// Display order 2
	public int g1_type;		// 1→1Gacha prize item type
	public int g1_id;			// 1→1 Gacha prize item ID
	public int g1_num;			// 1→1 Gacha prize item quantity
	public int g1_dis_pt;		// Template gacha cost (single play)
	public int g1_dis_cnt;		// 1→1Gacha prize cost ratio (simple gacha)
	public int g2_type;		// 1〜10Gacha prize item type
	public int g2_id;			// 1〜10 Gacha prize item ID
	public int g2_num;			// 1〜10Gacha prize item Quantity
	public int g2_dis_pt;		// Template gacha cost (multiple times)
	public int g2_dis_cnt;		// 1〜10Gacha prize cost ratio (simple gacha)
	public int card_num;		// Number of cards to be retained
	public long start;			// Start time
	public long end;			// End date and time
	public int end_disp;		// End hour display
	public int ggid;			// Cumulative point group ID
	/// <summary>
	/// 1 means forward display and 2 means a rate lottery.
	/// </summary>
	public int omake_cnt;		// Attachment display/Lottery method flag(1-Forward display / 2-Rate lottery)
	public string omake_cnt_desc;	// Attachment display destination character string(Fixed number of times)
	public int omake_rate;		// Attachment lottery method flag(1-Fixed number / 2-Rate lottery)
	public int omake_rate_cnt;	// Attachment lottery times
	public string omake_rate_desc;		// Attachment display destination character string(Fixed number of times / Sakaba)
	public int omake_limit;		// Number of attachment lottery
	/// <summary>
	/// The fixed-count and rate lists can each be null when the reply omits them.
	/// </summary>
	public SSvOmakeGroup[] omake_list_cnt;	// Fixed number of attachment display list
	public SSvOmakeGroup[] omake_list_rate;	// Sakaba's accessory display list
	public int sgid;			// Step up group ID
	public int sg_cnt;			// Cumulative number
	public int sg_now;			// Initial cumulative number
	public int disp;			// Gacha display flag, means caption
	public int limit_cnt;		// Limit drawing count
	public int type;			// Limit drawing count Reset type
	public long r_time;			// Reset time
	public int nd;				// NEW dispplay flag
	public int prob;			// Probability table ID
}
