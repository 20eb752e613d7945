/*
 * Shows four on/off option pairs for multiplayer and writes each choice straight into the static
 * MultiOptionContex settings. Open creates the panel in its group, and Init sets each toggle pair
 * from the current setting, binds the onChange handlers, hooks Closed and opens the window. Each
 * handler writes only when its own toggle turns on, so the handler of the toggle being turned off
 * does not reverse the setting. Closing runs the caller's callback and then calls OnDestroy
 * directly, which clears the UI group.
 */
using System;
using UnityEngine;

/// <summary>
/// マルチプレイオプションウィンドウ.
/// </summary>
public class MultiOptionWin : MonoBehaviour
{
    /// <summary>
    /// プレハブへのパス.
    /// </summary>
    private const string PrefabPath = "Assets/Design/FieldMap/UI/Prefab/Dialog/panel_multi_option.prefab";
    /// <summary>
    /// グループ名.
    /// </summary>
    public const string Group = "multi_option_win";

    /// <summary>
    /// 閉じた時のアクション.
    /// </summary>
    private Action onClosedAction = null;

    /// <summary>
    /// Its ClosedDelegate is set to Closed in Init.
    /// </summary>
    [SerializeField]
    WindowBase winBase;

    /// <summary>
    /// オプションボタンデータ.
    /// </summary>
    [Serializable]
    public class OptionBtnData
    {
        /// <summary>
        /// on側ボタン.
        /// </summary>
        public UIToggle on;
        /// <summary>
        /// off側ボタン.
        /// </summary>
        public UIToggle off;
    }

    /// <summary>
    /// MiniMap表示切り替えボタン.
    /// </summary>
    [SerializeField]
    OptionBtnData miniMapOpt;
    /// <summary>
    /// Grid表示切り替えボタン.
    /// </summary>
    [SerializeField]
    OptionBtnData gridOpt;
    /// <summary>
    /// Captainラベル表示切り替えボタン.
    /// </summary>
    [SerializeField]
    OptionBtnData captainLabel;
    /// <summary>
    /// その他人の情報.
    /// </summary>
    [SerializeField]
    OptionBtnData otherInfo;

    // Use this for initialization
    void Awake()
    {
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Runs both when Unity destroys the object and when Closed calls it directly, so ClearGroup
    /// can run twice.
    /// </summary>
    void OnDestroy()
    {
        UIManager.ClearGroup(Group);
    }

    /// <summary>
    /// MultiPlayOptionWinを開く.
    /// </summary>
    /// <param name="onClosed"></param>
    public static void Open(Action onClosed)
    {
        // If the panel cannot be created, Open returns without calling onClosed.
        var obj = UIManager.InstantiatePanel(PrefabPath, Group);

        if (null == obj)
        {
            return;
        }

        MultiOptionWin win = obj.GetComponent<MultiOptionWin>();

        win.Init(onClosed);
    }

    /// <summary>
    /// 初期化.
    /// </summary>
    /// <param name="onClosed"></param>
    private void Init(Action onClosed)
    {
        // Stored for Closed.
        this.onClosedAction = onClosed;

        //MiniMap Enable
        miniMapOpt.on.value = MultiOptionContex.EnableMiniMap;
        // Exactly one toggle of each pair starts on, matching the current setting.
        miniMapOpt.off.value = !MultiOptionContex.EnableMiniMap;
        //on button
        EventDelegate.Set(miniMapOpt.on.onChange, () =>
        {
            // onChange fires when a toggle turns on and when it turns off, so the value check
            // keeps only the turn-on.
            if (miniMapOpt.on.value)
            {
                MultiOptionContex.EnableMiniMap = true;
            }
        });
        //off button
        EventDelegate.Set(miniMapOpt.off.onChange, () =>
        {
            if (miniMapOpt.off.value)
            {
                MultiOptionContex.EnableMiniMap = false;
            }
        });

        //Grid Enable
        gridOpt.on.value = MultiOptionContex.EnabelGrid;
        // Grid uses the same pattern as the MiniMap pair.
        gridOpt.off.value = !MultiOptionContex.EnabelGrid;
        //on button
        EventDelegate.Set(gridOpt.on.onChange, () =>
        {
            if (gridOpt.on.value)
            {
                MultiOptionContex.EnabelGrid = true;
            }
        });
        //off button
        EventDelegate.Set(gridOpt.off.onChange, () =>
        {
            if (gridOpt.off.value)
            {
                MultiOptionContex.EnabelGrid = false;
            }
        });

        //Captain Label Enable.
        captainLabel.on.value = MultiOptionContex.EnabelCaptainLabel;
        // The Captain label pair uses the same pattern.
        captainLabel.off.value = !MultiOptionContex.EnabelCaptainLabel;
        //on button
        EventDelegate.Set(captainLabel.on.onChange, () =>
        {
            if (captainLabel.on.value)
            {
                MultiOptionContex.EnabelCaptainLabel = true;
            }
        });
        //off button
        EventDelegate.Set(captainLabel.off.onChange, () =>
        {
            if (captainLabel.off.value)
            {
                MultiOptionContex.EnabelCaptainLabel = false;
            }
        });

        //Other Info.
        otherInfo.on.value = MultiOptionContex.EnabelOtherInfo;
        // The other-info pair uses the same pattern.
        otherInfo.off.value = !MultiOptionContex.EnabelOtherInfo;
        //on button
        EventDelegate.Set(otherInfo.on.onChange, () =>
        {
            if (otherInfo.on.value)
            {
                MultiOptionContex.EnabelOtherInfo = true;
            }
        });
        //off button
        EventDelegate.Set(otherInfo.off.onChange, () =>
        {
            if (otherInfo.off.value)
            {
                MultiOptionContex.EnabelOtherInfo = false;
            }
        });

        // Hooked before Open, so closing always reaches Closed.
        winBase.ClosedDelegate = Closed;

        winBase.Open();
    }

    /// <summary>
    /// The callback runs before the group is cleared.
    /// </summary>
    private void Closed(WindowBase win)
    {
        if (this.onClosedAction != null)
        {
            this.onClosedAction();
        }
        // This direct call clears the UI group; it does not destroy the component by itself.
        this.OnDestroy();
    }
}
