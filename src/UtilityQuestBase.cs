/*
 * Sorts quest settings into special rule types and maps each type to an icon name and an
 * explanation text. IsBattleSpRuleAny checks the normal quest data and then the seiha data for the
 * id, returning true at the first rule that applies; normal data also counts when con is 1. The
 * two BattleSpRule overloads share their checks except the unit-limit bound. CreateQuestBase
 * copies seiha data into normal quest data.
 */
using System;

/// <summary>
/// クエスト関連ユーティリティ
/// </summary>
public class UtilityQuestBase
{
	/// <summary>
	/// 特別ルールタイプ
	/// </summary>
	public enum SpRuleType
	{
		/// <summary>行動艦数制限</summary>
		LIMIT_BATTLE_UNIT_NUM = 0,
		/// <summary>援護拒否(希望/要請)</summary>
		FRIEND_OFF,
		/// <summary>戦闘失敗条件(旧)</summary>
		BATTLE_FAILED_RULE,
		/// <summary>PvP　NONE CORE</summary>
		PVP_NONE_CORE,
		/// <summary>PvP FULL AUTO</summary>
		PVP_FULL_AUTO,		
	};

	/// <summary>
	/// 特別ルールのどれかを適応しているかチェックする
	/// </summary>
	/// <param name="qid"></param>
	/// <returns></returns>
	public static bool IsBattleSpRuleAny(int qid)
	{
		// Both lookups pass true as their second argument. A null result skips that data's checks,
		// so an id found in neither returns false.
		SSvQuestBaseData baseData = DataContext.GetQuestBaseData(qid, true);
		if (baseData != null) {
			if (BattleSpRule(ref baseData, SpRuleType.LIMIT_BATTLE_UNIT_NUM)) {
				return true;
			}
			if (BattleSpRule(ref baseData, SpRuleType.FRIEND_OFF)) {
				return true;
			}
			if (BattleSpRule(ref baseData, SpRuleType.BATTLE_FAILED_RULE)) {
				return true;
			}
			if (BattleSpRule(ref baseData, SpRuleType.PVP_NONE_CORE)) {
				return true;
			}
			if (BattleSpRule(ref baseData, SpRuleType.PVP_FULL_AUTO)) {
				return true;
			}
            // This con check applies only to normal quest data; the seiha branch has no such
            // check.
            if(baseData.con == 1)
            {
                return true;
            }
		}
		SSvQuestSeihaBaseData seiha = DataContext.GetQuestSeihaBaseData(qid, true);
		if (seiha != null) {
			if (BattleSpRule(ref seiha, SpRuleType.LIMIT_BATTLE_UNIT_NUM)) {
				return true;
			}
			if (BattleSpRule(ref seiha, SpRuleType.FRIEND_OFF)) {
				return true;
			}
			if (BattleSpRule(ref seiha, SpRuleType.BATTLE_FAILED_RULE)) {
				return true;
			}
			if (BattleSpRule(ref seiha, SpRuleType.PVP_NONE_CORE)) {
				return true;
			}
			if (BattleSpRule(ref seiha, SpRuleType.PVP_FULL_AUTO)) {
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// 特別ルールチェック(制海戦)
	/// </summary>
	/// <param name="baseData">制海クエスト設定情報</param>
	/// <param name="ruleType">ルール種類</param>
	/// <returns>true.適応している false.適応してない</returns>
	public static bool BattleSpRule(ref SSvQuestSeihaBaseData baseData, SpRuleType ruleType)
	{
		if (ruleType == SpRuleType.LIMIT_BATTLE_UNIT_NUM) {
			// Only btl_cnt from 1 to 6 counts as a unit limit; 0, or 7 and above, does not.
			return (0 < baseData.btl_cnt) && (baseData.btl_cnt < 7);
		}
		if (ruleType == SpRuleType.FRIEND_OFF) {
			// Only the exact sp_id 99 counts as friend support being off.
			return baseData.sp_id == 99;
		}
		if (ruleType == SpRuleType.BATTLE_FAILED_RULE) {
			// Rule values 4 and 5 both mean the battle-failed rule, while 7 and 8 are the two PvP
			// rules, so one rule value matches at most one type.
			return baseData.rule == 4 || baseData.rule == 5;
		}
		if (ruleType == SpRuleType.PVP_NONE_CORE) {
			return baseData.rule == 7;
		}
		if (ruleType == SpRuleType.PVP_FULL_AUTO) {
			return baseData.rule == 8;
		}
		return false;
	}

	/// <summary>
	/// 特別ルールチェック
	/// </summary>
	/// <param name="baseData">クエスト設定情報</param>
	/// <param name="ruleType">ルール種類</param>
	/// <returns>true.適応している false.適応してない</returns>
	public static bool BattleSpRule(ref SSvQuestBaseData baseData, SpRuleType ruleType)
	{
		if (ruleType == SpRuleType.LIMIT_BATTLE_UNIT_NUM) {
            // 演習のみ
			int battleUnitMaxLimit = baseData.battle_type == 1 ? 5 : 7;
			// With battle_type 1 the bound drops to 5. btl_cnt 5 with battle_type 1 therefore
			// returns false, while btl_cnt 5 with any other battle_type returns true.
			return (0 < baseData.btl_cnt) && (baseData.btl_cnt < battleUnitMaxLimit);
		}
		if (ruleType == SpRuleType.FRIEND_OFF) {
			return baseData.sp_id == 99;
		}
		if (ruleType == SpRuleType.BATTLE_FAILED_RULE) {
			return baseData.rule == 4 || baseData.rule == 5;
		}
		if (ruleType == SpRuleType.PVP_NONE_CORE) {
			return baseData.rule == 7;
		}
		if (ruleType == SpRuleType.PVP_FULL_AUTO) {
			return baseData.rule == 8;
		}
		return false;
	}

	/// <summary>
	/// 特別ルールアイコン名取得
	/// </summary>
	/// <param name="ruleType">ルールタイプ</param>
	/// <param name="parameter">対象パラメータ</param>
	/// <returns>特別ルールアイコン</returns>
	public static string GetSpRuleIcon(SpRuleType ruleType, int parameter)
	{
		if (ruleType == SpRuleType.LIMIT_BATTLE_UNIT_NUM) {
			if (0 < parameter && parameter < 7) {
				// The parameter is zero-padded to two digits, so 3 gives icon_sprule_limit_03;
				// values outside 1 to 6 fall through to null.
				return string.Format("icon_sprule_limit_{0:00}", parameter);
			}
		} else if (ruleType == SpRuleType.FRIEND_OFF) {
			return "icon_sprule_no_help";
		} else if (ruleType == SpRuleType.BATTLE_FAILED_RULE) {
			// For the battle-failed type the parameter is the rule value, so only 4 and 5 have
			// icons and any other value returns null.
			if (parameter == 4) {
				return "icon_sprule_survival";
			} else if (parameter == 5) {
				return "icon_sprule_escort";
			}
		} else if (ruleType == SpRuleType.PVP_NONE_CORE) {
			return "icon_sprule_nocore";
		} else if (ruleType == SpRuleType.PVP_FULL_AUTO) {
			return "icon_sprule_full_auto";
		}
		// Null means no icon exists for that type and parameter combination.
		return null;
	}

	/// <summary>
	/// 特別ルール説明文
	/// </summary>
	/// <param name="ruleType">ルールタイプ</param>
	/// <param name="parameter">対象パラメータ</param>
	/// <returns>特別ルール説明文</returns>
	public static string GetSpRuleExplain(SpRuleType ruleType, int parameter)
	{
		if (ruleType == SpRuleType.LIMIT_BATTLE_UNIT_NUM) {
			if (0 < parameter && parameter < 7) {
				// The [num] placeholder in the localized text is replaced with the unit count, so
				// a parameter of 4 inserts "4".
				return Localization.Get("QUEST_SELECT_QUEST_ITEM_SPRULE_EXPLAIN_LIMIT_BATTLE_UNIT").Replace("[num]", parameter.ToString());
			}
		} else if (ruleType == SpRuleType.FRIEND_OFF) {
			return Localization.Get("QUEST_SELECT_QUEST_ITEM_SPRULE_EXPLAIN_FRIEND_OFF");
		} else if (ruleType == SpRuleType.BATTLE_FAILED_RULE) {
			if (parameter == 4) {
				return Localization.Get("QUEST_SELECT_QUEST_ITEM_SPRULE_EXPLAIN_BATTLE_FAIL_SURVIVAL");
			} else if (parameter == 5) {
				return Localization.Get("QUEST_SELECT_QUEST_ITEM_SPRULE_EXPLAIN_BATTLE_FAIL_SHIP_DAMAGE");
			}
		} else if (ruleType == SpRuleType.PVP_FULL_AUTO) {
			return Localization.Get("QUEST_SELECT_QUEST_ITEM_SPRULE_EXPLAIN_FULL_AUTO");
		} else if (ruleType == SpRuleType.PVP_NONE_CORE) {
			return Localization.Get("QUEST_SELECT_QUEST_ITEM_SPRULE_EXPLAIN_NONE_CORE");
		}
		return null;
	}

	public static SSvQuestBaseData CreateQuestBase(SSvQuestSeihaBaseData seiha)
	{
        // type is fixed at 13 for every converted seiha quest. Fields not listed here, such as
        // battle_type, are left as the new object sets them, and the unit-limit check reads
        // battle_type.
        return new SSvQuestBaseData
        {
            id            = seiha.id,
            story_id      = seiha.story_id,
            name          = seiha.name,
            type          = 13,
            stamina       = seiha.stamina,
            lv            = seiha.lv,
            enemy_id      = seiha.enemy_id,
            stage_id      = seiha.stage_id,
            rule          = seiha.rule,
            grid          = seiha.grid,
            con           = seiha.con,
            prize_type    = seiha.prize_type,
            prize_id      = seiha.prize_id,
            prize_num     = seiha.prize_num,
            sp_id         = seiha.sp_id,
            btl_cnt       = seiha.btl_cnt
        };
    }
};
