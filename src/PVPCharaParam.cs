/*
 * Holds one character's PVP battle state and adds up its layered bonuses into final stat figures.
 * The constructor records the start position and builds a mind, skill, ability, unit, formation
 * and parts helper plus an attack helper, all bound to the same CharaBehavior. The stat methods
 * (attack, defence, hit, avoid, critical, resistances, speed, damage factors) sum those helpers'
 * contributions, with flags that drop the unit, parts, formation, size or blind terms. The trigger
 * methods pick an ability code from whether the hit is a skill and whether it is critical, ask the
 * ability helper and then the formation helper, and on a critical hit retry with the critical
 * code. UpdateParam refreshes the ability and formation helpers and then calls UpdateIcon, which
 * rebuilds the status icons from those same sums.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Battle;
using Battle.UI;

/// <summary>
/// PVPメモリークラス
/// </summary>
public class PVPCharaParam
{
    // PVPモード用パラメーターキャラ情報
    /// <summary>
    /// 開始座標データ
    /// </summary>
    private Vector3 startPos;
    /// <summary>
    /// ターン数
    /// </summary>
    private int turn;
    /// <summary>
    /// ゴースト使用スキルのターン数
    /// </summary>
    private int useMindSkillTurn;
    /// <summary>
    /// スキルの使用数
    /// </summary>
    private int skillUseNum;
    /// <summary>
    /// スキルの命中率増加分
    /// </summary>
    private float skillHitUpVal;
    /// <summary>
    /// 討伐数
    /// </summary>
    private int killNum;
    // 付与パラメーター情報を取得
    /// <summary>
    /// 付与パラメーター情報(マインド)
    /// </summary>
    private PVPAdditionMindParam addMindParam;
    /// <summary>
    /// Skill-granted bonuses. Besides stat terms it supplies the resist-down values, the
    /// barrier-break state and the guard, shadow-clone, defence and barrier void flags that
    /// UpdateIcon reads. It is also the first helper asked in ReStateAbnormal and ReStateDebuff.
    /// </summary>
    private PVPAdditionSkillParam addSkillParam;
    /// <summary>
    /// Ability bonuses. Every trigger method asks this helper first. It is the only helper
    /// BreakMaxHp asks, and UpdateParam refreshes it through ExecUpdate.
    /// </summary>
    private PVPAdditionAbilityParam addAbilityParam;
    /// <summary>
    /// Unit bonuses, read as plain properties (hit, avoid, critical, critical damage, abnormal and
    /// resist rates). The checkUnitParam flags remove exactly this term.
    /// </summary>
    private PVPAdditionUnitParam addUnitParam;
    /// <summary>
    /// Formation bonuses. Most stat methods gate this term behind checkFormation. Every trigger
    /// method except BreakMaxHp uses it as the fallback once the ability helper has not triggered.
    /// </summary>
    private PVPAdditionFormationParam addFormationParam;
    /// <summary>
    /// Parts bonuses, read as plain properties such as AtkVal, DefVal, AvoidRate and HitRate. The
    /// checkParts flags remove this term, and UpdateIcon always passes false for them.
    /// </summary>
    private PVPAdditionVPartsParam addPartsParam;
    // 攻撃情報
    /// <summary>
    /// 攻撃情報
    /// </summary>
    private PVPCharaAttack atkInfo;

    /// <summary>
    /// CharaBehaviorオブジェクト
    /// </summary>
	private CharaBehavior cb;

    /// <summary>
    /// 移動ゲージ数
    /// </summary>
    private float moveGauge;

    /// <summary>
    /// Size-keyed speed multipliers that fall from 1.25 at key 1 to 0.8 at key 5, with 1.0 at key
    /// 3. readonly fixes only the reference, so entries can still be changed through the indexer.
    /// Reading a key outside 1..5 makes the Dictionary indexer throw KeyNotFoundException.
    /// </summary>
    public static readonly System.Collections.Generic.Dictionary<int, float> SizeCorrectionMoveSpeedValue = new System.Collections.Generic.Dictionary<int, float>()
    {
        { 1, 1.25f },        { 2, 1.1f },        { 3, 1.0f },        { 4, 0.9f },        { 5, 0.8f }
    };

    /// <summary>
    /// AvoidRate adds the value for cb._battleParamInfo.machineSize: key 1 adds 0.12, key 3 adds
    /// nothing and key 5 subtracts 0.1. A machineSize outside 1..5 throws KeyNotFoundException when
    /// the size flag is on.
    /// </summary>
    public static readonly System.Collections.Generic.Dictionary<int, float> SizeCorrectionAvoidValue = new System.Collections.Generic.Dictionary<int, float>()
    {
        { 1, 0.12f },        { 2, 0.05f },        { 3, 0.0f },        { 4, -0.05f },        { 5, -0.1f }
    };

    /// <summary>
    /// GetDamageCutPer adds this to a base factor of 1. Key 1 gives 1.1, key 3 gives 1.0 and key 5
    /// gives 0.88. The same 1..5 key range applies.
    /// </summary>
    public static readonly System.Collections.Generic.Dictionary<int, float> SizeCorrectionDamageValue = new System.Collections.Generic.Dictionary<int, float>()
    {
        { 1, 0.1f },        { 2, 0.05f },        { 3, 0.0f },        { 4, -0.05f },        { 5, -0.12f }
    };

    /// <summary>
    /// Keys are listed from 5 down to 1. The value rises by 0.5 at each step down, from 2.5 at key
    /// 5 to 4.5 at key 1.
    /// </summary>
    public static readonly System.Collections.Generic.Dictionary<int, float> FieldCorrectionValue = new System.Collections.Generic.Dictionary<int, float>()
    {
        { 5, 2.5f },        { 4, 3.0f },        { 3, 3.5f },        { 2, 4.0f },        { 1, 4.5f }
    };


    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="cb"></param>
    public PVPCharaParam(CharaBehavior cb)
    {
        // Every helper below receives this same cb, so all of them read and act on this one
        // character. startPos is the transform position at the moment of construction and stays
        // that way until the StartPos setter replaces it.
        this.cb = cb;
        // 初期情報を保存しておく
        startPos = cb._transform.position;
        // マインド情報を初期化
        addMindParam = new PVPAdditionMindParam(cb);
        // スキル情報を初期化
        addSkillParam = new PVPAdditionSkillParam(cb);
        // アビリティ情報を初期化
        addAbilityParam = new PVPAdditionAbilityParam(cb);
        // ユニット情報を初期化
        addUnitParam = new PVPAdditionUnitParam(cb);
        // 陣型情報を初期化
        addFormationParam = new PVPAdditionFormationParam(cb);
        // パーツ情報を初期化
        addPartsParam = new PVPAdditionVPartsParam(cb);
        // 攻撃情報を初期化
        atkInfo = new PVPCharaAttack(cb);
        // 初期化
        turn = 0;
        // Counters and the skill hit bonus start at zero. moveGauge is not assigned here and keeps
        // the float default of 0 until CurrentGauge is set.
        useMindSkillTurn = 0;
        skillUseNum = 0;
        skillHitUpVal = 0;
        killNum = 0;
    }

    /// <summary>
    /// PVPマインド情報を返却
    /// </summary>
    public PVPAdditionMindParam AddMindParam
    {
        get
        {
            // The helper getters hand out the instances built in the constructor. These fields are
            // only assigned there, so the references stay the same for the object's whole life.
            return addMindParam;
        }
    }

    /// <summary>
    /// スキル情報
    /// </summary>
    public PVPAdditionSkillParam AddSkillParam
    {
        get
        {
            return addSkillParam;
        }
    }

    /// <summary>
    /// アビリティ情報
    /// </summary>
    public PVPAdditionAbilityParam AddAbilityParam
    {
        get
        {
            return addAbilityParam;
        }
    }

    /// <summary>
    /// ユニット情報
    /// </summary>
    public PVPAdditionUnitParam AddUnitParam
    {
        get
        {
            return addUnitParam;
        }
    }

    /// <summary>
    /// ユニット陣形情報
    /// </summary>
    public PVPAdditionFormationParam AddFormationParam
    {
        get
        {
            return addFormationParam;
        }
    }

    /// <summary>
    /// パーツ情報
    /// </summary>
    public PVPAdditionVPartsParam AddPartsParam
    {
        get
        {
            return addPartsParam;
        }
    }

    /// <summary>
    /// 攻撃情報
    /// </summary>
    public PVPCharaAttack AtkInfo
    {
        get
        {
            return atkInfo;
        }
    }


    /// <summary>
    /// 開始座標
    /// </summary>
    public Vector3 StartPos
    {
        set
        {
            // Lets outside code replace the position recorded in the constructor.
            startPos = value;
        }

        get
        {
            return startPos;
        }
    }

    /// <summary>
    /// スキルの攻撃範囲
    /// </summary>
    public int SkillRangeBit
    {
        get
        {
            // Read live from the character's current skill on every call, so it follows any change
            // to cb._battleParamInfo.skill. Nothing is cached here.
            return cb._battleParamInfo.skill.pvpSkillRangeBit;
        }
    }

    /// <summary>
    /// スキルの攻撃範囲
    /// </summary>
    public int SkillDistance
    {
        get
        {
            // Also read live from the current skill, like SkillRangeBit.
            return cb._battleParamInfo.skill.pvpSkillDistance;
        }
    }

    /// <summary>
    /// ターン数
    /// </summary>
    public int Turn
    {
        set
        {
            // Stored only. GetRemainingMindTurn compares it with UseMindSkillTurn, reading both
            // through cb.pvpCharaAction.Param.
            turn = value;
        }

        get
        {
            return turn;
        }
    }

    /// <summary>
    /// ゴースト使用スキルのターン数
    /// </summary>
    public int UseMindSkillTurn
    {
        set
        {
            useMindSkillTurn = value;
        }

        get
        {
            return useMindSkillTurn;
        }
    }

    /// <summary>
    /// スキルの使用数
    /// </summary>
    public int SkillUseNum
    {
        set
        {
            skillUseNum = value;
        }

        get
        {
            return skillUseNum;
        }
    }

    /// <summary>
    /// 現在の移動ゲージ数
    /// </summary>
    public float CurrentGauge
    {
        set
        {
            // CurrentGauge is the only way to read or write moveGauge.
            moveGauge = value;
        }

        get
        {
            return moveGauge;
        }
    }

    /// <summary>
    /// 討伐数
    /// </summary>
    public int KillNum
    {
        set
        {
            killNum = value;
        }

        get
        {
            return killNum;
        }
    }

    /// <summary>
    /// パラメーターを更新する
    /// </summary>
    public void UpdateParam()
    {
        // パラメーターを更新する
        addAbilityParam.ExecUpdate();
        // Only the ability and formation helpers are refreshed. UpdateIcon runs after them so the
        // icons use the refreshed values; skill, mind, unit and parts state is read as it stands.
        addFormationParam.ExecUpdate();
        // アイコン表示を更新
        UpdateIcon();
    }

    /// <summary>
    /// バフのリセット
    /// </summary>
    public void ResetAllBuff()
    {
        // キャラのスキルバフリセット
        cb.pvpCharaAction.Param.AddSkillParam.BuffReset();
        // マインドバフリセット
        cb.pvpCharaAction.Param.AddMindParam.BuffReset();
    }

    /// <summary>
    /// 憑依使用までの残りターン数
    /// </summary>
    public int GetRemainingMindTurn()
    {
        // 憑依状態なら
        if (cb._battleParamInfo.isMindExec)
        {
            // While the mind state is active, the remaining wait is reported as 0.
            return 0;
        }
        // 使用可能までの残りターン数
        int value = cb.pvpCharaAction.Param.UseMindSkillTurn - cb.pvpCharaAction.Param.Turn;
        // Example: UseMindSkillTurn 5 and Turn 3 give 2. Once Turn reaches 7 the difference is -2,
        // which is clamped to 0, so the result is never negative.
        if (value < 0)
        {
            value = 0;
        }
        return value;
    }

    /// <summary>
    /// PVP:攻撃力%
    /// </summary>
    /// <param name="target"></param>
    /// <param name="checkFormation"> 編成の付与効果を加味するか</param>
    /// <returns></returns>
    public float AtkPer(CharaBehavior target = null, bool checkFormation = true)
    {
        // Sum of fractional attack bonuses, starting at 0. Callers use it as a multiplier on base
        // plus flat, as UpdateIcon does with (atk + AtkVal) * (1 + AtkPer). Skill, mind and
        // ability terms cannot be switched off.
        float per = 0f;

        // スキルからの付与分
        per += addSkillParam.GetAtkPer();

        // マインドからの付与分
        per += addMindParam.GetMindAtkPer();

        // キャラ能力の付与分
        per += addAbilityParam.GetAtkPer();

        // ユニット陣型の付与分
        if (checkFormation)
        {
            per += addFormationParam.GetAtkPer();
        }

        // 対象の対象とする種族による補正
        if (target != null)
        {
            // The two target corrections are added only when a target is given, so a call with
            // null leaves out race-based bonuses. The formation correction below depends only on
            // target and is added even when checkFormation is false.
            per += addAbilityParam.CalcDamageUpAtkPer(target);
        }

        // 対象の対象とする種族による補正
        if (target != null)
        {
            per += addFormationParam.CalcDamageUpAtkPer(target);
        }

        return per;
    }

    /// <summary>
    /// PVP:攻撃力
    /// </summary>
    /// <param name="target"></param>
    /// <param name="checkParts"> パーツの付与効果を加味するか </param>
    /// <param name="checkFormation"> 編成の付与効果を加味するか </param>
    public float AtkVal(CharaBehavior target = null, bool checkParts = true, bool checkFormation = true)
    {
        // Flat attack additions, starting at 0. The mind helper gives no flat attack; it
        // contributes only through AtkPer.
        float value = 0f;

        // スキルからの付与分
        value += addSkillParam.GetAtkVal();

        // キャラ能力の付与値
        value += addAbilityParam.GetAtkVal();

        // ユニット陣形の付与値
        if (checkFormation)
        {
            value += addFormationParam.GetAtkVal();
        }

        // 対象の対象とする種族による補正
        if (target != null)
        {
            value += addAbilityParam.CalcDamageUpAtkVal(target);
        }

        // 対象の対象とする種族による補正
        if (target != null && checkFormation)
        {
            // Unlike in AtkPer, the formation target correction here needs both a target and
            // checkFormation.
            value += addFormationParam.CalcDamageUpAtkVal(target);
        }

        // パーツからの付与分
        if (checkParts)
        {
            // Parts are added last. UpdateIcon passes checkParts false, so equipped parts never
            // change the attack icon.
            value += addPartsParam.AtkVal;
        }

        return value;
    }

    /// <summary>
    /// PVP:防御力%
    /// </summary>
    /// <returns></returns>
    public float DefPer(bool checkFormation = true)
    {
        // Fractional defence from skill, mind, ability and, when the flag allows, formation. There
        // is no unit or parts term.
        float per = 0f;

        // スキルからの付与分
        per += addSkillParam.GetDefPer();

        // マインドからの付与分
        per += addMindParam.GetMindDefPer();

        // キャラ能力の付与値
        per += addAbilityParam.GetDefPer();

        // ユニット陣形の付与値
        if (checkFormation)
        {
            per += addFormationParam.GetDefPer();
        }

        return per;
    }

    /// <summary>
    /// PVP:防御力
    /// </summary>
    /// <param name="checkParts"> パーツの付与効果を加味するか </param>
    /// <param name="checkFormation"> 編成の付与効果を加味するか </param>
    public float DefVal(bool checkParts = true, bool checkFormation = true)
    {
        // Flat defence. UpdateIcon combines it as (def + DefVal) * (1 + DefPer).
        float value = 0f;

        // スキルからの付与分
        value += addSkillParam.GetDefVal();

        // キャラ能力の付与値
        value += addAbilityParam.GetDefVal();

        // ユニット陣形の付与値
        if (checkFormation)
        {
            value += addFormationParam.GetDefVal();
        }

        // パーツからの付与分
        if (checkParts)
        {
            value += addPartsParam.DefVal;
        }

        return value;
    }

    /// <summary>
    /// PVP:移動速度
    /// </summary>
    public float GetActionSpeedVal(bool checkFormation = true)
    {
        // Sum of flat move-speed additions from skill, mind, ability and optionally formation.
        // UpdateIcon shows SpeedUp when the sum is above 0 and has no matching down icon.
        float per = 0f;
        
        // スキルからの付与分
        per += addSkillParam.GetMoveSpeedVal();

        // マインドからの付与分
        per += addMindParam.GetMoveSpeedVal();

        // キャラ能力の付与値
        per += addAbilityParam.GetMoveSpeedVal();

        // ユニット陣形の付与値
        if (checkFormation)
        {
            per += addFormationParam.GetMoveSpeedVal();
        }

        return per;
    }

    /// <summary>
    /// PVP:移動速度%
    /// </summary>
    public float GetActionSpeedPer()
    {
        // Only the skill helper gives a percentage speed term.
        float per = 0f;

        // スキルからの付与分
        per += addSkillParam.GetMoveSpeedPer();

        return per;
    }

    /// <summary>
    /// PVP:回避率
    /// </summary>
    /// <param name="machineSize"> 機体サイズの影響を考慮するか </param>
    /// <param name="checkParts"> パーツの付与効果を加味するか </param>
    /// <param name="checkFormation"> 編成の付与効果を加味するか </param>
    public float AvoidRate(bool machineSize = true, bool checkParts = true, bool checkUnitParam = true, bool checkFormation = true)
    {
        // Additive from 0. Example: unit 0.05, skill 0.1, mind 0, ability 0 and size key 2 (+0.05)
        // give 0.2 before parts. Each flag removes one term; skill, mind and ability always count.
        float rate = 0f;

        // ユニットによる変化
        if (checkUnitParam)
        {
            rate += addUnitParam.AvoidRate;
        }

        // スキルからの付与分
        rate += addSkillParam.GetAvoidVal();

        // マインドからの付与分
        rate += addMindParam.GetMindAvoidVal();

        // キャラ能力の付与値
        rate += addAbilityParam.GetAvoidVal();

        // ユニット陣形の付与値
        if (checkFormation)
        {
            rate += addFormationParam.GetAvoidVal();
        }

        // 機体サイズによる補正
        if (machineSize)
        {
            // The size lookup throws KeyNotFoundException if machineSize is not a key from 1 to 5.
            rate += SizeCorrectionAvoidValue[cb._battleParamInfo.machineSize];
        }

        // パーツからの付与分
        if (checkParts)
        {
            rate += addPartsParam.AvoidRate;
        }

        return rate;
    }

    /// <summary>
    /// 命中率
    /// </summary>
    /// <param name="BlindRate"> 盲目による変化を加味するか </param>
    /// <param name="checkParts"> パーツの付与効果を加味するか </param>
    /// <param name="checkFormation"> 編成の付与効果を加味するか </param>
    public float HitRate(bool BlindRate = true, bool checkParts = true, bool checkUnitParam = true, bool checkFormation = true)
    {
        // Unit, mind, ability, formation and skill terms are summed before blindness is applied.
        float rate = 0f;

        // ユニットによる変化
        if (checkUnitParam)
        {
            rate += addUnitParam.HitRate;
        }

        // マインドからの付与分
        rate += addMindParam.GetMindHitVal();

        // キャラ能力の付与値
        rate += addAbilityParam.GetHitVal();

        // ユニット陣形の付与値
        if (checkFormation)
        {
            rate += addFormationParam.GetHitVal();
        }

        // スキルからの付与分
        rate += addSkillParam.GetHitUpVal();

        // 盲目による変化を加味する
        if (BlindRate)
        {
            // Blindness first subtracts a flat amount and then scales everything summed so far.
            // Parts are added afterwards and are not scaled. Example: 0.3 summed, BlindRate 0.1
            // and BlindRatePer 0.5 give (0.3 - 0.1) * 0.5 = 0.1; parts of 0.05 then make 0.15.
            rate -= cb.pvpCharaAction.StatusEffect.BlindRate;
            rate *= cb.pvpCharaAction.StatusEffect.BlindRatePer;
        }
        
        // パーツからの付与分
        if (checkParts)
        {
            rate += addPartsParam.HitRate;
        }

        return rate;
    }

    /// <summary>
    /// PVP:クリティカル発生確率
    /// </summary>
    /// <param name="checkParts"> パーツの付与効果を加味するか </param>
    /// <param name="checkFormation"> 編成の付与効果を加味するか </param>
    public float CriticalRate(bool checkParts = true, bool checkUnitParam = true, bool checkFormation = true)
    {
        // Additive from 0, with separate flags for the unit, parts and formation terms. Skill,
        // mind and ability always count.
        float rate = 0f;

        // ユニットによる変化
        if (checkUnitParam)
        {
            rate += addUnitParam.CriticalRate;
        }

        // スキルからの付与分
        rate += addSkillParam.GetCriticalVal();

        // マインドからの付与分
        rate += addMindParam.GetMindCriticalVal();

        // キャラ能力の付与値
        rate += addAbilityParam.GetCriticalVal();

        // ユニット陣形の付与値
        if (checkFormation)
        {
            rate += addFormationParam.GetCriticalVal();
        }

        // パーツからの付与分
        if (checkParts)
        {
            rate += addPartsParam.CriticalRate;
        }

        return rate;
    }

    /// <summary>
    /// PVP:クリティカルダメージ率
    /// </summary>
    public float CriticalDamageRate(bool checkUnitParam = true)
    {
        // Only the unit term can be switched off. Ability, formation and parts are always
        // included.
        float rate = 0f;

        // ユニットによる変化
        if (checkUnitParam)
        {
            rate += addUnitParam.CriticalDamageRate;
        }

        // キャラ能力の付与値
        rate += addAbilityParam.GetCritlcalDamangeVal();

        // ユニット陣形の付与値
        rate += addFormationParam.GetCritlcalDamangeVal();

        // パーツからの付与分
        rate += addPartsParam.CriticalDamageRate;

        return rate;
    }

    /// <summary>
    /// 回避無し発生確率
    /// </summary>
    /// <param name="checkParts"> パーツの付与効果を加味するか </param>
    /// <param name="checkFormation"> 編成の付与効果を加味するか </param>
    public float GuardRate(bool checkParts = true, bool checkFormation = true)
    {
        // Ability plus, when the flags allow, formation and parts. UpdateIcon shows GuardRateUp
        // when the sum without parts and formation is above 0.
        float rate = 0f;

        // キャラ能力の付与値
        rate += addAbilityParam.GetAddGuradRate();

        // ユニット陣形の付与値
        if (checkFormation)
        {
            rate += addFormationParam.GetAddGuradRate();
        }

        // パーツからの付与分
        if (checkParts)
        {
            rate += addPartsParam.GuardRate;
        }

        return rate;
    }

    /// <summary>
    /// 回避無し時のダメージ軽減率
    /// </summary>
    public float GuardDamageRate()
    {
        // Both the ability and formation terms are always included; there are no flags.
        float rate = 0f;

        // キャラ能力の付与値
        rate += addAbilityParam.GetGuardDamageRate();

        // ユニット陣形の付与値
        rate += addFormationParam.GetGuardDamageRate();

        return rate;
    }


    /// <summary>
    /// 麻痺耐性
    /// </summary>
    public float ParalyzedResistRate(bool checkFormation = true)
    {
        // Ability plus optional formation. UpdateIcon adds the general resist figure to this and
        // subtracts the skill's paralyze resist-down value.
        float rate = 0f;

        // キャラ能力の付与値
        rate += addAbilityParam.GetParalyzeResistRate();

        // ユニット陣形の付与値
        if (checkFormation)
        {
            rate += addFormationParam.GetParalyzeResistRate();
        }

        return rate;
    }

    /// <summary>
    /// 毒耐性
    /// </summary>
    public float PoisonResistRate(bool checkFormation = true)
    {
        // Follows the same ability-plus-formation pattern as ParalyzedResistRate.
        float rate = 0f;

        // キャラ能力の付与値
        rate += addAbilityParam.GetPoisonResistRate();

        // ユニット陣形の付与値
        if (checkFormation)
        {
            rate += addFormationParam.GetPoisonResistRate();
        }

        return rate;
    }

    /// <summary>
    /// 炎上耐性
    /// </summary>
    public float SparkResistRate(bool checkFormation = true)
    {
        float rate = 0f;

        // キャラ能力の付与値
        rate += addAbilityParam.GetSparkResistRate();

        // ユニット陣形の付与値
        if (checkFormation)
        {
            rate += addFormationParam.GetSparkResistRate();
        }

        return rate;
    }

    /// <summary>
    /// 盲目耐性
    /// </summary>
    public float BlindResistRate(bool checkFormation = true)
    {
        float rate = 0f;

        // キャラ能力の付与値
        rate += addAbilityParam.GetBlindResistRate();

        // ユニット陣形の付与値
        if (checkFormation)
        {
            rate += addFormationParam.GetBlindResistRate();
        }

        return rate;
    }

    /// <summary>
    /// 減速耐性
    /// </summary>
    public float SlowResistRate(bool checkFormation = true)
    {
        float rate = 0f;

        // キャラ能力の付与値
        rate += addAbilityParam.GetSlowResistRate();

        // ユニット陣形の付与値
        if (checkFormation)
        {
            rate += addFormationParam.GetSlowResistRate();
        }

        return rate;
    }

    /// <summary>
    /// スキル封印耐性
    /// </summary>
    public float SkillBanResistRate(bool checkFormation = true)
    {
        float rate = 0f;

        // キャラ能力の付与値
        rate += addAbilityParam.GetSkillBanResistRate();

        // ユニット陣形の付与値
        if (checkFormation)
        {
            rate += addFormationParam.GetSkillBanResistRate();
        }

        return rate;
    }

    /// <summary>
    /// マインド封印耐性
    /// </summary>
    public float MindBanResistRate(bool checkFormation = true)
    {
        float rate = 0f;

        // キャラ能力の付与値
        rate += addAbilityParam.GetMindBanResistRate();

        // ユニット陣形の付与値
        if (checkFormation)
        {
            rate += addFormationParam.GetMindBanResistRate();
        }

        return rate;
    }

    /// <summary>
    /// 回復封印耐性
    /// </summary>
    public float HealBanResistRate()
    {
        // Formation is always included here, with no flag. UpdateIcon therefore counts formation
        // heal-ban resist even though it passes checkFormation false elsewhere.
        float rate = 0f;

        // キャラ能力の付与値
        rate += addAbilityParam.GetHealBanResistRate();

        // ユニット陣形の付与値
        rate += addFormationParam.GetHealBanResistRate();

        return rate;
    }

    /// <summary>
    /// 全状態異常耐性
    /// </summary>
    public float AllResistRate(bool checkParts = true, bool checkUnitParam = true, bool checkFormation = true)
    {
        // General resist that UpdateIcon adds to each specific resist. The unit, parts and
        // formation terms can each be switched off; skill, mind and ability always count.
        float rate = 0f;

        if (checkUnitParam)
        {
            rate += addUnitParam.AbnormalResistRate;
        }

        // スキルからの付与分
        rate += addSkillParam.GetAllResistRate();

        // マインドからの付与分
        rate += addMindParam.GetAllResistRate();

        // キャラ能力の付与値
        rate += addAbilityParam.GetAllResistRate();
        
        // ユニット陣形の付与値
        if (checkFormation)
        {
            rate += addFormationParam.GetAllResistRate();
        }

        // パーツからの付与分
        if (checkParts)
        {
            rate += addPartsParam.AllResistRate;
        }

        return rate;
    }

    /// <summary>
    /// 移動ゲージ消費耐性
    /// </summary>
    public float MoveGaugeResistRate()
    {
        // Ability plus formation with no flags. A result above 0 turns the move gauge yellow in
        // UpdateIcon.
        float rate = 0f;

        // キャラ能力の付与値
        rate += AddAbilityParam.GetMoveGaugeResistRate();

        // ユニット陣形の付与値
        rate += addFormationParam.GetMoveGaugeResistRate();

        return rate;
    }

    /// <summary>
    /// キャラの素早さ
    /// </summary>
    public float GetActionSpeed()
    {
        float speed = 0;

        // Field compatibility for the current stage field type, the machine size and agility are
        // passed to DataContext.GetActionParam, with false as the last argument in both branches.
        int field = cb._battleParamInfo.GetFieldCompatibility(Stage.StageDataManager.FieldType);
        int machineSize = cb._battleParamInfo.machineSize;

        // PVPで素早さが増減するパーツを装着中なら
        if (cb._battleParamInfo.pvpPartsAgi != 0)
        {
            // Parts agility is folded into base agility when it is non-zero. Example: agi 50 with
            // pvpPartsAgi -5 passes 45.
            speed = DataContext.GetActionParam(cb._battleParamInfo.agi + cb._battleParamInfo.pvpPartsAgi, field, machineSize, false);
        }
        else
        {
            speed = DataContext.GetActionParam(cb._battleParamInfo.agi, field, machineSize, false);
        }
        return speed;
    }

    /// <summary>
    /// ダメージカットの割合
    /// </summary>
    /// <param name="machineSize"></param>
    /// <param name="delCount"></param>
    public float GetDamageCutPer(bool machineSize = true, bool delCount = true)
    {
        // Multiplier starting at 1. Example: size key 5 gives 0.88, and a mind cut of 0.2 lowers
        // it to 0.68. UpdateIcon shows DamageCut for any result below 1. delCount goes through to
        // the mind helper, and UpdateIcon passes false for it.
        float dmgPer = 1f;

        // ダメージ軽減
        if (machineSize)
        {
            dmgPer += SizeCorrectionDamageValue[cb._battleParamInfo.machineSize];
        }
        // マインドからの付与分
        dmgPer -= addMindParam.GetMindDefDamagePer(delCount);

        return dmgPer;
    }

    /// <summary>
    /// ダメージ増減の割合
    /// </summary>
    public float GetDamageAddPer()
    {
        // One plus the mind attack-damage term. Example: 0.15 gives 1.15, and UpdateIcon shows
        // DamageUp for any result above 1.
        float dmgPer = 1f;

        // マインドからの付与分
        dmgPer += addMindParam.GetMindAtkDamagePer();

        return dmgPer;
    }

    /// <summary>
    /// スキルの命中率を上げる
    /// </summary>
    public void UpdateSkillHitRate()
    {
        // 必中率を上げる
        skillHitUpVal += cb._battleParamInfo.skill.hitUpRate;
        // 上限値で制限する
        skillHitUpVal = Mathf.Clamp(skillHitUpVal, 0, cb._battleParamInfo.skill.hitUpRateMax);
    }

    /// <summary>
    /// スキルの命中率を計算する
    /// </summary>
    public float SkillHitRate()
    {
        // スキルの命中率を算出して返す
        float rate = skillHitUpVal + cb._battleParamInfo.skill.damageRate + addAbilityParam.GetSkillRate();
        // skillHitUpVal grows by skill.hitUpRate on each UpdateSkillHitRate call and is clamped to
        // the range 0 to hitUpRateMax. Example: 0.1 per call with a max of 0.25 gives 0.1, 0.2,
        // then 0.25. This result adds skill.damageRate and the ability skill rate to it.
        return rate;
    }

    /// <summary>
    /// 付加率
    /// </summary>
    /// <returns></returns>
    public float AbnormalRate()
    {
        // Unit, parts, ability and formation always count, with no flags. Skill and mind add
        // nothing here.
        float rate = 0f;

        // ユニットによる変化
        rate += addUnitParam.AbnormalRate;

        // パーツからの付与分
        rate += AddPartsParam.AbnormalRate;

        // キャラ能力からの付与分
        rate += addAbilityParam.GetAbnormalRate();

        // ユニット陣形の付与値
        rate += addFormationParam.GetAbnormalRate();

        return rate;
    }

    /// <summary>
    /// ガード無効系を発動させる
    /// </summary>
    public bool GuardVoidAbiliity(bool isSkill, bool isCritical)
    {
        // Trigger order: the non-critical code goes to the ability helper, then to formation only
        // if the ability helper did not trigger. The first true stops the search.
        int type = GetActiveAbilityType(isSkill, false);

        // キャラ能力
        bool exec = addAbilityParam.GuardVoid(type);

        // ユニット陣形
        if (!exec)
        {
            exec = addFormationParam.GuardVoid(type);
        }

        // 失敗した場合はクリティカルの場合のパラメータを試す
        if (!exec && isCritical)
        {
            // The critical code is tried only after both helpers failed on the non-critical code.
            // A critical hit can therefore succeed on either code, and the non-critical one is
            // checked first.
            type = GetActiveAbilityType(isSkill, true);

            // キャラ能力
            exec = addAbilityParam.GuardVoid(type);
            // ユニット陣形
            if (!exec)
            {
                exec = addFormationParam.GuardVoid(type);
            }
        }

        return exec;
    }


    /// <summary>
    /// バリアー無効系を発動させる
    /// </summary>
    public bool BarrierVoidAbility(bool isSkill, bool isCritical)
    {
        // Same order as GuardVoidAbiliity: ability, then formation, then both again with the
        // critical code on a critical hit.
        int type = GetActiveAbilityType(isSkill, false);

        // キャラ能力
        bool exec = addAbilityParam.BarrierVoid(type);

        // ユニット陣形
        if (!exec)
        {
            exec = addFormationParam.BarrierVoid(type);
        }

        // 失敗した場合はクリティカルの場合のパラメータを試す
        if (!exec && isCritical)
        {
            type = GetActiveAbilityType(isSkill, true);

            // キャラ能力
            exec = addAbilityParam.BarrierVoid(type);
            // ユニット陣形
            if (!exec)
            {
                exec = addFormationParam.BarrierVoid(type);
            }
        }

        return exec;
    }

    /// <summary>
    /// 防御無視系を発動させる
    /// </summary>
    public float DefVoidAbility(bool isSkill, bool isCritical)
    {
        // Unlike the bool triggers, contributions are summed rather than stopping at the first
        // success. Both helpers always count, and on a critical hit both codes count. Example:
        // ability 0.1 and formation 0.05 on the normal code, plus ability 0.2 on the critical
        // code, give 0.35.
        float rate = 0;

        int type = GetActiveAbilityType(isSkill, false);

        // キャラ能力
        rate += addAbilityParam.DefVoid(type);

        // ユニット陣形
        rate += addFormationParam.DefVoid(type);


        if (isCritical)
        {

            // Only a critical hit adds the critical-code terms on top of the non-critical ones.
            type = GetActiveAbilityType(isSkill, true);

            // キャラ能力
            rate += addAbilityParam.DefVoid(type);

            // ユニット陣形
            rate += addFormationParam.DefVoid(type);
        }

        return rate;
    }

    /// <summary>
    /// 分身無効系を発動させる
    /// </summary>
    public bool ShadowCloningVoidAbility(bool isSkill, bool isCritical)
    {
        // Same first-success order as GuardVoidAbiliity.
        int type = GetActiveAbilityType(isSkill, false);

        // キャラ能力
        bool exec = addAbilityParam.ShadowCloningVoid(type);

        // ユニット陣形
        if (!exec)
        {
            exec = addFormationParam.ShadowCloningVoid(type);
        }

        // 失敗した場合はクリティカルの場合のパラメータを試す
        if (!exec && isCritical)
        {
            type = GetActiveAbilityType(isSkill, true);

            // キャラ能力
            exec = addAbilityParam.ShadowCloningVoid(type);
            // ユニット陣形
            if (!exec)
            {
                exec = addFormationParam.ShadowCloningVoid(type);
            }
        }

        return exec;
    }

    /// <summary>
    /// 反撃無効系を発動させる
    /// </summary>
    public bool CounterAttackVoidAbility(bool isSkill, bool isCritical)
    {
        // Same first-success order as GuardVoidAbiliity.
        int type = GetActiveAbilityType(isSkill, false);

        // キャラ能力
        bool exec = addAbilityParam.CounterAttackVoid(type);

        // ユニット陣形
        if (!exec)
        {
            exec = addFormationParam.CounterAttackVoid(type);
        }

        // 失敗した場合はクリティカルの場合のパラメータを試す
        if (!exec && isCritical)
        {
            type = GetActiveAbilityType(isSkill, true);

            // キャラ能力
            exec = addAbilityParam.CounterAttackVoid(type);
            // ユニット陣形
            if (!exec)
            {
                exec = addFormationParam.CounterAttackVoid(type);
            }
        }

        return exec;
    }

    /// <summary>
    /// ダメージ軽減無視系を発動させる
    /// </summary>
    public float ReducedDamageVoidAbility(bool isSkill, bool isCritical)
    {
        // Summed like DefVoidAbility: both helpers, plus the critical code's terms on a critical
        // hit.
        float rate = 0;

        int type = GetActiveAbilityType(isSkill, false);

        // キャラ能力
        rate += addAbilityParam.ReducedDamageVoid(type);

        // ユニット陣形
        rate += addFormationParam.ReducedDamageVoid(type);


        if (isCritical)
        {

            type = GetActiveAbilityType(isSkill, true);

            // キャラ能力
            rate += addAbilityParam.ReducedDamageVoid(type);

            // ユニット陣形
            rate += addFormationParam.ReducedDamageVoid(type);
        }

        return rate;
    }

    /// <summary>
    /// 状態異常回復を発動させる
    /// </summary>
    public bool ReStateAbnormal(bool isSkill, bool isCritical)
    {
        // The skill helper is asked first. When it reports true, the ability and formation helpers
        // are not asked at all.
        if (addSkillParam.ReStateAbnormal())
        {
            return true;
        }

        // The skill helper did not trigger, so the usual ability, formation and critical-retry
        // order follows.
        int type = GetActiveAbilityType(isSkill, false);

        // キャラ能力
        bool abil = addAbilityParam.ReStateAbnormal(type);

        // ユニット陣形
        if (!abil)
        {
            abil = addFormationParam.ReStateAbnormal(type);
        }

        // 失敗した場合はクリティカルの場合のパラメータを試す
        if (!abil && isCritical)
        {
            type = GetActiveAbilityType(isSkill, true);

            // キャラ能力
            abil = addAbilityParam.ReStateAbnormal(type);

            // ユニット陣形
            if (!abil)
            {
                abil = addFormationParam.ReStateAbnormal(type);
            }
        }

        return abil;
    }

    /// <summary>
    /// デバフ回復を発動させる
    /// </summary>
    public bool ReStateDebuff(bool isSkill, bool isCritical)
    {
        // Same skill-first short cut as ReStateAbnormal, applied to debuffs.
        if (addSkillParam.ReStateDebuff())
        {
            return true;
        }

        int type = GetActiveAbilityType(isSkill, false);

        // キャラ能力
        bool abil = addAbilityParam.ReStateDebuff(type);

        // ユニット陣形
        if (!abil)
        {
            abil = addFormationParam.ReStateDebuff(type);
        }

        // 失敗した場合はクリティカルの場合のパラメータを試す
        if (!abil && isCritical)
        {
            type = GetActiveAbilityType(isSkill, true);

            // キャラ能力
            abil = addAbilityParam.ReStateDebuff(type);

            // ユニット陣形
            if (!abil)
            {
                abil = addFormationParam.ReStateDebuff(type);
            }
        }

        return abil;
    }

    /// <summary>
    /// スキルIDからアビリティ回復量（割合）取得
    /// </summary>
    public bool HealPerAbility(bool isSkill, bool isCritical)
    {
        // Reports only whether a helper triggered; no heal amount is computed here.
        int type = GetActiveAbilityType(isSkill, false);

        // キャラ能力
        bool abil = addAbilityParam.HealPer(type);

        // ユニット陣形
        if (!abil)
        {
            abil = addFormationParam.HealPer(type);
        }

        // 失敗した場合はクリティカルの場合のパラメータを試す
        if (!abil && isCritical)
        {
            type = GetActiveAbilityType(isSkill, true);

            // キャラ能力
            abil = addAbilityParam.HealPer(type);

            // ユニット陣形
            if (!abil)
            {
                abil = addFormationParam.HealPer(type);
            }
        }

        return abil;
    }

    /// <summary>
    /// バフ解除を発動させる
    /// </summary>
    public bool RemoveBuff(bool isSkill, bool isCritical)
    {
        // Same first-success order as GuardVoidAbiliity.
        int type = GetActiveAbilityType(isSkill, false);

        // キャラ能力
        bool abil = addAbilityParam.RemoveBuff(type);

        // ユニット陣形
        if (!abil)
        {
            abil = addFormationParam.RemoveBuff(type);
        }

        // 失敗した場合はクリティカルの場合のパラメータを試す
        if (!abil && isCritical)
        {
            type = GetActiveAbilityType(isSkill, true);

            // キャラ能力
            abil = addAbilityParam.RemoveBuff(type);

            // ユニット陣形
            if (!abil)
            {
                abil = addFormationParam.RemoveBuff(type);
            }
        }

        return abil;
    }

    /// <summary>
    /// HP最大値を減少させるアビリティを発動させる
    /// </summary>
    public CharaStatus.BreakMaxHpData BreakMaxHp(bool isSkill, bool isCritical)
    {
        // スキルによる減少が設定されていれば先に返す
        CharaStatus.BreakMaxHpData data = null;
        // A skill whose breakDamageHpPer is above 0 wins outright and builds the data from the
        // skill's two values. A normal attack never takes this branch.
        if (isSkill && cb._battleParamInfo.skill.breakDamageHpPer > 0f)
        {
            data = new CharaStatus.BreakMaxHpData(cb._battleParamInfo.skill.breakDamageHpPer, cb._battleParamInfo.skill.breakMaxHpPer);
            return data;
        }

        // Only the ability helper is asked; formation takes no part here. The result is null when
        // nothing triggers, and ExecBreakMaxHp reads data's fields, so callers must check for null
        // first.
        int type = GetActiveAbilityType(isSkill, false);

        // キャラ能力
        data = addAbilityParam.BreakMaxHp(type);

        // 失敗した場合はクリティカルの場合のパラメータを試す
        if (data == null && isCritical)
        {
            type = GetActiveAbilityType(isSkill, true);

            // キャラ能力
            data = addAbilityParam.BreakMaxHp(type);
        }

        return data;
    }


    /// <summary>
    /// HP最大値を減少させる
    /// </summary>
    /// <param name="data"></param>
    /// <param name="damage"></param>
    public void ExecBreakMaxHp(CharaStatus.BreakMaxHpData data, int damage)
    {
        // 最大HPが最小値以下なら
        int min = (int)(cb._battleParamInfo.hpMaxStart * data.max);
        // The floor is (int)(hpMaxStart * data.max). If hpMax is already at or below it, the
        // method returns with no effect shown. Example: hpMaxStart 1000 and max 0.5 give a floor
        // of 500.
        if (cb._battleParamInfo.hpMax <= min)
        {
            return;
        }

        // バフエフェクト表示
        cb.pvpCharaAction.StatusEffect.SetBuffEffect(StatusMessage.eStatusType.BreakDamageHp, StatusMessage.eSkillType.None);

        // The loss is a share of the damage dealt, truncated to an int. Example: damage 333 with
        // per 0.25 gives 83.25, which becomes 83. With hpMax 800 the new hpMax is 717, and any
        // result below the floor is raised back to it. The gauge scale is then 100 * (1 - hpMax /
        // hpMaxStart), which for 717/1000 is about 28.3.
        int breakHp = (int)((float)damage * data.per);
        // 最大HPを減少させる
        cb._battleParamInfo.hpMax -= breakHp;
        // 最小値より小さくなったら
        if (cb._battleParamInfo.hpMax < min)
        {
            // 戻す
            cb._battleParamInfo.hpMax = min;
        }
        // ゲージに反映
        cb._statusGauge.SetHpMaxScale(100f * (1f - ((float)cb._battleParamInfo.hpMax / (float)cb._battleParamInfo.hpMaxStart)));
    }

    /// <summary>
    /// 動けるターンを少なくさせる
    /// </summary>
    public float ReducedMoveGauge(bool isSkill, bool isCritical)
    {
        // Summed like DefVoidAbility across both helpers and, on a critical hit, both codes.
        float val = 0f;

        int type = GetActiveAbilityType(isSkill, false);

        // キャラ能力
        val += addAbilityParam.ReducedMoveGauge(type);

        // ユニット陣形
        val += addFormationParam.ReducedMoveGauge(type);

        if (isCritical)
        {
            type = GetActiveAbilityType(isSkill, true);

            // キャラ能力
            val += addAbilityParam.ReducedMoveGauge(type);

            // ユニット陣形
            val += addFormationParam.ReducedMoveGauge(type);
        }

        // スキルによる減少値をプラス
        if (isSkill)
        {
            // A skill adds its own skillReducedMoveGauge on top. Example: 0.1 from abilities plus
            // 0.2 from the skill gives 0.3.
            val += cb._battleParamInfo.skill.skillReducedMoveGauge;
        }
        return val;
    }

    /// <summary>
    /// マナドロップ系を発動させる
    /// </summary>
    public void DropMana(bool isSkill, bool isCritical, int ability = 0)
    {
        // The code comes from GetDropManaAbilityType, so a positive ability replaces the code for
        // normal attacks only. The trigger result is not returned, so callers cannot tell whether
        // mana was dropped.
        int type = GetDropManaAbilityType(isSkill, false, ability);

        // キャラ能力
        bool abil = addAbilityParam.ExecDropMana(type);

        // ユニット陣形
        if (!abil)
        {
            abil = addFormationParam.ExecDropMana(type);
        }

        // 失敗した場合はクリティカルの場合のパラメータを試す
        if (!abil && isCritical)
        {
            // For a normal attack with a positive ability, the critical retry uses the same code
            // again.
            type = GetDropManaAbilityType(isSkill, true, ability);

            // キャラ能力
            abil = addAbilityParam.ExecDropMana(type);

            // ユニット陣形
            if (!abil)
            {
                abil = addFormationParam.ExecDropMana(type);
            }
        }
    }

    /// <summary>
    /// 状態異常の解除
    /// </summary>
    public void ExecAbnormalRelease(bool showEffect = true)
    {
        // 状態異常中かチェック
        if (cb.pvpCharaAction.StatusEffect.IsAbnormalStatus)
        {
            // 状態異常解除
            cb.pvpCharaAction.StatusEffect.ResetAll(false);

            // The effect can only show inside the abnormal check, that is, when ResetAll has just
            // cleared a status.
            if (showEffect)
            {
                // エフェクト表示
                cb._charaStatus.SetHealAbnormalEffect();
            }
        }
    }

    /// <summary>
    /// デバフ回復
    /// </summary>
    public void StateDebuffRelease(int ability)
    {
        // The caller's ability code is used as given, with no critical retry. Formation is asked
        // only if the ability helper returns false. On success, debuffs are reset through
        // cb.pvpCharaAction.Param's skill helper.
        if (addAbilityParam.ReStateDebuff(ability) || addFormationParam.ReStateDebuff(ability))
        {
            cb.pvpCharaAction.Param.AddSkillParam.DebuffReset(true);
        }
    }

    /// <summary>
    /// 強制回避
    /// </summary>
    public bool ForceAvoid(bool delCount = true)
    {
        // マインドでスリップ回避が発動するかをチェック
        if (cb.pvpCharaAction.Param.addMindParam.IsMindExecForceAvoid(delCount))
        {
            // Order is mind, then ability, then formation. A success returns at once, so delCount
            // only reaches the helpers actually asked. UpdateIcon calls this with false.
            return true;
        }
        // 能力での回避チェック
        if (cb.pvpCharaAction.Param.addAbilityParam.IsExecForceAvoid(delCount))
        {
            return true;
        }
        if (cb.pvpCharaAction.Param.addFormationParam.IsExecForceAvoid(delCount))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 強制命中
    /// </summary>
    public bool ForceHit()
    {
        // マインドでスリップ命中が発動するかをチェック
        if (cb.pvpCharaAction.Param.addMindParam.IsMindExecForceHit(true))
        {
            // The mind check here always passes true; the ability and formation checks take no
            // flag. UpdateIcon does not call this method and instead repeats the three checks with
            // false for the mind one.
            return true;
        }
        // 能力での命中チェック
        if (cb.pvpCharaAction.Param.addAbilityParam.IsExecForceHit())
        {
            return true;
        }
        if (cb.pvpCharaAction.Param.addFormationParam.IsExecForceHit())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 回復
    /// </summary>
    /// <param name="healPer"></param>
    public void HealPer(float healPer)
    {
        // 最大ＨＰを参照して回復値を算出する
        int healVal = (int)((float)cb._battleParamInfo.hpMax * healPer);

        // 回復させる
        if (healVal >= 0)
        {
            // Example: hpMax 1200 with healPer 0.25 gives 300. A negative product is skipped,
            // while 0 still reaches HealVal and shows "0" with the heal effect.
            HealVal(healVal);
        }
    }

    /// <summary>
    /// 回復（回復量指定）
    /// </summary>
    /// <param name="healVal"></param>
    public void HealVal(int healVal)
    {
        // 死んでいる場合回復できない
        if (!cb.IsAlive())
        {
            // A character that is not alive gets no heal and no effect.
            return;
        }

        // 現在ＨＰが最大値を上回らないように調整
        int defaultValue = cb._battleParamInfo.hp;

        // HP is capped at hpMax. Example: hp 900, hpMax 1000 and a heal of 300 give 1000, and the
        // text shows the 100 actually restored.
        cb._battleParamInfo.hp = Mathf.Min(cb._battleParamInfo.hpMax, defaultValue + healVal);

        // 回復エフェクト表示
        string resultHp = (cb._battleParamInfo.hp - defaultValue).ToString();
        // The gauge may be null, so the text is skipped in that case. _charaStatus is used without
        // a check.
        if (cb._statusGauge != null)
        {
            cb._statusGauge.SetResultText(resultHp, Color.green, DamageTextType.Heal);
        }
        cb._charaStatus.SetHealEffect();
    }

    /// <summary>
    /// ステータスの上昇値、減少値に合わせたアイコンを表示する
    /// </summary>
    public void UpdateIcon()
    {
        // With checkFormation false, formation is left out of the attack, defence, hit, avoid,
        // critical, speed, per-status resist, guard rate, HP and guts checks. Calls that take no
        // formation flag still include formation: HealBanResistRate, MoveGaugeResistRate,
        // ForceAvoid, the force-hit check and the barrier check.
        bool checkFormation = false;

        // 攻撃力
        float preAtk = cb._battleParamInfo.atk + this.AtkVal(null, false, checkFormation);
        // Parts and target corrections are excluded. Example: atk 100, flat +20 and per -0.1 give
        // 120 * 0.9 = 108, which is above 100, so AttackUp is shown.
        float basePer = 1.0f;
        bool cFromation = checkFormation;
        float per = preAtk * (basePer + this.AtkPer(null, cFromation));
        // 基準ステータスよりも
        if (per > cb._battleParamInfo.atk)
        {
            // 攻撃増加
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.AttackUp);
            // Each branch sets one icon and removes its opposite, so at most one of up or down is
            // shown. When the value equals the base, both are removed.
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.AttackDown);
        }
        // 減少していたら
        else if (per < cb._battleParamInfo.atk)
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.AttackUp);
            // 攻撃減少
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.AttackDown);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.AttackUp);
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.AttackDown);
        }

        // 防御力
        float defVal = (cb._battleParamInfo.def + this.DefVal(false, checkFormation)) * (1.0f + this.DefPer(checkFormation));
        // 基準ステータスよりも
        if (defVal > cb._battleParamInfo.def)
        {
            // 防御増加
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.GuardUp);
            // Defence follows the same (base + flat) * (1 + per) shape without parts. Example: def
            // 80, flat -10 and per 0 give 70, which is below 80, so GuardDown is shown.
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.GuardDown);
        }
        // 減少していたら
        else if (defVal < cb._battleParamInfo.def)
        {
            // 防御減少
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.GuardUp);
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.GuardDown);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.GuardUp);
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.GuardDown);
        }

        // 命中率
        float hit = this.HitRate(false, false, false, checkFormation);
        // 基準ステータス(0)よりも
        if (hit > 0.0f)
        {
            // 命中率増加
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.HitUp);
            // Hit is compared with 0 because HitRate holds only bonuses. The unit, parts and blind
            // terms are excluded here, so blindness shows only through its own icon.
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.HitDown);
        }
        // 減少していたら
        else if (hit < 0.0f)
        {
            // 命中率減少
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.HitUp);
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.HitDown);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.HitUp);
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.HitDown);
        }

        // 回避率
        float avoid = AvoidRate(false, false, false, checkFormation);
        // 基準ステータス(0)よりも
        if (avoid > 0.0f)
        {
            // 回避増加
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.AvoidUp);
            // Avoid is compared with 0 with the size, parts and unit terms excluded. A small
            // machine's size bonus therefore does not raise AvoidUp.
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.AvoidDown);
        }
        // 減少していたら
        else if (avoid < 0.0f)
        {
            // 回避減少
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.AvoidUp);
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.AvoidDown);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.AvoidUp);
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.AvoidDown);
        }

        // クリティカル率
        float critical = CriticalRate(false, false, checkFormation);
        // 基準ステータス(0)よりも
        if (critical > 0.0f)
        {
            // クリティカル増加
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.CriticalUp);
            // Critical is compared with 0 with the parts and unit terms excluded.
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.CriticalDown);
        }
        // 減少していたら
        else if (critical < 0.0f)
        {
            // クリティカル減少
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.CriticalUp);
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.CriticalDown);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.CriticalUp);
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.CriticalDown);
        }

        // 移動速度
        float speed = GetActionSpeedVal(checkFormation);
        // 基準ステータス(0)よりも
        if (speed > 0.0f)
        {
            // 速度増加
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.SpeedUp);
        }
        // 増加していなければ
        else
        {
            // Speed only toggles SpeedUp; a negative sum shows nothing.
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SpeedUp);
        }

        // 各抵抗の値を算出して、抵抗状態を把握
        float allResistDown = AddSkillParam.AllResistDown();
        // Every resist-down value comes from the skill helper and is subtracted below.
        float paralyzeResistDown = AddSkillParam.ParalyzeResistDown();
        float poisonResistDown = AddSkillParam.PoisonResistDown();
        float sparkResistDown = AddSkillParam.SparkResistDown();
        float slowResistDown = AddSkillParam.SlowResistDown();
        float blindResistDown = AddSkillParam.BlindResistDown();
        float skillBanResistDown = AddSkillParam.SkillBanResistDown();
        float mindBanResistDown = AddSkillParam.MindBanResistDown();
        float healResistDown = AddSkillParam.HealBanResistDown();

        // 各抵抗の値(％)
        float allResistPer = this.AllResistRate(false, false, checkFormation) - allResistDown;           // ※各スキル　＋　ユニット陣形　＋　アビリティサブ　＋　全抵抗グレードアップ
        // Each specific resist is its own rate, plus the general rate less the general down value,
        // less its own down value. Example: general 0.1 with no general down, and paralyze 0.2
        // with no paralyze down, give 0.3.
        float paralyzeResistVal = this.ParalyzedResistRate(checkFormation) + allResistPer - paralyzeResistDown;
        float poisonResistVal = this.PoisonResistRate(checkFormation) + allResistPer - poisonResistDown;
        float sparkResistVal = this.SparkResistRate(checkFormation) + allResistPer - sparkResistDown;
        float slowResistVal = this.SlowResistRate(checkFormation) + allResistPer - slowResistDown;
        float blindResistVal = this.BlindResistRate(checkFormation) + allResistPer - blindResistDown;
        float skillBanResistVal = this.SkillBanResistRate(checkFormation) + allResistPer - skillBanResistDown;
        float mindBanResistVal = this.MindBanResistRate(checkFormation) + allResistPer - mindBanResistDown;
        float healBanResistVal = this.HealBanResistRate() + allResistPer - healResistDown;
        // 全状態異常に耐性があるなら
        if (paralyzeResistVal > 0.0f && poisonResistVal > 0.0f && sparkResistVal > 0.0f
            && slowResistVal > 0.0f && blindResistVal > 0.0f && skillBanResistVal > 0.0f
            && mindBanResistVal > 0.0f && healBanResistVal > 0.0f)
        {
            // 抵抗強化なら
            if (allResistDown <= 0.0f)
            {
                // ALLのアイコンを赤で表示
                cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.AllResist);
                // When all eight resists are above 0, one all-resist icon is shown. It is
                // AllResist if the general down value is 0 or less, and AllResistDown otherwise.
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.AllResistDown);
            }
            else
            {
                // ALLのアイコンを青で表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.AllResist);
                cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.AllResistDown);
            }
            
            // 各状態異常のアイコン強さを全て消しておく
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.ParalyzeResistL);
            // The listed per-status strength icons are cleared so they do not show alongside the
            // all-resist icon.
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.PoisonResistL);
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SlowResistL);
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.BlindResistL);
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SkillBanResistL);
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.MindBanResistL);
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.ParalyzeResistS);
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.PoisonResistS);
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SlowResistS);
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.BlindResistS);
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SkillBanResistS);
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.MindBanResistS);
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.HealBanResist);

            
            // 各状態異常のアイコン色を状態で出し分ける
            // 麻痺
            if (paralyzeResistDown > 0.0f)
            {
                // Each down icon follows its own down value, even while the all-resist icon is
                // shown.
                cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.ParalyzeResistDown);
            }
            else
            {
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.ParalyzeResistDown);
            }
            // 毒
            if (poisonResistDown > 0.0f)
            {
                cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.PoisonResistDown);
            }
            else
            {
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.PoisonResistDown);
            }
            // 炎上
            if (sparkResistDown > 0.0f)
            {
                cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.SparkResistDown);
            }
            else
            {
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SparkResistDown);
            }
            // スロウ
            if (slowResistDown > 0.0f)
            {
                cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.SlowResistDown);
            }
            else
            {
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SlowResistDown);
            }
            // 盲目
            if (blindResistDown > 0.0f)
            {
                cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.BlindResistDown);
            }
            else
            {
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.BlindResistDown);
            }
            // スキル封印
            if (skillBanResistDown > 0.0f)
            {
                cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.SkillBanResistDown);
            }
            else
            {
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SkillBanResistDown);
            }
            // マインド封印
            if (mindBanResistDown > 0.0f)
            {
                cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.MindBanResistDown);
            }
            else
            {
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.MindBanResistDown);
            }
            // 回復封印
            if (healResistDown > 0.0f)
            {
                cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.HealBanResistDown);
            }
            else
            {
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.HealBanResistDown);
            }
        }
        else
        {
            // ALLのアイコンを非表示
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.AllResist);

            // Three tiers: a value of 1.0 or more shows the L icon; a value above 0 shows the Down
            // icon if a down value is active and the S icon if not; otherwise all three are
            // cleared. Example: 0.4 with no down shows S, 0.4 with down 0.2 shows Down, and 1.2
            // shows L even with a down value.
            if (paralyzeResistVal >= 1.0f)
            {
                // 各状態異常のアイコンを[＋]で表示
                cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.ParalyzeResistL);
                // 各状態異常のアイコンを非表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.ParalyzeResistS);
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.ParalyzeResistDown);
            }
            else if (paralyzeResistVal > 0.0f)
            {
                // 各状態異常のアイコンを非表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.ParalyzeResistL);
                if (paralyzeResistDown > 0.0f)
                {
                    // 各状態異常のアイコンを非表示
                    cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.ParalyzeResistS);
                    // 各状態異常のアイコンを[＋]で表示
                    cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.ParalyzeResistDown);
                }
                else
                {
                    // 各状態異常のアイコンを[＋]で表示
                    cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.ParalyzeResistS);
                    // 各状態異常のアイコンを非表示
                    cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.ParalyzeResistDown);
                }
            }
            else
            {
                // 各状態異常のアイコンを非表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.ParalyzeResistL);
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.ParalyzeResistS);
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.ParalyzeResistDown);
            }
            // Poison uses the same three tiers as paralyze.
            if (poisonResistVal >= 1.0f)
            {
                // 各状態異常のアイコンを[＋]で表示
                cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.PoisonResistL);
                // 各状態異常のアイコンを非表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.PoisonResistS);
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.PoisonResistDown);
            }
            else if (poisonResistVal > 0.0f)
            {
                // 各状態異常のアイコンを非表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.PoisonResistL);
                if (poisonResistDown > 0.0f)
                {
                    // 各状態異常のアイコンを非表示
                    cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.PoisonResistS);
                    // 各状態異常のアイコンを[＋]で表示
                    cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.PoisonResistDown);
                }
                else
                {
                    // 各状態異常のアイコンを[＋]で表示
                    cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.PoisonResistS);
                    // 各状態異常のアイコンを非表示
                    cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.PoisonResistDown);
                }
            }
            else
            {
                // 各状態異常のアイコンを非表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.PoisonResistL);
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.PoisonResistS);
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.PoisonResistDown);
            }
            // Spark uses the same three tiers.
            if (sparkResistVal >= 1.0f)
            {
                // 各状態異常のアイコンを[＋]で表示
                cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.SparkResistL);
                // 各状態異常のアイコンを非表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SparkResistS);
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SparkResistDown);
            }
            else if (sparkResistVal > 0.0f)
            {
                // 各状態異常のアイコンを非表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SparkResistL);
                if (sparkResistDown > 0.0f)
                {
                    cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SparkResistS);
                    // 各状態異常のアイコンを[＋]で表示
                    cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.SparkResistDown);
                }
                else
                {
                    // 各状態異常のアイコンを[＋]で表示
                    cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.SparkResistS);
                    // 各状態異常のアイコンを非表示
                    cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SparkResistDown);
                }
            }
            else
            {
                // 各状態異常のアイコンを非表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SparkResistL);
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SparkResistS);
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SparkResistDown);
            }
            // Slow uses the same three tiers.
            if (slowResistVal >= 1.0f)
            {
                // 各状態異常のアイコンを[＋]で表示
                cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.SlowResistL);
                // 各状態異常のアイコンを非表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SlowResistS);
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SlowResistDown);
            }
            else if (slowResistVal > 0.0f)
            {
                // 各状態異常のアイコンを非表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SlowResistL);
                if (slowResistDown > 0.0f)
                {
                    // 各状態異常のアイコンを非表示
                    cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SlowResistS);
                    // 各状態異常のアイコンを[＋]で表示
                    cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.SlowResistDown);
                }
                else
                {
                    // 各状態異常のアイコンを[＋]で表示
                    cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.SlowResistS);
                    // 各状態異常のアイコンを非表示
                    cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SlowResistDown);
                }
            }
            else
            {
                // 各状態異常のアイコンを非表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SlowResistL);
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SlowResistS);
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SlowResistDown);
            }
            // Blind uses the same three tiers.
            if (blindResistVal >= 1.0f)
            {
                // 各状態異常のアイコンを[＋]で表示
                cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.BlindResistL);
                // 各状態異常のアイコンを非表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.BlindResistS);
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.BlindResistDown);
            }
            else if (blindResistVal > 0.0f)
            {
                // 各状態異常のアイコンを非表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.BlindResistL);
                if (blindResistDown > 0.0f)
                {
                    // 各状態異常のアイコンを非表示
                    cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.BlindResistS);
                    // 各状態異常のアイコンを[＋]で表示
                    cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.BlindResistDown);
                }
                else
                {
                    // 各状態異常のアイコンを[＋]で表示
                    cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.BlindResistS);
                    // 各状態異常のアイコンを非表示
                    cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.BlindResistDown);
                }
            }
            else
            {
                // 各状態異常のアイコンを非表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.BlindResistL);
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.BlindResistS);
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.BlindResistDown);
            }
            // Skill ban uses the same three tiers.
            if (skillBanResistVal >= 1.0f)
            {
                // 各状態異常のアイコンを[＋]で表示
                cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.SkillBanResistL);
                // 各状態異常のアイコンを非表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SkillBanResistS);
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SkillBanResistDown);
            }
            else if (skillBanResistVal > 0.0f)
            {
                // 各状態異常のアイコンを非表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SkillBanResistL);
                if (skillBanResistDown > 0.0f)
                {
                    // 各状態異常のアイコンを非表示
                    cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SkillBanResistS);
                    // 各状態異常のアイコンを[＋]で表示
                    cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.SkillBanResistDown);
                }
                else
                {
                    // 各状態異常のアイコンを[＋]で表示
                    cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.SkillBanResistS);
                    // 各状態異常のアイコンを非表示
                    cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SkillBanResistDown);
                }
            }
            else
            {
                // 各状態異常のアイコンを非表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SkillBanResistL);
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SkillBanResistS);
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SkillBanResistDown);
            }
            // Mind ban uses the same three tiers.
            if (mindBanResistVal >= 1.0f)
            {
                // 各状態異常のアイコンを[＋]で表示
                cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.MindBanResistL);
                // 各状態異常のアイコンを非表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.MindBanResistS);
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.MindBanResistDown);
            }
            else if (mindBanResistVal > 0.0f)
            {
                // 各状態異常のアイコンを非表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.MindBanResistL);
                if (mindBanResistDown > 0.0f)
                {
                    // 各状態異常のアイコンを非表示
                    cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.MindBanResistS);
                    // 各状態異常のアイコンを[＋]で表示
                    cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.MindBanResistDown);
                }
                else
                {
                    // 各状態異常のアイコンを[＋]で表示
                    cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.MindBanResistS);
                    // 各状態異常のアイコンを非表示
                    cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.MindBanResistDown);
                }
            }
            else
            {
                // 各状態異常のアイコンを非表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.MindBanResistL);
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.MindBanResistS);
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.MindBanResistDown);
            }
            // Heal ban has no L tier. Any positive value shows either the plain icon or the Down
            // icon, depending on its down value.
            if (healBanResistVal > 0.0f)
            {
                if (healResistDown > 0.0f)
                {
                    // 各状態異常のアイコンを非表示
                    cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.HealBanResist);
                    // 各状態異常のアイコンを[＋]で表示
                    cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.HealBanResistDown);
                }
                else
                {
                    // 各状態異常のアイコンを[＋]で表示
                    cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.HealBanResist);
                    // 各状態異常のアイコンを非表示
                    cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.HealBanResistDown);
                }
            }
            else
            {
                // 各状態異常のアイコンを非表示
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.HealBanResist);
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.HealBanResistDown);
            }
        }

        // 麻痺
        if (cb.pvpCharaAction.StatusEffect.IsParalyzed)
        {
            // From here, icons mirror the statuses currently on the character rather than resist
            // figures.
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.Paralyze);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.Paralyze);
        }

        // 毒
        int subVal = cb.pvpCharaAction.StatusEffect.PoisonNum - cb.pvpCharaAction.StatusEffect.GetPoisonIconNum();
        // The icon count is synced to the stack count. Example: 3 poison stacks with 1 icon give
        // subVal 2, so two icons are added; 1 stack with 3 icons removes two.
        if (subVal > 0)
        {
            for (int i = 0; i < Mathf.Abs(subVal); ++i)
            {
                cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.Poison, true);
            }
        }
        else if (subVal < 0)
        {
            for (int i = 0; i < Mathf.Abs(subVal); ++i)
            {
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.Poison);
            }
        }

        // 炎上
        subVal = cb.pvpCharaAction.StatusEffect.SparkNum - cb.pvpCharaAction.StatusEffect.GetSparkIconNum();
        // Spark icons are synced to SparkNum in the same way.
        if (subVal > 0)
        {
            for (int i = 0; i < Mathf.Abs(subVal); ++i)
            {
                cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.Spark, true);
            }
        }
        else if (subVal < 0)
        {
            for (int i = 0; i < Mathf.Abs(subVal); ++i)
            {
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.Spark);
            }
        }

        // スロウ
        if (cb.pvpCharaAction.StatusEffect.SlowRate > 0)
        {
            // Slow shows whenever SlowRate is positive.
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.Slow);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.Slow);
        }

        // 盲目
        if (cb.pvpCharaAction.StatusEffect.IsBlind)
        {
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.Blind);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.Blind);
        }

        // スキル封印
        if (cb.pvpCharaAction.StatusEffect.IsSkillBan)
        {
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.SkillBan);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.SkillBan);
        }

        // マインド封印
        if (cb.pvpCharaAction.StatusEffect.IsMindBan)
        {
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.MindBan);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.MindBan);
        }

        // 回復封印
        if (cb.pvpCharaAction.StatusEffect.IsHealBan)
        {
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.HealBan);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.HealBan);
        }

        // ダメージカット
        if (this.GetDamageCutPer(false, false) < 1f)
        {
            // Both flags are false, so the size correction is left out and delCount is passed as
            // false. Only the mind cut can bring the value below 1.
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.DamageCut);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.DamageCut);
        }

        // 強制回避
        if (ForceAvoid(false))
        {
            // ForceAvoid is called with false, so its helpers are asked with delCount false.
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.ForceAvoid);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.ForceAvoid);
        }

        // 強制命中
        if (addMindParam.IsMindExecForceHit(false) || addAbilityParam.IsExecForceHit() || addFormationParam.IsExecForceHit())
        {
            // This repeats ForceHit's three checks but passes false to the mind check, where
            // ForceHit passes true.
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.ForceHit);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.ForceHit);
        }

        // 回避無効
        if (this.GuardRate(false, checkFormation) > 0.0f)
        {
            // Guard rate is checked without parts and formation.
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.GuardRateUp);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.GuardRateUp);
        }

        // 挑発
        if (cb.pvpCharaAction.StatusEffect.ProvokeChara != null)
        {
            // Provoke shows whenever a provoking character is set.
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.Provoke);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.Provoke);
        }

        // ダメージ増加
        if (this.GetDamageAddPer() > 1f)
        {
            // DamageUp shows when the mind attack-damage term is positive.
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.DamageUp);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.DamageUp);
        }

        // バリア
        if (AddAbilityParam.BarrierData != null || AddFormationParam.BarrierData != null)
        {
            // The barrier icon needs barrier data on the ability or formation helper, and also
            // needs the skill helper to report no barrier break.
            if (!AddSkillParam.BarrierBreak())
            {
                cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.Barrier);
            }
            else
            {
                cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.Barrier);
            }
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.Barrier);
        }

        // バリアを表示している時以外切る
        cb.pvpCharaAction.MotionEvent.BarrierDisp(!AddSkillParam.BarrierBreak());

        // HP上昇

        int hpVal = 0;
        // Adds hpUpVal only from ability entries whose conditionID is 1; all other entries are
        // skipped.
        foreach (PVPAdditionAbilityParam.PVPAbilityParam abi in AddAbilityParam.AbilityParam)
        {
            if (abi.conditionID != 1)
            {
                continue;
            }
            hpVal += abi.hpUpVal;
        }

        // Skipped here because checkFormation is false.
        if (checkFormation)
        {
            foreach (PVPAdditionAbilityParam.PVPAbilityParam abi in AddFormationParam.AbilityParam)
            {
                if (abi.conditionID != 1)
                {
                    continue;
                }
                hpVal += abi.hpUpVal;
            }
        }

        // HpUp shows for any positive total.
        if (hpVal > 0)
        {
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.HpUp);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.HpUp);
        }

        // ガード無効
        if (addSkillParam.GetGuardVoid())
        {
            // The guard void, shadow-clone void, defence void and barrier void icons read only the
            // skill helper.
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.GuardVoid);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.GuardVoid);
        }

        // 分身無効
        if (addSkillParam.GetShadowCloningVoid())
        {
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.ShadowCloningVoid);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.ShadowCloningVoid);
        }

        // 防御無視
        if (addSkillParam.GetDefVoid() > 0f)
        {
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.DefVoid);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.DefVoid);
        }

        // バリア無効
        if (addSkillParam.GetBarrierVoid())
        {
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.BarrierVoid);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.BarrierVoid);
        }

        // 移動ゲージ
        if (cb.pvpCharaAction.Param.MoveGaugeResistRate() > 0)
        {
            // A yellow gauge marks a positive move-gauge resist and a green gauge marks none. Both
            // are skipped when there is no status gauge.
            if (cb._statusGauge != null)
            {
                cb._statusGauge.SetPVPMoveGaugeColor(StatusGaugeBase.PVPMoveGaugeColor.YELLOW);
            }
        }
        else
        {
            if (cb._statusGauge != null)
            {
                cb._statusGauge.SetPVPMoveGaugeColor(StatusGaugeBase.PVPMoveGaugeColor.GREEN);
            }
        }
        // 根性
        int isActGuts = AddAbilityParam.CheckGuts(cb._battleParamInfo.hp, false);
        // Guts checks are summed as ints against the current hp, with false as the second
        // argument. Any positive total shows the Guts icon. The formation part is skipped here
        // because checkFormation is false.
        if (checkFormation)
        {
            isActGuts += AddFormationParam.CheckGuts(cb._battleParamInfo.hp, false);
        }
        if (isActGuts > 0)
        {
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.Guts);
        }
        else
        {
            cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.Guts);
        }
    }


    /// <summary>
    /// Maps the two flags to one of four codes: skill critical, skill, normal-attack critical and
    /// normal attack. Every trigger method except DropMana passes the result to the helpers.
    /// </summary>
    private int GetActiveAbilityType(bool isSkill, bool isCritical)
    {
        int type;
        if (isSkill)
        {
            if (isCritical)
            {
                // スキルクリティカル時
                type = 85;
            }
            else
            {
                // スキル時
                type = 84;
            }
        }
        else
        {
            if (isCritical)
            {
                // 通常攻撃クリティカル時
                type = 83;
            }
            else
            {
                // 通常攻撃時
                type = 82;
            }
        }
        return type;
    }

    /// <summary>
    /// Same mapping as GetActiveAbilityType, except that for a normal attack a positive ability
    /// replaces both the critical and non-critical codes. For skills the ability argument is
    /// ignored.
    /// </summary>
    private int GetDropManaAbilityType(bool isSkill, bool isCritical, int ability)
    {
        int type;
        if (isSkill)
        {
            if (isCritical)
            {
                type = 85;
            }
            else
            {
                type = 84;
            }
        }
        else
        {
            if (ability > 0)
            {
                type = ability;
            }
            else if (isCritical)
            {
                type = 83;
            }
            else
            {
                type = 82;
            }
        }
        return type;
    }
}
