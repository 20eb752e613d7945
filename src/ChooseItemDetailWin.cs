/*
 * Shows a dialog with one item's icon, name, detail text and owned count. OpenItemWin builds the
 * dialog from a fixed prefab through CommonDialog.ShowOKDialogBase, passing the item's detail text
 * as the message and one button label with its action. It then fills the serialized icon texture
 * and labels on the ChooseItemDetailWin component of the returned object.
 */
using UnityEngine;

/// <summary>
/// アイテム詳細ウィンドウ.
/// </summary>
public class ChooseItemDetailWin : CommonDialog
{
    /// <summary>
    /// ダイアログ名.
    /// </summary>
    private const string ItemDetialWinPath = "Assets/Design/MenuUI/MenuFlow/Unit/Belongings/Prefab/Item/panel_item_detail.prefab";
    /// <summary>
    /// アイテム画像.
    /// </summary>
    [SerializeField]
    protected UITexture itemTex;
    /// <summary>
    /// アイテム名テキスト.
    /// </summary>
    [SerializeField]
    protected UILabel itemName;
    /// <summary>
    /// 所持数テキスト.
    /// </summary>
    [SerializeField]
    protected UILabel itemNumber;
    /// <summary>
    /// 外部からアイテム詳細ダイアログを生成します.
    /// </summary>
    public static void OpenItemWin(int itemId, int number, string labelCenter, System.Action centerAction = null, System.Action closeAction = null, bool ignorebackKey = false)
    {
        string prefabPath = ChooseItemDetailWin.ItemDetialWinPath;
        string title = null;
        string message = ItemContext.GetItemDetial(itemId);

        // The title is null, and the prefab's root must carry a ChooseItemDetailWin component
        // because its fields are written straight after creation.
        ChooseItemDetailWin dlg = CommonDialog.ShowOKDialogBase(
            prefabPath, title, message, labelCenter, centerAction, null, null, null, null, closeAction, null, null, ignorebackKey, false).GetComponent<ChooseItemDetailWin>();

        TextureLoader.SetID(dlg.itemTex, TextureUtil.Path.ITEM_ICON, itemId);
        dlg.itemName.text = ItemContext.GetItemName(itemId);
        // Only negative counts blank the label: -1 leaves it empty, while 0 shows "0".
        dlg.itemNumber.text = number >= 0 ? number.ToString() : string.Empty;
    }
}
