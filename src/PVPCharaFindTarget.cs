/*
 * Chooses the characters a skill from a given character hits in PVP, using grid coordinates from
 * GetDetectionPos. FindSkillTargets treats bit either as a special code or as a bit mask over
 * CharaMapIndex cells. Code 0 returns every alive character of the user's own type. Codes -1 and
 * -2 return rectangular areas from SpecialExtractTarget. For a mask, ExtractTarget resolves each
 * set bit to at most one character. Cell lookups go through FindCharaInfo, searching the list that
 * MakeCharaInfo builds from the user's type and findAlive.
 */
using System.Collections.Generic;
using UnityEngine;

using Heaven.Linq;

public class PVPCharaFindTarget : PVPCharaFindBase
{
    /// <summary>
    /// パワスキルの検索メソッド
    /// target:パワスキルを使うキャラ
    /// bit:検索領域ビット　0=自分　-1=右2下1 -2=右1下1
    /// </summary>
    /// <param name="target"></param>
    /// <param name="bit"></param>
    /// <returns></returns>
    public static List<CharaBehavior> FindSkillTargets(CharaBehavior target, int bit, bool findAlive = true)
    {
        List<CharaBehavior> ret = new List<CharaBehavior>();

        List<CharaInfo> tCharaInfos = MakeCharaInfo(target._charaParamInfo.type, findAlive);

        if (bit == 0) //Self
        {
            // This branch ignores tCharaInfos and findAlive. It searches alive characters of the
            // user's own type and returns a copy of the result.
            ret = Battle.CharaManager.Search(target._charaParamInfo.type, Battle.TagMove.Chara, Battle.TagStatus.Alive).Copy();
        }
        else if (bit == -1)
        {
            // Code -1 scans 3 columns by 3 rows; code -2 scans 2 columns by 3 rows. In both cases
            // one cell is skipped.
            ret = SpecialExtractTarget(target, tCharaInfos, 2, 2);
        }
        else if (bit == -2)
        {
            ret = SpecialExtractTarget(target, tCharaInfos, 1, 2);
        }
        else
        {
            //パワスキルは右列、下列がダメージ効果範囲
            for (int i = 0; i < (int)CharaMapIndex.MAX; ++i)
            {
                // Bit i selects cell CharaMapIndex i. For example, setting the X1 and Y1 bits
                // looks up the cells at x+1 and at y+1.
                if ((bit & (1 << i)) != 0)
                {
                    CharaBehavior tmpCb = ExtractTarget(target, tCharaInfos, i);
                    if (tmpCb != null)
                    {
                        ret.Add(tmpCb);
                    }
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Turns a cell index into an offset from the detection position after truncating it to int. X1
    /// and X2 add 1 or 2 to x, Y1 adds 1 to y, Y2 subtracts 1 from y, and the combined names apply
    /// both. ME returns the user itself. Any other index gives null.
    /// </summary>
    private static CharaBehavior ExtractTarget(CharaBehavior target, List<CharaInfo> tCharaInfos, int bit)
    {
        Vector2 detectionPos = GetDetectionPos(target);

        CharaInfo tCharaInfo = null;
        switch (bit)
        {
            case (int)CharaMapIndex.ME: return target; //自分
            case (int)CharaMapIndex.X1: tCharaInfo = FindCharaInfo(tCharaInfos, (int)detectionPos.x + 1, (int)detectionPos.y); break;
            case (int)CharaMapIndex.X2: tCharaInfo = FindCharaInfo(tCharaInfos, (int)detectionPos.x + 2, (int)detectionPos.y); break;
            case (int)CharaMapIndex.Y1: tCharaInfo = FindCharaInfo(tCharaInfos, (int)detectionPos.x, (int)detectionPos.y + 1); break;
            case (int)CharaMapIndex.X1_Y1: tCharaInfo = FindCharaInfo(tCharaInfos, (int)detectionPos.x + 1, (int)detectionPos.y + 1); break;
            case (int)CharaMapIndex.X2_Y1: tCharaInfo = FindCharaInfo(tCharaInfos, (int)detectionPos.x + 2, (int)detectionPos.y + 1); break;
            case (int)CharaMapIndex.Y2: tCharaInfo = FindCharaInfo(tCharaInfos, (int)detectionPos.x, (int)detectionPos.y - 1); break;
            case (int)CharaMapIndex.X1_Y2: tCharaInfo = FindCharaInfo(tCharaInfos, (int)detectionPos.x + 1, (int)detectionPos.y - 1); break;
            case (int)CharaMapIndex.X2_Y2: tCharaInfo = FindCharaInfo(tCharaInfos, (int)detectionPos.x + 2, (int)detectionPos.y - 1); break;
        }
        return tCharaInfo != null ? tCharaInfo.cb : null;
    }

    /// <summary>
    /// Scans x from the detection x down to x - max_x, and y from detection y - 1 up to y - 1 +
    /// max_y. For example, at (5,3) with max 2 and 2, it covers x 5,4,3 and y 2,3,4, skipping
    /// (4,3).
    /// </summary>
    private static List<CharaBehavior> SpecialExtractTarget(CharaBehavior target, List<CharaInfo> tCharaInfos, int max_x, int max_y)
    {
        List<CharaBehavior> ret = new List<CharaBehavior>();
        Vector2 detectionPos = GetDetectionPos(target);

        for (int x = 0; x <= max_x; x++)
        {
            for (int y = 0; y <= max_y; y++)
            {
                CharaInfo tCharaInfo = null;
                int index_x = (int)detectionPos.x - x;
                int index_y = (int)detectionPos.y - 1 + y;
                // The skipped cell is one step lower in x on the same row. Because the test
                // compares against the float coordinates, it matches only when they hold whole
                // numbers.
                if (index_x == detectionPos.x - 1 && index_y == detectionPos.y) continue; //自分を攻撃しないように
                tCharaInfo = FindCharaInfo(tCharaInfos, index_x, index_y);
                if (tCharaInfo != null)
                {
                    ret.Add(tCharaInfo.cb);
                }
            }
        }
        return ret;
    }
}
