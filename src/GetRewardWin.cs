/*
 * Shows a popup for a single reward. OpenWin instantiates the panel under the Group name, keeps it
 * in the static m_instance and fills the labels and texture through Init. It then wires the window
 * so that opening spawns an effect panel in the same group and closing clears that group. The
 * caller's onClosed runs from OnDestroy, and the static Close clears the group and the stored
 * instance.
 */
#region 使用名前空間
using UnityEngine;
#endregion

/// <summary>
/// ゲットダイアログ
/// </summary>
public class GetRewardWin : MonoBehaviour
{
    #region 定数
    // ブロック名（このクラスでTextureを生成したので同一名でここで破棄）
    private const string Group               = "reward_get_item";
    // プレハブパス
    private const string PrefabPath          = "Assets/Resources/Prefabs/Common/Obtain/panel_get_reward.prefab";
    // エフェクトプレハブパス
    private const string EffectPrefabPath    = "Assets/Resources/Prefabs/Common/PopEffect/panel_open_window_effect.prefab";
    #endregion

    #region オープン時パラメータ
    /// <summary>
    /// Set from Init and invoked when this component is destroyed; it may be null.
    /// </summary>
    public System.Action onClosed;
    #endregion

    #region オブジェクト
    [SerializeField]
    private UITexture rewardTex;
    [SerializeField]
    private UILabel rewardName;
    [SerializeField]
    private UILabel rewardNum;

    [SerializeField]
    private UILabel titleLabel;
    [SerializeField]
    private UILabel messageLabel;
    [SerializeField]
    private UILabel messageLabel2;
    [SerializeField]
    private UILabel buttonLabel;

    [SerializeField]
    private WindowBase winBase;
    #endregion

    #region オープン時変数
    static private GetRewardWin m_instance;
    #endregion

    #region プロパティ
    public static GetRewardWin Instance
    {
        get { return m_instance; }
    }
    #endregion

    /// <summary>
    /// 破棄
    /// </summary>
    void OnDestroy()
    {
        // Runs when Unity destroys this component rather than on a button press, so it fires
        // however the window is removed.
        if(onClosed != null)
        {
            onClosed();
        }
    }
    #region staticメソッド

    /// <summary>
    /// Win呼び出し
    /// </summary>
    /// <param name="prizeType">プライズ種別</param>
    /// <param name="prizeId">アイテムID</param>
    /// <param name="prizeNum">個数</param>
    /// <param name="title">タイトル</param>
    /// <param name="message">メッセージ</param>
    /// <param name="centerLabel">ボタン文言</param>
    public static void OpenWin(
        int prizeType,
        int prizeId,
        int prizeNum,
        string title,
        string message,
        string centerLabel,
        System.Action onClosed,
        string message2 = null)
    {
        //ダイアログを生成する。
        GameObject obj = UIManager.InstantiatePanel(PrefabPath, Group);
        // The prefab must carry GetRewardWin on its root, and Init runs before Open so the labels
        // are filled before the window appears.
        GetRewardWin win = obj.GetComponent<GetRewardWin>();

        //インスタンスに代入
        m_instance = win;

        //対象のダイアログのInit関数を呼ぶ。
        win.Init(
            prizeType,
            prizeId,
            prizeNum,
            title,
            message,
            centerLabel, 
            onClosed,
            message2
        );

        //開いている時に動的生成でエフェクトを行う
        win.winBase.OpenedDelegate = (WindowBase winBase) =>
        {
            // The effect panel is created under the same Group, so clearing that group on close
            // takes it away together with the dialog.
            UIManager.InstantiatePanel(EffectPrefabPath, Group);
        };

        //閉じている時に今開いているダイアログを削除する
        win.winBase.ClosedDelegate = (WindowBase winBase) =>
        {
            UIManager.ClearGroup(Group);
        };

        //ダイアログを開く。引数、アニメ終了時の処理は記述していないが、基本taisakuはしない。
        win.winBase.Open(SECommonDef.QUEST_OPEN, true);
    }


    /// <summary>
    /// 閉じる
    /// </summary>
    public static void Close()
    {
        // Returns early when no window is stored; m_instance is reset only here, because the
        // closed delegate clears the group but leaves it set.
        if(m_instance == null)
        {
            return;
        }

        m_instance = null;

        UIManager.ClearGroup(Group);
    }
    #endregion


    /// <summary>
    /// 初期化
    /// </summary>
    private void Init(
        int prizeType,
        int prizeId,
        int prizeNum,
        string title,
        string message,
        string centerLabel,
        System.Action onClosed,
        string message2)
    {
        this.onClosed       = onClosed;
        titleLabel.text     = title;
        messageLabel.text   = message;
        buttonLabel.text    = centerLabel;
        rewardName.text     = ItemContext.GetPrizeName(prizeType, prizeId, false);
        rewardNum.text      = prizeNum.ToString();
        messageLabel2.text  = message2;

        // Loads the reward image into rewardTex by prize type and id, the same call RewardIcon
        // uses.
        ItemContext.LoadTexture(rewardTex, prizeType, prizeId);
    }

}
