using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds the units of a caster's own side that a buff (status-up skill, mind) reaches in a PvP
/// battle, by the same range bit mask as PVPCharaFindTarget, measured from the caster.
/// </summary>
public class PVPCharaFindTargetMySelf : PVPCharaFindBase
{
    /// <summary>
    /// Own-side units in the range: a mask of 0 reaches every living unit of the side; otherwise
    /// each set bit (CharaMapIndex) reaches the unit on that cell around the caster.
    /// </summary>
    public static List<CharaBehavior> FindMindTargetBuff(CharaBehavior cb, int bit)
    {
        List<CharaBehavior> ret = new List<CharaBehavior>();
        if (bit == 0)
        {
            return Battle.CharaManager.Search(cb._charaParamInfo.type, Battle.TagMove.Chara, Battle.TagStatus.Alive).Copy();
        }
        List<CharaInfo> infos = MakeCharaInfo(cb._charaParamInfo.type);
        if (infos == null)
        {
            return ret;
        }
        Vector2 pos = GetDetectionPos(cb);
        int x = (int)pos.x;
        int y = (int)pos.y;
        for (int i = 0; i < (int)CharaMapIndex.MAX; ++i)
        {
            if ((bit & (1 << i)) == 0)
            {
                continue;
            }
            CharaBehavior found = null;
            switch (i)
            {
            case (int)CharaMapIndex.ME: found = cb; break;
            case (int)CharaMapIndex.X1: found = Find(infos, x + 1, y); break;
            case (int)CharaMapIndex.X2: found = Find(infos, x + 2, y); break;
            case (int)CharaMapIndex.Y1: found = Find(infos, x, y + 1); break;
            case (int)CharaMapIndex.X1_Y1: found = Find(infos, x + 1, y + 1); break;
            case (int)CharaMapIndex.X2_Y1: found = Find(infos, x + 2, y + 1); break;
            case (int)CharaMapIndex.Y2: found = Find(infos, x, y - 1); break;
            case (int)CharaMapIndex.X1_Y2: found = Find(infos, x + 1, y - 1); break;
            case (int)CharaMapIndex.X2_Y2: found = Find(infos, x + 2, y - 1); break;
            }
            if (found != null && !ret.Contains(found))
            {
                ret.Add(found);
            }
        }
        return ret;
    }

    private static CharaBehavior Find(List<CharaInfo> infos, int x, int y)
    {
        CharaInfo info = FindCharaInfo(infos, x, y);
        return info != null ? info.cb : null;
    }
}
