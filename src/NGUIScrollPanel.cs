/*
 * Drives a virtual NGUI scroll list in which only m_ScrollInItemMax item objects exist at a time,
 * each named by its four-digit list index under m_ParentTransform and shifted and renamed as the
 * panel moves. StartLoad works out the scroll range, the starting panel position and the first
 * created index, then stores LoadAll or LoadItem in m_Proc.Func; both switch it to Process when
 * loading is done. Process recycles items and recomputes the edge flags. The scroll view's drag
 * callbacks and the scroll bar share the inDrag flag, so bar changes made during a drag do not
 * move the panel back. Horizontal lists advance toward decreasing x and vertical lists toward
 * increasing y.
 */
using System;
using UnityEngine;

[AddComponentMenu("Velrenia/Common/NGUIScrollPanel")]
public class NGUIScrollPanel : NGUIScrollBase
{
    /// <summary>
    /// Picks where StartLoad places the focus item in the window. The exact offsets come from the
    /// position math in StartLoad.
    /// </summary>
    public enum Alignment
    {
        HEAD,
        CENTER,
        TAIL
    }

    [SerializeField]
    private UIPanel m_ScrollPanel;
    [SerializeField]
    private GameObject m_PanelBackGround;
    [SerializeField]
    private bool m_resizeByTheResolution;

    [HideInInspector]
    private Vector4 m_InitialClipRange;

    /// <summary>
    /// Set by each drag update and cleared when the drag finishes or the items are cleared. While
    /// it is set, scroll bar onChange returns at once, so the bar value written during a drag
    /// cannot feed back into a panel move.
    /// </summary>
    private bool inDrag;

    private UIScrollView m_scrollView;
    private Action m_onDragFinished;

    /// <summary>
    /// Setting this replaces both the scroll view and the scroll bar drag-finished callbacks with
    /// wrappers around the new value; only the scroll view wrapper also clears inDrag. Before
    /// Initialize has run, m_scrollView is null and only the field is stored; Initialize's own
    /// wrapper then reads the field when a drag ends.
    /// </summary>
    public Action OnDragFinished
    {
        get { return m_onDragFinished; }
        set
        {
            if (m_scrollView != null)
            {
                m_scrollView.onDragFinished = delegate
                {
                    if (value != null)
                    {
                        value.Invoke();
                    }
                    inDrag = false;
                };
            }
            if(ScrollBar != null)
            {
                ScrollBar.onDragFinished = delegate
                {
                    if (value != null)
                    {
                        value.Invoke();
                    }
                };
            }
            m_onDragFinished = value;
        }
    }

    public UIPanel ScrollPanel
    {
        get { return m_ScrollPanel; }
        set { m_ScrollPanel = value; }
    }

    /// <summary>
    /// Toggles the enabled flag of the UIScrollView found on m_ScrollPanel. StartLoad writes the
    /// same flag directly.
    /// </summary>
    public override bool IsScroll
    {
        get { return (m_ScrollPanel.GetComponent<UIScrollView>()).enabled; }
        set { (m_ScrollPanel.GetComponent<UIScrollView>()).enabled = value; }
    }

    /// <summary>
    /// While true, Process skips recycling and edge detection entirely, and scroll bar changes only
    /// refresh the bar instead of moving the panel.
    /// </summary>
    public bool ReplaceLock { get; set; }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        // Once m_Started is set, this returns at once. That lets StartLoad call Start to make sure
        // Initialize has run before its layout math, without initializing twice.
        if (m_Started)
        {
            return;
        }
        Initialize();
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        m_ScrollPanel = null;
    }

    /// <summary>
    /// Records the panel's starting coordinate on the grid axis, optionally resizes for screen
    /// height, snapshots the clip region and wires the drag and scroll bar callbacks. StartLoad's
    /// math depends on m_InitialPosition and m_InitialClipRange, which are set here.
    /// </summary>
    public void Initialize()
    {
        if (m_Grid.arrangement == UIGrid.Arrangement.Horizontal)
        {
            m_InitialPosition = m_ScrollPanel.transform.localPosition.x;
        }
        else if (m_Grid.arrangement == UIGrid.Arrangement.Vertical)
        {
            m_InitialPosition = m_ScrollPanel.transform.localPosition.y;
        }

        if (m_resizeByTheResolution)
        {
            UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);

            // Heights are adjusted against a 640 reference; when the safe area is in use the
            // height is forced to 640, so every adjustment below becomes zero. Example: a
            // manualHeight of 720 adds 80 to the clip height and widget heights and raises the
            // grid by 40.
            int _manualHeight = root.manualHeight;

            if (SafeArea.CheckUseSafeArea()) {
                _manualHeight = 640;
            }

            Vector4 clipRegion = m_ScrollPanel.baseClipRegion;

            clipRegion.w += _manualHeight - 640;

            m_ScrollPanel.baseClipRegion = clipRegion;

            Vector3 v = Grid.transform.localPosition;
            // NGUI clip regions are centred, so growing the height w extends both top and bottom
            // equally. Raising the grid by half keeps the first item at the top edge.
            v.y += (_manualHeight - 640) * 0.5f;
            Grid.transform.localPosition = v;

            if (m_ScrollBar != null)
            {
                m_ScrollBar.foregroundWidget.height += _manualHeight - 640;
                m_ScrollBar.backgroundWidget.height += _manualHeight - 640;
            }

            if (m_PanelBackGround != null)
            {
                var backGrounds = m_PanelBackGround.GetComponentsInChildren<UIWidget>();
                foreach (var background in backGrounds)
                {
                    background.height += _manualHeight - 640;
                }
            }
        }

        // Taken after the resize so StartLoad sees the adjusted height. The final clip region also
        // includes the panel's current clip offset.
        m_InitialClipRange = m_ScrollPanel.finalClipRegion;

        // m_scrollView is taken from this component's own GameObject, while IsScroll, StartLoad
        // and the Pre/Post hooks look up the UIScrollView on m_ScrollPanel.
        m_scrollView = gameObject.GetComponent<UIScrollView>();
        m_scrollView.onDragUpdate = delegate(Vector3 offset)
        {
            this.inDrag = true;
            UpdateScrollbar();
        };
        m_scrollView.onDragFinished = delegate
        {
            if (this.m_onDragFinished != null)
            {
                this.m_onDragFinished.Invoke();
            }
            inDrag = false;
        };
        if (ScrollBar != null)
        {
            // Maps the scroll bar to the panel. The 0 to 1 value interpolates linearly from
            // m_ScrollStart to m_ScrollEnd, and the panel is moved by the difference from its
            // current coordinate. Example: start 0, end -500 and value 0.4 give a target of -200,
            // so a panel at -50 is moved by -150.
            EventDelegate.Add(this.ScrollBar.onChange, delegate()
            {
                if (this.inDrag)
                {
                    return;
                }
                // Under ReplaceLock the bar is pushed back to the panel's position instead of the
                // panel following the bar.
                if (ReplaceLock)
                {
                    UpdateScrollbar();
                    return;
                }
                float contentSize = m_ScrollEnd - m_ScrollStart;
                float scrollPosi = m_ScrollStart + contentSize * ScrollBar.value;
                if (m_scrollView.movement == UIScrollView.Movement.Vertical)
                {
                    Vector3 delta = Vector3.up * (scrollPosi - m_scrollView.transform.localPosition.y);
                    this.MoveToPanel(delta);
                }
                else if (m_scrollView.movement == UIScrollView.Movement.Horizontal)
                {
                    Vector3 delta = Vector3.right * (scrollPosi - m_scrollView.transform.localPosition.x);
                    this.MoveToPanel(delta);
                }
            });
        }
    }

    /// <summary>
    /// アイテム読み込み開始
    /// </summary>
    /// <param name="item_num">表示するアイテム数の合計値</param>
    public void StartLoad(int item_num)
    {
        StartLoad(item_num, 0);
    }

    /// <summary>
    /// アイテム読み込み開始
    /// </summary>
    /// <param name="item_num">表示するアイテム数の合計値</param>
    /// <param name="focus_index">フォーカス場所指定</param>
    public void StartLoad(int item_num, int focus_index)
    {
        StartLoad(item_num, focus_index, false);
    }

    /// <summary>
    /// アイテム読み込み開始
    /// </summary>
    /// <param name="item_num">表示するアイテム数の合計値</param>
    /// <param name="focus_index">フォーカス場所指定</param>
    /// <param name="force_scroll">スクロール機能強制</param>
    public void StartLoad(int item_num, int focus_index, bool force_scroll)
    {
        StartLoad(item_num, focus_index, force_scroll, false, NGUIScrollPanel.Alignment.HEAD);
    }

    /// <summary>
    /// アイテム読み込み開始
    /// </summary>
    /// <param name="item_num">表示するアイテム数の合計値</param>
    /// <param name="focus_index">フォーカス場所指定</param>
    /// <param name="force_scroll">スクロール機能強制</param>
    /// <param name="keep_last_position">一つ前のクリップ座標を利用するならtrue</param>
    /// <param name="alignment">表示位置指定(先頭・中央・末尾)</param>
    public void StartLoad(int item_num, int focus_index, bool force_scroll, bool keep_last_position, Alignment alignment = Alignment.HEAD)
    {
        Start();

        //スクロールバーの更新
        m_ItemNum = item_num;
        // Counts how many items fit in the clip region. m_ScrollInItemMax adds
        // m_ScrollInAidItemNum spare items on each side and is the most objects ever created.
        // Example: 4 visible plus 1 aid item gives 6.
        m_ScrollInItemNum = SystemFunction.GetDraggablePanelInItems(m_ScrollPanel, m_Grid);
        m_ScrollInItemMax = m_ScrollInItemNum + m_ScrollInAidItemNum * 2;
        m_ScrollItemNum = m_ItemNum;
        m_ScrollForce = force_scroll;
        // When IsEnableScroll is false, the focus is dropped and the list starts at its head.
        if (IsEnableScroll == true)
        {
            (m_ScrollPanel.GetComponent<UIScrollView>()).enabled = true;
        }
        else
        {
            focus_index = 0;
        }

        if (m_Grid.arrangement == UIGrid.Arrangement.Horizontal)
        {
            m_ItemSize = m_Grid.cellWidth;
        }
        else if (m_Grid.arrangement == UIGrid.Arrangement.Vertical)
        {
            m_ItemSize = m_Grid.cellHeight;
        }
        // m_ScrollItemSize defaults to the cell size. m_ItemSizeDelta, their difference, shifts
        // where the scroll range ends.
        if (m_ScrollItemSize == 0)
        {
            m_ScrollItemSize = m_ItemSize;
        }
        m_ItemSizeDelta = m_ItemSize - m_ScrollItemSize;

        // This is the clip length widened by the aid items on both sides. Half of its excess over
        // m_ClipRange is one aid margin, which feeds the recycle thresholds.
        float clip_range_aid = 0;

        if (m_Grid.arrangement == UIGrid.Arrangement.Horizontal)
        {
            m_PrevPosition = m_InitialPosition;
            // Soft clipping subtracts the softness from both edges, so only the fully visible span
            // counts. m_ClipRangeLimit keeps the unsoftened width.
            m_ClipRange = m_InitialClipRange.z;
            m_ClipRangeLimit = m_ClipRange;
            if (m_ScrollPanel.clipping == UIDrawCall.Clipping.SoftClip)
            {
                m_ClipRange -= m_ScrollPanel.clipSoftness.x * 2;
            }
            clip_range_aid = m_ClipRange + m_ItemSize * (m_ScrollInAidItemNum * 2);
            m_ScrollStart = m_InitialPosition;
            // Horizontal content moves toward negative x, so the end lies below the start.
            // Example: 20 items of 100, clip 400 and start 0 give an end of -1600. When fewer
            // items than fit, Min keeps the end equal to the start.
            m_ScrollEnd = Mathf.Min(-(m_ScrollItemNum * m_ItemSize) + m_ClipRange + m_InitialPosition + m_ItemSizeDelta, m_ScrollStart);
            // These are the recycle thresholds for Process, each offset by one aid margin and one
            // item. Example: clip 400, item 100 and one aid item give a first threshold of 0 and,
            // for 20 items, a last threshold of -1600.
            m_ScrollStartFirst = -(clip_range_aid - m_ClipRange) * 0.5f + m_ItemSize + m_InitialPosition;
            m_ScrollStartLast = -(m_ItemNum * m_ItemSize) + m_ClipRange + (clip_range_aid - m_ClipRange) * 0.5f - m_ItemSize + m_InitialPosition;
            //初期描画位置
            float x = 0f;
            if (keep_last_position == true)
            {
                x = m_ScrollPanel.transform.localPosition.x;
            }
            else
            {
                if (alignment == Alignment.HEAD)
                {
                    // Example with item 100, clip 400 and start 0: focus 5 gives -350 for HEAD,
                    // -500 for CENTER and -650 for TAIL, before clamping to the range.
                    x = -((float)focus_index * m_ItemSize) + m_ClipRange / 2 - m_ItemSize / 2 + m_InitialPosition;
                }
                else if (alignment == Alignment.CENTER)
                {
                    x = -((float)focus_index * m_ItemSize) + m_InitialPosition;
                }
                else if (alignment == Alignment.TAIL)
                {
                    x = -((float)focus_index * m_ItemSize) - m_ClipRange / 2 + m_ItemSize / 2 + m_InitialPosition;
                }
            }
            // Targets outside the range are clamped to it, and the window snaps to the head or to
            // the last full window. Example: with 20 items and a window of 6, clamping to the end
            // starts at index 14.
            if (x > m_ScrollStart)
            {
                m_StartIndex = 0;
                x = m_ScrollStart;
            }
            else if (x < m_ScrollEnd)
            {
                m_StartIndex = m_ItemNum - m_ScrollInItemMax;
                if (m_StartIndex < 0)
                {
                    m_StartIndex = 0;
                }
                x = m_ScrollEnd;
            }
            else
            {
                // Inside the range, the window starts half a window before the focus for HEAD, at
                // the focus for CENTER and half a window after it for TAIL. It is then pulled back
                // so it neither runs past m_ItemNum nor drops below zero. Example: focus 10 and a
                // window of 6 give 7, 10 or 13.
                if (alignment == Alignment.HEAD)
                {
                    m_StartIndex = focus_index - (m_ScrollInItemMax / 2);
                }
                else if (alignment == Alignment.CENTER)
                {
                    m_StartIndex = focus_index;
                }
                else if (alignment == Alignment.TAIL)
                {
                    m_StartIndex = focus_index + (m_ScrollInItemMax / 2);
                }
                if (m_StartIndex + m_ScrollInItemMax > m_ItemNum)
                {
                    m_StartIndex = m_ItemNum - m_ScrollInItemMax;
                }
                if (m_StartIndex < 0)
                {
                    m_StartIndex = 0;
                }
            }
            m_PrevPosition = x;
            Vector3 position = m_ScrollPanel.transform.localPosition;
            position.x = m_PrevPosition;
            m_ScrollPanel.GetComponent<UIScrollView>().Press(true);
            m_ScrollPanel.transform.localPosition = position;
            // The clip region is rebuilt at the origin, and the shift is carried in clipOffset,
            // opposite to the panel move. Example: initial x 0 and new x -350 raise clipOffset.x
            // by 350 over the initial region's x.
            Vector4 delta = m_InitialClipRange;
            delta.x += (m_InitialPosition - x);
            m_ScrollPanel.baseClipRegion = new Vector4(0f, 0f, delta.z, delta.w);
            m_ScrollPanel.clipOffset = new Vector2(delta.x, delta.y);
        }
        else if (m_Grid.arrangement == UIGrid.Arrangement.Vertical)
        {
            m_PrevPosition = m_InitialPosition;
            // The vertical case uses the clip height, and the softness in y.
            m_ClipRange = m_InitialClipRange.w;
            m_ClipRangeLimit = m_ClipRange;
            if (m_ScrollPanel.clipping == UIDrawCall.Clipping.SoftClip)
            {
                m_ClipRange -= m_ScrollPanel.clipSoftness.y * 2;
            }
            clip_range_aid = m_ClipRange + m_ItemSize * (m_ScrollInAidItemNum * 2);
            m_ScrollStart = m_InitialPosition;
            // Vertical content moves toward positive y, so Max keeps the end at or above the
            // start. Example: 20 items of 100, clip 400 and start 0 give an end of 1600.
            m_ScrollEnd = Mathf.Max(m_ScrollItemNum * m_ItemSize - m_ClipRange + m_InitialPosition - m_ItemSizeDelta, m_ScrollStart);
            m_ScrollStartFirst = (clip_range_aid - m_ClipRange) * 0.5f - m_ItemSize + m_InitialPosition;
            m_ScrollStartLast = m_ItemNum * m_ItemSize - m_ClipRange - (clip_range_aid - m_ClipRange) * 0.5f + m_ItemSize + m_InitialPosition;
            //初期描画位置
            float y = 0f;
            if (keep_last_position == true)
            {
                y = m_ScrollPanel.transform.localPosition.y;
            }
            else
            {
                if (alignment == Alignment.HEAD)
                {
                    // Example with item 100, clip 400 and start 0: focus 5 gives 500 for HEAD, 350
                    // for CENTER and 200 for TAIL, before clamping.
                    y = (float)focus_index * m_ItemSize + m_InitialPosition;
                }
                else if (alignment == Alignment.CENTER)
                {
                    y = (float)focus_index * m_ItemSize - m_ClipRange / 2 + m_ItemSize / 2 + m_InitialPosition;
                }
                else if (alignment == Alignment.TAIL)
                {
                    y = (float)focus_index * m_ItemSize - m_ClipRange + m_ItemSize + m_InitialPosition;
                }
            }
            if (y < m_ScrollStart)
            {
                m_StartIndex = 0;
                y = m_ScrollStart;
            }
            else if (y > m_ScrollEnd)
            {
                m_StartIndex = m_ItemNum - m_ScrollInItemMax;
                if (m_StartIndex < 0)
                {
                    m_StartIndex = 0;
                }
                y = m_ScrollEnd;
            }
            else
            {
                // In the vertical branch every alignment starts the window half a window before
                // the focus; only the target position differs.
                if (alignment == Alignment.HEAD)
                {
                    m_StartIndex = focus_index - (m_ScrollInItemMax / 2);
                }
                else if (alignment == Alignment.CENTER)
                {
                    m_StartIndex = focus_index - (m_ScrollInItemMax / 2);
                }
                else if (alignment == Alignment.TAIL)
                {
                    m_StartIndex = focus_index - (m_ScrollInItemMax / 2);
                }
                if (m_StartIndex + m_ScrollInItemMax > m_ItemNum)
                {
                    m_StartIndex = m_ItemNum - m_ScrollInItemMax;
                }
                if (m_StartIndex < 0)
                {
                    m_StartIndex = 0;
                }
            }
            m_PrevPosition = y;
            Vector3 position = m_ScrollPanel.transform.localPosition;
            // The clip offset is shifted by the distance from the panel's current y, so an
            // existing offset is kept rather than rebuilt from the initial clip range.
            Vector2 clip_offset = m_ScrollPanel.clipOffset;
            clip_offset.y += position.y - y;
            m_ScrollPanel.clipOffset = clip_offset;
            position.y = m_PrevPosition;
            m_ScrollPanel.GetComponent<UIScrollView>().Press(true);
            m_ScrollPanel.transform.localPosition = position;
            m_Position = m_ScrollPanel.transform.localPosition.y;
        }

        //スクロールバーの更新
        InitScrollbar();
        InitScrollSign();

        // Scrolling is turned off when every item fits, unless forced. This comes after the
        // layout, so the position math above is unaffected.
        if (m_ItemNum <= m_ScrollInItemNum && force_scroll == false)
        {
            (m_ScrollPanel.GetComponent<UIScrollView>()).enabled = false;
        }

        //リスト生成
        if (m_BackgroundLoad == true)
        {
            m_Proc.Func = LoadItem;
        }
        else
        {
            m_Proc.Func = LoadAll;
        }
    }

    /// <summary>
    /// アイテム読み込み開始
    /// </summary>
    /// <param name="item_num">表示するアイテム数の合計値</param>
    /// <param name="focus_index">フォーカス場所指定</param>
    /// <param name="center">クリッピング範囲</param>
    /// <param name="size">クリッピング範囲サイズ</param>
    /// <param name="softness">クリッピング範囲境界ブラー範囲</param>
    public void StartLoad(int item_num, int focus_index, Vector2 center, Vector2 size, Vector2 softness)
    {
        // Forces soft clipping with the given region and softness and stores that region as the
        // initial clip range for the StartLoad that follows. If Initialize has not run yet, the
        // Start call inside StartLoad runs it, and it replaces m_InitialClipRange with the panel's
        // final clip region.
        m_ScrollPanel.clipping = UIDrawCall.Clipping.SoftClip;
        m_ScrollPanel.baseClipRegion = new Vector4(center.x, center.y, size.x, size.y);
        m_ScrollPanel.clipSoftness = softness;
        m_InitialClipRange = m_ScrollPanel.baseClipRegion;
        StartLoad(item_num, focus_index);
    }

    /// <summary>
    /// アイテムクリア
    /// </summary>
    public void ClearItem()
    {
        m_ItemNum = 0;
        m_LoadIndex = 0;
        // Children are destroyed from the last index down. GameObject.Destroy only takes effect at
        // the end of the frame, so they remain countable and findable until then.
        if (m_ParentTransform != null && m_ParentTransform.childCount > 0)
        {
            for (int i = m_ParentTransform.childCount - 1; i >= 0; --i)
            {
                Transform child = m_ParentTransform.GetChild(i);
                GameObject.Destroy(child.gameObject);
            }
        }
        m_StartScrollbar = false;
        if (m_Proc != null)
        {
            // Clearing the stored step stops loading and recycling until the next StartLoad
            // assigns it again.
            m_Proc.Func = null;
        }
        inDrag = false;
    }

    /// <summary>
    /// アイテム一括生成
    /// </summary>
    private void LoadAll()
    {
        // Creates the window from m_StartIndex, stopping at m_ScrollInItemMax items or at
        // m_ItemNum. Each object is named by its zero-padded index, which Process later uses with
        // Find to locate it. A prefab wins over a path, and an empty GameObject is the fallback.
        for (int i = m_StartIndex; i < m_StartIndex + m_ScrollInItemMax && i < m_ItemNum; ++i)
        {
            GameObject item = null;
            if (m_ItemPrefab != null)
            {
                item = SystemFunction.Instantiate(m_ItemPrefab, m_ParentTransform, string.Format("{0:D4}", i));
            }
            else if (!string.IsNullOrEmpty(m_ItemPath))
            {
                item = SystemFunction.Instantiate(m_ItemPath, m_ParentTransform, string.Format("{0:D4}", i));
            }
            else
            {
                item = new GameObject();
                item.SetParent(m_ParentTransform);
                item.ResetLocalTransform();
                item.name = string.Format("{0:D4}", i);
                NGUITools.SetLayer(item, m_ParentTransform.gameObject.layer);
            }
            if (item != null)
            {
                if (m_Grid.arrangement == UIGrid.Arrangement.Horizontal)
                {
                    Vector3 position = item.transform.localPosition;
                    // Items step right by m_ItemSize from m_InitialPosition in a horizontal list
                    // and down in a vertical one. Example: item 100 and initial 0 put index 3 at x
                    // 300 or y -300.
                    position.x = (m_ItemSize * i) + m_InitialPosition;
                    item.transform.localPosition = position;
                }
                else if (m_Grid.arrangement == UIGrid.Arrangement.Vertical)
                {
                    Vector3 position = item.transform.localPosition;
                    position.y = 0 - (m_ItemSize * i) + m_InitialPosition;
                    item.transform.localPosition = position;
                }
            }
            if (m_ReplaceDelegate != null)
            {
                // The same index is passed as both old and new to mark a freshly created item.
                m_ReplaceDelegate(i, i, item);
            }
            // Tracks the last created index; Process uses it as the far end of the live window.
            m_EndOfIndex = i;
        }
        if (onLoadedItem != null)
        {
            onLoadedItem();
        }
        // Only LoadAll refreshes the scroll bar here. Both load paths then hand control to
        // Process.
        UpdateScrollbar();
        m_Proc.Func = Process;
    }

    /// <summary>
    /// アイテム生成
    /// </summary>
    private void LoadItem()
    {
        // m_LoadIndex counts the items already built in this load, so each call builds the next
        // one. Once the window or the list end is reached, the loaded callback fires and Process
        // takes over. There is no empty-GameObject fallback here, so item can be null and is still
        // passed to m_ReplaceDelegate.
        int index = m_StartIndex + m_LoadIndex;
        if ((index < m_StartIndex + m_ScrollInItemMax) && (index < m_ItemNum))
        {
            GameObject item = null;
            if (m_ItemPrefab != null)
            {
                item = SystemFunction.Instantiate(m_ItemPrefab, m_ParentTransform, string.Format("{0:D4}", index));
            }
            else if (!string.IsNullOrEmpty(m_ItemPath))
            {
                item = SystemFunction.Instantiate(m_ItemPath, m_ParentTransform, string.Format("{0:D4}", index));
            }
            if (item != null)
            {
                if (m_Grid.arrangement == UIGrid.Arrangement.Horizontal)
                {
                    Vector3 position = item.transform.localPosition;
                    position.x = (m_ItemSize * index) + m_InitialPosition;
                    item.transform.localPosition = position;
                }
                else if (m_Grid.arrangement == UIGrid.Arrangement.Vertical)
                {
                    Vector3 position = item.transform.localPosition;
                    position.y = 0 - (m_ItemSize * index) + m_InitialPosition;
                    item.transform.localPosition = position;
                }
            }
            if (m_ReplaceDelegate != null)
            {
                m_ReplaceDelegate(index, index, item);
            }
            m_EndOfIndex = index;
            m_LoadIndex++;
        }
        else
        {
            if (onLoadedItem != null)
            {
                onLoadedItem();
            }
            m_Proc.Func = Process;
        }
    }

    /// <summary>
    /// シーケンス
    /// </summary>
    private void Process()
    {
        // Compares the panel coordinate with the one from the previous call, moves items from the
        // edge left behind to the edge ahead, then recomputes m_Edge. ReplaceLock freezes all of
        // it, including the saved position.
        if (ReplaceLock)
        {
            return;
        }
        m_Position = m_PrevPosition;
        if (m_Grid.arrangement == UIGrid.Arrangement.Horizontal)
        {
            m_Position = m_ScrollPanel.transform.localPosition.x;
            // Recycling is needed only when the list is longer than the window.
            if (m_ItemNum > m_ScrollInItemMax)
            {
                float delta = m_Position - m_PrevPosition;
                if (delta < 0)
                {
                    // Forward recycling stops once the last list item exists.
                    if (m_EndOfIndex < m_ItemNum - 1)
                    {
                        // Content has moved toward higher indices when the panel x drops; passedItems is
                        // how many whole items the panel has passed beyond m_ScrollStartFirst, so
                        // it is the first index that should still be kept.
                        int passedItems = Mathf.FloorToInt((m_ScrollStartFirst - m_Position) / m_ItemSize);
                        int index = m_EndOfIndex - (m_ScrollInItemMax - 1);
                        // Works out how many items have fallen off the leading edge. Example:
                        // m_ScrollInItemMax 10, m_EndOfIndex 9, passedItems 3 gives index 0 and end 3, so
                        // items 0, 1 and 2 are moved forward to become 10, 11 and 12.
                        int end = index + ((passedItems + (m_ScrollInItemMax - 1)) - m_EndOfIndex);
                        // The cap keeps the window's new first index at or below m_ItemNum minus
                        // the window size, so the last renamed item is at most m_ItemNum minus 1.
                        if (end > m_ItemNum - m_ScrollInItemMax)
                        {
                            end = m_ItemNum - m_ScrollInItemMax;
                        }
                        for (int i = index; i < end; ++i)
                        {
                            Transform child = m_ParentTransform.Find(string.Format("{0:D4}", i));
                            // m_EndOfIndex advances even when a named child is missing, so the
                            // window bookkeeping stays in step with the loop.
                            m_EndOfIndex++;
                            if (child != null)
                            {
                                GameObject item = child.gameObject;
                                // Moving an item by one full window and renaming it by index plus
                                // window size keeps the name lookup valid for later passes.
                                item.name = string.Format("{0:D4}", i + m_ScrollInItemMax);
                                Vector3 position = item.transform.localPosition;
                                position.x += (m_ItemSize * m_ScrollInItemMax);
                                item.transform.localPosition = position;
                                if (m_ReplaceDelegate != null)
                                {
                                    m_ReplaceDelegate(i, i + m_ScrollInItemMax, item);
                                }
                            }
                        }
                    }
                }
                else if (delta > 0)
                {
                    if (m_EndOfIndex > m_ScrollInItemMax - 1)
                    {
                        // Scrolling back: passedItems counts how many whole items the panel sits before
                        // m_ScrollStartLast, and items above (m_ItemNum - 1) - passedItems get recycled
                        // to the front.
                        int passedItems = Mathf.FloorToInt((m_Position - m_ScrollStartLast) / m_ItemSize);
                        int index = (m_EndOfIndex);
                        // Example: 20 items, a window of 10, a last threshold of -1600 and the
                        // panel at -1400 give passedItems 2 and end 17. From m_EndOfIndex 19,
                        // items 19 and 18 become 9 and 8.
                        int end = (m_ItemNum - 1) - passedItems;
                        // This clamp keeps the window from starting below index 0.
                        if (end < m_ScrollInItemMax - 1)
                        {
                            end = m_ScrollInItemMax - 1;
                        }
                        for (int i = index; i > end; --i)
                        {
                            Transform child = m_ParentTransform.Find(string.Format("{0:D4}", i));
                            m_EndOfIndex--;
                            if (child != null)
                            {
                                GameObject item = child.gameObject;
                                item.name = string.Format("{0:D4}", i - m_ScrollInItemMax);
                                Vector3 position = item.transform.localPosition;
                                position.x -= (m_ItemSize * m_ScrollInItemMax);
                                item.transform.localPosition = position;
                                if (m_ReplaceDelegate != null)
                                {
                                    m_ReplaceDelegate(i, i - m_ScrollInItemMax, item);
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (m_Grid.arrangement == UIGrid.Arrangement.Vertical)
        {
            // Mirrors the horizontal branch with the signs flipped: moving forward raises y, items
            // step down by a full window, and the thresholds are measured as y minus
            // m_ScrollStartFirst and m_ScrollStartLast minus y. Example: a first threshold of 0,
            // item 100 and y 350 give passedItems 3.
            m_Position = m_ScrollPanel.transform.localPosition.y;
            if (m_ItemNum > m_ScrollInItemMax)
            {
                float delta = m_Position - m_PrevPosition;
                if (delta > 0)
                {
                    if (m_EndOfIndex < m_ItemNum - 1)
                    {
                        int passedItems = Mathf.FloorToInt((m_Position - m_ScrollStartFirst) / m_ItemSize);
                        int index = m_EndOfIndex - (m_ScrollInItemMax - 1);
                        int end = index + ((passedItems + (m_ScrollInItemMax - 1)) - m_EndOfIndex);
                        if (end > m_ItemNum - m_ScrollInItemMax)
                        {
                            end = m_ItemNum - m_ScrollInItemMax;
                        }
                        for (int i = index; i < end; ++i)
                        {
                            Transform child = m_ParentTransform.Find(string.Format("{0:D4}", i));
                            m_EndOfIndex++;
                            if (child != null)
                            {
                                GameObject item = child.gameObject;
                                item.name = string.Format("{0:D4}", i + m_ScrollInItemMax);
                                Vector3 position = item.transform.localPosition;
                                position.y -= (m_ItemSize * m_ScrollInItemMax);
                                item.transform.localPosition = position;
                                if (m_ReplaceDelegate != null)
                                {
                                    m_ReplaceDelegate(i, i + m_ScrollInItemMax, item);
                                }
                            }
                        }
                    }
                }
                else if (delta < 0)
                {
                    if (m_EndOfIndex > m_ScrollInItemMax - 1)
                    {
                        int passedItems = Mathf.FloorToInt((m_ScrollStartLast - m_Position) / m_ItemSize);
                        int index = (m_EndOfIndex);
                        int end = (m_ItemNum - 1) - passedItems;
                        if (end < m_ScrollInItemMax - 1)
                        {
                            end = m_ScrollInItemMax - 1;
                        }
                        for (int i = index; i > end; --i)
                        {
                            Transform child = m_ParentTransform.Find(string.Format("{0:D4}", i));
                            m_EndOfIndex--;
                            if (child != null)
                            {
                                GameObject item = child.gameObject;
                                item.name = string.Format("{0:D4}", i - m_ScrollInItemMax);
                                Vector3 position = item.transform.localPosition;
                                position.y += (m_ItemSize * m_ScrollInItemMax);
                                item.transform.localPosition = position;
                                if (m_ReplaceDelegate != null)
                                {
                                    m_ReplaceDelegate(i, i - m_ScrollInItemMax, item);
                                }
                            }
                        }
                    }
                }
            }
        }
        // Saved so the next call only sees the movement since this one.
        m_PrevPosition = m_Position;
        // Edges are flagged within about two units of the range limits after rounding. When the
        // range is empty, as in a list that fits entirely, both flags are set together.
        m_Edge = ScrollEdge.None;
        if (m_Grid.arrangement == UIGrid.Arrangement.Horizontal)
        {
            if (Mathf.RoundToInt(m_Position + 2) >= Mathf.RoundToInt(m_ScrollStart))
            {
                m_Edge = m_Edge | ScrollEdge.Start;
            }
            if (Mathf.RoundToInt(m_Position - 2) <= Mathf.RoundToInt(m_ScrollEnd))
            {
                m_Edge = m_Edge | ScrollEdge.End;
            }
        }
        else if (m_Grid.arrangement == UIGrid.Arrangement.Vertical)
        {
            if (Mathf.RoundToInt(m_Position - 2) <= Mathf.RoundToInt(m_ScrollStart))
            {
                m_Edge = m_Edge | ScrollEdge.Start;
            }
            if (Mathf.RoundToInt(m_Position + 2) >= Mathf.RoundToInt(m_ScrollEnd))
            {
                m_Edge = m_Edge | ScrollEdge.End;
            }
        }
    }

    protected override void PreScrollBarChange()
    {
        // Turns on the scroll view's IgnoreCallbacks flag while the scroll bar changes.
        // PostScrollBarChange turns it off, so each call here needs a matching call there.
        m_ScrollPanel.GetComponent<UIScrollView>().IgnoreCallbacks = true;
    }

    protected override void PostScrollBarChange()
    {
        m_ScrollPanel.GetComponent<UIScrollView>().IgnoreCallbacks = false;
    }

    /// <summary>
    /// 指定分Move
    /// </summary>
    public void MoveToPanel(Vector3 relative)
    {
        // Moves the panel and takes the same amount off clipOffset, so the content scrolls under a
        // fixed clip window. There is no clamping and no scroll bar update; Process sees the new
        // position on its next call.
        m_ScrollPanel.transform.localPosition += relative;
        Vector2 v = m_ScrollPanel.clipOffset;
        v.x -= relative.x;
        v.y -= relative.y;
        m_ScrollPanel.clipOffset = v;
    }

    /// <summary>
    /// 指定位置にMove
    /// </summary>
    public void MoveRelative(Vector3 relative)
    {
        // Does nothing before Initialize has set m_scrollView. The grid-axis component is clamped
        // to the scroll range, then added to the panel position as an offset, with clipOffset
        // moved the opposite way. m_Position takes the clamped value. The horizontal range runs
        // negative, hence the reversed bounds. Example: a range of 0 to -1600 turns -2000 into
        // -1600.
        if (m_scrollView != null)
        {
            float limitedPosition = m_ScrollStart;
            if (m_Grid.arrangement == UIGrid.Arrangement.Horizontal)
            {
                limitedPosition = Mathf.Clamp(relative.x, m_ScrollEnd, m_ScrollStart);
                relative = new Vector3(limitedPosition, relative.y, relative.z);
            }
            else if (m_Grid.arrangement == UIGrid.Arrangement.Vertical)
            {
                limitedPosition = Mathf.Clamp(relative.y, m_ScrollStart, m_ScrollEnd);
                relative = new Vector3(relative.x, limitedPosition, relative.z);
            }
            m_ScrollPanel.transform.localPosition += relative;
            Vector2 v = m_ScrollPanel.clipOffset;
            v.x -= relative.x;
            v.y -= relative.y;
            m_ScrollPanel.clipOffset = v;
            m_Position = limitedPosition;
            UpdateScrollbar();
            UpdateScrollSign();
        }
    }

    public Vector3 GetScrollPosi()
    {
        // Reads this component's own transform, not m_ScrollPanel's, and zeroes the axis the grid
        // does not scroll on. Other arrangements return the full local position.
        if (m_Grid.arrangement == UIGrid.Arrangement.Horizontal)
        {
            return new Vector3(transform.localPosition.x, 0, 0);
        }
        else if (m_Grid.arrangement == UIGrid.Arrangement.Vertical)
        {
            return new Vector3(0, transform.localPosition.y, 0);
        }
        else
        {
            return transform.localPosition;
        }
    }
}
