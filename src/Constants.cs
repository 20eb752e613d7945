/*
 * Holds battle tuning numbers and small lookup helpers for the combat code, all static so callers
 * need no instance. The numeric fields are plain values. _BehaviorModeArray pairs each mix of
 * character type, move type and job type with an ordered array of behavior modes. The role-balance
 * fields are static slots that hold their default value until assigned. GetRateCompatibility,
 * GetRangeDistance and GetRangeDamageRate read those slots and pick the arena variant whenever
 * BattleDataManager.battle.rule.isPVP is set, so the slots and the battle rule must be in place
 * before any of these lookups runs. The remaining helpers classify jobs, mana and ids, pack attack
 * flags into the bits of an int, and map color codes to Unity colors.
 */
using System.Collections.Generic;
using System;
using System.Text;
using UnityEngine;

public partial class Constants {
    // フィールドに表示するキャラ人数
    public static int MAX_FIELD_CHARA_NUM = 4;

    /*
     * 衝突に関する定数
     */
    // アイコンが小さくなり始める当たり判定の割合
    public static float COLLISION_SCALEPOINT = 0.8f;

    // 衝突アイコンの最小縮小割合（当たり判定MAXでこのスケールにする）
    public static float COLLISION_SCALELIMIT = 0.5f;

    // 衝突アイコンが消えるバトルポイント
    public static float COLLISION_MAX = 1.3f;

    /*
     * バトルスピードの定数
     */
    public static float BATTLE_SPEED_FAST = 2f;
    /// <summary>
    /// BATTLE_SPEED_DEFAULT works out to 1.5, between BATTLE_SPEED_SLOW at 1 and BATTLE_SPEED_FAST
    /// at 2. Writing it as 150f / 100f keeps the percentage visible, and the division is done in
    /// float, so nothing is truncated. All three are public static fields, not const, so any code
    /// can reassign them at runtime and every later reader sees the new value.
    /// </summary>
    public static float BATTLE_SPEED_DEFAULT = 150f / 100f;
    public static float BATTLE_SPEED_SLOW = 1f;

    /*
     * ターゲットATTACK_SHIP時、何mで削るか
     */
    public static float CHECK_GOAL_NEAR = 60f / 100f;

    /*
     * 最も近くにいる敵と判定するThreshold(攻撃している敵は無視できる)
     */
    public static float FIND_NEAR_THRES       = 1.4f;

    // この距離以上離れている敵がいることを無視
    public static float FIND_LINE             = 100f;

    /*
     * 補正値
     */
    // クリティカル倍率(ファイター・タンク限定)
    public static float CRITICAL_RATE = 150f / 100f;

    // 衝突判定半径
    public static float FTGHTER_RADIUS = 1.25f;

    // ロングレンジダメージ逓減加算パーセンテージ
    public static float LONGER_RATE = 50f / 100f;

    // 近接防御時のダメージ倍率
    public static float GUARD_RATE = 40f / 100f;

    // 攻撃ショット間隔(近接)
    public static float NEAR_ATTACK_RATE = 100f / 100f;

    // 攻撃ショット間隔(ボディ)
    public static float NEAR_BODY_RATE = 50f / 100f;

    // 足止め時間
    public static float PARALYZED_TIME = 10f;

    /// <summary>
    /// From here the status-effect values are const, unlike the static fields above. The compiler
    /// copies a const value into every place that reads it, so these cannot change at runtime, and
    /// an edit takes effect only once the code that reads them is rebuilt.
    /// </summary>
    public const float POISON_DMG_RATE = 0.03f;
    public const float POISON_DMG_TIME = 2.2f;
    /// <summary>
    /// BLIND_TIME and SLOW_TIME share the value 10, the same as PARALYZED_TIME, while
    /// POISON_DMG_TIME is only 2.2. Each rate in this group is written directly as a fraction below
    /// 1, not as a percentage divided by 100.
    /// </summary>
    public const float BLIND_RATE = 0.45f;
    public const float BLIND_TIME = 10f;
    public const float SLOW_RATE = 0.3f;
    public const float SLOW_TIME = 10f;

    /*
     * ステートに関する定数
     */
    public static float SKILL_ATK_MAX = 200f / 100f;
    /// <summary>
    /// SKILL_ATK_MAX and SKILL_WLK_MAX both evaluate to 2, and SKILL_DEF_MIN to 0.5. All three are
    /// writable statics, so any runtime change affects every reader from then on.
    /// </summary>
    public static float SKILL_WLK_MAX = 200f / 100f;
    public static float SKILL_DEF_MIN = 50f / 100f;

    // HP警戒度減衰
    public static float LIFE_WARNING = 20f / 100f;
    /// <summary>
    /// Holds the same 0.2 as LIFE_WARNING but is a separate field, so changing one leaves the other
    /// untouched.
    /// </summary>
    public static float SHIP_LIFE_WARNING = 20f / 100f;

    // ダウンモーション時間
    public static float DOWN_TIME = 4f;

    // 最大歩行時間
    public static float WALK_TIME = 1f;

    // 壁への当たり判定
    public static float WALL_COL_RADIUS = 0.2f;

    // モーションの時間
    public static float MOTION_FADE_TIME = 0.16f;

    // 撃破された際の消滅までの時間
    public static float INFINITE_WAIT_TIME = 7f;

    // 撃破された際の消滅までの時間(最大出現数)
    public static int INFINITE_POP_MAX = 4;

    // 1秒あたりのLP回復量(ステージに依存しない)
    public static float REGENERATE_INTERVAL = 3f;

    /*
     * スキルに関する定数
     */

    // スキルチェーン継続秒数
    public const float SKILL_CHAIN_TIME = 60f;
    /// <summary>
    /// Const like SKILL_CHAIN_TIME, at 30 against 60. PVP_CORRECTION_VALUE on the next line is
    /// instead a writable static that starts at 1.
    /// </summary>
    public const float ATTACK_SHIP_WAIT_TIME = 30f;
    public static float PVP_CORRECTION_VALUE = 1f;
    /// <summary>
    /// Maps a count to a multiplier: 1 gives 1.0, 2 gives 1.1, 3 gives 1.2, 4 gives 1.3, and 5
    /// jumps to 1.5. GetSkillChainBonus looks it up with the length of the player's skill chain
    /// list and returns 1 for any count the table lacks, such as 0 or 6. readonly fixes only the
    /// reference. Entries can still be added or changed at runtime, which alters every later
    /// lookup.
    /// </summary>
    public static readonly Dictionary<int, float> SKILL_CHAIN_BONUS_TABLE = new Dictionary<int, float> { { 1, 1.0f }, { 2, 1.1f }, { 3, 1.2f }, { 4, 1.3f }, { 5, 1.5f } };

    // デフォルト状態の移動遅さ
    public const float SKILL_DASH_SPEED = 60f / 100f;

    // PVPスキルチャージステージID
    public const int PVP_SKILL_STAGE_ID = 3530;

    // PVP 補正倍率（ファイター / タンク）
    public const float FIGHTER_TANK_RATE = 150f / 100f;

    // 通常攻撃の発射間隔
    public const float RANDOM_ATTACK_WAIT_TIME = 0.1f;

    // 弾の誤差右端
    public const float BULLET_RANGE = 0.1f;

    // SE_BATTLE_BOSS_RELEASE
    public const float BOSS_RELEASE_TIME = 4.1f;

    /*
     * ログ出力形式： [日付語数][連番語数]
     */
    public const string LOG_DATE_FORMAT = "yyyyMMddHHmmssffff";

    /// <summary>
    /// Public static lists of skill ids. Both the field and the list contents can be changed by any
    /// code. Every id in ChangeSkillHitNearAttackList (10, 12 and 16) also appears in
    /// ChangeSkillHitList, so the second list is a subset of the first.
    /// </summary>
    public static List<int> ChangeSkillHitList = new List<int> { 2, 4, 5, 9, 10, 12, 13, 15, 16 };
    public static List<int> ChangeSkillHitNearAttackList = new List<int> { 10, 12, 16 };

    public const float SKILL_BODY_RANGE = 0.4f;
    public const float SKILL_BODY_LIMIT_SCALE = 1f;

    /// <summary>
    /// These values stay public static and writable, unlike the const block just above.
    /// POSITION_DIFF_THRES at 0.02 is a far smaller value than POSITION_DIFF_RETURN at 0.5.
    /// </summary>
    public static float POSITION_DIFF_THRES = 0.02f;
    public static float POSITION_DIFF_RETURN = 0.5f;
    public static float CONTINUE_LIFE_RATE = 0.9f;
    public static int ABILITY_CONDITION_LENGTH = 3;
    public static int MANA_LENGTH = 5;
    /// <summary>
    /// At 3, more than twice FTGHTER_RADIUS at 1.25.
    /// </summary>
    public static float ENEMY_SHIP_GUARD_FTGHTER_RADIUS = 3f;

    /// <summary>
    /// Non-arena balance rows, one per job type. The lookups below read from each row the fields
    /// to_atk, to_sht, to_tnk, to_can, to_brv, to_all_atk, to_all_sht, range and range_rate, and
    /// from the shooter and cannon rows also blw. The fields have no initializer, so they hold
    /// their type's default until assigned. GetRateCompatibility, GetRangeDistance and
    /// GetRangeDamageRate read them outside PVP. GetBackCompatibility reads only shooterBalance.blw
    /// and cannonBalance.blw.
    /// </summary>
    public static SSvUnitRoleBalanceBaseData fighterBalance;
    public static SSvUnitRoleBalanceBaseData tankBalance;
    public static SSvUnitRoleBalanceBaseData shooterBalance;
    public static SSvUnitRoleBalanceBaseData cannonBalance;
    public static SSvUnitRoleBalanceBaseData braveBalance;
    public static SSvUnitRoleBalanceBaseData allFighterBalance;
    public static SSvUnitRoleBalanceBaseData allShooterBalance;
    /// <summary>
    /// Arena counterparts of the rows above, of a separate type, used instead of them whenever
    /// BattleDataManager.battle.rule.isPVP is true. Only their rate, range and range_rate fields
    /// are read here. GetBackCompatibility returns 0 in PVP before touching any row.
    /// </summary>
    public static SSvUnitRoleBalanceArenaBaseData PVPFighterBalance;
    public static SSvUnitRoleBalanceArenaBaseData PVPTankBalance;
    public static SSvUnitRoleBalanceArenaBaseData PVPShooterBalance;
    public static SSvUnitRoleBalanceArenaBaseData PVPCannonBalance;
    public static SSvUnitRoleBalanceArenaBaseData PVPBraveBalance;
    public static SSvUnitRoleBalanceArenaBaseData PVPAllFighterBalance;
    public static SSvUnitRoleBalanceArenaBaseData PVPAllShooterBalance;

    /// <summary>
    /// Both sides start with the same core count of 2. As writable statics, either can be
    /// reassigned at runtime.
    /// </summary>
    public static int PVP_START_PLAYER_CORE = 2;
    public static int PVP_START_ENEMY_CORE = 2;


    /// <summary>
    /// Groups FIGHTER, TANK, BRAVE and ALL_FIGHTER as near attackers. IsLongAttacker takes SHOOTER,
    /// CANNON and ALL_SHOOTER, so the two sets share no job and together cover the seven job types
    /// that appear in this class. Any other value makes both return false. BRAVE is near here, even
    /// though ConvertToElementType groups it with CANNON and the two ALL jobs.
    /// </summary>
    public static bool IsNearAttacker(JOB_TYPE type) {
        switch (type) {
        case JOB_TYPE.FIGHTER:
        case JOB_TYPE.TANK:
        case JOB_TYPE.BRAVE:
        case JOB_TYPE.ALL_FIGHTER:
            return true;
        default:
            break;
        }
        return false;
    }

    /// <summary>
    /// The listed cases fall through to one return true. The default branch only breaks, so any
    /// other job reaches the final return false. For example, ALL_SHOOTER returns true here and
    /// false from IsNearAttacker.
    /// </summary>
    public static bool IsLongAttacker(JOB_TYPE type)
    {
        switch (type)
        {
        case JOB_TYPE.SHOOTER:
        case JOB_TYPE.CANNON:
        case JOB_TYPE.ALL_SHOOTER:
            return true;
        default:
            break;
        }
        return false;
    }

    /// <summary>
    /// Accepts mana values 0, 1, 2, 3 and 10 and rejects every other int, including negatives and 4
    /// to 9. Every value ConvertToElementType can return, apart from its -1 fallback, is in this
    /// set, so any of the seven jobs converted there passes this check.
    /// </summary>
    public static bool IsActiveMana(int mana)
    {
        switch (mana)
        {
        case 0:
        case 1:
        case 2:
        case 3:
        case 10:
            return true;
        default:
            break;
        }
        return false;
    }

    // 使用するスキルが遠距離、近距離防御
    public static bool IsExecBarrier(eWeaponType type, eBarrierActiveType barrierActiveType)
    {
        // Decides from the barrier's active type whether a weapon type is covered. Each barrier
        // case returns true only for the weapon types it lists and otherwise breaks out of the
        // switch. Any unlisted pair, and any barrier value without a case, reaches the final
        // return false. Only the two enum arguments are consulted, with no other state.
        switch (barrierActiveType)
        {
        // A NONE barrier covers both non-beam weapons, NONE_NEAR and NONE_SHOOT, but neither beam
        // type. The NONE_SHOOT barrier below is narrower and covers only NONE_SHOOT, so a
        // NONE_NEAR weapon is not covered by it.
        case eBarrierActiveType.NONE:
        {
            if (type == eWeaponType.NONE_NEAR || type == eWeaponType.NONE_SHOOT)
            {
                return true;
            }
        }
        break;
        case eBarrierActiveType.NONE_SHOOT:
        {
            if (type == eWeaponType.NONE_SHOOT)
            {
                return true;
            }
        }
        break;
        // BEAM covers both beam weapons, while BEAM_SHOOT covers only BEAM_SHOOT. So a BEAM weapon
        // against a BEAM_SHOOT barrier returns false, and a BEAM_SHOOT weapon against a BEAM
        // barrier returns true.
        case eBarrierActiveType.BEAM:
        {
            if (type == eWeaponType.BEAM || type == eWeaponType.BEAM_SHOOT)
            {
                return true;
            }
        }
        break;
        case eBarrierActiveType.BEAM_SHOOT:
        {
            if (type == eWeaponType.BEAM_SHOOT)
            {
                return true;
            }
        }
        break;
        // SHOOT_ALL covers the two shooting weapons, NONE_SHOOT and BEAM_SHOOT. NEAR below covers
        // the two others, NONE_NEAR and BEAM. Between them they cover the four weapon types named
        // in this method, which ALL covers in one case.
        case eBarrierActiveType.SHOOT_ALL:
        {
            if (type == eWeaponType.NONE_SHOOT || type == eWeaponType.BEAM_SHOOT)
            {
                return true;
            }
        }
        break;
        case eBarrierActiveType.NEAR:
        {
            if (type == eWeaponType.NONE_NEAR || type == eWeaponType.BEAM)
            {
                return true;
            }
        }
        break;
        // Returns true for any weapon type without looking at it, including values this method
        // never names.
        case eBarrierActiveType.ALL:
            return true;
        default:
        break;
        }
        return false;
    }

    /// <summary>
    /// Behavior mode table. Each entry pairs a character type, move type, job type and level with
    /// an array of modes. Every level is 0, each combination of the other three appears once, and
    /// every mode array ends with Wait. SCARE_CROW entries hold only MoveToTarget and Wait, and
    /// MAP_CHIP entries only Wait. SHIP and MAP_CHIP entries exist only for FIGHTER, BIG_BOSS only
    /// for FIGHTER and TANK, and STOP_BIG_BOSS only for SHOOTER. readonly fixes the array
    /// reference, but its elements can still be replaced.
    /// </summary>
    public static readonly sBehaviorMode[] _BehaviorModeArray = {
        new sBehaviorMode() {
            // The first seven entries are the player characters with MOVE_TYPE.NONE, one per job.
            // Fighter-type jobs put SaveField before MoveNear, while SHOOTER, CANNON and
            // ALL_SHOOTER drop SaveField and add AttackLine after MoveNear. Only player entries
            // use AutoMind and AutoSkill, and only enemy entries use MoveProvoke. Among enemies,
            // only the DEF_SHIP entries include Mind. No fighter-type entry anywhere carries
            // AttackLine.
            _charaType = eCharaType.PLAYER,
            _moveType = MOVE_TYPE.NONE,
            _jobType = JOB_TYPE.FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.Mind,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AutoMind,
                eBehaviorMode.AutoSkill,
                eBehaviorMode.AttackNear,
                eBehaviorMode.SaveField,
                eBehaviorMode.MoveNear,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.PLAYER,
            _moveType = MOVE_TYPE.NONE,
            _jobType = JOB_TYPE.TANK,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.Mind,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AutoMind,
                eBehaviorMode.AutoSkill,
                eBehaviorMode.AttackNear,
                eBehaviorMode.SaveField,
                eBehaviorMode.MoveNear,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.PLAYER,
            _moveType = MOVE_TYPE.NONE,
            _jobType = JOB_TYPE.SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.Mind,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AutoMind,
                eBehaviorMode.AutoSkill,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveNear,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.PLAYER,
            _moveType = MOVE_TYPE.NONE,
            _jobType = JOB_TYPE.BRAVE,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.Mind,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AutoMind,
                eBehaviorMode.AutoSkill,
                eBehaviorMode.AttackNear,
                eBehaviorMode.SaveField,
                eBehaviorMode.MoveNear,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.PLAYER,
            _moveType = MOVE_TYPE.NONE,
            _jobType = JOB_TYPE.CANNON,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.Mind,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AutoMind,
                eBehaviorMode.AutoSkill,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveNear,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.PLAYER,
            _moveType = MOVE_TYPE.NONE,
            _jobType = JOB_TYPE.ALL_FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.Mind,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AutoMind,
                eBehaviorMode.AutoSkill,
                eBehaviorMode.AttackNear,
                eBehaviorMode.SaveField,
                eBehaviorMode.MoveNear,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.PLAYER,
            _moveType = MOVE_TYPE.NONE,
            _jobType = JOB_TYPE.ALL_SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.Mind,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AutoMind,
                eBehaviorMode.AutoSkill,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveNear,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_SHIP,
            _jobType = JOB_TYPE.FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_NEAR,
            _jobType = JOB_TYPE.FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveNear,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_WEAK,
            _jobType = JOB_TYPE.FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveWeak,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.DEF_SHIP,
            _jobType = JOB_TYPE.FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.Mind,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.SaveField,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.SCARE_CROW,
            _jobType = JOB_TYPE.FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_RUNNER,
            _jobType = JOB_TYPE.FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveRandomShip,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.BOMB_NEAR,
            _jobType = JOB_TYPE.FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.SelfBomb,
                eBehaviorMode.MoveShip,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_SHIP,
            _jobType = JOB_TYPE.TANK,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_NEAR,
            _jobType = JOB_TYPE.TANK,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveNear,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_WEAK,
            _jobType = JOB_TYPE.TANK,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveWeak,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.DEF_SHIP,
            _jobType = JOB_TYPE.TANK,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.Mind,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.SaveField,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.SCARE_CROW,
            _jobType = JOB_TYPE.TANK,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_RUNNER,
            _jobType = JOB_TYPE.TANK,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveRandomShip,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.BOMB_NEAR,
            _jobType = JOB_TYPE.TANK,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.SelfBomb,
                eBehaviorMode.MoveShip,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_SHIP,
            _jobType = JOB_TYPE.SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_NEAR,
            _jobType = JOB_TYPE.SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveNear,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_WEAK,
            _jobType = JOB_TYPE.SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveWeak,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.DEF_SHIP,
            _jobType = JOB_TYPE.SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.Mind,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.SearchLine,
                eBehaviorMode.AttackLine,
                eBehaviorMode.MoveShip,
                eBehaviorMode.SaveField,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.STOP_SHOOTER,
            _jobType = JOB_TYPE.SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.AttackNear,
                eBehaviorMode.AttackLine,
                eBehaviorMode.MoveShip,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.SCARE_CROW,
            _jobType = JOB_TYPE.SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.MIDDLE_SHOOTER_SHIP,
            _jobType = JOB_TYPE.SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.MIDDLE_SHOOTER,
            _jobType = JOB_TYPE.SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.SHORT_SHOOTER_SHIP,
            _jobType = JOB_TYPE.SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.SHORT_SHOOTER,
            _jobType = JOB_TYPE.SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.RANDOM_SHOOTER,
            _jobType = JOB_TYPE.SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveRandomShip,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_SHIP,
            _jobType = JOB_TYPE.BRAVE,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_NEAR,
            _jobType = JOB_TYPE.BRAVE,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveNear,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_WEAK,
            _jobType = JOB_TYPE.BRAVE,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveWeak,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.DEF_SHIP,
            _jobType = JOB_TYPE.BRAVE,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.Mind,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.SaveField,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.SCARE_CROW,
            _jobType = JOB_TYPE.BRAVE,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_RUNNER,
            _jobType = JOB_TYPE.BRAVE,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveRandomShip,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.BOMB_NEAR,
            _jobType = JOB_TYPE.BRAVE,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.SelfBomb,
                eBehaviorMode.MoveShip,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_SHIP,
            _jobType = JOB_TYPE.CANNON,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_NEAR,
            _jobType = JOB_TYPE.CANNON,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveNear,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_WEAK,
            _jobType = JOB_TYPE.CANNON,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveWeak,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.DEF_SHIP,
            _jobType = JOB_TYPE.CANNON,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.Mind,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.SearchLine,
                eBehaviorMode.AttackLine,
                eBehaviorMode.MoveShip,
                eBehaviorMode.SaveField,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.STOP_SHOOTER,
            _jobType = JOB_TYPE.CANNON,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.AttackNear,
                eBehaviorMode.AttackLine,
                eBehaviorMode.MoveShip,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.SCARE_CROW,
            _jobType = JOB_TYPE.CANNON,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.MIDDLE_SHOOTER_SHIP,
            _jobType = JOB_TYPE.CANNON,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.MIDDLE_SHOOTER,
            _jobType = JOB_TYPE.CANNON,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.SHORT_SHOOTER_SHIP,
            _jobType = JOB_TYPE.CANNON,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.SHORT_SHOOTER,
            _jobType = JOB_TYPE.CANNON,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.RANDOM_SHOOTER,
            _jobType = JOB_TYPE.CANNON,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveRandomShip,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_SHIP,
            _jobType = JOB_TYPE.ALL_FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_NEAR,
            _jobType = JOB_TYPE.ALL_FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveNear,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_WEAK,
            _jobType = JOB_TYPE.ALL_FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveWeak,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.DEF_SHIP,
            _jobType = JOB_TYPE.ALL_FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.Mind,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.SaveField,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.SCARE_CROW,
            _jobType = JOB_TYPE.ALL_FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_RUNNER,
            _jobType = JOB_TYPE.ALL_FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveRandomShip,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.BOMB_NEAR,
            _jobType = JOB_TYPE.ALL_FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.SelfBomb,
                eBehaviorMode.MoveShip,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_SHIP,
            _jobType = JOB_TYPE.ALL_SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_NEAR,
            _jobType = JOB_TYPE.ALL_SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveNear,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.ATK_WEAK,
            _jobType = JOB_TYPE.ALL_SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveWeak,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.DEF_SHIP,
            _jobType = JOB_TYPE.ALL_SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.Mind,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.SearchLine,
                eBehaviorMode.AttackLine,
                eBehaviorMode.MoveShip,
                eBehaviorMode.SaveField,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.STOP_SHOOTER,
            _jobType = JOB_TYPE.ALL_SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.AttackNear,
                eBehaviorMode.AttackLine,
                eBehaviorMode.MoveShip,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.SCARE_CROW,
            _jobType = JOB_TYPE.ALL_SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.MIDDLE_SHOOTER_SHIP,
            _jobType = JOB_TYPE.ALL_SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.MIDDLE_SHOOTER,
            _jobType = JOB_TYPE.ALL_SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.SHORT_SHOOTER_SHIP,
            _jobType = JOB_TYPE.ALL_SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.SHORT_SHOOTER,
            _jobType = JOB_TYPE.ALL_SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveShip,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.RANDOM_SHOOTER,
            _jobType = JOB_TYPE.ALL_SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveProvoke,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.MoveToEnemy,
                eBehaviorMode.AttackNear,
                eBehaviorMode.MoveRandomShip,
                eBehaviorMode.AttackLine,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.DEBUG_ENEMY,
            _jobType = JOB_TYPE.FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.DEBUG_ENEMY,
            _jobType = JOB_TYPE.TANK,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.DEBUG_ENEMY,
            _jobType = JOB_TYPE.SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.DEBUG_ENEMY,
            _jobType = JOB_TYPE.BRAVE,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.DEBUG_ENEMY,
            _jobType = JOB_TYPE.CANNON,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.DEBUG_ENEMY,
            _jobType = JOB_TYPE.ALL_FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.DEBUG_ENEMY,
            _jobType = JOB_TYPE.ALL_SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.MoveToTarget,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.BIG_BOSS,
            _jobType = JOB_TYPE.FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.AttackBigBoss,
                eBehaviorMode.MoveShip,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.BIG_BOSS,
            _jobType = JOB_TYPE.TANK,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.AttackBigBoss,
                eBehaviorMode.MoveShip,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.STOP_BIG_BOSS,
            _jobType = JOB_TYPE.SHOOTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Skill,
                eBehaviorMode.AttackLineBigBoss,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.PLAYER,
            _moveType = MOVE_TYPE.SHIP,
            _jobType = JOB_TYPE.FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.AutoSkillShip,
                eBehaviorMode.SkillShip,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.SHIP,
            _jobType = JOB_TYPE.FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.AutoSkillShip,
                eBehaviorMode.SkillShip,
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.PLAYER,
            _moveType = MOVE_TYPE.MAP_CHIP,
            _jobType = JOB_TYPE.FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Wait,
            },
        },
        new sBehaviorMode() {
            _charaType = eCharaType.ENEMY,
            _moveType = MOVE_TYPE.MAP_CHIP,
            _jobType = JOB_TYPE.FIGHTER,
            _level = 0,
            _modeArray = new eBehaviorMode[]{
                eBehaviorMode.Wait,
            },
        },
    };

    /// <summary>
    /// Sets the bit whose index is the numeric value of flag and returns the new int. The argument
    /// is a copy, so the caller must store the result. Example: val 1 with a flag whose value is 3
    /// gives binary 1001, which is 9. Setting a bit that is already set leaves val unchanged. C#
    /// masks an int shift count to its low five bits, so flag values must stay below 32. A value of
    /// 32 would land on bit 0, and 31 sets the sign bit, which makes the result negative.
    /// </summary>
    public static int AddAttackFlag(int val, ATTACK_FLAG flag)
    {
        val = val | (1 << (int)flag);

        return val;
    }

    /// <summary>
    /// Reads a bit back using the same shift as AddAttackFlag, so the two agree on the layout. The
    /// comparison is != 0, not &gt; 0, so bit 31, which makes the int negative, still reads as
    /// true.
    /// </summary>
    public static bool GetAttackFlag(int val, ATTACK_FLAG flag)
    {
        return ( val & (1 << (int)flag) ) != 0;
    }

    /// <summary>
    /// Builds a list of the ATTACK_FLAG names for every set bit, lowest bit first. An input of 0
    /// gives an empty string. Example: 9, with bits 0 and 3 set, yields the names of flag values 0
    /// and 3.
    /// </summary>
    public static string getAttackFlagString(int attack_flag)
    {
        StringBuilder sb = new StringBuilder();

        // Each pass shifts right as an unsigned int, so the sign bit is not copied back in and a
        // negative input still reaches 0 after 32 shifts. The loop continues while bits remain or
        // i is under 32, so it runs exactly 32 times for any input, and i always names the bit
        // being tested.
        for (int i = 0; ((attack_flag != 0) || i < 32); ++i, attack_flag = (int)((uint)attack_flag >> 1))
        {
            // Only the lowest bit is tested, which pairs bit i with enum value i.
            if ((attack_flag & 0x00000001) != 0)
            {
                // Casting the index to the enum and calling ToString gives the member name. An
                // index with no matching member prints as its number.
                sb.Append( ((ATTACK_FLAG)i).ToString() );
                // Every name, the last included, is followed by one space, so the returned string
                // ends with a trailing space whenever any bit is set.
                sb.Append( " " );
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Same bit walk as getAttackFlagString, but each set bit is named as a JOB_TYPE value.
    /// Example: binary 101 yields the names of job values 0 and 2, each followed by a space.
    /// </summary>
    public static string getJobTypeFlagString(int job_flag)
    {
        StringBuilder sb = new StringBuilder();

        // The loop runs at least 7 times and keeps going while bits remain, stopping after at most
        // 32 unsigned shifts. A set bit at index 7 or above is still printed, as a member name or
        // as a bare number if no member matches.
        for (int i = 0; ((job_flag != 0) || i < 7); ++i, job_flag = (int)((uint)job_flag >> 1))
        {
            if ((job_flag & 0x00000001) != 0)
            {
                sb.Append( ((JOB_TYPE)i).ToString() );
                sb.Append( " " );
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Returns true only for enemy types 1, 2 and 4, each through its own early return. IsBossType
    /// accepts 1 and 4 but not 2, so type 2 passes this check while failing that one.
    /// </summary>
    public static bool IsExecBossDeadFlash(int enemy_type)
    {
        if (enemy_type == 1)
        {
            return true;
        }
        if (enemy_type == 2)
        {
            return true;
        }
        if (enemy_type == 4)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Maps a job to an int: SHOOTER 0, FIGHTER 1, TANK 2, and CANNON, BRAVE, ALL_FIGHTER and
    /// ALL_SHOOTER all 10. Any other job falls out of the switch and gets -1, which IsActiveMana
    /// rejects. Four jobs share 10, so the result cannot be turned back into a single job.
    /// </summary>
    public static int ConvertToElementType(JOB_TYPE type)
    {
        switch (type)
        {
        case JOB_TYPE.FIGHTER:
            return 1;
        case JOB_TYPE.SHOOTER:
            return 0; 
        case JOB_TYPE.TANK:
            return 2;
        case JOB_TYPE.CANNON:
        case JOB_TYPE.BRAVE:
        case JOB_TYPE.ALL_FIGHTER:
        case JOB_TYPE.ALL_SHOOTER:
            return 10;
        default:
            break;
        }
        return -1;
    }

    /// <summary>
    /// Maps a color code to a Unity Color. Codes 0 to 3 give opaque colors in the order 0 red, 1
    /// green, 2 yellow, 3 blue. Codes 4 to 7 repeat that order at half alpha, so code n + 4 is the
    /// translucent form of code n. Any other code breaks out of the switch and returns the opaque
    /// red set at the start.
    /// </summary>
    public static Color GetSkillColor(int colorType)
    {
        Color color = Color.red;

        switch( colorType )
        {
        case 0:
        {
            return Color.red;
        }

        case 2:
        {
            return Color.yellow;
        }
            
        case 1:
        {
            return Color.green;
        }
            
        case 3:
        {
            return Color.blue;
        }
            
        // Color is a struct, so setting a changes only the local copy, not the shared Color.red
        // value. Example: code 6 takes yellow and returns it at alpha 0.5, the translucent form of
        // code 2.
        case 4:
        {
            color = Color.red;
            color.a = 0.5f;
            return color;
        }
            
        case 6:
        {
            color = Color.yellow;
            color.a = 0.5f;
            return color;
        }
            
        case 5:
        {
            color = Color.green;
            color.a = 0.5f;
            return color;
        }
            
        case 7:
        {
            color = Color.blue;
            color.a = 0.5f;
            return color;
        }

        default:
            break;
        }

        return color;
    }

    /**
     * キャラクターの種類によってデフォルトの向き決定
     */
    public static eDirectionType GetDefaultDirectionType(eCharaType type)
    {
        // Players face LEFT by default, and every non-player type gets RIGHT.
        if( type == eCharaType.PLAYER ) { return eDirectionType.LEFT; }
        return eDirectionType.RIGHT;
    }
    
    /**
     * 攻撃時のキャラクターの向き
     */
    public static eDirectionType CalcAttackDirectionType(CharaBehavior chara, CharaBehavior target)
    {
        // X座標の比較
        float diff = GroundManager.GetGroundFloatX( target._transform.position.x, target._transform.position.z ) - GroundManager.GetGroundFloatX( chara._transform.position.x, chara._transform.position.z );
        // Both X values come from GroundManager.GetGroundFloatX applied to each transform's x and
        // z, not from the raw x. A gap of 0.01 or less counts as level, so two characters almost
        // on top of each other keep chara's current facing instead of flipping on tiny
        // differences. Example: target at 3.0 and chara at 3.5 give -0.5, so chara faces LEFT. A
        // gap of 0.005 keeps the current direction.
        if( Mathf.Abs( diff ) > 0.01f )
        {
            if( diff < 0f ) { return eDirectionType.LEFT; }
            return eDirectionType.RIGHT;
        }

        // 現状の方向
        return chara._moveInfo.directionType;
    }
    
    /**
     * ほぼゼロか
     */
    public static bool IsBattleNearZero(float check) {
        // Treats a value as zero when its magnitude is below 1e-7. Exactly 1e-7 is not zero
        // because the test uses <=. Example: 5e-8 and -5e-8 return true, and 2e-7 returns false.
        // The threshold is absolute and does not scale with the size of the numbers involved.
        float near_zero = 1e-07f;
        if( near_zero <= UnityEngine.Mathf.Abs( check ) ) { return false; }
        return true;
    }

    /**
     * ステータスのAGIをmovespeedに変換
     */
    public static float CalcAgiToMoveSpeed(int agi) {
        // Multiplying by 1f makes agi a float before the division, so fractions survive instead of
        // being truncated as int division would do. Example: agi 15000 gives 1.5, agi 2500 gives
        // 0.25, and a negative agi gives a negative speed.
        return (agi * 1f) / 10000;
    }

    /**
     * ボスDEの判定
     */
    public static bool IsBossType(int type)
    {
        // Only types 1 and 4 count. Every other int returns false, including 2, which
        // IsExecBossDeadFlash accepts.
        if( type == 1 ) { return true; }
        if( type == 4 ) { return true; }

        return false;
    }

    /**
     * 乱舞演出IDの判定
     */
    public static bool IsShootRanbuID(int id)
    {
        // Ids 11 and 17 return true, and every other id returns false. IsStatusUpID accepts 14,
        // 19, 20 and 21, so no id passes both checks.
        if( id == 11 ) { return true; }
        if( id == 17 ) { return true; }
        return false;
    }

    /**
     * ステータスアップ演出IDの判定
     */
    public static bool IsStatusUpID(int id)
    {
        if( id == 14 ) { return true; }
        if( id == 19 ) { return true; }
        if( id == 20 ) { return true; }
        if( id == 21 ) { return true; }
        return false;
    }

    /**
     * スキルチェーンボーナス
     */
    public static float GetSkillChainBonus()
    {
        // Returns the SKILL_CHAIN_BONUS_TABLE multiplier for the current length of the player's
        // skill chain list. A missing PlayerManager, a null list, or a count the table lacks each
        // fall back to 1. Example: three entries give 1.2 and five give 1.5, but six or more give
        // 1 again rather than staying at 1.5. PlayerManager.Get() is called on every check, so the
        // checks rely on it returning the same instance each time.
        if( PlayerManager.Get() == null ) { return 1f; }
        if( (PlayerManager.Get()._skillChainList == null) ) { return 1f; }
        // ContainsKey guards the lookup on the next line because the Dictionary indexer throws
        // KeyNotFoundException for a missing key.
        if( !SKILL_CHAIN_BONUS_TABLE.ContainsKey( PlayerManager.Get()._skillChainList.Count ) ) { return 1f; }
        return SKILL_CHAIN_BONUS_TABLE[ PlayerManager.Get()._skillChainList.Count ];
    }

    /**
     * ジョブの補正実行を無視するか
     */
    public static bool IsIgnoreJobType(MOVE_TYPE moveType)
    {
        // Returns true for SHIP, BOMB_NEAR, BIG_BOSS, STOP_BIG_BOSS and MAP_CHIP, and false for
        // every other move type, including NONE and DEBUG_ENEMY.
        if( moveType == MOVE_TYPE.SHIP ) { return true; }
        if( moveType == MOVE_TYPE.BOMB_NEAR ) { return true; }
        if( moveType == MOVE_TYPE.BIG_BOSS ) { return true; }
        if( moveType == MOVE_TYPE.STOP_BIG_BOSS ) { return true; }
        if( moveType == MOVE_TYPE.MAP_CHIP ) { return true; }

        return false;
    }

    /**
     * イベントブーストアビリティか
     */
    public static bool IsEventBounsAbility(int id)
    {
        // Ids 28 and 75 return true, and any other id returns false.
        if( id == 28 ) { return true; }
        if( id == 75 ) { return true; }

        return false;
    }

    /**
     * 乱数の実行
     */
    public static bool IsExecRate(float rate)
    {
        // Returns true with probability rate. A rate of zero or below returns false before any
        // random number is drawn, and a rate above 1 always returns true. Example: rate 0.25 draws
        // a value from UnityEngine.Random.Range between 0 and 1 and succeeds when it is under
        // 0.25. Each call that draws advances Unity's shared random generator, which shifts any
        // other sequence drawn from it.
        if( rate <= 0f ) { return false; }
        if( UnityEngine.Random.Range( 0f, 1f ) < rate ) { return true; }

        return false;
    }

    /**
     * ダメージレートの取得
     */
    public static float GetRateCompatibility(CharaBehavior atkChara, CharaBehavior defChara)
    {
        // Starts at 1, so null characters, or a job pair without a case below, give a multiplier
        // of 1.
        float ret = 1f;

        if( atkChara != null && defChara != null )
        {
            // isPVP is read once and decides, for every pair, whether the arena row or the normal
            // row is used. The attacker's job picks the row, and the defender's job picks the
            // field within it.
            var isPVP = BattleDataManager.battle.rule.isPVP;

            switch( atkChara._battleParamInfo.jobType )
            {
                case JOB_TYPE.FIGHTER:      
                    // Example: a FIGHTER attacking a TANK outside PVP returns
                    // fighterBalance.to_tnk, and in PVP returns PVPFighterBalance.to_tnk. Field
                    // names follow the defender job: to_atk for FIGHTER, to_sht for SHOOTER,
                    // to_tnk for TANK, to_can for CANNON, to_brv for BRAVE, and to_all_atk and
                    // to_all_sht for the two ALL jobs. Each of the seven attacker blocks repeats
                    // this pattern with its own pair of rows.
                    switch( defChara._battleParamInfo.jobType )
                    {
                        case JOB_TYPE.FIGHTER:      ret = isPVP ? PVPFighterBalance.to_atk     : fighterBalance.to_atk;     break;
                        case JOB_TYPE.SHOOTER:      ret = isPVP ? PVPFighterBalance.to_sht     : fighterBalance.to_sht;     break;
                        case JOB_TYPE.TANK:         ret = isPVP ? PVPFighterBalance.to_tnk     : fighterBalance.to_tnk;     break;
                        case JOB_TYPE.CANNON:       ret = isPVP ? PVPFighterBalance.to_can     : fighterBalance.to_can;     break;
                        case JOB_TYPE.BRAVE:        ret = isPVP ? PVPFighterBalance.to_brv     : fighterBalance.to_brv;     break;
                        case JOB_TYPE.ALL_FIGHTER:  ret = isPVP ? PVPFighterBalance.to_all_atk : fighterBalance.to_all_atk; break;
                        case JOB_TYPE.ALL_SHOOTER:  ret = isPVP ? PVPFighterBalance.to_all_sht : fighterBalance.to_all_sht; break;
                    }
                    break;

                case JOB_TYPE.SHOOTER:      
                    switch( defChara._battleParamInfo.jobType )
                    {
                        case JOB_TYPE.FIGHTER:      ret = isPVP ? PVPShooterBalance.to_atk     : shooterBalance.to_atk;     break;
                        case JOB_TYPE.SHOOTER:      ret = isPVP ? PVPShooterBalance.to_sht     : shooterBalance.to_sht;     break;
                        case JOB_TYPE.TANK:         ret = isPVP ? PVPShooterBalance.to_tnk     : shooterBalance.to_tnk;     break;
                        case JOB_TYPE.CANNON:       ret = isPVP ? PVPShooterBalance.to_can     : shooterBalance.to_can;     break;
                        case JOB_TYPE.BRAVE:        ret = isPVP ? PVPShooterBalance.to_brv     : shooterBalance.to_brv;     break;
                        case JOB_TYPE.ALL_FIGHTER:  ret = isPVP ? PVPShooterBalance.to_all_atk : shooterBalance.to_all_atk; break;
                        case JOB_TYPE.ALL_SHOOTER:  ret = isPVP ? PVPShooterBalance.to_all_sht : shooterBalance.to_all_sht; break;
                    }
                    break;

                case JOB_TYPE.TANK:         
                    switch( defChara._battleParamInfo.jobType )
                    {
                        case JOB_TYPE.FIGHTER:      ret = isPVP ? PVPTankBalance.to_atk     : tankBalance.to_atk;     break;
                        case JOB_TYPE.SHOOTER:      ret = isPVP ? PVPTankBalance.to_sht     : tankBalance.to_sht;     break;
                        case JOB_TYPE.TANK:         ret = isPVP ? PVPTankBalance.to_tnk     : tankBalance.to_tnk;     break;
                        case JOB_TYPE.CANNON:       ret = isPVP ? PVPTankBalance.to_can     : tankBalance.to_can;     break;
                        case JOB_TYPE.BRAVE:        ret = isPVP ? PVPTankBalance.to_brv     : tankBalance.to_brv;     break;
                        case JOB_TYPE.ALL_FIGHTER:  ret = isPVP ? PVPTankBalance.to_all_atk : tankBalance.to_all_atk; break;
                        case JOB_TYPE.ALL_SHOOTER:  ret = isPVP ? PVPTankBalance.to_all_sht : tankBalance.to_all_sht; break;
                    }
                    break;

                case JOB_TYPE.CANNON:       
                    switch( defChara._battleParamInfo.jobType )
                    {
                        case JOB_TYPE.FIGHTER:      ret = isPVP ? PVPCannonBalance.to_atk     : cannonBalance.to_atk;     break;
                        case JOB_TYPE.SHOOTER:      ret = isPVP ? PVPCannonBalance.to_sht     : cannonBalance.to_sht;     break;
                        case JOB_TYPE.TANK:         ret = isPVP ? PVPCannonBalance.to_tnk     : cannonBalance.to_tnk;     break;
                        case JOB_TYPE.CANNON:       ret = isPVP ? PVPCannonBalance.to_can     : cannonBalance.to_can;     break;
                        case JOB_TYPE.BRAVE:        ret = isPVP ? PVPCannonBalance.to_brv     : cannonBalance.to_brv;     break;
                        case JOB_TYPE.ALL_FIGHTER:  ret = isPVP ? PVPCannonBalance.to_all_atk : cannonBalance.to_all_atk; break;
                        case JOB_TYPE.ALL_SHOOTER:  ret = isPVP ? PVPCannonBalance.to_all_sht : cannonBalance.to_all_sht; break;
                    }
                    break;

                case JOB_TYPE.BRAVE:        
                    switch( defChara._battleParamInfo.jobType )
                    {
                        case JOB_TYPE.FIGHTER:      ret = isPVP ? PVPBraveBalance.to_atk     : braveBalance.to_atk;     break;
                        case JOB_TYPE.SHOOTER:      ret = isPVP ? PVPBraveBalance.to_sht     : braveBalance.to_sht;     break;
                        case JOB_TYPE.TANK:         ret = isPVP ? PVPBraveBalance.to_tnk     : braveBalance.to_tnk;     break;
                        case JOB_TYPE.CANNON:       ret = isPVP ? PVPBraveBalance.to_can     : braveBalance.to_can;     break;
                        case JOB_TYPE.BRAVE:        ret = isPVP ? PVPBraveBalance.to_brv     : braveBalance.to_brv;     break;
                        case JOB_TYPE.ALL_FIGHTER:  ret = isPVP ? PVPBraveBalance.to_all_atk : braveBalance.to_all_atk; break;
                        case JOB_TYPE.ALL_SHOOTER:  ret = isPVP ? PVPBraveBalance.to_all_sht : braveBalance.to_all_sht; break;
                    }
                    break;

                case JOB_TYPE.ALL_FIGHTER:  
                    switch( defChara._battleParamInfo.jobType )
                    {
                        case JOB_TYPE.FIGHTER:      ret = isPVP ? PVPAllFighterBalance.to_atk     : allFighterBalance.to_atk;     break;
                        case JOB_TYPE.SHOOTER:      ret = isPVP ? PVPAllFighterBalance.to_sht     : allFighterBalance.to_sht;     break;
                        case JOB_TYPE.TANK:         ret = isPVP ? PVPAllFighterBalance.to_tnk     : allFighterBalance.to_tnk;     break;
                        case JOB_TYPE.CANNON:       ret = isPVP ? PVPAllFighterBalance.to_can     : allFighterBalance.to_can;     break;
                        case JOB_TYPE.BRAVE:        ret = isPVP ? PVPAllFighterBalance.to_brv     : allFighterBalance.to_brv;     break;
                        case JOB_TYPE.ALL_FIGHTER:  ret = isPVP ? PVPAllFighterBalance.to_all_atk : allFighterBalance.to_all_atk; break;
                        case JOB_TYPE.ALL_SHOOTER:  ret = isPVP ? PVPAllFighterBalance.to_all_sht : allFighterBalance.to_all_sht; break;
                    }
                    break;

                case JOB_TYPE.ALL_SHOOTER:  
                    switch( defChara._battleParamInfo.jobType )
                    {
                        case JOB_TYPE.FIGHTER:      ret = isPVP ? PVPAllShooterBalance.to_atk     : allShooterBalance.to_atk;     break;
                        case JOB_TYPE.SHOOTER:      ret = isPVP ? PVPAllShooterBalance.to_sht     : allShooterBalance.to_sht;     break;
                        case JOB_TYPE.TANK:         ret = isPVP ? PVPAllShooterBalance.to_tnk     : allShooterBalance.to_tnk;     break;
                        case JOB_TYPE.CANNON:       ret = isPVP ? PVPAllShooterBalance.to_can     : allShooterBalance.to_can;     break;
                        case JOB_TYPE.BRAVE:        ret = isPVP ? PVPAllShooterBalance.to_brv     : allShooterBalance.to_brv;     break;
                        case JOB_TYPE.ALL_FIGHTER:  ret = isPVP ? PVPAllShooterBalance.to_all_atk : allShooterBalance.to_all_atk; break;
                        case JOB_TYPE.ALL_SHOOTER:  ret = isPVP ? PVPAllShooterBalance.to_all_sht : allShooterBalance.to_all_sht; break;
                    }
                    break;
            }
        }
        return ret;
    }

    /**
     * ガード実行判定
     */
    public static bool GetGuardCompatibility(CharaBehavior atkChara, CharaBehavior defChara)
    {
        // Decides whether the defender guards. Only a SHOOTER attacker can return true, and only
        // against a TANK, CANNON or BRAVE defender. Every other listed attacker job returns false
        // explicitly, and null characters or an unlisted attacker job reach the final false. No
        // balance row and no PVP flag is consulted.
        if( atkChara != null && defChara != null )
        {
            switch( atkChara._battleParamInfo.jobType )
            {
                case JOB_TYPE.FIGHTER:      return false;
                // Example: a SHOOTER hitting a CANNON returns true, while hitting a FIGHTER or
                // another SHOOTER returns false.
                case JOB_TYPE.SHOOTER:      return (defChara._battleParamInfo.jobType == JOB_TYPE.TANK || defChara._battleParamInfo.jobType == JOB_TYPE.CANNON || defChara._battleParamInfo.jobType == JOB_TYPE.BRAVE);
                case JOB_TYPE.TANK:         return false;
                case JOB_TYPE.CANNON:       return false;
                case JOB_TYPE.BRAVE:        return false;
                case JOB_TYPE.ALL_FIGHTER:  return false;
                case JOB_TYPE.ALL_SHOOTER:  return false;
            }
        }
        return false;
    }

    /**
     * バックレート取得
     */
    public static float GetBackCompatibility(CharaBehavior atkChara, CharaBehavior defChara, bool warking, bool guard, float pushPower)
    {
        // Works out the push-back for a hit, starting from 0. That 0 is also the result for null
        // characters and for any unlisted attacker job.
        float ret = 0f;

        if( atkChara != null && defChara != null )
        {
            // Push-back applies only outside PVP. In PVP the method returns 0 without reading any
            // balance row or ability data.
            if( !BattleDataManager.battle.rule.isPVP )
            {
                // A defender of big boss type is never pushed, and this is decided before any job
                // or ability check runs.
                if( defChara._battleParamInfo.IsBigBossType ) { return 0f; }

                switch( atkChara._battleParamInfo.jobType )
                {
                    // FIGHTER, like TANK, BRAVE, ALL_FIGHTER and ALL_SHOOTER below, passes
                    // pushPower through unchanged unless the defender's blow-resistance check
                    // passes, which gives 0. The defender's job is not looked at for these
                    // attackers.
                    case JOB_TYPE.FIGHTER:
                        if( defChara._battleParamInfo.abilityData.ExecBlowResist() ) { return 0f; }
                        ret = pushPower;
                    break;
                        
                    // SHOOTER runs two resistance checks in order and returns 0 on the first that
                    // passes, so ExecBlowResist is not called once ExecShootDamageSResist has
                    // passed. After that, with warking true and a FIGHTER, SHOOTER, CANNON,
                    // ALL_FIGHTER or ALL_SHOOTER defender, the result is the larger of
                    // shooterBalance.blw and pushPower. A TANK or BRAVE defender, or warking
                    // false, leaves 0 even with a positive pushPower.
                    case JOB_TYPE.SHOOTER:
                        if( defChara._battleParamInfo.abilityData.ExecShootDamageSResist() ) { return 0f; }
                        if( defChara._battleParamInfo.abilityData.ExecBlowResist() ) { return 0f; }
                        // Example: shooterBalance.blw 0.3 with pushPower 0 gives 0.3, and with
                        // pushPower 0.8 gives 0.8, so blw acts as a floor. The non-arena
                        // shooterBalance row is the one read.
                        if( defChara._battleParamInfo.jobType == JOB_TYPE.FIGHTER && (warking || BattleDataManager.battle.rule.isPVP) ) { ret = Mathf.Max( shooterBalance.blw, pushPower ); }
                        if( defChara._battleParamInfo.jobType == JOB_TYPE.SHOOTER && (warking || BattleDataManager.battle.rule.isPVP) ) { ret = Mathf.Max( shooterBalance.blw, pushPower ); }
                        if( defChara._battleParamInfo.jobType == JOB_TYPE.CANNON  && (warking || BattleDataManager.battle.rule.isPVP) ) { ret = Mathf.Max( shooterBalance.blw, pushPower ); }
                        if( defChara._battleParamInfo.jobType == JOB_TYPE.ALL_FIGHTER && (warking || BattleDataManager.battle.rule.isPVP) ) { ret = Mathf.Max( shooterBalance.blw, pushPower ); }
                        if( defChara._battleParamInfo.jobType == JOB_TYPE.ALL_SHOOTER && (warking || BattleDataManager.battle.rule.isPVP) ) { ret = Mathf.Max( shooterBalance.blw, pushPower ); }
                    break;

                    case JOB_TYPE.TANK:
                        if( defChara._battleParamInfo.abilityData.ExecBlowResist() ) { return 0f; }
                        ret = pushPower;
                    break;
                        
                    // CANNON uses the same two resistance checks as SHOOTER but does not look at
                    // warking. Each of the seven listed defender jobs, TANK and BRAVE included,
                    // gets the larger of cannonBalance.blw and pushPower. An unlisted defender job
                    // leaves 0.
                    case JOB_TYPE.CANNON:       
                        if( defChara._battleParamInfo.abilityData.ExecShootDamageSResist() ) { return 0f; }
                        if( defChara._battleParamInfo.abilityData.ExecBlowResist() ) { return 0f; }
                        if( defChara._battleParamInfo.jobType == JOB_TYPE.FIGHTER ) { ret = Mathf.Max( cannonBalance.blw, pushPower ); }
                        if( defChara._battleParamInfo.jobType == JOB_TYPE.TANK    ) { ret = Mathf.Max( cannonBalance.blw, pushPower ); }
                        if( defChara._battleParamInfo.jobType == JOB_TYPE.CANNON  ) { ret = Mathf.Max( cannonBalance.blw, pushPower ); }
                        if( defChara._battleParamInfo.jobType == JOB_TYPE.SHOOTER ) { ret = Mathf.Max( cannonBalance.blw, pushPower ); }
                        if( defChara._battleParamInfo.jobType == JOB_TYPE.BRAVE ) { ret = Mathf.Max( cannonBalance.blw, pushPower ); }
                        if( defChara._battleParamInfo.jobType == JOB_TYPE.ALL_FIGHTER ) { ret = Mathf.Max( cannonBalance.blw, pushPower ); }
                        if( defChara._battleParamInfo.jobType == JOB_TYPE.ALL_SHOOTER ) { ret = Mathf.Max( cannonBalance.blw, pushPower ); }
                    break;

                    case JOB_TYPE.BRAVE:
                        if( defChara._battleParamInfo.abilityData.ExecBlowResist() ) { return 0f; }
                        ret = pushPower;
                    break;

                    case JOB_TYPE.ALL_FIGHTER:
                        if( defChara._battleParamInfo.abilityData.ExecBlowResist() ) { return 0f; }
                        ret = pushPower;
                    break;

                    case JOB_TYPE.ALL_SHOOTER:
                        if( defChara._battleParamInfo.abilityData.ExecBlowResist() ) { return 0f; }
                        ret = pushPower;
                    break;
                }
            }
        }

        return ret;
    }

    /**
     * 距離の補正倍率を取得
     */
    public static float GetRangeDistance(JOB_TYPE job)
    {
        // Picks the range value from the given job's balance row, arena or normal according to
        // isPVP, through nested conditionals. A job matching none of the seven gives 0. Example: a
        // CANNON outside PVP returns cannonBalance.range. The order of the tests does not change
        // the result, because each compares against a different job.
        var ret = BattleDataManager.battle.rule.isPVP ? 
            (job == JOB_TYPE.FIGHTER      ? PVPFighterBalance.range :
            (job == JOB_TYPE.TANK         ? PVPTankBalance.range :
            (job == JOB_TYPE.SHOOTER      ? PVPShooterBalance.range :
            (job == JOB_TYPE.BRAVE        ? PVPBraveBalance.range :
            (job == JOB_TYPE.CANNON       ? PVPCannonBalance.range :
            (job == JOB_TYPE.ALL_FIGHTER  ? PVPAllFighterBalance.range :
            (job == JOB_TYPE.ALL_SHOOTER  ? PVPAllShooterBalance.range : 0f) )))))) :
            (job == JOB_TYPE.FIGHTER      ? fighterBalance.range :
            (job == JOB_TYPE.TANK         ? tankBalance.range :
            (job == JOB_TYPE.SHOOTER      ? shooterBalance.range :
            (job == JOB_TYPE.BRAVE        ? braveBalance.range :
            (job == JOB_TYPE.CANNON       ? cannonBalance.range :
            (job == JOB_TYPE.ALL_FIGHTER  ? allFighterBalance.range :
            (job == JOB_TYPE.ALL_SHOOTER  ? allShooterBalance.range : 0f) ))))))
            ;

        return ret;
    }

    /**
     * 距離の補正倍率に対するダメージ倍率を取得
     */
    public static float GetRangeDamageRate(JOB_TYPE job)
    {
        // Mirrors GetRangeDistance but reads range_rate instead of range from the same rows, with
        // the same 0 fallback for an unlisted job. When a job type is added, both chains need the
        // new branch, or one lookup returns a value while the other returns 0.
        var ret = BattleDataManager.battle.rule.isPVP ? 
            (job == JOB_TYPE.FIGHTER      ? PVPFighterBalance.range_rate :
            (job == JOB_TYPE.TANK         ? PVPTankBalance.range_rate :
            (job == JOB_TYPE.SHOOTER      ? PVPShooterBalance.range_rate :
            (job == JOB_TYPE.BRAVE        ? PVPBraveBalance.range_rate :
            (job == JOB_TYPE.CANNON       ? PVPCannonBalance.range_rate :
            (job == JOB_TYPE.ALL_FIGHTER  ? PVPAllFighterBalance.range_rate :
            (job == JOB_TYPE.ALL_SHOOTER  ? PVPAllShooterBalance.range_rate : 0f) )))))) :
            (job == JOB_TYPE.FIGHTER      ? fighterBalance.range_rate :
            (job == JOB_TYPE.TANK         ? tankBalance.range_rate :
            (job == JOB_TYPE.SHOOTER      ? shooterBalance.range_rate :
            (job == JOB_TYPE.BRAVE        ? braveBalance.range_rate :
            (job == JOB_TYPE.CANNON       ? cannonBalance.range_rate :
            (job == JOB_TYPE.ALL_FIGHTER  ? allFighterBalance.range_rate :
            (job == JOB_TYPE.ALL_SHOOTER  ? allShooterBalance.range_rate : 0f) ))))))
            ;

        return ret;
    }
}
