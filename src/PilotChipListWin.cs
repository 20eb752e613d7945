/*
 * Feeds a grid of pilot chip icons and tracks what the user picks. Init supplies the view, the
 * click mode, the empty-state object and the select limit; it must run before any load, because
 * Load uses them. The load methods fetch the chip list when the cache is empty, filter and sort
 * it, and Load fills rows of containers and binds a click handler to each. In multiple mode the
 * handler keeps selectPilotChipList as an ordered list of chip id and 1-based slot number, and
 * keeps GetSelectCardNum and each container's SelectIndex in step with it. DecisionButtonAction
 * reports the chosen ids through SelectedFinished.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static DispInfo;
using SortAndFilterDef;

/// <summary>
/// イベントから呼ばれるリスト処理
/// </summary>
public class PilotChipListWin : SingletonBase<PilotChipListWin>
{
    /// <summary>
    /// Single mode passes a one-element list for the clicked chip; multiple mode passes the whole
    /// current selection after every click.
    /// </summary>
    public System.Action<List<Tuple<long/*Pilot_Chip_Id*/, int/*PilotChipContainerView.SelectIndex*/>>> SelectedAction;
    /// <summary>
    /// Called from DecisionButtonAction with the selected ids in selection order.
    /// </summary>
    public System.Action<List<long>> SelectedFinished;
    /// <summary>
    /// Rebuilt on every Load.
    /// </summary>
    public System.Action DecisionButtonAction;

    PilotChipsView view;                                // ビューモデル
    BelongingsList.SelectIconType selectIconType;       // クリック時の挙動指示
    List<SortAndFilterDef.UnitSortType> currentSort;    // ソート設定
    List<FilterGroup> currentFilter;                    // フィルター設定
    bool grayoutState;                                  // 選択可能以外をグレーアウトさせるかどうか
    bool isLongPressDisable;                            // 長押しによる詳細表示を無効化するかどうか

    /// <summary>
    /// Only the sign matters in the shown code: a positive value turns on the cap of 10 picks and
    /// the grey-out of the rest.
    /// </summary>
    int maxSelectNum;
    UnityEngine.GameObject emptyObj;
    bool m_is_disable_filter = false;

    /// <summary>
    /// Cached chips; a null or empty list makes the next load fetch again.
    /// </summary>
    List<SSvInventoryPilotChip> pilotChipList = new List<SSvInventoryPilotChip>();
    /// <summary>
    /// Item2 is the number shown on the icon; unselecting shifts later entries down, so the numbers
    /// stay 1 to Count.
    /// </summary>
    List<Tuple<long/*Pilot_Chip_Id*/, int/*PilotChipContainerView.SelectIndex*/>> selectPilotChipList = new List<Tuple<long, int>>();

    /// <summary>
    /// 選択数わかるモードの時用
    /// </summary>
    public int GetSelectCardNum { get; set; }

    public List<FilterGroup> GetFilterType
    {
        // Never returns null, even before any load.
        get {
            if (currentFilter == null)
            {
                return new List<FilterGroup>();
            }
            return currentFilter;
        }
    }

    public List<SortAndFilterDef.UnitSortType> GetSortType
    {
        get { return currentSort; }
    }

    public List<SSvInventoryPilotChip> PilotChipList
    {
        set { pilotChipList = value; }
    }

    public List<PilotChipContainerView> GetPilotChipConView
    {
        get
        {
            List<PilotChipContainerView> pilotChipContainerViews = new List<PilotChipContainerView>();

            // Rebuilt on every read by walking all grid rows, so each use in a loop rescans the
            // grid.
            foreach (var item in view.GetGrid.GetChildList())
            {
                PilotChipSetContainerView setContainerView = item.GetComponent<PilotChipSetContainerView>();

                for (int i = 0; i < setContainerView.ContainerNum; i++)
                {
                    PilotChipContainerView pilotChipContainerView = setContainerView.GetPilotChipContainerView(i);

                    if (pilotChipContainerView != null)
                    {
                        pilotChipContainerViews.Add(pilotChipContainerView);
                    }
                }
            }

            return pilotChipContainerViews;
        }
    }

    public bool IsDisableFilter
    {
        get { return m_is_disable_filter; }
        set { m_is_disable_filter = value; }
    }

    /// <summary>
    /// 画面初期化用
    /// </summary>
    /// <param name="view">反映するリスト</param> 
    /// <param name="selectIconType">選択時の動作</param>
    /// <param name="selectedTop">戻る画面</param>
    /// <param name="maxSelectNum">選択可能数</param>
    public void Init(PilotChipsView view, BelongingsList.SelectIconType selectIconType, BelongingsList.SelectShowTop selectedTop, GameObject emptyObj, int maxSelectNum)
    {
        this.view = view;
        this.selectIconType = selectIconType;
        this.emptyObj = emptyObj;
        this.maxSelectNum = maxSelectNum;
    }
    /// <summary>
    /// Null arguments reuse the last filter and sort; the select mode's grey-out setting carries
    /// over, while isDisableFilter goes back to false through its default.
    /// </summary>
    public void ReLoad(
        List<FilterGroup> filterTypeList = null,
        List<SortAndFilterDef.UnitSortType> sortType = null,
        bool clearCache = true,
        bool reset = true)
    {
        if (filterTypeList == null)
        {
            filterTypeList = currentFilter;
        }

        if (sortType == null)
        {
            sortType = currentSort;
        }
        if (clearCache && pilotChipList != null)
        {
            // Clearing is enough to force a fetch, because LoadItemStart treats an empty list like
            // a missing one.
            pilotChipList.Clear();
        }

        LoadItemStart(filterTypeList, sortType,
            null,
            null,
            reset, grayoutState);
    }


    /// <summary>
    /// 端末データから作る
    /// </summary>
    public void LoadItemStart(List<FilterGroup> filterTypeList,
        List<SortAndFilterDef.UnitSortType> sortType,
        System.Action onloadStart = null,
        System.Action onLoaded = null,
        bool reset = true,
        bool grayoutState = true,
        bool isDisableFilter = false)
    {
        // 検索と表示

        if (filterTypeList == null)
        {
            filterTypeList = new List<FilterGroup>();
        }
        if (sortType == null)
        {
            sortType = new List<SortAndFilterDef.UnitSortType>();
        }

        currentFilter = filterTypeList;
        currentSort = sortType;
        this.grayoutState = grayoutState;
        m_is_disable_filter = isDisableFilter;


        // リセットボタン タップ時
        if (reset)
        {
            selectPilotChipList.Clear();
            GetSelectCardNum = 0;
        }

        if (pilotChipList == null || pilotChipList.Count == 0)
        {
            // If the update fails, nothing is loaded and neither callback runs.
            UserInfo.Inst.UpdatePilotChipList(
                (success) =>
                {
                    if (success)
                    {
                        pilotChipList = UserInfo.Inst.PilotChipList;
                        if (onloadStart != null)
                        {
                            onloadStart();
                        }
                        Load(GetFilterAndSortList(currentFilter, currentSort), onLoaded, grayoutState);
                    }
                }
                );
        }
        else
        {
            if (onloadStart != null)
            {
                onloadStart();
            }
            Load(GetFilterAndSortList(currentFilter, currentSort), onLoaded, grayoutState);
        }
    }

    // イベント交換所は別処理
    public void LoadItemFavoriteSelectStart(List<FilterGroup> filterType,
        List<SortAndFilterDef.UnitSortType> sortType,
        System.Action onloadStart = null,
        System.Action onLoaded = null,
        bool reset = true,
        bool grayoutState = true,
        bool isDisableFilter = false,
        bool isLongPressDisable = false)
    {
        // Unlike LoadItemStart, null filter and sort values are stored as given; GetFilterType
        // still returns an empty list for a null filter.
        currentFilter = filterType;
        currentSort = sortType;
        this.grayoutState = grayoutState;
        this.isLongPressDisable = isLongPressDisable;
        m_is_disable_filter = isDisableFilter;

		if (reset)
        {
            selectPilotChipList.Clear();
            GetSelectCardNum = 0;
        }

        if (pilotChipList == null || pilotChipList.Count == 0)
        {
            // This callback has no success flag, so loading always follows the update.
            FavoriteSelectListDataModel.UpdateMemorizedFavoriteSelectList(
                () =>
                {
                    pilotChipList = FavoriteSelectListDataModel.Instance.GetPilotChipList();

                    if (onloadStart != null)
                    {
                        onloadStart();
                    }
                    Load(GetFilterAndSortList(currentFilter, currentSort), onLoaded, grayoutState, isLongPressDisable);
                }
                );
        }
        else
        {
            if (onloadStart != null)
            {
                onloadStart();
            }
            Load(GetFilterAndSortList(currentFilter, currentSort), onLoaded, grayoutState, isLongPressDisable);
        }
    }

    public void ClearAllItem()
    {
        if (view != null)
        {
            view.ClearAllItem();
        }
        if (pilotChipList != null)
        {
            pilotChipList.Clear();
            // Set to null so that the next load fetches the list again.
            pilotChipList = null;
        }
    }

    public void ResetSelect()
    {
        // マックスまで選んだら
        if (0 < maxSelectNum && GetSelectCardNum == 10)
        {
            foreach (var sel in GetPilotChipConView)
            {
                // 未選択のものは
                if (sel.GetUnitBaseID == 0)
                {
                    // グレーアウトを解除
                    sel.GrayOut = false;
                }

            }
        }

        // ClearTargetItem leaves the list intact, so the loop can run over it; the list is emptied
        // only afterwards.
        for (int i = 0; i < selectPilotChipList.Count; i++)
        {

            Tuple<long/*Pilot_Chip_Id*/, int/*PilotChipContainerView.SelectIndex*/> clicked = selectPilotChipList[i];
            ClearTargetItem(clicked);
        }

        GetSelectCardNum = 0;
        selectPilotChipList.Clear();
    }

    /// <summary>
    /// グレーアウトをするかどうかを一元化する処理
    /// </summary>
    public bool IsGreyOut(PilotChipContainerView pilotChipContainerView, SSvInventoryPilotChip pilot_chip)
    {
        // Null arguments give false. Equipped, locked or personalized chips are greyed regardless
        // of selection. Otherwise the container's SelectIndex is synced from the selection as a
        // side effect, and the chip is greyed only when it is unselected and 10 are already
        // chosen.
        bool isGreyOut = false;
        if (pilotChipContainerView != null && pilot_chip != null)
        {
            // 艦隊INしているものはグレー以外の点灯うんぬんは関係ない
            if (pilot_chip.unit_bid > 0)
            {
                isGreyOut = true;
            }
            else if (pilot_chip.is_lock > 0)
            {
                isGreyOut = true; // ロック中とかは絶対無理
            }
            else if (pilot_chip.personalize_id != 0)
            {
                isGreyOut = true; // カスタムされたものは無理
            }
            else
            {
                // 選択済み リストに含まれていたら外す
                Tuple<long/*Pilot_Chip_Id*/, int/*PilotChipContainerView.SelectIndex*/> clicked = this.selectPilotChipList.Find((Tuple<long, int> t) =>
                {
                    return t.Item1 == pilot_chip.u_id;
                });

                // 選択したもの
                if (clicked != null)
                {
                    pilotChipContainerView.SelectIndex = clicked.Item2;
                    isGreyOut = false;
                }
                else
                {
                    pilotChipContainerView.SelectIndex = 0;
                    // マックスまで選んだら
                    if (0 < maxSelectNum && GetSelectCardNum == 10)
                    {
                        // 選ばれてないものはグレーアウト
                        isGreyOut = true;
                    }
                }
            }
        }

        return isGreyOut;
    }

    /// <summary>
    /// アイテムの選択処理の解除を行う
    /// </summary> 
    public void UnSelectTargetItem(long pchip_uniq_id, bool force_exec_sel_action = false)
    {
        // Ids of 0 or less are ignored; with the force flag, SelectedAction receives the remaining
        // selection.
        if (0 < pchip_uniq_id)
        {
            UnSelectTargetItem(selectPilotChipList.Find((Tuple<long, int> t) => { return t.Item1 == pchip_uniq_id; }));

            if (true == force_exec_sel_action && SelectedAction != null)
            {
                SelectedAction(selectPilotChipList);
            }
        }
    }

    /// <summary>
    /// アイテムの選択処理の解除を行う
    /// </summary>
    void UnSelectTargetItem(Tuple<long/*Pilot_Chip_Id*/, int/*PilotChipContainerView.SelectIndex*/> clickDataSaved)
    {
        // Example with A at 1, B at 2 and C at 3, unselecting B: C moves to 2 and its icon shows
        // 2, B's icon shows 0, B leaves the list and the count becomes 2.
        if (clickDataSaved != null)
        {
            List<PilotChipContainerView> targetContainers = new List<PilotChipContainerView>();
            List<Tuple<long, int>> clickDatas = selectPilotChipList.FindAll((Tuple<long, int> t) => { return t.Item2 > clickDataSaved.Item2; });
            if (clickDatas != null)
            {
                foreach (var pilotChipContainerView in GetPilotChipConView)
                {
                    // Only containers currently showing a number can need a change, so they alone
                    // are searched.
                    if (pilotChipContainerView != null && 0 < pilotChipContainerView.SelectIndex)
                    {
                        targetContainers.Add(pilotChipContainerView);
                    }
                }
                // 解除対象枠以降の枠の表示を更新する
                foreach (var data in clickDatas)
                {
                    data.Item2 = data.Item2 - 1;
                    // The displayed index is clamped so it never goes below 0.
                    int newIdx = Mathf.Max(0, data.Item2);
                    PilotChipContainerView containerView = targetContainers.Find((PilotChipContainerView t) => { return t.GetPilotChipUniqID == data.Item1; });
                    if (containerView != null)
                    {
                        containerView.SelectIndex = newIdx;
                    }
                }
            }
            // 解除対象
            PilotChipContainerView containerViewTarget = targetContainers.Find((PilotChipContainerView t) => { return t.GetPilotChipUniqID == clickDataSaved.Item1; });
            if (containerViewTarget != null)
            {
                containerViewTarget.SelectIndex = 0;
            }
            //解除実施
            selectPilotChipList.Remove(clickDataSaved);
            GetSelectCardNum = selectPilotChipList.Count;
        }
    }

    /// <summary>
    /// アイテムの選択処理の解除を行う
    /// </summary>
    void ClearTargetItem(Tuple<long/*Pilot_Chip_Id*/, int/*PilotChipContainerView.SelectIndex*/> clickDataSaved)
    {
        // Same shifting as UnSelectTargetItem, but later icons are cleared to 0 and nothing is
        // removed from the list. ResetSelect relies on this: for A1, B2, C3 each pass lowers the
        // later numbers and clears their icons, so every icon ends at 0 before the list is
        // emptied.
        if (clickDataSaved != null)
        {
            List<PilotChipContainerView> targetContainers = new List<PilotChipContainerView>();
            List<Tuple<long, int>> clickDatas = selectPilotChipList.FindAll((Tuple<long, int> t) => { return t.Item2 > clickDataSaved.Item2; });
            if (clickDatas != null)
            {
                foreach (var pilotChipContainerView in GetPilotChipConView)
                {
                    if (pilotChipContainerView != null && 0 < pilotChipContainerView.SelectIndex)
                    {
                        targetContainers.Add(pilotChipContainerView);
                    }
                }
                // 解除対象枠以降の枠の表示を更新する
                foreach (var data in clickDatas)
                {
                    data.Item2 = data.Item2 - 1;
                    PilotChipContainerView containerView = targetContainers.Find((PilotChipContainerView t) => { return t.GetPilotChipUniqID == data.Item1; });
                    if (containerView != null)
                    {
                        containerView.SelectIndex = 0;
                    }
                }
            }
            // 解除対象
            PilotChipContainerView containerViewTarget = targetContainers.Find((PilotChipContainerView t) => { return t.GetPilotChipUniqID == clickDataSaved.Item1; });
            if (containerViewTarget != null)
            {
                containerViewTarget.SelectIndex = 0;
            }
        }
    }

    void Load(SSvInventoryPilotChip[] pilotChipList, System.Action onLoaded, bool grayoutState, bool isLongPressDisable = false)
    {
        // Collects the ids at the moment of the decision, not at load time.
        DecisionButtonAction = () =>
        {
            List<long> selectUids = new List<long>();
            foreach (var pilot in selectPilotChipList)
            {
                selectUids.Add(pilot.Item1);
            }
            if (SelectedFinished != null)
            {
                SelectedFinished(selectUids);
            }
        };

        // Rows hold three chips, rounded up; e.g. 7 chips give 7 / 3 = 2 plus one row for the
        // remainder, so 3 rows.
        int itemNum = (pilotChipList.Length / 3);
        if (pilotChipList.Length % 3 != 0)
        {
            itemNum++;
        }

        // 端末にないのに呼ばれていたらタグだけでも作る
        if (itemNum == 0 && 0 < pilotChipList.Length)
        {
            itemNum = 1;
        }

        view.LoadItem(itemNum, 0,
            (int prev, int next, GameObject go) =>
            {
                var setContainerView = go.GetComponent<PilotChipSetContainerView>();
                for (int i = 0; i < setContainerView.ContainerNum; i++)
                {
                    // Maps a row and slot to a list index; with ContainerNum 3, row 2 slot 0 is
                    // index 6, and with 7 chips slots 1 and 2 of that row are hidden.
                    int pilotChipListIdx = next * setContainerView.ContainerNum + i;
                    var pilotChipContainerView = setContainerView.GetPilotChipContainerView(i);
                    if (pilotChipContainerView != null)
                    {
                        if (pilotChipListIdx < pilotChipList.Length)
                        {
                            var pilot_chip = pilotChipList[pilotChipListIdx];
                            SetContainerData(pilotChipContainerView, pilot_chip);
                        }
                        else
                        {
                            pilotChipContainerView.gameObject.SetActive(false);
                        }
                    }
                }
            },
            () =>
            {
                // Runs after the grid is built and shows the empty hint only when no chips passed
                // the filter.
                if (0 < pilotChipList.Length)
                {
                    emptyObj.SetActive(false);
                }
                else
                {
                    emptyObj.SetActive(true);
                    emptyObj.GetComponent<UILabel>().text = Localization.Get("PILOT_CHIP_LIST_IS_EMPTY_HINT");
                }

                if (onLoaded != null)
                {
                    onLoaded();
                }
            }
            );
    }

    void SetContainerData(PilotChipContainerView pilotChipContainerView, SSvInventoryPilotChip pilotChipData)
    {
        SSvCard cardData = null;
        // The owning card is looked up only for chips with a positive unit_uid and a loaded card
        // list; otherwise cardData stays null.
        if (UserInfo.Inst != null && 
            0 < pilotChipData.unit_uid && 
            UserInfo.Inst.CardList != null)
        {
            cardData = UserInfo.Inst.CardList.Find((SSvCard t) => { return t.uniq_id == pilotChipData.unit_uid; });
        }

        pilotChipContainerView.SetData(
            pilotChipData,
            cardData,
            false, //必殺技のオンオフ
            (1 <= pilotChipData.unit_bid ? PilotChipContainerView.PilotChipIconStatus.EQUIPMENT : PilotChipContainerView.PilotChipIconStatus.NONE),
            false,
            grayoutState, //グレーアウトのオンオフ
            isLongPressDisable,
            false,
            null
            );

        // With grey-out off, the selection index is not synced here either, since that happens
        // inside IsGreyOut.
        if (grayoutState)
        {
            pilotChipContainerView.GrayOut = IsGreyOut(pilotChipContainerView, pilotChipData);
        }

        // The handler captures this chip's data, so each container reports on its own chip even
        // after the rows are rebuilt.
        pilotChipContainerView.selectAction = (PilotChipContainerView conView, long uniqId) =>
        {
            if (selectIconType == BelongingsList.SelectIconType.SINGLE)
            {
                SeManager.PlaySE(SECommonDef.SELECT);

                var clickdata = new List<Tuple<long/*Pilot_Chip_Id*/, int/*PilotChipContainerView.SelectIndex*/>>();
                // Single mode does not record the pick; it reports one entry whose number is one
                // past the current selection size.
                clickdata.Add(new Tuple<long, int>(uniqId, selectPilotChipList.Count + 1));

                if (SelectedAction != null)
                {
                    SelectedAction(clickdata);
                }
            }
            else if (selectIconType == BelongingsList.SelectIconType.MULTIPLE)
            {
                var clicked = selectPilotChipList.Find((Tuple<long, int> t) => { return t.Item1 == pilotChipData.u_id; });

                // 最初の選択か、初クリック（新規）
                if (selectPilotChipList.Count == 0 || clicked == null)
                {
                    // The cap of 10 applies only when maxSelectNum is positive; otherwise any
                    // number can be picked. Clicks past the cap change nothing but still report
                    // the list below.
                    if (maxSelectNum <= 0 || selectPilotChipList.Count < 10) // 最大10枠
                    {
                        SeManager.PlaySE(SECommonDef.SELECT);
                        // 空き
                        int targetIndex = selectPilotChipList.Count + 1;

                        selectPilotChipList.Add(new Tuple<long, int>(uniqId, targetIndex));

                        conView.SelectIndex = targetIndex;

                        GetSelectCardNum = selectPilotChipList.Count;

                        //10枚以上選んだらグレーアウト
                        if (0 < maxSelectNum && GetSelectCardNum == 10)
                        {
                            foreach (var sel in GetPilotChipConView)
                            {
                                if (!selectPilotChipList.Exists((Tuple<long, int> t) => { return t.Item1 == sel.GetPilotChipUniqID; }))
                                {
                                    sel.GrayOut = true;
                                }
                            }
                        }
                    }
                }
                // クリックされた時
                else
                {
                    SeManager.PlaySE(SECommonDef.WINDOW_CLOSE);

                    // Leaving the full state lifts the grey-out before the removal renumbers the
                    // icons.
                    if (0 < maxSelectNum && GetSelectCardNum == 10)
                    {
                        foreach (var sel in GetPilotChipConView)
                        {
                            // 未選択のものはグレーアウトを解除
                            if (sel.GetUnitBaseID == 0)
                            {
                                sel.GrayOut = false;
                            }
                        }
                    }
                    UnSelectTargetItem(clicked);
                }

                // Reported after any add, remove or capped click, so listeners always see the full
                // current list.
                if (SelectedAction != null)
                {
                    SelectedAction(selectPilotChipList);
                }
            }
            else if (selectIconType == BelongingsList.SelectIconType.OPEN_DETAIL)
            {
                conView.OpenPilotChipDetail();
            }
        };
    }


    SSvInventoryPilotChip[] GetFilterAndSortList(List<FilterGroup> filterType, List<SortAndFilterDef.UnitSortType> sortType)
    {
        // Filters the cached chips first and then sorts the result, so callers get a new array and
        // the cache keeps its order.
        List<SSvInventoryPilotChip> filter = CardListUtil.Filter<SSvInventoryPilotChip>(ShowTarget.PILOT, pilotChipList,
            filterType, CardUtilData.SSvInventoryPilotChipConverter<SSvInventoryPilotChip>);

        return SortAndFilterContext.GetSortPilotChipList(filter.ToArray(), sortType);
    }
}
