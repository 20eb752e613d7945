/*
 * Runs the chat client as a step-by-step state machine driven from Update, and exposes the message
 * list, room list and block list that chat views read. Setting Enable to true schedules Init,
 * which either runs the full handshake (GetKey, then ChatStart, then GetGroupRoomList) or, once
 * that has completed, jumps straight to GetMessage polling. Each step assigns the next one to
 * m_Proc, parks in an empty Wait* method while a request is in flight, and on failure clears
 * m_Proc and schedules a retry through the ChangeFuncTimer coroutine. m_OnDemandCommReady gates
 * the public room-list and room-join requests until ChatStart succeeds. Guild membership is
 * fetched alongside and decides which category and channel messages are sent to.
 */
using System.Collections;
using System.Collections.Generic;

public class ChatManager : SingletonBase<ChatManager>
{
	private const string CATEGORY_NORMAL = "wg";
	private const string CATEGORY_GUILD = "wa";

	public float m_CommIntervalMin = 1.0f;
	public float m_CommIntervalNormal = 20.0f;
	public float m_CommIntervalIdle = 60.0f;
	public float m_CommIntervalRetry = 60.0f;
	public float m_IdleThreshold = 60.0f;
	public int m_MessageCapacity = 100;
	
	private Procedure m_Proc;
	private ChatCommData m_Comm;
	private string m_SendCategory = CATEGORY_NORMAL;
	private int m_SendChannel = -1;
	private string m_SendMessage = string.Empty;
	private float m_LastAccessTime;
	private bool m_Enable;
	private bool m_OnDemandCommReady;
	private bool m_ForceGetMessage;

	private int m_AllianceID = -1;
	private bool m_WriteRestricted;
	private int m_CurrentJoinRoomCh = -1;
	
	private List<SSvChatList> m_MessageList;
	private List<UnfairReportItem> m_UnfairReportList;
	private List<SSvChatRoomList> m_GroupRoomList;
	private HashSet<SSvChatBlackList> m_BlackList;
	
	private HashSet<int> m_HideUsers;

	private int m_retryTimesChatStart;
	private const int MAX_RETRY_CHAT_START = 3;

    private bool isFlagOnceInitialized = false;

	private bool initGuild = true;
	private int guild_id = -1;
	private List<int> guild_mem_list = new List<int>();

	/// <summary>
	/// Enable should only change after Start has run, because the setter writes to m_Proc. Setting
	/// the same value again schedules nothing.
	/// </summary>
	public bool Enable
	{
		get { return m_Enable; }
		set
		{
			if(m_Enable != value)
			{
				if(value)
					m_Proc.Func = Init;
				else
					m_Proc.Func = Uninit;
			}
			m_Enable = value;
		}
	}
	/// <summary>
	/// True only after OnSingletonAwake has created the message list and while chat is enabled.
	/// </summary>
	public bool IsAvaliable { get { return Enable && m_MessageList != null; } }
	
	public List<SSvChatList> MessageList { get { return m_MessageList; } }
	public List<SSvChatRoomList> GroupRoomList { get { return m_GroupRoomList; } }
	public HashSet<SSvChatBlackList> BlackList { get { return m_BlackList; } }

	public int AllianceID { set { m_AllianceID = value; } }

	/// <summary>
	/// Idle once the gesture idle time reaches m_IdleThreshold seconds; polling then slows to
	/// m_CommIntervalIdle.
	/// </summary>
	private bool IsIdleMode { get {return (FingerGestures.Instance.IdleLength >= m_IdleThreshold); } }

	/// <summary>
	/// Priority order: a forced fetch uses 1.0s, idle uses 60s, a positive server-supplied interval
	/// comes next, and 20s is the fallback. For example, with no force, not idle and
	/// m_Comm.Interval = 5, the result is 5.
	/// </summary>
	private float CommInterval { get {
			return m_ForceGetMessage? m_CommIntervalMin
				: IsIdleMode? m_CommIntervalIdle
				: (m_Comm.Interval > 0)? m_Comm.Interval
				: m_CommIntervalNormal;
		} }

	public System.Action OnGroupRoomListInitialize { get; set; }	
	/// <summary>
	/// Writing is restricted only when CreateChatView received a nonzero limit, the alliance ID is
	/// nonzero, and it differs from the player's own guild_id.
	/// </summary>
	public bool WriteRestricted { get { return m_WriteRestricted && (m_AllianceID != 0) && guild_id != m_AllianceID; } }	
	public System.Action<bool> OnMessageUpdated { get; set; }
	public SSvChatList PrevMessage{ get; set; }
	public string ResponseMessage{ get{ return m_Comm.ResponseMessage; } }
	public bool IsRoomAlreadyFree { get { return m_Comm.IsRoomAlreadyFree; } } 
	public int AltJoinRoom { get { return m_Comm.AltJoinRoom; } }
	public string JoinErrorMessage{ get{ return m_Comm.JoinErrorMessage;} }
	public string JoinRoomName { get { return m_Comm.JoinRoomName; } }

	/// <summary>
	/// Clearing this flag also clears m_OnDemandCommReady, so room-list and join requests are
	/// refused until ChatStart succeeds again. While it is set, Init skips the handshake.
	/// </summary>
	public bool FlagOnceInitialized
    {
        get { return isFlagOnceInitialized;}
        set {
            if(!value) m_OnDemandCommReady = false;
            isFlagOnceInitialized = value;
        }
    }

    /// <summary>
    /// Reports channel 99 whenever a guild is known and the guild category is selected; otherwise
    /// it reports the last joined room channel.
    /// </summary>
    public int CurrentJoinRoomCh
    { get { return IsGuild () ? 99 : m_CurrentJoinRoomCh; } }


    /// <summary>
    /// m_Comm is created in OnSingletonAwake, so it already exists here. After a fatal error, a
    /// retry of Init is scheduled m_CommIntervalRetry seconds later, but only while chat is
    /// enabled.
    /// </summary>
    void Start(){
		
		m_Comm.FatalErrorDelegate += () => {
			m_ForceGetMessage = false;
			StopCoroutine("ChangeFuncTimer");
			if(Enable) {
				m_Proc.Func = null;
				StartCoroutine(ChangeFuncTimer(Init, m_CommIntervalRetry));
			}
		};

		m_Proc = new Procedure(null);
	}

	void Update()
	{
		m_Proc.Execute();
	}

	//-------------------------------------------------------
	// Control ChatView
	//-------------------------------------------------------
	public ChatViewControllMain CreateChatView(string group, ChatTopView view, int id = 0, int limit = 0)
	{
		// initGuild is set so the next Init refreshes the guild information.
		initGuild = true;
		int ch = m_CurrentJoinRoomCh;
		// An id of 0 means the player's own context, so any limit is ignored. A nonzero id forces
		// the guild channel 99, and the player's own guild id becomes 0 so IsOtherGuild is false.
		// For example, with guild_id 42 and id 42, m_AllianceID becomes 0 and the channel is 99.
		if (id == 0)
		{
			limit = 0;
		} else
		{
			ch = 99;
			if (id == guild_id)
			{
				id = 0;
			}
		}

		// 共有用コメント制御情報
		m_AllianceID = id;
		m_WriteRestricted = limit != 0;

		// 最後に選択した入室部屋のチャンネルを送信用に
		SetCategoryAndChannel(ch);

        // When the handshake has already completed, the connection is re-established after the
        // server's access wait.
        if (FlagOnceInitialized)
        {
            RequestConnect(true);
        }
		// 表示
		UIManager.BeginGroup(group);
		ChatViewControllMain controll = SceneManager.LoadAdditiveWithAttachCurrentScene(SceneManager.SceneList.ChatViewControllMain).GetComponent<ChatViewControllMain>();
		controll.Setup(view);
		controll.SetVisible(ChatViewControllMain.FlagChatEnable);
		UIManager.EndGroup();
		
		return controll;
	}
	
	/// <summary>
	/// With interval true, GetKey runs only after the chat server's accessWaitTime; with false, it
	/// is handed to m_Proc at once.
	/// </summary>
	public void RequestConnect(bool interval = true)
	{
		if(interval) StartCoroutine(ChangeFuncTimer(GetKey, ServerWebAccessControl.Instance(SERVER_TYPE.CHAT).accessWaitTime));
		else m_Proc.FuncExec = GetKey;
	}

    /// <summary>
    /// Forcing a fetch drops CommInterval to m_CommIntervalMin, so the next GetMessage poll runs
    /// within about a second.
    /// </summary>
    public bool RequestReload()
    {
        m_ForceGetMessage = true;
        return true;
    }

    public void SetCategoryAndChannel(int channel)
    {
        // Negative channels are ignored, which leaves the previous target unchanged. Channel 99
        // selects the guild category and every other channel selects the normal category.
        if (channel < 0) return;
        m_SendChannel = channel;
		m_SendCategory = (channel == 99)? CATEGORY_GUILD
										:CATEGORY_NORMAL;
    }

    /// <summary>
    /// Nothing is sent here. The message waits in m_SendMessage until the next accepted GetMessage
    /// request, which the forced flag brings forward.
    /// </summary>
    public void SubmitMessage(string msg, int channel)
    {
        SetCategoryAndChannel(channel);

		m_SendMessage = msg;
		m_ForceGetMessage = true;
	}

	public int GetIndex(long uid) { return m_MessageList.FindIndex(m => m.uid == uid); }

	/// <summary>
	/// Reports are queued once per uid, and a duplicate uid keeps the first callback. GetMessage
	/// sends them one at a time between polls.
	/// </summary>
	public void UnfairReport(long uid, System.Action<long> callback)
	{
		UnfairReportItem item = m_UnfairReportList.Find(i => i.uid == uid);
		if(item == null)
			m_UnfairReportList.Add(new UnfairReportItem{ uid = uid, callback = callback });
	}

	/// <summary>
	/// The user also goes into m_HideUsers, so later polls drop that user's messages. The loop runs
	/// backwards so removing entries does not skip the next one.
	/// </summary>
	public void HideUser(int user_id, long uid)
	{
		m_HideUsers.Add(user_id);
		UnfairReport(uid, null);

		for(int i = m_MessageList.Count - 1; i >= 0; --i)
		{
			SSvChatList m = m_MessageList[i];
			if(m.user_id == user_id)
				m_MessageList.Remove(m);
		}
		if(OnMessageUpdated != null)
			OnMessageUpdated(false);
	}

    /// <summary>
    /// Returns false without sending anything until ChatStart has succeeded. On failure the
    /// delegate still receives the previous room list.
    /// </summary>
    public bool RequestGroupRoomList(System.Action<bool, List<SSvChatRoomList>> delg)
	{
        if (!m_OnDemandCommReady) return false;

		return m_Comm.RequestGroupRoomList((success)=>{
			if(success) {
				m_GroupRoomList.Clear();
				foreach(SSvChatRoomList r in m_Comm.GroupRoomList) {
					m_GroupRoomList.Add(r);
				}
			}
            if (delg != null) delg(success, m_GroupRoomList);
		});
	}

    public bool RequestGroupRoomJoin(int channel, System.Action<bool> delg, System.Action<int> anotherRoomDelg,bool indicator = false)
	{
        if (!m_OnDemandCommReady) return false;

        // The alternate-room callback fires whenever the server reports the room as already free,
        // whether or not the join succeeded.
        return m_Comm.RequestGroupRoomJoin(channel, (success)=>{

            if (m_Comm.IsRoomAlreadyFree) {
                if (anotherRoomDelg != null) anotherRoomDelg(m_Comm.AltJoinRoom);
            }
            if (success)
            {
                // The remembered room channel is updated only while the player is not viewing
                // another guild, so it keeps pointing at the player's own room.
                if (!IsOtherGuild())
                {
                    m_CurrentJoinRoomCh = channel;
                }
                SetCategoryAndChannel(channel);
            }
            if (delg != null) delg(success);
        }, indicator);
	}

	protected override void OnSingletonAwake()
	{
		m_Comm = new ChatCommData();
		
		m_MessageList = new List<SSvChatList>();
		m_UnfairReportList = new List<UnfairReportItem>();
		m_GroupRoomList = new List<SSvChatRoomList>();
		m_BlackList = new HashSet<SSvChatBlackList>();
		m_HideUsers = new HashSet<int>();
		m_CurrentJoinRoomCh = -1;
    }
	protected override void OnSingletonDestroy()
	{
		StopAllCoroutines();
	}
	/// <summary>
	/// Callers set m_Proc.Func to null before starting this, so no step runs during the wait.
	/// </summary>
	private IEnumerator ChangeFuncTimer(System.Action func, float wait)
	{
		yield return new UnityEngine.WaitForSeconds(wait);
        m_Proc.Func = func;
	}

	private void Init()
	{
		// A first run resets the client and every list, then starts the handshake at GetKey. Later
		// runs resume polling directly.
		if(!FlagOnceInitialized) {
			m_OnDemandCommReady = false;
			m_Comm.Initialize();
			m_MessageList.Clear();
			m_UnfairReportList.Clear();
			m_GroupRoomList.Clear();
			m_BlackList.Clear();

			m_Proc.FuncExec = GetKey;

		} else {
			m_Proc.FuncExec = GetMessage;
        }

		if (initGuild) {
			InitGuildInfo();
		}
		
	}

	// ギルド情報
	// チャチャット内部でギルド情報取得
	public bool IsGuildInfoRequesting {get; set;}

	/// <summary>
	/// Passing a positive guild id together with a member list fills the guild data without a
	/// server request; otherwise the guild is fetched from the server.
	/// </summary>
	public void RequestGuildInfo(int _guild_id = -1, SSvGuildMemberProfileList[] _mem_list = null)
    {
        InitGuildInfo(_guild_id, _mem_list);
    }

    /// <summary>
    /// Leaving the guild resets the room, channel and category to the normal defaults and stores -1
    /// as the saved channel. Setting FlagOnceInitialized keeps the next Init from re-running the
    /// handshake.
    /// </summary>
    public void OnGuildLeave()
    {
        // ギルド会議室から脱退する
        m_AllianceID = -1;
        m_CurrentJoinRoomCh = -1;
        m_SendChannel = -1;
        m_SendCategory = CATEGORY_NORMAL;
        FlagOnceInitialized = true;
        SystemFunction.SaveLocalInt("CHAT_CHANNEL", -1);
    }

    public int GuildID
    {
        get{ return guild_id; }
    }

	private void InitGuildInfo(int _guild_id = -1, SSvGuildMemberProfileList[] _mem_list = null)
	{
		// The member list is kept sorted because IsGuildMember uses BinarySearch on it.
		guild_id = _guild_id;
		if (_guild_id > 0 && _mem_list != null) {
			for (int i = 0; i < _mem_list.Length; i++) {
				guild_mem_list.Add(_mem_list [i].user_id);
			}
			m_AllianceID = _guild_id;
			guild_mem_list.Sort();
			initGuild = false;
			IsGuildInfoRequesting = false;
			return;
        }
		
		// IsGuildInfoRequesting stays true until a success or error callback of the chained guild
		// request and member request clears it. initGuild is cleared only when the member list
		// arrives.
		IsGuildInfoRequesting = true;
		m_Comm.Request (GameGuildGetRequest.Create (), (success, resp) => {
			if (success && resp is GameGuildGetResponse) {
                GameGuildGetResponse o = resp as GameGuildGetResponse;
                if (o.guild_id > 0)
                {
                    guild_id = o.guild_id;
                    m_Comm.Request(GameGuildGetMemberProfileListRequest.Create(guild_id), (suc, res) => {
                        if (suc && res is GameGuildGetMemberProfileListResponse)
                        {
                            GameGuildGetMemberProfileListResponse ores = res as GameGuildGetMemberProfileListResponse;
                            guild_mem_list.Clear();
                            for (int i = 0; i < ores.mem_list.Length; i++)
                            {
                                guild_mem_list.Add(ores.mem_list[i].user_id);
                            }
                            guild_mem_list.Sort();
                            initGuild = false;
                        }
                        IsGuildInfoRequesting = false;
                    }, true, res => {
                        IsGuildInfoRequesting = false;
                        return true;
                    });
                }
                else
                {
                    IsGuildInfoRequesting = false;
                }
            }
            else
            {
				IsGuildInfoRequesting = false;
			}
		}, true, resp => {
			IsGuildInfoRequesting = false;
			return true;
		});
	}

	public bool IsGuildMember(int id)
	{
		return guild_mem_list.BinarySearch (id) >= 0;
	}

	/// <summary>
	/// A message in the guild category counts as guild chat only while the player is not viewing
	/// another guild.
	/// </summary>
	public bool IsGuild(SSvChatList chat)
	{
		return !IsOtherGuild() && chat.cat == CATEGORY_GUILD;
	}

	public bool IsGuild()
	{
		return guild_id > 0 && IsGuildCategory ();
	}

	public bool IsGuildCategory()
	{
		return m_SendCategory == CATEGORY_GUILD;
	}

	public bool IsOtherGuild()
	{
		return m_AllianceID != 0;
	}

	/// <summary>
	/// Entry clears FlagOnceInitialized, which also blocks on-demand requests until the handshake
	/// finishes. The callback moves to ChatStart on success, or retries GetKey after CommInterval
	/// on failure.
	/// </summary>
	private void GetKey()
	{
        FlagOnceInitialized = false;

		if(m_Comm.RequestEntry(m_AllianceID, (success)=>{
			if(success) {
				m_Proc.Func = ChatStart;
				m_retryTimesChatStart = 0;
			} else {
				m_Proc.Func = null;
				StartCoroutine(ChangeFuncTimer(GetKey, CommInterval));
			}
		})) {
			m_Proc.Func = WaitKeyComm;
        }
	}

	private void WaitKeyComm() { }

	/// <summary>
	/// Failures are counted across retries. For example, the first failure leads to a retry with a
	/// count of 1, the second to a retry with 2, and the third reaches 3 and stops. After that, a
	/// local error message with uid 0 and user_id -1 is shown and m_Proc is left empty.
	/// </summary>
	private void ChatStart()
	{
		if(m_Comm.RequestChatStart((success)=>{
			if(success) {
				m_BlackList.Clear();
				if(m_Comm.BlackList != null) {
					foreach(SSvChatBlackList u in m_Comm.BlackList) {
						m_BlackList.Add(u);
					}
				}
				m_OnDemandCommReady = true;
                m_Proc.Func = GetGroupRoomList;
			} else {
				m_Proc.Func = null;
				m_retryTimesChatStart++;
				if(m_retryTimesChatStart < MAX_RETRY_CHAT_START){
					StartCoroutine(ChangeFuncTimer(ChatStart, CommInterval));
				}else{
					FlagOnceInitialized = false;
					m_retryTimesChatStart = 0;
					SSvChatList chat = new SSvChatList ();
					chat.msg = Localization.Get("CHAT_ERROR_FAILED_CHAT_START_MESSAGE");
					chat.uid = 0;
					chat.user_id = -1;
					chat.user = Localization.Get("CHAT_ERROR_FAILED_CHAT_START_NAME");
					chat.msg_ts = TimeManager.CurrentTime;
					m_MessageList.Add(chat);
					if (OnMessageUpdated != null)
						OnMessageUpdated (false);
				}
			}
		})) {
            m_Proc.Func = WaitChatStart;
			// Recording the access time makes the first GetMessage poll wait a full CommInterval.
			m_LastAccessTime = UnityEngine.Time.time;
		}
	}

    private void WaitChatStart() { }

	private void GetGroupRoomList()
	{
        if (m_Comm.RequestGroupRoomList((success) => {
			if(success) {
				m_GroupRoomList.Clear();
				if(m_Comm.GroupRoomList != null) {
					foreach(SSvChatRoomList r in m_Comm.GroupRoomList) {
						m_GroupRoomList.Add(r);
					}
				}
				if (OnGroupRoomListInitialize != null) OnGroupRoomListInitialize();
				m_Proc.Func = GetMessage;
				// Marking the handshake complete lets later Init calls and CreateChatView resume
				// polling without another handshake.
				FlagOnceInitialized = true;	
			} else {
				m_Proc.Func = null;
			    StartCoroutine(ChangeFuncTimer(GetGroupRoomList, CommInterval));
			}
		})) {
            m_Proc.Func = WaitGroupRoomList;
        }
	}
	
	private void WaitGroupRoomList() { }

	/// <summary>
	/// Polling takes precedence over reports. A queued report is sent only while the poll interval
	/// has not yet elapsed.
	/// </summary>
	private void GetMessage()
	{
		if(UnityEngine.Time.time - m_LastAccessTime > CommInterval) {
			// The pending text is copied so the callback can tell whether this poll carried a
			// message, and that result is passed to OnMessageUpdated.
			string message = m_SendMessage;
			if(m_Comm.RequestChat(m_SendCategory, m_SendChannel, message, (success)=>{
                if (success) {
                    if (m_Comm.MessageList.Length > 0)
                    {
                        bool updated = false;
                        List<SSvChatList> targets = new List<SSvChatList>(m_Comm.MessageList);
                        // Only the newest m_MessageCapacity server messages are merged. For
                        // example, 150 returned with capacity 100 keeps items 50 to 149.
                        if (targets.Count > m_MessageCapacity)
                        {
                            targets = targets.GetRange(targets.Count - m_MessageCapacity, m_MessageCapacity);
                            updated = true;
                        }
                        foreach (SSvChatList msg in targets)
                        {
                            if (m_HideUsers.Contains(msg.user_id)) continue;
                            // Messages are deduplicated by uid, so a message already shown is not
                            // added again.
                            if (m_MessageList.Find(m => m.uid == msg.uid) == null)
                            {
                                m_MessageList.Add(msg);
                                updated = true;
                            }
                        }
                        // The oldest messages are trimmed from the front. For example, 80 held
                        // plus 50 new gives 130, so the first 30 are removed.
                        int overflow = m_MessageList.Count - m_MessageCapacity;
                        while (overflow > 0)
                        {
                            m_MessageList.RemoveAt(0);
                            --overflow;
                            updated = true;
                        }
                        if (updated && OnMessageUpdated != null) OnMessageUpdated(!string.IsNullOrEmpty(message));
                    }
                } else
                {
                    // A failed poll schedules a fresh GetKey after the access wait; polling
                    // continues until that delayed step replaces it.
                    RequestConnect(true);
                }
                if(m_OnDemandCommReady) m_Proc.Func = GetMessage;
			})) {
                m_Proc.Func = WaitMessageComm;
				// The send buffer and force flag are cleared only once the request is accepted, so
				// a refused request keeps the message for the next frame.
				m_LastAccessTime = UnityEngine.Time.time;
				m_ForceGetMessage = false;
				m_SendMessage = string.Empty;
			}
		} else if(m_UnfairReportList.Count > 0) {
			UnfairReportItem item = m_UnfairReportList[0];
			// Each report is removed only after it succeeds, so a failed report stays at the head
			// of the queue and is sent again.
			if(m_Comm.RequestUnfairReport(item.uid, (success)=>{
				if(success) {
					if(item.callback != null) item.callback(item.uid);
					m_UnfairReportList.Remove(item);
				}
				if(m_OnDemandCommReady) m_Proc.Func = GetMessage;
			})) {
                m_Proc.Func = WaitUnfairReportComm;
            }
		}
	}

	private void WaitMessageComm() { }
	private void WaitUnfairReportComm() {  }
	
	/// <summary>
	/// Stopping coroutines also cancels any pending retry scheduled through ChangeFuncTimer.
	/// </summary>
	private void Uninit()
	{
		m_ForceGetMessage = false;
        m_Proc.Func = null;
		StopAllCoroutines();
	}

    GuildChatUserInfoView viewUserInfo;
    /// <summary>
    /// A single panel is reused while it is open. OnClosed destroys it and clears the reference, so
    /// the next call creates a new one.
    /// </summary>
    public void OpenUserWindow(GameFriendInfoResponse userInfo, long uid, string group, System.Action onClosed)
    {
        if (viewUserInfo == null)
        {
            viewUserInfo = UIManager.InstantiatePanel("Assets/Design/MenuUI/MenuFlow/Chat/Prefab/panel_guild_chat_userDateil.prefab", group).GetComponent<GuildChatUserInfoView>();
        }
        viewUserInfo.SetEnable(true);
        viewUserInfo.SetUserInfo(userInfo);

        viewUserInfo.OnClickFriendRequest = () =>
        {
            OpenFriendRequestConfirmDialog(userInfo.user_id);
        };

        viewUserInfo.OnClickAddBlackList = () =>
        {
            OpenAddBlackListConfirmDialog(userInfo.user_id, uid);
        };

        viewUserInfo.OnClosed = () =>
        {
            if (onClosed != null) onClosed();
            UIManager.RemoveUIObject(viewUserInfo.gameObject);
            viewUserInfo = null;
        };
    }

    void OpenFriendRequestConfirmDialog(int userID)
    {
        // The user panel is disabled while the confirmation dialog is open; cancelling re-enables
        // it.
        viewUserInfo.SetEnable(false);
        CommonDialog.ShowYesNoDialog(
            Localization.Get("CHAT_OFFER_FRIEND_CONFIRM_TITLE"),
            Localization.Get("CHAT_OFFER_FRIEND_CONFIRM_MESSAGE"),
            Localization.Get("CHAT_OFFER_FRIEND_CONFIRM_BTN_LEFT"),
            Localization.Get("CHAT_OFFER_FRIEND_CONFIRM_BTN_RIGHT"),
            () =>
            {
                CommonDialog.ClosePeekDialog();
                viewUserInfo.SetEnable(true);
            },
            () =>
            {
                CommonDialog.ClosePeekDialog();
                // The panel closes once the friend-offer response arrives, whether or not the
                // request succeeded.
                m_Comm.Request(GameFriendOfferRequest.Create(new int[] { userID }), (success, response) =>
                {
                    viewUserInfo.SetEnable(true);
                    viewUserInfo.OnClosed();
                });
            },
            () =>
            {
            });
    }

    void OpenAddBlackListConfirmDialog(int userID, long uid)
    {
        viewUserInfo.SetEnable(false);
        CommonDialog.ShowYesNoDialog(
            Localization.Get("CHAT_USER_INFO_BLACK_COMFIRM_TITLE"),
            Localization.Get("CHAT_USER_INFO_BLACK_COMFIRM_MESSAGE"),
            Localization.Get("CHAT_USER_INFO_BLACK_COMFIRM_LEFT"),
            Localization.Get("CHAT_USER_INFO_BLACK_COMFIRM_RIGHT"),
            () =>
            {
                CommonDialog.ClosePeekDialog();
                viewUserInfo.SetEnable(true);
            },
            () =>
            {
                CommonDialog.ClosePeekDialog();
                // Blocking hides the user's existing and future messages and queues an unfair
                // report for the message uid.
                HideUser(userID, uid);

                viewUserInfo.SetEnable(true);
                viewUserInfo.OnClosed();
            },
            () =>
            {
            });
    }

	/// <summary>
	/// One queued report; callback may be null, as it is when HideUser queues the report.
	/// </summary>
	public class UnfairReportItem
	{
		public long uid;
		public System.Action<long> callback;
    }
}
