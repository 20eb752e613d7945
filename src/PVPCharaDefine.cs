/*
 * Holds the shared tuning constants for character movement and attack reach in PvP battles, plus
 * the 3x3 formation grid used for targeting. The two detection dictionaries turn a character's
 * stand position into a grid cell, where x is the column 0–2 and y is the row 0–2. Slot k of a
 * position list maps to cell (k / 3, k % 3), so slot 5 becomes (1, 2). The enemy table uses the
 * same layout after shifting every x by the ground start offset. Both tables are filled once, when
 * the class is first used, so each position list must already hold nine entries by then.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All members are constants or static. Lookups in the detection dictionaries use Vector2 equality
/// on the key, so a queried position has to match a stored stand position component for component.
/// If either list repeats a position, building its dictionary throws on the duplicate key.
/// </summary>
public class PVPCharaDefine
{
    /// <summary>
    /// キャラの移動スピード 
    /// </summary>
    public const float MOVE_SPEED = 10f;
    /// <summary>
    /// 近接攻撃のとき戻るスピード
    /// </summary>
    public const float RETURN_SPEED = 14f;
    /// <summary>
    /// 特殊移動のスピード
    /// </summary>
    public const float SPECIAL_MOVE_SPEED = 4f;
    /// <summary>
    /// 近接攻撃の距離誤差
    /// </summary>
    public const float NEAR_ATK_OFFSET = 0.1f;
    /// <summary>
    /// ダッシュ乱舞の距離誤差
    /// </summary>
    public const float NEAR_ATK_OFFSET_DASH_RANBU = 1f;
    /// <summary>
    /// 遠距離攻撃の距離誤差
    /// </summary>
    public const float FAR_ATK_OFFSET = 1f;
    /// <summary>
    /// 戻るスピードに切り替える距離
    /// </summary>
    public const float WAY_RETURN_LEN = 0.1f;    
    /// <summary>
    /// 移動速度の最低保障値
    /// </summary>
    public const float MIN_MOVE_SPEED = 100f;

    /// <summary>
    /// 味方キャラ配置上の横１列
    /// </summary>
    public const int LINE_X_1 = 0;
    /// <summary>
    /// 味方キャラ配置上の横２列
    /// </summary>
    public const int LINE_X_2 = 1;
    /// <summary>
    /// 味方キャラ配置上の横３列
    /// </summary>
    public const int LINE_X_3 = 2;

    /// <summary>
    /// 味方キャラ配置上の横の最大
    /// </summary>
    public const int LINE_X_MAX = 3;

    /// <summary>
    /// 味方キャラ配置上の縦１列
    /// </summary>
    public const int LINE_Y_1 = 0;
    /// <summary>
    /// 味方キャラ配置上の縦２列
    /// </summary>
    public const int LINE_Y_2 = 1;
    /// <summary>
    /// 味方キャラ配置上の縦３列
    /// </summary>
    public const int LINE_Y_3 = 2;

    /// <summary>
    /// Evaluated on every read. Being private, it is read only while EnemyDetectionPos is
    /// initialized, once for each of the nine enemy slots.
    /// </summary>
    private static int PVPStartPos
    {
        // Asks GroundManager for the start x of the PvPDefault rule on Screen1. Example: if
        // EnemyPosList[4] is (a, b) and this returns 12, the enemy key becomes (a + 12, b) and
        // maps to cell (1, 1).
        get { return GroundManager.GetStartX(daBattleRule.HeavenRule.PvPDefault, daBattleRule.GridScreen.Screen1); }
    }

    /// <summary>
    /// プレイヤーの索敵ポジション配置
    /// </summary>
    public static Dictionary<UnityEngine.Vector2, UnityEngine.Vector2> PlayerDetectionPos = new Dictionary<UnityEngine.Vector2, UnityEngine.Vector2>()
    {
        { VsDataManager.PlayerPosList[0], new UnityEngine.Vector2(LINE_X_1, LINE_Y_1) },
        { VsDataManager.PlayerPosList[1], new UnityEngine.Vector2(LINE_X_1, LINE_Y_2) },
        { VsDataManager.PlayerPosList[2], new UnityEngine.Vector2(LINE_X_1, LINE_Y_3) },
        { VsDataManager.PlayerPosList[3], new UnityEngine.Vector2(LINE_X_2, LINE_Y_1) },
        { VsDataManager.PlayerPosList[4], new UnityEngine.Vector2(LINE_X_2, LINE_Y_2) },
        { VsDataManager.PlayerPosList[5], new UnityEngine.Vector2(LINE_X_2, LINE_Y_3) },
        { VsDataManager.PlayerPosList[6], new UnityEngine.Vector2(LINE_X_3, LINE_Y_1) },
        { VsDataManager.PlayerPosList[7], new UnityEngine.Vector2(LINE_X_3, LINE_Y_2) },
        { VsDataManager.PlayerPosList[8], new UnityEngine.Vector2(LINE_X_3, LINE_Y_3) },
    };
    /// <summary>
    /// 敵の索敵ポジション配置
    /// </summary>
    public static Dictionary<UnityEngine.Vector2, UnityEngine.Vector2> EnemyDetectionPos = new Dictionary<UnityEngine.Vector2, UnityEngine.Vector2>()
    {
        { VsDataManager.EnemyPosList[0] + UnityEngine.Vector2.right * PVPStartPos, new UnityEngine.Vector2(LINE_X_1, LINE_Y_1) },
        { VsDataManager.EnemyPosList[1] + UnityEngine.Vector2.right * PVPStartPos, new UnityEngine.Vector2(LINE_X_1, LINE_Y_2) },
        { VsDataManager.EnemyPosList[2] + UnityEngine.Vector2.right * PVPStartPos, new UnityEngine.Vector2(LINE_X_1, LINE_Y_3) },
        { VsDataManager.EnemyPosList[3] + UnityEngine.Vector2.right * PVPStartPos, new UnityEngine.Vector2(LINE_X_2, LINE_Y_1) },
        { VsDataManager.EnemyPosList[4] + UnityEngine.Vector2.right * PVPStartPos, new UnityEngine.Vector2(LINE_X_2, LINE_Y_2) },
        { VsDataManager.EnemyPosList[5] + UnityEngine.Vector2.right * PVPStartPos, new UnityEngine.Vector2(LINE_X_2, LINE_Y_3) },
        { VsDataManager.EnemyPosList[6] + UnityEngine.Vector2.right * PVPStartPos, new UnityEngine.Vector2(LINE_X_3, LINE_Y_1) },
        { VsDataManager.EnemyPosList[7] + UnityEngine.Vector2.right * PVPStartPos, new UnityEngine.Vector2(LINE_X_3, LINE_Y_2) },
        { VsDataManager.EnemyPosList[8] + UnityEngine.Vector2.right * PVPStartPos, new UnityEngine.Vector2(LINE_X_3, LINE_Y_3) },
    };

    /// <summary>
    /// The six cells whose x is LINE_X_2 or LINE_X_3, in every row, which is the back two columns
    /// of the grid. The front column LINE_X_1 is the only one left out.
    /// </summary>
    public static readonly List<UnityEngine.Vector2> BigBossArea = new List<Vector2>()
    {
        new UnityEngine.Vector2(LINE_X_2, LINE_Y_1),
        new UnityEngine.Vector2(LINE_X_2, LINE_Y_2),
        new UnityEngine.Vector2(LINE_X_2, LINE_Y_3),
        new UnityEngine.Vector2(LINE_X_3, LINE_Y_1),
        new UnityEngine.Vector2(LINE_X_3, LINE_Y_2),
        new UnityEngine.Vector2(LINE_X_3, LINE_Y_3),
    };
}
