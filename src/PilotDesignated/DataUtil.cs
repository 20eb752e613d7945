/*
 * Answers pilot-chip growth questions: whether a unit is designated, which growth record an
 * ability or rank step uses, whether the player holds enough items and CP, and how to deduct them
 * locally. Each cost check calls GetGrowthId, where 0 means no next step. It then reads the growth
 * record from DataContext and compares it with UserInfo.Inst. GetDispDesignatedBonus and
 * GetDispAbilityBonus sum the displayed bonuses into a BonusParam through SetDispAbilityBonus.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PilotDesignated {
	public class DataUtil {
		/// <summary>
		/// Chooses how GetGrowthId finds a growth id: PAbility through the arena pilot skill table,
		/// PilotRank through the pilot chip rank table.
		/// </summary>
		public enum GrowthType{
			PAbility  = 0,
			PilotRank = 1			//パイロット覚醒
		}

		/// <summary>
		/// PilotRank checks fail at once for ranks above this value, before any table lookup.
		/// </summary>
		public const int RANK_MAX = 5;
		public const int EQUIP_SLOT_MAX = 4;
		
		/// <summary>
		/// 専用機判定
		/// </summary>
		public static bool IsDesignated(int unitBaseId_) {
			UnitParamArenaBaseData ubad = DataContext.GetArenaUnitParam(unitBaseId_, false);
			// A unit is designated only when its arena data exists and has a nonzero
			// personalize_bonus_id.
			if (ubad == null || ubad.personalize_bonus_id == 0) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// グロースID取得
		/// </summary>
		public static int GetGrowthId(GrowthType type_, int id_, int rank_) {
			int gId = 0;
			switch(type_) {
			case GrowthType.PAbility:
				// A rank of 0 or below is looked up as rank 1.
				if (rank_ <= 0) {
					rank_ = 1;
				}
				SSvSkillUnitArenaPilotBaseData arenaPilotSkill = DataContext.GetSkillUnitArenaPilotBaseData(id_, rank_, true);
				// A missing skill row gives growth id 0, which every caller reads as no growth
				// step.
				if (arenaPilotSkill == null) {
					gId = 0;
				}
				else {
					gId = arenaPilotSkill.growth_id;
				}
				break;
			case GrowthType.PilotRank:
				// For PilotRank the rank is passed as given, with no clamping.
				gId = DataContext.GetPilotChipRankGrouthId(id_,rank_);
				break;
			}
			return gId;
		}
		/// <summary>
		/// 必要素材保持数判定
		/// </summary>
		public static bool IsEnoughNeedItem(GrowthType type_, int id_, int rank_,bool isDiscount_ = false) {
			// Rank 6 fails here; rank 5 still reaches the lookup, where a growth id of 0 also
			// fails.
			if (type_ == GrowthType.PilotRank) {
				if (rank_ > RANK_MAX) {
					return false;
				}
			}
			int gId = GetGrowthId (type_,id_,rank_);
			if (gId == 0) {
				return false;
			}
			SSvPilotChipGrowthBaseData data = DataContext.GetPilotChipGrowthBaseData(gId, true);
			// Each of the three item slots must be covered by the stock held, and isDiscount_ uses
			// the item_ppack_num counts instead. Example: item_num1 10 with 8 held fails, but with
			// isDiscount_ and item_ppack_num1 5 it passes.
			if ((isDiscount_ ? data.item_ppack_num1 : data.item_num1) > UserInfo.Inst.GetItemCount(data.item_id1)) {
				return false;
			}
			if ((isDiscount_ ? data.item_ppack_num2 : data.item_num2) > UserInfo.Inst.GetItemCount(data.item_id2)) {
				return false;
			}
			if ((isDiscount_ ? data.item_ppack_num3 : data.item_num3) > UserInfo.Inst.GetItemCount(data.item_id3)) {
				return false;
			}
			return true;
		}
		/// <summary>
		/// 必要消費端末通貨保持数判定
		/// </summary>
		public static bool IsEnoughNeedTgtItem(GrowthType type_, int tgtItemId_, int id_, int rank_,bool isDiscount_ = false) {
			if (type_ == GrowthType.PilotRank) {
				if (rank_ > RANK_MAX) {
					return false;
				}
			}
			int gId = GetGrowthId (type_,id_,rank_);
			if (gId == 0) {
				return false;
			}
			SSvPilotChipGrowthBaseData data = DataContext.GetPilotChipGrowthBaseData(gId, true);
			// Unlike IsEnoughNeedItem, only slots whose item id equals tgtItemId_ are checked; if
			// no slot uses that item the result is true.
			if (data.item_id1 == tgtItemId_) {
				if ((isDiscount_ ? data.item_ppack_num1 : data.item_num1) > UserInfo.Inst.GetItemCount(data.item_id1)) {
					return false;
				}
			}
			if (data.item_id2 == tgtItemId_) {
				if ((isDiscount_ ? data.item_ppack_num2 : data.item_num2) > UserInfo.Inst.GetItemCount(data.item_id2)) {
					return false;
				}
			}
			if (data.item_id3 == tgtItemId_) {
				if ((isDiscount_ ? data.item_ppack_num3 : data.item_num3) > UserInfo.Inst.GetItemCount(data.item_id3)) {
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// 強化時のローカルプレイヤーアイテム更新
		/// </summary>
		public static void ConsumeNeedItemLocalNum(GrowthType type_, int id_, int rank_,bool isDiscount_) {
			int gId = GetGrowthId (type_,id_,rank_);
			if (gId == 0) {
				return;
			}
			SSvPilotChipGrowthBaseData data = DataContext.GetPilotChipGrowthBaseData(gId, true);
			// A slot is deducted only when its normal count is above zero, even when the
			// discounted count is the one used. The amount is negated so AddItemCount lowers the
			// stock; for example item_num2 4 and item_ppack_num2 2 with isDiscount_ subtracts 2.
			if (data.item_num1 > 0) {
				UserInfo.Inst.AddItemCount (data.item_id1 , isDiscount_ ? -data.item_ppack_num1 : -data.item_num1);
			}
			if (data.item_num2 > 0) {
				UserInfo.Inst.AddItemCount (data.item_id2 , isDiscount_ ? -data.item_ppack_num2 : -data.item_num2);
			}
			if (data.item_num3 > 0) {
				UserInfo.Inst.AddItemCount (data.item_id3 , isDiscount_ ? -data.item_ppack_num3 : -data.item_num3);
			}
		}
		/// <summary>
		/// 必要CP保持数判定
		/// </summary>
		public static bool IsEnoughNeedCP(GrowthType type_, int id_, int rank_) {
			if (type_ == GrowthType.PilotRank) {
				if (rank_ > RANK_MAX) {
					return false;
				}
			}
			int gId = GetGrowthId (type_,id_,rank_);
			if (gId == 0) {
				return false;
			}
			SSvPilotChipGrowthBaseData data = DataContext.GetPilotChipGrowthBaseData(gId, true);
			// A nonzero cp_buy must be covered by CpAccounting alone, and cp_free is then ignored.
			// Otherwise cp_free may be covered by CPFree and CpAccounting together; for example
			// cp_free 100 with 60 free and 50 paid passes, since 110 is not below 100.
			if (data.cp_buy > 0) {
				if (data.cp_buy > UserInfo.Inst.CpAccounting) {
					return false;
				}
			}
			else if (data.cp_free > 0) {
                if (data.cp_free > (UserInfo.Inst.CPFree + UserInfo.Inst.CpAccounting))
                {
					return false;
                }
			}
			return true;
		}
		/// <summary>
		/// 強化時のローカルプレイヤーCP更新
		/// </summary>
		public static void ConsumeNeedCPLocalNum(GrowthType type_, int id_, int rank_) {
			int gId = GetGrowthId (type_,id_,rank_);
			if (gId == 0) {
				return;
			}
			SSvPilotChipGrowthBaseData data = DataContext.GetPilotChipGrowthBaseData(gId, true);
			// Follows the same split as IsEnoughNeedCP: cp_buy comes only from CpAccounting, while
			// cp_free is taken from CPFree first.
			if (data.cp_buy > 0) {
				UserInfo.Inst.CpAccounting -= data.cp_buy;
			}
			else if (data.cp_free > 0) {
				if( UserInfo.Inst.CPFree >= data.cp_free) {
					UserInfo.Inst.CPFree -= data.cp_free;
				}
				else {
					// Here over is the negative shortfall, so adding it lowers CpAccounting.
					// Example: CPFree 60 and cp_free 100 give over -40, leaving CPFree at 0 and
					// CpAccounting 40 lower.
					int over = UserInfo.Inst.CPFree - data.cp_free;
					UserInfo.Inst.CPFree = 0;
					UserInfo.Inst.CpAccounting += over;
				}
			}
		}
		/// <summary>
		/// 最大Lv判定
		/// </summary>
		public static bool IsMaxLv(GrowthType type_, int id_, int rank_) {
			// Rank 0 is never the max; for any other rank, a missing growth id of 0 counts as the
			// top level.
			if (rank_ == 0) {
				return false;
			}
			int gId = GetGrowthId (type_,id_,rank_);
			if (gId == 0) {
				return true;
			}
			return false;
		}
		/// <summary>
		/// 能力コスト取得
		/// </summary>
		public static int GetAbilityCost(int skill_id_, int skill_rank_) {
			// Rank 0 is looked up as rank 1; negative ranks are passed on unchanged.
			if (skill_rank_ == 0) {
				skill_rank_ = 1;
			}
			SSvSkillUnitArenaPilotBaseData arenaPilotSkill = DataContext.GetSkillUnitArenaPilotBaseData(skill_id_, skill_rank_, true);
			return arenaPilotSkill.cost;
		}

		/// <summary>
		/// 専用機ボーナスの取得
		/// </summary>
		public static BonusParam GetDispDesignatedBonus(SSvUnit unitData_) {
			// 変数初期化
			BonusParam retData = new BonusParam();
			// Each early return gives a zeroed BonusParam whose parts are already allocated, so
			// callers can read its fields directly.
			if (unitData_ == null || unitData_.chip == null) {
				return retData;
			}
			
			// A bonus exists only when the equipped chip has a nonzero personalize_id and the
			// unit's arena data names a bonus skill that can be found.
			if (unitData_.chip.personalize_id == 0) {
				return retData;
			}
			
			UnitParamArenaBaseData ubad = DataContext.GetArenaUnitParam(unitData_.bid, false);
			if (ubad == null) {
				return retData;
			}
			
			SSvSkillUnitBaseData skillUnitData = DataContext.GetSkillUnitArenaBaseData(ubad.personalize_bonus_id, true);
			if (skillUnitData == null) {
				return retData;
			}
			
			//専用機ボーナスはスキル内容すべて適用
			if (skillUnitData.prm1_type != 0) {
				SetDispAbilityBonus(skillUnitData.prm1_type, skillUnitData.prm1_val,unitData_,retData,true);
			}
			if (skillUnitData.prm2_type != 0) {
				SetDispAbilityBonus(skillUnitData.prm2_type, skillUnitData.prm2_val,unitData_,retData,true);
			}
			if (skillUnitData.prm3_type != 0) {
				SetDispAbilityBonus(skillUnitData.prm3_type, skillUnitData.prm3_val,unitData_,retData,true);
			}
			if (skillUnitData.prm4_type != 0) {
				SetDispAbilityBonus(skillUnitData.prm4_type, skillUnitData.prm4_val,unitData_,retData,true);
			}
			if (skillUnitData.prm5_type != 0) {
				SetDispAbilityBonus(skillUnitData.prm5_type, skillUnitData.prm5_val,unitData_,retData,true);
			}
			if (skillUnitData.prm6_type != 0) {
				SetDispAbilityBonus(skillUnitData.prm6_type, skillUnitData.prm6_val,unitData_,retData,true);
			}
			if (skillUnitData.prm7_type != 0) {
				SetDispAbilityBonus(skillUnitData.prm7_type, skillUnitData.prm7_val,unitData_,retData,true);
			}
			if (skillUnitData.prm8_type != 0) {
				SetDispAbilityBonus(skillUnitData.prm8_type, skillUnitData.prm8_val,unitData_,retData,true);
			}
			if (skillUnitData.prm9_type != 0) {
				SetDispAbilityBonus(skillUnitData.prm9_type, skillUnitData.prm9_val,unitData_,retData,true);
			}
			if (skillUnitData.prm10_type != 0) {
				SetDispAbilityBonus(skillUnitData.prm10_type, skillUnitData.prm10_val,unitData_,retData,true);
			}
			
			return retData;
		}
		/// <summary>
		/// 戦闘で反映される能力タイプか
		/// </summary>
		public static bool IsWorkDesignatedAbility(int prm_type_) {
			// Flat Atk, Def and Hp and the flat Atk and Def reductions return false; every other
			// type, including the rate types, returns true.
			switch (prm_type_) {
			case (int)StructDefExtentions.BasicParamType.Atk:
			case (int)StructDefExtentions.BasicParamType.Def:
			case (int)StructDefExtentions.BasicParamType.Hp:
			case (int)StructDefExtentions.BasicParamType.Reduce_Def:
			case (int)StructDefExtentions.BasicParamType.ReduceAtk:
				return false;
			default:
				break;
			}
			return true;
		}

		/// <summary>
		/// スキルの戦闘で反映される能力タイプの取得
		/// </summary>
		public static SSvSkillUnitBaseData GetSkillWorkDesignatedAbility(SSvSkillUnitBaseData skillBase_) {
			// Copies id, name, icon, image and the first condition into a new record, then packs
			// only the working parameters into slots starting at prm1. Example: prm1 Atk, prm2
			// Critical and prm3 HitRate become prm1 Critical and prm2 HitRate, and the later slots
			// keep their default values.
			SSvSkillUnitBaseData retData = new SSvSkillUnitBaseData();
			retData.id = skillBase_.id;
			retData.name = skillBase_.name;
			retData.icon = skillBase_.icon;
			retData.image = skillBase_.image;
			retData.cond1_type = skillBase_.cond1_type;
			retData.cond1_val = skillBase_.cond1_val;
			
			List<KeyValuePair<int,float>> prmList = new List<KeyValuePair<int, float>>();
			if (skillBase_.prm1_type != 0 && 
			    IsWorkDesignatedAbility(skillBase_.prm1_type)) {
				prmList.Add(new KeyValuePair<int, float>(skillBase_.prm1_type, skillBase_.prm1_val));
			}
			if (skillBase_.prm2_type != 0 && 
			    IsWorkDesignatedAbility(skillBase_.prm2_type)) {
				prmList.Add(new KeyValuePair<int, float>(skillBase_.prm2_type, skillBase_.prm2_val));
			}
			if (skillBase_.prm3_type != 0 && 
			    IsWorkDesignatedAbility(skillBase_.prm3_type)) {
				prmList.Add(new KeyValuePair<int, float>(skillBase_.prm3_type, skillBase_.prm3_val));
			}
			if (skillBase_.prm4_type != 0 && 
			    IsWorkDesignatedAbility(skillBase_.prm4_type)) {
				prmList.Add(new KeyValuePair<int, float>(skillBase_.prm4_type, skillBase_.prm4_val));
			}
			if (skillBase_.prm5_type != 0 && 
			    IsWorkDesignatedAbility(skillBase_.prm5_type)) {
				prmList.Add(new KeyValuePair<int, float>(skillBase_.prm5_type, skillBase_.prm5_val));
			}
			if (skillBase_.prm6_type != 0 && 
			    IsWorkDesignatedAbility(skillBase_.prm6_type)) {
				prmList.Add(new KeyValuePair<int, float>(skillBase_.prm6_type, skillBase_.prm6_val));
			}
			if (skillBase_.prm7_type != 0 && 
			    IsWorkDesignatedAbility(skillBase_.prm7_type)) {
				prmList.Add(new KeyValuePair<int, float>(skillBase_.prm7_type, skillBase_.prm7_val));
			}
			if (skillBase_.prm8_type != 0 && 
			    IsWorkDesignatedAbility(skillBase_.prm8_type)) {
				prmList.Add(new KeyValuePair<int, float>(skillBase_.prm8_type, skillBase_.prm8_val));
			}
			if (skillBase_.prm9_type != 0 && 
			    IsWorkDesignatedAbility(skillBase_.prm9_type)) {
				prmList.Add(new KeyValuePair<int, float>(skillBase_.prm9_type, skillBase_.prm9_val));
			}
			if (skillBase_.prm10_type != 0 && 
			    IsWorkDesignatedAbility(skillBase_.prm10_type)) {
				prmList.Add(new KeyValuePair<int, float>(skillBase_.prm10_type, skillBase_.prm10_val));
			}

			// i is the next free output slot; the list holds at most ten pairs, so cases 1 to 10
			// cover every entry.
			int i = 1;
			foreach (KeyValuePair<int,float> pair in prmList) {
				switch (i) {
				case 1:
					retData.prm1_type = pair.Key;
					retData.prm1_val = pair.Value;
					break;
				case 2:
					retData.prm2_type = pair.Key;
					retData.prm2_val = pair.Value;
					break;
				case 3:
					retData.prm3_type = pair.Key;
					retData.prm3_val = pair.Value;
					break;
				case 4:
					retData.prm4_type = pair.Key;
					retData.prm4_val = pair.Value;
					break;
				case 5:
					retData.prm5_type = pair.Key;
					retData.prm5_val = pair.Value;
					break;
				case 6:
					retData.prm6_type = pair.Key;
					retData.prm6_val = pair.Value;
					break;
				case 7:
					retData.prm7_type = pair.Key;
					retData.prm7_val = pair.Value;
					break;
				case 8:
					retData.prm8_type = pair.Key;
					retData.prm8_val = pair.Value;
					break;
				case 9:
					retData.prm9_type = pair.Key;
					retData.prm9_val = pair.Value;
					break;
				case 10:
					retData.prm10_type = pair.Key;
					retData.prm10_val = pair.Value;
					break;
				}
				
				++i;
			}
			return retData;
		}
		
		/// <summary>
		/// パイロット能力ボーナスの取得
		/// </summary>
		/// <returns>装備しているパイロットが持っている能力の合計値</returns>
		public static BonusParam GetDispAbilityBonus(SSvUnit unitData_) {
			// 変数初期化
			BonusParam retData = new BonusParam();
			if (unitData_ == null || unitData_.chip == null) {
				return retData;
			}

			if (unitData_.chip.personalize_id == 0) {
				return retData;
			}
			
			if (unitData_.chip.skill == null || unitData_.chip.skill.Length <= 0) {
				return retData;
			}
			
			for (int i = 0; i < unitData_.chip.skill.Length; ++i) {
				// Each skill is looked up by its own id and rank, and a missing row skips only
				// that skill.
				SSvSkillUnitArenaPilotBaseData skillUnitData = DataContext.GetSkillUnitArenaPilotBaseData(unitData_.chip.skill[i].id,unitData_.chip.skill[i].rank, true);
				if (skillUnitData == null) {
					continue;
				}
				
				// Only skills whose first condition type is 1, 79 or 161 add to the sum; all
				// others are skipped.
				if (skillUnitData.cond1_type != 1 &&
				    skillUnitData.cond1_type != 79 &&
				    skillUnitData.cond1_type != 161) {
					continue;
				}
				
				if (skillUnitData.prm1_type != 0) {
					SetDispAbilityBonus(skillUnitData.prm1_type, skillUnitData.prm1_val,unitData_,retData);
				}
				if (skillUnitData.prm2_type != 0) {
					SetDispAbilityBonus(skillUnitData.prm2_type, skillUnitData.prm2_val,unitData_,retData);
				}
				if (skillUnitData.prm3_type != 0) {
					SetDispAbilityBonus(skillUnitData.prm3_type, skillUnitData.prm3_val,unitData_,retData);
				}
				if (skillUnitData.prm4_type != 0) {
					SetDispAbilityBonus(skillUnitData.prm4_type, skillUnitData.prm4_val,unitData_,retData);
				}
				if (skillUnitData.prm5_type != 0) {
					SetDispAbilityBonus(skillUnitData.prm5_type, skillUnitData.prm5_val,unitData_,retData);
				}
				if (skillUnitData.prm6_type != 0) {
					SetDispAbilityBonus(skillUnitData.prm6_type, skillUnitData.prm6_val,unitData_,retData);
				}
				if (skillUnitData.prm7_type != 0) {
					SetDispAbilityBonus(skillUnitData.prm7_type, skillUnitData.prm7_val,unitData_,retData);
				}
				if (skillUnitData.prm8_type != 0) {
					SetDispAbilityBonus(skillUnitData.prm8_type, skillUnitData.prm8_val,unitData_,retData);
				}
				if (skillUnitData.prm9_type != 0) {
					SetDispAbilityBonus(skillUnitData.prm9_type, skillUnitData.prm9_val,unitData_,retData);
				}
				if (skillUnitData.prm10_type != 0) {
					SetDispAbilityBonus(skillUnitData.prm10_type, skillUnitData.prm10_val,unitData_,retData);
				}
			}
			
			return retData;
		}
		
		/// <summary>
		/// 能力値をセット（パイロット及び専用機限定）
		/// </summary>
		private static void SetDispAbilityBonus(int type_, float val_, SSvUnit unitData_, BonusParam tgt_, bool isDesignated_ = false) {
			// The four display totals add chip base values, the designated bonus, armor values and
			// the unit's v_ fields; they are used only as the base for the rate cases below.
			StructDefExtentions.BasicParam chipBase = StructDefExtentions.GetBasicParam(unitData_, false, false, true, true);
			StructDefExtentions.BasicParam chipArmorBase = StructDefExtentions.GetBasicParam(unitData_, true, false, false, false);
			UnitParamArenaBaseData arenaData = DataContext.GetArenaUnitParam(unitData_.bid, true);
			
			BonusParam designatedData = new BonusParam();
			// For pilot skills the designated bonus is computed again on every call so that it is
			// part of the rate base; for designated bonuses it stays zero.
			if (!isDesignated_) {
				designatedData = GetDispDesignatedBonus(unitData_);
			}
			
			int displayHp = chipBase.Hp + designatedData.basic.Hp + chipArmorBase.Hp + unitData_.v_hp;
			int displayAtk = chipBase.Atk + designatedData.basic.Atk + chipArmorBase.Atk + unitData_.v_atk;
			int displayDef = chipBase.Def + designatedData.basic.Def + chipArmorBase.Def + unitData_.v_def;
			int displayAgi = chipBase.Agi + designatedData.basic.Agi + chipArmorBase.Agi + unitData_.v_agi;

			switch (type_) {
			case (int)StructDefExtentions.BasicParamType.Hp:
				tgt_.basic.Hp += (int)val_;
				break;
			case (int)StructDefExtentions.BasicParamType.Atk:
				tgt_.basic.Atk += (int)val_;
				break;
			// A rate multiplies the display total and the result is truncated toward zero.
			// Example: displayAtk 1250 with val_ 0.1 adds 125, and with 0.0015 adds 1, since 1.875
			// truncates to 1.
			case (int)StructDefExtentions.BasicParamType.RateAtk:
				if (!isDesignated_) {
					tgt_.basic.Atk += (int)(displayAtk * val_);
				}
				break;
			case (int)StructDefExtentions.BasicParamType.ReduceAtk:
				tgt_.basic.Atk -= (int)val_;
				break;
			case (int)StructDefExtentions.BasicParamType.RateReduceAtk:
				if (!isDesignated_) {
					tgt_.basic.Atk -= (int)(displayAtk * val_);
				}
				break;
			case (int)StructDefExtentions.BasicParamType.Def:
				tgt_.basic.Def += (int)val_;
				break;
			case (int)StructDefExtentions.BasicParamType.RateDef:
				if (!isDesignated_) {
					tgt_.basic.Def += (int)(displayDef * val_);
				}
				break;
			case (int)StructDefExtentions.BasicParamType.Reduce_Def:
				tgt_.basic.Def -= (int)val_;
				break;
			case (int)StructDefExtentions.BasicParamType.RateReduce_Def:
				if (!isDesignated_) {
					tgt_.basic.Def -= (int)(displayDef * val_);
				}
				break;
			// Action point, critical, hit, avoid and guard values are added as floats without
			// truncation.
			case (int)StructDefExtentions.BasicParamType.ActionPoint:
				tgt_.actionPoint += val_;
				break;
			case (int)StructDefExtentions.BasicParamType.ReduceActionPoint:
				tgt_.actionPoint -= val_;
				break;
			case (int)StructDefExtentions.BasicParamType.Critical:
				tgt_.arenaData.critical += val_;
				break;
			case (int)StructDefExtentions.BasicParamType.ReduceCritical:
				tgt_.arenaData.critical -= val_;
				break;
			case (int)StructDefExtentions.BasicParamType.CriticalDamage:
				tgt_.arenaData.critical_damage += val_;
				break;
			case (int)StructDefExtentions.BasicParamType.ReduceCriticalDamage:
				tgt_.arenaData.critical_damage -= val_;
				break;
			case (int)StructDefExtentions.BasicParamType.AbnormalResist:
				tgt_.arenaData.abnormal_resist += val_;
				break;
			case (int)StructDefExtentions.BasicParamType.HitRate:
				tgt_.arenaData.hit_rate += val_;
				break;
			case (int)StructDefExtentions.BasicParamType.ReduceHitRate:
				tgt_.arenaData.hit_rate -= val_;
				break;
			case (int)StructDefExtentions.BasicParamType.AvoidRate:
				tgt_.arenaData.avoid_rate += val_;
				break;
			case (int)StructDefExtentions.BasicParamType.ReduceAvoidRate:
				tgt_.arenaData.avoid_rate -= val_;
				break;
			case (int)StructDefExtentions.BasicParamType.GuardAvoidRate:
				tgt_.guardRate += val_;
				break;
			// Types without a case leave the target unchanged.
			default:
				break;
			}
		}
		
		/// <summary>
		/// Collects displayed bonuses; the constructor allocates basic and arenaData so
		/// SetDispAbilityBonus can add into them at once, and actionPoint starts at 0.
		/// </summary>
		public class BonusParam {
			public StructDefExtentions.BasicParam basic;
			public UnitParamArenaBaseData arenaData;
			public float actionPoint;
			public float guardRate;
			
			public BonusParam() {
				basic = new StructDefExtentions.BasicParam();
				arenaData = new UnitParamArenaBaseData();
				guardRate = 0.0f;
			}
		}
	}
}
