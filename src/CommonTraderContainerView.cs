/*
 * One cell in the exchange list. Create instantiates the prefab, and Init fills labels, icons and
 * badges from a CommonTraderItem, then hooks the NGUI listener so taps and long presses reach the
 * caller's callbacks. Every frame, Update re-evaluates cost, remaining count and expiry through
 * UpdateView, which also sets canTrade. OnClick checks that flag, but the long press fires
 * regardless of it. OnPress, OnDrag and Update together form the long-press timer.
 */
using System;
using UnityEngine;

public class CommonTraderContainerView:MonoBehaviour
{
    public const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/CommonTrader/Prefab/common_trader_item.prefab";

    /// <summary> 交換所の交換回数の無限を表す定数 </summary>
    public const int UnlimitedRemainingCount = -1;


    #region プロパティ
    [SerializeField]
    private UILabel textItemName;
    [SerializeField]
    private UILabel textTimeLimit;
    [SerializeField]
    private UILabel textCost;
    [SerializeField]
    private UILabel textTradeCount;
    [SerializeField]
    private GameObject remainingLabel;
    [SerializeField]
    private UITexture itemIcon;
    [SerializeField]
    private GameObject specificIcon;
    [SerializeField]
    private UILabel textItemNum;
    [SerializeField]
    private UITexture costItemIcon;
    [SerializeField]
    private UIEventListener listener;
    [SerializeField]
    private GameObject invalidItemOverlay;
    [SerializeField]
    private GameObject objDiscountMark;
    [SerializeField]
    private GameObject lateBlomer;
    [SerializeField]
    private GameObject live2D;
    [SerializeField]
    private GameObject voice;
    #endregion


    /// <summary>
    /// Squared drag distance per drag event above which a press stops counting toward a long press;
    /// 16 means a movement of more than 4 units.
    /// </summary>
    public const float DragDeltaSqr = 16f;
    private Action onClick;
    private Action onLongPress;

    private bool isPressed = false;     // ボタンを押しているか
    private float pressTime = 0.0f;     // ボタンを押してからの秒数

    private CommonTrader.CommonTraderItem traderItem;
    private bool canTrade = false;      // 取引可能フラグ


    /// <summary>
    /// Instantiates through ResourceLoader and initialises at once, so the returned view is ready
    /// to show; the prefab root must carry this component.
    /// </summary>
    public static CommonTraderContainerView Create(CommonTrader.CommonTraderItem traderItem, Action onClick, Action onLongPress)
    {
        UnityEngine.Object prefab = ResourceLoader.Instantiate(PrefabPath);

        GameObject go = prefab as GameObject;

        CommonTraderContainerView view = go.GetComponent<CommonTraderContainerView>();
        view.Init(traderItem, onClick, onLongPress);

        return view;
    }


    public void Init(CommonTrader.CommonTraderItem item, Action onClick, Action onLongPress)
    {
        this.traderItem = item;

        // 文字
        this.textItemName.text = item.Name;
        this.textTimeLimit.text = item.LimitString;
        // A Limit of 0 means no deadline, so the time label is hidden.
        this.textTimeLimit.gameObject.SetActive(item.Limit != 0);
        this.textCost.text = item.CostNum.ToString();
        if (item.RemainingCount == UnlimitedRemainingCount)
        {
            this.textTradeCount.text = Localization.Get("COMMON_TRADER_TRADE_COUNT_UNLIMITED");
            this.remainingLabel.SetActive(false);
        }
        else
        {
            this.textTradeCount.text = string.Format(Localization.Get("COMMON_TRADER_TRADE_COUNT"), item.RemainingCount);
            this.remainingLabel.SetActive(true);
        }

        // 個数が2以上であれば個数を表示する
        if (1 < item.ItemNum)
        {
            // Example: ItemNum 3 shows "x3"; a single item hides the counter.
            this.textItemNum.text = string.Format("x{0}", item.ItemNum);
            this.textItemNum.gameObject.SetActive(true);
        }
        else
        {
            this.textItemNum.gameObject.SetActive(false);
        }

        TextureLoader.SetID(this.costItemIcon, TextureUtil.Path.ITEM_ICON, item.CostItemID);

        // The callbacks are added with +=, so they accumulate alongside any already registered on
        // this instance.
        this.onClick += onClick;
        this.onLongPress += onLongPress;
        this.listener.onClick += this.OnClick;
        this.listener.onPress += this.OnPress;
        this.listener.onDrag += this.OnDrag;

        SetItemIcon(item.ItemType, item.BaseID);

        this.objDiscountMark.SetActive(item.IsDiscount);

        // Sets the colors, the overlay and canTrade straight away rather than waiting for the
        // first Update.
        this.UpdateView();
    }


    /// <summary> 表示の情報を更新する </summary>
    public void UpdateInfo()
    {
        // Refreshes only the text fields that a trade can change; the item count, icons and
        // discount mark set in Init stay as they were.
        this.textItemName.text = this.traderItem.Name;
        this.textTimeLimit.text = this.traderItem.LimitString;
        this.textTimeLimit.gameObject.SetActive(this.traderItem.Limit != 0);
        this.textCost.text = this.traderItem.CostNum.ToString();
        if (this.traderItem.RemainingCount == UnlimitedRemainingCount)
        {
            this.textTradeCount.text = Localization.Get("COMMON_TRADER_TRADE_COUNT_UNLIMITED");
            this.remainingLabel.SetActive(false);
        }
        else
        {
            this.textTradeCount.text = string.Format(Localization.Get("COMMON_TRADER_TRADE_COUNT"), this.traderItem.RemainingCount);
            this.remainingLabel.SetActive(true);
        }

        this.UpdateView();
    }


    public void UpdateView()
    {
        // The cost is short when the held amount of the cost resource is below the price of one
        // exchange.
        bool isCostShort = this.traderItem.CostType.ToResourceNum() < this.traderItem.CostNum;
        this.textCost.color = isCostShort ? Color.red : Color.white;

        bool noRemainingCount = this.traderItem.RemainingCount == 0;
        this.textTradeCount.color = noRemainingCount ? Color.red : Color.white;

        // Limit is compared with CurrentTime scaled by 1000, so it is held in thousandths of
        // CurrentTime's unit; with CurrentTime 1,700,000 the scaled value is 1,700,000,000, and
        // any nonzero Limit below it counts as expired.
        bool overTheLimit = this.traderItem.Limit != 0 && (TimeManager.CurrentTime * 1000) > this.traderItem.Limit;
        this.textTimeLimit.color = overTheLimit ? Color.red : Color.white;

        // Any one of the three conditions disables trading and shows the invalid-item overlay.
        this.canTrade = !isCostShort && !noRemainingCount && !overTheLimit;

        this.invalidItemOverlay.SetActive(!this.canTrade);
    }


    private void Update()
    {
        // Runs every frame so the red text and canTrade follow resource changes made elsewhere,
        // such as after another cell's trade.
        UpdateView();

        if (isPressed)
        {
            pressTime += Time.deltaTime;

            // Once the hold reaches IconBaseManager.LongPressTime, the callback fires and
            // isPressed is cleared, so one hold triggers at most one long press; releasing earlier
            // resets the timer in the else branch.
            if (pressTime >= IconBaseManager.LongPressTime)
            {
                pressTime = 0.0f;
                isPressed = false;

                if (onLongPress != null)
                {
                    onLongPress();
                }
            }
        }
        else
        {
            pressTime = 0.0f;
        }
    }


    void Awake()
    {
        // The cell starts with the ability badge and count hidden; Init and SetItemIcon turn them
        // on only where the data calls for it.
        this.specificIcon.SetActive(false);
        this.textItemNum.gameObject.SetActive(false);
    }


    private void OnClick(GameObject go)
    {
        // Taps on a cell that cannot be traded are dropped here; long presses do not pass through
        // this check.
        if (this.canTrade == false)
        {
            return;
        }
        
        if (onClick != null)
        {
            onClick();
        }
    }


    private void OnPress(GameObject go, bool isPressed)
    {
        this.isPressed = isPressed;
    }


    private void OnDrag(GameObject go, Vector2 delta)
    {
        // Movement past the threshold cancels the pending long press, so scrolling the list does
        // not trigger it.
        if (delta.sqrMagnitude > DragDeltaSqr)
        {
            isPressed = false;
            pressTime = 0.0f;
        }
    }

    /// <summary>
    /// アイテムアイコンをセット
    /// </summary>
    /// <param name="itemType"></param>
    /// <param name="baseID"></param>
    private void SetItemIcon(int itemType, int baseID)
    {
        // All badges are cleared and the voice badge is returned to its default position first, so
        // earlier badge settings carry nothing over; an itemType outside 1 to 9 leaves every badge
        // hidden and no icon set.
        specificIcon.SetActive(false);
        lateBlomer.SetActive(false);
        live2D.SetActive(false);
        voice.SetActive(false);
        voice.transform.localPosition = new Vector3(-79, 59, 0);

        switch (itemType)
        {
            // ユニット
            case 1:
                TextureLoader.SetID(itemIcon, TextureUtil.Path.UNIT_ICON, baseID);
                SSvUnitBaseData unitData = DataContext.GetUnitBaseData(baseID);

                if (unitData != null && unitData.IsSpecificAbility())
                {
                    specificIcon.SetActive(true);
                }

                // Without base data the unit keeps only its icon, because the badge checks below
                // need that data.
                if (unitData == null)
                {
                    break;
                }

                bool outerFrameLateBlomer = false;
                if (unitData.grow_type == 2)
                {
                    lateBlomer.SetActive(true);
                    outerFrameLateBlomer = true;
                }

                if (!string.IsNullOrEmpty(unitData.live2d))
                {
                    live2D.SetActive(true);
                }

                if (unitData.voice == 1)
                {
                    voice.SetActive(true);
                    // When the late-bloomer badge is also shown, the voice badge moves from y 59
                    // down to y 28.
                    if (outerFrameLateBlomer)
                    {
                        voice.transform.localPosition = new Vector3(-79, 28, 0);
                    }
                }
                break;

            // アイテム
            case 5:
            case 6:
            case 7:
            case 8:
                TextureLoader.SetID(itemIcon, TextureUtil.Path.ITEM_ICON, baseID);
                break;

            // キャプテン
            case 2:
                TextureLoader.SetID(itemIcon, TextureUtil.Path.CAPTAIN_ICON, baseID);
                SSvCaptainBaseData cpase = DataContext.GetCaptainBaseData(baseID);
                if (cpase != null && cpase.voice == 1)
                {
                    voice.SetActive(true);
                }
                break;

            // 強化素材
            case 4:
                TextureLoader.SetID(itemIcon, TextureUtil.Path.REINFORCE_ICON, baseID);
                break;

            // サポートアイテム
            case 3:
                TextureLoader.SetID(itemIcon, TextureUtil.Path.SUPPORT_ICON, baseID);
                break;

            //パイロットチップ
            case 9:
                var pilotChipBase = DataContext.GetPilotChipBaseData(baseID);
                if (!string.IsNullOrEmpty(pilotChipBase.live2d))
                {
                    live2D.SetActive(true);
                }
                if (pilotChipBase.voice == 1)
                {
                    voice.SetActive(true);
                }
                TextureLoader.SetID(itemIcon, TextureUtil.Path.PILOT_ELEMENT_ICON, baseID);
                break;
        }
    }
}
