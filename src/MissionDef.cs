/// <summary>
/// Gathers mission-related integer codes in one class that holds only const int members, with no
/// state or methods. Count types run unbroken from 0 to 193. After them come mission statuses,
/// mission types, an id range for normal missions, notice flags, daily and event term values,
/// transition codes 0 to 40, GEKITAI_M type and count-type codes, and three level or limit numbers.
/// Every group is a bare int, so the compiler cannot stop a value from one group being passed where
/// another is expected; MISSION_TYPE_DAILY and MISSION_STATUS_PRIZED are both 2.
/// </summary>
public class MissionDef
{
	/// <summary>
	/// Count types 0 to 20 form a base block. Each of 1 through 20 has a twin with a _COUNT suffix
	/// exactly 20 higher, for example MISSION_COUNT_TYPE_CRITICAL 7 and
	/// MISSION_COUNT_TYPE_CRITICAL_COUNT 27. MAX_DAMAGE at 0 has no such twin. Keeping both blocks
	/// in the same order preserves that plus-20 relation.
	/// </summary>
	public const int MISSION_COUNT_TYPE_MAX_DAMAGE = 0;

	public const int MISSION_COUNT_TYPE_SKILL_USED = 1;

	public const int MISSION_COUNT_TYPE_MIND_USED = 2;

	public const int MISSION_COUNT_TYPE_SUB_MIND_USED = 3;

	public const int MISSION_COUNT_TYPE_SHIP_RECEPT = 4;

	public const int MISSION_COUNT_TYPE_UNIT_CRUSH = 5;

	public const int MISSION_COUNT_TYPE_SHIP_CRUSH = 6;

	public const int MISSION_COUNT_TYPE_CRITICAL = 7;

	public const int MISSION_COUNT_TYPE_CONTAINER = 8;

	public const int MISSION_COUNT_TYPE_CROSS = 9;

	public const int MISSION_COUNT_TYPE_PARALYZE_ATTACK = 10;

	public const int MISSION_COUNT_TYPE_POISON_ATTACK = 11;

	public const int MISSION_COUNT_TYPE_BLIND_ATTACK = 12;

	public const int MISSION_COUNT_TYPE_SLOW_ATTACK = 13;

	public const int MISSION_COUNT_TYPE_PARALYZE_RECOVER = 14;

	public const int MISSION_COUNT_TYPE_POISON_RECOVER = 15;

	public const int MISSION_COUNT_TYPE_BLIND_RECOVER = 16;

	public const int MISSION_COUNT_TYPE_SLOW_RECOVER = 17;

	public const int MISSION_COUNT_TYPE_AREA_ATTACK = 18;

	public const int MISSION_COUNT_TYPE_DEFENCE = 19;

	/// <summary>
	/// AVOID at 20 closes the base block; the next value, 21, starts the _COUNT block rather than a
	/// new base type.
	/// </summary>
	public const int MISSION_COUNT_TYPE_AVOID = 20;

	public const int MISSION_COUNT_TYPE_SKILL_USED_COUNT = 21;

	public const int MISSION_COUNT_TYPE_MIND_USED_COUNT = 22;

	public const int MISSION_COUNT_TYPE_SUB_MIND_USED_COUNT = 23;

	public const int MISSION_COUNT_TYPE_SHIP_RECEPT_COUNT = 24;

	public const int MISSION_COUNT_TYPE_UNIT_CRUSH_COUNT = 25;

	public const int MISSION_COUNT_TYPE_SHIP_CRUSH_COUNT = 26;

	public const int MISSION_COUNT_TYPE_CRITICAL_COUNT = 27;

	public const int MISSION_COUNT_TYPE_CONTAINER_COUNT = 28;

	public const int MISSION_COUNT_TYPE_CROSS_COUNT = 29;

	public const int MISSION_COUNT_TYPE_PARALYZE_ATTACK_COUNT = 30;

	public const int MISSION_COUNT_TYPE_POISON_ATTACK_COUNT = 31;

	public const int MISSION_COUNT_TYPE_BLIND_ATTACK_COUNT = 32;

	public const int MISSION_COUNT_TYPE_SLOW_ATTACK_COUNT = 33;

	public const int MISSION_COUNT_TYPE_PARALYZE_RECOVER_COUNT = 34;

	public const int MISSION_COUNT_TYPE_POISON_RECOVER_COUNT = 35;

	public const int MISSION_COUNT_TYPE_BLIND_RECOVER_COUNT = 36;

	public const int MISSION_COUNT_TYPE_SLOW_RECOVER_COUNT = 37;

	public const int MISSION_COUNT_TYPE_AREA_ATTACK_COUNT = 38;

	public const int MISSION_COUNT_TYPE_DEFENCE_COUNT = 39;

	/// <summary>
	/// AVOID_COUNT at 40 closes the twin block: 20 entries at 21 through 40, matching base values 1
	/// through 20 one for one.
	/// </summary>
	public const int MISSION_COUNT_TYPE_AVOID_COUNT = 40;

	/// <summary>
	/// From 41 on, no pairing rule holds; each name simply takes the next integer. Later names that
	/// reuse earlier words have no fixed offset: REMODEL 69 and REMODEL_COUNT 70 are only 1 apart,
	/// as are SHIP_TRADER 88 and SHIP_TRADER_COUNT 89.
	/// </summary>
	public const int MISSION_COUNT_TYPE_BATTLE_SPEED = 41;

	public const int MISSION_COUNT_TYPE_AUTO_FUNCTION = 42;

	public const int MISSION_COUNT_TYPE_PLAYER_RANK = 43;

	public const int MISSION_COUNT_TYPE_SKILL_FINISH_COUNT = 44;

	public const int MISSION_COUNT_TYPE_AP_CONSUME = 45;

	public const int MISSION_COUNT_TYPE_SORTIE_COUNT = 46;

	public const int MISSION_COUNT_TYPE_YOUBI_QUEST_CLEAR = 47;

	public const int MISSION_COUNT_TYPE_CHARACTER_QUEST_CLEAR = 48;

	public const int MISSION_COUNT_TYPE_QUEST_CLEAR_COUNT = 49;

	public const int MISSION_COUNT_TYPE_ATTACKER_QUEST_CLEAR = 50;

	public const int MISSION_COUNT_TYPE_SHOOTER_QUEST_CLEAR = 51;

	public const int MISSION_COUNT_TYPE_DEFENDER_QUEST_CLEAR = 52;

	public const int MISSION_COUNT_TYPE_UNDER_R_QUEST_CLEAR = 53;

	public const int MISSION_COUNT_TYPE_UNDER_UC_QUEST_CLEAR = 54;

	public const int MISSION_COUNT_TYPE_NOT_INJURED_QUEST_CLEAR = 55;

	public const int MISSION_COUNT_TYPE_SHIP_NO_DAMAGE_CLEAR = 56;

	public const int MISSION_COUNT_TYPE_CROSS_QUEST_CLEAR = 57;

	public const int MISSION_COUNT_TYPE_SKILL_FINISH_QUEST_CLEAR = 58;

	public const int MISSION_COUNT_TYPE_DIFFICULTY_CLEAR_COUNT = 59;

	public const int MISSION_COUNT_TYPE_NOT_INJURED_COUNT = 60;

	public const int MISSION_COUNT_TYPE_SRANK_COUNT = 61;

	public const int MISSION_COUNT_TYPE_CHALLENGE_SRANK_COUNT = 62;

	public const int MISSION_COUNT_TYPE_DROP_COMP_COUNT = 63;

	public const int MISSION_COUNT_TYPE_GET_SKILL = 64;

	public const int MISSION_COUNT_TYPE_UNIT_LV = 65;

	public const int MISSION_COUNT_TYPE_UNIT_LV_ATTACKER = 66;

	public const int MISSION_COUNT_TYPE_UNIT_LV_SHOOTER = 67;

	public const int MISSION_COUNT_TYPE_UNIT_LV_DEFENDER = 68;

	public const int MISSION_COUNT_TYPE_REMODEL = 69;

	public const int MISSION_COUNT_TYPE_REMODEL_COUNT = 70;

	public const int MISSION_COUNT_TYPE_FULL_REMODEL_COUNT = 71;

	public const int MISSION_COUNT_TYPE_COMBINE_COUNT = 72;

	public const int MISSION_COUNT_TYPE_COMBINE_SUCCESS2_COUNT = 73;

	public const int MISSION_COUNT_TYPE_COMBINE_SUCCESS3_COUNT = 74;

	public const int MISSION_COUNT_TYPE_COMBINE_REINFORCE = 75;

	public const int MISSION_COUNT_TYPE_COMBINE_SKILL = 76;

	public const int MISSION_COUNT_TYPE_COMBINE_SKILL_LV = 77;

	public const int MISSION_COUNT_TYPE_COMBINE_SKILL_MAX = 78;

	public const int MISSION_COUNT_TYPE_UNIT_LV_MAX = 79;

	public const int MISSION_COUNT_TYPE_SHIP_LV_MAX = 80;

	public const int MISSION_COUNT_TYPE_SKILL_LVUP_COUNT = 81;

	public const int MISSION_COUNT_TYPE_MIND_LVUP_COUNT = 82;

	public const int MISSION_COUNT_TYPE_MIND_LV_MAX = 83;

	public const int MISSION_COUNT_TYPE_LIMITBREAK_COUNT = 84;

	public const int MISSION_COUNT_TYPE_LIMITBREAK_MAX = 85;

	public const int MISSION_COUNT_TYPE_NORMAL_GASHA_COUNT = 86;

	public const int MISSION_COUNT_TYPE_CP_GASHA_COUNT = 87;

	public const int MISSION_COUNT_TYPE_SHIP_TRADER = 88;

	public const int MISSION_COUNT_TYPE_SHIP_TRADER_COUNT = 89;

	public const int MISSION_COUNT_TYPE_SHIP_REINFORCE_COUNT = 90;

	public const int MISSION_COUNT_TYPE_PARTS_TRADER_COUNT = 91;

	public const int MISSION_COUNT_TYPE_PARTY_SET = 92;

	public const int MISSION_COUNT_TYPE_PARTY_SUPPORT_SET = 93;

	public const int MISSION_COUNT_TYPE_UNIT_SET_SKILL = 94;

	public const int MISSION_COUNT_TYPE_UNIT_SET_MIND = 95;

	public const int MISSION_COUNT_TYPE_UNIT_SET_PARTS = 96;

	public const int MISSION_COUNT_TYPE_RING_CHANGE = 97;

	public const int MISSION_COUNT_TYPE_FRIEND_COUNT = 98;

	public const int MISSION_COUNT_TYPE_CHARACTER_DETAIL = 99;

	public const int MISSION_COUNT_TYPE_UNIT_DETAIL = 100;

	public const int MISSION_COUNT_TYPE_FRIEND_INVITE = 101;

	public const int MISSION_COUNT_TYPE_REVIEW = 102;

	public const int MISSION_COUNT_TYPE_SHOP_SELECT = 103;

	public const int MISSION_COUNT_TYPE_OPTION_MENU = 104;

	public const int MISSION_COUNT_TYPE_SET_TRANSFER = 105;

	public const int MISSION_COUNT_TYPE_SET_PUSH = 106;

	public const int MISSION_COUNT_TYPE_ITEM_MAT_REMODEL = 107;

	public const int MISSION_COUNT_TYPE_ITEM_RING = 108;

	public const int MISSION_COUNT_TYPE_ITEM_GOLD = 109;

	public const int MISSION_COUNT_TYPE_ITEM_MATERIAL = 110;

	public const int MISSION_COUNT_TYPE_ITEM_COIN_NORMAL = 111;

	public const int MISSION_COUNT_TYPE_ITEM_CP = 112;

	public const int MISSION_COUNT_TYPE_MISSION_CLEAR_COUNT = 113;

	public const int MISSION_COUNT_TYPE_DAILY_CLEAR_COUNT = 114;

	public const int MISSION_COUNT_TYPE_DAILY_ALL_CLEAR = 115;

	public const int MISSION_COUNT_TYPE_SUPPORT_GET = 116;

	public const int MISSION_COUNT_TYPE_STORY_SRANK_COUNT = 117;

	public const int MISSION_COUNT_TYPE_EVENT_DETAIL = 118;

	public const int MISSION_COUNT_TYPE_RANK_CHECK = 119;

	public const int MISSION_COUNT_TYPE_REWARD_CHECK = 120;

	public const int MISSION_COUNT_TYPE_RAID_CALL = 121;

	public const int MISSION_COUNT_TYPE_RAID_CALL_ALL = 122;

	public const int MISSION_COUNT_TYPE_RAID_CALL_FRIEND = 123;

	public const int MISSION_COUNT_TYPE_RAID_CALL_PLAY = 124;

	public const int MISSION_COUNT_TYPE_MVP = 125;

	public const int MISSION_COUNT_TYPE_RAID_BOSS_ATTACK = 126;

	public const int MISSION_COUNT_TYPE_RAID_BOSS_BP3_ATTACK = 127;

	public const int MISSION_COUNT_TYPE_EVENT_GASHA = 128;

	public const int MISSION_COUNT_TYPE_ECHIP_CHANGE = 129;

	public const int MISSION_COUNT_TYPE_ALL_SRANK_CLEAR = 130;

	public const int MISSION_COUNT_TYPE_ALL_DROP_COMP = 131;

	public const int MISSION_COUNT_TYPE_UNIT_LIMITBREAK_MAX = 132;

	public const int MISSION_COUNT_TYPE_UNIT_SET_PILOT_CHIP = 133;

	public const int MISSION_COUNT_TYPE_BRAVE_QUEST_CLEAR = 134;

	public const int MISSION_COUNT_TYPE_CANNON_QUEST_CLEAR = 135;

	public const int MISSION_COUNT_TYPE_UNIT_LV_BRAVE = 136;

	public const int MISSION_COUNT_TYPE_UNIT_LV_CANNON = 137;

	public const int MISSION_COUNT_TYPE_EVENT_ALL_PRIZED = 138;

	public const int MISSION_COUNT_TYPE_EVOLVE_RP_UNIT = 139;

	public const int MISSION_COUNT_TYPE_EVOLVE_RPP_UNIT = 140;

	public const int MISSION_COUNT_TYPE_EVOLVE_SRP_UNIT = 141;

	public const int MISSION_COUNT_TYPE_EVOLVE_SRPP_UNIT = 142;

	public const int MISSION_COUNT_TYPE_EVOLVE_SSR_UNIT = 143;

	public const int MISSION_COUNT_TYPE_SEIHA_QUEST = 144;

	public const int MISSION_COUNT_TYPE_SEIHA_QUEST_CLEAR = 145;

	public const int MISSION_COUNT_TYPE_SEIHA_GASHA = 146;

	public const int MISSION_COUNT_TYPE_PILOT_LEADER = 147;

	public const int MISSION_COUNT_TYPE_UNIT_LV_SSR_MAX = 148;

	public const int MISSION_COUNT_TYPE_QUEST_ITEM_CELL = 149;

	public const int MISSION_COUNT_TYPE_ARENA_PARTY_SET = 150;

	public const int MISSION_COUNT_TYPE_ARENA_RIVAL_WIN = 151;

	public const int MISSION_COUNT_TYPE_MEDAL_CHANGE = 152;

	public const int MISSION_COUNT_TYPE_ARENA_TOTAL_WIN = 153;

	public const int MISSION_COUNT_TYPE_ARENA_RENSYO_WIN = 154;

	public const int MISSION_COUNT_TYPE_ARENA_DEFENSE_WIN = 155;

	public const int MISSION_COUNT_TYPE_ARENA_MATCH_PLAY = 156;

	public const int MISSION_COUNT_TYPE_DAILY_ALL_PRIZED = 157;

	public const int MISSION_COUNT_TYPE_TWITTER_AUTH = 158;

	public const int MISSION_COUNT_TYPE_TWITTER_TWEET = 159;

	public const int MISSION_COUNT_TYPE_V_PARTS_TRADER = 160;

	public const int MISSION_COUNT_TYPE_V_PARTS_EQUIP = 161;

	public const int MISSION_COUNT_TYPE_V_PARTS_STRENGTH = 162;

	public const int MISSION_COUNT_TYPE_V_PARTS_ATTR = 163;

	public const int MISSION_COUNT_TYPE_HOME = 164;

	public const int MISSION_COUNT_TYPE_UNIT_QUEST_CLEAR = 165;

	public const int MISSION_COUNT_TYPE_UNIT_LV_R_P = 166;

	public const int MISSION_COUNT_TYPE_UNIT_LV_R_PP = 167;

	public const int MISSION_COUNT_TYPE_UNIT_LV_SR_P = 168;

	public const int MISSION_COUNT_TYPE_UNIT_LV_SR_PP = 169;

	public const int MISSION_COUNT_TYPE_PROFILE_UPDATE = 170;

	public const int MISSION_COUNT_TYPE_UNIT_SET_MAIN = 171;

	public const int MISSION_COUNT_TYPE_MULTI_SENIKI_ENTRY = 172;

	public const int MISSION_COUNT_TYPE_MULTI_BIG_BOSS_DESTROY = 173;

	public const int MISSION_COUNT_TYPE_MULTI_BOSS_DESTROY = 174;

	public const int MISSION_COUNT_TYPE_MULTI_POINT_REWARD = 175;

	public const int MISSION_COUNT_TYPE_MULTI_MEMBER = 176;

	public const int MISSION_COUNT_TYPE_MULTI_SEARCH = 177;

	public const int MISSION_COUNT_TYPE_MULTI_FACILITY_WIN = 178;

	public const int MISSION_COUNT_TYPE_GUILD_JOIN = 179;

	public const int MISSION_COUNT_TYPE_GUILD_SEARCH = 180;

	public const int MISSION_COUNT_TYPE_GUILD_FOLLOW = 181;

	public const int MISSION_COUNT_TYPE_GUILD_MEMBER = 182;

	public const int MISSION_COUNT_TYPE_GUILD_GRADE = 183;

	public const int MISSION_COUNT_TYPE_SHIP_CHANGE = 184;

	public const int MISSION_COUNT_TYPE_CHAT_COUNT = 185;

	public const int MISSION_COUNT_TYPE_ARENA_RIVAL_BATTLE = 186;

	public const int MISSION_COUNT_TYPE_SEIHA_NORMAL_PLAY = 187;

	public const int MISSION_COUNT_TYPE_SEIHA_VS_PLAY = 188;

	public const int MISSION_COUNT_TYPE_PILOT_SET_UNIT = 189;

	public const int MISSION_COUNT_TYPE_PILOT_PERSONALIZE_UNIT = 190;

	public const int MISSION_COUNT_TYPE_PILOT_RANK_UNIT = 191;

	public const int MISSION_COUNT_TYPE_PILOT_SKILL_RANK_UNIT = 192;

	/// <summary>
	/// PILOT_SKILL_RANK_MAX_UNIT at 193 is the highest count type, making 194 values from 0 with no
	/// gaps or repeats. A new count type appended here would take 194 without disturbing any
	/// existing number.
	/// </summary>
	public const int MISSION_COUNT_TYPE_PILOT_SKILL_RANK_MAX_UNIT = 193;

	/// <summary>
	/// The status codes are 0, 1 and 2. Because an int field defaults to 0 in C#, a status that was
	/// never assigned reads as MISSION_STATUS_NOT_CLEAR rather than as cleared or prized.
	/// </summary>
	public const int MISSION_STATUS_NOT_CLEAR = 0;

	public const int MISSION_STATUS_CLEARED = 1;

	public const int MISSION_STATUS_PRIZED = 2;

	/// <summary>
	/// Mission types run 0 to 4 without gaps, and NORMAL is 0, so a zeroed type value reads as a
	/// normal mission. These numbers overlap the status codes and the transition codes, so only the
	/// variable a value sits in says which group it belongs to.
	/// </summary>
	public const int MISSION_TYPE_NORMAL = 0;

	public const int MISSION_TYPE_EVENT = 1;

	public const int MISSION_TYPE_DAILY = 2;

	public const int MISSION_TYPE_PREMIUM = 3;

	public const int MISSION_TYPE_BEGINNER = 4;

	/// <summary>
	/// Both ends of the normal mission id range are fixed here. A test written as FIRST &lt;= id
	/// &amp;&amp; id &lt;= LAST admits 8999999 - 8101000 + 1 = 899000 ids; an id of 8100999 falls
	/// just outside it.
	/// </summary>
	public const int NORMAL_MISSION_ID_FIRST = 8101000;

	public const int NORMAL_MISSION_ID_LAST = 8999999;

	/// <summary>
	/// The notice flag is 0 for off and 1 for on, so an unset int field reads as off.
	/// </summary>
	public const int MISSION_NOTICE_FLG_OFF = 0;

	public const int MISSION_NOTICE_FLG_ON = 1;

	/// <summary>
	/// DAILY_OPEN_LV is 5. Like every member here it is a C# const, so its value is compiled into
	/// each calling assembly, and a change only takes effect in code that is rebuilt.
	/// </summary>
	public const int DAILY_OPEN_LV = 5;

	/// <summary>
	/// Daily term values are 0 for NORMAL and 1 for AFTER, the same numbers as the event term
	/// values below. The two groups are separate, and only the context of use keeps them apart.
	/// </summary>
	public const int MISSION_DAILY_TERM_NORMAL = 0;

	public const int MISSION_DAILY_TERM_AFTER = 1;

	public const int MISSION_EVENT_TERM_NORMAL = 0;

	public const int MISSION_EVENT_TERM_AFTER = 1;

	/// <summary>
	/// Transition codes run 0 to 40 with no gaps, and NONE is 0, so an unset transition field reads
	/// as NONE. Families are not kept in adjacent blocks: QUEST is 1, QUEST_EVENT through
	/// QUEST_CHALLENGE are 16 to 19, and QUEST_WEEK is 39. GASHA is 5, while GASHA_LIMITED through
	/// GASHA_EVENT are 29 to 32. A family therefore cannot be recognised by a numeric range.
	/// </summary>
	public const int MISSION_TRANSITION_NONE = 0;

	public const int MISSION_TRANSITION_QUEST = 1;

	public const int MISSION_TRANSITION_REMODEL = 2;

	public const int MISSION_TRANSITION_COMBINE = 3;

	public const int MISSION_TRANSITION_TRADER = 4;

	public const int MISSION_TRANSITION_GASHA = 5;

	public const int MISSION_TRANSITION_TEAM = 6;

	public const int MISSION_TRANSITION_FRIEND = 7;

	public const int MISSION_TRANSITION_UNIT = 8;

	public const int MISSION_TRANSITION_OPTION = 9;

	public const int MISSION_TRANSITION_OPTION_INVITE = 10;

	public const int MISSION_TRANSITION_OPTION_PUSH = 11;

	public const int MISSION_TRANSITION_OPTION_TRANSFER = 12;

	public const int MISSION_TRANSITION_REVIEW = 13;

	public const int MISSION_TRANSITION_SHOP = 14;

	public const int MISSION_TRANSITION_SELL = 15;

	public const int MISSION_TRANSITION_QUEST_EVENT = 16;

	public const int MISSION_TRANSITION_QUEST_STORY = 17;

	public const int MISSION_TRANSITION_QUEST_UNIT = 18;

	public const int MISSION_TRANSITION_QUEST_CHALLENGE = 19;

	public const int MISSION_TRANSITION_ARENA = 20;

	public const int MISSION_TRANSITION_ARENA_RIVAL = 21;

	public const int MISSION_TRANSITION_ARENA_LOG = 22;

	public const int MISSION_TRANSITION_ARENA_DEFENCE = 23;

	public const int MISSION_TRANSITION_SEIHA = 24;

	public const int MISSION_TRANSITION_SEIHA_GASHA = 25;

	public const int MISSION_TRANSITION_EVOLVE_MENU = 26;

	public const int MISSION_TRANSITION_EVOLVE_UNIT_TRADER = 27;

	public const int MISSION_TRANSITION_PILOT_PARTS_MAIN = 28;

	public const int MISSION_TRANSITION_GASHA_LIMITED = 29;

	public const int MISSION_TRANSITION_GASHA_BASE = 30;

	public const int MISSION_TRANSITION_GASHA_FRIEND = 31;

	public const int MISSION_TRANSITION_GASHA_EVENT = 32;

	public const int MISSION_TRANSITION_TWITTER_AUTH = 33;

	public const int MISSION_TRANSITION_TWITTER_POSTS = 34;

	public const int MISSION_TRANSITION_RING_CHANGE_RAID = 35;

	public const int MISSION_TRANSITION_RING_CHANGE_TOUHA = 36;

	public const int MISSION_TRANSITION_RING_CHANGE_KOURIN = 37;

	public const int MISSION_TRANSITION_UNIT_QUEST = 38;

	public const int MISSION_TRANSITION_QUEST_WEEK = 39;

	/// <summary>
	/// GUILD_SEARCH at 40 is the highest transition code; a new one appended after it would take
	/// 41.
	/// </summary>
	public const int MISSION_TRANSITION_GUILD_SEARCH = 40;

	/// <summary>
	/// GEKITAI_M types are 0 for ALL and 1 for DETAIL. They form a separate group from the mission
	/// types above, although both start at 0.
	/// </summary>
	public const int GEKITAI_M_TYPE_ALL = 0;

	public const int GEKITAI_M_TYPE_DETAIL = 1;

	/// <summary>
	/// GEKITAI_M count types run 0 to 3 with no gaps. They are separate from the MISSION_COUNT_TYPE
	/// values, whose 0 to 3 carry other names.
	/// </summary>
	public const int GEKITAI_M_COUNT_TYPE_CLEAR_COUNT = 0;

	public const int GEKITAI_M_COUNT_TYPE_ATTACK_COUNT = 1;

	public const int GEKITAI_M_COUNT_TYPE_ATTACK_DAMEGE = 2;

	public const int GEKITAI_M_COUNT_TYPE_ENTRY_COUNT = 3;

	/// <summary>
	/// BEGINNER_MISSION_LIMIT_LV and ALL_GET_LIMIT are plain numbers, 999 and 10, with no
	/// arithmetic relation to each other or to the codes above.
	/// </summary>
	public const int BEGINNER_MISSION_LIMIT_LV = 999;

	public const int ALL_GET_LIMIT = 10;
}
