/*
 * Shows a bonus window. The name overload fills the title and explanation, and the list overload
 * writes one title per entry, then opens the window. ClosedDelegate forwards to the WindowBase
 * found in Awake, so it works only after Awake.
 */
using UnityEngine;

public class DefeatBonusDialog : MonoBehaviour
{
    [SerializeField] private UILabel title;
    [SerializeField] private UILabel explain;
    [SerializeField] private UILabel contents;

    WindowBase win;

    public System.Action<WindowBase> ClosedDelegate
    {
        get { return win.ClosedDelegate; }
        set { win.ClosedDelegate = value; }
    }

    void Awake()
    {
        win = GetComponentInChildren<WindowBase>();
    }

    public void SetData(string name)
    {
        title.text = Localization.Get("DEFEAT_BONUS_TITLE");
		explain.text = string.Format(Localization.Get("DEFEAT_BONUS_EXPLAIN_FORMAT"), name);
    }

    public void SetData(SSvGekitaiEntryBonusTitle[] title_list)
    {
        contents.text = string.Empty;
        foreach (SSvGekitaiEntryBonusTitle title in title_list)
        {
            // Entries with title id 0 are skipped. Each other title is drawn in yellow, then the
            // colour is reset to white and a blank line follows.
            if (title.title_id == 0)
            {
                continue;
            }
            SSvMessageTitleBaseData data = DataContext.GetTitleBaseData(title.title_id, false);
            contents.text += string.Format("[ffff00]{0}\n[ffffff]", data.title);
            contents.text += "\n";
        }
		UIScrollView v = GetComponentInChildren<UIScrollView>();
        v.UpdateScrollbars(true);
		
        win.Open(SECommonDef.NONE, true);
    }
}
