/*
 * Applies battle ability entries to characters and answers condition checks for them.
 * ExecResistAbility walks each eligible character's abilityList and sends every entry to
 * ExecParamSetAbility. Entries that apply are removed. Entries whose conditionID has a convertList
 * mapping are rewritten and passed to ExecGiveAbility, which either applies new copies at once or
 * appends them to other characters' lists. ExecStartAbility builds each character's indexList of
 * distinct condition IDs and runs game-start setup, and ExecEventSpecificAbility adds buffs in
 * event battles. State lives on the CharaBehavior objects and the PlayerManager, BattleManager and
 * BattleDataManager globals.
 */
using System;
using System.Collections.Generic;
using Battle;
using BattleData;
using Battle.UI;
using UnityEngine;

public class AbilityManager
{
    /// <summary>
    /// Maps a condition ID to the ID an entry gets when ExecResistAbility spreads it to other
    /// characters. Some keys map to themselves, so those entries keep their ID. IDs missing from
    /// this table make GetConvertSkillId return 0, and such entries are not spread.
    /// </summary>
    public static readonly Dictionary<int, int> convertList = new Dictionary<int, int>
    {
        {  2,   1}, {  3,   1}, {  7,   6}, {  8,   6}, { 19,  18},
        { 21,  20}, { 16,  15}, { 17,  15}, { 27,  27}, { 74,  74},

        { 22,  22}, { 46,  45}, { 14,  12}, { 11,   9}, { 13,  12},
        { 10,   9}, { 24,  23}, { 26,  25}, { 98,  31}, { 99,  32},

        {100, 103}, {101, 102}, {126, 126}, {135,   5}, {134,   4},
        {142, 141}, {146, 146}, {151,  43}, {158, 157}, {159, 157},
        {161, 160}
    };

    // 船で使った時の誘導スキル変換用
    public static readonly Dictionary<int, int> convertShipList = new Dictionary<int, int>
    {
        { 13,  12 },
        { 10,  9  },
        { 16,  15 },
        { 24,  23 }, 
        { 26,  25 },
        { 66,  66 }
    };

    // 他キャラに付与する誘導スキルID ※スタート効果は他キャラ起動できないため解除処理が必要なスキルはここに追加しない 
    public static readonly List<int> othersList = new List<int> {
        3,      // WSブースター
        8,      // SSブースター
        14,     // クロスブースター
        11,     // Eクロスブースター

        17,     // ATKブースター
        27,     // スタンの予防法
        74,     // 毒抑制
        22,     // ホーリーランサー

        159     // インスペクトビューX
    };

    // バトル開始時に船へ付与する誘導スキルID
    public static readonly List<int> shipStartList = new List<int>()
    {
        2, 16, 19, 24, 26, 41, 42, 46, 58, 66,
    };

	/// <summary>
	/// Uses convertList or convertShipList depending on isShip and returns the mapped ID, or 0 when
	/// the chosen table lacks the key. For example, id 13 gives 12 either way. Id 66 gives 0 with
	/// isShip false, because only convertShipList holds it.
	/// </summary>
	public static int GetConvertSkillId(int id, bool isShip = false)
	{
        if (!isShip && convertList.ContainsKey(id))
        {
            return convertList[id];
        }
        else if(isShip && convertShipList.ContainsKey(id))
        {
            return convertShipList[id];
        }
        else
        {
            // 0 is the no-conversion result; ExecResistAbility skips entries for which it gets 0.
            return 0;
        }
	}
    
	/// <summary>
	/// True only for IDs in othersList; ExecResistAbility passes this as isOthers, which makes
	/// ExecGiveAbility leave out the skill holder itself.
	/// </summary>
	public static bool IsOthersSkill(int id)
	{
        if (othersList.Contains(id))
        {
            return true;
        }

        return false;
	}

    // HP割合条件変換
    public static bool IsHpUpper(BattleParam param, float hpRate)
    {
        if (param == null)
        {
            return false;
        }

        // Both values are cast to float so the ratio keeps its fraction, and the test includes
        // equality: hp 30 of hpMax 100 gives 0.3, which passes for hpRate 0.3.
        if ((float)param.hp / (float)param.hpMax >= hpRate)
        {
            return true;
        }
        return false;
    }

    public static bool IsHpUnder(BattleParam param, float hpRate)
    {
        if (param == null)
        {
            return false;
        }

        // A character at 0 HP or below is reported as not under the rate, so a defeated character
        // never meets a low-HP condition, even though 0 / hpMax would be below any positive rate.
        if (param.hp <= 0)
        {
            return false;
        }

        // For example, hp 20 of hpMax 100 with hpRate 0.2 gives 0.2 <= 0.2, which is true.
        if ((float)param.hp / (float)param.hpMax <= hpRate)
        {
            return true;
        }
        return false;
    }

    // ボス判定
    public static bool IsBoss(CharaBehavior target)
    {
        if (target == null)
        {
            return false;
        }

        if (target._enemyInfo == null)
        {
            return false;
        }

        // Only characters with _enemyInfo can count as bosses; a character without it, such as a
        // player character, is never one.
        if (Constants.IsBossType(target._enemyInfo.type))
        {
            return true;
        }
        return false;
    }

    // 乗れる/降りれる判定
    public static bool IsShip(CharaBehavior target)
    {
        if (target == null)
        {
            return false;
        }

        if (target._battleParamInfo == null)
        {
            return false;
        }

        // Ship status depends solely on moveType; missing param info reads as not a ship.
        if (target._battleParamInfo.moveType == MOVE_TYPE.SHIP)
        {
            return true;
        }
        return false;
    }

    // 特性持ち判定
    public static bool IsHaveAttribute(CharaBehavior target,string attr)
    {
        if (target == null)
        {
            return false;
        }

        if (target._battleParamInfo == null)
        {
            return false;
        }

        // Delegates to the param info's own attribute check, after guarding both nulls.
        if (target._battleParamInfo.IsHaveAttribute(attr))
        {
            return true;
        }
        return false;
    }

    // バトル効果条件用状態異常判定
    public static bool IsAbnormalStatus(CharaBehavior target, int type)
    {
        if (target == null)
        {
            return false;
        }

        if (target._charaStatus == null)
        {
            return false;
        }

        // Each status and its NO_MORE variant report the same raw state here, so any inversion for
        // the NO_MORE variants happens outside this method. Types not listed leave check false.
        bool check = false;
        switch(type)
        {
            case (int)ABILITY_CONDITION.ABNORMAL_BAD:
            case (int)ABILITY_CONDITION.ABNORMAL_NO_MORE_BAD:
                check = target._charaStatus.IsAbnormalStatus();
                break;
            case (int)ABILITY_CONDITION.ABNORMAL_PARALYZED:
            case (int)ABILITY_CONDITION.ABNORMAL_PARALYZED_NO_MORE:
                // A status counts as active while its remaining time is above zero.
                check = target._charaStatus._paralyzedTime > 0.0f;
                break;
            case (int)ABILITY_CONDITION.ABNORMAL_POISON:
            case (int)ABILITY_CONDITION.ABNORMAL_POISON_NO_MORE:
                check = target._charaStatus._poisonTime > 0.0f;
                break;
            case (int)ABILITY_CONDITION.ABNORMAL_BLIND:
            case (int)ABILITY_CONDITION.ABNORMAL_BLIND_NO_MORE:
                check = target._charaStatus._blindTime > 0.0f;
                break;
            case (int)ABILITY_CONDITION.ABNORMAL_SLOW:
            case (int)ABILITY_CONDITION.ABNORMAL_SLOW_NO_MORE:
                check = target._charaStatus._slowTime > 0.0f;
                break;
        }

        return check;
    }

    // バトル効果条件用マナ数判定
    public static bool IsManaUpper(int col,int num)
    {
        // Remaps the condition's col to a mana type index: 0→1, 1→2, 2→0 and 3→10. Any other col
        // becomes -1, which means the total count over all types. For example, col 3 with num 2
        // checks CountType(10) >= 2.
        int colSelect = col == 0 ? 1  :
                        col == 1 ? 2  :
                        col == 2 ? 0  :
                        col == 3 ? 10 : -1;

        // The count always comes from the player's manaStocker, whichever character holds the
        // ability.
        Battle.ManaStocker manaStocker = PlayerManager.Get().manaStocker;
        int mana = colSelect==-1 ? manaStocker.Count : manaStocker.CountType(colSelect);
        return mana >= num ? true : false;
    }

	/// <summary>
	/// Puts an entry built from param on each character in allChara except map chips, ships and
	/// characters without abilityData. Each new entry is first tried through ExecParamSetAbility
	/// with isContinue false, and it is appended to the target's abilityList only if that call
	/// rejects it.
	/// </summary>
	public static void ExecGiveAbility(List<CharaBehavior> allChara, AbilityParam param, CharaBehavior chara, bool isOthers = false)
	{
        foreach (CharaBehavior target in allChara)
        {
            // マップチップ除外
            if (target._battleParamInfo.moveType == MOVE_TYPE.MAP_CHIP)
            {
                continue;
            }

            // 船除外（船1隻だけなら除外処理だけで良い）
            if (target._battleParamInfo.moveType == MOVE_TYPE.SHIP)
            {
                continue;
            }

            if (target._battleParamInfo.abilityData == null)
            {
                continue;
            }

            // A new AbilityParam per target, so setting anotherChara or calling InitNoUseShipParam
            // touches only this target's entry.
            AbilityParam ability = new AbilityParam(param);

            // 乗船時付与の船だった場合は『使用不能スキル』（主にステ上昇）であるためヌル値化
            // それ以外はそのまま付与
            if (chara._battleParamInfo.moveType != MOVE_TYPE.SHIP)
            {
                // スキル保持者は除外
                if (isOthers && target == chara)
                {
                    continue;
                }

                // フィルター系判定
                if(ability.conditionID == (int)ABILITY_CONDITION.GROUP_JOB_TYPE)
                {
                    // Job, size and flying filters use 0 for any. jobType and flyingType are
                    // stored one above the target's values, so an ability jobType of 1 matches a
                    // target whose jobType enum value is 0. These filters run only when the giver
                    // is not a ship.
                    if (ability.jobType > 0 && ability.jobType != (int)target._battleParamInfo.jobType + 1)
                    {
                        continue;
                    }

                    if (ability.machineSize > 0 && ability.machineSize != target._battleParamInfo.machineSize)
                    {
                        continue;
                    }

                    if (ability.flyingType > 0 && ability.flyingType != target._battleParamInfo.fly + 1)
                    {
                        continue;
                    }
                }

                // anotherChara is set only on copies given to others. ExecResistAbility never
                // converts entries that have it, so a given entry cannot spread a second time.
                if (target != chara)
                {
                    // 相打ち誘導のために保存
                    ability.anotherChara = chara;
                }
            }
            else
            {
                // 船向け付与の場合はヌル値しておく
                ability.InitNoUseShipParam();
            }

            // True means the effect was written at once and the copy is dropped; false keeps it
            // for later passes.
            if (!ExecParamSetAbility(ability, false, target))
            {
                target._battleParamInfo.abilityData.abilityList.Add(ability);
            }
        }
	}

    /// <summary>
    /// For each non-map-chip, non-ship character with entries, applies or spreads every entry in
    /// its abilityList. isContinue is passed through to ExecParamSetAbility, where it holds back
    /// start-only effects.
    /// </summary>
    public static void ExecResistAbility(List<CharaBehavior> allChara, bool isContinue)
    {
        foreach (CharaBehavior target in allChara)
        {
            // マップチップ除外
            if (target._battleParamInfo.moveType == MOVE_TYPE.MAP_CHIP)
            {
                continue;
            }

            // 船除外（船1隻だけなら除外処理だけで良い）
            if (target._battleParamInfo.moveType == MOVE_TYPE.SHIP)
            {
                continue;
            }

            if (target._battleParamInfo.abilityData == null)
            {
                continue;
            }
            if (target._battleParamInfo.abilityData.abilityList.Count <= 0)
            {
                continue;
            }

            // 相打ち化した時に他キャラに付与する可能性があるため一旦ビルド
            List<AbilityParam> list = target._battleParamInfo.abilityData.abilityList;
            // Iterates backward so removing the current entry does not shift unvisited ones.
            // Copies that ExecGiveAbility appends to this same list land past i and are not
            // revisited in this pass.
            for (int i = (list.Count - 1); i >= 0; --i)
            {
                // 通常付与
                if (ExecParamSetAbility(list[i], isContinue, target))
                {
                    list.Remove(list[i]);
                    continue;
                }

                // 相打ち誘導による他キャラ付与
                // 付与スキルは必ず相打ち
                if (list[i].anotherChara != null)
                {
                    continue;
                }
                // Conversion always uses the non-ship table. An entry with no mapping stays in the
                // list for a later pass.
                int id = GetConvertSkillId(list[i].conditionID);
                if (id == 0)
                {
                    continue;
                }

                // isOthers is read from the ID before the next line overwrites it. For example, ID
                // 3 is in othersList and converts to 1, which is not, so swapping the two lines
                // would change the result.
                bool isOthers = IsOthersSkill(list[i].conditionID);

                list[i].conditionID = id;

                // allCharaを使用しているのは相打ち誘導のみのため
                ExecGiveAbility(allChara, list[i], target, isOthers);
                // The original entry leaves the holder's list. When isOthers is false, the holder
                // received its own copy from ExecGiveAbility.
                list.Remove(list[i]);
            }
        }

        return;
    }

    /// <summary>
    /// Applies one entry to chara by conditionID. It returns true when the entry is done and may be
    /// discarded, and false when the caller keeps or appends it. Unknown conditions return false.
    /// An early false can come after part of the effect is written: SKILL_COST_ALLIES sets
    /// addCrossComboDamageRate before its skillCost check.
    /// </summary>
    public static bool ExecParamSetAbility(AbilityParam ap, bool isContinue, CharaBehavior chara)
    {
        switch ((ABILITY_CONDITION)ap.conditionID)
        {
            // マナ付与
            case ABILITY_CONDITION.MANA_GET_START:
                // 敵には付与しない
                if (chara._charaParamInfo.IsEnemyChara)
                {
                    return false;
                }

                // 継続は除外
                if(isContinue)
                {
                    // Start mana is given only when isContinue is false. On a continued pass the
                    // false result keeps the entry in the list.
                    return false;
                }

                if(ap.manaStartUpVal<=0)
                {
                    return false;
                }

                // The mana element comes from the character's job. -1 means no element, and the
                // entry is kept.
                int manaTypeAdd = Constants.ConvertToElementType(chara._battleParamInfo.jobType);
				if (manaTypeAdd == -1)
				{
					return false;
				}
				
				// For example, manaStartUpVal 3 makes three AddMana calls of that type.
				for (int i = 0; i < ap.manaStartUpVal; i++)
				{
					PlayerManager.Get().AddMana(manaTypeAdd, false);
				}
				break;


			// コスト変更付与
			case ABILITY_CONDITION.SKILL_COST_ALLIES:
                // 敵には付与しない
                if (chara._charaParamInfo.IsEnemyChara)
                {
                    return false;
                }

                // addCrossComboDamageRate is assigned, not added, here and in the other skill
                // cases, so the last applied entry's value wins.
                chara._battleParamInfo.abilityData.addCrossComboDamageRate = ap.addCrossComboDamageRate;

                if (ap.skillCost <= 0)
                {
                    return false;
                }

                // The skill's cost is replaced by skillCost after conversion by
                // BattleDataUtil.GetManaCost for the character's job type.
                chara._battleParamInfo.skill.cost = BattleDataUtil.GetManaCost(ap.skillCost, chara._battleParamInfo.jobType);
                break;

            // 状態異常代入
            case ABILITY_CONDITION.SKILL_PATAMETER_CHANGE:
                // Status rates are replaced only when the entry's value is not near zero, so an
                // entry leaves alone any rate it does not set. healDown and resistDown instead add
                // to the existing values, and each adds skillTime to activeTime. An entry with
                // both therefore adds skillTime twice.
                if (!Constants.IsBattleNearZero(ap.paralyzeRate))
                {
                    chara._battleParamInfo.skill.paralyzeRate = ap.paralyzeRate;
                }
                if (!Constants.IsBattleNearZero(ap.poisonRate))
                {
                    chara._battleParamInfo.skill.poisonRate = ap.poisonRate;
                }
                if (!Constants.IsBattleNearZero(ap.blindRate))
                {
                    chara._battleParamInfo.skill.blindRate = ap.blindRate;
                }
                if (!Constants.IsBattleNearZero(ap.slowRate))
                {
                    chara._battleParamInfo.skill.slowRate = ap.slowRate;
                }
                if (!Constants.IsBattleNearZero(ap.healDown))
                {
                    chara._battleParamInfo.skill.healDown += ap.healDown;
                    chara._battleParamInfo.skill.healDownRate += ap.healDownRate;
                    //継続スキルだと後から付与できなくなるので注意
                    chara._battleParamInfo.skill.activeTime += ap.skillTime;
                }
                if (!Constants.IsBattleNearZero(ap.resistDown))
                {
                    chara._battleParamInfo.skill.resistDown += ap.resistDown;
                    chara._battleParamInfo.skill.resistDownRate += ap.resistDownRate;
                    chara._battleParamInfo.skill.activeTime += ap.skillTime;
                }
                if (ap.multiHit)
                {
                    // The flag is added only when it is not already present.
                    if (!Constants.GetAttackFlag(chara._battleParamInfo.skill.flag, ATTACK_FLAG.MULTIHIT))
                    {
                        chara._battleParamInfo.skill.flag = Constants.AddAttackFlag(chara._battleParamInfo.skill.flag, ATTACK_FLAG.MULTIHIT);
                    }
                }

                // blowPower accumulates, and only positive values are added.
                if(ap.blowPower > 0.0f)
                {
                    chara._battleParamInfo.skill.blowPower += ap.blowPower;
                }

                if (ap.barrierVoid)
                {
                    if (!Constants.GetAttackFlag(chara._battleParamInfo.skill.flag, ATTACK_FLAG.BARRIERVOID))
                    {
                        chara._battleParamInfo.skill.flag = Constants.AddAttackFlag(chara._battleParamInfo.skill.flag, ATTACK_FLAG.BARRIERVOID);
                    }
                }

                chara._battleParamInfo.abilityData.addCrossComboDamageRate = ap.addCrossComboDamageRate;
                break;

            // ダメージ変化 
            case ABILITY_CONDITION.SKILL_DAMAGE_RATE:
                // The damage rate accumulates across entries rather than being replaced.
                chara._battleParamInfo.skill.damageRate    += ap.skillDamageRate;

                chara._battleParamInfo.abilityData.addCrossComboDamageRate = ap.addCrossComboDamageRate;
                break;

            // 継続時間変化
            case ABILITY_CONDITION.SKILL_CONTINUE_TIME_CHANGE:
                chara._battleParamInfo.skill.activeTime    += ap.skillTime;

                chara._battleParamInfo.abilityData.addCrossComboDamageRate = ap.addCrossComboDamageRate;
                break;

            // ガード軽働き率変化
            case ABILITY_CONDITION.GUARD_CUT_RATE_GET:
                // Accumulates with no enemy check, so enemies receive it too.
                chara._battleParamInfo.guardCutRate    += ap.guardCutRate; 
                break;

            // 全属性のマナ獲得量変化
            case ABILITY_CONDITION.ALL_TYPE_MANA_GET_RATE:
                // 敵には付与しない
                if (chara._charaParamInfo.IsEnemyChara)
                {
                    return false;
                }

                // Adds to almightyManaGetRate, while VOLTAGE_CHARGE_QUANTITY_DOWN below adds the
                // same manaGetRate field to a different target field.
                chara._battleParamInfo.almightyManaGetRate += ap.manaGetRate;
                break;

            // ボルテージゲージ増加量
            // 敵には付与しない
            case ABILITY_CONDITION.VOLTAGE_CHARGE_QUANTITY_DOWN:
                if (chara._charaParamInfo.IsEnemyChara)
                {
                    return false;
                }

                chara._battleParamInfo.manaGetRate += ap.manaGetRate;
                break;

            // リジェネ
            case ABILITY_CONDITION.REGENE:
                // HP回復量か回復間隔のいずれかで検討
                if (chara._battleParamInfo.abilityData.regenerateInterval > 0.0f)
                {
                    // Compares HP per interval: a current 5 every 2 gives 2.5, and a new 6 every 3
                    // gives 2.0. The new entry is smaller, so the current values stay and the
                    // entry is still discarded as done. Equal or larger replaces. A zero current
                    // interval skips the comparison.
                    float defStandard = chara._battleParamInfo.abilityData.regeneratePer / chara._battleParamInfo.abilityData.regenerateInterval;
                    float exeStandard = ap.regeneratePer / ap.intervalTime;

                    if (exeStandard < defStandard)
                    {
                        break;
                    }
                }

                chara._battleParamInfo.abilityData.regeneratePer = ap.regeneratePer;
                chara._battleParamInfo.abilityData.regenerateInterval = ap.intervalTime;
                break;
 
            // バリア展開
            case ABILITY_CONDITION.BARRIER_NORMAL:
            case ABILITY_CONDITION.BARRIER_FIRST:
            case ABILITY_CONDITION.BARRIER_REGENE:
                // Every barrier field is overwritten, so the last barrier entry fully replaces
                // earlier ones. conditionFloat serves as the HP rate, and the condition ID records
                // which barrier variant applied.
                chara._battleParamInfo.abilityData.barrierAbilityType = ap.conditionID;
                chara._battleParamInfo.abilityData.barrierHpRate      = ap.conditionFloat;
                chara._battleParamInfo.abilityData.barrierActiveType  = ap.barrierActiveType;
                chara._battleParamInfo.abilityData.barrierType        = ap.barrierType;
                chara._battleParamInfo.abilityData.barrierDamagePer   = ap.barrierDamagePer;
                chara._battleParamInfo.abilityData.barrierDamageVal   = ap.barrierDamageVal;
                chara._battleParamInfo.abilityData.barrierCount       = ap.barrierCount;
                chara._battleParamInfo.abilityData.barrierUnbreakable = ap.barrierUnbreakable;
                chara._battleParamInfo.barrierName                    = ap.dispName;
                break;

            // ミラージュ展開
            case ABILITY_CONDITION.MIRAGE_NORMAL:
            case ABILITY_CONDITION.MIRAGE_FIRST:
            case ABILITY_CONDITION.MIRAGE_REGENE:
                // Mirage entries without invisible return false and stay in the list.
                if(!ap.invisible)
                {
                    return false;
                }
                chara._battleParamInfo.abilityData.invisibleAbilityType = ap.conditionID;
                chara._battleParamInfo.abilityData.invisibleHpRate      = ap.conditionFloat;
                break;

            case ABILITY_CONDITION.ADD_BONUS:
                // 敵には付与しない
                if (chara._charaParamInfo.IsEnemyChara)
                {
                    return false;
                }

                // PVPで使用することはないとは思うがシャットアウトしておく
                if (BattleDataManager.battle.rule.isPVP)
                {
                    return false;
                }

                // Adds treasureUpPer as a battle bonus, only for non-enemy holders outside PVP.
                BattleManager.Get().AddBonus(ap.treasureUpPer);
                break;

            default:
                return false;
        }

        // trueの場合は付与して終わる
        return true;
    }

    /// <summary>
    /// For each non-map-chip character with abilityData, rebuilds indexList from the entries left
    /// in abilityList. Unlike the other methods, ships are included in this step.
    /// </summary>
    public static void ExecStartAbility(List<CharaBehavior> allChara)
    {
        // marge effect in same battle start.
        foreach (CharaBehavior target in allChara)
        {
            // マップチップ除外
            if (target._battleParamInfo.moveType == MOVE_TYPE.MAP_CHIP)
            {
                continue;
            }

            if (target._battleParamInfo.abilityData == null)
            {
                continue;
            }

            // parameter marge.
            target._battleParamInfo.abilityData.indexList.Clear();
            foreach (AbilityParam ability in target._battleParamInfo.abilityData.abilityList)
            {
                // Keeps the first occurrence of each ID in list order, so IDs [5, 5, 9] give
                // indexList [5, 9].
                if(target._battleParamInfo.abilityData.indexList.Contains(ability.conditionID))
				{
					continue;
				}

				target._battleParamInfo.abilityData.indexList.Add(ability.conditionID);
            }

            // カットイン演出等を行わず、登場と同時に適用されるパターン
            // バトル中の常時者なので、船の場合はここで終了
            if (target._battleParamInfo.moveType == MOVE_TYPE.SHIP)
            {
                // Ships stop here and skip ExecGameStart and the hpMaxStart snapshot that follows.
                // For other characters, that snapshot is taken after ExecGameStart.
                continue;
            }

            // ゲーム開始時付与群挿入（現状はHPリジェネレートのみ）
            target._battleParamInfo.abilityData.ExecGameStart();

            // startUp用HP検討用
            target._battleParamInfo.hpMaxStart = target._battleParamInfo.hpMax;
        }
    }

    /// <summary>
    /// Runs only in event battles. When any character has an event-specific ability, each such
    /// character with abilityData gets a buff effect and a new hpMaxStart.
    /// </summary>
    public static void ExecEventSpecificAbility(List<CharaBehavior> allChara)
    {
		// イベントバトルでない場合はバフ不要
		if (BattleDataManager.event_id == 0)
		{
			return;
		}

        // 対象キャラを保持している場合のみ
        if(allChara.Exists(chara => chara._battleParamInfo.HasEventSpecificAbility()))
        {
            // The Exists scan only decides whether to loop at all; the per-character test below
            // still picks which characters get the buff.
            allChara.ForEach(chara =>
            {
                if (chara._battleParamInfo.abilityData == null)
                {
                    // Returning from the lambda skips only this character, like continue in a
                    // loop.
                    return;
                }

                if (chara._battleParamInfo.HasEventSpecificAbility())
                {
                    //バフエフェクトを付与
					if (BattleDataManager.battle.rule.isPVP)
					{
						// The PVP path sets the buff through pvpCharaAction's StatusEffect, while
						// other battles use _charaStatus.
						chara.pvpCharaAction.StatusEffect.SetBuffEffect(StatusMessage.eStatusType.EventSpecific, StatusMessage.eSkillType.Ability );
					}
					else
					{
						chara._charaStatus.SetBuffEffct(StatusMessage.eStatusType.EventSpecific, StatusMessage.eSkillType.Ability );
					}
					
                    // Overwrites any hpMaxStart set earlier, such as by ExecStartAbility, so hpMax
                    // at this call becomes the reference.
                    chara._battleParamInfo.hpMaxStart = chara._battleParamInfo.hpMax;
                }
            });
        }
    }
}
