/*
 * Builds the ability that a support grants to one unit. It returns null unless the id is a support
 * id, the base data and skill data both exist, and the unit is allowed to use the support.
 */
namespace BattleData
{
  public static class SupportMaker
  {
    public static AbilityParam CreateSupportSkill (int unitBid, SSvSupport sup, bool isPVP)
    {
      //IDの判別
      if (DataStruct.IDTypeUtility.GetIDType (sup.bid) != DataStruct.IDType.Support) {
        return null;
      }

      //ベースデータ取得
      SSvSupportBaseData base1 = DataContext.GetSupportBaseData (sup.bid, false);
      if (base1 == null) {
        return null;
      }

      //特定キャラに依存しているか
      if (base1.unit1 > 0 || base1.unit2 > 0 || base1.unit3 > 0 || base1.unit4 > 0 || base1.unit5 > 0 || base1.unit6 > 0) {
        bool ability = false;
        if (base1.unit1 == unitBid) {
          ability = true;
        } else if (base1.unit2 == unitBid) {
          ability = true;
        } else if (base1.unit3 == unitBid) {
          ability = true;
        } else if (base1.unit4 == unitBid) {
          ability = true;
        } else if (base1.unit5 == unitBid) {
          ability = true;
        } else if (base1.unit6 == unitBid) {
          ability = true;
        }

        if (!ability) {
          return null;
        }
      }

      //スキルデータがあるか
      SSvSkillSupportBaseData skill = DataContext.GetSkillSupportBaseData (base1.skl_id, false);
      if (skill == null) {
        return null;
      }
      
      BattleDataLog.Log ("Support ID:" + base1.id + " Skill ID:" + base1.skl_id);

      // The skill's one condition slot and five parameter slots are passed on.
      var ret = BattleData.AbilityMaker.Create (
        new int[] { skill.cond1_type }, 
        new float[] { skill.cond1_val }, 
        new int[] { 
        skill.prm1_type, skill.prm2_type, skill.prm3_type, skill.prm4_type, skill.prm5_type
      }, new float[] {
        skill.prm1_val, skill.prm2_val, skill.prm3_val, skill.prm4_val, skill.prm5_val
      }, "[CreateSupportSkill]", string.Empty, -1, isPVP);
        
      return ret;
    }
  }
}
