/*
 * Shows a chooser of three recovery options, CP and two items, in one of two modes: stamina
 * recovery through Init or MP recovery through InitMp. Both open methods create the panel only
 * when no Instance exists, rebind the window's close delegates, fill the three RecoveryItemInfo
 * slots and then open winBase. Clicking a slot closes the window and then calls the caller's
 * callback: onUseCp for CP, or onUseItem with that slot's item id. When the window finishes
 * closing, its whole UI group is cleared, and the close button can also run an optional caller
 * callback.
 */
using System;
using UnityEngine;

/// <summary>
/// ミッション選択画面のCP回復窓.
/// </summary>
public class MissionSelectionUseRecovery : SingletonBase<MissionSelectionUseRecovery>
{
    /// <summary>
    /// グループ.
    /// </summary>
    private const string Group = "ap_recovery_window";

    /// <summary>
    /// プレハブPath.
    /// </summary>
    private const string PrefabPath = "Assets/Design/MenuUI/CommonPartsPrefab/panel_ap_recovery_window.prefab";

    /// <summary>
    /// The title and explanation text differ between stamina mode and MP mode.
    /// </summary>
    [SerializeField] private UILabel titleLabel;
    [SerializeField] private UILabel explLabel;
    /// <summary>
    /// In stamina mode item holds id 1 and itemSmall holds id 300; in MP mode they hold ids 200 and
    /// 201.
    /// </summary>
    [SerializeField] private RecoveryItemInfo cp;
    [SerializeField] private RecoveryItemInfo item;
    [SerializeField] private RecoveryItemInfo itemSmall;

    /// <summary>
    /// Its ClosedDelegate and CloseButtonDelegate are overwritten on every open, so only the latest
    /// callbacks apply.
    /// </summary>
    [SerializeField] private WindowBase winBase;

    /// <summary>
    /// 回復アイテム情報.
    /// </summary>
    [Serializable]
    public class RecoveryItemInfo
    {
        public UITexture tex;
        public UILabel name;
        public UILabel num;
        /// <summary>
        /// Its GameObject also carries the NGUIWidgetSwitch that enables the slot only when the
        /// matching count is above zero.
        /// </summary>
        public UIEventListener useEvent;
    }

    /// <summary>
    /// cp回復のウインドウ(マルチ用).
    /// </summary>
    /// <param name="onUseCp"></param>
    /// <param name="onUseItem"></param>
    /// <param name="onClosedButton"></param>
    public static void OpenSelectUseRecovery(Action onUseCp, Action<int> onUseItem, Action onClosedButton = null)
    {
        //生成されてなかったら生成
        if (MissionSelectionUseRecovery.Instance == null)
        {
            // The component returned here is not kept; the lines below read Instance, so creating
            // the panel must also make Instance available.
            UIManager.InstantiatePanel(MissionSelectionUseRecovery.PrefabPath, MissionSelectionUseRecovery.Group).GetComponent<MissionSelectionUseRecovery>();
        }

        //閉じた時のdelegate
        MissionSelectionUseRecovery.Instance.winBase.ClosedDelegate = (wBase) =>
        {
            // Runs after the window has closed, whether it was closed by the close button or by a
            // slot click.
            UIManager.ClearGroup(MissionSelectionUseRecovery.Group);
        };

        //閉じるボタンを押した時のdelegate
        MissionSelectionUseRecovery.Instance.winBase.CloseButtonDelegate = (go) =>
        {
            // The window is closed before the optional callback runs.
            MissionSelectionUseRecovery.Instance.winBase.Close();
            if (onClosedButton != null)
            {
                onClosedButton();
            }
        };

        // Labels and handlers are set before Open, so the window appears already filled in.
        MissionSelectionUseRecovery.Instance.Init(onUseCp, onUseItem);

        MissionSelectionUseRecovery.Instance.winBase.Open();
    }

    /// <summary>
    /// MP回復用.
    /// </summary>
    /// <param name="onUseCp"></param>
    /// <param name="onUseItem"></param>
    /// <param name="onClosedButton"></param>
    public static void OpenRecoveryMp(Action onUseCp, Action<int> onUseItem, Action onClosedButton = null)
    {
        //生成されてなかったら生成
        if (MissionSelectionUseRecovery.Instance == null)
        {
            // Same setup as OpenSelectUseRecovery except that InitMp fills the slots with MP
            // items.
            UIManager.InstantiatePanel(MissionSelectionUseRecovery.PrefabPath, MissionSelectionUseRecovery.Group).GetComponent<MissionSelectionUseRecovery>();
        }

        //閉じた時のdelegate
        MissionSelectionUseRecovery.Instance.winBase.ClosedDelegate = (wBase) =>
        {
            UIManager.ClearGroup(MissionSelectionUseRecovery.Group);
        };

        //閉じるボタンを押した時のdelegate
        MissionSelectionUseRecovery.Instance.winBase.CloseButtonDelegate = (go) =>
        {
            MissionSelectionUseRecovery.Instance.winBase.Close();
            if (onClosedButton != null)
            {
                onClosedButton();
            }
        };

        MissionSelectionUseRecovery.Instance.InitMp(onUseCp, onUseItem);

        MissionSelectionUseRecovery.Instance.winBase.Open();
    }
    /// <summary>
    /// Apリカバー用の初期化情報.
    /// </summary>
    private void Init(Action onUseCp, Action<int> onUseItem)
    {
        // Stamina-mode texts.
        titleLabel.text = Localization.Get("QUEST_SELECT_LACK_CP_SELECT_ITEM_TITLE");
        explLabel.text = Localization.Get("QUEST_SELECT_LACK_CP_SELECT_ITEM_MESSAGE");

        //Cp情報
        cp.name.text = Localization.Get("CP");
        // The CP slot shows the CP balance with a fixed texture file.
        cp.num.text = UserInfo.Inst.Cp.ToString();
        TextureLoader.Set(cp.tex, TextureUtil.Path.OTHER, "stone.png");

        cp.useEvent.onClick = (self) =>
        {
            // Closes with no sound effect before the callback runs, so the callback can open its
            // own dialog.
            winBase.Close(SECommonDef.NONE, false);
            if (onUseCp != null)
            {
                onUseCp();
            }
        };

        //アイテムを所持しているか
        cp.useEvent.GetComponent<NGUIWidgetSwitch>().SetActive(UserInfo.Inst.Cp > 0, false);

        // ■ アイテム情報の設定
        item.name.text = ItemContext.GetItemName(1);
        // Item id 1's count comes from PotStamina and drives whether its slot is enabled.
        item.num.text = UserInfo.Inst.PotStamina.ToString();
        TextureLoader.SetID(item.tex, TextureUtil.Path.ITEM_ICON, 1);

        item.useEvent.onClick = (self) =>
        {
            winBase.Close(SECommonDef.NONE, false);
            if (onUseItem != null)
            {
                // Passes id 1, which ChooseItemUseItemWin.OpenUseItemWin treats as a stamina item.
                onUseItem(1);
            }
        };

        //アイテムを所持しているか
        item.useEvent.GetComponent<NGUIWidgetSwitch>().SetActive(UserInfo.Inst.PotStamina > 0, false);

        // ■ 小アイテム情報設定
        itemSmall.name.text = ItemContext.GetItemName(300);
        // Item id 300's count comes from ApRecover10.
        itemSmall.num.text = UserInfo.Inst.ApRecover10.ToString();
        TextureLoader.SetID(itemSmall.tex, TextureUtil.Path.ITEM_ICON, 300);

        itemSmall.useEvent.onClick = (self) =>
        {
            winBase.Close(SECommonDef.NONE, false);
            if (onUseItem != null)
            {
                onUseItem(300);
            }
        };

        // ※ ミッション選択画面では小回復を表示する
        itemSmall.useEvent.gameObject.SetActive(true);
        // リカバーを持っていた場合
        itemSmall.useEvent.GetComponent<NGUIWidgetSwitch>().SetActive(UserInfo.Inst.ApRecover10 > 0, false);
    }

    /// <summary>
    /// MPリカバー用の初期化情報.
    /// </summary>
    private void InitMp(Action onUseCp, Action<int> onUseItem)
    {
        // MP-mode texts; the CP slot below is set up the same way as in Init.
        titleLabel.text = Localization.Get("MULTI_DONT_ENOUGH_MP_SELECT_ITEM_TITLE");
        explLabel.text = Localization.Get("MULTI_DONT_ENOUGH_MP_SELECT_ITEM_MESSAGE");

        //Cp情報
        cp.name.text = Localization.Get("CP");
        cp.num.text = UserInfo.Inst.Cp.ToString();
        TextureLoader.Set(cp.tex, TextureUtil.Path.OTHER, "stone.png");

        cp.useEvent.onClick = (self) =>
        {
            winBase.Close(SECommonDef.NONE, false);
            if (onUseCp != null)
            {
                onUseCp();
            }
        };

        //アイテムを所持しているか
        cp.useEvent.GetComponent<NGUIWidgetSwitch>().SetActive(UserInfo.Inst.Cp > 0, false);

        // ■ アイテム情報の設定
        item.name.text = ItemContext.GetItemName(200);
        // Item id 200's count comes from PotMp.
        item.num.text = UserInfo.Inst.PotMp.ToString();
        TextureLoader.SetID(item.tex, TextureUtil.Path.ITEM_ICON, 200);

        item.useEvent.onClick = (self) =>
        {
            winBase.Close(SECommonDef.NONE, false);
            if (onUseItem != null)
            {
                // The ids 200 and 201 passed back here are the ones MultiMpRecoverWin maps to
                // PotMp and PotMp1000.
                onUseItem(200);
            }
        };

        //アイテムを所持しているか
        item.useEvent.GetComponent<NGUIWidgetSwitch>().SetActive(UserInfo.Inst.PotMp > 0, false);

        // ■ 大アイテム情報設定
        itemSmall.name.text = ItemContext.GetItemName(201);
        // The second slot holds id 201 with its count from PotMp1000.
        itemSmall.num.text = UserInfo.Inst.PotMp1000.ToString();
        TextureLoader.SetID(itemSmall.tex, TextureUtil.Path.ITEM_ICON, 201);

        itemSmall.useEvent.onClick = (self) =>
        {
            winBase.Close(SECommonDef.NONE, false);
            if (onUseItem != null)
            {
                onUseItem(201);
            }
        };

        //アイテムを所持しているか
        itemSmall.useEvent.GetComponent<NGUIWidgetSwitch>().SetActive(UserInfo.Inst.PotMp1000 > 0, false);

        // ※ 大回復を表示する
        itemSmall.useEvent.gameObject.SetActive(true);
    }
}
