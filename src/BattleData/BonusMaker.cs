/*
 * Turns remodel bonus records into a StartUpParam of flat hp, atk, def and agi gains. Ids are
 * looked up through DataContext, null records are skipped, each record is converted on its own,
 * and the results are summed with StartUpParam.Add.
 */
using System.Collections.Generic;

namespace BattleData
{
  public static class BonusMaker
  {
    public static StartUpParam CreateRemodel (
      int paramType,
      float paramValue)
    {
      // Here type code 1 is hp and 4 is agi, the reverse of CreatePowerUp, where 1 is atk and 4 is
      // hp.
      var param = new ParamTypeToValue (paramType, paramValue, "[CreateRemodel]");
      return new StartUpParam {
        hpUpVal = param.GetInt (1),
        atkUpVal = param.GetInt (2),
        defUpVal = param.GetInt (3),
        agiUpVal = param.GetInt (4),
      };
    }

    public static StartUpParam CreateRemodel (SSvRemodelBonusBaseData[] remodelList)
    {
      var ret = new StartUpParam ();
      foreach (var remodel in remodelList) {
        if (remodel == null) {
          continue;
        }
        StartUpParam powerup = CreateRemodel (remodel.type, (int)remodel.val);
        ret.Add (powerup);
      }
      return ret;
    }

    public static StartUpParam CreateRemodel (int[] idList)
    {
      var remodelList = new List<SSvRemodelBonusBaseData> ();
      foreach (int id in idList) {
        var d = DataContext.GetRemodelBonusBaseData (id, true);
        remodelList.Add (d);
      }
      return CreateRemodel (remodelList.ToArray ());
    }
  }
}
