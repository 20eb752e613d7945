/*
 * Shows a confirmation dialog listing card icons for omega skill acquisition or reinforcement.
 * Both public openers call closeDel and return null when cards is empty and closeDel is set.
 * Otherwise they build the dialog from a fixed prefab through ConfirmationWin, lock it, set the
 * title, and store a delegate that builds the icons with CreateCards once the dialog opens, then
 * call Open. The acquisition version centres OK and hides Cancel; the reinforce version keeps
 * both. CreateCards lays out a five-wide grid, enables scrolling past five cards and overlays a
 * frame on icons listed in the frame array.
 */
using UnityEngine;

/// <summary>
/// オメガスキル習得画面.
/// </summary>
public class GetOmegaSkillInfo : ConfirmDialog
{
    /// <summary>
    /// 売却をおこなったカードデータ.
    /// </summary>
    [SerializeField]
    private SSvCard[] sellCards;
    /// <summary>
    /// Parent transform that receives every instantiated card icon.
    /// </summary>
    [SerializeField]
    private Transform     trans;
    [SerializeField]
    private GameObject    iconPrefab;
    [SerializeField]
    private GameObject    partsPrefab;          //スキルアビ
    [SerializeField]
    private GameObject    pilotChipPrefab;      //パイロットチップ
    [SerializeField]
    private GameObject    vpartsPrefab;         //オメガSP用スキルアビ
    [SerializeField]
    private UIScrollView  scrollView;
    [SerializeField]
    private UIGrid        grid;
    [SerializeField]
    private UIScrollBar   scrollBar;
    /// <summary>
    /// Template cloned onto icons whose card is in the frame list; kept inactive outside
    /// CreateCards.
    /// </summary>
    [SerializeField]
    private GameObject    objFrameUnit;
    [SerializeField]
    private UILabel title;
    [SerializeField]
    private GameObject    btnOK;
    [SerializeField]
    private GameObject    btnCancel;

    /// <summary>
    /// オメガスキル習得専用の質問ダイアログを開きます.
    /// </summary>
    public static GetOmegaSkillInfo OpenComfirmWin(SSvCard[] cards, long[] ssChipGetUnit, System.Action openedDel = null, System.Action closeDel = null, System.Action closeButtonDel = null, System.Action okButtonDel = null, System.Action cancelButtonDel = null, DialogBase.Option opt = DialogBase.Option.None, bool useSSChipPrefab = false)
    {
        //売るカードが存在しない状態ならば、開かずにcloseDelを実行
        if(cards.Length == 0 && closeDel != null)
        {
            // With empty cards but no closeDel the dialog still opens, showing no icons.
            closeDel();
            return null;
        }

        //表示するテキスト
        string message = Localization.Get("GASHA_ANIM_DIALOG_INFO_OMEGA_SKILL_GET");
        string okButtonTitle = Localization.Get("GASHA_ANIM_DIALOG_BTN_OMEGA_SKILL_GET");
        // Empty because the cancel button is hidden below.
        string cancelButtonTitle = string.Empty;
        //生成
        GetOmegaSkillInfo sellDialog = ConfirmationWin(message, openedDel, closeDel, closeButtonDel, okButtonDel, cancelButtonDel, okButtonTitle, cancelButtonTitle, opt, useSSChipPrefab);
        sellDialog.Locked = true;

        sellDialog.title.text = Localization.Get("GASHA_ANIM_DIALOG_TITLE_OMEGA_SKILL_GET");

        Vector3 pos = sellDialog.btnOK.transform.localPosition;
        // Only x is reset to 0, centring the lone OK button while keeping its height and depth.
        sellDialog.btnOK.transform.localPosition = new Vector3(0f, pos.y, pos.z);
        sellDialog.btnCancel.SetActive(false);

        // Icon creation is deferred into a closure over cards and ssChipGetUnit, assigned before
        // Open so it is in place when the dialog opens.
        sellDialog.m_OpenedDelegate = new System.Action(delegate ()
        {
            sellDialog.CreateCards(cards, ssChipGetUnit);
        });

        sellDialog.Open();
        return sellDialog;
    }

    /// <summary>
    /// スキル強化専用の質問ダイアログを開きます.
    /// </summary>
    public static GetOmegaSkillInfo OpenReinforceWin(SSvCard[] cards, long[] ssChipGetUnit, System.Action openedDel = null, System.Action closeDel = null, System.Action closeButtonDel = null, System.Action okButtonDel = null, System.Action cancelButtonDel = null, DialogBase.Option opt = DialogBase.Option.None, bool useSSChipPrefab = false)
    {
        //売るカードが存在しない状態ならば、開かずにcloseDelを実行
        if(cards.Length == 0 && closeDel != null)
        {
            closeDel();
            return null;
        }

        //表示するテキスト
        string message = Localization.Get("GASHA_ANIM_DIALOG_INFO_OMEGA_SKILL_REINFORCE");
        string okButtonTitle = Localization.Get("GASHA_ANIM_DIALOG_BTN_OMEGA_SKILL_REINFORCE");
        string cancelButtonTitle = Localization.Get("GASHA_ANIM_DIALOG_CANCEL_OMEGA_SKILL_REINFORCE");
        //生成
        GetOmegaSkillInfo sellDialog = ConfirmationWin(message, openedDel, closeDel, closeButtonDel, okButtonDel, cancelButtonDel, okButtonTitle, cancelButtonTitle, opt, useSSChipPrefab);
        sellDialog.Locked = true;

        sellDialog.title.text = Localization.Get("GASHA_ANIM_DIALOG_TITLE_OMEGA_SKILL_REINFORCE");

        // Same deferral as the acquisition dialog, but both buttons stay visible here.
        sellDialog.m_OpenedDelegate = new System.Action(delegate ()
        {
            sellDialog.CreateCards(cards, ssChipGetUnit);
        });

        sellDialog.Open();
        return sellDialog;
    }

    private static GetOmegaSkillInfo ConfirmationWin(string message, System.Action openedDel = null, System.Action closeDel = null, System.Action closeButtonDel = null, System.Action okButtonDel = null, System.Action cancelButtonDel = null, string okText = "", string cancelText = "", DialogBase.Option opt = DialogBase.Option.None, bool useSSChipPrefab = false)
    {
        string path = "Assets/Design/MenuUI/MenuFlow/Unit/UnitCardList/Prefab/panel_get_omega.prefab";
        // The prefab's root is expected to carry GetOmegaSkillInfo; GetComponent returns null
        // otherwise and the callers would fail on the next access.
        GameObject obj = ConfirmDialog.Open(path, PanelType.Dialog, message, openedDel, closeDel, closeButtonDel, okButtonDel, cancelButtonDel, okText, cancelText, opt);

        GetOmegaSkillInfo fe = obj.GetComponent<GetOmegaSkillInfo>();
        return fe;
    }


    /// <summary>
    /// カードのICON生成.
    /// </summary>
    private void CreateCards(SSvCard[] cards, long[] frameUnits)
    {
        //unitアイコンとして表示
        grid.arrangement = UIGrid.Arrangement.Horizontal;
        grid.sorting = UIGrid.Sorting.Horizontal;
        // Five icons per row with 100-unit row height, starting from a fixed local position.
        grid.maxPerLine = 5;
        grid.cellHeight = 100f;
        grid.transform.localPosition = new Vector3(-200f, 65f, 00f);

        // Example: 6 cards exceed the 5 per line, so scrolling and the scroll bar are enabled; 5
        // or fewer disable both.
        if (cards.Length > grid.maxPerLine)
        {
            //スクロールビューを動作させる
            scrollView.enabled = true;
            scrollBar.gameObject.SetActive(true);
        }
        else
        {
            //スクロールさせなくする
            scrollView.enabled = false;
            scrollBar.gameObject.SetActive(false);
        }

        // The template is activated only while cloning, because Instantiate copies its active
        // state; it is deactivated again after the loop.
        if(objFrameUnit)
        {
            objFrameUnit.SetActive(true);
        }
        foreach (var card in cards)
        {
            GameObject iconObj = UIManager.InstantiateObj(iconPrefab, trans);
            NGUITools.SetLayer(iconObj, trans.gameObject.layer);
            // Icons are shrunk to three quarters so five fit on a row.
            iconObj.transform.localScale = Vector3.one * 0.75f;
            // Lets a drag that starts on an icon scroll the view.
            iconObj.AddComponent<UIDragScrollView>();

            IconBaseManager iconManager = iconObj.GetComponent<IconBaseManager>();
            iconManager.Setup(card, (System.Action<SSvCard, IconBaseManager>)null, false, (System.Action<long, int>)null, false, true, -1, (SSvInventoryPilotChip)null);

            // Matched by uniq_id; a null frame array means no icon gets a frame.
            if (frameUnits != null && System.Array.FindIndex(frameUnits, a => a == card.uniq_id) >= 0)
            {
                UIManager.InstantiateObj(objFrameUnit, iconObj.transform);
            }
        }
        if(objFrameUnit)
        {
            objFrameUnit.SetActive(false);
        }

        // The grid is laid out only after all children exist, then the scroll bars are refreshed
        // to the new content size.
        grid.Reposition();
        scrollView.UpdateScrollbars();
    }
}
