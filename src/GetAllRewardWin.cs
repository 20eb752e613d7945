/*
 * Shows a confirmation dialog that lists rewards from several prize bundles as icons. OpenDialog
 * creates the dialog through ConfirmationWin and the base class Open, then sets an opened delegate
 * that merges duplicate rewards in CreateParts and sets the title once the dialog exists.
 * CreateParts adds up the amounts for each reward and orders the rewards by a fixed type sequence.
 * It then adds one RewardIcon per reward under the grid parent, and turns on the scroll bar when
 * more than ten icons are shown.
 */
#region 使用名前空間
using UnityEngine;
using Heaven.Linq;
using System.Linq;
#endregion

/// <summary>
/// ゲットダイアログ
/// </summary>
public class GetAllRewardWin : ConfirmDialog
{
    #region 変数
    private const string Group = "reward_get_item";
    private const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Map/StatusMission/Prefab/panel_get_icon.prefab";

    private const float panelFullSize = 326;

    /// <summary>
    /// rewardIconPrefab is the template cloned once per reward in CreateParts, and rewardIconParent
    /// must carry the UIGrid that lays the clones out.
    /// </summary>
    [SerializeField]
    private GameObject rewardIconPrefab;
    [SerializeField]
    private Transform rewardIconParent;


    [SerializeField]
    private UILabel titleLabel;
    [SerializeField]
    private UILabel buttonLabel;
    [SerializeField]
    private UIScrollView scroll;
    #endregion

    #region オープン時変数
    static private GetAllRewardWin m_instance;
    #endregion

    #region スタティック関数
    /// <summary>
    /// ダイアログ表示。
    /// </summary>
    /// <param name="allPrizePacks">プライズパック一覧</param>
    /// <param name="title">タイトル</param>
    /// <param name="message">メッセージ</param>
    /// <param name="centerLabel">ボタン文言</param>
    /// <param name="OnClickOk">OK時の関数</param>
    /// <param name="onCanceled">キャンセル時の関数</param>
    /// <param name="message2">メッセージ2</param>
    static public void OpenDialog(
        SSvPrizepack[][] allPrizePacks,
        string title,
        string message,
        string centerLabel,
        System.Action OnClickOk,
        System.Action onCanceled,
        string message2 = null)
    {
        //ダイアログを生成する。
        GetAllRewardWin dialog = ConfirmationWin(
            message,
            allPrizePacks,
            null,
            null,
            null,
            OnClickOk,
            onCanceled,
            string.Empty,
            centerLabel,
            DialogBase.Option.None);

        //生成完了時(同Cloneがある場合は即時)
        dialog.m_OpenedDelegate = () =>
        {
            //パーツ生成
            dialog.CreateParts(allPrizePacks);

            //表示データ格納
            dialog.titleLabel.text = title;
        };

        //ダイアログを開く。引数、アニメ終了時の処理は記述していないが、基本taisakuはしない。
        dialog.Open();
    }
    /// <summary>
    /// 確認ダイアログの作成
    /// </summary>
    /// <param name="message">表示するメッセージ</param>
    /// <returns>ダイアログのスクリプト</returns>
    private static GetAllRewardWin ConfirmationWin(
        string message,
        SSvPrizepack[][] allPrizePacks,
        System.Action openedDel = null,
        System.Action closeDel = null,
        System.Action closeButtonDel = null,
        System.Action okButtonDel = null,
        System.Action cancelButtonDel = null,
        string okText = "",
        string cancelText = "",
        DialogBase.Option opt = DialogBase.Option.None,
        bool useSSChipPrefab = false
        )
    {
        //ダイアログのオブジェクトを作成
        GameObject obj = Open(PrefabPath,
                              PanelType.Dialog,
                              message,
                              openedDel,
                              closeDel,
							  cancelButtonDel,
                              okButtonDel,
                              cancelButtonDel,
                              okText,
                              cancelText,
                              opt);
        // Open returns the instantiated dialog object, and the component is taken from that object
        // itself, so the prefab must carry GetAllRewardWin on its root.
        GetAllRewardWin win = obj.GetComponent<GetAllRewardWin>();
        return win;
    }


    #endregion

    /// <summary>
    /// Runs from the opened delegate, so the icons are built only after the dialog object exists.
    /// </summary>
    private void CreateParts( SSvPrizepack[][] allPrizePacks)
    {
        // Flattens every bundle and groups the entries by p_type and p_id. The first entry of each
        // group supplies id, idx, name and p_type, and p_num is summed. For example, p_id 5 with
        // amounts 3 and 2 becomes one entry of 5.
        var q =
            from prizePack in allPrizePacks
            from p in prizePack
            group p by new { p.p_type, p.p_id } into gp
            select new SSvPrizepack
            {
                id = gp.ElementAt(0).id,
                idx = gp.ElementAt(0).idx,
                name = gp.ElementAt(0).name,
                p_id = gp.ElementAt(0).p_id,
                p_num = gp.Sum(s => s.p_num),
                p_type = gp.ElementAt(0).p_type
            };

        System.Collections.Generic.List<SSvPrizepack> firstList = q.ToList();

        // Reorders the merged rewards by p_type in the sequence 7, 1, 9, 3, 2, 6, 4, 5, 10, 8.
        // Where keeps the grouped order inside each type, and any p_type outside this list is
        // dropped and gets no icon; for example, merged types 1, 8, 7 come out as 7, 1, 8.
        firstList = firstList.Where(s => s.p_type == 7).ToList().
           Concat(firstList.Where(s => s.p_type == 1).ToList()).
           Concat(firstList.Where(s => s.p_type == 9).ToList()).
           Concat(firstList.Where(s => s.p_type == 3).ToList()).
           Concat(firstList.Where(s => s.p_type == 2).ToList()).
           Concat(firstList.Where(s => s.p_type == 6).ToList()).
           Concat(firstList.Where(s => s.p_type == 4).ToList()).
           Concat(firstList.Where(s => s.p_type == 5).ToList()).
           Concat(firstList.Where(s => s.p_type == 10).ToList()).
           Concat(firstList.Where(s => s.p_type == 8).ToList()).
           ToList();

        foreach (SSvPrizepack data in firstList)
        {
            // AddChild parents the clone under the grid, SetActive makes it visible even when the
            // template is inactive, and the texture is loaded straight onto the icon's own
            // UITexture.
            GameObject chipObj = NGUITools.AddChild(rewardIconParent.gameObject, rewardIconPrefab);
            chipObj.gameObject.SetActive(true);
            RewardIcon ri = chipObj.GetComponent<RewardIcon>();
            ItemContext.LoadTexture(ri.GetTexture(), data.p_type, data.p_id);
            // Shows the summed amount, so the merged 3 and 2 from the example above appear as ×5.
            ri.SetNumber(data.p_num);
        }

        // The grid is laid out once, after every icon has been added.
        rewardIconParent.GetComponent<UIGrid>().Reposition();

        // With more than ten rewards, for example eleven, the scroll bar is forced visible and the
        // view is moved back to its start; with ten or fewer the prefab's scroll settings are left
        // as they are.
        if (firstList.Count > 10)
        {
            scroll.showScrollBars = UIScrollView.ShowCondition.Always;
            scroll.verticalScrollBar.alpha = 1;
            scroll.ResetPosition();
        }
    }
}


/// <summary>
/// Plain data record for one reward; CreateParts treats entries with equal p_type and p_id as the
/// same reward and adds up their p_num.
/// </summary>
public class SSvPrizepack
{
    public int id;
    public int idx;
    public int p_type;
    public int p_id;
    public int p_num;
    public string name;
}
