/*
 * Holds integer codes for battle result records, grouped by thousands: 1000s for battle events,
 * 2000s for help executions, 3000s for skill executions, 4000s for attack details, 5000s for
 * defence details and 6000s for result totals. Across both the attack and defence blocks, a
 * critical code sits 10 above its normal counterpart, as in 4201 and 4211 or 5001 and 5011.
 */
using UnityEngine;

public class GekitaiBattleResultDef
{
	///バトル情報
	public const int INFO_BATTLE_START = 1001;
	public const int INFO_BATTLE_PHASE = 1002;
	public const int INFO_PLAYER_ATTACK = 1003;
	public const int INFO_ENEMY_ATTACK = 1004;
	public const int INFO_BATTLE_END = 1005;
	public const int INFO_SKILL = 1006;
	public const int INFO_FINISHER = 1007;

	///各種ヘルプ実行情報
	public const int INFO_HELP_AT = 2001;
	public const int INFO_HELP_DEF = 2002;
	public const int INFO_HELP_ATDEF = 2003;
	
	/// 各種スキル実行情報
	public const int EXE_SKILL_AT = 3001;
	public const int EXE_SKILL_DEF = 3002;
	public const int EXE_SKILL_ATDEF = 3003;
	public const int EXE_SKILL_FINISHER = 3004;
	public const int EXE_SKILL_CRITICAL = 3005;
	public const int EXE_SKILL_POINT = 3006;
	public const int EXE_SKILL_RECOVERY = 3007;

	/// 攻撃地点作詳細情報
	public const int AT_SF_NORMAL = 4001;
	public const int AT_SF_1ST_NORMAL = 4002;
	public const int AT_SF_2ND_NORMAL = 4003;
	public const int AT_SF_3RD_NORMAL = 4004;
	public const int AT_SF_OMEGA_NORMAL = 4005;
	/// <summary>
	/// Adding 10 to any normal code from 4001 to 4005 gives its critical counterpart, for example
	/// 4003 becomes 4013.
	/// </summary>
	public const int AT_SF_CRITICAL = 4011;
	public const int AT_SF_1ST_CRITICAL = 4012;
	public const int AT_SF_2ND_CRITICAL = 4013;
	public const int AT_SF_3RD_CRITICAL = 4014;
	public const int AT_SF_OMEGA_CRITICAL = 4015;
	public const int AT_SF_TOTAL_DAMAGE = 4101;
	
	public const int AT_ALL_ATTACK_NORMAL = 4201;		///通ダメージ
	public const int AT_ALL_ATTACK_CRITICAL = 4211;		///伽ダメージ
	
	/// 防御地点作詳細情報
	public const int DEF_ENEMY_AT_NORMAL = 5001;
	public const int DEF_ENEMY_AT_CRITICAL = 5011;
	public const int DEF_HP_VALUE = 5100;

	///バトル結果詳細
	public const int RESULT_TOTAL_DAMAGE = 6001;		//総ダメージ
	public const int RESULT_GET_POINT = 6002;			//獲得ポイント
	
}
