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

public class SSvOmakeGroup
{
	public int group;
	public string rate;
	/// <summary>
	/// Null when the group has no prizes.
	/// </summary>
	public SSvOmakeList[] prize = null;
}

public class SSvGachaCntList
{
	public int id;			// Gacha group ID
	public int cnt;			// Number of drawings made
}

public class SSvGachaPickup
{
	public int gid;			// Gacha group ID
	public int prize_type;	// Prize type (reserved)
	public int type;		// Category Category
	public int bid;			// Item ID
	public int cnt;			// Number of displayed one PU
	public string str;		// message
}

public class SSvGachaSakabaList
{
	public int id;			// Gacha group ID
	public string name;		// Sakaba image name
	public int[] ids = null;			// ID array
}

public class SSvGachaCommentList
{
	public int ggid;		// Cumulative point group ID
	public string comment;	// comment
}

public class SSvGetCard
{
	public int bid;			// Basic ID
	public long uid;		// individual ID
	public int type;	    // Card type
	public int is_new;		// Newly acquired or not
	public int is_new_ps;	// Possession Newly
}
public class SSvGachaItem
{
	public int item_id;		// Get present item ID number
	public int cnt;			// Acquisition present item Quantity
}

public class SSvRingList
{
	public int type;	    // Missing ring prize type
	public int id;			// Missing ring prize ID
	public int base_id;		// Item table ID
	public int group_id;	// Item group ID
	public int item_type;	// Item type
	public string name;		// Item name
	public int num;			// The amount to be acquired
	public int ring_num;	// Kakijyowa's amount
	public long start;		// Start date
	public long limit;		// Period of use
	public int remain;		// Retention amount
	public string publicity;// Advertisement display destination URL
	public int sgid;		// Step up group ID
	public int sg_cnt;		// Cumulative number
	public int sg_now;		// Initial cumulative number
	public int sort;		// The sort
	public int dis_flg;		// Display/NO display(0:Display/1:No display)
}

public class SSvPresentCard
{
	public int id;
	public int type;
	public int is_new;
}

public class SSvOmakeList
{
	public int type;
    public int pid;
	public int num;
	public string name;
}

public class SSvTicketUnitList
{
	public int id;		// Unit Ticket ID
	public int base_id;	// Item table ID
	public int group_id;// Item group ID
	public string name;	// Item name
	public int num;		// Acquisition quantity
	public int ticket_num;// Number of Unit tickets held
	public long limit;	// Expiration date
	public int remain;	// Retention amount
	public string publicity;// Advertisement display destination URL
	public int sort;	// The sort order
}

public class SSvPilotChipTicketList
{
	public int id;			// Prize ID
	public int base_id;		// Item table ID
	public int group_id;	// Item group ID
	public int item_type;	// Item type
	public string name;		// Item name
	public int num;			// The amount to be acquired
	public int ticket_num;	// Number of tickets kept
	public long limit;		// Period of use
	public int remain;		// Retention amount
	public int sgid;		// Step up group ID
	public int sg_cnt;		// Cumulative number
	public int sg_now;		// NEW identification flag
	public int sort;
	public int pickup_flg;	// Evaluation token
}

public class SSvChipUnitList
{
	public int id;		// Unit chip ID
	public int base_id;	// Item table ID
	public int group_id;// Item group ID
	public int item_type;// Item type
	public string name;	// Item name
	public int num;		// Acquisition quantity
	public int chip_num;// Number of Unit tips
	public long limit;	// Expiration date
	public int remain;	// Retention amount
	public int sort;	// The sort order
}

/// <summary>
/// Rarity rates arrive as floats, while per-unit and per-item rates arrive as strings.
/// </summary>
public class SSvGachaProb
{
	public int num;
	public float ssr;
	public float sr;
	public float r;
	public float uc;
	public float c;
	public float i;
	public SSvUnitProb[] unit = null;
	public SSvItemProb[] item = null;
}

public class SSvUnitProb
{
	public int id;
	public string prob;
}

public class SSvItemProb
{
	public int id;
	public string prob;
	public int cnt;
}

public class SSvGachaStepup
{
	public int id;				// ガチャグループID
	public int seq;				// Sequence number
}

public class SSvGroupGachaData
{
	public int gg_id;		// Gacha group ID
	public int cnt;			// Number of drawings made
	public int type;		// Gacha type
}

public class SSvGachaStepupInfo
{
	public int sgid;		// Step up group ID
	public string url;		// Image SURL
	public SSvGachaStepInfo[] step_info = null;	// Acquisition conditions and rewards list
	/// <summary>
	/// 1 means the bonus gacha is unavailable and 0 means it can be used.
	/// </summary>
	public byte is_no_bonus;	// Bonus gacha use flag(1：Use unavailable / 0:Use is possible)
    public string note;     // Remarks
}

public class SSvGachaStepInfo
{
	public int need_type;	// The prize item type offered when drawing is completed
	public int need_item_id;	// The ID of the item issued at the end of the drawing
	public int need_num;		// Number of drawings
	public string unit_num;		// Number of individuals
	public string ssr_rate;		// Rate of exceeding rarity
	public string bonus;			// Bonus gacha use Candidate character string
}
