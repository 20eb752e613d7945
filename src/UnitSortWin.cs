/*
 * Drum-style sort dialog in which each drum picks one sort key and a high or low direction. Open
 * instantiates the prefab. InitSortInfo narrows the inspector's SortInfo rows to those enabled for
 * the mode and target, orders them by dispOrder and maps every key to its row. InitSortGroup then
 * sets each drum to load rows lazily and start centered on the current key. Update keeps each
 * drum's selectItem in step with its centered row, and the execute button turns the drums into a
 * key list for the caller's callback. Load and Save keep such a list as comma-separated names
 * under a suffixed key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UnitSortWin : SortAndFilterBase
{
    /// <summary>ドラム単位の設定クラス</summary>
    [Serializable]
    public class SortGroup
    {
        /// <summary>
        /// Set from the centered row by Update and by LoadScrollItem's first centering; while it is
        /// null, OnClickExec reports NONE for this drum.
        /// </summary>
        public SortItem selectItem = null;

        [SerializeField]
        /// <summary>ドラムのスクロールパネル</summary>
        public NGUIScrollPanel scrollPanel;

        [SerializeField]
        /// <summary>ドラムの中央検知用のスクリプト</summary>
        public FlexibleCenterOnChild center;

        [SerializeField]
        /// <summary>高低切り替え用のボタン</summary>
        public UIEventListener btnRev;

        /// <summary>標準状態</summary>
        public GameObject hight;

        /// <summary>反転状態</summary>
        public GameObject low;

        /// <summary>高低状態判定用</summary>
        public bool isHigh = true;

        /// <summary>初期値の位置</summary>
        public int firstSelectIndex = -1;

        /// <summary>
        /// 標準状態と反転状態を切り替えを行う関数
        /// </summary>
        /// <param name="setIsHight"></param>
        public void SetStatus(bool setIsHight)
        {
            // Exactly one of the two objects is active afterwards, showing the current direction.
            this.isHigh = setIsHight;
            this.hight.SetActive(this.isHigh);
            this.low.SetActive(!this.isHigh);
        }
    }

    /// <summary>ソートの項目の情報</summary>
    [Serializable]
    public class SortInfo : DispInfo
    {
        /// <summary>優先項目</summary>
        public SortAndFilterDef.UnitSortType hightType;

        /// <summary>劣後項目</summary>
        public SortAndFilterDef.UnitSortType lowType;

        /// <summary>空白項目か</summary>
        public bool blank;

        /// <summary>ドラムの画像のType</summary>
        public string labelKey;

        /// <summary>
        /// InitSortInfo sorts rows by this value in ascending order; List.Sort is unstable, so rows
        /// with equal values may come in any order.
        /// </summary>
        public int dispOrder;

        /// <summary>
        /// 項目の高低状態を取得する関数
        /// </summary>
        /// <param name="isHight"></param>
        /// <returns></returns>
        public SortAndFilterDef.UnitSortType GetSortType(bool isHight)
        {
            // For example, a row whose hightType is A and lowType is B gives B when its drum is in
            // the low direction.
            if (isHight)
            {
                return this.hightType;
            }

            return this.lowType;
        }
    }
    
	/// <summary>プレハブのパス</summary>
	private const string UnitSortWinPath = "Assets/Design/MenuUI/MenuFlow/SortAndFilter/Prefab/Unit/panel_unitmenu_sortie.prefab";

	/// <summary>UIグループ</summary>
	private const string Group = "unit_sort_dram_win";

    /// <summary>
    /// Load and Save both append this suffix, so "unit" becomes "unit_v2" and Load never reads a
    /// value saved under the bare key.
    /// </summary>
    private const string SaveKeySuffix = "_v2";

    /// <summary>優先順番テーブル</summary>
    private Dictionary<SortAndFilterDef.UnitSortType, int> indexTbl = new Dictionary<SortAndFilterDef.UnitSortType, int>();

    /// <summary>
    /// InitSortInfo replaces this with the filtered, ordered list; from then on row indexes,
    /// SortItem.Index and indexTbl all refer to the narrowed list.
    /// </summary>
    [SerializeField]
    [Tooltip("ソート項目に関する設定です。項目ごとの表示可否/ソート方法を指定します。")]
    private List<SortInfo> sortInfoList = null;

    /// <summary>
    /// One entry per drum; OnClickExec returns one key for each entry, in this order.
    /// </summary>
    [SerializeField]
    [Tooltip("ドラム単位の設定です。ドラムと並び順指定のボタン等を関連付けます。")]
    private List<SortGroup> sortGroup = null;

    [SerializeField]
    /// <summary>決定ボタン用のイベントリスナー</summary>
    private UIEventListener btnExec = null;

    /// <summary>表示モード</summary>
    private DispInfo.DispMode curDispMode = DispInfo.DispMode.POSSESSION_LIST;

    /// <summary>表示対象</summary>
    private DispInfo.ShowTarget curShowTarget;

    /// <summary>
    /// When this is true, Awake sets the window up by itself, and executing re-runs Awake instead
    /// of closing.
    /// </summary>
    private bool isDevTest = false;

    #region event function

    /// <summary>
    /// Awake
    /// </summary>
    private void Awake()
    {
        if (!this.isDevTest)
        {
            return;
        }

        // 項目の初期化
        this.InitSortInfo(DispInfo.DispMode.PILOT_UNIT, DispInfo.ShowTarget.UNIT);

        // ドラムの初期化
        this.InitSortGroup(new List<SortAndFilterDef.UnitSortType>()
            { SortAndFilterDef.UnitSortType.LOGIN_HIGH });

        // 実行ボタンのイベント設定
        this.btnExec.onClick = delegate(GameObject target)
        {
            // The empty callback discards the result in this mode.
            this.OnClickExec(target, (List<SortAndFilterDef.UnitSortType> a) => { });
        };

        this.winBase.ClosedDelegate = delegate(WindowBase winBase)
        {
            // Viewの削除
            UIManager.ClearGroup(Group);
        };
    }

    /// <summary>
    /// 更新
    /// </summary>
    private void Update()
    {
        // Refreshed every frame; while a drum has nothing centered, its previous selectItem stays.
        foreach (var group in this.sortGroup)
        {
            if (group.center.CenteredObject != null)
            {
                group.selectItem = group.center.CenteredObject.GetComponent<SortItem>();
            }
        }
    }

    #endregion

    #region public function

    /// <summary>
    /// ソートウィンドウの事前準備を行う関数
    /// </summary>
    /// <param name="dispMode">画面タイプ</param>
    /// <param name="showTarget">表示対象</param>
    /// <param name="curList">現在の項目リスト</param>
    /// <param name="executeAction">決定ボタン押下時に呼ばれる関数</param>
    /// <returns>ウィンドウを起動させたか</returns>
    public static bool Open(DispInfo.DispMode dispMode, DispInfo.ShowTarget showTarget,
        List<SortAndFilterDef.UnitSortType> curList, Action<List<SortAndFilterDef.UnitSortType>> executeAction)
    {
        // ViewPrefabのInstance
        var sortWin = UIManager.InstantiatePanel(UnitSortWinPath, Group).GetComponent<UnitSortWin>();

        // 表示対象が無かった時
        if (curList == null)
        {
            // A null list counts as having no current keys, so every drum is later padded with
            // NONE. InitSortInfo must run before InitSortGroup, because InitSortGroup uses the
            // filtered list and indexTbl.
            curList = new List<SortAndFilterDef.UnitSortType>();
        }

        // 項目の初期化
        sortWin.InitSortInfo(dispMode, showTarget);

        // ドラムの初期化
        sortWin.InitSortGroup(curList);

        // 実行ボタンのイベント設定
        sortWin.btnExec.onClick = delegate(GameObject target)
        {
            sortWin.OnClickExec(target, executeAction);
        };

        sortWin.winBase.ClosedDelegate = delegate(WindowBase winBase)
        {
            // Viewの削除
            UIManager.ClearGroup(Group);
        };

        // 表示項目が2項目以上あれば表示
        bool showWindow = sortWin.sortInfoList.Count > 1;

        if (showWindow)
        {
            sortWin.winBase.Open(SECommonDef.NONE);
        }
        else
        {
            // With fewer than two rows, the window is hidden and ClosedDelegate is called
            // directly, which clears the UI group without opening anything; the false return tells
            // the caller nothing was shown.
            sortWin.gameObject.SetActive(false);
            sortWin.winBase.ClosedDelegate(sortWin.winBase);
        }

        return showWindow;
    }

    #endregion

    #region private function

    /// <summary>
    /// ドラムの実行ボタンを押下時に起動する関数
    /// </summary>
    /// <param name="target"></param>
    /// <param name="executeAction"></param>
    private void OnClickExec(GameObject target, Action<List<SortAndFilterDef.UnitSortType>> executeAction)
    {
        // Clicks that arrive while the window is closing are ignored, so neither the callback nor
        // another Close runs.
        if (this.winBase.IsClosing)
        {
            return;
        }

        var result = new List<SortAndFilterDef.UnitSortType>();

        foreach (var group in this.sortGroup)
        {
            if (group.selectItem == null)
            {
                result.Add(SortAndFilterDef.UnitSortType.NONE);
            }
            else
            {
                // Combines the row index stored on the centered SortItem with the drum's
                // direction. For example, a low drum centered on row 2 yields
                // sortInfoList[2].lowType.
                result.Add(this.sortInfoList[group.selectItem.Index].GetSortType(group.isHigh));
            }
        }

        if (executeAction != null)
        {
            executeAction(result);
        }

        if (!this.isDevTest)
        {
            this.winBase.Close(SECommonDef.NONE);
        }
        else
        {
            this.Awake();
        }
    }

    /// <summary>
    /// ドラム反転ボタン押下時に起動する関数
    /// </summary>
    /// <param name="groupInfo"></param>
    /// <param name="target"></param>
    private void OnClickRev(SortGroup groupInfo, GameObject target)
    {
        if (this.winBase.IsClosing)
        {
            return;
        }

        groupInfo.SetStatus(!groupInfo.isHigh);

        if (groupInfo.center.CenteredObject == null)
        {
            groupInfo.center.CenteredObject = target;
        }
    }

    /// <summary>
    /// ドラムの初期化を行う関数
    /// </summary>
    /// <param name="curList">現在設定中の項目リスト</param>
    private void InitSortGroup(List<SortAndFilterDef.UnitSortType> curList)
    {
        // Pads curList to one entry per drum, so dispList[groupIndex] below is always in range.
        var dispList = this.GetInitDispList(curList);
        var groupIndex = 0;
        foreach (var cur in this.sortGroup)
        {
            // Clearing CenteredObject lets LoadScrollItem center the drum on firstSelectIndex when
            // that row first loads.
            cur.scrollPanel.ClearItem();
            cur.center.CenteredObject = null;
            // Each drum's delegate passes its own SortGroup, so loaded rows are set up against
            // that drum.
            cur.scrollPanel.ReplaceDelegate = (int index, int next, GameObject target) =>
            {
                // 表示関数
                this.LoadScrollItem(index, next, target, cur);
            };

            cur.btnRev.onClick += (target) =>
            {
                // 高低切り替え
                this.OnClickRev(cur, target);
            };

            var dispItem = dispList[groupIndex];
            var firstSelectIndex = 0;

            // The direction comes from the stored key: a key that IsLow reports as low starts the
            // drum in the low direction.
            cur.SetStatus(!dispItem.IsLow());
            // A key with no row leaves the drum at row 0. For example, if indexTbl maps a key to
            // 3, the drum starts on row 3.
            if (this.indexTbl.ContainsKey(dispItem))
            {
                firstSelectIndex = this.indexTbl[dispItem];
            }

            cur.firstSelectIndex = firstSelectIndex;

            // スクロールパネルのスクロール開始
            cur.scrollPanel.ScrollInAidItemNum = this.sortInfoList.Count;
            cur.scrollPanel.StartLoad(this.sortInfoList.Count, firstSelectIndex, true);

            groupIndex++;
        }
    }

    /// <summary>
    /// 項目設定をロードする関数
    /// </summary>
    /// <param name="saveKey">項目の保存キー</param>
    /// <param name="defaultValues">デフォルトの項目</param>
    public static List<SortAndFilterDef.UnitSortType> Load(string saveKey, params SortAndFilterDef.UnitSortType[] defaultValues)
    {
        saveKey = saveKey + UnitSortWin.SaveKeySuffix;

        var result = new List<SortAndFilterDef.UnitSortType>();

        // A missing value becomes an empty string. That splits into one empty entry, which
        // Enum.Parse rejects, so the result is an empty list.
        var saveData = SystemFunction.LoadLocalString(saveKey, null);

        if (saveData == null)
        {
            saveData = string.Empty;
        }

        var splitData = saveData.Split(',');
        foreach (var data in splitData)
        {
            SortAndFilterDef.UnitSortType newSortType;
            try
            {
                // Matching ignores case, and the empty catch drops any name that fails to parse
                // instead of stopping the load.
                newSortType = (SortAndFilterDef.UnitSortType)Enum.Parse(typeof(SortAndFilterDef.UnitSortType), data, true);
                result.Add(newSortType);
            }
            catch (Exception)
            {
            }
        }

        // Pads the list to at least three entries; for example, a stored "LOGIN_HIGH" loads as
        // LOGIN_HIGH, NONE, NONE. Longer stored lists keep all their entries.
        while (result.Count < 3)
        {
            result.Add(SortAndFilterDef.UnitSortType.NONE);
        }

        return result;
    }

    /// <summary>
    /// 項目設定をセーブする関数
    /// </summary>
    /// <param name="saveKey">項目の保存キー</param>
    /// <param name="target">保存する項目のリスト</param>
    public static void Save(string saveKey, List<SortAndFilterDef.UnitSortType> target)
    {
        saveKey = saveKey + UnitSortWin.SaveKeySuffix;

        var result = new List<string>();
        foreach (var eachInfo in target)
        {
            // Enum names are written so that Load can parse them back.
            result.Add(eachInfo.ToString());
        }

        // An empty list writes nothing, which leaves any earlier stored value in place.
        if (result.Count > 0)
        {
            SystemFunction.SaveLocalString(saveKey, string.Join(",", result.ToArray()));
        }
    }

    /// <summary>
    /// ダイアログの表示内容を初期化する関数
    /// </summary>
    /// <param name="dispMode">表示タイプ</param>
    /// <param name="showTarget">表示対象</param>
    private void InitSortInfo(DispInfo.DispMode dispMode, DispInfo.ShowTarget showTarget)
    {
        this.curShowTarget = showTarget;
        this.curDispMode = dispMode;
        // A row survives only if IsEnable passes for this mode and target, which needs its enable
        // flag, its mode flag and one matching target flag.
        this.sortInfoList = this.sortInfoList.FindAll(target => target.IsEnable(dispMode, showTarget));
        // The subtraction comparator orders rows by ascending dispOrder.
        this.sortInfoList.Sort((x, y) => x.dispOrder - y.dispOrder);

        // The table is rebuilt from scratch so that no row numbers from an earlier call remain.
        this.indexTbl.Clear();
        for (var i = 0; i < this.sortInfoList.Count; i++)
        {
            // Both directions of a row map to the same row index; if two rows share a key, the
            // later row's index wins.
            this.indexTbl[this.sortInfoList[i].hightType] = i;
            this.indexTbl[this.sortInfoList[i].lowType] = i;
        }
    }

    /// <summary>
    /// ドラムの初期値を求める関数
    /// </summary>
    /// <param name="cur"></param>
    /// <returns></returns>
    private List<SortAndFilterDef.UnitSortType> GetInitDispList(List<SortAndFilterDef.UnitSortType> cur)
    {
        // A list at least as long as the drum count is returned unchanged; InitSortGroup reads
        // only its first entries.
        if (cur.Count >= this.sortGroup.Count)
        {
            return cur;
        }

        // Pads with NONE in place, so the caller's list object grows too; when called from Open,
        // that is the curList it was given.
        while (cur.Count < this.sortGroup.Count)
        {
            cur.Add(SortAndFilterDef.UnitSortType.NONE);
        }

        for (var i = 0; i < cur.Count; i++)
        {
            if (this.sortInfoList.Exists((target) => false))
            {
                cur[i] = SortAndFilterDef.UnitSortType.NONE;
            }
        }

        return cur;
    }

    /// <summary>
    /// ScrollViewの中身を読み込む時に起動する関数
    /// </summary>
    /// <param name="cur"></param>
    /// <param name="next"></param>
    /// <param name="target"></param>
    private void LoadScrollItem(int cur, int next, GameObject target, SortGroup sortGroup)
    {
        var gtarget = target.GetComponent<SortItem>();
        // The row at index cur is filled from the same index of the filtered list and told which
        // scroll view it belongs to.
        gtarget.SetUp(this.sortInfoList[cur], cur, sortGroup.scrollPanel.GetComponent<UIScrollView>());

        // A row is selected and recentered only on the first load of the initial row while nothing
        // is centered, so later reloads don't pull the drum back.
        if (sortGroup.center.CenteredObject == null &&
            sortGroup.firstSelectIndex == cur)
        {
            sortGroup.selectItem = gtarget;
            sortGroup.center.CenteredObject = target;
            sortGroup.center.Recenter(target.transform);
        }
    }

    #endregion
}
