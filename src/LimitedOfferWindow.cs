/*
 * A shop window for limited offers that forwards clicks on its two buttons to OnAction as an
 * Action value, and drops clicks while the window's open animation plays. It also shows the held
 * CP count. Each frame while the scroll panel can scroll, it shows the left or right arrow only
 * when the scroll bar is away from that end. If OnAction is not set, clicks have no effect.
 */
using UnityEngine;

/// <summary>
/// 特商取引ウィンドウ.
/// </summary>
public class LimitedOfferWindow : WindowBase
{
	/// <summary>
	/// Values handed to OnAction, one for each button.
	/// </summary>
	public enum Action
	{
		CLICK_SPECIFIED_COMMERCIAL_TRANSACTION_ACT = 0,
		CLICK_ACT_ON_SETTLEMENT,
	}

	/// <summary>
	/// リクエスト送信成功通知
	/// </summary>
	public DelegateOfferAction OnAction = null;
		
	/// <summary>
	/// 特商取引表記ボタンの親オブジェクト.
	/// </summary>
	[SerializeField]
	private UIEventListener btnSpecifiedCommercial = null;
	/// <summary>
	/// 決済に関するボタンの親オブジェクト.
	/// </summary>
	[SerializeField]
	private UIEventListener btnActOnSettlement	= null;
	/// <summary>
	/// 保有cp数更新のためのテキストオブジェクト.
	/// </summary>
	[SerializeField]
	private UILabel txtCpCount = null;

	[SerializeField]
	private NGUIScrollPanel scrollPanel	= null;

	[SerializeField]
	private GameObject rootArrowLeft = null;
	[SerializeField]
	private GameObject rootArrowRight = null;

	[SerializeField]
	public GameObject scrollItemLimitedOffer = null;

	[SerializeField]
	public GameObject scrollItemPremiumPack = null;

#region public メソッド======================================================================================================

	public NGUIScrollPanel ScrollPanel
	{ // Swipeの遅延処理対策にScrollPanelを参照
		get { return scrollPanel; }
	}

	public bool IsWindwoAnim // [#PLF-7169] [#35609]で対応。参照する場所はここだけ。
	{ // NOTE: 表示アニメーション再生中は、ボタンを無効化するのに使用する
		// True only while m_Anim, inherited from WindowBase, is playing m_AnimationName; false
		// when there is no animator.
		get { return (m_Anim != null && m_Anim.IsPlaying(m_AnimationName)) ? true : false; }
	}

	protected override void Start()
	{
		base.Start();

		// 特商取引表記ボタン
		this.btnSpecifiedCommercial.onClick = ( GameObject go ) => {
			// A click made during the open animation is discarded, not queued.
			if( this.IsWindwoAnim ) { return; }
		    
			if (OnAction != null) {
				OnAction(LimitedOfferWindow.Action.CLICK_SPECIFIED_COMMERCIAL_TRANSACTION_ACT);
			}
		};
		
		// 決済に関する処理ボタン
		this.btnActOnSettlement.onClick = ( GameObject go ) => {
			if( this.IsWindwoAnim ) { return; }
			if( OnAction!= null ) {
				OnAction( LimitedOfferWindow.Action.CLICK_ACT_ON_SETTLEMENT );
			}
		};

		// The arrows start hidden and stay so unless the panel reports that it can scroll.
		rootArrowLeft.SetActive(false);
		rootArrowRight.SetActive(false);
	}

	protected override void Update()
	{
		base.Update();

		// When scrolling is off, the arrows are not touched and keep their last state.
		if(this.scrollPanel.IsEnableScroll)
		{
			// The thresholds leave a 2% margin at each end: a value of 0.01 hides the left arrow,
			// and 0.5 shows both arrows.
			rootArrowLeft.SetActive(this.scrollPanel.ScrollBar.value > 0.02);
			rootArrowRight.SetActive(this.scrollPanel.ScrollBar.value < 0.98);
		}
	}

	/// <summary>
	/// 保有復位通貨数を反映する.
	/// </summary>
	/// <param name="cp">保有CP数</param>
	public void SetCp(int cp)
	{
		this.txtCpCount.text = cp.ToString();
	}
#endregion //public メソッド=================================================================================================

#region private メソッド=====================================================================================================
#endregion //private メソッド================================================================================================

#region コールバック========================================================================================================
	/// <summary>
	/// Offer操作時のコールバック
	/// </summary>
	/// <param name="act">操作種別</param>
	public delegate void DelegateOfferAction( Action act);
#endregion //コールバック====================================================================================================
}
