/*
 * Backs a window with two notice buttons, a scrollable panel with left and right arrows, and a
 * count label. Start wires each button to raise OnAction with its own Action value, but a click
 * does nothing while the window animation is playing. Update shows or hides the arrows from the
 * scroll bar position. SetCp only writes the label, so it can be called at any time.
 */
using UnityEngine;

public class PurchasePremiumPackWindow : WindowBase
{
    public enum Action
    {
        CLICK_SPECIFIED_COMMERCIAL_TRANSACTION_ACT,             /// <summary> 特定商取引法に基づく表記クリック </summary>
        CLICK_ACT_ON_SETTLEMENT,                                /// <summary> 決済代行クリック </summary>
    }

    public delegate void DelegateOfferAction(Action act);
    public DelegateOfferAction OnAction = null;

    /// <summary>
    /// スクロールパネル
    /// </summary>
    public NGUIScrollPanel ScrollPanel
    {
        get { return this.scrollPanel; }
    }

    /// <summary>
    /// ウィンドウアニメーション中
    /// </summary>
    public bool IsWindwoAnim
    {
        // False when m_Anim is null, so clicks are then never blocked by animation.
        get { return this.m_Anim != null && this.m_Anim.IsPlaying( this.m_AnimationName ); }
    }

    [SerializeField]
    private UIEventListener btnSpecifiedCommercial = null;

    [SerializeField]
    private UIEventListener btnActOnSettlement = null;

    [SerializeField]
    private UILabel txtCpCount = null;

    [SerializeField]
    private NGUIScrollPanel scrollPanel = null;

    [SerializeField]
    private GameObject rootArrowLeft = null;

    [SerializeField]
    private GameObject rootArrowRight = null;

    protected override void Start()
    {
        base.Start();

        // While the window animation plays the click is dropped and never replayed; with no
        // OnAction set, the click is a no-op.
        this.btnSpecifiedCommercial.onClick = delegate (GameObject go){ // 特定商法ボタン
            if(this.IsWindwoAnim) {
                return;
            }
            if(this.OnAction != null) {
                this.OnAction( Action.CLICK_SPECIFIED_COMMERCIAL_TRANSACTION_ACT );
            }
        };
        this.btnActOnSettlement.onClick = delegate(GameObject go) { // 決済代行ボタン
            if(this.IsWindwoAnim) {
                return;
            }
            if(this.OnAction != null) {
                this.OnAction( Action.CLICK_ACT_ON_SETTLEMENT );
            }
        };

        // The arrows start hidden and stay hidden if IsEnableScroll is never true, because Update
        // only changes them inside that check.
        this.rootArrowLeft.SetActive(false);
        this.rootArrowRight.SetActive(false);
    }

    protected override void Update() {
        base.Update();

        if (this.scrollPanel.IsEnableScroll) {
            // A small margin at each end decides visibility: at 0.01 only the right arrow shows,
            // at 0.5 both show, at 0.99 only the left. If scrolling becomes disabled later, the
            // arrows keep their last state.
            this.rootArrowLeft.SetActive( this.scrollPanel.ScrollBar.value> 0.02);
            this.rootArrowRight.SetActive(this.scrollPanel.ScrollBar.value < 0.98);
        }
    }

    public void SetCp( int cp)
    {
        this.txtCpCount.text = cp.ToString();
    }

}
