/*
 * Window that lists items with an expiry. SetScrollData binds an array to the scroll panel, and
 * each row shows an icon, the expiry date and the remaining time. Start forwards the window's
 * close to OnViewClosed and the OK button's click to OnViewAction.
 */
using UnityEngine;


/// <summary>
/// 有効期限付きアイテム -
/// リスト
/// </summary>
public class LimitItemView : MonoBehaviour
{
    public delegate void EventViewAction(ACTION action);
    public delegate void EventViewClosed();

    public enum ACTION
    {
        INVALID,
        CLICK_OK,
    }

    [SerializeField]
    private WindowBase winBase;

    [SerializeField]
    private NGUIScrollPanel scrollList;

    [SerializeField]
    private UILabel txtTitle;
    [SerializeField]
    private UILabel txtMessage;
    [SerializeField]
    private UIEventListener btnOK;
    [SerializeField]
    private UILabel txtButtonOK;

    public EventViewAction OnViewAction;
    public EventViewClosed OnViewClosed;

    public string Title { set { if (txtTitle != null) { txtTitle.text = value; } } }
    public string Message { set { if (txtMessage != null) { txtMessage.text = value; } } }
    public string BtnText { set { if (txtButtonOK != null) { txtButtonOK.text = value; } } }

    public void SetScrollData(LimitItemData.LimitItem[] itemList)
    {
        // The panel is cleared before the empty check, so a null or empty array leaves an empty
        // list.
        scrollList.ClearItem();
        if (itemList == null || itemList.Length <= 0)
        {
            return;
        }

		scrollList.ReplaceDelegate = (int prev, int next, GameObject go) => {

            var obj = go.GetComponent<LimitItemContainerView>();

            // Seconds per day, 86400.
            var sec2day = 24 * 60 * 60;
            string limitDate = TimeUtil.Date2String(TimeUtil.GetDateTime(itemList[next].limitdate, true), TimeUtil.DATE_TYPE.DATETIME_S);
            // Integer division truncates: 200000 seconds gives 2 days.
            var remainDay = itemList[next].remainsec / sec2day;

            obj.DrawIcon(6, itemList[next].item_id);
            obj.TxtRemainTitle = Localization.Get("LIMIT_ITEM_LIST_CONTAINER_REMAIN_TITLE");
            obj.TxtLimitDate = string.Format(Localization.Get("LIMIT_ITEM_LIST_CONTAINER_LIMITE_DATE"), limitDate);

            //失効待ち
            if (itemList[next].remainsec <= 0)
            {
                // Zero or negative remaining seconds show the expired label.
                obj.TxtRemainDay = string.Format(Localization.Get("LIMIT_ITEM_LIST_CONTAINER_EXPIRED"));
            }
            //※残り時間さえ0秒を切ればサーバが失効処理済みなため、残り1日以上でのみ表示する
            else if (remainDay > 0)
            {
                obj.TxtRemainDay = string.Format(Localization.Get("LIMIT_ITEM_LIST_CONTAINER_REMAIN_DAY"), remainDay);
            }
            //(1時間未満だと0と表示されるので切り上げ)
            else
            {
                int sec2h = 60 * 60;
                // Adding 3599 before dividing rounds up to whole hours: 3601 s becomes 7200 / 3600
                // = 2, 1 s becomes 1, and 3600 s stays 1.
                long retainedSec = itemList[next].remainsec + (sec2h - 1);  //1時間単位で切り上げる

                var remainHour = retainedSec / sec2h;
                obj.TxtRemainDay = string.Format(Localization.Get("LIMIT_ITEM_LIST_CONTAINER_REMAIN_HOUR"), remainHour);
            }
        };

        scrollList.StartLoad(itemList.Length);
    }

    /// <summary>
    /// ウインドウを閉じる
    /// </summary>
    public void CloseWindow()
    {
        // The bool conversion uses Unity's object test, which is false for null or destroyed
        // objects.
        if ((bool)this.winBase)
        {
            this.winBase.Close(SECommonDef.NONE);
        }
    }

    // Use this for initialization
    void Start()
    {

        //---------------
        //基本仕様
        this.winBase.ClosedDelegate = (wb) => {
            // The close is forwarded only when a listener is set.
            if (this.OnViewClosed != null) { this.OnViewClosed();}
        };

        //-------------------------
        //非基本仕様

        if (btnOK != null)
        {
            btnOK.onClick =  (go) =>{
                if (this.OnViewAction != null)
                {
                    this.OnViewAction(LimitItemView.ACTION.CLICK_OK);
                }
            };
        }
    }

}
