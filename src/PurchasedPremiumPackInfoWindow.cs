/*
 * Shows details of a purchased pack through a WindowBase that this component holds but does not
 * inherit from. Start links that window's closed callback to OnClosed and its close button to a
 * log action. Start also wires three buttons; each ignores clicks while the window is opening or
 * closing, plays the OK sound and then raises OnAction with its own value. SetInfo only fills
 * labels from the arguments, so the caller supplies every value. CloseWindow hands closing to the
 * wrapped window.
 */
using UnityEngine;

public class PurchasedPremiumPackInfoWindow : MonoBehaviour
{
    public enum Action
    {
        /// <summary>
        /// No button here raises this value; the handlers in Start raise only the three values
        /// below.
        /// </summary>
        INVAIID,

        CLICK_PACK_INFO,            /// <summary> プレミアムパック情報クリック </summary>
        CLICK_MISSION,              /// <summary> ミッションクリック </summary>
        CLICK_SSCHIP,               /// <summary> ストーリーチップクリック </summary>
    }

    public delegate void DelegateOfferAction(Action act);
    public DelegateOfferAction OnAction = null;

    public delegate void DelegateClosedWindow();
    public DelegateClosedWindow OnClosed = null;

    [SerializeField]
    private WindowBase winBase = null;

    [SerializeField]
    private UIEventListener btnPackInfo = null;

    [SerializeField]
    private UIEventListener btnMission = null;

    [SerializeField]
    private UIEventListener btnSSChip = null;

    [SerializeField]
    private UILabel txtPackName = null;

    [SerializeField]
    private UILabel txtPackLimit = null;

    [SerializeField]
    private UILabel txtMindBoost = null;

    [SerializeField]
    private UILabel txtSkillBoost = null;

    [SerializeField]
    private UILabel txtPremiumMission = null;

    [SerializeField]
    private UILabel txtPurchaseDate = null;

    [SerializeField]
    private UILabel txtSSChipNum = null;

    void Start()
    {
        // OnClosed is read when the window reports closing, not when Start runs, so it can be
        // assigned or replaced after Start.
        this.winBase.ClosedDelegate = delegate { 
            if(this.OnClosed != null) {
                this.OnClosed();
            }
        };
        // Only records a log action; the close itself is left to winBase.
        this.winBase.CloseButtonDelegate = delegate(GameObject went) {
            Heaven.ToolLog.SetLogAction(LogActionDef.PREMIUMPACK_INFOWIN_CLOSE);
        };
        // Unlike the mission and chip buttons, this one records no log action before playing the
        // sound.
        this.btnPackInfo.onClick = delegate (GameObject go) { // プレミアムパック情報クリック
            if(winBase.IsClosing || winBase.IsOpening) {
                return;
            }
            SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
            if(this.OnAction != null) {
                this.OnAction(Action.CLICK_PACK_INFO);
            }
        };
        this.btnMission.onClick = delegate (GameObject go) { // ミッションクリック
            if(winBase.IsClosing || winBase.IsOpening) {
                return;
            }
            Heaven.ToolLog.SetLogAction(LogActionDef.PREMIUMPACK_INFOWIN_MISSION);
            SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
            if(this.OnAction != null) {
                this.OnAction(Action.CLICK_MISSION);
            }
        };
        this.btnSSChip.onClick = delegate (GameObject go) { // ストーリーチップクリック
            if(winBase.IsClosing || winBase.IsOpening) {
                return;
            }
            Heaven.ToolLog.SetLogAction(LogActionDef.PREMIUMPACK_INFOWIN_SSCHIP);
            SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
            if(this.OnAction != null) {
                this.OnAction(Action.CLICK_SSCHIP);
            }
        };
    }

    /// <summary>
    /// Touches only the labels, so it may be called before or after Start. A boost of 1.0 or less
    /// counts as no boost.
    /// </summary>
    public void SetInfo ( string packName, long limitdate, float boostMind, float boostSkill, bool isGotMissionReward, int continuousPurchase, int sschipNum ) {

        this.txtPackName.text = packName;

        // limitdate is taken as seconds and scaled to milliseconds in long arithmetic, for example
        // 3600 becomes 3,600,000, before it is converted and formatted as date and time.
        string strLimitDate = TimeUtil.Date2String( TimeUtil.GetDateTime( limitdate * 1000, true ), TimeUtil.DATE_TYPE.DATETIME) ;
        this.txtPackLimit.text = string.Format( Localization.Get( "PREMIUM_PACK_INFOWINDOW_LIMIT_DATE" ), strLimitDate );

        // 精神コマンド獲得量
        if(boostMind <= 1.0f) {
            // At exactly 1.0 the "none" text is shown; it is passed through string.Format with no
            // arguments, so it must hold no placeholders.
            this.txtMindBoost.text = string.Format( Localization.Get( "PREMIUM_PACK_INFOWINDOW_MIND_BOOST_NONE" ));
        } else {
            // For example, 1.5 selects this text with 1.5 as its single format argument.
            this.txtMindBoost.text = string.Format( Localization.Get( "PREMIUM_PACK_INFOWINDOW_MIND_BOOST_VALUE" ), boostMind );
        }

        // 技能レベルアップ獲得量
        if(boostSkill <= 1.0f) {
            // The same threshold as the mind boost: 1.0 or less shows "none", above 1.0 shows the
            // value.
            this.txtSkillBoost.text = string.Format( Localization.Get( "PREMIUM_PACK_INFOWINDOW_SKILL_LVUP_BOOST_NONE" ) );
        } else {
            this.txtSkillBoost.text = string.Format( Localization.Get( "PREMIUM_PACK_INFOWINDOW_SKILL_LVUP_BOOST_VALUE" ), boostSkill );
        }

        // 達成ミッション
        this.txtPremiumMission.text = isGotMissionReward ? Localization.Get( "PREMIUM_PACK_INFOWINDOW_PREMIUM_MISSION_REWARD_GOT" ) : Localization.Get( "PREMIUM_PACK_INFOWINDOW_PREMIUM_MISSION_REWARD_NOT_GET" );

        // 購入日数
        this.txtPurchaseDate.text = string.Format( Localization.Get( "PREMIUM_PACK_INFOWINDOW_CONTINUOUS_PURCHASE_VALUE" ), continuousPurchase );

        // 獲得可能SS枚数
        this.txtSSChipNum.text = sschipNum.ToString();
    
    }

    public void CloseWindow()
    {
        // The button handlers check winBase.IsClosing, so clicks made while the window closes are
        // ignored for as long as winBase reports it.
        this.winBase.Close( SECommonDef.NONE, true );
    }
}
