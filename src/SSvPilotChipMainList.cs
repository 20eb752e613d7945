using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

// NAPilotChip main list
public class SSvPilotChipMainList
{
	/// <summary>
	/// ID of the pilot chip.
	/// </summary>
	public int id;			// PilotchipのID
	public int p_bid;		// Pilotchip's BID
	/// <summary>
	/// BID of the character.
	/// </summary>
	public int bid;			// キャラクターのBID
	public long start;		// Holding start time
	public long end;		// Holding End Date
}
// Event scenario master
public class SSvEventScenario
{
	public int id;			// Event ID
	public string name;		// Event name
}
// order master
public class SSvCpOrder
{
	public int idx;			// Achievement order position
	/// <summary>
	/// 1 means used, 0 means charge, and 2 means free payment.
	/// </summary>
	public byte	type;		// Prize classification 由usee：1 / charge：0 / freepayment：2
	public string day;		// Acquisition period
	public int num;			// Days until exchange can be made after achieving the order
	public int remain;		// Remaining number of days until exchange
}
// Battle menu presentation management table
public class SSvBattleMenuInfo
{
	public int[]	label_id;	// Label ID array
	public string	free_text;	// Collective explanatory text
	public byte	is_close;		// Battle menu close flag
}
// mission list
public class SSvMissionList
{
	public int		m_id;		// Mission ID
	public int		mtype;		// Mission classification
	public int		cnt;		// 経過Number of days
	/// <summary>
	/// 0 means in progress and 1 means achieved.
	/// </summary>
	public int		status;		// Accomplishment status:0:in progress / 1: achieved
	public string	topic;		// Mission text
	public string	hint;		// Mission Heading
	public int		attr;		// Mission type identification:1:Event
	public SSvPrizepack[]	pp;	// Accomplishment Prize Pack
	public int premium;
	public int premium_num;
}
// Prize list
public class SSvPremiumList
{
	public int	type;			// Item type
	public int	pid;			// 1To large（Weapons）/ Medium（armor）/ Subject（Accessories）/ Portrait（Kings）
	public int	num;			// Number of items
	/// <summary>
	/// 1 sends items to retention and 2 to the digital gift box.
	/// </summary>
	public int	box;			// Material destination classification 1To retention / 2:Digital gift box
}
// Multiboss scenario master
public class SSvMultiOtherField
{
	public int		uid;		// Unit ID
	public int		cap;		// Unit's team ID
	public int		x;			// World map coordinates:X
	public int		y;			// World map coordinates:Y
	public string	uname;		// Unit name
}
// Multiboss scenario master
public class SSvMultiFacility
{
	public long	id;				// Official base camp ID
	public int x;               // Official base camp drawing position X value
	public int y;               // Official base camp drawing position Y value
	public int img;             // 中Official base camp image ID
}
public class SSvMultiEventPoint
{
	public int	x;				// Event position X value
	public int	y;				// Event position Y value
	public int	type;			// Event classification's ID
}
public class SSvMultiEnemy
{
	public long	id;				// Enemy identification ID
	public int x;               // X value
	public int y;               // Y value
	public int img;             // Image ID
}
public class SSvMultiTresure
{
	public int		x;			// XValue
	public int		y;			// YValue
	public SSvBoxRewardPrize[]	prize_list = null;	// Treasure box acquisition category list
}
public class SSvBoxRewardPrize
{
	public int		box_type;		// Get treasure box points
	public int		plate_type;		// 最初のPrize category（主Use embodiment）
	public SSvRewardPrize	prize;	// Prize details
}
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
public class SSvPointRewardPrize
{
	public long	pt;			// Battle record
	public SSvRewardPrize	prize;	// Prize details
}
public class SSvMultiPointResult
{
	public long	pt_this;	// A total of multi points gained for the current battle
	public long	pt_my_after;	// Multi-total score after current battle
	public long	pt_room_after;	// Multi-total score in the room after the current battle
	public SSvPointRewardPrize[]	pt_reward_list = null;	// Treasure box acquisition category list
}
public class SSvMultiBossPoint
{
	public int	x;				// X value
	public int	y;				// Y value
	/// <summary>
	/// Image number.
	/// </summary>
	public int	img;			// 画像番号
	public int	range;			// Appearance range 
}
public class SSvMultiBoss
{
	public const int DEF_STATUS_UNSPAWN = 1;	// 未出現
	public const int DEF_STATUS_FIGHTING = 2;	// 戦闘中
	public const int DEF_STATUS_OVERTIME = 3;	// 超過討伐戦
	public const int DEF_STATUS_CLEAR = 4;		// 討伐・撤退済み
	public long	id;				// Event occurrence ID
	public int	boss_id;		// Boss's ID
	public int	img;			// Boss image ID
	/// <summary>
	/// 0 is waiting, 1 is dead, and 2 is escaped.
	/// </summary>
	public int	status;			// Boss status(0:Wait/1:Dead/ 2:Escape)
	/// <summary>
	/// Boss survival time given in seconds.
	/// </summary>
	public long	term;			// Boss survival time (seconds)
	public int	pt;				// PP value
	public int	x;				// X value
	public int	y;				// Y value
	public long	hp;				// HP of the boss
	public long	hp_max;			// HP max of boss
	public int	lv;				// level
	public string	name;		// name
	public int	model;			// Model ID
	public byte unknown;
	public int combo_cnt;			// Number of combo hits
	public float damage_bns;		// Combo hit damage bonus
	public long combo_end_tm;		// Combo hit end time
}
public class SSvMultiBossResult
{
	public long	id;				// Event occurrence ID
	public int	attack_count;	// Number of attacks
	public long	damage_total;	// Total attack damage
	public int	damage_one_max;	// Maximum one attack damage
	/// <summary>
	/// 0 means unknown; the index counts up from 1.
	/// </summary>
	public int	last_attack;	// Final bet index（ 0：Unknown 1.。。）
	public int	assist_count;	// Number of other aid items
	public long	assist_damage;	// Total damage amount of aid items
	public SSvBoxRewardPrize[]	reward_list = null;	// Treasure box acquisition category list
}
public class SSvMultiAssistResult
{
	public string[]	assist_user_list = null;	// Use item name list
	public int	assist_num;		// Amount of use item count
	public int	assist_point;	// The number of points earned from other businesses
}
public class SSvMultiTicker
{
	public int	seq;			// Number
	public string	text;		// Ticker delivery character string
}
public class SSvMultiSeniki
{
	public long id;             // Event identification ID
    public int u_num; // Number of users
    public int m_num; // 参加Number of units
    /// <summary>
    /// Number of guilds involved.
    /// </summary>
    public int g_num; // Guild number（It is multi, so less than 1.）
    public int f_num; // Number of friends
    public int pt; // PP value
    public int boss; // Boss ID
    public int is_warn; // 威圧 presence
    /// <summary>
    /// Null when no guild is registered.
    /// </summary>
    public string g_name; // Guild name（Null if not registered）
    public long g_time; // Time since registration
    public int r_cnt; // Number of ticker reads
}
public class SSvMultiCaptain
{
	public long		uid;		// unitID
	public int		id;			// Trader ID
	public int		lv;			// level
	public int		mp;			// Maximum number of smells
	public int		move;		// Move power
	public int		search;		// Trace distance
}
public class SSvMultiSimplePartyUnit
{
	public long	uid;		// unitID
	public int	bid;		// Trader ID
	public int	lv;			// level
	/// <summary>
	/// 1 is the captain, 2 is child 1, and 3 is child 2.
	/// </summary>
	public byte	posi;		// Trader Announcement( 1：Captain / 2 のChild 1 / 3:Child 2)
	public byte	limit;		// Break limit level
	public int p_chip_bid;		// Pilot Chip BID
	public byte	bonus;			// Special appointment bonus (1: Day appointment bonus only: 2: Leader position only: 3: All)
	public int skl_omega;		// Omega skill level
	public int skl_xomega;		// Exceed Omega Skill Level
	public int pc_personalize_id;	// Personalized ID of uniform
}
public class SSvMultiSimpleParty
{
	public int	user_id;	// User ID
	/// <summary>
	/// Party number, from 1 to 3.
	/// </summary>
	public int	pt_no;		// Party No.(1 to be specified, 2,3)
	public long	leader;		// Captain UID（Quality improvement）
	public SSvMultiSimplePartyUnit[]	unit = null;	// unitID
}
public class SSvOptionList
{
	/// <summary>
	/// Key of a setting item.
	/// </summary>
	public string	key;	// 設定Item key
	public int	val;	// In setting items
}
public class SSvPresentList
{
	public long	uid;		// unitで標Heaven unitID
	public string	text;	// Card messages
	public int	type;		// Item type
	public int	pid;		// Item ID
	public int	num;		// Gift quantity
	public long	r_time;		// Grant time
	public int	vid;		// Campaign VID
}
