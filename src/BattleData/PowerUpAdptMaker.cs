/*
 * Builds a unit's four terrain compatibility ratings and raises them with power-up parts. The
 * starting AdptParam comes from explicit values or from a dictionary keyed 0 to 3. createAdpt then
 * adds each part's slot bonuses to it in place. UpParam copies the result into a BattleParam in
 * the same key order that the dictionary constructor reads.
 */
using System;
using System.Collections.Generic;
using BattleData;
using UnityEngine;

namespace BattleData
{
  public static class PowerUpAdptMaker
  {
    public class AdptParam
    {
      public int Space {
        get;
        private set;
      }
      
      public int Field {
        get;
        private set;
      }
      
      public int Sea {
        get;
        private set;
      }
      
      public int Sky {
        get;
        private set;
      }

      public AdptParam ()
      {
        Space = 0;
        Field = 0;
        Sea = 0;
        Sky = 0;
      }
      
      public AdptParam (int space, int field, int sea, int sky)
        : this ()
      {
        Space = space;
        Field = field;
        Sea = sea;
        Sky = sky;
      }
      
      public AdptParam (Dictionary<int, int> fieldCompitability)
        : this ()
      {
        if (fieldCompitability == null) {
          return;
        }

        // The dictionary must hold keys 0 to 3, read as field, sea, sky and space; a missing key
        // makes the indexer throw KeyNotFoundException.
        Field = fieldCompitability [0];
        Sea = fieldCompitability [1];
        Sky = fieldCompitability [2];
        Space = fieldCompitability [3];
      }
      
      /// <summary>
      /// Only type codes 55 to 58 count, and their order (space, sky, field, sea) differs from the
      /// dictionary order. Each rating is capped at 5 on the way up only: Sea 4 plus 3 under code
      /// 58 gives min(7, 5) = 5.
      /// </summary>
      public void AddAdpt (int type, int add)
      {
        if (type < 55 || type > 58) {
          return;
        }

        switch (type) {
        case 55:
          Space = Mathf.Min (Space + add, 5);
          break;
        case 56:
          Sky = Mathf.Min (Sky + add, 5);
          break;
        case 57:
          Field = Mathf.Min (Field + add, 5);
          break;
        case 58:
          Sea = Mathf.Min (Sea + add, 5);
          break;
        default:
          break;
        }
      }
    }
    
    public static void UpParam (BattleParam param, AdptParam adpt)
    {
      param.fieldCompatibility [0] = adpt.Field;
      param.fieldCompatibility [1] = adpt.Sea;
      param.fieldCompatibility [2] = adpt.Sky;
      param.fieldCompatibility [3] = adpt.Space;
      
      BattleDataLog.Log (String.Format("[PowerUpAdptMaker.UpParam]field={0} sea={1} sky={2} space={3}", param.fieldCompatibility [0], param.fieldCompatibility [1], param.fieldCompatibility [2], param.fieldCompatibility [3]));
    }

    public static AdptParam CreateAdpt (long[] uidList, SSvInventoryParts[] partsList, Dictionary<int, int> fieldCompatibility)
    {
      // Inventory uids are first resolved to part ids, so only owned parts matching a nonzero uid
      // contribute.
      int[] idList = PowerUpMaker.GetPowerUpIDList (uidList, partsList);
      var adpt = new AdptParam (fieldCompatibility);
      return createAdpt (idList, adpt);
    }
    
    public static AdptParam CreateAdpt (int[] idList, Dictionary<int, int> fieldCompatibility)
    {
      var adpt = new AdptParam (fieldCompatibility);
      return createAdpt (idList, adpt);
    }
    
    public static AdptParam CreateAdpt (int[] idList, int space, int field, int sea, int sky)
    {
      var adpt = new AdptParam (space, field, sea, sky);
      return createAdpt (idList, adpt);
    }

    /// <summary>
    /// Mutates and returns the AdptParam it is given. Ids with no data are skipped and slot values
    /// are truncated to int. All five slots go to AddAdpt, which ignores codes that are not terrain
    /// codes.
    /// </summary>
    private static AdptParam createAdpt (int[] idList, AdptParam adpt)
    {
      foreach (int id in idList) {
        var d = DataContext.GetPowerUpBaseData (id, true);
        if (d == null) {
          continue;
        }

        adpt.AddAdpt (d.p1_type, (int)d.p1_val);
        adpt.AddAdpt (d.p2_type, (int)d.p2_val);
        adpt.AddAdpt (d.p3_type, (int)d.p3_val);
        adpt.AddAdpt (d.p4_type, (int)d.p4_val);
        adpt.AddAdpt (d.p5_type, (int)d.p5_val);
      }
      return adpt;
    }
  }
}
