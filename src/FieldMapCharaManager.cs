/*
 * Central registry for objects placed on the field map: the player, ally and enemy captains,
 * bosses, facilities and custom boss appearance points. Objects are added through the Add methods,
 * and the Find and GetOnField methods answer position queries. SelectChara keeps one current
 * captain whose move range is shown. Inst returns the most recently constructed manager. Destory
 * tears down every registered object and clears Inst, so callers must check Inst for null after it
 * runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FieldMapCharaManager
{
    public FieldMapCharaManager()
    {
        // Constructing a new manager replaces whatever instance Inst returned before.
        inst = this;
    }
    private static FieldMapCharaManager inst;

    FieldMapCaptain playerCaptain;
    //キャラ一覧
    List<FieldMapCaptain> allCaptainList = new List<FieldMapCaptain>();
    //キャラ一覧
    Dictionary<long, FieldMapCaptain> allyCaptainList = new Dictionary<long, FieldMapCaptain>();
    Dictionary<long, FieldMapCaptain> enemyCaptainList = new Dictionary<long, FieldMapCaptain>();
    //BOSS一覧
    List<FieldMapBoss> bossList = new List<FieldMapBoss>();
    //施設一覧
    List<FieldMapFacility> facilityList = new List<FieldMapFacility>();
    //カスタムボスの出現位置一覧
    List<FieldMapBossAppreaPoint> bossPointList = new List<FieldMapBossAppreaPoint>();

    /// <summary>
    /// インスタンス取得
    /// </summary>
    public static FieldMapCharaManager Inst
    {
        get { return inst; }
    }

    // 現在選択しているキャラ
    FieldMapCaptain currentChara;
    public FieldMapCaptain CurrentChara
    {
        get { return currentChara; }
    }

    public FieldMapCaptain PlayerChara
    {
        get { return playerCaptain; }
    }

    public List<FieldMapBoss> BossList
    {
        get { return bossList; }
    }
    public List<FieldMapBossAppreaPoint> BossPointList
    {
        get { return bossPointList; }
    }

    public Dictionary<long, FieldMapCaptain> AllyCaptainList
    {  get { return allyCaptainList; } }
    public Dictionary<long, FieldMapCaptain> EnemyCaptainList
    { get { return enemyCaptainList; } }


    #region 各要素の追加削除
    /// <summary>
    /// キャラを追加
    /// </summary>
    /// <param name="captain"></param>
    public void AddChara(FieldMapCaptain captain)
    {
        // Dictionary.Add throws on a uniqId that is already present, so adding the same ally or
        // enemy twice fails before reaching allCaptainList. A second PLAYER simply replaces
        // playerCaptain.
        switch (captain.CapType)
        {
            case FieldCapData.CaptainType.PLAYER:
                playerCaptain = captain;
                break;
            case FieldCapData.CaptainType.ALLY:
                allyCaptainList.Add(captain.CapData.uniqId, captain);
                break;
            case FieldCapData.CaptainType.ENEMY:
                enemyCaptainList.Add(captain.CapData.uniqId, captain);
                break;
        }
        
        allCaptainList.Add(captain);
    }

    /// <summary>
    /// BOSSを追加
    /// </summary>
    /// <param name="boss"></param>
    public void AddBoss(FieldMapBoss boss)
    {
        bossList.Add(boss);
    }
    /// <summary>
    /// 施設を追加
    /// </summary>
    /// <param name="facility"></param>
    public void AddFacility(FieldMapFacility facility)
    {
        facilityList.Add(facility);
    }

    /// <summary>
    /// カスタムBOSSの出現ポイントを追加
    /// </summary>
    /// <param name="point"></param>
    public void AddBossPoint(FieldMapBossAppreaPoint point)
    {
        bossPointList.Add(point);
    }

    /// <summary>
    /// キャラを削除
    /// </summary>
    /// <param name="captain"></param>
    public void DeleteChara(FieldMapCaptain captain)
    {
        // For a PLAYER captain only allCaptainList changes, and PlayerChara still returns it.
        switch (captain.CapType)
        {
            case FieldCapData.CaptainType.ALLY:
                allyCaptainList.Remove(captain.CapData.uniqId);
                break;
            case FieldCapData.CaptainType.ENEMY:
                enemyCaptainList.Remove(captain.CapData.uniqId);
                break;
        }
        allCaptainList.Remove(captain);
    }


    /// <summary>
    /// BOSSを削除
    /// </summary>
    /// <param name="boss"></param>
    public void DeleteBoss(FieldMapBoss boss)
    {
        // Matches by BossData.id rather than by reference, so every entry with that id is removed,
        // not only this object.
        bossList.RemoveAll(t => t.BossData.id == boss.BossData.id);
    }

    /// <summary>
    /// 施設を削除
    /// </summary>
    /// <param name="facility"></param>
    public void DeleteFacility(FieldMapFacility facility)
    {
        facilityList.Remove(facility);
    }
    
    /// <summary>
    /// カスタムBOSSの出現ポイントを削除
    /// </summary>
    /// <param name="point"></param>
    public void DeleteBossPoint(FieldMapBossAppreaPoint point)
    {
        bossPointList.Remove(point);
    }
    #endregion
    #region 各要素検索
    /// <summary>
    /// キャラを取得
    /// </summary>
    /// <param name="type"></param>
    /// <param name="uniqID"></param>
    /// <returns></returns>
    public FieldMapCaptain FindChara(FieldCapData.CaptainType type, long uniqID)
    {
        // The PLAYER case ignores uniqID. For allies and enemies, an unknown uniqID falls through
        // to null.
        switch (type)
        {
            case FieldCapData.CaptainType.PLAYER:
                return playerCaptain;
            case FieldCapData.CaptainType.ALLY:
                if (allyCaptainList.ContainsKey(uniqID))
                {
                    return allyCaptainList[uniqID];
                }
                break;
            case FieldCapData.CaptainType.ENEMY:
                if (enemyCaptainList.ContainsKey(uniqID))
                {
                    return enemyCaptainList[uniqID];
                }
                break;
        }
        return null;
    }
    
    /// <summary>
    /// BOSSを取得
    /// </summary>
    /// <param name="uniqID"></param>
    /// <returns></returns>
    public FieldMapBoss FindBoss(long uniqID)
    {
        return bossList.Find(t => t.BossData.id == uniqID);
    }

    /// <summary>
    /// カスタムボスの出現位置を取得
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public FieldMapBossAppreaPoint FindPoint(int x, int y)
    {
        // Compares only the point's center chip, not the cells covered by its RangePos.
        return bossPointList.Find(t => t.PointData.x == x && t.PointData.y == y);
    }

    /// <summary>
    /// 指定座標上のキャプテン取得(最大2つ)
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public List<FieldMapCaptain> GetOnFieldCharaList(int x,int y)
    {
        // Tests captains of every type with IsShipPos, the player included.
        List<FieldMapCaptain> list = allCaptainList.FindAll(delegate(FieldMapCaptain cap)
        {
            if (cap.IsShipPos(x, y))
            {
                return true;
            }
            return false;
        });
        return list;
    }

    /// <summary>
    /// 指定座標上のキャプテン取得(最大2つ)
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public List<FieldMapCaptain> GetOnFieldOtherCharaList(int x, int y)
    {
        // Leaves out the player and collects enemies before allies, so the result keeps that
        // order.
        List<FieldMapCaptain> list = new List<FieldMapCaptain>();
        //敵キャプテン
        foreach(var captain in enemyCaptainList)
        {
            if (captain.Value.IsShipPos(x, y))
            {
                list.Add(captain.Value);
            }
            
        }
        //味方キャプテン
        foreach (var captain in allyCaptainList)
        {
            if (captain.Value.IsShipPos(x, y))
            {
                list.Add(captain.Value);
            }
        }
        return list;
    }
    /// <summary>
    /// チップ上にいるBOSSを取得
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public List<FieldMapBoss> GetOnFieldBossList(int x,int y)
    {
        List<FieldMapBoss> list = new List<FieldMapBoss>();
        // An empty boss list gives null, while bosses that miss the chip give an empty list, so
        // callers must handle both.
        if (bossList == null || bossList.Count <= 0)
        {
            return null;
        }
        foreach (FieldMapBoss boss in bossList)
        {
            List<Vector2> posList = boss.RangePos();
            for (int i = 0; i < posList.Count; i++)
            {
                // Range coordinates are truncated to int before they are compared with the chip.
                if ((int)posList[i].x == x)
                {
                    if ((int)posList[i].y == y)
                    {
                        list.Add(boss);
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// 座標上の施設取得
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public List<FieldMapFacility> GetOnFieldFacility(int x, int y)
    {
        // Same split as the boss query: null only when no facility is registered at all.
        if (facilityList == null || facilityList.Count <= 0) {
            return null;
        }

        // Compares only the facility's own x and y, so each facility occupies a single chip for
        // this check.
        return facilityList.FindAll(t => t.FacilityData.x == x && t.FacilityData.y == y);
    }
    #endregion
    #region 選択関連
    /// <summary>
    /// キャラを選択
    /// </summary>
    /// <param name="chara"></param>
    public bool SelectChara(FieldMapCaptain chara,bool isEnoughMP)
    {
        bool selected = false;

        //Noneの場合は選択解除
        if (chara == null)
        {
            // Passing null is how a caller clears the selection; it still reports false.
            CancleSelect();
            return selected; 
        }

        //敵だった場合はだめ
        if (chara.CapType == FieldCapData.CaptainType.ENEMY)
        {
            return selected;
        }

        //選択している場合は処理を抜ける
        if (currentChara == chara)
        {
            // Selecting the already selected captain returns false and leaves its range display as
            // it is.
            return selected;
        }


        //他のキャラが選択されていたら
        if (currentChara != null)
        {
            // Hides the previous captain's range before switching; otherwise two ranges would stay
            // shown.
            currentChara.DispMoveRange(false);
        }

        //キャラ選択
        currentChara = chara;
        // isEnoughMP is only handed to the range display and never blocks the selection.
        currentChara.DispMoveRange(true,isEnoughMP);

        selected = true;

        return selected;
    }

    /// <summary>
    /// 選択解除
    /// </summary>
    public void CancleSelect()
    {
        if (currentChara == null)
        {
            return;
        }
        currentChara.DispMoveRange(false);
        // Hiding the range before clearing the field matters, since afterwards nothing refers to
        // the captain whose range is shown.
        currentChara = null;
    }
    #endregion

    #region 全体の生成削除処理
    public void Destory()
    {
        if (allCaptainList != null)
        {
            foreach (FieldMapCaptain player in allCaptainList)
            {
                player.Destory();
            }
            // Each list is cleared only after its loop ends, because removing entries from a List
            // during foreach throws.
            allCaptainList.Clear();
        }

        if (bossList != null)
        {
            foreach (FieldMapBoss boss in bossList)
            {
                boss.Destory();
            }
            bossList.Clear();
        }

        if (facilityList != null)
        {
            foreach (FieldMapFacility facility in facilityList)
            {
                // Facilities are destroyed directly through their GameObject rather than through a
                // method on the facility.
                GameObject.Destroy(facility.gameObject);
            }
            facilityList.Clear();
        }

        if (bossPointList != null)
        {
            foreach (FieldMapBossAppreaPoint point in bossPointList)
            {
                // Uses Destory rather than DestoryPoint, so the point does not remove itself from
                // bossPointList while that list is being iterated.
                point.Destory();
            }
            bossPointList.Clear();
        }

        // Inst returns null from here until a new manager is constructed, and the FieldMapContext
        // exclusion checks then let every chip pass.
        inst = null;
    }
    #endregion


    /// <summary>
    /// フィールドに出ている敵ユニークIDを取得する。
    /// </summary>
    /// <returns></returns>
    public HashSet<long> GetEnemyUIdList()
    {
        
        // Returns a copy of the enemy keys, so callers can change the set without touching the
        // registry.
        return new HashSet<long>(enemyCaptainList.Keys); 
    }

    /// <summary>
    /// フィールドに出ているBossユニークIDを取得する。
    /// </summary>
    /// <returns></returns>
    public HashSet<long> GetbossUIdList()
    {
        // The set keeps each boss id once, even when several entries share it.
        HashSet<long> uidList = new HashSet<long>();
        foreach(FieldMapBoss boss in bossList)
        {
            uidList.Add(boss.BossData.id);
        }
        return uidList;
    }


    public void DispCaptainName(bool active)
    {
        // Only ally names are toggled; the player and enemies are left unchanged.
        foreach (var captain in allyCaptainList.Values)
        {
            captain.DispName(active);
        }
    }
}
