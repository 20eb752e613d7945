/*
 * Tracks the passive and conditional abilities of one PVP character and turns them into stat
 * modifiers, status effects, a barrier, invisibility, mana drops, guts and follow-up attacks.
 * Abilities enter in two ways. ExecResistAbility copies the character's ability lists into
 * abilityParam or spreads converted abilities to allies. AddParam snapshots a timed boost into
 * addParamList. ExecAbility must run after loading: it builds condList, the set of condition IDs
 * that most Exec and query methods check first, then runs the start-of-battle activations and
 * ExecUpdate. After that, ExecUpdate re-evaluates HP- and status-driven entries, AbilityEndCheck
 * expires entries by turn, and the Get and Calc methods sum over both lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Battle;
using static Battle.UI.StatusMessage;
using Battle.UI;

/// <summary>
/// State is per character: cb is the owner, abilityParam holds long-lived entries switched by
/// isActive, addParamList holds timed snapshots that always count, and condList gates lookups by
/// condition ID.
/// </summary>
public class PVPAdditionAbilityParam
{
    /// <summary>
    /// AbilityParam with per-battle state added. AbilityEndCheck never expires an entry whose
    /// isAllways is true, and the creators in this class set it when PVPSupportTime is 0. useTurn
    /// is the owner's turn at activation and is the base of the expiry difference.
    /// </summary>
    public class PVPAbilityParam : AbilityParam
    {
        public bool isAllways;
        public int useTurn;

        public PVPAbilityParam(AbilityParam ap)
            : base(ap)
        {
            isAllways = false;
            useTurn = 0;
        }
    }

    /// <summary>
    /// A timed stat change captured when AddParam runs. The fields are floats and ints, so later
    /// edits to the source entry leave the snapshot unchanged. supportTime and useTurn drive its
    /// removal in AbilityEndCheck, and absoluteAvoid is counted down by IsExecForceAvoid.
    /// </summary>
    public class AddParamData
    {
        public float atkUpVal;
        public float atkUpPer;

        public float atkDownVal;
        public float atkDownPer;

        public float defUpVal;
        public float defUpPer;

        public float defDownVal;
        public float defDownPer;

        public float avoidUpVal;
        public float avoidDownVal;

        public float moveSpeedUpVal;
        public float moveSpeedDownVal;

        public float hitUpVal;
        public float hitDownVal;

        public float criticalUpVal;
        public float criticalDownVal;

        public float criticalDamageUpVal;
        public float criticalDamageDownVal;

        public float abnormalRate;

        public float supportTime;

        public int absoluteAvoid;
        public int absoluteHit;

        public int useTurn;

        public AddParamData(PVPAbilityParam param, int turn)
        {
            atkUpVal = param.atkUpVal;
            atkUpPer = param.atkUpPer;

            atkDownVal = param.atkDownVal;
            atkDownPer = param.atkDownPer;

            defUpVal = param.defUpVal;
            defUpPer = param.defUpPer;

            defDownVal = param.defDownVal;
            defDownPer = param.defDownPer;

            avoidUpVal = param.avoidUpVal;
            avoidDownVal = param.avoidDownVal;

            // The up value is read from the source's moveSpeedVal field, which GetMoveSpeedVal
            // also reads for ability entries.
            moveSpeedUpVal = param.moveSpeedVal;
            moveSpeedDownVal = param.moveSpeedDownVal;

            hitUpVal = param.hitUpVal;
            hitDownVal = param.hitDownVal;

            criticalUpVal = param.criticalUpVal;
            criticalDownVal = param.criticalDownVal;

            // Both critical-damage fields are filled from the source's Per fields, so
            // GetCritlcalDamangeVal adds the same kind of value from both lists.
            criticalDamageUpVal = param.criticalDamageUpPer;
            criticalDamageDownVal = param.criticalDamageDownPer;

            abnormalRate = param.abnormalRate;

            // PVPSupportTime becomes the snapshot's lifetime in turns; a value of 0 or less means
            // AbilityEndCheck never removes it.
            supportTime = param.PVPSupportTime;

            absoluteAvoid = param.absoluteAvoid;
            absoluteHit = param.absoluteHit;

            useTurn = turn;
        }

        /// <summary>
        /// True when any stat field is outside the IsBattleNearZero tolerance. supportTime, the
        /// absolute avoid and hit counts and useTurn are not checked. Every test runs, with no
        /// early exit. CheckGutsActive uses the result to decide whether an entry is applied as a
        /// stat boost or as restate and mana effects.
        /// </summary>
        public bool AnyChanged()
        {
            bool flag = false;

            if (!Constants.IsBattleNearZero(atkUpVal))
                flag = true;
            if (!Constants.IsBattleNearZero(atkUpPer))
                flag = true;

            if (!Constants.IsBattleNearZero(atkDownVal))
                flag = true;
            if (!Constants.IsBattleNearZero(atkDownPer))
                flag = true;

            if (!Constants.IsBattleNearZero(defUpVal))
                flag = true;
            if (!Constants.IsBattleNearZero(defUpPer))
                flag = true;

            if (!Constants.IsBattleNearZero(defDownVal))
                flag = true;
            if (!Constants.IsBattleNearZero(defDownPer))
                flag = true;

            if (!Constants.IsBattleNearZero(avoidUpVal))
                flag = true;
            if (!Constants.IsBattleNearZero(avoidDownVal))
                flag = true;

            if (!Constants.IsBattleNearZero(moveSpeedUpVal))
                flag = true;
            if (!Constants.IsBattleNearZero(moveSpeedDownVal))
                flag = true;

            if (!Constants.IsBattleNearZero(hitUpVal))
                flag = true;
            if (!Constants.IsBattleNearZero(hitDownVal))
                flag = true;

            if (!Constants.IsBattleNearZero(criticalUpVal))
                flag = true;
            if (!Constants.IsBattleNearZero(criticalDownVal))
                flag = true;

            if (!Constants.IsBattleNearZero(criticalDamageUpVal))
                flag = true;
            if (!Constants.IsBattleNearZero(criticalDamageDownVal))
                flag = true;

            if (!Constants.IsBattleNearZero(abnormalRate))
                flag = true;

            return flag;
        }
    }

    /// <summary>
    /// Barrier settings copied from the activating entry. The single barrierData slot holds one of
    /// these, and CheckBarrier and UnBreakableBarrier read it.
    /// </summary>
    public class BarrierDataInfo
    {
        public eBarrierActiveType activeType;
        public eBarrierType type;
        public float damagePer;
        public float damageVal;
        public bool unBreakable;
        public string name;

        public BarrierDataInfo(PVPAbilityParam param)
        {
            activeType = param.barrierActiveType;
            type = param.barrierType;
            damagePer = param.barrierDamagePer;
            damageVal = param.barrierDamageVal;
            name = param.dispName;
            unBreakable = param.barrierUnbreakable;
        }
    }

    /// <summary>
    /// Records which stat increases the character already has from its own unit skills and arena
    /// extra abilities. ExecParamUpSpecialAbilityNull skips a condition-126 entry that would raise
    /// a stat flagged here.
    /// </summary>
    public class AbilityEffectFlag
    {
        public bool atkUpPer;
        public bool atkUpVal;
        public bool defUpPer;
        public bool defUpVal;
        public bool moveSpeedUp;
        public bool hitUp;
        public bool avoidUp;
        public bool criticalUp;
        public bool criticalDamageUp;
        public bool addGuardRate;
        public bool changeGuardRate;

        /// <summary>
        /// Ships keep all flags false. Otherwise the four unit skill IDs are scanned, then the four
        /// arena abilities. A missing unit record stops before either set is scanned; a missing
        /// arena record stops after the unit skills.
        /// </summary>
        public AbilityEffectFlag(CharaBehavior cb)
        {
            ClearFlag();

            if (cb._battleParamInfo.moveType == MOVE_TYPE.SHIP)
            {
                return;
            }

            var ubd = DataContext.GetUnitBaseData(cb._battleParamInfo.cid);
            if (ubd == null)
                return;

            SetParamFlag(ubd.skl_u1);
            SetParamFlag(ubd.skl_u2);
            SetParamFlag(ubd.skl_u3);
            SetParamFlag(ubd.skl_u4);

            var pubd = DataContext.GetArenaUnitParam(cb._battleParamInfo.cid);
            if (pubd == null)
                return;

            SetParamFlag(pubd.ex_ability_1);
            SetParamFlag(pubd.ex_ability_2);
            SetParamFlag(pubd.ex_ability_3);
            SetParamFlag(pubd.ex_ability_4);
        }

        /// <summary>
        /// The argument is not read. Every flag is set to true, so any condition-126 entry with a
        /// positive value in a checked stat is skipped.
        /// </summary>
        public AbilityEffectFlag(bool isShip)
        {
            ClearFlag();

            atkUpVal = true;
            atkUpPer = true;
            defUpVal = true;
            defUpPer = true;
            moveSpeedUp = true;
            hitUp = true;
            avoidUp = true;
            criticalUp = true;
            criticalDamageUp = true;
            addGuardRate = true;
            changeGuardRate = true;
        }

        private void ClearFlag()
        {
            atkUpVal = false;
            atkUpPer = false;

            defUpVal = false;
            defUpPer = false;

            moveSpeedUp = false;
            hitUp = false;
            avoidUp = false;

            criticalUp = false;
            criticalDamageUp = false;

            addGuardRate = false;
            changeGuardRate = false;
        }

        /// <summary>
        /// IDs of zero or less, and IDs with no arena skill data, are ignored. Otherwise each of
        /// the ten type/value pairs is passed to SetFlag.
        /// </summary>
        public void SetParamFlag(int abilityID)
        {
            if (abilityID <= 0)
                return;

            var skbd = DataContext.GetSkillUnitArenaBaseData(abilityID);

            if (skbd == null)
                return;

            SetFlag(skbd.prm1_type, skbd.prm1_val);
            SetFlag(skbd.prm2_type, skbd.prm2_val);
            SetFlag(skbd.prm3_type, skbd.prm3_val);
            SetFlag(skbd.prm4_type, skbd.prm4_val);
            SetFlag(skbd.prm5_type, skbd.prm5_val);
            SetFlag(skbd.prm6_type, skbd.prm6_val);
            SetFlag(skbd.prm7_type, skbd.prm7_val);
            SetFlag(skbd.prm8_type, skbd.prm8_val);
            SetFlag(skbd.prm9_type, skbd.prm9_val);
            SetFlag(skbd.prm10_type, skbd.prm10_val);
        }

        /// <summary>
        /// Maps a parameter type code to its flag as the cases show; type 0 and unlisted codes
        /// change nothing. Each case writes only while its flag is false, so a flag turned on by a
        /// positive value stays on. A later pair of the same type with a zero or negative value
        /// cannot clear it.
        /// </summary>
        private void SetFlag(int t, float v)
        {
            if (t == 0)
                return;

            switch (t)
            {
                case 1:
                    if (atkUpVal == false)
                        atkUpVal = v > 0;
                    break;
                case 12:
                    if (atkUpPer == false)
                        atkUpPer = v > 0;
                    break;

                case 2:
                    if (defUpVal == false)
                        defUpVal = v > 0;
                    break;
                case 13:
                    if (defUpPer == false)
                        defUpPer = v > 0;
                    break;

                case 6:
                    if (moveSpeedUp == false)
                        moveSpeedUp = v > 0;
                    break;

                case 60:
                    if (hitUp == false)
                        hitUp = v > 0;
                    break;
                case 62:
                    if (avoidUp == false)
                        avoidUp = v > 0;
                    break;

                case 7:
                    if (criticalUp == false)
                        criticalUp = v > 0;
                    break;
                case 81:
                    if (criticalDamageUp == false)
                        criticalDamageUp = v > 0;
                    break;

                case 94:
                    if (addGuardRate == false)
                        addGuardRate = v > 0;
                    break;
                case 85:
                    if (changeGuardRate == false)
                        changeGuardRate = v > 0;
                    break;
            }
        }
    }

    /// <summary>
    /// The owning character. Turns, status effects, HP, mana and the UI are all reached through it.
    /// </summary>
    protected CharaBehavior cb;

    /// <summary>
    /// Built once in the constructor by CreateAbilityEffectFlag and read by
    /// ExecParamUpSpecialAbilityNull.
    /// </summary>
    protected AbilityEffectFlag abilityFlag;

    /// <summary>
    /// Shared by every invisibility entry. It is set and cleared together with the material's
    /// SetInvisible call, and also cleared when a condition-33 entry expires in AbilityEndCheck.
    /// </summary>
    private bool isInvisible = false;
    /// <summary>
    /// One barrier slot. The latest activation replaces it, and any deactivation or expiry nulls
    /// it, even while another barrier entry is still active.
    /// </summary>
    private BarrierDataInfo barrierData = null;

    /// <summary>
    /// Results of the latest CheckGutsActive rolls. CheckGuts resets both to false at the start of
    /// every call, so they describe only the most recent guts check.
    /// </summary>
    private bool guts_active_restate_abnormal_enable = false;
    private bool guts_active_restate_debuff_enable = false;

    /// <summary>
    /// Long-lived ability entries. isActive on each entry decides whether the Get methods count it,
    /// though several queries below ignore isActive.
    /// </summary>
    private List<PVPAbilityParam> abilityParam = new List<PVPAbilityParam>();

    /// <summary>
    /// Timed boosts added by AddParam. Every entry counts in the Get methods until AbilityEndCheck
    /// or IsExecForceAvoid removes it.
    /// </summary>
    private List<AddParamData> addParamList = new List<AddParamData>();

    /// <summary>
    /// Condition IDs present in abilityParam when ExecAbility last ran. Most methods return early
    /// when their ID is absent, so entries added later are invisible to them until ExecAbility runs
    /// again.
    /// </summary>
    private HashSet<int> condList = new HashSet<int>();

    /// <summary>
    /// cb is stored before CreateAbilityEffectFlag runs, because the flag constructor reads it.
    /// That method is virtual and called from here, so an override runs before a derived class's
    /// constructor body.
    /// </summary>
    public PVPAdditionAbilityParam(CharaBehavior cb)
    {
        this.cb = cb;

        isInvisible = false;
        barrierData = null;

        abilityParam.Clear();
        addParamList.Clear();

        condList.Clear();

        CreateAbilityEffectFlag();
    }

    public bool IsInvisible
    {
        get
        {
            return isInvisible;
        }
    }

    public BarrierDataInfo BarrierData
    {
        get
        {
            return barrierData;
        }
    }

    public List<PVPAbilityParam> AbilityParam
    {
        get
        {
            return abilityParam;
        }
    }

    public AbilityEffectFlag AbilityFlag
    {
        get
        {
            return abilityFlag;
        }
    }

    public bool IsGutsActiveReStateAbnormalEnable
    {
        get
        {
            return guts_active_restate_abnormal_enable;
        }
    }

    public bool IsGutsActiveReStateDebuffEnable
    {
        get
        {
            return guts_active_restate_debuff_enable;
        }
    }

    /// <summary>
    /// Default flag source: the character's own unit and arena skills. The ship-only constructor is
    /// an alternative that an override can use.
    /// </summary>
    protected virtual void CreateAbilityEffectFlag()
    {
        abilityFlag = new AbilityEffectFlag(cb);
    }

    /// <summary>
    /// Ships are ignored. The entry is snapshotted with the owner's current turn, so
    /// AbilityEndCheck can drop it after supportTime turns, and AddParamEffect then shows the
    /// matching buff and debuff effects. Passing the same entry twice adds two snapshots, and both
    /// count.
    /// </summary>
    public void AddParam(PVPAbilityParam param)
    {
        if (cb._battleParamInfo.moveType == MOVE_TYPE.SHIP)
        {
            return;
        }

        // The snapshot is taken now; later changes to param do not reach the stats already added.
        addParamList.Add(new AddParamData(param, cb.pvpCharaAction.Param.Turn));

        // 一時的なキャラ強化
        AddParamEffect(param);
    }

    /// <summary>
    /// Ships are ignored. condList is not updated here, so condition-gated methods see a new ID
    /// only after ExecAbility rebuilds the set.
    /// </summary>
    public void AddAbilityData(PVPAbilityParam param)
    {
        if (cb._battleParamInfo.moveType == MOVE_TYPE.SHIP)
        {
            return;
        }

        abilityParam.Add(param);
    }

    /// <summary>
    /// Turn-based expiry. A condition-95 entry uses conditionInt as a countdown: each call while it
    /// is active decrements the value permanently, and the entry switches off at 0 or below. Other
    /// entries expire only if they are active, not isAllways, and turn-based per IsTurnAbility,
    /// once the turns since useTurn reach PVPSupportTime. For example, useTurn 3, PVPSupportTime 2
    /// and turn 5 give a difference of 2, so the entry deactivates.
    /// </summary>
    public void AbilityEndCheck()
    {
        foreach (var param in abilityParam)
        {
            if (param.conditionID == 95)
            {
                if (param.isActive)
                {
                    param.conditionInt--;
                    if (param.conditionInt <= 0)
                    {
                        param.isActive = false;
                    }
                }

                continue;
            }

            if (!param.isActive)
                continue;

            if (param.isAllways)
                continue;

            if (IsTurnAbility(param.conditionID) == false)
                continue;

            int turnDiff = cb.pvpCharaAction.Param.Turn - param.useTurn;

            if (turnDiff >= param.PVPSupportTime)
            {
                param.isActive = false;

                // Expiry of these IDs also undoes their side state: invisibility and the material
                // for 33, the barrier slot for 63, and for 146 the position icon and keep effect
                // when no other 146 entry stays active.
                if (param.conditionID == 33)
                {
                    isInvisible = false;
                    cb._charaMat.SetInvisible(false, false);
                }
                else if (param.conditionID == 63)
                {
                    barrierData = null;
                }
                else if (param.conditionID == 146)
                {
                    RemoveParamUpPosition(param);
                }
            }
        }

        // Snapshots with supportTime 0 or less never expire here. Expired ones are collected first
        // and removed afterwards, because removing from addParamList inside its foreach would
        // throw.
        var removeParam = new List<AddParamData>();

        foreach (var param in addParamList)
        {
            if (param.supportTime <= 0)
                continue;

            int turnDiff = cb.pvpCharaAction.Param.Turn - param.useTurn;

            if (turnDiff >= param.supportTime)
            {
                removeParam.Add(param);
            }
        }

        foreach (var param in removeParam)
        {
            addParamList.Remove(param);
        }
    }

    /// <summary>
    /// Returns early when abilityList is missing or empty, so designatedList is then not processed
    /// either. Both lists are passed as the live objects, and ExecResistAbilityList removes entries
    /// from them.
    /// </summary>
    public virtual void ExecResistAbility()
    {
        if (cb._battleParamInfo.abilityData == null)
            return;

        if (cb._battleParamInfo.abilityData.abilityList.Count == 0)
            return;

        var list = cb._battleParamInfo.abilityData.abilityList;

        ExecResistAbilityList(list);

        var otherList = cb._battleParamInfo.abilityData.designatedList;

        ExecResistAbilityList(otherList);
    }

    /// <summary>
    /// Walks backwards so that removing the current item does not shift the items still to visit.
    /// Each entry takes one of three paths. ExecParamSet can consume it at once. With no conversion
    /// ID it is kept on this character as a new PVPAbilityParam. Otherwise it is rewritten to its
    /// converted ID, spread through AddAbility and removed. Entries that already have anotherChara
    /// are left in the list after the ExecParamSet check.
    /// </summary>
    protected void ExecResistAbilityList(List<AbilityParam> apParam)
    {
        for (int i = apParam.Count - 1; i >= 0; i--)
        {
            //targetにすぐ使うスキル
            if (ExecParamSet(apParam[i], cb) == true)
            {
                // Consumed entries are taken out of the caller's list, so a later pass over the
                // same list will not spawn their mana again.
                apParam.Remove(apParam[i]);
                continue;
            }

            if (apParam[i].anotherChara != null)
                continue;

            //targetのスキルを借りて使うスキル
            var convertID = AbilityManager.GetConvertSkillId(apParam[i].conditionID);

            if (convertID == 0)
            {
                // The stored entry is a separate PVPAbilityParam whose source is this character.
                // isAllways keeps an entry with PVPSupportTime 0 from ever expiring in
                // AbilityEndCheck.
                var pvpParam = new PVPAbilityParam(apParam[i]);
                pvpParam.anotherChara = cb;
                pvpParam.isAllways = pvpParam.PVPSupportTime == 0;

                AddAbilityData(pvpParam);
            }
            else
            {
                // IsOthersSkill is read before conditionID is overwritten, because it is keyed by
                // the original ID. When it is true, AddAbility leaves the owner out.
                var flag = AbilityManager.IsOthersSkill(apParam[i].conditionID);

                apParam[i].conditionID = convertID;

                AddAbility(apParam[i], flag);

                apParam.Remove(apParam[i]);
            }
        }
    }

    /// <summary>
    /// Copies another character's condition-167 entries onto this one, with that character as
    /// anotherChara. Passing cb itself does nothing. Nothing removes duplicates, so repeated calls
    /// for the same character add the entries again. ExecParamUpAllwaysGuardian activates them.
    /// </summary>
    public void ExecParamUpGuardian(CharaBehavior chara)
    {
        if (chara == cb)
            return;

        foreach (var apParam in chara.pvpCharaAction.Param.AddAbilityParam.AbilityParam)
        {
            if (apParam.conditionID != 167)
                continue;

            var pvpParam = new PVPAbilityParam(apParam);
            pvpParam.anotherChara = chara;
            pvpParam.isAllways = pvpParam.PVPSupportTime == 0;

            AddAbilityData(pvpParam);
        }
    }

    /// <summary>
    /// Must follow the loading of abilityParam: condList is filled from the current entries and
    /// then gates almost every other method. condList is a set, so later calls only add new IDs.
    /// ExecGameStart runs last.
    /// </summary>
    public void ExecAbility()
    {
        // cond checkのついで
        foreach (var param in abilityParam)
        {
            condList.Add(param.conditionID);
        }

        ExecGameStart();
    }

    /// <summary>
    /// Start-of-battle activations in a fixed order. The last steps are SetExtraAttackIcon and
    /// ExecUpdate, so HP-dependent entries see the HP already raised by ExecParamUpAllwaysSpecial
    /// and the event bonus. ExecParamUpAllwaysSpecial adds its HP again on every call, while most
    /// other steps skip entries that are already active.
    /// </summary>
    public void ExecGameStart()
    {
        ExecParamUpAllways();
        ExecParamUpAllwaysSpecial();
        ExecParamUpSpecialAbilityNull();
        ExecStartUpGauge();
        ExecParamUpPosition();
        ExecParamSpecificJob(15);
        ExecParamSpecificJob(148);
        ExecParamSpecificTitle(157);
        ExecParamSpecificTitle(160);
        ExecParamUpSpeceficEvent();
        ExecResistUpAllways();
        ExecInvisible();
        ExecBarrier();
        ExecAddGuardRate();
        ExecGuardDamageRate();

        SetExtraAttackIcon();

        ExecUpdate();
    }

    /// <summary>
    /// Re-evaluates HP- and status-dependent entries against the current state. Most steps act only
    /// when that state differs from the entry's isActive, switching effects on or off.
    /// ExecAwakeHpUnder only switches on.
    /// </summary>
    public void ExecUpdate()
    {
        ExecParamHpUpper();
        ExecParamHpUnder();
        ExecResistUpHpUnder();
        ExecInvisibleHpUpper();
        ExecInvisibleHpUnder();
        ExecBarrierHpUnder();
        ExecBarrierHpUpper();
        ExecParamUpAbnormal(50);
        ExecParamUpAbnormal(108);
        ExecParamUpAbnormal(109);
        ExecParamUpAbnormal(110);
        ExecParamUpAbnormal(111);
        ExecAwakeHpUnder();
    }

    /// <summary>
    /// Activates a condition-27 entry once its source character (anotherChara) is dead and cb's job
    /// matches conditionInt under CheckParamUpJobType. Entries without a source, or already active,
    /// are skipped. Nothing here switches the entry off, so it fires at most once until turn expiry
    /// deactivates it.
    /// </summary>
    public void ExecParamUpDead()
    {
        if (!condList.Contains(27))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 27)
            {
                continue;
            }

            if (CheckParamUpJobType(cb, param.conditionInt) == true)
            {
                if (param.isActive)
                    continue;

                if (param.anotherChara == null)
                    continue;

                if (param.anotherChara.IsAlive())
                    continue;

                // Stamping useTurn lets AbilityEndCheck count this entry's lifetime from the turn
                // of the death, not from the start of battle.
                param.useTurn = cb.pvpCharaAction.Param.Turn;
                param.isActive = true;

                AddParamEffect(param);
            }
        }
    }

    /// <summary>
    /// Each call adds one timed snapshot per condition-44 entry until paramAddCounter reaches
    /// paramAddMax. Unlike ExecParamAdd, there is no paramAddMax &gt; 0 test, so a max of 0 makes
    /// the entry add nothing.
    /// </summary>
    public void ExecParamAddKill()
    {
        if (!condList.Contains(44))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 44)
                continue;

            if (param.paramAddCounter >= param.paramAddMax)
                continue;

            param.paramAddCounter++;
            AddParam(param);
        }
    }

    /// <summary>
    /// Counts calls on inactive condition-72 entries and awakens the character when the count
    /// reaches conditionInt; with conditionInt 3, the third call activates. The entry then stays
    /// active. The status gauge message appears only when dispName is set, but the awake status
    /// change happens either way.
    /// </summary>
    public void ExecAwakeAddKill()
    {
        if (!condList.Contains(72))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 72)
                continue;

            if (param.isActive)
                continue;

            param.counter++;

            if (param.counter < param.conditionInt)
            {
                continue;
            }

            param.isActive = true;

            if (param.dispName != null)
            {
                cb._statusGauge.SetResultStatus(eStatusType.AttackUp, eSkillType.None, param.dispName);
            }

            Battle.CharaManager.CharaStatusChange(cb, StatusChangeType.Awake);
        }
    }

    /// <summary>
    /// Same capped rule as ExecParamAddKill, for condition 49; a paramAddMax of 0 again blocks
    /// every addition.
    /// </summary>
    public void ExecParamAddFriendDead()
    {
        if (!condList.Contains(49))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 49)
                continue;

            if (param.paramAddCounter >= param.paramAddMax)
                continue;

            param.paramAddCounter++;
            AddParam(param);
        }
    }

    /// <summary>
    /// Copies one status condition into isActive for entries with the given ID: 50 any abnormal
    /// state, 108 paralysis, 109 poison, 110 blind, and 111 a positive slow rate. An ID outside the
    /// switch leaves abnormalFlag false and switches its entries off.
    /// </summary>
    public void ExecParamUpAbnormal(int ability)
    {
        if (!condList.Contains(ability))
            return;

        bool abnormalFlag = false;

        switch (ability)
        {
            case 50:
                abnormalFlag = cb.pvpCharaAction.StatusEffect.IsAbnormalStatus;
                break;
            case 108:
                abnormalFlag = cb.pvpCharaAction.StatusEffect.IsParalyzed;
                break;
            case 109:
                abnormalFlag = cb.pvpCharaAction.StatusEffect.IsPoison;
                break;
            case 110:
                abnormalFlag = cb.pvpCharaAction.StatusEffect.IsBlind;
                break;
            case 111:
                abnormalFlag = cb.pvpCharaAction.StatusEffect.SlowRate > 0;
                break;
        }

        foreach (var param in abilityParam)
        {
            if (param.conditionID != ability)
                continue;

            var flag = param.isActive;

            if (flag == false && abnormalFlag == true)
            {
                param.isActive = true;
            }
            else if (flag == true && abnormalFlag == false)
            {
                param.isActive = false;
            }
        }
    }

    /// <summary>
    /// Shared counter rule for periodic additions. An entry is skipped when its cap is reached (a
    /// paramAddMax of 0 means no cap) or when condition returns true, so the predicate names the
    /// skip case. Otherwise counter counts calls; when it reaches conditionInt it resets to 0,
    /// paramAddCounter goes up, and action runs, defaulting to applying the entry to cb. With
    /// conditionInt 2 the entry fires every second call; with 0 or 1, every call.
    /// </summary>
    public void ExecParamAdd(int ability, Action<PVPAbilityParam> action = null, Func<PVPAbilityParam, bool> condition = null)
    {
        if (!condList.Contains(ability))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != ability)
                continue;

            if (param.paramAddMax > 0 && param.paramAddCounter >= param.paramAddMax)
                continue;

            if (condition != null && condition(param))
                continue;

            param.counter++;

            if (param.counter < param.conditionInt)
            {
                continue;
            }

            // The counter resets before the action runs, so an action that finds no target still
            // uses up the interval and one unit of the cap.
            param.counter = 0;
            param.paramAddCounter++;

            if (action == null)
            {
                ExecParamAddTargetChara(cb.pvpCharaAction.Param, param);
            }
            else
            {
                action(param);
            }
        }
    }

    /// <summary>
    /// Condition 92 applied to the owner through ExecParamAdd's default action.
    /// </summary>
    public void ExecParamAddTurnStart()
    {
        ExecParamAdd(92);
    }

    /// <summary>
    /// Condition 93 has no call counter. Until the cap is reached, each call applies the entry to
    /// every active character of the owner's type whose job matches conditionInt. paramAddCounter
    /// goes up once per call, not once per target.
    /// </summary>
    public void ExecParamAddTurnStartAll()
    {
        if (!condList.Contains(93))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 93)
                continue;

            if (param.paramAddMax > 0 && param.paramAddCounter >= param.paramAddMax)
                continue;

            param.paramAddCounter++;

            // The loop runs over a copy of the search result, so applying effects to targets
            // leaves the list being iterated unchanged.
            var charaList = Battle.CharaManager.Search(cb._charaParamInfo.type, TagMove.Chara, TagStatus.Active).Copy();

            foreach (var targetChara in charaList)
            {
                if (CheckParamUpJobType(targetChara, param.conditionInt) == false)
                    continue;

                ExecParamAddTargetChara(targetChara.pvpCharaAction.Param, param);
            }
        }
    }

    /// <summary>
    /// Condition 94 goes through ExecParamAdd's counter and cap, but its action targets the active
    /// ally with the lowest hp/hpMax ratio. The strict &lt; keeps the first character found on a
    /// tie, e.g. 0.4 and 0.4 gives the earlier one.
    /// </summary>
    public void ExecParamAddTurnStartWeak()
    {
        ExecParamAdd(94, param =>
        {
            CharaBehavior targetChara = null;
            var hpPer = float.MaxValue;

            Battle.CharaManager.Search(cb._charaParamInfo.type, TagMove.Chara, TagStatus.Active).
                ReadonlyForEach((CharaBehavior tgt) =>
                {
                    var per = (float)tgt._battleParamInfo.hp / tgt._battleParamInfo.hpMax;
                    if (per < hpPer)
                    {
                        targetChara = tgt;
                        hpPer = per;
                    }
                });

            if (targetChara != null)
            {
                ExecParamAddTargetChara(targetChara.pvpCharaAction.Param, param);
            }
        });
    }

    /// <summary>
    /// Applies one entry to a target's parameter set. Mana drops only when the target is the owner;
    /// a drop refreshes skill availability and, for the player's character, the skill UI. Abnormal
    /// and debuff removal each roll on their own. Then the target's own component records a
    /// snapshot with the target's turn and heals by healPer.
    /// </summary>
    private void ExecParamAddTargetChara(PVPCharaParam tp, PVPAbilityParam param)
    {
        if (tp == cb.pvpCharaAction.Param)
        {
            if (ExecDropMana(param))
            {
                cb._battleParamInfo.UpdateSkill();

                if (cb._charaParamInfo.IsPlayerChara == true)
                {
                    PVPInterfaceManager.Inst.ChangeCharaSkillUI(cb, true);
                }
            }
        }

        // A draw equal to the rate passes; a rate of 1 always removes.
        if (param.reStateAbnormal >= UnityEngine.Random.value)
        {
            tp.ExecAbnormalRelease(true);
        }

        if (param.reStateDebuff >= UnityEngine.Random.value)
        {
            tp.AddSkillParam.DebuffReset(true);
        }

        tp.AddAbilityParam.AddParam(param);
        tp.AddAbilityParam.Heal(param);
    }

    /// <summary>
    /// Sums guardVoid over every entry with the ID, active or not. It passes when the sum is
    /// strictly greater than one Random.value draw, so a sum of 0 never passes and 0.3 passes about
    /// 30% of the time.
    /// </summary>
    public bool GuardVoid(int abilityType)
    {
        if (!condList.Contains(abilityType))
            return false;

        var value = 0f;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != abilityType)
                continue;

            value += param.guardVoid;
        }

        return (value > UnityEngine.Random.value);
    }

    /// <summary>
    /// True if any entry with the ID has barrierVoid set; isActive is not checked. The shadow-clone
    /// and counter-attack variants below follow the same rule.
    /// </summary>
    public bool BarrierVoid(int abilityType)
    {
        if (!condList.Contains(abilityType))
            return false;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != abilityType)
                continue;

            if (param.barrierVoid == true)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Summed over all entries with the ID and capped at 1, so 0.6 plus 0.7 returns 1.
    /// </summary>
    public float DefVoid(int abilityType)
    {
        if (!condList.Contains(abilityType))
            return 0f;

        var value = 0f;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != abilityType)
                continue;

            value += param.defVoid;
        }

        if (value > 1)
        {
            value = 1;
        }

        return value;
    }

    public bool ShadowCloningVoid(int abilityType)
    {
        if (!condList.Contains(abilityType))
            return false;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != abilityType)
                continue;

            if (param.shadowCloningVoid == true)
                return true;
        }

        return false;
    }

    public bool CounterAttackVoid(int abilityType)
    {
        if (!condList.Contains(abilityType))
            return false;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != abilityType)
                continue;

            if (param.counterAttackVoid == true)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Summed over all entries with the ID and, unlike DefVoid, not capped.
    /// </summary>
    public float ReducedDamageVoid(int abilityType)
    {
        if (!condList.Contains(abilityType))
            return 0f;

        var value = 0f;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != abilityType)
                continue;

            value += param.reducedDamageVoid;
        }

        return value;
    }

    /// <summary>
    /// Each entry rolls on its own and the first success returns true, so two entries at 0.5 pass
    /// about 75% of the time. Because of &gt;=, a rate of 0 still passes on a draw of exactly 0.
    /// </summary>
    public bool ReStateAbnormal(int abilityType)
    {
        if (!condList.Contains(abilityType))
            return false;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != abilityType)
                continue;

            if (param.reStateAbnormal >= UnityEngine.Random.value)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Same per-entry rolls as ReStateAbnormal, using the debuff-removal rate.
    /// </summary>
    public bool ReStateDebuff(int abilityType)
    {
        if (!condList.Contains(abilityType))
            return false;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != abilityType)
                continue;

            if (param.reStateDebuff >= UnityEngine.Random.value)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Heals once for every entry with the ID and a positive healPer. It returns false on every
    /// path; the heal is its only effect.
    /// </summary>
    public bool HealPer(int abilityType)
    {
        if (!condList.Contains(abilityType))
            return false;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != abilityType)
                continue;

            if (param.healPer > 0)
            {
                Heal(param);
            }
        }

        return false;
    }

    /// <summary>
    /// True as soon as one entry with the ID has removeBuff set; isActive is not checked.
    /// </summary>
    public bool RemoveBuff(int abilityType)
    {
        if (!condList.Contains(abilityType))
            return false;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != abilityType)
                continue;

            if (param.removeBuff == true)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the first entry with a nonzero breakDamageHpPer as a new BreakMaxHpData. Null means
    /// the ID is absent from condList or no entry sets the value.
    /// </summary>
    public CharaStatus.BreakMaxHpData BreakMaxHp(int abilityType)
    {
        if (!condList.Contains(abilityType))
            return null;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != abilityType)
                continue;

            if (param.breakDamageHpPer == 0)
                continue;

            return new CharaStatus.BreakMaxHpData(param.breakDamageHpPer, param.breakMaxHpPer);
        }

        return null;
    }

    /// <summary>
    /// Total reducedMoveGauge over every entry with the ID, active or not, uncapped.
    /// </summary>
    public float ReducedMoveGauge(int abilityType)
    {
        if (!condList.Contains(abilityType))
            return 0f;

        var value = 0f;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != abilityType)
                continue;

            value += param.reducedMoveGauge;
        }

        return value;
    }

    /// <summary>
    /// Ships never drop. Every entry with the ID rolls and may drop mana, but flag is overwritten
    /// each time, so the result reflects only the last matching entry.
    /// </summary>
    public bool ExecDropMana(int abilityType)
    {
        if (cb._battleParamInfo.moveType == MOVE_TYPE.SHIP)
        {
            return false;
        }

        if (!condList.Contains(abilityType))
            return false;

        var flag = false;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != abilityType)
                continue;

            flag = ExecDropMana(param);
        }

        return flag;
    }

    /// <summary>
    /// Fails when a Random.Range(0,1) draw exceeds manaGetRate, so a rate of 1 always passes.
    /// dropCore takes precedence over manaStartUpVal and also switches to the fixed element code
    /// 10; manaStartUpVal uses the element of the owner's job. One mana is added per unit, e.g.
    /// dropCore 2 adds two, to the player's or the enemy's pool by IsPlayerChara.
    /// </summary>
    private bool ExecDropMana(PVPAbilityParam param)
    {
        if (UnityEngine.Random.Range(0f, 1f) > param.manaGetRate)
        {
            return false;
        }

        var value = param.dropCore > 0 ? param.dropCore : param.manaStartUpVal;

        if (value <= 0)
        {
            return false;
        }

        var flag = false;

        var element = param.dropCore > 0 ? 10 : Constants.ConvertToElementType(cb._battleParamInfo.jobType);

        for (int i = 0; i < value; i++)
        {
            if (cb._charaParamInfo.IsPlayerChara)
            {
                PlayerManager.Get().AddManaFromGUIPosition(element, cb._statusGauge.GetManaIconPos());
            }
            else
            {
                PVPEnemyManager.Inst.AddMana(element, cb._statusGauge.GetManaIconPos());
            }
            flag = true;
        }

        return flag;
    }

    /// <summary>
    /// With no barrier nothing is blocked. Otherwise IsExecBarrier matches the weapon type against
    /// the barrier's active type, and the CRITICAL and EXCLUDE_CRITICAL types are decided by
    /// whether this hit is critical.
    /// </summary>
    public bool CheckBarrier(eWeaponType type, bool isCritical)
    {
        if (barrierData == null)
        {
            return false;
        }

        if (Constants.IsExecBarrier(type, barrierData.activeType))
        {
            return true;
        }

        if (isCritical && barrierData.activeType == eBarrierActiveType.CRITICAL)
        {
            return true;
        }

        if (!isCritical && barrierData.activeType == eBarrierActiveType.EXCLUDE_CRITICAL)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// False without a barrier, otherwise the flag copied when the barrier was set.
    /// </summary>
    public bool UnBreakableBarrier()
    {
        if (barrierData == null)
        {
            return false;
        }

        return barrierData.unBreakable;
    }

    /// <summary>
    /// Flat attack change: up minus down, over active ability entries plus every timed snapshot,
    /// since snapshots have no isActive. The flat defence, speed, hit, avoid and critical getters
    /// below follow the same pattern.
    /// </summary>
    public float GetAtkVal()
    {
        var val = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            val += param.atkUpVal;
            val -= param.atkDownVal;
        }

        foreach (var param in addParamList)
        {
            val += param.atkUpVal;
            val -= param.atkDownVal;
        }

        return val;
    }

    /// <summary>
    /// Percent values are summed in units of 1/10000 and floored before scaling back, which
    /// truncates to four decimals. For example, 0.12345 plus 0.1 gives 2234.5, floored to 2234,
    /// returned as 0.2234. Floor rounds negatives down, so -0.00005 becomes -0.0001.
    /// </summary>
    public float GetAtkPer()
    {
        var val = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            val += param.atkUpPer * 10000f;
            val -= param.atkDownPer * 10000f;
        }

        foreach (var param in addParamList)
        {
            val += param.atkUpPer * 10000f;
            val -= param.atkDownPer * 10000f;
        }

        val = Mathf.Floor(val);
        val /= 10000f;

        return val;
    }

    /// <summary>
    /// Attack bonus that depends on the target, not on isActive. Every entry whose condition
    /// matches the target's state adds its atkUpPer. For 117, conditionInt selects the target job:
    /// 0 FIGHTER, 1 SHOOTER, 2 TANK, 3 BRAVE, 4 CANNON, 6 ALL_FIGHTER, 7 ALL_SHOOTER. Values 5, 8,
    /// 9 and any other add nothing.
    /// </summary>
    public float CalcDamageUpAtkPer(CharaBehavior target)
    {
        var value = 0f;

        foreach (var param in abilityParam)
        {
            if (param.conditionID == 51 && target.pvpCharaAction.StatusEffect.IsAbnormalStatus)
            {
                value += param.atkUpPer;
            }

            if (param.conditionID == 90 && AbilityManager.IsHpUpper(target._battleParamInfo, param.conditionFloat))
            {
                value += param.atkUpPer;
            }

            if (param.conditionID == 91 && AbilityManager.IsHpUnder(target._battleParamInfo, param.conditionFloat))
            {
                value += param.atkUpPer;
            }

            if (param.conditionID == 104 && target.pvpCharaAction.StatusEffect.IsParalyzed)
            {
                value += param.atkUpPer;
            }

            if (param.conditionID == 105 && target.pvpCharaAction.StatusEffect.IsPoison)
            {
                value += param.atkUpPer;
            }

            if (param.conditionID == 106 && target.pvpCharaAction.StatusEffect.IsBlind)
            {
                value += param.atkUpPer;
            }

            if (param.conditionID == 107 && target.pvpCharaAction.StatusEffect.SlowRate > 0)
            {
                value += param.atkUpPer;
            }

            if (param.conditionID == 117)
            {
                switch (param.conditionInt)
                {
                    case 0:
                        if (target._battleParamInfo.jobType == JOB_TYPE.FIGHTER)
                        {
                            value += param.atkUpPer;
                        }
                        break;
                    case 2:
                        if (target._battleParamInfo.jobType == JOB_TYPE.TANK)
                        {
                            value += param.atkUpPer;
                        }
                        break;
                    case 1:
                        if (target._battleParamInfo.jobType == JOB_TYPE.SHOOTER)
                        {
                            value += param.atkUpPer;
                        }
                        break;
                    case 3:
                        if (target._battleParamInfo.jobType == JOB_TYPE.BRAVE)
                        {
                            value += param.atkUpPer;
                        }
                        break;
                    case 4:
                        if (target._battleParamInfo.jobType == JOB_TYPE.CANNON)
                        {
                            value += param.atkUpPer;
                        }
                        break;
                    case 5:
                        break;
                    case 6:
                        if (target._battleParamInfo.jobType == JOB_TYPE.ALL_FIGHTER)
                        {
                            value += param.atkUpPer;
                        }
                        break;
                    case 7:
                        if (target._battleParamInfo.jobType == JOB_TYPE.ALL_SHOOTER)
                        {
                            value += param.atkUpPer;
                        }
                        break;
                    case 8:
                        break;
                    case 9:
                        break;
                    default:
                        break;
                }
            }
        }

        return value;
    }

    /// <summary>
    /// Flat counterpart of CalcDamageUpAtkPer. It covers 51, 90, 91 and 117 but not the paralysis,
    /// poison, blind or slow conditions (104 to 107).
    /// </summary>
    public float CalcDamageUpAtkVal(CharaBehavior target)
    {
        var value = 0f;

        foreach (var param in abilityParam)
        {
            if (param.conditionID == 51  && target.pvpCharaAction.StatusEffect.IsAbnormalStatus)
            {
                value += param.atkUpVal;
            }

            if (param.conditionID == 90 && AbilityManager.IsHpUpper(target._battleParamInfo, param.conditionFloat))
            {
                value += param.atkUpVal;
            }

            if (param.conditionID == 91 && AbilityManager.IsHpUnder(target._battleParamInfo, param.conditionFloat))
            {
                value += param.atkUpVal;
            }

            if (param.conditionID == 117)
            {
                switch (param.conditionInt)
                {
                    case 0:
                        if (target._battleParamInfo.jobType == JOB_TYPE.FIGHTER)
                        {
                            value += param.atkUpVal;
                        }
                        break;
                    case 2:
                        if (target._battleParamInfo.jobType == JOB_TYPE.TANK)
                        {
                            value += param.atkUpVal;
                        }
                        break;
                    case 1:
                        if (target._battleParamInfo.jobType == JOB_TYPE.SHOOTER)
                        {
                            value += param.atkUpVal;
                        }
                        break;
                    case 3:
                        if (target._battleParamInfo.jobType == JOB_TYPE.BRAVE)
                        {
                            value += param.atkUpVal;
                        }
                        break;
                    case 4:
                        if (target._battleParamInfo.jobType == JOB_TYPE.CANNON)
                        {
                            value += param.atkUpVal;
                        }
                        break;
                    case 5:
                        break;
                    case 6:
                        if (target._battleParamInfo.jobType == JOB_TYPE.ALL_FIGHTER)
                        {
                            value += param.atkUpVal;
                        }
                        break;
                    case 7:
                        if (target._battleParamInfo.jobType == JOB_TYPE.ALL_SHOOTER)
                        {
                            value += param.atkUpVal;
                        }
                        break;
                    case 8:
                        break;
                    case 9:
                        break;
                    default:
                        break;
                }
            }
        }

        return value;
    }

    public float GetDefVal()
    {
        var val = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            val += param.defUpVal;
            val -= param.defDownVal;
        }

        foreach (var param in addParamList)
        {
            val += param.defUpVal;
            val -= param.defDownVal;
        }

        return val;
    }

    /// <summary>
    /// Same four-decimal flooring as GetAtkPer, applied to defence percentages.
    /// </summary>
    public float GetDefPer()
    {
        var val = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            val += param.defUpPer * 10000f;
            val -= param.defDownPer * 10000f;
        }

        foreach (var param in addParamList)
        {
            val += param.defUpPer * 10000f;
            val -= param.defDownPer * 10000f;
        }

        val = Mathf.Floor(val);
        val /= 10000f;

        return val;
    }

    /// <summary>
    /// Ability entries add moveSpeedVal, while snapshots add moveSpeedUpVal, which AddParamData
    /// copied from that same field.
    /// </summary>
    public float GetMoveSpeedVal()
    {
        var val = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            val += param.moveSpeedVal;
            val -= param.moveSpeedDownVal;
        }

        foreach (var param in addParamList)
        {
            val += param.moveSpeedUpVal;
            val -= param.moveSpeedDownVal;
        }

        return val;
    }

    public float GetHitVal()
    {
        var val = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            val += param.hitUpVal;
            val -= param.hitDownVal;
        }

        foreach (var param in addParamList)
        {
            val += param.hitUpVal;
            val -= param.hitDownVal;
        }

        return val;
    }

    public float GetAvoidVal()
    {
        var val = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            val += param.avoidUpVal;
            val -= param.avoidDownVal;
        }

        foreach (var param in addParamList)
        {
            val += param.avoidUpVal;
            val -= param.avoidDownVal;
        }

        return val;
    }

    public float GetCriticalVal()
    {
        var val = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            val += param.criticalUpVal;
            val -= param.criticalDownVal;
        }

        foreach (var param in addParamList)
        {
            val += param.criticalUpVal;
            val -= param.criticalDownVal;
        }

        return val;
    }

    /// <summary>
    /// Ability entries contribute their Per fields, and snapshots contribute the Val fields that
    /// AddParamData filled from those Per fields, so both lists add matching values.
    /// </summary>
    public float GetCritlcalDamangeVal()
    {
        var val = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            val += param.criticalDamageUpPer;
            val -= param.criticalDamageDownPer;
        }

        foreach (var param in addParamList)
        {
            val += param.criticalDamageUpVal;
            val -= param.criticalDamageDownVal;
        }

        return val;
    }

    /// <summary>
    /// The guard, barrier, resist and counter rates below are summed only over active ability
    /// entries; snapshots do not carry these fields.
    /// </summary>
    public float GetAddGuradRate()
    {
        var val = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            val += param.addGuardRate;
        }

        return val;
    }

    public float GetGuardDamageRate()
    {
        var val = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            val += param.guardCutRate;
        }

        return val;
    }

    public float GetBarrierRateVal()
    {
        float rate = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            rate += param.barrierRateVal;
        }

        return rate;
    }

    public float GetBarrierRatePer()
    {
        float rate = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            rate += param.barrierRatePer;
        }

        return rate;
    }

    public float GetParalyzeResistRate()
    {
        float rate = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            rate += param.paralyzeResistRate;
        }

        return rate;
    }

    public float GetPoisonResistRate()
    {
        float rate = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            rate += param.poisonResistRate;
        }

        return rate;
    }

    public float GetSparkResistRate()
    {
        float rate = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            rate += param.sparkResistRate;
        }

        return rate;
    }

    public float GetBlindResistRate()
    {
        float rate = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            rate += param.blindResistRate;
        }

        return rate;
    }

    public float GetSlowResistRate()
    {
        float rate = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            rate += param.slowResistRate;
        }

        return rate;
    }

    public float GetSkillBanResistRate()
    {
        float rate = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            rate += param.skillBanResistRate;
        }

        return rate;
    }

    public float GetMindBanResistRate()
    {
        float rate = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            rate += param.mindBanResistRate;
        }

        return rate;
    }

    public float GetHealBanResistRate()
    {
        float rate = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            rate += param.healBanResistRate;
        }

        return rate;
    }

    public float GetMoveGaugeResistRate()
    {
        float rate = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            rate += param.moveGaugeResistRate;
        }

        return rate;
    }

    public float GetAllResistRate()
    {
        float rate = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            rate += param.allResistRate;
        }

        return rate;
    }

    /// <summary>
    /// Condition 33 counts whether or not the entry is active.
    /// </summary>
    public float GetShadowCloningRate()
    {
        if (!condList.Contains(33))
            return 0f;

        float rate = 0f;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 33)
                continue;

            rate += param.shadowCloningRate;
        }

        return rate;
    }

    /// <summary>
    /// Entries whose HP condition holds add their rate, and the rest subtract it; the total is
    /// floored at 0. Two entries of 0.2 with only one satisfied give 0.
    /// </summary>
    public float GetShadowCloningRateHpUpper()
    {
        if (!condList.Contains(34))
            return 0f;

        float rate = 0f;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 34)
                continue;

            var hpUp = AbilityManager.IsHpUpper(cb._battleParamInfo, param.conditionFloat);
            if (hpUp)
            {
                rate += param.shadowCloningRate;
            }
            else
            {
                rate -= param.shadowCloningRate;
            }
        }

        return Mathf.Max(0, rate);
    }

    /// <summary>
    /// Same add-or-subtract rule as the HP-upper version, using the HP-under test.
    /// </summary>
    public float GetShadowCloningRateHpUnder()
    {
        if (!condList.Contains(35))
            return 0f;

        float rate = 0f;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 35)
                continue;

            var hpUnder = AbilityManager.IsHpUnder(cb._battleParamInfo, param.conditionFloat);
            if (hpUnder)
            {
                rate += param.shadowCloningRate;
            }
            else
            {
                rate -= param.shadowCloningRate;
            }
        }

        return Mathf.Max(0, rate);
    }

    /// <summary>
    /// Summed over active entries only; CheckCounterAttack compares it with a random draw.
    /// </summary>
    public float GetCounterAttackRate()
    {
        float rate = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            rate += param.counterAtkRate;
        }

        return rate;
    }

    /// <summary>
    /// Adds into the caller's info when one is passed, so that object is changed in place;
    /// otherwise it starts from a new one. Each condition-36 entry, active or not, feeds its
    /// skillTime and paralyzeRate to ParamUpdate.
    /// </summary>
    public StatusAbnormalInfo CalcParalyzedInfo(StatusAbnormalInfo _target = null)
    {
        var target = new StatusAbnormalInfo();

        //既にあるなら足す
        if (_target != null)
        {
            target = _target;
        }

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 36)
                continue;

            target.ParamUpdate(param.skillTime, param.paralyzeRate);
        }

        return target;
    }

    /// <summary>
    /// Keeps the data of the condition-36 entry with the highest poisonRate. Only a strictly lower
    /// rate is skipped, so a later entry with an equal rate replaces the earlier one. With no
    /// entry, the rate is 0 and the data keeps its defaults.
    /// </summary>
    public Tuple<float, CharaStatus.PoisonData> CalcPoisonInfo()
    {
        var _data = new CharaStatus.PoisonData();

        float r = 0f;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 36)
                continue;

            if (r > param.poisonRate)
                continue;

            r = param.poisonRate;
            _data.time = param.skillTime;
            _data.rate = param.poisonDamageRate;
            _data.value = param.poisonDamageValue;
        }

        return new Tuple<float, CharaStatus.PoisonData>(r, _data);
    }

    /// <summary>
    /// Same highest-rate selection as CalcPoisonInfo, using the spark rate and damage fields.
    /// </summary>
    public Tuple<float, CharaStatus.SparkData> CalcSparkInfo()
    {
        var _data = new CharaStatus.SparkData();

        float r = 0f;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 36)
                continue;

            if (r > param.sparkRate)
                continue;

            r = param.sparkRate;
            _data.time = param.skillTime;
            _data.rate = param.sparkDamageRate;
            _data.value = param.sparkDamageValue;
        }

        return new Tuple<float, CharaStatus.SparkData>(r, _data);
    }

    /// <summary>
    /// Same highest-rate selection, using blindRate and the blind set rates.
    /// </summary>
    public Tuple<float, CharaStatus.BlindData> CalcBlindInfo()
    {
        var _data = new CharaStatus.BlindData();

        float r = 0f;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 36)
                continue;

            if (r > param.blindRate)
                continue;

            r = param.blindRate;
            _data.time = param.skillTime;
            _data.rate = param.blindSetRate;
            _data.rate_per = param.blindSetRatePer;
        }

        return new Tuple<float, CharaStatus.BlindData>(r, _data);
    }

    /// <summary>
    /// Same highest-rate selection, using slowRate and slowSetRate.
    /// </summary>
    public Tuple<float, CharaStatus.SlowData> CalcSlowInfo()
    {
        var _data = new CharaStatus.SlowData();

        float r = 0f;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 36)
                continue;

            if (r > param.slowRate)
                continue;

            r = param.slowRate;
            _data.time = param.skillTime;
            _data.rate = param.slowSetRate;
        }

        return new Tuple<float, CharaStatus.SlowData>(r, _data);
    }

    /// <summary>
    /// Like CalcParalyzedInfo, but always from a fresh info and with the skill-ban rate; the
    /// mind-ban and heal-ban versions below differ only in the rate field.
    /// </summary>
    public StatusAbnormalInfo CalcSkillBanInfo()
    {
        var target = new StatusAbnormalInfo();

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 36)
                continue;

            target.ParamUpdate(param.skillTime, param.skillBanRate);
        }

        return target;
    }

    public StatusAbnormalInfo CalcMindBanInfo()
    {
        var target = new StatusAbnormalInfo();

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 36)
                continue;

            target.ParamUpdate(param.skillTime, param.mindBanRate);
        }

        return target;
    }

    public StatusAbnormalInfo CalcHealBanInfo()
    {
        var target = new StatusAbnormalInfo();

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 36)
                continue;

            target.ParamUpdate(param.skillTime, param.healBanRate);
        }

        return target;
    }

    /// <summary>
    /// One rate per active entry, zeros included, in list order; the caller decides how to combine
    /// them.
    /// </summary>
    public List<float> CalcReStateAbnormalRate()
    {
        var target = new List<float>();

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            target.Add(param.reStateAbnormal);
        }

        return target;
    }

    public List<float> CalcReStateDebuffRate()
    {
        var target = new List<float>();

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            target.Add(param.reStateDebuff);
        }

        return target;
    }

    /// <summary>
    /// Summed over all entries, with isActive ignored.
    /// </summary>
    public float GetSkillRate()
    {
        var val = 0f;

        foreach (var param in abilityParam)
        {
            val += param.skillDamageRate;
        }

        return val;
    }

    /// <summary>
    /// Drops entries granted by supChara that carry one of the listed condition IDs, walking
    /// backwards so removal is safe. A removed 146 entry is already gone when RemoveParamUpPosition
    /// checks the others, so the icon stays only if another active 146 entry remains.
    /// </summary>
    public void InvalidateAbility(CharaBehavior supChara)
    {
        for (int i = abilityParam.Count - 1; i >= 0; i--)
        {
            var param = abilityParam[i];

            if (param == null)
                continue;

            if (param.anotherChara == null)
                continue;

            if (param.anotherChara != supChara)
                continue;

            switch (param.conditionID)
            {
                case 1:
                case 15:
                case 126:
                case 146:
                    abilityParam.Remove(param);
                    if (param.conditionID == 146)
                    {
                        RemoveParamUpPosition(param);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Called after the given entry has been deactivated or removed. If any other 146 entry is
    /// still active, the position keep effect and icon stay; otherwise both are removed.
    /// </summary>
    private void RemoveParamUpPosition(PVPAbilityParam remove_param)
    {
        const int cond_check = 146;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != cond_check)
                continue;

            if (param == remove_param)
                continue;

            //アクティブ以外は見ていない
            if (!param.isActive)
                continue;

            //1つでもアクティブなら表示は残す
            return;
        }
        AbilityKeepEffect(remove_param, false);
        cb.pvpCharaAction.StatusEffect.RemoveIconData(StatusIconType.UpPosition);
    }

    /// <summary>
    /// Succeeds when a draw in [0,1] is below the summed active counter rate, so a rate of 0 never
    /// triggers and a rate above 1 always does. The counter effect is shown on success.
    /// </summary>
    public bool CheckCounterAttack()
    {
        if (UnityEngine.Random.Range(0f, 1f) < GetCounterAttackRate())
        {
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.PVPCounter);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Candidates come from FindMindTargetBuff with 149, sorted by agi from highest to lowest. The
    /// owner's own 143 entries are tried against each candidate's job first. Only if none passes
    /// are each candidate's 144 entries tried against the owner's job. type tells the caller which
    /// rule produced the list; with an empty list it is left at 144.
    /// </summary>
    public List<CharaBehavior> GetExtraAttackList(ref int type)
    {
        var chaseTargetList = PVPCharaFindTargetMySelf.FindMindTargetBuff(cb, 149);
        chaseTargetList.Sort((CharaBehavior a, CharaBehavior b) =>
        {
            return (b._battleParamInfo.agi - a._battleParamInfo.agi);
        });

        type = 143;

        var targetList = new List<CharaBehavior>();

        for (int i = 0; i < chaseTargetList.Count; i++)
        {
            var targetChara = chaseTargetList[i];
            if (CheckExtraAttack(type, targetChara._battleParamInfo.jobType, targetChara))
            {
                targetList.Add(targetChara);
            }
        }

        if (targetList.Count > 0)
        {
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.RushAtack);
            return targetList;
        }

        // targetList is still empty here, so the second pass starts clean.
        type = 144;

        for (int i = 0; i < chaseTargetList.Count; i++)
        {
            var targetChara = chaseTargetList[i];
            if (targetChara.pvpCharaAction.Param.AddAbilityParam.CheckExtraAttack(type, cb._battleParamInfo.jobType, targetChara))
            {
                targetList.Add(targetChara);
            }
        }

        return targetList;
    }

    /// <summary>
    /// A paralysed target never qualifies. The first entry whose job matches under CheckJobType and
    /// whose probability roll succeeds returns true. For 144 the follow-up effect is shown on this
    /// component's character, which in GetExtraAttackList is the candidate.
    /// </summary>
    private bool CheckExtraAttack(int ability, JOB_TYPE job, CharaBehavior target)
    {
        if (target.pvpCharaAction.StatusEffect.IsParalyzed)
        {
            return false;
        }

        if (!condList.Contains(ability))
            return false;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != ability)
            {
                continue;
            }

            if (!CheckJobType(param.conditionInt, job))
            {
                continue;
            }

            if (param.probability >= UnityEngine.Random.value)
            {
                if (ability == 144)
                {
                    cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.AddAttack);
                }

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// PVPSupportTime is the combo limit here: an entry rolls only while cnt is below it, so with 3
    /// the counts 0, 1 and 2 can continue. The first success shows the combo effect and returns
    /// true.
    /// </summary>
    public bool CheckComboAttack(int cnt)
    {
        const int key = 145;

        if (!condList.Contains(key))
            return false;

        var flag = false;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != key)
            {
                continue;
            }

            if (param.PVPSupportTime <= cnt)
            {
                continue;
            }

            if (param.probability >= UnityEngine.Random.value)
            {
                cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.ComboAttack);
                return true;
            }
        }

        return flag;
    }

    /// <summary>
    /// Icons are set from whether the entries exist, not from isActive, so they show from the start
    /// of battle.
    /// </summary>
    private void SetExtraAttackIcon()
    {
        if (hasAbility(143))
        {
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.RushAtack, true, false);
        }

        if (hasAbility(144))
        {
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.AddAttack, true, false);
        }

        if (hasAbility(145))
        {
            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.ComboAttack, true, false);
        }
    }

    /// <summary>
    /// True if any entry carries the ID, active or not.
    /// </summary>
    private bool hasAbility(int ability)
    {
        if (!condList.Contains(ability))
            return false;

        foreach (var param in abilityParam)
        {
            if (param.conditionID == ability)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Combines the active rate and flat reductions. Condition-148 entries count only when the
    /// passed job matches. Condition-169 entries count only for positive damage when the mana cost
    /// can be paid, and that check spends the mana before isActive is looked at. For example,
    /// damage 100, rate 0.3, void 0.1 and flat 5 give 100 * 0.8 - 5 = 75; the result never goes
    /// below 0.
    /// </summary>
    public float ReduceDamage(float damage, JOB_TYPE job, float reduce_void_per = 0)
    {
        var val = 0f;
        var per = 0f;

        foreach (var param in abilityParam)
        {
            if (param.conditionID == 148)
            {
                if (!CheckJobType(param.conditionInt, job))
                {
                    continue;
                }
            }

            if (param.conditionID == 169)
            {
                if (damage <= 0 || !HasEnoughMana(param.conditionInt, job))
                {
                    continue;
                }
            }

            if (param.isActive)
            {
                per += param.reducedDamageRate;
                val += param.reducedDamageValue;
            }
        }

        // The void lowers only the rate part and is floored at 0, so the flat reduction always
        // applies in full.
        per -= reduce_void_per;

        if (per < 0)
            per = 0;

        var rd = damage * (1f - per) - val;

        return rd < 0 ? 0 : rd;
    }

    /// <summary>
    /// Unlike ReduceDamage, this and ReduceDamageValue include every entry, active or not, with no
    /// job or mana checks.
    /// </summary>
    public float ReduceDamagePer()
    {
        var per = 0f;

        foreach (var param in abilityParam)
        {
            per += param.reducedDamageRate;
        }

        return per;
    }

    public float ReduceDamageValue()
    {
        var val = 0f;

        foreach (var param in abilityParam)
        {
            val += param.reducedDamageValue;
        }

        return val;
    }

    /// <summary>
    /// On success the cost is spent at once, from the player's or the enemy's pool, so each call
    /// that returns true consumes mana.
    /// </summary>
    private bool HasEnoughMana(int num, JOB_TYPE job)
    {
        var costList = BattleData.BattleDataUtil.GetManaCost(num, job);

        if (cb._charaParamInfo.IsPlayerChara)
        {
            if (PlayerManager.Get().HasEnoughMana(costList))
            {
                PlayerManager.Get().UseCore(costList);
                return true;
            }
        }
        else
        {
            if (PVPEnemyManager.Inst.HasEnoughMana(costList))
            {
                PVPEnemyManager.Inst.RemoveManaActive(costList);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Finds the first condition-147 entry with uses left (counter below PVPSupportTime) and
    /// returns the HP to survive with: hpMax * gutsHpRate, at least 1. The entry qualifies only if
    /// hp is at least hpMax * conditionFloat. With hpMax 1000, conditionFloat 0.5 and hp 600, the
    /// threshold of 500 passes, and gutsHpRate 0.1 returns 100. A return of 0 means no guts. Only
    /// with exec is a use counted and CheckGutsActive run.
    /// </summary>
    public int CheckGuts(int hp, bool exec = false)
    {
        guts_active_restate_abnormal_enable = false;
        guts_active_restate_debuff_enable = false;

        const int key = 147;

        if (!condList.Contains(key))
            return 0;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != key)
            {
                continue;
            }

            if (param.PVPSupportTime <= param.counter)
            {
                continue;
            }

            // The int cast truncates, so hpMax 999 with 0.5 gives a threshold of 499.
            var val = (int)(cb._battleParamInfo.hpMax * param.conditionFloat);

            if (hp < val)
            {
                continue;
            }

            if (exec)
            {
                param.counter++;
                cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.Guts);

                CheckGutsActive();
            }

            var guts_hp = (int)(cb._battleParamInfo.hpMax * param.gutsHpRate);

            if (guts_hp < 1)
                guts_hp = 1;

            return guts_hp;
        }
        return 0;
    }

    /// <summary>
    /// Rolls each condition-170 entry against conditionFloat. An entry with stat changes becomes a
    /// timed snapshot through AddParam, stamped with the current turn. Otherwise, within its
    /// paramAddMax cap, it may set the guts restate flags and drop mana, and paramAddCounter grows
    /// only if one of these happened. isActive is cleared at the end, so the Get methods see the
    /// entry only through the snapshot.
    /// </summary>
    public void CheckGutsActive()
    {
        const int key = 170;

        if (!condList.Contains(key))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != key)
            {
                continue;
            }

            if (param.conditionFloat >= UnityEngine.Random.value)
            {
                param.useTurn = cb.pvpCharaAction.Param.Turn;
                param.isActive = true;

                // This snapshot is built only to test AnyChanged and is not stored; AddParam makes
                // its own.
                var addParamData = new AddParamData(param, param.useTurn);

                if (addParamData.AnyChanged())
                {
                    AddParam(param);
                }
                else
                {
                    if (param.paramAddMax > 0 && param.paramAddCounter >= param.paramAddMax)
                    {
                        param.isActive = false;
                        continue;
                    }

                    bool executed = false;

                    // The > 0 test keeps a zero rate from passing on a draw of exactly 0, which
                    // the >= comparison alone would allow.
                    if (param.reStateDebuff > 0 && param.reStateDebuff >= UnityEngine.Random.value)
                    {
                        executed = true;
                        guts_active_restate_debuff_enable = true;
                    }

                    if (param.reStateAbnormal > 0 && param.reStateAbnormal >= UnityEngine.Random.value)
                    {
                        executed = true;
                        guts_active_restate_abnormal_enable = true;
                    }

                    if (ExecDropMana(param))
                    {
                        executed = true;
                    }

                    if (executed)
                    {
                        param.paramAddCounter++;
                    }
                }

                param.isActive = false;
            }
        }
    }

    /// <summary>
    /// Sum of active entries' mind-time reductions, in the same int units as the field;
    /// GetMindTimeLonger below mirrors it.
    /// </summary>
    public int GetReducedMindTime()
    {
        int time = 0;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            time += param.reducedMindTime;
        }

        return time;
    }

    public int GetMindTimeLonger()
    {
        int time = 0;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            time += param.mindTimeLonger;
        }

        return time;
    }

    /// <summary>
    /// Returns the range of the first entry in list order whose condition holds: 164 always, 165
    /// when HP is above its threshold, 166 when below. The lambda only checks that at least one of
    /// the three IDs is in condList.
    /// </summary>
    public int GetWideAttackRange()
    {
        Func<bool> abilityBeforeCheck = () =>
        {
            if (condList.Contains(164))
                return true;

            if (condList.Contains(165))
                return true;

            if (condList.Contains(166))
                return true;

            return false;
        };

        if (abilityBeforeCheck() == false)
        {
            return 0;
        }

        foreach (var param in abilityParam)
        {
            if (param.conditionID == 165)
            {
                if (!AbilityManager.IsHpUpper(cb._battleParamInfo, param.conditionFloat))
                    continue;
            }
            else if (param.conditionID == 166)
            {
                if (!AbilityManager.IsHpUnder(cb._battleParamInfo, param.conditionFloat))
                    continue;
            }
            else if (param.conditionID != 164)
            {
                continue;
            }

            return param.wideAttackRange;
        }

        return 0;
    }

    /// <summary>
    /// Includes every snapshot as well as active ability entries.
    /// </summary>
    public float GetAbnormalRate()
    {
        float val = 0f;

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            val += param.abnormalRate;
        }

        foreach (var param in addParamList)
        {
            val += param.abnormalRate;
        }

        return val;
    }

    /// <summary>
    /// The heal sound plays for any positive healPer, but the heal amount is 0 while the character
    /// is under heal ban.
    /// </summary>
    private void Heal(PVPAbilityParam apParam)
    {
        if (apParam.healPer > 0f)
        {
            SeManager.PlaySE(Battle.Sound.SEBattleDef.HEAL_SKILL, false);
            cb.pvpCharaAction.Param.HealPer(cb.pvpCharaAction.StatusEffect.IsHealBan ? 0f : apParam.healPer);
        }
    }

    /// <summary>
    /// Handles abilities that are used up at load time; true tells ExecResistAbilityList to drop
    /// the entry. Only condition 56 is handled: it adds manaStartUpVal mana of the job's element to
    /// the matching pool. A count of 0 or less returns false, and the entry continues down the
    /// normal path.
    /// </summary>
    private bool ExecParamSet(AbilityParam ap, CharaBehavior cb)
    {
        //target依存のスキル
        switch (ap.conditionID)
        {
            case 56: //manaを出現させる
                {
                    if (ap.manaStartUpVal <= 0)
                    {
                        return false;
                    }

                    var manaCount = ap.manaStartUpVal;

                    var element = Constants.ConvertToElementType(cb._battleParamInfo.jobType);

                    for (int i = 0; i < manaCount; i++)
                    {
                        if (cb._charaParamInfo.IsPlayerChara)
                        {
                            PlayerManager.Get().AddManaFromGUIPosition(element, cb._statusGauge.GetManaIconPos());
                        }
                        else
                        {
                            PVPEnemyManager.Inst.AddMana(element, cb._statusGauge.GetManaIconPos());
                        }
                    }
                }
                return true;
        }

        return false;
    }

    /// <summary>
    /// Gives a converted ability to every alive character of the owner's type that has ability
    /// data, plus the help-attack character when present; with isOthers the owner is left out. Each
    /// receiver gets its own PVPAbilityParam with the owner as source. When a receiver is not the
    /// owner, anotherChara is also written on the shared source apParam.
    /// </summary>
    private void AddAbility(AbilityParam apParam, bool isOthers)
    {
        var list = Battle.CharaManager.Search(cb._charaParamInfo.type, TagMove.Chara, TagStatus.Alive).Copy();

        if (list == null)
            return;

        if (PVPHelpAttackManager.Inst != null && PVPHelpAttackManager.Inst.Chara != null)
        {
            list.Add(PVPHelpAttackManager.Inst.Chara);
        }

        foreach (var tcb in list)
        {
            if (tcb._battleParamInfo.abilityData == null)
                continue;

            if (isOthers)
            {
                if (tcb == cb)
                {
                    continue;
                }
            }

            if (tcb != cb)
            {
                apParam.anotherChara = cb;
            }

            var pvpParam = new PVPAbilityParam(apParam);
            pvpParam.anotherChara = cb;
            pvpParam.isAllways = pvpParam.PVPSupportTime == 0;

            tcb.pvpCharaAction.Param.AddAbilityParam.AddAbilityData(pvpParam);
        }
    }

    /// <summary>
    /// Switched on at start together with condition 59 below. Both are excluded by IsTurnAbility,
    /// so AbilityEndCheck never expires them.
    /// </summary>
    private void ExecAddGuardRate()
    {
        if (!condList.Contains(79))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 79)
            {
                continue;
            }

            if (param.isActive)
            {
                continue;
            }

            param.useTurn = cb.pvpCharaAction.Param.Turn;
            param.isActive = true;
        }
    }

    private void ExecGuardDamageRate()
    {
        if (!condList.Contains(59))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 59)
            {
                continue;
            }

            if (param.isActive)
            {
                continue;
            }

            param.useTurn = cb.pvpCharaAction.Param.Turn;
            param.isActive = true;
        }
    }

    /// <summary>
    /// 能力上昇で永久的に効果　戦闘開始時のみ、ターンを見ずに常にtrue
    /// </summary>
    private void ExecParamUpAllways()
    {
        // Condition-1 entries switch on at start and get their counter keep effect; the buff
        // display is shown only for Leader skills. Turn expiry still applies unless isAllways is
        // set.
        if (!condList.Contains(1))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 1)
            {
                continue;
            }

            if (param.isActive)
            {
                continue;
            }

            param.useTurn = cb.pvpCharaAction.Param.Turn;
            param.isActive = true;

            if (param.skillType == eSkillType.Leader)
            {
                AddParamEffect(param, eSkillType.Leader);
            }

            AbilityKeepEffect(param, param.isActive);
        }
    }

    // 守護の効果をスタート時に適応させます
    public void ExecParamUpAllwaysGuardian()
    {
        // Activates guardian entries received from other characters, skipping those whose source
        // is the owner. Unlike the other start steps, this one does not check condList, and it
        // always shows the buff effects.
        foreach (var param in abilityParam)
        {
            if (param.conditionID != 167)
                continue;

            if (cb == param.anotherChara)
                continue;

            if (param.isActive)
                continue;

            param.useTurn = cb.pvpCharaAction.Param.Turn;
            param.isActive = true;

            AddParamEffect(param);

            AbilityKeepEffect(param, param.isActive);
        }
    }

    /// <summary>
    /// Adds hpUpVal to current and maximum HP for every condition-1 entry, active or not, and sets
    /// hpMaxStart to the new maximum. Each call adds the bonus again.
    /// </summary>
    private void ExecParamUpAllwaysSpecial()
    {
        if (!condList.Contains(1))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 1)
                continue;

            cb._battleParamInfo.hp += param.hpUpVal;
            cb._battleParamInfo.hpMax += param.hpUpVal;
            cb._battleParamInfo.hpMaxStart = cb._battleParamInfo.hpMax;
        }
    }

    /// <summary>
    /// Activates a condition-126 entry for a matching job unless one of the stats it raises is
    /// already raised by the character's own skills according to abilityFlag. For example, an entry
    /// with atkUpVal 10 is skipped when abilityFlag.atkUpVal is true. The method is virtual.
    /// </summary>
    protected virtual void ExecParamUpSpecialAbilityNull()
    {
        if (!condList.Contains(126))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 126)
            {
                continue;
            }

            if (param.isActive)
            {
                continue;
            }

            if (CheckJobType(param.conditionInt, cb._battleParamInfo.jobType) == false)
            {
                continue;
            }

            if (param.atkUpVal > 0 && abilityFlag.atkUpVal == true)
            {
                continue;
            }

            if (param.atkUpPer > 0 && abilityFlag.atkUpPer == true)
            {
                continue;
            }

            if (param.defUpVal > 0 && abilityFlag.defUpVal == true)
            {
                continue;
            }

            if (param.defUpPer > 0 && abilityFlag.defUpPer == true)
            {
                continue;
            }

            if (param.moveSpeedVal > 0 && abilityFlag.moveSpeedUp == true)
            {
                continue;
            }

            if (param.hitUpVal > 0 && abilityFlag.hitUp == true)
            {
                continue;
            }

            if (param.avoidUpVal > 0 && abilityFlag.avoidUp == true)
            {
                continue;
            }

            if (param.criticalUpVal > 0 && abilityFlag.criticalUp == true)
            {
                continue;
            }

            if (param.criticalDamageUpPer > 0 && abilityFlag.criticalDamageUp == true)
            {
                continue;
            }

            if (param.addGuardRate > 0 && abilityFlag.addGuardRate == true)
            {
                continue;
            }

            if (param.guardCutRate > 0 && abilityFlag.changeGuardRate == true)
            {
                continue;
            }

            param.useTurn = cb.pvpCharaAction.Param.Turn;
            param.isActive = true;

            if (param.skillType == eSkillType.Leader)
            {
                AddParamEffect(param, eSkillType.Leader);
            }
        }
    }

    /// <summary>
    /// Condition 95 switches on at start; AbilityEndCheck then counts its conditionInt down and
    /// switches it off.
    /// </summary>
    private void ExecStartUpGauge()
    {
        if (!condList.Contains(95))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 95)
            {
                continue;
            }

            if (param.isActive)
            {
                continue;
            }

            param.isActive = true;

            if (param.skillType == eSkillType.Leader)
            {
                AddParamEffect(param, eSkillType.Leader);
            }
        }
    }

    /// <summary>
    /// A condition-146 entry activates only if its source character's FindMindTargetBuff search
    /// with conditionInt includes the owner. It then gets the position keep effect and icon, which
    /// RemoveParamUpPosition undoes.
    /// </summary>
    private void ExecParamUpPosition()
    {
        const int cond_check = 146;

        if (!condList.Contains(cond_check))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != cond_check)
            {
                continue;
            }

            if (param.isActive)
            {
                continue;
            }

            var targetList = PVPCharaFindTargetMySelf.FindMindTargetBuff(param.anotherChara, param.conditionInt);

            if (!targetList.Contains(cb))
                continue;

            param.useTurn = cb.pvpCharaAction.Param.Turn;
            param.isActive = true;

            if (param.skillType == eSkillType.Leader)
            {
                AddParamEffect(param, eSkillType.Leader);
            }

            AbilityKeepEffect(param, param.isActive);

            cb.pvpCharaAction.StatusEffect.SetIconData(StatusIconType.UpPosition, false, false);
        }
    }

    /// <summary>
    /// Edge-triggered. The buff effect and counter keep effect are applied when the HP condition
    /// starts to hold, and the keep effect is removed when it stops. Nothing happens while the
    /// state is unchanged.
    /// </summary>
    private void ExecParamHpUpper()
    {
        if (!condList.Contains(4))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 4)
            {
                continue;
            }

            var flag = AbilityManager.IsHpUpper(cb._battleParamInfo, param.conditionFloat);
            var paramFlag = param.isActive;

            if (paramFlag == false && flag == true)
            {
                param.isActive = true;
                AddParamEffect(param);

                AbilityKeepEffect(param, true);
            }
            else if (paramFlag == true && flag == false)
            {
                param.isActive = false;
                AbilityKeepEffect(param, false);
            }
        }
    }

    /// <summary>
    /// Same edge-triggered switching as ExecParamHpUpper, using the HP-under test.
    /// </summary>
    private void ExecParamHpUnder()
    {
        if (!condList.Contains(5))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 5)
            {
                continue;
            }

            var hpUnder = AbilityManager.IsHpUnder(cb._battleParamInfo, param.conditionFloat);
            var paramFlag = param.isActive;

            if (paramFlag == false && hpUnder == true)
            {
                param.isActive = true;

                AddParamEffect(param);
                AbilityKeepEffect(param, true);
            }
            else if (paramFlag == true && hpUnder == false)
            {
                param.isActive = false;
                AbilityKeepEffect(param, false);
            }
        }
    }

    /// <summary>
    /// Condition 15 requires the owner's job to match conditionInt and shows Leader effects.
    /// Condition 148 activates without a job check here, since ReduceDamage checks it against the
    /// job passed there, and shows a job icon.
    /// </summary>
    private void ExecParamSpecificJob(int ability)
    {
        if (!condList.Contains(ability))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != ability)
            {
                continue;
            }

            if (param.isActive)
            {
                continue;
            }

            if (ability == 15 && CheckJobType(param.conditionInt, cb._battleParamInfo.jobType) == false)
            {
                continue;
            }

            param.useTurn = cb.pvpCharaAction.Param.Turn;
            param.isActive = true;

            if (param.skillType == eSkillType.Leader && ability == 15)
            {
                AddParamEffect(param, eSkillType.Leader);
            }

            if (ability == 148)
            {
                ParamSecificJobSetIcon(param.conditionInt);
            }
        }
    }

    /// <summary>
    /// Values outside 0 to 4 show nothing; 0 to 3 pick their own icon, and 4 falls through to the
    /// last one.
    /// </summary>
    private void ParamSecificJobSetIcon(int job)
    {
        if (job < 0 || 4 < job)
            return;

        var setIcon = job == 0 ? StatusIconType.LevelResetVG :
            job == 1 ? StatusIconType.LevelResetSH :
            job == 2 ? StatusIconType.LevelResetTK :
            job == 3 ? StatusIconType.LevelResetBR :
            StatusIconType.LevelResetCN;

        cb.pvpCharaAction.StatusEffect.SetIconData(setIcon, false, false);
    }

    /// <summary>
    /// Activates entries whose conditionInt equals the owner's title value; Leader skills also show
    /// their buffs.
    /// </summary>
    private void ExecParamSpecificTitle(int ability)
    {
        if (!condList.Contains(ability))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != ability)
            {
                continue;
            }

            if (param.isActive)
            {
                continue;
            }

            if (param.conditionInt != cb._battleParamInfo.title)
            {
                continue;
            }

            param.useTurn = cb.pvpCharaAction.Param.Turn;
            param.isActive = true;

            if (param.skillType == eSkillType.Leader)
            {
                AddParamEffect(param, eSkillType.Leader);
            }
        }
    }

    /// <summary>
    /// Entries recognised by IsEventBounsAbility switch on when conditionInt equals the current
    /// nonzero event_id and off otherwise, with condList ignored. The first pass adds up positive
    /// flat hpUpVal and the second positive hpUpPer. Both totals go to ExecHpBonus once, even when
    /// they are zero.
    /// </summary>
    private void ExecParamUpSpeceficEvent()
    {
        int val = 0;
        float per = 0;

        foreach (var param in abilityParam)
        {
            if (!Constants.IsEventBounsAbility(param.conditionID))
                continue;

            var flag = false;

            if (param.conditionInt == BattleDataManager.event_id && BattleDataManager.event_id != 0)
            {
                flag = true;
                if (param.hpUpVal > 0)
                {
                    val += param.hpUpVal;
                }
            }

            param.isActive = flag;
        }

        foreach (var param in abilityParam)
        {
            if (!Constants.IsEventBounsAbility(param.conditionID))
                continue;

            var flag = false;

            if (param.conditionInt == BattleDataManager.event_id && BattleDataManager.event_id != 0)
            {
                flag = true;
                if (param.hpUpPer > 0)
                {
                    per += param.hpUpPer;
                }
            }

            param.isActive = flag;
        }

        cb._battleParamInfo.abilityData.ExecHpBonus(per, val);
    }

    /// <summary>
    /// Condition-31 entries switch on at start; only Leader skills show their resist effects.
    /// </summary>
    private void ExecResistUpAllways()
    {
        if (!condList.Contains(31))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 31)
            {
                continue;
            }

            if (param.isActive)
            {
                continue;
            }

            param.useTurn = cb.pvpCharaAction.Param.Turn;
            param.isActive = true;

            if (param.skillType == eSkillType.Leader)
            {
                AddResistEffect(param, eSkillType.Leader);
            }
        }
    }

    /// <summary>
    /// Switching off changes no keep effect and shows nothing, unlike the HP stat conditions.
    /// </summary>
    private void ExecResistUpHpUnder()
    {
        if (!condList.Contains(32))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 32)
            {
                continue;
            }

            var flag = AbilityManager.IsHpUnder(cb._battleParamInfo, param.conditionFloat);
            var paramFlag = param.isActive;

            if (paramFlag == false && flag == true)
            {
                param.isActive = true;
                AddParamEffect(param);
            }
            else if (paramFlag == true && flag == false)
            {
                param.isActive = false;
            }
        }
    }

    /// <summary>
    /// Only entries with invisible set take part. Each switch also sets or clears the shared
    /// isInvisible and the material, so with several entries the last one to change decides.
    /// </summary>
    private void ExecInvisibleHpUpper()
    {
        if (!condList.Contains(34))
            return;
        
        foreach (var param in abilityParam)
        {
            if (param.conditionID != 34)
            {
                continue;
            }

            if (!param.invisible)
            {
                continue;
            }

            var flag = AbilityManager.IsHpUpper(cb._battleParamInfo, param.conditionFloat);
            var paramFlag = param.isActive;

            if (paramFlag == false && flag == true)
            {
                param.isActive = true;
                isInvisible = true;

                cb._charaMat.SetInvisible(true, true);
            }
            else if (paramFlag == true && flag == false)
            {
                param.isActive = false;
                isInvisible = false;

                cb._charaMat.SetInvisible(false, false);
            }
        }
    }

    /// <summary>
    /// Same switching as ExecInvisibleHpUpper, using the HP-under test; the HP test runs before the
    /// invisible check but does not affect which entries are skipped.
    /// </summary>
    private void ExecInvisibleHpUnder()
    {
        if (!condList.Contains(35))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 35)
            {
                continue;
            }

            var flag = AbilityManager.IsHpUnder(cb._battleParamInfo, param.conditionFloat);

            if (!param.invisible)
            {
                continue;
            }

            var paramFlag = param.isActive;

            if (paramFlag == false && flag == true)
            {
                param.isActive = true;
                isInvisible = true;

                cb._charaMat.SetInvisible(true, true);
            }
            else if (paramFlag == true && flag == false)
            {
                param.isActive = false;
                isInvisible = false;

                cb._charaMat.SetInvisible(false, false);
            }
        }
    }

    /// <summary>
    /// 透明化を発動
    /// </summary>
    public void ExecInvisible()
    {
        // Start-of-battle invisibility. useTurn is stamped so AbilityEndCheck can expire it and
        // clear the shared flag and material.
        if (!condList.Contains(33))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 33)
            {
                continue;
            }

            if (!param.invisible)
            {
                continue;
            }

            if (param.isActive)
            {
                continue;
            }

            param.isActive = true;
            param.useTurn = cb.pvpCharaAction.Param.Turn;

            isInvisible = true;
            cb._charaMat.SetInvisible(true, true);
        }
    }

    /// <summary>
    /// Switching on replaces the barrier slot; switching off clears it, even if another barrier
    /// entry is still active.
    /// </summary>
    private void ExecBarrierHpUpper()
    {
        if (!condList.Contains(64))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 64)
            {
                continue;
            }

            var flag = AbilityManager.IsHpUpper(cb._battleParamInfo, param.conditionFloat);
            var paramFlag = param.isActive;

            if (paramFlag == false && flag == true)
            {
                param.isActive = true;
                barrierData = new BarrierDataInfo(param);
            }
            else if (paramFlag == true && flag == false)
            {
                param.isActive = false;
                barrierData = null;
            }
        }
    }

    private void ExecBarrierHpUnder()
    {
        if (!condList.Contains(65))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 65)
            {
                continue;
            }

            var hpUnder = AbilityManager.IsHpUnder(cb._battleParamInfo, param.conditionFloat);
            var paramFlag = param.isActive;

            if (paramFlag == false && hpUnder == true)
            {
                param.isActive = true;
                barrierData = new BarrierDataInfo(param);
            }
            else if (paramFlag == true && hpUnder == false)
            {
                param.isActive = false;
                barrierData = null;
            }
        }
    }

    /// <summary>
    /// Only switches on. Once awakened, the entry stays active even if HP rises again; the gauge
    /// message appears only when dispName is set.
    /// </summary>
    private void ExecAwakeHpUnder()
    {
        if (!condList.Contains(70))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 70)
            {
                continue;
            }

            if (param.isActive)
            {
                continue;
            }

            if (!AbilityManager.IsHpUnder(cb._battleParamInfo, param.conditionFloat))
                continue;

            param.useTurn = cb.pvpCharaAction.Param.Turn;
            param.isActive = true;

            if (param.dispName != null)
            {
                cb._statusGauge.SetResultStatus(eStatusType.AttackUp, eSkillType.Ability, param.dispName);
            }

            Battle.CharaManager.CharaStatusChange(cb, StatusChangeType.Awake);
        }
    }

    /// <summary>
    /// バリアを発動
    /// </summary>
    public void ExecBarrier()
    {
        // Start-of-battle barriers. When several entries activate, the last in list order fills
        // the slot; AbilityEndCheck clears it on expiry.
        if (!condList.Contains(63))
            return;

        foreach (var param in abilityParam)
        {
            if (param.conditionID != 63)
            {
                continue;
            }

            if (param.isActive)
            {
                continue;
            }

            param.isActive = true;
            param.useTurn = cb.pvpCharaAction.Param.Turn;
            barrierData = new BarrierDataInfo(param);
        }
    }

    /// <summary>
    /// True when any snapshot or active entry has forced-avoid charges left. With delCount, exactly
    /// one charge is spent per call, snapshots first. A snapshot with 1 charge and an entry with 2
    /// give true; the snapshot drops to 0 and is removed, and the entry keeps 2. An ability entry
    /// that runs out is deactivated and removed from abilityParam.
    /// </summary>
    public bool IsExecForceAvoid(bool delCount = true)
    {
        var removeParam = new List<AddParamData>();

        bool flag = false;

        bool dcf = false;

        foreach (var param in addParamList)
        {
            if (param.absoluteAvoid > 0)
            {
                if (delCount && dcf == false)
                {
                    dcf = true;
                    param.absoluteAvoid--;
                    if (param.absoluteAvoid <= 0)
                    {
                        removeParam.Add(param);
                    }
                }
                flag = true;
            }
        }

        foreach (var param in removeParam)
        {
            addParamList.Remove(param);
        }

        var removeParam2 = new List<PVPAbilityParam>();

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            if (param.absoluteAvoid > 0)
            {
                if (delCount && dcf == false)
                {
                    dcf = true;

                    param.absoluteAvoid--;

                    if (param.absoluteAvoid <= 0)
                    {
                        param.isActive = false;
                        removeParam2.Add(param);
                    }
                }

                flag = true;
            }
        }

        foreach (var param in removeParam2)
        {
            abilityParam.Remove(param);
        }

        return flag;
    }

    /// <summary>
    /// Total charges remaining across snapshots and active entries; nothing is spent.
    /// </summary>
    public int GetCountForceAvoid()
    {
        int count = 0;

        foreach (var param in addParamList)
        {
            if (param.absoluteAvoid > 0)
            {
                count += param.absoluteAvoid;
            }
        }

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            if (param.absoluteAvoid > 0)
            {
                count += param.absoluteAvoid;
            }
        }

        return count;
    }

    /// <summary>
    /// Unlike forced avoid, forced-hit charges are only read here and never spent.
    /// </summary>
    public bool IsExecForceHit()
    {
        bool flag = false;

        foreach (var param in addParamList)
        {
            if (param.absoluteHit > 0)
            {
                flag = true;
            }
        }

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            if (param.absoluteHit > 0)
            {
                flag = true;
            }
        }

        return flag;
    }

    public int GetCountForceHit()
    {
        int count = 0;

        foreach (var param in addParamList)
        {
            if (param.absoluteHit > 0)
            {
                count += param.absoluteHit;
            }
        }

        foreach (var param in abilityParam)
        {
            if (!param.isActive)
                continue;

            if (param.absoluteHit > 0)
            {
                count += param.absoluteHit;
            }
        }

        return count;
    }

    /// <summary>
    /// Shows one status effect per positive resist field; it only changes the display, and the
    /// rates are read later by the Get methods.
    /// </summary>
    private void AddResistEffect(PVPAbilityParam apParam, eSkillType skillType = eSkillType.None)
    {
        if (apParam.paralyzeResistRate > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.StunResist, skillType);

        if (apParam.poisonResistRate > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.PoisonResist, skillType);

        if (apParam.sparkResistRate > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.PoisonResist, skillType);

        if (apParam.blindResistRate > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.BlindResist, skillType);

        if (apParam.slowResistRate > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.SlowResist, skillType);

        if (apParam.skillBanResistRate > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.SkillBanResist, skillType);

        if (apParam.mindBanResistRate > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.MindBanResist, skillType);

        if (apParam.allResistRate > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.AllResist, skillType);
    }

    /// <summary>
    /// Shows one status effect per positive field, with up and down fields mapped to separate
    /// effects and absoluteAvoid sharing the avoid-up effect. It changes only the display; the
    /// values are read later by the Get methods.
    /// </summary>
    private void AddParamEffect(PVPAbilityParam apParam, eSkillType skillType = eSkillType.None)
    {
        if (apParam.atkUpVal > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.AttackUp, skillType);

        if (apParam.atkUpPer > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.AttackUp, skillType);

        if (apParam.atkDownVal > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.AttackDown, skillType);

        if (apParam.atkDownPer > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.AttackDown, skillType);

        if (apParam.defUpVal > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.GuardUp, skillType);

        if (apParam.defUpPer > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.GuardUp, skillType);

        if (apParam.defDownVal > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.GuardDown, skillType);

        if (apParam.defDownPer > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.GuardDown, skillType);

        if (apParam.moveSpeedVal > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.PVPMoveSpeedUp, skillType);

        if (apParam.moveSpeedDownVal > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.PVPMoveSpeedDown, skillType);

        if (apParam.hitUpVal > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.HitUp, skillType);

        if (apParam.absoluteHit > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.ForceHit, skillType);

        if (apParam.hitDownVal > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.HitDown, skillType);

        if (apParam.avoidUpVal > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.AvoidUp, skillType);

        if (apParam.absoluteAvoid > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.AvoidUp, skillType);

        if (apParam.avoidDownVal > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.AvoidDown, skillType);

        if (apParam.criticalUpVal > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.CriticalRateUp, skillType);

        if (apParam.criticalDownVal > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.CriticalRateDown, skillType);
        
        if (apParam.criticalDamageUpPer > 0)
            cb.pvpCharaAction.StatusEffect.SetBuffEffect(eStatusType.CriticalDamageUp, skillType);
    }

    /// <summary>
    /// IDs listed here return false, so AbilityEndCheck never expires them by turn count; every
    /// other ID returns true.
    /// </summary>
    private bool IsTurnAbility(int condID)
    {
        if (condID == 5)
        {
            return false;
        }
        if (condID == 4)
        {
            return false;
        }
        if (condID == 32)
        {
            return false;
        }
        if (condID == 52)
        {
            return false;
        }
        if (condID == 56)
        {
            return false;
        }
        if (condID == 36)
        {
            return false;
        }
        if (condID == 44)
        {
            return false;
        }
        if (condID == 49)
        {
            return false;
        }
        if (condID == 50)
        {
            return false;
        }
        if (condID == 51)
        {
            return false;
        }
        if (condID == 34)
        {
            return false;
        }
        if (condID == 35)
        {
            return false;
        }
        if (condID == 64)
        {
            return false;
        }
        if (condID == 65)
        {
            return false;
        }
        if (condID == 79)
        {
            return false;
        }
        if (condID == 59)
        {
            return false;
        }
        if (condID == 70)
        {
            return false;
        }
        if (condID == 72)
        {
            return false;
        }
        if (condID == 95)
        {
            return false;
        }
        if (condID == 108)
        {
            return false;
        }
        if (condID == 109)
        {
            return false;
        }
        if (condID == 110)
        {
            return false;
        }
        if (condID == 111)
        {
            return false;
        }
        return true;
    }

    private bool CheckParamUpJobType(CharaBehavior chara, int id)
    {
        //1全体
        if (id == 1)
        {
            // Everything but 1 is decided by the job: 2 to 8 each accept one job as the switch
            // shows, and any other ID or job is rejected.
            return true;
        }

        switch (chara._battleParamInfo.jobType)
        {
            case JOB_TYPE.FIGHTER:
                return id == 2;
            case JOB_TYPE.SHOOTER:
                return id == 3;
            case JOB_TYPE.TANK:
                return id == 4;
            case JOB_TYPE.BRAVE:
                return id == 5;
            case JOB_TYPE.CANNON:
                return id == 6;
            case JOB_TYPE.ALL_FIGHTER:
                return id == 7;
            case JOB_TYPE.ALL_SHOOTER:
                return id == 8;
        }
        return false;
    }

    /// <summary>
    /// Values 0 to 4, 10 and 11 accept one job each. Values 5 to 9 accept every job except those
    /// listed, e.g. 5 rejects SHOOTER and CANNON. 99 accepts any job, and other values reject. This
    /// numbering differs from CheckParamUpJobType's.
    /// </summary>
    private bool CheckJobType(int cond, JOB_TYPE job)
    {
        switch (cond)
        {
            case 0:
                if (job != JOB_TYPE.FIGHTER)
                {
                    return false;
                }
                break;
            case 2:
                if (job != JOB_TYPE.TANK)
                {
                    return false;
                }
                break;
            case 1:
                if (job != JOB_TYPE.SHOOTER)
                {
                    return false;
                }
                break;
            case 3:
                if (job != JOB_TYPE.BRAVE)
                {
                    return false;
                }
                break;
            case 4:
                if (job != JOB_TYPE.CANNON)
                {
                    return false;
                }
                break;
            case 5:
                if (job == JOB_TYPE.SHOOTER || job == JOB_TYPE.CANNON)
                {
                    return false;
                }
                break;
            case 6:
                if (job == JOB_TYPE.FIGHTER || job == JOB_TYPE.TANK || job == JOB_TYPE.BRAVE)
                {
                    return false;
                }
                break;
            case 7:
                if (job == JOB_TYPE.BRAVE || job == JOB_TYPE.CANNON)
                {
                    return false;
                }
                break;
            case 8:
                if (job == JOB_TYPE.FIGHTER || job == JOB_TYPE.TANK || job == JOB_TYPE.SHOOTER)
                {
                    return false;
                }
                break;
            case 9:
                if (job == JOB_TYPE.SHOOTER || job == JOB_TYPE.BRAVE || job == JOB_TYPE.CANNON)
                {
                    return false;
                }
                break;
            case 10:
                if (job != JOB_TYPE.ALL_FIGHTER)
                {
                    return false;
                }
                break;
            case 11:
                if (job != JOB_TYPE.ALL_SHOOTER)
                {
                    return false;
                }
                break;
            case 99:
                return true;
            default:
                return false;
        }
        return true;
    }

    /// <summary>
    /// Maps activation to persistent keep effects. Conditions 1, 4 and 5 add or remove the
    /// counter-attack effect when counterAtkRate is positive, 146 always toggles the position
    /// effect, and other IDs do nothing.
    /// </summary>
    private void AbilityKeepEffect(PVPAbilityParam param, bool active)
    {
        switch (param.conditionID)
        {
            case 1:
                if (param.counterAtkRate > 0)
                {
                    KeepEffect(CharaStatus.KeepEffectType.COUNTER_ATK, active);
                }
                break;

            case 5:
                if (param.counterAtkRate > 0)
                {
                    KeepEffect(CharaStatus.KeepEffectType.COUNTER_ATK, active);
                }
                break;

            case 4:
                if (param.counterAtkRate > 0)
                {
                    KeepEffect(CharaStatus.KeepEffectType.COUNTER_ATK, active);
                }
                break;

            case 146:
                KeepEffect(CharaStatus.KeepEffectType.PARAM_UP_POSITION, active);
                break;
        }
    }

    /// <summary>
    /// Adds the keep effect when active is true and removes it otherwise; callers pass the entry's
    /// new isActive state.
    /// </summary>
    private void KeepEffect(CharaStatus.KeepEffectType type, bool active)
    {
        if (active == true)
        {
            cb.pvpCharaAction.KeepEffect.AddKeepData(type);
        }
        else
        {
            cb.pvpCharaAction.KeepEffect.RemoveKeepData(type);
        }
    }
}
