/*
 * Chooses a single attack target for a character by scanning the opposing side row by row on the
 * 3x3 grid. It also lists the front-most character of each line. FindAtkTarget builds the target
 * side's info, then SearchStart turns the attacker into its grid cell and runs SearchTargetChara.
 * That method tries the attacker's own row first, then falls back to the other rows in an order
 * set by that row. The static searchedLine set records rows already scanned, so a fallback never
 * scans one twice, and SearchStart empties it after every search.
 */
using System.Collections.Generic;
using UnityEngine;
using Battle;
using System;

/// <summary>
/// カウンターと通常攻撃用のターゲット索敵
/// </summary>
public class PVPCharaFindTargetAtk : PVPCharaFindBase
{
    /// <summary>
    /// Shared by every caller. Its contents only mean something during a single SearchStart call.
    /// </summary>
    private static HashSet<int> searchedLine = new HashSet<int>();

    public static CharaBehavior FindAtkTarget(CharaBehavior myChara)
    {
        var tCharaInfos = MakeCharaInfo(myChara._charaParamInfo.TargetCharaType);
        // An empty list is treated the same as null here. FindFrontChara instead returns an empty
        // list when it finds nothing.
        if (tCharaInfos == null || tCharaInfos.Count == 0)
        {
            return null;
        }
        return SearchStart(myChara, tCharaInfos);
    }

    // Tオブジェクト探索
    private static CharaBehavior SearchStart(CharaBehavior cb, List<CharaInfo> tCharaInfos)
    {
        Vector2 detectionPos = GetDetectionPos(cb);
        
        // The minX and maxX passed here equal the range SearchTargetChara uses for its own-row
        // lookup. Every lookup in one search therefore covers LINE_X_1 to LINE_X_3.
        CharaBehavior findTarget = SearchTargetChara(tCharaInfos, detectionPos, PVPCharaDefine.LINE_X_1, PVPCharaDefine.LINE_X_3);

        searchedLine.Clear();

        if( findTarget == null)
        {
            return null;
        }

        return findTarget;
    }

    private static CharaBehavior SearchTargetChara(
        List<CharaInfo> tCharaInfos, UnityEngine.Vector2 myPos, int minX, int maxX)
    {
        int myY = (int)myPos.y;
        // 最も近いキャラ情報取得
        CharaBehavior findTarget = GetLineNearChara(tCharaInfos, myY, PVPCharaDefine.LINE_X_1, PVPCharaDefine.LINE_X_3);
        if (findTarget != null)
        {
            return findTarget;
        }

        //二度探しチェック用
        searchedLine.Add(myY);
        
        //優先すべき列を指定 初期化
        switch ((int)myPos.y)
        {
            // From row 0 the scan goes 0, 1, 2. Row 0 is already in searchedLine, so its Add fails
            // and it is skipped.
            case PVPCharaDefine.LINE_Y_1: //1列目なら下に下がる 乱数もいらん
                for (int i = 0; i <= PVPCharaDefine.LINE_Y_3; i++)
                {
                    //前にいた列を足して検索する
                    int ySearchIndex = myY + i;
                    if (searchedLine.Add(ySearchIndex) == false)
                    {
                        continue;
                    }
                    findTarget = GetLineNearChara(tCharaInfos, ySearchIndex, minX, maxX);
                    if (findTarget != null)
                    {
                        return findTarget;
                    }

                }
                break;
            case PVPCharaDefine.LINE_Y_2:
                // Range(0, 100) gives 0–99. Values 51–99 (49 of 100) try row 0 first, and 0–50 (51
                // of 100) try row 2 first. The loop below then covers the rows still left.
                int rand = UnityEngine.Random.Range(0, 100);

                if (rand > 50)
                {
                    if (searchedLine.Add(PVPCharaDefine.LINE_Y_1))
                    {
                        findTarget = GetLineNearChara(tCharaInfos, PVPCharaDefine.LINE_Y_1, minX, maxX);
                        if (findTarget != null)
                        {
                            return findTarget;
                        }
                    }
                }
                else
                {
                    if (searchedLine.Add(PVPCharaDefine.LINE_Y_3))
                    {
                        findTarget = GetLineNearChara(tCharaInfos, PVPCharaDefine.LINE_Y_3, minX, maxX);
                        if (findTarget != null)
                        {
                            return findTarget;
                        }
                    }
                }
                //残りの列を上から順に検索する
                for (int i = 0; i <= PVPCharaDefine.LINE_Y_3; i++)
                {
                    if (searchedLine.Add(i) == false)
                    {
                        continue;
                    }
                    findTarget = GetLineNearChara(tCharaInfos, i, minX, maxX);
                    if (findTarget != null)
                    {
                        return findTarget;
                    }
                }
                break;
            case PVPCharaDefine.LINE_Y_3:
                // The mirror of the row-0 case: from row 2 the scan goes 2, 1, 0.
                for (int i = 0; i <= PVPCharaDefine.LINE_Y_3; i++)
                {
                    int ySearchIndex = myY - i;
                    if (searchedLine.Add(ySearchIndex) == false)
                    {
                        continue;
                    }

                    findTarget = GetLineNearChara(tCharaInfos, ySearchIndex, minX, maxX);
                    if (findTarget != null)
                    {
                        return findTarget;
                    }

                }
                break;
        }
        // Reached only when no row held a target, or when the attacker's row is outside 0–2 and no
        // case matched. Either way findTarget is null here.
        return findTarget;
    }

    /// <summary>
    /// フロントにいるキャラクターを取得します(引数eCharaTypeで味方敵どちらも指定できる)
    /// </summary>
    /// <param name="type">味方もしくは対戦相手のどちらか</param>
    /// <returns></returns>
    public static List<CharaBehavior> FindFrontChara(eCharaType type)
    {
        // Returns null when no character info could be built. Otherwise it returns at most three
        // characters, one for each index from 0 to LINE_X_MAX - 1, found by GetLineNearChara over
        // LINE_Y_1 to LINE_Y_3. An index with no character adds nothing.
        var chaList = new List<CharaBehavior>();
        var tCharaInfos = MakeCharaInfo(type);
        if (tCharaInfos == null)
        {
            return null;
        }
        //左から順々に見ていって 特定位置にいるキャラを取得する
        for (int i = PVPCharaDefine.LINE_X_1; i <= PVPCharaDefine.LINE_X_MAX - 1; i++)
        {
            //検索経路に特別な指定はないので 上から順に
            var lineNearChara = GetLineNearChara(tCharaInfos, i, PVPCharaDefine.LINE_Y_1, PVPCharaDefine.LINE_Y_3);
            if (lineNearChara != null)
            {
                chaList.Add(lineNearChara);
            }
        }
        return chaList;
    }
}
