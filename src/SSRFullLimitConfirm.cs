/*
 * Opens a confirmation dialog from a fixed prefab, passing the message and center button label to
 * SimpleDialog's Open helper and then filling its own caption and sub-message labels. Both button
 * delegates play the OK sound, and the window-open sound plays once the dialog exists. A null
 * caption falls back to the localized default dialog title.
 */
using System;
using UnityEngine;

public class SSRFullLimitConfirm : SimpleDialog
{
    public const string Group = "ssr_full_limit_confirm";

    /// <summary>
    /// OpenWin repeats this path as a literal, so the two must be changed together.
    /// </summary>
    public const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/Unit/UnitSynthesize/SynResult/Prefab/panel_syn_pop_limit_relief.prefab";

    [SerializeField]
    private UILabel txtCaption;

    [SerializeField]
    private UILabel txtSubMessage;

    public static SSRFullLimitConfirm OpenWin(string caption, string message, string subMessage, string labelCenter, Action onClosed = null, bool ignoreBackKey = false)
    {
        SSRFullLimitConfirm sSRFullLimitConfirm = Open("Assets/Design/MenuUI/MenuFlow/Unit/UnitSynthesize/SynResult/Prefab/panel_syn_pop_limit_relief.prefab", PanelType.Main, message, null, onClosed, delegate
        {
            SeManager.PlaySE(SECommonDef.BUTTON_OK);
        }, delegate
        {
            SeManager.PlaySE(SECommonDef.BUTTON_OK);
        }, labelCenter).GetComponent<SSRFullLimitConfirm>();
        SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
        sSRFullLimitConfirm.txtCaption.text = ((caption == null) ? Localization.Get("COMMON_DIALOG_DEFAULT_TITLE") : caption);
        sSRFullLimitConfirm.txtSubMessage.text = subMessage;
        return sSRFullLimitConfirm;
    }
}
