using UnityEngine;
using System;
using Heaven;

public class GoodsDrumrollWin : MonoBehaviour
{
    private const string Group = "goods_drumroll_win";
    private const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/Shop/GoodsList/Prefab/panel_num_select.prefab";

    private const int MaxContainerNum = 10;  //選択出来る最大数

    public const int LimitContainerMax = 100; //フリーで最大100まで選択できる

    public UIEventListener okBtn;
    public UIEventListener closeBtn;

    #region プロパティ
    [SerializeField]
    private WindowBase winBase;
    [SerializeField]
    private UILabel itemName;
    [SerializeField]
    private GameObject drumrollContainer;
    [SerializeField]
    private UICenterOnChild centerChild;
    [SerializeField]
    private UILabel cpHint;
    #endregion

    private int itemId;
    private int needCp;
    private GoodsDrumrollContainer topConView;


    public static void Open(string itemName, int buyItemId, int useItemId, int useItemUnitPrice, int maxNum, Action<WindowBase, int, int, int> okAction)
    {
        var go = UIManager.InstantiatePanel(WinPrefabPath, Group);
        GoodsDrumrollWin drumroll = go.GetComponent<GoodsDrumrollWin>();

        string textHint = string.Empty;

        drumroll.Init(itemName, buyItemId, useItemUnitPrice, maxNum, false, true, okAction, textHint, useItemId);

        drumroll.winBase.ClosedDelegate = (winBase) => {
            UIManager.ClearGroup(Group);
        };

        drumroll.winBase.Open();
    }

    public static void Open(string itemName, int itemId, int needCp, int maxNum, bool isBuyCp, Action<WindowBase, int, int, int> okAction)
    {
        var go = UIManager.InstantiatePanel(WinPrefabPath, Group);
        GoodsDrumrollWin drumroll = go.GetComponent<GoodsDrumrollWin>();


        drumroll.Init(itemName, itemId, needCp, maxNum, isBuyCp, false, okAction);

        drumroll.winBase.ClosedDelegate = (winBase) =>
        {
            UIManager.ClearGroup(Group);
        };

        drumroll.winBase.Open();
    }

    private void Init(string itemName, int itemId, int needCp, int maxNum, bool isBuyCp, bool isChangeChip, Action<WindowBase, int, int, int> okAction, string textHint = null, int useItemId = 0)
    {
        this.itemName.text = itemName;

        this.itemId = itemId;
        this.needCp = needCp;

        for (var count = 0; count < (maxNum > 0 ? maxNum : MaxContainerNum); count++)
        {
            var go = SystemFunction.Instantiate(this.drumrollContainer, this.centerChild.transform, string.Format("{0:D2}", count));
            GoodsDrumrollContainer container = go.GetComponent<GoodsDrumrollContainer>();
            if (count == 0) { this.topConView = container; }
            var setCount = count + 1;
            var text = string.Format(Localization.Get(isChangeChip ? "SHOP_SELECT_CHANGE_CHIP_NUM_INDEX" : "SHOP_SELECT_BUY_NUM_INDEX"), setCount);
            
            if (0 < useItemId)
            {
                container.Setup(text, useItemId, needCp * setCount, setCount);
            }
            else
            {
                container.Setup(text, needCp * setCount, setCount, isBuyCp);
            }
        }

        if (isChangeChip)
        {
            var localize = this.okBtn.GetComponentInChildren<UILocalize>();
            if (localize)
            {
                localize.key = "SHOP_SELECT_CHANGE_CHIP_NUM_BUTTON_OK";
            }
        }

        //okボタン
        this.okBtn.onClick = (GameObject self) =>
        {
            GoodsDrumrollContainer selectContainer = null;
            if (this.centerChild.centeredObject == null)
            {
                //てっぺんであると判断
                selectContainer = this.topConView;
            }
            else
            {
                selectContainer = this.centerChild.centeredObject.GetComponent<GoodsDrumrollContainer>();
            }
            if (okAction != null)
            {
                okAction(this.winBase, this.itemId, selectContainer.Index, this.needCp * selectContainer.Index);
            }
#if RECORD_ACTION_LOG
            Heaven.ToolLog.SetLogAction((int)ActionLogIDs.SHOP_EXCHANGE_NUM_OK);
#endif
        };

        this.closeBtn.onClick = (GameObject self) =>
        {
            this.winBase.Close();
#if RECORD_ACTION_LOG
            Heaven.ToolLog.SetLogAction((int)ActionLogIDs.SHOP_EXCHANGE_NUM_CLOSE);
#endif
        };

        this.winBase.CloseButtonDelegate = (wb) =>
        {
#if RECORD_ACTION_LOG
            Heaven.ToolLog.SetLogAction((int)ActionLogIDs.SHOP_EXCHANGE_NUM_CLOSE);
#endif
        };

        if (textHint == null)
        {
            this.cpHint.text = CpConsumeCommon.GetCpConsumeHintShop(isBuyCp);
        }
        else
        {
            this.cpHint.text = textHint;
        }
    }
}
