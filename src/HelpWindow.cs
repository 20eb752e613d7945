/*
 * Opens a help dialog from a help type, a localization key or ready text, and refreshes the
 * dialog's scroll bars once its text is set. A help type resolves to a message key, the key is
 * localized, and the text goes to the shared OK-dialog builder with the close callback. An empty
 * key opens nothing, runs the callback at once and returns false.
 */
using System;
using UnityEngine;

public partial class HelpWindow : CommonDialog
{
    private const string HelpWindowPrefab = "Assets/Resources/Prefabs/System/common_dialog_help.prefab";
    private const string GroupName = "help_window";

    [SerializeField] private UILabel txtHelp;
    [SerializeField] private UIScrollView scrollPanel;

    private string Text
    {
        set
        {
            this.txtHelp.text = value;
            this.scrollPanel.UpdateScrollbars();
        }
    }

    public static bool OpenHelpWindow_HelpType(int helpType, System.Action closeAtion = null)
    {
        var baseData = DataContext.GetHelpBaseData(helpType);
        // A missing help entry becomes an empty key, so OpenHelpWindow_HelpKey opens nothing and
        // returns false.
        var keyHelp = (baseData != null) ? baseData.message : string.Empty;

        return OpenHelpWindow_HelpKey(keyHelp, closeAtion);
    }

    public static bool OpenHelpWindow_HelpKey(string keyHelpText, System.Action closeAtion = null)
    {
        if (!string.IsNullOrEmpty(keyHelpText))
        {
            OpenHelpWindow(Localization.Get(keyHelpText), closeAtion);
            return true;
        }

        if (closeAtion != null)
        {
            closeAtion();
        }
        return false;
    }

    public static void OpenHelpWindow(string helpMessage, System.Action closeAtion = null)
    {
        var go = ShowOKDialogBase(HelpWindowPrefab, Localization.Get("HELP_WINDOW_TITLE"), helpMessage, onClosed: closeAtion);
        var help = go.GetComponent<HelpWindow>();

        if (help)
        {
            help.scrollPanel.UpdateScrollbars();
        }
    }
}
