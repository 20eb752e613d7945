/*
 * Converts equipped parts into a StartUpParam and applies it to a unit's stats. Inventory uids map
 * to part ids, and ids map to part base data through DataContext. Each part's five type/value
 * slots become one StartUpParam, and those results are summed. UpParam then scales and offsets the
 * ref stats in place.
 */
using System.Collections.Generic;

namespace BattleData
{
  public static class PowerUpMaker
  {
    public static void UpParam (StartUpParam upParam,
                                ref int hp,
                                ref int atk,
                                ref int def,
                                ref int agi,
                                ref int shootRange,
                                ref float criticalRate,
                                ref float moveSpeed)
    {
      // Percentages are applied before flat gains, and the product is truncated: hp 1000 with
      // hpPer 0.1 and hpUpVal 50 becomes (int)1100, then 1150.
      hp = (int)((float)hp * (1f + upParam.hpPer));
      atk = (int)((float)atk * (1f + upParam.atkPer));
      def = (int)((float)def * (1f + upParam.defPer));
      agi = (int)((float)agi * (1f + upParam.agiPer));
      
      hp += upParam.hpUpVal;
      atk += upParam.atkUpVal;
      def += upParam.defUpVal;
      agi += upParam.agiUpVal;
      
      // Range, critical rate and move speed take only flat additions.
      shootRange += upParam.atkLengthUpVal;
      criticalRate += upParam.criticalUpVal;
      moveSpeed += upParam.moveSpeedVal;
    }

    public static StartUpParam CreatePowerUp (int[] paramTypes,
                                              float[] paramValues)
    {
      // Type codes are 1 atk, 2 def, 3 agi, 4 hp, 5 range, 6 move speed, 7 critical, and 12 to 15
      // for the percentages; the damage, exp, gold and attack speed fields stay zero.
      var param = new ParamTypeToValue (paramTypes, paramValues, "[CreatePowerUp]");
      return new StartUpParam {
        atkUpVal = param.GetInt (1),
        defUpVal = param.GetInt (2),
        agiUpVal = param.GetInt (3),
        hpUpVal = param.GetInt (4),
        atkLengthUpVal = param.GetInt (5),
        criticalUpVal = param.GetFloat (7),
        moveSpeedVal = param.GetFloat (6),
        atkPer = param.GetFloat (12),
        defPer = param.GetFloat (13),
        agiPer = param.GetFloat (14),
        hpPer = param.GetFloat (15)
      };
    }

    public static StartUpParam CreatePowerUp (SSvPartsBaseData[] partsList)
    {
      var ret = new StartUpParam ();
      foreach (var parts in partsList) {
        if (parts == null) {
          continue;
        }
        StartUpParam powerup = CreatePowerUp (new int[] {
          parts.p1_type,
          parts.p2_type,
          parts.p3_type,
          parts.p4_type,
          parts.p5_type
        }, new float[] {
          parts.p1_val,
          parts.p2_val,
          parts.p3_val,
          parts.p4_val,
          parts.p5_val
        });
        ret.Add (powerup);
      }
      return ret;
    }

    public static StartUpParam CreatePowerUp (int[] idList)
    {
      var partsList = new List<SSvPartsBaseData> ();
      foreach (int id in idList) {
        var d = DataContext.GetPowerUpBaseData (id, true);
        // Lookups are added as returned, and the array overload skips any null entries.
        partsList.Add (d);
      }
      return CreatePowerUp (partsList.ToArray ());
    }

    public static int[] GetPowerUpIDList (long[] uidList, SSvInventoryParts[] partsList)
    {
      if (partsList == null) {
        return new int[0];
      }

      var list = new List<int> ();
      // Parts drive the outer loop, so the result follows partsList order, and a uid listed twice
      // adds its part id twice, which stacks the bonus.
      foreach (var parts in partsList) {
        // Each long id is compared with uniq_id at full width.
        foreach (long uid in uidList) {
          // A zero uid never matches.
          if (uid == 0) {
            continue;
          }

          if (uid == parts.uniq_id) {
            list.Add (parts.id);
          }
        }
      }
      return list.ToArray ();
    }

    public static StartUpParam CreatePowerUpUID (long[] uidList, SSvInventoryParts[] partsList)
    {
      int[] idList = GetPowerUpIDList (uidList, partsList);
      return CreatePowerUp (idList);
    }
  }
}
