/*
 * Shows a small popup of another player's info at a field-map position. Show creates the panel
 * once under the MultiController view and calls Init on every call. Init destroys the previous
 * friend and team views, makes new ones from prefabs, places the panel 32 units below the given
 * position and fills both views. While inst is set, Update repositions the panel from the stored
 * field position every frame. Opening arms a background tap to close; closing resets draw order
 * and clears the UI group; destroy nulls inst and runs onClosed.
 */
using UnityEngine;
using System;

/// <summary>
/// 他プレイヤー簡易表示ウィンドウ
/// </summary>
public class MultiUserCaptainInfo : MonoBehaviour
{
    private const string PrefabPath = "Assets/Design/FieldMap/UI/Prefab/null_multi_player_stats.prefab";
    public const string Group = "multi_user_captain_info";

    private const string FriendContainerPrefabPath = "Assets/Resources/Prefabs/Common/friend_container.prefab";

    private const string TeamContainerPrefabPath = "Assets/Design/FieldMap/UI/Prefab/multi_info_team.prefab";

    private static MultiUserCaptainInfo inst = null;

    private Action onClosed;

    [SerializeField]
    private WindowBase winBase = null;

    [SerializeField]
    private GameObject friendContainerViewNode = null;

    [SerializeField]
    private GameObject teamContainerRoot = null;

    [SerializeField]
    private UIEventListener cancelTouch = null;

    private FriendContainerView friendContainerView = null;
    private MultiSimplePartyInfo party_info = null;

    /// <summary>
    /// The field position with the downward offset applied. It is converted to NGUI space every
    /// frame.
    /// </summary>
    private Vector3 pos = new Vector3();
    /// <summary>
    /// The chip coordinates of the unshifted position. Init sets draw order at this chip and
    /// OnClosedWindow resets it.
    /// </summary>
    private Vector2 chipPos = new Vector2();

    private SSvFriendList friend_data;

    private FriendContainerView.ShowType show_type = FriendContainerView.ShowType.GUEST_PLAYERDATA;

    public static MultiUserCaptainInfo Inst
    {
        get { return inst; }
    }
    //======================================================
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
        // Stops repositioning once OnDestroy has cleared inst.
        if (inst == null)
        {
            return;
        }

        this.UpdateUIPos();
    }

    void OnDestroy()
    {
        inst = null;

        if (this.onClosed != null)
        {
            this.onClosed();
        }
       
    }

    public static void Show(Vector3 pos, Action onClosed = null, FieldMapCaptain cap = null , SSvFriendList data = null  , SSvMultiSimpleParty partyData = null) 
    {

        if (MultiController.Inst == null)
        {
            return;
        }

        if (inst == null)
        {
            MultiUserCaptainInfo type = UIManager.InstantiatePanel(PrefabPath, MultiController.Inst.View.CommandTrans, Group).GetComponent<MultiUserCaptainInfo>();
            inst = type;
        }
        
        // Each call replaces the friend and team views under the same nodes.
        inst.Init(pos, onClosed, cap , data  , partyData);
    }

    private void Init(Vector3 pos, Action onClosed, FieldMapCaptain cap , SSvFriendList data , SSvMultiSimpleParty partyData)
    {
        if (this.friendContainerView != null)
        {
            GameObject.Destroy(this.friendContainerView.gameObject);
        }
        if (this.party_info != null)
        {
            GameObject.Destroy(this.party_info.gameObject);
        }

        GameObject origin = (ResourceLoader.Load(FriendContainerPrefabPath)) as GameObject;
        GameObject friend_obj = GameObject.Instantiate(origin);
        this.friendContainerView = friend_obj.GetComponent<FriendContainerView>();
        friend_obj.transform.SetParent(this.friendContainerViewNode.transform);
        TransformExtensions.ResetLocalTransform(friend_obj.transform);

        //パーティー
        GameObject seconderOrigin = (ResourceLoader.Load(TeamContainerPrefabPath)) as GameObject;
        GameObject team_info_obj = GameObject.Instantiate(seconderOrigin);
        team_info_obj.transform.SetParent(this.teamContainerRoot.transform);
        TransformExtensions.ResetLocalTransform(team_info_obj.transform);
        this.party_info = team_info_obj.GetComponent<MultiSimplePartyInfo>();

        // Scale is set to 0.8 on every Init, so repeated calls keep the same size.
        this.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);

        this.pos = pos;
        // For example, a y of 100 is stored as 68. chipPos below is computed from the original
        // parameter, not from this shifted copy.
        this.pos.y -= 32;
        this.onClosed = onClosed;
        this.UpdateUIPos();

        this.chipPos = FieldMapChip.WorldPosToChipPos(pos);

        if (cap != null)
        {
            // Draw order at the chip is updated only when a captain is given. OnClosedWindow makes
            // the same call with null whether or not a captain was given.
            FieldMapManager.Inst.OrderManager.UpdateDispOrder((int)this.chipPos.x, (int)this.chipPos.y, true, cap);
        }

        this.SetData(data , partyData);
        
        //背景黒押したらウィンドウ閉じて白カーソル消し
        this.winBase.OpenedDelegate = (WindowBase w) =>
        {
            this.cancelTouch.onClick = (x) =>
            {
                this.winBase.Close(SECommonDef.NONE, true);
            };
        };
        this.winBase.ClosedDelegate = OnClosedWindow;
        this.winBase.Open(SECommonDef.NONE, true);
    }

    private void OnClosedWindow(WindowBase w)
    {
        FieldMapManager.Inst.OrderManager.UpdateDispOrder((int)this.chipPos.x, (int)this.chipPos.y, true, null);
        UIManager.ClearGroup(Group);
    }

    //カーソルに位置合わせ
    private void UpdateUIPos()
    {
        this.transform.position = FieldMapChip.FieldPosToNguiPos(this.pos);
    }

    private void SetData(SSvFriendList data , SSvMultiSimpleParty partyData)
    {
        this.friend_data = data;

        // Checks run in order: own user, then guild member, then friend, then guest. The player's
        // own data uses the friend layout. data is read here, so it must not be null.
        if (PlayerContext.userID == data.user_id)
        {
            show_type = FriendContainerView.ShowType.FRIEND_PLAYERDATA;
        }
        else if (data.is_g_member != 0)
        {
            show_type = FriendContainerView.ShowType.GUILD_PLAYERDATA;
        }
        else if (data.is_friend != 0)
        {
            show_type = FriendContainerView.ShowType.FRIEND_PLAYERDATA;
        }
        else
        {
            show_type = FriendContainerView.ShowType.GUEST_PLAYERDATA;
        }

        this.friendContainerView.SetInfo(data, show_type, false, null, false, false, false, false);
        this.party_info.SetInfo(partyData);
    }

}
