using System;
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

/// <summary>
/// Event header; term_st and term_en bound the period it runs.
/// </summary>
public class SSvGekitaiEvent
{
	public int gekitai_id;	// View data ID
	public int pickup_unit_id;// Pick-up unit
	public int prologue_id;	// Pro log stroy ID
	public string web_url;	// Offering URL
	public long term_st;	// Start date
	public long term_en;	// Deadline
}
public class SSvGekitaiEventDetailBase
{
	public int detail_id;		// Stroy ID of main story
	public int pos_id;			// Set position ID
	public int seiryoku_id;		// Contributing to power ID
	public string seiryoku_name;	// Contributing force name
	public string image;		// object image
	public int story_id;		// story ID
	public int restart_time;	// Resuming remaining time
	public int death_border;	// Slain line
	public int death_max;		// Maximum number of recalls
	public int unit_min;		// Minimum entry count
	public int unit_max;		// Maximum number of units
	public int unit_lv_lower;	// Lower limit of entry level
	public int unit_lv_upper;	// Upper limit of entry level
	public long gauge_max;		// Maximum HP
	public long term_st;		// Start date
	public long term_en;		// Deadline
}

public class SSvGekitaiEventDetailUser
{
	public int detail_id;		// Main story ID
	public int entry_num;		// Number of registered
	public long gauge_now;		// current HP
	public int is_entry;		// entry
	public int try_count;		// Number of invasions
	public long pt_total;		// Total points
	public int pt_one_max;		// Maximum points one over time
	public int bonus_unit_num;	// Number of effective units
	public int rank;		// Total points ranking
	/// <summary>
	/// Null when there is no next reward.
	/// </summary>
	public SSvGekitaiPointReward[] next_reward = null;	// The next prize
}
public class SSvGekitaiPointReward
{
	public int pt;			// Battle record
	public int prize_type;	// Prize type
	public int prize_id;	// Prize ID
	public int prize_num;	// Prize amount
	public string vparts_name;		// Suit parts name
	public int vparts_rarity;		// Suit parts rarity
	public int vparts_equip;		// Suit parts equipment position
}
public class SSvGekitaiEventDetail
{
    /// <summary>
    /// Either part may be null if the reply leaves it out.
    /// </summary>
    public SSvGekitaiEventDetailBase detail_base = null;	// Main data
    public SSvGekitaiEventDetailUser detail_user = null;	// User data
}
public class SSvGekitaiPointRanking
{
	public int uid;					// ユーザID
	public string name;				// Trainer name
	public int rank;				// Today's ranking
	public long time;				// Ranking Time
	public int l_bid;				// Leader unit ID
	public long l_uid;				// Captain unique ID (in tower mode)
	public int l_lv;				// Captain level (in tower mode)
	public int lb;					// Break limit level
	public int rk;					// Ranking
	public int pt;					// Victory / defeat point
	public int pc_bid;				// Uniform ID
	public int pc_personalize_id;	// Personalized ID of uniform
	public int fcb;					// FullCBreak level
	public int skl_omega;			// Omega skill level
	public int skl_xomega;			// Exceed Omega Skill Level
	public SSvEmblemList[] emblem = null;	// Aura list
}
public class SSvGekitaiBattleReward
{
	public int box_type;			// Box points
	public int prize_type;			// Prize type
	public int prize_id;			// Prize ID
	public int prize_num;			// Prize amount
	public string vparts_name;		// Suit parts name
	public int vparts_rarity;		// Suit parts rarity
	public int vparts_equip;		// Suit parts equipment position
}
public class SSvGekitaiBattleResultRank
{
	public int result_rank;		// Result rank
	public int border_lower;	// Borderline Lower limit
	public int border_upper;	// Upper limit of borderline
	public int reward_num;		// Number of prize list
	public int box_type;	// Box points
	public SSvGekitaiBattleReward[] reward_detail_list = null;	// Prize list details
}
public class SSvGekitaiEntryBonusUnit
{
	public int bonus_id;			// Title acquisition bonus ID
	public int rarity;				// Title acquisition plush unit rarity
	public string m_name;			// Title acquisition plush unit name (boy)
	public string m_code;			// Title acquisition plush unit code (boy)
	public string p_name;			// Title acquisition plush unit name (girl)
	public string p_code1;			// Title acquisition plush unit code (girl)
}
public class SSvGekitaiEntryBonusTitle
{
	public int title_id;				// Title acquisition bonus ID
	public string title_name;			// Title acquisition bonus display name
	public SSvGekitaiEntryBonusUnit[] unit_list = null;	// Title acquisition plush unit list
}
public class SSvGekitaiMission
{
	public int	m_id;					// Mission ID
	public int	cnt;					// Mission progress
	/// <summary>
	/// 0 means in progress and 1 means achieved.
	/// </summary>
	public int	status;					// Accomplishment status: 0-In progress / 1-Achieved
	public string	topic;				// Mission text
	public string	hint;				// Mission Heading
	public int	attr;					// Mission type identification: 1-Event
	public SSvPrizepack[]	pp;			// Mission Prize List
}
public class SSvGekitaiSkillBonusDetail
{
	public int skill_id;		// Omega Skill ID
	public int border;			// Criteria of generation
	public string name;			// Omega skill display name
	public string image;		// Image
	public string icon;			// Icon
	public string detail;		// Detail
}
public class SSvGekitaiSkillBonus
{
	public int	group_id;					// Omega skill group ID
	public string	key_skill;				// Main skill ID
	public SSvGekitaiSkillBonusDetail[]	detail_list = null;	// Detailed data list
}
public class SSvGekitaiUnitInfo
{
	public long	uid;			// unit ID
	public long	last_time;		// Last lost time
	public int	restart_time;	// Resuming time
}
public class SSvGekitaiResultInfoBase
{
	public int user_hp_max;	// Maximum HP of the user side
	public long enemy_hp;		// HP of enemy
}
public class SSvGekitaiResultInfo
{
	public int info_type;			// Information type
	public int text1_id;			// Message 1 ID
	public int text2_id;			// Message 2 ID
	public int base_id;				// Main factor ID
	public long uniq_id;			// ID of personal decision
	public string param1_str;		// Parameter 1 Character
	public string param2_str;		// Parameter 2 Character
}
public class SSvGekitaiEnemy
{
	public int base_id_boss;		// Boss enemy ID
	public int[] base_id_list = null;					// Escort enemy ID
	public SSvGekitaiEnemyDetail[] detail_list = null;	// Arrangement data
}

public class SSvGekitaiEnemyDetail
{
	public int pos_id;				// Location ID
	public int type_id;				// Type of enemy
	public int base_id;				// Enemy ID
}

public class SSvGekitaiHelpUnit
{
	public int user_id;		// user accounts(ID)
	public int bid;			// bid
	public int lv;			// level
	public byte limit;			// limitgo(Going over times)
	/// <summary>
	/// 1 is the day bonus only, 2 is the leader position only, and 3 is both.
	/// </summary>
	public byte bonus;			// Special appointment bonus (1: Day appointment bonus only: 2: Leader position only: 3: All)
	public int p_chip_bid;	// Pilot Chip bid
	public int sup_bid;		// Support skill bid
}
public class SSvEventRankingPrize
{
	public int prize_type;				// Prize type
	public int prize_id;				// Prize ID
	public int prize_num;				// Prize amount
	public string vparts_name;			// Suit parts name
	public int vparts_rarity;			// Suit parts rarity
	public int vparts_equip;			// Suit parts equipment position
}
public class SSvEventRankingReward
{
	public int rank_upper;				// Ranking upper limit
	public int rank_lower;				// rank limit
	public SSvEventRankingPrize[] prize_list = null;	// Prize list
}
