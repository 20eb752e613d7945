/*
 * Builds a wrapping, auto-scrolling banner strip from every banner entry after the first. Setup
 * instantiates the panel and passes the data to LoadBanner, which drops entry 0 and lets
 * LoadScrollBanner create the child banners under the wrap grid. Update then counts down
 * scrollTime and calls MoveNext every two seconds, and the arrow buttons call MoveNext in either
 * direction and restart the countdown. MoveNext asks UICenterOnChild to centre the next or
 * previous child, wrapping at both ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyPageScrollBanner : MonoBehaviour
{
    private const string path = "Assets/Design/MenuUI/MenuFlow/MyPage/Prefab/my_page_scroll_banner.prefab";  // Path to the scroll banner prefab
    private const string group = "MyPageBanner";
    private const string layer = "ui_object";  // Layer for the scroll banner
    [SerializeField]
    private GameObject bannerPrefab;  // Prefab for the scroll banner
    [SerializeField]
    private GameObject rootArrows;  // Root object for the arrows
    [SerializeField]
    private UIWrapContent grid;  // UI wrap content grid
    [SerializeField]
    private UIScrollView scrollPanel;  // UI scroll view
    [SerializeField]
    private UICenterOnChild centerOnChild;  // UI center on child component
    [SerializeField]
    private UIEventListener scrollBtnL;  // UI event listener for the left scroll button
    [SerializeField]
    private UIEventListener scrollBtnR;  // UI event listener for the right scroll button

    private List<GameObject> childObject = new List<GameObject>();  // List of child game objects
    private float scrollTime = WAIT_SCROLL;  // Time for scrolling
    private const float WAIT_SCROLL = 2.0f;  // Constant for waiting to scroll

	//バナーの自動スクロールを有効、無効にする
	public static bool IsDisableAutoScroll{get;set;}

    private void Awake()
    {
        // Arrows start hidden; LoadScrollBanner shows them only when there are at least two scroll
        // entries.
        this.rootArrows.SetActive(false);
    }

    /// <summary>
    /// While the panel is being dragged or auto scroll is disabled, the timer is held at
    /// WAIT_SCROLL, so after a drag ends the next automatic move comes a full two seconds later.
    /// </summary>
    private void Update()
    {
        if(!scrollPanel.isDragging && !IsDisableAutoScroll)
        {
            this.scrollTime -= Time.deltaTime;
            if (this.scrollTime <= 0.0f)
            {
                this.MoveNext();
                this.scrollTime = WAIT_SCROLL;
            }
        }else if(this.scrollTime < WAIT_SCROLL){
			this.scrollTime = WAIT_SCROLL;
		}
    }

	public static void Setup(List<SSvBannerBaseData> datas)
	{
		GameObject baseObj = UIManager.InstantiatePanel(path, group);
		baseObj.SetLayerRecrusively(LayerMask.NameToLayer(layer));
		MyPageScrollBanner scroll = baseObj.GetComponent<MyPageScrollBanner>();
		if(scroll != null)
		{
			scroll.LoadBanner(datas);
        }
	}
    
    public static void Clear()
	{
        UIManager.ClearGroup(MyPageScrollBanner.group);
	}

	private void LoadBanner(List<SSvBannerBaseData> datas)
    {
        if (datas.Count > 0)
        {
            // A single entry gives an empty range, which LoadScrollBanner handles by hiding the
            // arrows and adding nothing.
            List<SSvBannerBaseData> scrollDatas = datas.GetRange(1, datas.Count - 1);
            LoadScrollBanner(scrollDatas);
        }
    }

	#region ScrollBanner

	private void LoadScrollBanner(List<SSvBannerBaseData> datas)
    {
        if (datas == null || datas.Count == 0)
        {
            this.rootArrows.gameObject.SetActive(false);
            return;
        }

        this.rootArrows.gameObject.SetActive(datas.Count > 1);

        int addCnt = datas.Count;
        // Two to four entries are created twice over: three entries give six banners showing
        // entries 0, 1, 2, 0, 1, 2 through i % datas.Count. One entry, or five or more, are
        // created once each.
        if (addCnt == 2 ||
            addCnt == 3 ||
            addCnt == 4)
        {
            addCnt *= 2;
        }

        // 前回保持していた表示バナーを解除
        for (int i = 0; i < this.childObject.Count; i++)
        {
            UIManager.RemoveUIObject(this.childObject[i]);
        }
        this.childObject.Clear();

        // バナーを表示を更新
        for (int i = 0; i < addCnt; i++)
        {
			GameObject baseObj = UIManager.InstantiateObj(this.bannerPrefab, null, string.Empty, PanelType.Main);
            baseObj.transform.parent = this.grid.transform;
            baseObj.transform.localRotation = Quaternion.identity;
            baseObj.transform.localPosition = new Vector3(i*100, 0.0f, 0.0f);
            baseObj.transform.localScale = Vector3.one;
            // Zero-padded names such as 0000 and 0012 make SortAlphabetically order the children
            // by creation index.
            baseObj.name = string.Format("{0:0000}", i);

            this.childObject.Add(baseObj);

            // 登録情報からバナー表示を作成する
            int idx = i % datas.Count;
            BannerAction.Settup(baseObj, datas[idx], true, string.Empty);
        }

        this.grid.SortAlphabetically();
        this.scrollBtnL.onClick = this.OnClickScrollL;
        this.scrollBtnR.onClick = this.OnClickScrollR;
    }

    private void OnClickScrollL(GameObject obj_)
    {
        this.scrollTime = WAIT_SCROLL;
        this.MoveNext(true);
        SeManager.PlaySE(SECommonDef.BUTTON_TAP);
    }

    private void OnClickScrollR(GameObject obj_)
    {
        this.scrollTime = WAIT_SCROLL;
        this.MoveNext();
        SeManager.PlaySE(SECommonDef.BUTTON_TAP);
    }

    /// <summary>
    /// 次へ(特定の方向へ)スクロールする
    /// </summary>
    /// <param name="isDec_">左側(減算するか)</param>
    private void MoveNext(bool isDec_ = false)
    {
        // ドラッグ中は動作させない
        if(scrollPanel.isDragging)
		{
            return;
        }

        // 表示対象が一つの時は動かす必要が無い
        if(this.childObject.Count <= 1)
		{
            return;
        }

        // 現在表示しているバナーから次に移動する距離を演算
        int current = this.childObject.FindIndex(a => a == this.centerOnChild.centeredObject);
        if(!isDec_)
		{
            // 表示後であれば移動処理を加算
            ++current;
            // For example, with six children, moving forward from index 5 gives 6 % 6 = 0.
            current = current % this.childObject.Count;
        }
		else
		{
            // 表示後であれば移動処理を減算
            --current;
            if(current < 0)
			{
                current = this.childObject.Count - 1;
            }
        }

        // UICenterOnChildに中央にくるように通知して自動移動させる
        this.centerOnChild.CenterOn(this.childObject[current].transform);
    }
	#endregion
}
