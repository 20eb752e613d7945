/*
 * Static helpers for field map captains: asset and name lookups keyed by captain type and id, plus
 * the move-range query. GetMovablePoint walks a diamond of chips around a position and drops chips
 * that fall off the map. When exclusion is on, it also drops chips holding a facility, lying in a
 * boss range or inside a custom boss appearance area. These checks read FieldMapCharaManager.Inst.
 */
using UnityEngine;
using System.Collections.Generic;

public class FieldMapContext
{
	/// <summary>
	/// キャプテンの名称取得
	/// </summary>
	/// <returns>The captain name.</returns>
	/// <param name="type">Type.</param>
	/// <param name="id">Identifier.</param>
	public static string GetCaptainName(FieldCapData.CaptainType type,int id)
	{
		switch(type)
		{
		case FieldCapData.CaptainType.PLAYER:
		case FieldCapData.CaptainType.ALLY:
			// Player and ally ids are appended as written, while enemy ids are padded to three
			// digits, so id 7 becomes multi_enemy_zako_007. Any other type gives null.
			return "multi_ship_" + id;
	
		case FieldCapData.CaptainType.ENEMY:
			string charaId = string.Format("{0:D3}",id);
			return "multi_enemy_zako_" + charaId;
		
		}
		return null;
	}
    /// <summary>
    /// キャプテンのアウトライン名称取得
    /// </summary>
    /// <param name="type"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    public static string GetCaptainOutLineName(FieldCapData.CaptainType type, int id)
    {
        switch (type)
        {
            case FieldCapData.CaptainType.PLAYER:
            case FieldCapData.CaptainType.ALLY:
                // Uses the same id formatting as GetCaptainName, with an outline prefix.
                return "multi_outline_" + id;

            case FieldCapData.CaptainType.ENEMY:
                string charaId = string.Format("{0:D3}", id);
                return "multi_outline_enemy_zako_" + charaId;

        }
        return null;
    }

    /// <summary>
    /// キャプテンのアウトラインカラー取得
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static Color GetCaptainOutLineColor(FieldCapData.CaptainType type)
    {
        switch (type)
        {
            case FieldCapData.CaptainType.PLAYER:
                // Alpha is 0.8 for every type: cyan for the player, green for allies and red for
                // enemies. Any other type falls back to opaque white.
                return new Color(0f,1f,1f,0.8f);

            case FieldCapData.CaptainType.ALLY:
                return new Color(0f, 1f, 0f, 0.8f);

            case FieldCapData.CaptainType.ENEMY:
                return new Color(1f, 0f, 0f, 0.8f);

        }
        return Color.white;
    }
    /// <summary>
    /// キャプテンのテクスチャ名称取得
    /// </summary>
    /// <returns>The texture name.</returns>
    /// <param name="type">Type.</param>
    /// <param name="id">Identifier.</param>
    public static string GetCaptainTextureName(FieldCapData.CaptainType type,int id)
	{
		switch(type)
		{
		case FieldCapData.CaptainType.PLAYER:
		case FieldCapData.CaptainType.ALLY:
			// Player and ally share one texture naming scheme. Enemies use the three-digit padded
			// id, so id 7 maps to tex_multi_enemy_zako_007.png.
			return "Assets/Design/FieldMap/Map/Textures/BattleShipe/tex_multi_ship_" + id + ".png";

        case FieldCapData.CaptainType.ENEMY:
            string charaId = string.Format("{0:D3}", id);
            return "Assets/Design/FieldMap/Map/Textures/BattleShipe/tex_multi_enemy_zako_" + charaId + ".png";
		}
		return null;
	}
    /// <summary>
    /// キャプテンのマテリアル名称取得
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetCaptainMaterialName(FieldCapData.CaptainType type)
    {
        switch (type)
        {
            case FieldCapData.CaptainType.PLAYER:
                // Each type has its own material; a type outside these three gives null.
                return "Assets/Design/FieldMap/Map/Materials/BattleShip/multi_battle_ship.mat";

            case FieldCapData.CaptainType.ALLY:
                return "Assets/Design/FieldMap/Map/Materials/BattleShip/multi_battle_ship_ally.mat";

            case FieldCapData.CaptainType.ENEMY:
                return "Assets/Design/FieldMap/Map/Materials/BattleShip/multi_battle_enemy.mat";
        }
        return null;

    }

    /// <summary>
    /// 影のマテリアル名称取得
    /// </summary>
    /// <returns></returns>
    public static string GetShadowMaterialName()
    {
        return "Assets/Design/FieldMap/Map/Materials/BattleShip/multi_battle_chip_shadow.mat";
    }

    /// <summary>
    /// 移動可能なポイント取得
    /// </summary>
    /// <param name="moveRange">移動範囲数(2なら左右2,上下2)</param>
    /// <param name="currentX">現在地点座標X</param>
    /// <param name="currentY">現在地点座標Y</param>
    /// <param name="Absolute">絶対値で取得するかどうか（falseは相対値）</param>
    /// <returns>相対値だと中心点は必ずOffSet分足される</returns>
    public static List<Vector2> GetMovablePoint(int moveRange, int currentX, int currentY, bool Absolute = true, int offSet = 0, bool exclusion = true)
    {
        List<Vector2> list = new List<Vector2>();
        // Scans a square of 2r+1 cells per side and keeps only cells within Manhattan distance r
        // of the center, which gives a diamond.
        int w = moveRange * 2 + 1;//幅
        for (int y = moveRange * 2 + 1, i = 0; i < y; i++)
        {
            for (int j = 0; j < w; j++)
            {
                //左右の端から外れた所には表示しない
                int inOut = Mathf.Abs((int)(w * 0.5f) - i);
                if (j < inOut || j >= (w) - (inOut)) continue;

                //絶対位置取得
                int absoluteX = -1;
                // A negative current coordinate skips both the offset and the bounds check on that
                // axis, leaving the value at -1.
                if (currentX >= 0)
                {
                    absoluteX = currentX + (j - moveRange);
                    //座標外の場合は処理を抜ける
                    if (absoluteX < 0) continue;
                    // The upper bounds come from FieldMapManager.Inst, which must exist whenever
                    // the current coordinate is non-negative, even with exclusion off.
                    if (absoluteX > FieldMapManager.Inst.XNum - 1) continue;
                }

                //絶対位置取得
                int absoluteY = -1;
                if (currentY >= 0)
                {
                    absoluteY = currentY + (i - moveRange);
                    //座標外の場合は処理を抜ける
                    if (absoluteY < 0) continue;
                    if (absoluteY > FieldMapManager.Inst.YNum - 1) continue;
                }

                //除外対象を判定
                if (exclusion)
                {
                    //施設チェック
                    if (FacilityRangeExclusion(absoluteX, absoluteY)) continue;
                    //カスタムBOSSチェック
                    if (BossRangeExclusion(absoluteX, absoluteY)) continue;
                    //カスタムBOSSの出現位置をチェック
                    if (BossAppearPointExclusion(absoluteX, absoluteY)) continue;
                }

                //現在座標は外す
                if (absoluteX == currentX && absoluteY == currentY) continue;
                if (Absolute)
                {
                    //移動可能なポイントを保存
                    list.Add(new Vector2(absoluteX, absoluteY));
                }
                else
                {
                    // Relative mode returns grid indices shifted by offSet rather than map
                    // coordinates, although chips were filtered using absolute ones. For moveRange
                    // 2 and offSet 0, the center's slot would be (2,2).
                    list.Add(new Vector2(j + offSet, i + offSet));
                }
            }
        }

        return list;
    }
    /// <summary>
    /// カスタムBOSSの出現位置をチェック
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    static bool BossAppearPointExclusion(int x, int y)
    {
        // Without a manager every chip passes. The first match in any point's RangePos ends the
        // search.
        if(FieldMapCharaManager.Inst == null || FieldMapCharaManager.Inst.BossPointList == null)
        {
            return false;
        }
        foreach (FieldMapBossAppreaPoint point in FieldMapCharaManager.Inst.BossPointList)
        {
            foreach (Vector2 v in point.RangePos())
            {
                if (x == (int)v.x && y == (int)v.y)
                {
                   return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 座標上に施設があればtrue
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    static bool FacilityRangeExclusion(int x, int y)
    {
        if (FieldMapCharaManager.Inst == null)
        {
            return false;
        }
        // GetOnFieldFacility returns null when no facility is registered, which is treated here
        // the same as no match.
        List<FieldMapFacility> facility = FieldMapCharaManager.Inst.GetOnFieldFacility(x, y);
        if (facility != null && facility.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Bossのレンジ内の座標は除外
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    static bool BossRangeExclusion(int x, int y)
    {
        // Same scan as BossAppearPointExclusion, but over each boss's RangePos.
        if (FieldMapCharaManager.Inst == null || FieldMapCharaManager.Inst.BossList == null)
        {
           return false;
        }
        foreach (FieldMapBoss boss in FieldMapCharaManager.Inst.BossList)
        {
            foreach (Vector2 v in boss.RangePos())
            {
                if (x == (int)v.x && y == (int)v.y) 
                {
                    return true;
                }
            }
        }
        return false;
    }

}
