/*
 * Opens the window that shows a traded part the player has obtained. It instantiates the panel and
 * stores the close callback. It draws the part's details and clears the equip marker on the part
 * view. If the window component or its view is missing, the panel is destroyed at once.
 */
using UnityEngine;

// 報酬系のウィンドウはもれなくスクリプトをアタッチ
public class VPartsObtainWindow : VPartsDetailWindow
{
    /// <summary>
    /// プレハブパス
    /// </summary>
    private const string obtainWindowPath = "Assets/Design/MenuUI/MenuFlow/Unit/Trade/prefab/window_trade_vparts_obtain.prefab";

    /// <summary>
    /// 報酬ウィンドウの呼び出し（静的）
    /// </summary>
    /// <param name="vparts_data"></param>
    /// <param name="on_close"></param>
    public static void OpenObtainWindow(SSvInventoryArenaParts vparts_data, System.Action on_close)
    {
        GameObject prefab = UIManager.InstantiatePanel(obtainWindowPath);
        if (prefab != null)
        {
            VPartsObtainWindow window = prefab.GetComponent<VPartsObtainWindow>();
            // The close callback is set before the window and view are checked.
            window.m_OnWindowClose = on_close;
            if (window != null && window.view != null)
            {
                window.view.DrawVPartsInfo(vparts_data);

                VPartsItemView item_view = window.view.vpartsContainer;
                // Sets the equip state to NONE, so the obtained part shows no equip marker.
                item_view.StateEquip = VPartsItemView.EQUIP_STATE.NONE;
            }
            else
            {
                // DestroyImmediate removes the panel in this same frame instead of at the end of
                // the frame.
                GameObject.DestroyImmediate(prefab);
            }
        }
    }
}
