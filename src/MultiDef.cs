/// <summary>
/// Collects integer codes for the MULTI features: request intervals, field types, search and point
/// values, boss types and statuses, event, object and box types, SENIKI numbers, destroy bonuses,
/// and party, reward, ticker and record codes. It also holds revive numbers and assist statuses.
/// The class holds only const int members, with no state or methods, so the compiler keeps none of
/// these groups apart from the others.
/// </summary>
public class MultiDef
{
	/// <summary>
	/// The ticker interval, 30, is three times the general request interval, 10; this class
	/// attaches no unit to either.
	/// </summary>
	public const int MULTI_REQUEST_INTERVAL = 10;

	public const int MULTI_TICKER_REQUEST_INTERVAL = 30;

	public const int MULTI_OPEN_USER_RANK = 5;

	public const int MULTI_FIELD_TYPE_EARTH = 0;

	public const int MULTI_FIELD_TYPE_SPACE = 1;

	public const int MULTI_FIELD_TYPE_SKY = 2;

	public const int MULTI_FIELD_TYPE_SEA = 3;

	public const int SEARCH_MAX = 3;

	public const int POINT_SEARCH = 10;

	public const int POINT_ASSIST = 100;

	public const int MP_SEARCH = 300;

	public const int MP_ATTACK = 1000;

	public const int MULTI_BOSS_TYPE_MIDDLE = 0;

	public const int MULTI_BOSS_TYPE_BIG = 1;

	/// <summary>
	/// Boss statuses run 0 to 6 without gaps, and NONE is 0, so an unset status field reads as
	/// NONE.
	/// </summary>
	public const int MULTI_BOSS_STATUS_NONE = 0;

	public const int MULTI_BOSS_STATUS_BEFORE = 1;

	public const int MULTI_BOSS_STATUS_APPEAR = 2;

	public const int MULTI_BOSS_STATUS_DURING = 3;

	public const int MULTI_BOSS_STATUS_DESTROY = 4;

	public const int MULTI_BOSS_STATUS_DISAPPEAR = 5;

	public const int MULTI_BOSS_STATUS_REVIVE = 6;

	public const int MULTI_EVENT_TYPE_WHITE = 0;

	public const int MULTI_EVENT_TYPE_YELLOW = 1;

	public const int MULTI_EVENT_TYPE_RED = 2;

	public const int MULTI_EVENT_TYPE_RAINBOW = 3;

	public const int EVENT_OBJECT_TYPE_NONE = 0;

	public const int EVENT_OBJECT_TYPE_USER_CAPTAIN_MY = 1;

	public const int EVENT_OBJECT_TYPE_USER_CAPTAIN_OTHER = 2;

	public const int EVENT_OBJECT_TYPE_SEARCH_POINT = 3;

	public const int EVENT_OBJECT_TYPE_ENEMY_NORMAL = 4;

	public const int EVENT_OBJECT_TYPE_ENEMY_BOSS_M = 5;

	public const int EVENT_OBJECT_TYPE_ENEMY_BOSS_L = 6;

	public const int EVENT_OBJECT_TYPE_ENEMY_FACILITY = 7;

	public const int MULTI_BOX_TYPE_NONE = 0;

	public const int MULTI_BOX_TYPE_BRONZE = 1;

	public const int MULTI_BOX_TYPE_SILVER = 2;

	public const int MULTI_BOX_TYPE_GOLD = 3;

	public const int SENIKI_INIT_NUM = 800;

	public const int SENIKI_ADD_NUM = 10;

	/// <summary>
	/// SENIKI_SELECT_RANDOM is -1, below every band minimum that follows, so it cannot collide with
	/// a value inside any band.
	/// </summary>
	public const int SENIKI_SELECT_RANDOM = -1;

	/// <summary>
	/// The three bands, 13 to 19, 9 to 12 and 1 to 8, descend without overlap or gap and together
	/// cover 1 to 19. A value of 10, for example, lies only in band 2.
	/// </summary>
	public const int SENIKI_SELECT1_MAX = 19;

	public const int SENIKI_SELECT1_MIN = 13;

	public const int SENIKI_SELECT2_MAX = 12;

	public const int SENIKI_SELECT2_MIN = 9;

	public const int SENIKI_SELECT3_MAX = 8;

	public const int SENIKI_SELECT3_MIN = 1;

	/// <summary>
	/// The per-band numbers are 3, 3, 3 and 1, summing to 10. Band 4 has a number here but no min
	/// or max.
	/// </summary>
	public const int SENIKI_SELECT1_NUM = 3;

	public const int SENIKI_SELECT2_NUM = 3;

	public const int SENIKI_SELECT3_NUM = 3;

	public const int SENIKI_SELECT4_NUM = 1;

	public const int DESTROY_SPECIAL_BONUS_NONE = 0;

	public const int DESTROY_SPECIAL_BONUS_COUNT_ATTACK = 1;

	public const int DESTROY_SPECIAL_BONUS_DAMAGE_ONE_MAX = 2;

	public const int DESTROY_SPECIAL_BONUS_DAMAGE_TOTAL = 3;

	public const int DESTROY_SPECIAL_BONUS_COUNT_ASSIST = 4;

	/// <summary>
	/// MULTI_MEMBER_ALL shares the value -1 with SENIKI_SELECT_RANDOM; they are distinct names, and
	/// only their use keeps them apart.
	/// </summary>
	public const int MULTI_MEMBER_ALL = -1;

	public const int MULTI_ENEMY_MAX = 10;

	public const int MULTI_PARTY_UNIT_MAX = 5;

	public const int MULTI_PARTY_TYPE_NONE = 0;

	public const int MULTI_PARTY_TYPE_ATK = 1;

	public const int MULTI_PARTY_TYPE_DEF = 2;

	public const int MULTI_REWARD_TYPE_NONE = 0;

	public const int MULTI_REWARD_TYPE_SEARCH = 1;

	public const int MULTI_REWARD_TYPE_BATTLE = 2;

	public const int MULTI_REWARD_TYPE_BOSS_DESTROY = 3;

	public const int MULTI_TICKER_TYPE_COMMON = 0;

	public const int MULTI_TICKER_TYPE_PT_ROOM = 1;

	public const int MULTI_TICKER_TYPE_BOSS_DMG = 2;

	public const int MULTI_TICKER_TYPE_BOSS_CNT = 3;

	public const int MULTI_TICKER_TYPE_BOSS_COMBO = 4;

	public const int MULTI_TICKER_TYPE_BOSS_DESTROY = 5;

	public const int MULTI_TICKER_TYPE_BOSS_ASSIST = 6;

	public const int MULTI_TICKER_TARGET_TIME = 600;

	public const int MULTI_TICKER_MAX_NUM = 10;

	/// <summary>
	/// Record kinds are grouped by tens digit: 1 to 3, 11 and 12, 21 to 25, 31 to 33, and 41. The
	/// gaps let a kind be added within its group, such as 26, without renumbering the next group.
	/// </summary>
	public const int MULTI_RECORD_KIND_NONE = 0;

	public const int MULTI_RECORD_KIND_ROOM_ENTRY = 1;

	public const int MULTI_RECORD_KIND_ROOM_ESCAPE = 2;

	public const int MULTI_RECORD_KIND_ROOM_POINT = 3;

	public const int MULTI_RECORD_KIND_SEARCH = 11;

	public const int MULTI_RECORD_KIND_SEARCH_ADD_POINT = 12;

	public const int MULTI_RECORD_KIND_BATTLE_PLAY = 21;

	public const int MULTI_RECORD_KIND_BATTLE_RESULT = 22;

	public const int MULTI_RECORD_KIND_BATTLE_COMBO = 23;

	public const int MULTI_RECORD_KIND_BATTLE_ADD_POINT = 24;

	public const int MULTI_RECORD_KIND_BATTLE_ASSIST = 25;

	public const int MULTI_RECORD_KIND_ENEMY_APPEAR = 31;

	public const int MULTI_RECORD_KIND_ENEMY_DESTROY = 32;

	public const int MULTI_RECORD_KIND_ENEMY_DISAPPEAR = 33;

	public const int MULTI_RECORD_KIND_ASSIST_ADD_POINT = 41;

	public const int MULTI_EVENT_REVIVE_MINUTE = 1320;

	public const int MULTI_EVENT_REVIVE_AGAIN = 720;

	public const int MULTI_EVENT_REVIVE_REMAIN = 10;

	public const int MULTI_EVENT_REVIVE_ADD = 11;

	public const int MULTI_EVENT_REVIVE_NUM = 9;

	public const int MULTI_SENIKI_OPEN_TIME = 7200;

	/// <summary>
	/// Assist statuses run 0 to 3 with NONE at 0, so an unset field reads as NONE.
	/// </summary>
	public const int MULTI_ASSIST_STATUS_NONE = 0;

	public const int MULTI_ASSIST_STATUS_DURING = 1;

	public const int MULTI_ASSIST_STATUS_FINISHED = 2;

	public const int MULTI_ASSIST_STATUS_RECEIVED = 3;

	public const int MULTI_ASSIST_MAX_NUM = 7;

	public const int MULTI_ESCAPE_NUM = 20;
}
