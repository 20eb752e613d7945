/*
 * Mirrors the mind block of a BattleParam in public component fields so the values can be viewed
 * and edited. Init copies members from param.mind into the fields, and Set writes the fields back
 * into param.mind. Both methods handle the same set of members in the same order. If Set is called
 * before any Init, it writes the field defaults instead: 0, 0f, false and null, except
 * mindEffectName, which starts as an empty string.
 */
using UnityEngine;
using Battle;

public class DbgMindParam : MonoBehaviour
{
    /// <summary>
    /// Paired with param.mind.id. Each other copied field pairs with the member named like it
    /// without the "mind" prefix, for example mindAtkUpPer with atkUpPer and mindLv with lv.
    /// </summary>
    public int atvMindID;
    public float mindActiveTime;
    public int mindAtkLengthUpVal;
    public float mindAtkSpeedVal;
    public float mindMoveSpeedVal;
    public float mindCriticalUpVal;
    public float mindAtkUpPer;
    public float mindDefUpPer;
    public float mindDefDamagePer;
    public float mindAtkSpeedPer;
    public int mindHealVal;
    public float mindHealPer;
    /// <summary>
    /// Resist rates, one general and one per status, each copied one-to-one; this class does not
    /// combine or clamp them.
    /// </summary>
    public float mindAllResistRate;
    public float mindParalyzeResistRate;
    public float mindPoisonResistRate;
    public float mindSparkResistRate;
    public float mindBlindResistRate;
    public float mindSlowResistRate;
    public float mindSkillBanResistRate;
    public float mindMindBanResistRate;
    public bool mindInvisible;
    public float mindHitUpVal;
    public float mindAvoidUpVal;
    public bool mindMultiHit;
    public bool mindBarrierVoid;
    /// <summary>
    /// Recover flags, copied as independent booleans; this class does not link the general flag to
    /// the specific ones.
    /// </summary>
    public bool mindStatusRecover;
    public bool mindParalyzeRecover;
    public bool mindPoisonRecover;
    public bool mindBlindRecover;
    public bool mindSlowRecover;
    public bool mindSkillBanRecover;
    public bool mindMindBanRecover;
    public int mindGetManaOwn;
    public int mindGetManaAll;
    public float mindRecastDown;
    public bool mindProvoke;
    public int mindLv;
    public string mindText;
    public string mindName;
    public float mindLength;
    public float mindRange;
    public float mindAtkMotionSpeed;
    /// <summary>
    /// Declared after the other heal fields, but both methods copy it straight after mindHealPer.
    /// </summary>
    public int mindHealShipVal;
    public float mindHealShipPer;
    public bool mindDropManaAll;
    /// <summary>
    /// Regeneration settings are copied unchanged in both directions.
    /// </summary>
    public float mindRegeneratePer;
    public int mindRegenerateVal;
    public float mindRegenerateInterval;
    public int mindAutoType;

    /// <summary>
    /// The only field with an explicit initial value, so a Set before Init writes an empty string
    /// here rather than null.
    /// </summary>
    public string mindEffectName = string.Empty;

    /// <summary>
    /// Overwrites every copied field with the current param.mind values. The fields keep these
    /// values until they are edited or Init runs again. param and param.mind are dereferenced
    /// without a null check.
    /// </summary>
    public void Init(BattleParam param)
    {
        atvMindID = param.mind.id;
        mindActiveTime = param.mind.activeTime;
        mindAtkLengthUpVal = param.mind.atkLengthUpVal;
        mindAtkSpeedVal = param.mind.atkSpeedVal;
        mindMoveSpeedVal = param.mind.moveSpeedVal;
        mindCriticalUpVal = param.mind.criticalUpVal;
        mindAtkUpPer = param.mind.atkUpPer;
        mindDefUpPer = param.mind.defUpPer;
        mindDefDamagePer = param.mind.defDamagePer;
        mindAtkSpeedPer = param.mind.atkSpeedPer;
        mindHealVal = param.mind.healVal;
        mindHealPer = param.mind.healPer;
        mindHealShipVal = param.mind.healShipVal;
        mindHealShipPer = param.mind.healShipPer;
        mindAllResistRate = param.mind.allResistRate;
        mindParalyzeResistRate = param.mind.paralyzeResistRate;
        mindPoisonResistRate = param.mind.poisonResistRate;
        mindSparkResistRate = param.mind.sparkResistRate;
        mindBlindResistRate = param.mind.blindResistRate;
        mindSlowResistRate = param.mind.slowResistRate;
        mindSkillBanResistRate = param.mind.skillBanResistRate;
        mindMindBanResistRate = param.mind.mindBanResistRate;
        mindInvisible = param.mind.invisible;
        mindHitUpVal = param.mind.hitUpVal;
        mindAvoidUpVal = param.mind.avoidUpVal;
        mindMultiHit = param.mind.multiHit;
        mindBarrierVoid = param.mind.barrierVoid;
        mindStatusRecover = param.mind.statusRecover;
        mindParalyzeRecover = param.mind.paralyzeRecover;
        mindPoisonRecover = param.mind.poisonRecover;
        mindBlindRecover = param.mind.blindRecover;
        mindSlowRecover = param.mind.slowRecover;
        mindSkillBanRecover = param.mind.skillBanRecover;
        mindMindBanRecover = param.mind.mindBanRecover;
        mindGetManaOwn = param.mind.getManaOwn;
        mindGetManaAll = param.mind.getManaAll;
        mindLv = param.mind.lv;
        mindText = param.mind.text;
        mindName = param.mind.name;
        mindEffectName = param.mind.effectName;
        mindLength = param.mind.length;
        mindRange = param.mind.range;
        mindProvoke = param.mind.provoke;
        mindAtkMotionSpeed = param.mind.atkMotionSpeed;
        mindDropManaAll = param.mind.dropManaAll;
        mindRegeneratePer = param.mind.regeneratePer;
        mindRegenerateVal = param.mind.regenerateVal;
        mindRegenerateInterval = param.mind.regenerateInterval;
        mindAutoType = param.mind.autoType;
    }

    /// <summary>
    /// Overwrites each paired member of param.mind with the field value. Edits made on the
    /// component reach param.mind only when this is called.
    /// </summary>
    public void Set(BattleParam param)
    {
        param.mind.id = atvMindID;
        param.mind.activeTime = mindActiveTime;
        param.mind.atkLengthUpVal = mindAtkLengthUpVal;
        param.mind.atkSpeedVal = mindAtkSpeedVal;
        param.mind.moveSpeedVal = mindMoveSpeedVal;
        param.mind.criticalUpVal = mindCriticalUpVal;
        param.mind.atkUpPer = mindAtkUpPer;
        param.mind.defUpPer = mindDefUpPer;
        param.mind.defDamagePer = mindDefDamagePer;
        param.mind.atkSpeedPer = mindAtkSpeedPer;
        param.mind.healVal = mindHealVal;
        param.mind.healPer = mindHealPer;
        param.mind.healShipVal = mindHealShipVal;
        param.mind.healShipPer = mindHealShipPer;
        param.mind.allResistRate = mindAllResistRate;
        param.mind.paralyzeResistRate = mindParalyzeResistRate;
        param.mind.poisonResistRate = mindPoisonResistRate;
        param.mind.sparkResistRate = mindSparkResistRate;
        param.mind.blindResistRate = mindBlindResistRate;
        param.mind.slowResistRate = mindSlowResistRate;
        param.mind.skillBanResistRate = mindSkillBanResistRate;
        param.mind.mindBanResistRate = mindMindBanResistRate;
        param.mind.invisible = mindInvisible;
        param.mind.hitUpVal = mindHitUpVal;
        param.mind.avoidUpVal = mindAvoidUpVal;
        param.mind.multiHit = mindMultiHit;
        param.mind.barrierVoid = mindBarrierVoid;
        param.mind.statusRecover = mindStatusRecover;
        param.mind.paralyzeRecover = mindParalyzeRecover;
        param.mind.poisonRecover = mindPoisonRecover;
        param.mind.blindRecover = mindBlindRecover;
        param.mind.slowRecover = mindSlowRecover;
        param.mind.skillBanRecover = mindSkillBanRecover;
        param.mind.mindBanRecover = mindMindBanRecover;
        param.mind.getManaOwn = mindGetManaOwn;
        param.mind.getManaAll = mindGetManaAll;
        param.mind.lv = mindLv;
        param.mind.text = mindText;
        param.mind.name = mindName;
        param.mind.effectName = mindEffectName;
        param.mind.length = mindLength;
        param.mind.range = mindRange;
        param.mind.provoke = mindProvoke;
        param.mind.atkMotionSpeed = mindAtkMotionSpeed;
        param.mind.dropManaAll = mindDropManaAll;
        param.mind.regeneratePer = mindRegeneratePer;
        param.mind.regenerateVal = mindRegenerateVal;
        param.mind.regenerateInterval = mindRegenerateInterval;
        param.mind.autoType = mindAutoType;
    }


}
