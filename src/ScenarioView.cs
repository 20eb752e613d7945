/*
 * View for the scenario selection screen. Start builds the top and bottom menu bars with the back
 * action. The view exposes the scroll panel, title, long-press icon and touch enabling. CenterMove
 * starts the center-button animation and stores a callback. Update runs that callback once, on the
 * first frame the transformer has stopped moving.
 */
using UnityEngine;

/// <summary>
/// 500501(GMMGAL)のビュー
/// </summary>
public class ScenarioView : ObjectGroupTransformerBaseView
{
	#region Publicメソッド・フィールド
	//OK/Backボタンアクション
    public System.Action backAtion;
    #endregion

    #region Privateメソッド・フィールド
    [SerializeField]
	private Transform topBarTrans;
	[SerializeField]
	private Transform bottomBarTarns;
	//ScrollRectPaging
	[SerializeField]
	private NGUIScrollPanel scrollPanel;
	//エピソードタイトル
	[SerializeField]
	private UILabel title;
	//各ボタンの窓
	[SerializeField]
	private ObjectTransformer centerObjTran;
	//長押しアイコン
	[SerializeField]
	private GameObject longPressIcon;

	#region プロパティ
	//ScrollRectPagingへのプロパティ
	public NGUIScrollPanel ScrollPanel
	{
		get
		{
			return this.scrollPanel;
		}
	}
	#endregion
	#endregion

	#region 実体側
    #region システム系
    private void Start()
    {
        // backAtion is read here, so it must be set before Start runs. A later assignment does not
        // reach the menu bar.
        MenuBarManager.CreateMenuBar(
            this.topBarTrans,
            this.bottomBarTarns,
            Localization.Get("SCENARIO_SELECTION_TITLE"),//タイトルテキスト
            Localization.Get("TOP_BAR_SUB_MESSAGE_SCENARIOSELECTION"),
            this.backAtion,
            null,
            39
        );
        this.MoveWindowIn(true);
    }

    private void Update()
    {
        //センターボタンの動き終了を待つ
        if (this.centerObjTran.IsTransforming()) { return; }

        if (this.CenterObjMoveEndAction != null)
        {
            this.CenterObjMoveEndAction();
            // Cleared after the call, so each callback runs once.
            this.CenterObjMoveEndAction = null;
        }
    }
    #endregion

    #region 種類別設定

    public enum CenterMoveType
    {
		OUT,
		IN
    }

	private System.Action CenterObjMoveEndAction; 

	/// <summary>
	/// センターボタンの動きを統括
	/// </summary>
    public void CenterMove(CenterMoveType moveType, System.Action moveEnd)
    {
        switch (moveType)
        {
            case CenterMoveType.OUT:
                this.centerObjTran.TransformToDefault_cb();
                break;
            case CenterMoveType.IN:
                this.centerObjTran.TransformToTarget_cb();
                break;
            default:
                break;
        }

        // A second CenterMove before the first animation ends replaces the earlier callback, and
        // the earlier one never runs.
        this.CenterObjMoveEndAction = moveEnd;
    }

    /// <summary>
    /// 長押しアイコンの表示/非表示
    /// </summary>
    public bool ShowLongPressIcon
    {
        set
        {
            this.longPressIcon.gameObject.SetActive(value);
        }
    }

    /// <summary>
    /// タイトルの名前セット
    /// </summary>
    public string Title
    {
        set
        {
            this.title.text = value;
        }
    }

	#endregion
	#endregion

    #region 他系
    /// <summary>
    /// イベントの待機状態か
    /// </summary>
    public bool TouchEvent
    {
        set
        {
            // true re-enables input on this object; false disables it.
            if (value) { SystemFunction.EnableEvents(this.gameObject); return; }
            SystemFunction.DisableEvents(this.gameObject, true);
        }
    }
	#endregion
}
