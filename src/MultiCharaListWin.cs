/*
 * Fetches a list of multiplayer members from the server and shows it in a scrolling dialog. Open
 * calls Connected, which sends a GameMultiMemberRequest for -1 when seniki_id is 0, or a
 * GameMultiMemberInfoRequest for the given seniki_id otherwise. On success a dialog is created and
 * Init stores a copy of the list, fills the count label and hooks winBase. Opening the window runs
 * LoadList and closing it runs Destory. On failure no window is created and the close callback
 * runs at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// マルチメンバー一覧表示.
/// </summary>
public class MultiCharaListWin : MonoBehaviour
{
    /// <summary>
    /// プレハブへのパス.
    /// </summary>
    public const string PrefabPath = "Assets/Design/FieldMap/UI/Prefab/Common/panel_multi_chara_order.prefab";
    /// <summary>
    /// グループ名.
    /// </summary>
    public const string Group = "multi_chara_order_win";

    /// <summary>
    /// プレイヤーリスト.
    /// </summary>
    private List<SSvFriendList> playerList;

    /// <summary>
    /// 仲間一覧通信中.
    /// </summary>
    public static bool isConnecting = false;

    /// <summary>
    /// winBase opens and closes the dialog, panel recycles one row per member, and numLabel shows
    /// the member count.
    /// </summary>
    [SerializeField] private WindowBase winBase;
    [SerializeField] private NGUIScrollPanel panel;
    [SerializeField] private UILabel numLabel;

    /// <summary>
    /// 閉じた時のデリゲート.
    /// </summary>
    private Action closeDeleate = null;

    /// <summary>
    /// 通信クエリ.
    /// </summary>
    public class CharaListWinConnect : ConnectBase
    {
        /// <summary>
        /// 仲間一覧を取得する.
        /// </summary>
        /// <param name="onFinish"></param>
        public void RequestCharaList(Action<bool, GameMultiMemberResponse> onFinish)
        {
            // Only the request id -1 is used; the response is null on failure, and the as-cast
            // gives null on a different type.
            this.Request(GameMultiMemberRequest.Create(-1), (success, res) =>
            {
                GameMultiMemberResponse response = null;
                if (success)
                {
                    response = res as GameMultiMemberResponse;
                }

                if (onFinish != null)
                {
                    onFinish(success, response);
                }
            }, true);
        }
        /// <summary>
        /// 仲間一覧を取得する.
        /// </summary>
        /// <param name="onFinish"></param>
        public void RequestRoomCharaList(long seniki_id, Action<bool, GameMultiMemberInfoResponse> onFinish)
        {
            // Same pattern as RequestCharaList, but the request is built from seniki_id.
            this.Request(GameMultiMemberInfoRequest.Create(seniki_id), (success, res) =>
            {
                GameMultiMemberInfoResponse response = null;
                if (success)
                {
                    response = res as GameMultiMemberInfoResponse;
                }

                if (onFinish != null)
                {
                    onFinish(success, response);
                }
            }, true);
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 開く.
    /// </summary>
    public static void Open(Action closeDeleate, long seniki_id = 0)
    {
        // isConnecting is cleared again at the end of Connected, right after the request is issued
        // and not inside the response callback.
        isConnecting = true;
        Connected(closeDeleate, seniki_id);
    }

    /// <summary>
    /// サーバーに接続する.
    /// </summary>
    private static void Connected(Action closeDeleate, long seniki_id)
    {
        // A new connection object is made for each open.
        var connect = new CharaListWinConnect();

        //本人のメンバー情報取得
        if (seniki_id == 0)
        {
            connect.RequestCharaList((bool success, GameMultiMemberResponse response) =>
            {
                if (success)
                {
                    // The dialog is created only after a successful response, so a failed request
                    // leaves no window.
                    var win = UIManager.InstantiateDialog(MultiCharaListWin.PrefabPath, MultiCharaListWin.Group).GetComponent<MultiCharaListWin>();
                    win.Init(response, closeDeleate);
                }
                else
                {
                    // On failure the close callback stands in for closing the window, so the
                    // caller still gets notified.
                    if (closeDeleate != null)
                    {
                        closeDeleate();
                    }
                }
            });
        }
        //仲間未契約者のメンバー情報取得
        else
        {
            // The member-info path for a nonzero seniki_id differs from the other path only in the
            // request and response types.
            connect.RequestRoomCharaList(seniki_id, (bool success, GameMultiMemberInfoResponse response) =>
            {
                if (success)
                {
                    var win = UIManager.InstantiateDialog(MultiCharaListWin.PrefabPath, MultiCharaListWin.Group).GetComponent<MultiCharaListWin>();
                    win.Init(response, closeDeleate);
                }
                else
                {
                    if (closeDeleate != null)
                    {
                        closeDeleate();
                    }
                }
            });
        }
        // Runs once both branches have issued their request.
        isConnecting = false;
    }

    /// <summary>
    /// 初期化.
    /// </summary>
    /// <param name="response"></param>
    /// <param name="closeDeleate"></param>
    private void Init(GameMultiMemberResponse response, Action closeDeleate)
    {
        // Stored so that Destory can call it when the window closes.
        this.closeDeleate = closeDeleate;

        int num = 0;
        // The count is 0 for a null or empty list; for example, 3 entries with m_num 4 give the
        // label 3 and 4.
        if (response.list != null && response.list.Length > 0)
        {
            num = response.list.Length;
        }
        numLabel.text = string.Format(Localization.Get("MULTI_OPTION_ROOM_PLAYER_NUM"), num, response.m_num);

        // Copied into a non-null list, so LoadList can use Count even when the server list is
        // null.
        this.playerList = response.list != null ? new List<SSvFriendList>(response.list) : new List<SSvFriendList>();

        // The list is loaded once the window has opened, and the group is cleared once it has
        // closed.
        winBase.OpenedDelegate = LoadList;
        winBase.ClosedDelegate = Destory;
        winBase.Open();
    }
    /// <summary>
    /// 初期化.
    /// </summary>
    /// <param name="response"></param>
    /// <param name="closeDeleate"></param>
    private void Init(GameMultiMemberInfoResponse response, Action closeDeleate)
    {
        this.closeDeleate = closeDeleate;

        int num = 0;
        if (response.list != null && response.list.Length > 0)
        {
            num = response.list.Length;
        }
        numLabel.text = string.Format(Localization.Get("MULTI_OPTION_ROOM_PLAYER_NUM"), num, response.m_num);

        this.playerList = response.list != null ? new List<SSvFriendList>(response.list) : new List<SSvFriendList>();

        winBase.OpenedDelegate = LoadList;
        winBase.ClosedDelegate = Destory;
        winBase.Open();
    }

    /// <summary>
    /// リストの生成.
    /// </summary>
    /// <param name="win"></param>
    private void LoadList(WindowBase win)
    {
        // The scroll panel reuses row objects and calls this delegate to fill a row with the entry
        // at index next.
        panel.ReplaceDelegate = (int prev, int next, GameObject obj) =>
        {
            var view = obj.GetComponent<FriendContainerView>();
            SSvFriendList data = playerList[next];

            FriendContainerView.ShowType show = FriendContainerView.ShowType.GUEST_PLAYERDATA;
            // The user's own entry is checked first and uses the friend style; after that guild
            // membership comes before friendship, and every other entry is shown as a guest.
            if (PlayerContext.userID == data.user_id)
            {
                show = FriendContainerView.ShowType.FRIEND_PLAYERDATA;
            }
            else if (data.is_g_member != 0)
            {
                show = FriendContainerView.ShowType.GUILD_PLAYERDATA;
            }
            else if (data.is_friend != 0)
            {
                show = FriendContainerView.ShowType.FRIEND_PLAYERDATA;
            }

            view.SetInfo(data, show, false);
        };
        // Old rows are cleared first, then one row is requested for each member.
        this.panel.ClearItem();
        this.panel.StartLoad(this.playerList.Count);
    }

    /// <summary>
    /// 破棄する.
    /// </summary>
    /// <param name="win"></param>
    private void Destory(WindowBase win)
    {
        // The caller's callback runs before the group is cleared.
        if (closeDeleate != null)
        {
            closeDeleate();
        }
        UIManager.ClearGroup(MultiCharaListWin.Group);
    }

}
