using UnityEngine;
using Ionic.Zip;

/// <summary>
/// Each arena record mirrors one server reply object, and its field names must match the reply
/// keys.
/// </summary>
public class SSvArenaUnit
{
	/// <summary>
	/// Unit position within the team formation, in a byte range.
	/// </summary>
	public byte posi;		// Unit position
	public long uid;		// unitID
}

public class SSvArenaCaptain
{
	public long uid;		// CaptainUnitID
}

public class SSvArenaSupport
{
	public byte posi;		// Support troop position
	public long uid;		// Support unit ID
}

public class SSvArenaMatchList
{
	public int user_id;				// User ID
	public int enemy_type;			// Rival type
	public string name;				// user name
	public int leader_bid;			// Leader unit ID
	public int pc_bid;				// Uniform ID
	public int pc_personalize_id;	// Personalized ID of uniform
	public int lb;					// Break limit level
	public int fcb;					// FullCBreak level
	public int rank;				// rank
	public int win_pt;				// Win point
	public int pt;					// battle
	public int result;				// Aggregate result
	public int skl_omega;			// Omega skill level
    public int skl_xomega;          // Exceed Omega Skill Level
	/// <summary>
	/// Stays null when the reply carries no aura list, so callers have to check it before
	/// iterating.
	/// </summary>
	public SSvEmblemList[] emblem = null;	// Aura list
}
public class SSvEmblemList
{
	public int new_flg;	// NEW flag
	public int e_id;	// Aura item ID (e_id)
	public string e_name;	// Aura name
	public int rare;	// Rarity
	public int category;// Category
	public int priority;// Sorting priority
	public string img;	// Image store destination URL
	public long update_ts;// Update time (UnixTime: sec)
}
public class SSvArenaRivalList
{
	public int team_id;		// team ID
	public int priority;	// priority
	public string name;		// Trainer name
	public int leader_bid;	// Leader unit ID
	public int img;			// Captain image
	public int rank;		// RANK
	public int pt;			// Victory / defeat point
	public int fr;			// Finishing Record
	public int result;		// Aggregate result
	public long time;		// Aggregate time
}
public class SSvArenaRankingList
{
	public int uid;					// ユーザID
	public string name;				// Trainer name
	public int rank;				// One month record RANK
	public int l_bid;				// Leader unit ID
	public long l_uid;				// Captain unique ID (in tower mode)
	public int pt;					// Victory / defeat point
	public int rk;					// Cumulative RANK
	public int pc_bid;				// Uniform ID
	public int pc_personalize_id;	// Personalized ID of uniform
	public int lb;					// Break limit level
	public int fcb;					// FullCBreak level
	public int skl_omega;			// Omega skill level
	public int skl_xomega;          // Exceed Omega Skill Level
	/// <summary>
	/// Null when absent, as in the match list.
	/// </summary>
	public SSvEmblemList[] emblem = null;	// Aura list
}
public class SSvArenaMedalList
{
	public int id;				// Prize item ID
	public int base_id;			// Item table ID
	public int group_id;		// Item group ID
	public int item_type;		// Item type
	public string name;			// Item name
	public int num;				// Acquisition Quantity
	public int medal_num;				// Medal quantity
	public long limit;				// Acquisition deadline
	public int remain;				// Video quantity
	public string publicity;	// Advertisement display destination URL
	public int sgid;			// Step up group ID
	public int sg_cnt;			// Cumulative number
	public int sg_now;			// Initial cumulative number
	public int sort;			// Sort order
}

public class SSvArenaRewardList
{
	public int arena_rank;				// Tournament Rank
	public int ranking;				// × RANK
	public int win_pt;				// Victory / defeat point
	public string msg;				// message
	/// <summary>
	/// Null when the reply has no reward list.
	/// </summary>
	public SSvArenaRewardPrize[] pp_list = null;	// Reward item (medal) list
}
public class SSvArenaRewardPrize
{
	public int prize_type;		// Prize type
	public int prize_id;		// Prize ID
	public int prize_num;		// Prize amount
}

public class SSvArenaLogList
{
	public long logid;				// Battle log ID
	public int user_id;				// User ID
	public string name;				// Trainer name
	public int uid;					// Unit ID
	public int pc_bid;				// Uniform ID
	public int pc_personalize_id;	// Personalized ID of uniform
	public int lb;					// Break limit level
	public int fcb;					// FullCBreak level
	public int rank;				// rank
	public int win_pt;				// Win point
	public int rslt;				// outcome
	public int reve;				// Revenge flag
	public int medal;				// Medal
	public int bonus;				// medal bonus
	public string ts;				// time stamp
	public int skl_omega;			// Omega skill level
	public int skl_xomega;          // Exceed Omega Skill Level
	/// <summary>
	/// Null when absent.
	/// </summary>
	public SSvEmblemList[] emblem = null;	// Aura list
}

public class SSvArenaDefeatInfo
{
	public int turn;		// Defeat turn
	public long def_uid;	// Defeated Unit ID
	public int def_dmg;		// Defeated damage
	/// <summary>
	/// Unique ID of the attacking unit that made the defeat.
	/// </summary>
	public long atk_uid;	// Defeated Unit ID
	public int atk_type;	// Defeated type
	public int atk_id;		// Defeated skill ID
}

public class SSvArenaDetailLogInfo
{
	public int user_id;		// user ID
	public string name;		// user Name
	public int rank;		// rank
	public int win_pt;		// Victory / defeat point
	public int win_pt_add;	// Victory / defeat points acquired
}
