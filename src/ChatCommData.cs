/*
 * Wraps the chat server API. Each Request method builds a request object and sends it through the
 * inherited Request call. When the reply arrives, it stores parts of the response in private
 * fields, which read-only properties expose, and then passes the success flag to the caller's
 * callback. RequestEntry has to complete before RequestChatStart, because the key it stores is
 * what the start request sends. Every request gets a non-fatal handler that only returns true and
 * a fatal handler that calls FatalErrorDelegate.
 */
using UnityEngine;

public class ChatCommData : ConnectBase
{	
	public string			AuthKey					{ get { return m_AuthKey; } }
	public SSvChatList[]	MessageList				{ get { return m_MessageList; } }
	public SSvChatRoomList[] GroupRoomList			{ get { return m_GroupRoomList; } }
	public bool				IsRoomAlreadyFree		{ get { return m_RoomAlreadyFree; } }
	public int				AltJoinRoom				{ get { return m_AltJoinRoom; } }
	public SSvChatBlackList[]	BlackList			{ get { return m_BlackList; } }
	public int				Interval					{ get { return m_Interval; } }
	public string			ResponseMessage		{ get { return m_ResponseMessage; } }
	public System.Action	FatalErrorDelegate	{ get; set; }
	public string			JoinErrorMessage	{ get { return m_JoinErrorMessage; } }
	public string			JoinRoomName		{ get; private set; }

	/// <summary>
	/// Filled by the RequestEntry reply. Until that reply arrives, RequestChatStart sends an empty
	/// string.
	/// </summary>
	private string					m_AuthKey = string.Empty;
	private SSvChatList[]			m_MessageList;
	private SSvChatRoomList[]	m_GroupRoomList;
	private bool					m_RoomAlreadyFree = false;
	private int						m_AltJoinRoom = -1;
	private SSvChatBlackList[]		m_BlackList;
	private int						m_Interval;
	private string					m_ResponseMessage;
	private string					m_JoinErrorMessage;

	void Start ()
	{
	}

	/// <summary>
	/// Resets the key, the lists and the interval only. The room-join fields, the join error and
	/// the response message keep their values.
	/// </summary>
	public void Initialize()
	{
		m_AuthKey = string.Empty;
		m_MessageList = null;
		m_GroupRoomList = null;
		m_BlackList = null;
		m_Interval = 0;
	}

	// 入室申請
	public bool RequestEntry(int id, System.Action<bool> delg)
	{
		var reqFunc = ChatChatEntryRequest.Create(id);
		
		bool sendReq = RequestComm(
			reqFunc,
			(success, response) =>
			{
				var res = response as ChatChatEntryResponse;
				// The caller's delg gets the same success flag that RequestComm passed in, and
				// only if delg is not null.
				m_AuthKey = res.key;

				if(delg != null)
					delg(success);
			},
			_ChatErrorDelegate("ChatEntry"),
			_ChatFatalErrorDelegate("ChatEntry")
		);

		return sendReq;
	}
	
	// チャット受付開始
	public bool RequestChatStart(System.Action<bool> delg)
	{
		var reqFunc = ChatChatStartRequest.Create(m_AuthKey);
		
		bool sendReq = RequestComm(
			reqFunc,
			(success, response) =>
			{
				var res = response as ChatChatStartResponse;
				m_BlackList = res.black_list;

				if(delg != null)
					delg(success);
			},
			_ChatErrorDelegate("ChatStart"),
			_ChatFatalErrorDelegate("ChatStart")
		);
		
		return sendReq;
	}
	
	// 普通のチャット
	public bool RequestChat(string category, int channel, string message, System.Action<bool> delg)
	{
		// The factory takes message before channel, which is the reverse of this method's
		// parameter order.
		var reqFunc = ChatChatRequest.Create(category, message, channel);
		
		bool sendReq = RequestComm(
			reqFunc,
			(success, response) =>
			{
				var res = response as ChatChatResponse;
				// Each reply replaces the whole message list and the interval instead of merging
				// with the earlier ones.
				m_MessageList = res.chat;
				m_Interval = res.interval;

				if(delg != null)
					delg(success);
			},
			_ChatErrorDelegate("Chat"),
			_ChatFatalErrorDelegate("Chat")
		);

		return sendReq;
	}

	// 不快報告
	public bool RequestUnfairReport(long uid, System.Action<bool> delg)
	{
		var reqFunc = ChatChatUnfairReportRequest.Create(uid);

		bool sendReq = RequestComm(
			reqFunc,
			(success, response) =>
			{
				if(delg != null)
					delg(success);
			},
			_ChatErrorDelegate("ChatUnfairReport"),
			_ChatFatalErrorDelegate("ChatUnfairReport")
		);
		
		return sendReq;
	}
	

	
	//-------------------------------------------
	// グループチャット
	//-------------------------------------------
	
	// グループルーム一覧取得リクエスト
	public bool RequestGroupRoomList(System.Action<bool> delg)
	{
		var			reqFunc = ChatChatGroupRoomListRequest.Create();
		
		bool		sendReq = RequestComm(
			reqFunc,
			(success, response) =>
			{
				var res = response as ChatChatGroupRoomListResponse;
				m_GroupRoomList = res.list;
				
				if(delg != null)
					delg(success);
			},
			_ChatErrorDelegate("ChatGroupRoomList"),
			_ChatFatalErrorDelegate("ChatGroupRoomList")
		);
		
		return sendReq;
	}


	//「指定したチャンネルのグループルームに入室」
	public bool RequestGroupRoomJoin(int channel, System.Action<bool> delg, bool indicator = false)
	{
		var			reqFunc = ChatChatGroupRoomJoinRequest.Create(channel, string.Empty);
		
		bool		sendReq = RequestComm(
			reqFunc,
			(success, response) =>
			{
				#pragma warning disable 0219
				var res = response as ChatChatGroupRoomJoinResponse;

				m_RoomAlreadyFree = false;
				// The join error is cleared before the exception check, so an error message from
				// an earlier join does not carry over to this one.
				m_JoinErrorMessage = string.Empty;

				if(response.exception != null)
				{
					m_JoinErrorMessage = response.exception.Message;				
				}

				JoinRoomName = res.room_name;

				if(delg != null)
					delg(success);
			},
			_ChatErrorDelegate("ChatGroupRoomJoin"),
			_ChatFatalErrorDelegate("ChatGroupRoomJoin"),
			indicator
		);
		
		return sendReq;
	}

	// HTTPリクエストを送る
	private bool RequestComm(ServerWebRequestFunctions reqFunc, System.Action<bool, ServerWebResponse> procDelg, ServerWebAccessManager.ErrorMessageHandler errmsgHandler = null, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal = null, bool indicator = false)
	{
		// The inherited Request takes the indicator flag before the two error handlers, which is a
		// different order from this method's parameters.
		var sendReq = Request(reqFunc, procDelg, indicator, errmsgHandler, errmsgHandlerFatal);;

		// The response message is cleared only when the request was accepted for sending.
		if(sendReq == true)
		{
			m_ResponseMessage = string.Empty;
		}
		
		return sendReq;
	}

	private ServerWebAccessManager.ErrorMessageHandler _ChatErrorDelegate(string name)
	{
		// This handler ignores the response and always returns true.
		return new ServerWebAccessManager.ErrorMessageHandler(
			response =>
			{
				return true;
			}
		);
	}
	
	private ServerWebAccessManager.ErrorMessageHandler _ChatFatalErrorDelegate(string name)
	{
		return new ServerWebAccessManager.ErrorMessageHandler(
			response =>
			{
				// The property is read when the handler fires, not when it is built, so a
				// FatalErrorDelegate assigned after the request was sent still gets called.
				if(FatalErrorDelegate != null)
				{
					FatalErrorDelegate();
				}

				return true;
			}
		);
	}
}
