/*
 * Picks the player-side characters a large boss should hit, using a 9-bit footprint mask. Each set
 * bit i marks a cell relative to an anchor: i % 3 is the column offset (0, +1, +2) and i / 3 picks
 * the row offset (0, +1, -1). Anchors are tried in SeachPosIndex order. The first anchor whose
 * footprint holds anyone supplies the whole result.
 */
using System.Collections.Generic;
using UnityEngine;
using Battle;

/// <summary>
/// 大型ボスのターゲットを探す凄く特殊な処理
/// </summary>
public class PVPCharaFindBigBossTarget : PVPCharaFindBase
{
    /// <summary>
    /// ポジション索敵優先度
    /// 2x1にある盾役のHPが低くなるとボスが盾役のタゲを優先してしまう問題が発生したため
    /// 左右索敵の兼ね合いが面倒なので検索箇所を操作して対処することにした
    /// </summary>
    private static readonly UnityEngine.Vector2[] SeachPosIndex = new UnityEngine.Vector2[]
    {
        new UnityEngine.Vector2(PVPCharaDefine.LINE_X_1, PVPCharaDefine.LINE_Y_2),//中央
        new UnityEngine.Vector2(PVPCharaDefine.LINE_X_1, PVPCharaDefine.LINE_Y_1),//上
        new UnityEngine.Vector2(PVPCharaDefine.LINE_X_1, PVPCharaDefine.LINE_Y_3),//下
        new UnityEngine.Vector2(PVPCharaDefine.LINE_X_2, PVPCharaDefine.LINE_Y_2),//中央の1つ奥
        new UnityEngine.Vector2(PVPCharaDefine.LINE_X_2, PVPCharaDefine.LINE_Y_1),
        new UnityEngine.Vector2(PVPCharaDefine.LINE_X_2, PVPCharaDefine.LINE_Y_3),
        new UnityEngine.Vector2(PVPCharaDefine.LINE_X_3, PVPCharaDefine.LINE_Y_2),//後衛
        new UnityEngine.Vector2(PVPCharaDefine.LINE_X_3, PVPCharaDefine.LINE_Y_1),
        new UnityEngine.Vector2(PVPCharaDefine.LINE_X_3, PVPCharaDefine.LINE_Y_3),
    };

    /// <summary>
    /// A zero mask returns every alive player character. A non-zero mask with no character info
    /// returns an empty list. Bits above bit 8 are never read.
    /// </summary>
    public static List<CharaBehavior> FindTarget(int bit)
    {
        // The player side is targeted here because the boss attacks the player's team. The info is
        // built even when the zero-mask branch does not use it.
        var tCharaInfos = MakeCharaInfo(eCharaType.PLAYER);
        List<CharaBehavior> findList = new List<CharaBehavior>();
        if (bit == 0)
        {
            // 特定条件が満たされなかったら全体攻撃
            findList = CharaManager.Search(TagChara.Player, TagMove.Chara, TagStatus.Alive).Copy();
        }
        else if (tCharaInfos != null)
        {
            foreach (var detectionPos in SeachPosIndex)
            {
                // Example: with bit = 3 (bits 0 and 1), the first anchor (LINE_X_1, LINE_Y_2)
                // checks cells (0, 1) and (1, 1). If both are empty, the next anchor (0, 0) checks
                // (0, 0) and (1, 0).
                for (int i = 0; i < 9; i++)
                {
                    if ((bit & (1 << i)) == 0)
                    {
                        continue;
                    }
                    var chara = ExtractTarget(detectionPos, tCharaInfos, i);
                    if (chara != null)
                    {
                        findList.Add(chara);
                    }
                }
                if (findList.Count > 0) break;//一つでも見つけたら捜索終了
            }
        }
        return findList;
    }

    /// <summary>
    /// Here bit is a bit index from 0 to 8, not the mask. Cases 0–2 stay on the anchor's row, 3–5
    /// move one row down in y (+1) and 6–8 one row up (-1), each with an x offset of 0, 1 or 2. Any
    /// other index, or a cell with no character, gives null.
    /// </summary>
    private static CharaBehavior ExtractTarget(Vector2 detectionPos, List<CharaInfo> tCharaInfos, int bit)
    {
        CharaInfo tCharaInfo = null;
        switch (bit)
        {
            case (0): tCharaInfo = FindCharaInfo(tCharaInfos, (int)detectionPos.x, (int)detectionPos.y);    break;
            case (1): tCharaInfo = FindCharaInfo(tCharaInfos, (int)detectionPos.x + 1, (int)detectionPos.y);    break;
            case (2): tCharaInfo = FindCharaInfo(tCharaInfos, (int)detectionPos.x + 2, (int)detectionPos.y);    break;

            case (3): tCharaInfo = FindCharaInfo(tCharaInfos, (int)detectionPos.x, (int)detectionPos.y + 1);    break;
            case (4): tCharaInfo = FindCharaInfo(tCharaInfos, (int)detectionPos.x + 1, (int)detectionPos.y + 1);    break;
            case (5): tCharaInfo = FindCharaInfo(tCharaInfos, (int)detectionPos.x + 2, (int)detectionPos.y + 1);    break;

            case (6): tCharaInfo = FindCharaInfo(tCharaInfos, (int)detectionPos.x, (int)detectionPos.y - 1);    break;
            case (7): tCharaInfo = FindCharaInfo(tCharaInfos, (int)detectionPos.x + 1, (int)detectionPos.y - 1);    break;
            case (8): tCharaInfo = FindCharaInfo(tCharaInfos, (int)detectionPos.x + 2, (int)detectionPos.y - 1);    break;
            default: return null;
        }
        if(tCharaInfo != null)
        {
            return tCharaInfo.cb;
        }
        return null;
    }
}
