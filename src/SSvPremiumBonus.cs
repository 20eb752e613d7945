using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zip;

/// <summary>
/// Record of a premium offer exchange and its prizes.
/// </summary>
public class SSvPremiumBonus
{
	public long offer_id;		// Offer ID
	public long time;			// Exchange execution time
	public SSvPrizepack[]	prize;	// Prize list
}
public class SSvGuildMemberProfileList
{
	public int user_id;				// user ID
	public string name;				// user name
	public int rank;				// One month record RANK
	public int authority;			// Privilege
	public long lasttime;			// Last event time
	public long join_ts;			// Join time
	public int m_bid;				// Leader unit ID:bid
	public long m_uid;				// Captain unique ID : uid
	public int m_lv;				// Captain level
	public int m_total;				// Captain Total (comprehensive value)
	public int m_lb;				// Captain limit breaker value
	public int p_chip_bid;			// Pilot Chip BID
	public int fcb;					// FullCBreak level
	public int sup_bid;				// Support skill bid
	public long sup_uid;			// Support skill uid
	public int i_bid;				// Item eqipment status:bid
	public int i_type;				// Item equipment location classification
	public string comment;			// Profile character string
	public int en_leave;			// Permission to exit from the guild
	public int en_auth;				// Permission to change privileges
	public int en_prf_edit;			// Profile editing authority
	public SSvEmblemList[] emblem = null;	// Aura list
}
public class SSvGuildJoinRequstList
{
	public int user_id;				// user ID
	public string name;				// user name
	public int rank;				// One month record RANK
	public long lasttime;			// Last event time
	public int m_bid;				// Leader unit ID:bid
	public long m_uid;				// Captain unique ID : uid
	public int m_lv;				// Captain level
	public int m_total;				// Captain Total (comprehensive value)
	public int m_lb;				// Captain limit breaker value
	public int p_chip_bid;			// Pilot Chip BID
	public int fcb;					// FullCBreak level
	public int sup_bid;				// Support skill bid
	public long sup_uid;			// Support skill uid
	public int i_bid;				// Item eqipment status:bid
	public int i_type;				// Item equipment location classification
	public string comment;			// Profile character string
	public int en_accept;			// Invitation permission authority
	public int en_reject;			// Rejection permission
}
public class SSvGuildList
{
	public int guild_id;		// guild ID
	public string name;			// Guild Name
	public int mem_num;			// Member number
	public int max_mem_num;		// Total number of guild members
	public int grade;			// Guild rank
	public int point;			// Guild Power
	public int title;			// Title (message) ID
	public int condition;		// join conditions
	public int policy;			// Policy flags(1: Actively on/2: Actively off)
	/// <summary>
	/// 1 is automatic approval and 2 is approval on condition.
	/// </summary>
	public int approve;			// Approval method(1: Automatic approval / 2: Approval on condition/3:Perspective you are every time)
	public int c_limit;			// Achievement level 
	public long lasttime;		// Last event time
	public string comment;		// message
	public int flwr_num;		// Number of other generous people 
	public int en_join_req;		// Join request can
	public int en_flw;			// Can I set my guild?
	public int is_active;		// Designation activity whether or not(True if you specify it, not designated for false)
	public long create_ts;		// Designated time
}
public class SSvGuildGradeList
{
	public int rank;			// Guild rank
	public int open_point;		// Guild Power
}
public class SSvGuildArenaMatchData
{
	public int user_id;			// user ID
	public int rank;			// One month record RANK
	public string name;			// user name
	public string comment;		// Profile message
	public int authority;		// Privilege
	public long lasttime;		// Last event time
	public int leader_bid;		// Leader unit ID
	public int pc_bid;			// Uniform ID
	public int pc_personalize_id;	// Personalized ID of uniform
	public int lb;				// Break limit level
	public int fcb;				// FullCBreak level
	public int skl_omega;		// Omega skill level
	public int skl_xomega;		// Exceed Omega Skill Level
	public int stamina;			// Body strength
}
public class SSvGuildArenaLogList
{
	public long logid;			// Battle log ID
	public int user_id;			// user ID
	public string name;			// user name
	public int uid;				// Unit ID
	public int pc_bid;			// Uniform ID
	public int pc_personalize_id;	// Personalized ID of uniform
	public int lb;				// Break limit level
	public int fcb;				// FullCBreak level
	public int rank;			// rank
	public int win_pt;			// Win point
	public int rslt;			// outcome
	public int reve;			// Revenge flag
	public int medal;			// Medal
	public int bonus;			// medal bonus
	public string ts;			// time stamp
	public int skl_omega;		// Omega skill level
	public int skl_xomega;		// Exceed Omega Skill Level
}
public class SSvLoginStamp
{
    /// <summary>
    /// Continuous login count, not included in the judgement of the total login count.
    /// </summary>
    public int day_continue; // 継続ログイン（判定には含まない総ログイン回数）
    public int day_total; // Total login
    public int[] day_total_bonus = null; // Total login bonus
    public int continue_stamp_day; // Continue login stamp get number
    public int awake_stamp_day; // Awake log-in stamp acquisition count
    public string continue_stamp_image; // Continuous login stamp image URL
    public string awake_stamp_image; // Awake stamp image URL
    public SSvLoginStampTotal[] stamp_total = null; // Total login stamp list
    public SSvLoginStampDetail[] continue_stamp_detail = null; // Continuous login stamp detail list
    public SSvLoginStampDetail[] awake_stamp_detail = null; // Awake login stamp detail list
    /// <summary>
    /// 1 means the bonus has been received and 0 means it has not.
    /// </summary>
    public int is_comeback; // The login bonus received flag(1：It has been acquired / 0:Has not been acquired)
    public SSvPrizepack[] daily_pp = null; // One-day login bonus
    public int mdm_day; // Moe Dictionary Day Count
    public int mdm_pty; // Moe Dictionary Type
    public int mdm_pid; // Moe Dictionary ID
    public int mdm_pnm; // Moe Dictionary Quantity
    /// <summary>
    /// List of limited-period stamps; null when none are running.
    /// </summary>
    public SSvLoginStampSpecial[] special_stamp = null; // 期間限定スタンプリスト
}

public class SSvLoginStampTotal
{
	public int day;				// Login number
	public int navi_id;			// The character ID
	public string msg;			// message
	public SSvPrizepack[] pp;	// Prize pack
	public string cue_sheet;	// Cue Sheet Name
	public string voice;		// Voice Name
}

public class SSvLoginStampDetail
{
	public int id;				// ID
	public int day;				// Continue count
	public int medama;			// Whether the medal flag
	public int navi_id;			// The character ID
	public string msg_today;	// message(today)
	public string msg_tomorrow;	// message(The next day)
	public string msg_next;		// message(The day after tomorrow)
	public SSvPrizepack[] pp;	// Prize pack
	public string cue_sheet;	// Cue Sheet Name
	public string voice;		// Voice Name
}

public class SSvLoginStampSpecial
{
    /// <summary>
    /// Count of limited-period stamps acquired.
    /// </summary>
    public int special_stamp_day; // 期間限定スタンプ取得数
    /// <summary>
    /// Image URL for the limited-period stamp.
    /// </summary>
    public string special_stamp_image; // 期間限定の スタンプ画像URL
    public long sp_stamp_st; // Period start time
    public long sp_stamp_en; // Period end time
    /// <summary>
    /// Title of the limited stamp screen.
    /// </summary>
    public string title; // 限定スタンプ画面タイトル
    /// <summary>
    /// Limited-period stamp list by design; null when absent.
    /// </summary>
    public SSvLoginStampDetail[] special_stamp_detail = null; // 期間限定スタンプ絵柄別一覧
    public long sp_stamp_next;
}

public class SSvHelpPrize
{
	public int	help_cnt;			// Support acquisition count
	public int	coin_num;			// Single capping 回Acquired number of times（To)
	public string[]	user_name;		// Support applicant name であるlist
}
public class SSvPopupBanner
{
	public int index;					// Banner index value
	public int popup_id;				// Bannner ID
	public string image;				// Banner image URL
	public string message;				// Popup message
	public int type;					// Banner type
}
