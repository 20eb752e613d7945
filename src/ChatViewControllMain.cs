/*
 * Singleton that ties the chat UI to ChatManager. Setup stores the top ticker and creates the main
 * chat window, and SetVisible registers or clears the manager callbacks and turns input on or off.
 * Button and message taps are recorded into fields by callbacks, and Proc_ChatWindow consumes them
 * each frame through m_proc: it opens the room picker, sends a message or requests a player's
 * profile. While a dialog is open the wait state is cleared, and SetWaitWindowTap re-arms it when
 * the dialog closes. When the manager reports its room list, ChatRoomJoin tries the saved channel
 * and then each listed room until one join succeeds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Chat view controller main.
/// </summary>
public class ChatViewControllMain : SingletonBase< ChatViewControllMain >
{
	public enum MESSAGE_COLOR_TYPE
	{
		NORMAL = 0,		//　通常
		MINE,			//　⾃分
		SYSTEM,			//　運営⾃動通知
		GUILD,			//　稼働中のギルドメンバー
	}
	
	static public Color GetMessageColor( MESSAGE_COLOR_TYPE type )
	{
		var instance = SingletonBase< ChatViewControllMain >.Instance;
		// MessageColor is indexed by enum value, so the serialized array needs at least four
		// entries in MESSAGE_COLOR_TYPE order.
		return instance.MessageColor[ (int)type ];
	}
	
	[SerializeField]
	Color [] MessageColor;

	// --------------------------------
	// インスタンス
	private const string chatChannelKey = "CHAT_CHANNEL";
	Procedure m_proc = new Procedure();
	private ChatTopView viewTop;
	private ChatWindowView viewWindow;
	/// <summary>
	/// -1 means no room has been joined. Proc_ChatWindow sends only when this is 0 or more.
	/// </summary>
	private int CurrentRoomChannel = -1;

	private int selectWindowMessage = -1;
	private ChatWindowView.BUTTON windowViewButton = ChatWindowView.BUTTON.INVALID;
	private SSvChatList [] displayMessageList;
	private ConnectBase connecter = new ConnectBase();
	
	private bool joined = false;
	/// <summary>
	/// Static, so it outlives each instance. AddChatMessage_JoinRoom uses it to skip a second join
	/// notice for the same room name.
	/// </summary>
	static private string lastJoinRoom;
	
	static readonly string m_groupName = "ChatViewControllMain";
	// --------------------------------
	
	public static bool FlagChatEnable
	{
		get{ return OptionContext.enableChat && !SystemContext.CHAT_SEALED; }
	}
	
	public bool BtnEnable
	{
		set{
			if( viewWindow != null ){
				viewWindow.SetEnable( value );
			}
		}
	}
	
	/// <summary>
	/// Setup the specified Main.
	/// </summary>
	public void Setup( ChatTopView chatTop )
	{
		viewTop = chatTop;
			
		/// particular の チャットウィンドウ生成
		CreateViewWindow();
	}
	
	/// <summary>
	/// Sets the visible.
	/// </summary>
	public void SetVisible( bool isVisible )
	{
		if( viewTop ){
			viewTop.ShowVisible( isVisible );
		}
		
		if( viewWindow ){
			viewWindow.gameObject.SetActive( isVisible );
		}
		
		if( isVisible )
		{
			//  一度表示を戻しておく
			SetTopViewMessage();
			
			// 表示に切り替わる　
			SingletonBase< ChatManager >.Instance.OnMessageUpdated = CallbackUpdateMessage;
			SingletonBase< ChatManager >.Instance.OnGroupRoomListInitialize = Initialize;
			// Visible chat is enabled only when the option is on and chat is not sealed.
			SingletonBase< ChatManager >.Instance.Enable = FlagChatEnable;		//  チャット機能 ON/OFF
			
			// カレントルームを取得
			CurrentRoomChannel = SingletonBase< ChatManager >.Instance.CurrentJoinRoomCh;
			SSvChatRoomList currentRoom = null;
			
			if( SingletonBase< ChatManager >.Instance.GroupRoomList != null )
			{
				// currentRoom stays null when there is no room list or the channel is not in it,
				// and SetChatRoom then receives null.
				currentRoom = SingletonBase< ChatManager >.Instance.GroupRoomList.Find( a => a.chan == CurrentRoomChannel );
			}

			// ウィンドウがあれば
			if( viewWindow ){
				viewWindow.SetChatRoom( currentRoom );
			}
			
			// 初期取得済みならば
			if( SingletonBase< ChatManager >.Instance.FlagOnceInitialized )
			{
				// Before the manager's first load has finished, no messages are pushed here.
				CallbackUpdateMessage( false );
			}
			
			////  チャットウィンドウView操作コールバック設定
			SetWaitWindowTap();
		}
		else
		{
			/// 表示を止める
			SingletonBase< ChatManager >.Instance.OnMessageUpdated = null;
			SingletonBase< ChatManager >.Instance.OnGroupRoomListInitialize = null;
			SingletonBase< ChatManager >.Instance.Enable = false;		//  チャット機能 ON/OFF
			
			////  チャットウィンドウView操作コールバック設定
			ClearWaitWindowTap();
		}
	}
	
	public void ChangePanelDepth( int _depth )
	{
		if( viewWindow != null )
		{
			viewWindow.ChangePanelDepth = _depth;
		}
	}

	#region MonoBehaviour

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		m_proc.Execute();
	}

	protected override void OnSingletonAwake()
	{
		base.OnSingletonAwake();
		
		if( SingletonBase<ChatManager>.Instance.FlagOnceInitialized )
		{
		}
		else
		{
			// Before the manager's first load has finished, the controller starts from the
			// manager's current channel.
			CurrentRoomChannel = SingletonBase<ChatManager>.Instance.CurrentJoinRoomCh;
		}
	}

	protected override void OnSingletonDestroy()
	{
		if ( SingletonBase<ChatManager>.Instance != null )
		{
			SingletonBase<ChatManager>.Instance.OnMessageUpdated = null;
			SingletonBase<ChatManager>.Instance.OnGroupRoomListInitialize = null;
			SingletonBase<ChatManager>.Instance.Enable = false;
		}
		UIManager.ClearGroup( m_groupName );
		StopAllCoroutines();
		base.OnSingletonDestroy();
	}

	#endregion

	/// <summary>
	/// Initialize this instance.
	/// </summary>
	void Initialize()
	{
		// Started by name, so the coroutine can be stopped by name and StopAllCoroutines also
		// covers it.
		StartCoroutine( "ChatRoomJoin" );
	}

	/// <summary>
	/// Chats the room join.
	/// </summary>
	/// <returns>The room join.</returns>
	IEnumerator ChatRoomJoin()
	{
		this.joined = false;
		
		//  部屋リストが取れるまで待つ
		while( SingletonBase<ChatManager>.Instance.GroupRoomList == null || 0 >= SingletonBase<ChatManager>.Instance.GroupRoomList.Count )
		{
			yield return null;
		}
		
		//  以下の順にトライしてみる（通信成功するまで）
		//  ローカル保存で選んだルーム
		//  先頭のルーム（APIレスポンスの順番による）
		var channelList = new List<int>();
		
		//  前回選んだ
		var channel = SingletonBase<ChatManager>.Instance.IsGuildCategory() ? 99 : SystemFunction.LoadLocalInt( chatChannelKey, CurrentRoomChannel );
		// A guild category forces channel 99. Otherwise the saved value is used, defaulting to the
		// current channel. A player without a guild is sent to channel 0: for example, saved 5
		// with GuildID 0 gives 0.
		if( channel != 99 && SingletonBase<ChatManager>.Instance.GuildID <= 0 )
		{
			//  ギルドに入ってないなら先頭
			channel = 0;
		}
		
		//  ローカル保存ルーム or サーバーに保存されたルーム
		if( 0 <= channel )
		{
			// A negative channel, such as the default -1, is not added, so the order then follows
			// the room list alone.
			channelList.Add( channel );
		
		}

		//  先頭
		for( int i = 0; i < SingletonBase<ChatManager>.Instance.GroupRoomList.Count; i++ )
		{
			// The listed rooms follow in server order, skipping duplicates. For example, first
			// choice 0 with rooms 0, 3 and 5 gives 0, 3, 5.
			if( !channelList.Contains( SingletonBase<ChatManager>.Instance.GroupRoomList[i].chan ) )
			{
				channelList.Add( SingletonBase<ChatManager>.Instance.GroupRoomList[i].chan );
			}
		}
		
		int stateWait = 0;
		for( int i=0; i < channelList.Count; i++ )
		{
			stateWait = 0;
			// RequestRoomJoin returns false while the manager will not take a request, so the
			// request is retried each frame. Its callback later sets stateWait to 1 on success or
			// -1 on failure.
			while( !RequestRoomJoin( channelList[ i ], success =>
			{
				stateWait = ( success ? 1 : -1 );
			} ) )
			{
				yield return null;
			}
			
			while( 0 == stateWait )
			{
				yield return null;
			}
			
			// On failure the next channel is tried. If every channel fails, joined stays false.
			if( 1 == stateWait )
			{
				//  入れた
				this.joined = true;
				
				//  入ったよメッセージ
				if( !string.IsNullOrEmpty( SingletonBase<ChatManager>.Instance.JoinRoomName ) )
				{
					AddChatMessage_JoinRoom( SingletonBase<ChatManager>.Instance.JoinRoomName );
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Requests the room join.
	/// </summary>
	/// <returns><c>true</c>, if room join was requested, <c>false</c> otherwise.</returns>
	/// <param name="channel">Channel.</param>
	/// <param name="dlgt">Dlgt.</param>
	bool RequestRoomJoin( int channel, Action< bool > dlgt )
	{
		return SingletonBase<ChatManager>.Instance.RequestGroupRoomJoin( channel, success=>{
			if( success )
			{
				// The channel is updated only on success, and it is saved locally only when the
				// room is not another guild's.
				CurrentRoomChannel = channel;
				
				if( !SingletonBase<ChatManager>.Instance.IsOtherGuild())
				{
					//  ローカル保存
					SystemFunction.SaveLocalInt( chatChannelKey, CurrentRoomChannel );
				}
			}
			
			//  UIに反映
			var currentRoom = SingletonBase<ChatManager>.Instance.GroupRoomList.Find( a => a.chan == channel );
			// The UI and a message reload follow every join attempt, successful or not, before the
			// caller's callback runs.
			viewWindow.SetChatRoom( currentRoom );
			
			//  続けてメッセージを取る
			SingletonBase<ChatManager>.Instance.RequestReload();
			dlgt( success );
		}, null);
	}
	
	/// <summary>
	/// Creates the view window.
	/// </summary>
	private void CreateViewWindow()
	{
		// The panel belongs to m_groupName, so UIManager.ClearGroup in OnSingletonDestroy removes
		// it.
		viewWindow = UIManager.InstantiatePanel( "Assets/Design/MenuUI/MenuFlow/Chat/Prefab/panel_chat_main.prefab", m_groupName ).GetComponent< ChatWindowView >();
		viewWindow.RoomChannel = Localization.Get( "CHAT_WINDOWVIUEW_SELECT_ROOM_BTN_NONE" );
		viewWindow.WindowName = Localization.Get( "CHAT_WINDOWVIUEW_WINDOW_TITLE_NONE" );
	
		if( !viewWindow && FlagChatEnable )
		{
			SetWaitWindowTap();
		}
	}
	
	/// <summary>
	/// Callbacks the update message.
	/// </summary>
	private void CallbackUpdateMessage( bool isSendMessage )
	{
		//  チャットウインドウチャットリストを更新
		if( FlagChatEnable && viewWindow )
		{
			SSvChatList [] message = GetChatMessage( SingletonBase<ChatManager>.Instance.MessageList );
			// Kept as a snapshot because the indices delivered by OnClickMessage refer to this
			// array.
			displayMessageList = message;
			viewWindow.SetChatMessage( message , isSendMessage );
		}
		
		//  トップViewメッセージを更新（最新のものをセット）
		if( FlagChatEnable && viewTop )
		{
			SetTopViewMessage();
		}
	}
	
	/// <summary>
	/// Gets the chat message.
	/// </summary>
	/// <returns>The chat message.</returns>
	private SSvChatList [] GetChatMessage( List< SSvChatList > messageList )
	{
		SSvChatList[] list = null;
		
		// ToArray copies the list, so later additions to MessageList do not change this snapshot.
		list = messageList.ToArray();
		
		return list;
	}
	
	/// <summary>
	/// Adds the chat message_ join room.
	/// </summary>
	private void AddChatMessage_JoinRoom( string roomName )
	{
		//  つうしんタイミングによっては２回くるので
		if( lastJoinRoom == roomName )
		{
			return;
		}
		lastJoinRoom = roomName;
		
		// Local notice with user_id -1. ChatTopView skips its uid duplicate check for it, and
		// Proc_ChatWindow will not open a profile for it.
		SSvChatList add = new SSvChatList()
		{
			msg = string.Format( Localization.Get( "CHAT_WINDOWVIEW_JOIN_ROOM_MESSAGE" ), roomName ),
			uid = 0,
			user_id = -1,
			user = Localization.Get( "CHAT_WINDOWVIEW_JOIN_ROOM_NAME" ),
			msg_ts = TimeManager.CurrentTime,
		};
		
		SingletonBase<ChatManager>.Instance.MessageList.Add( add );
		// While the chat is visible this callback is CallbackUpdateMessage, which redraws the
		// window and the ticker.
		if( SingletonBase<ChatManager>.Instance.OnMessageUpdated != null ){
			SingletonBase<ChatManager>.Instance.OnMessageUpdated(false);
		}
	}
	
	// トップビュー表示内容更新 
	private void SetTopViewMessage( bool isAnim = true )
	{
		// データ更新中はスルー 
		if( SingletonBase< ChatManager >.Instance.IsAvaliable )
		{
			if( viewTop != null )
			{
				// The ticker is filled once a room is joined or any message exists. The loop reads
				// only the last message and then breaks.
				if( this.joined || 0 < SingletonBase<ChatManager>.Instance.MessageList.Count )
				{
					for( int i = SingletonBase< ChatManager >.Instance.MessageList.Count - 1; i >= 0; i-- )
					{
						SSvChatList msg = SingletonBase< ChatManager >.Instance.MessageList[i];
						viewTop.SetMessage( msg , isAnim );
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Arms input: it resets the recorded tap, re-installs the callbacks and makes Proc_ChatWindow
	/// the running procedure. Every branch that handles a tap calls this or ClearWaitWindowTap, so
	/// each tap is handled once.
	/// </summary>
	void SetWaitWindowTap()
	{
		if( viewWindow )
		{
			//  初期化
			viewWindow.SetEnable( true );
			this.selectWindowMessage = -1;
			this.windowViewButton = ChatWindowView.BUTTON.INVALID;
			
			viewWindow.OnClickButton = ( ChatWindowView.BUTTON btn )=>{
				this.windowViewButton = btn;
			};
			
			viewWindow.OnClickMessage = ( int index )=>{
				this.selectWindowMessage = index;
			};
			
			m_proc.Func = Proc_ChatWindow;
		}
	}
	
	void ClearWaitWindowTap()
	{
		// Func is cleared only when it is Proc_ChatWindow, so another running procedure is left
		// alone.
		if( m_proc.Func == Proc_ChatWindow )
		{
			m_proc.Func = null;
		}
		
		viewWindow.SetEnable( false );
		this.selectWindowMessage = -1;
		this.windowViewButton = ChatWindowView.BUTTON.INVALID;
		viewWindow.OnClickButton = null;
		viewWindow.OnClickMessage = null;
	}
	
	void Proc_ChatWindow()
	{
		//  Input
		if( this.windowViewButton == ChatWindowView.BUTTON.CHAT )
		{
			SetWaitWindowTap();
		}
		else if( this.windowViewButton == ChatWindowView.BUTTON.SELECT_ROOM )
		{
			// Input is disarmed before the picker opens. The picker's close or the confirm dialog
			// re-arms it.
			ClearWaitWindowTap();
			OpenSelectRoom();
		}
		else if( this.windowViewButton == ChatWindowView.BUTTON.SEND_MESSAGE )
		{
			if( 0 <= CurrentRoomChannel )
			{
				if( string.IsNullOrEmpty( viewWindow.GetMessage ) )
				{
					SetWaitWindowTap();
				}
				else
				{
					string message = viewWindow.GetMessage;
					
					SingletonBase<ChatManager>.Instance.SubmitMessage( message , -1 );
					
					//  テキストボックスを空にする
					viewWindow.GetMessage = string.Empty;
					
					SetWaitWindowTap();
				}
			}
		}
		else if( this.selectWindowMessage >= 0 )
		{
			var msg = displayMessageList[ this.selectWindowMessage ];
			// A profile opens only for real players other than oneself. Notices (user_id -1) and
			// one's own messages only re-arm input.
			if( 0 < msg.user_id && msg.user_id != PlayerContext.userID )
			{
				ClearWaitWindowTap();
				// Input stays disarmed while the request and the profile window are pending.
				// Re-arming happens on failure or when the window closes.
				connecter.Request( GameFriendInfoRequest.Create( msg.user_id ), ( success , response )=>{
					GameFriendInfoResponse res = response as GameFriendInfoResponse;
					
					if( success && null != res )
					{
						SingletonBase<ChatManager>.Instance.OpenUserWindow( res , msg.uid , m_groupName , ()=>{
							SetWaitWindowTap();
						});
					}
					else
					{
						SetWaitWindowTap();
					}
				});
			}
			else
			{               
				SetWaitWindowTap();
			}
		}
	}
	
	private void OpenSelectRoom()
	{
		var viewSelectRoom = UIManager.InstantiatePanel( "Assets/Design/MenuUI/MenuFlow/Chat/Prefab/panel_chat_dialog_list.prefab", m_groupName ).GetComponent< ChatSelectRoomView >();
		
		int selectedIndex = -1;
		
		viewSelectRoom.OnClickSelectRoom = ( int index )=>{
			////  入室
			//  閉じる
			selectedIndex = index;
			// selectedIndex is set before Close, so the OnClosed handler leaves re-arming to the
			// confirm dialog.
			viewSelectRoom.Close();
			
			OpenSelectRoomConfirm( index );
		};
		
		viewSelectRoom.OnClosed = ()=>
		{
			UIManager.RemoveUIObject( viewSelectRoom.gameObject );
			viewSelectRoom = null;
			
			//  ダイアログを開かずに通常で閉じた場合は操作可能に
			if( selectedIndex == -1 )
			{
				SetWaitWindowTap();
			}
		};
		
		// The list callback reads the manager's cached GroupRoomList. On failure the picker is
		// closed, and its OnClosed handler re-arms input.
		SingletonBase<ChatManager>.Instance.RequestGroupRoomList( (bool success , List<SSvChatRoomList> list )=>{
			if( success )
			{
				//  キャッシュへ保持しているので引数のlistは使わない
				if( viewSelectRoom != null )
				{
					viewSelectRoom.SetRoomInfo( SingletonBase<ChatManager>.Instance.GroupRoomList , CurrentRoomChannel );
				}
			}
			else
			{
				if( viewSelectRoom != null )
				{
					viewSelectRoom.Close();
				}
			}
		});
	}
	
	private void OpenSelectRoomConfirm( int index )
	{
		// Set when the join button is pressed, so the dialog's close callback does not re-arm
		// input while the join is pending.
		bool onTapRight = false;
		
		CommonDialog.ShowYesNoDialog(
			Localization.Get( "CHAT_SELECT_ROOM_CONFIRM_TITLE" ),
			string.Format( Localization.Get( "CHAT_SELECT_ROOM_CONFIRM_MESSAGE" ) , SingletonBase<ChatManager>.Instance.GroupRoomList[ index ].title ),
			Localization.Get( "CHAT_SELECT_ROOM_CONFIRM_BTN_LEFT" ),
			Localization.Get( "CHAT_SELECT_ROOM_CONFIRM_BTN_RIGHT" ),
			()=>{
				////  キャンセル
				CommonDialog.ClosePeekDialog();
			},
			()=>{
				////  まよわう
				onTapRight = true;
				// Input is re-enabled when the join callback runs, whether or not the join
				// succeeded, or at once if the join request is not accepted.
				if( !RequestRoomJoin( SingletonBase<ChatManager>.Instance.GroupRoomList[ index ].chan , ( success=>{
					if( success )
					{
						//  入ったよメッセージ
						if( !string.IsNullOrEmpty( SingletonBase<ChatManager>.Instance.JoinRoomName ) )
						{
							AddChatMessage_JoinRoom( SingletonBase<ChatManager>.Instance.JoinRoomName );
						}
						
						CommonDialog.ShowOKDialog(
							Localization.Get( "CHAT_SELECT_ROOM_SUCCESS_TITLE" ),
							string.Format( Localization.Get( "CHAT_SELECT_ROOM_SUCCESS_MESSAGE" ) , SingletonBase<ChatManager>.Instance.GroupRoomList[ index ].title ),
							Localization.Get( "CHAT_SELECT_ROOM_SUCCESS_BUTTON" ));
					}
					//  閉じる
					SetWaitWindowTap();
				})) )
				{
					SetWaitWindowTap();
				}
				// The dialog is closed after the join request has been issued, whether or not it
				// was accepted.
				CommonDialog.ClosePeekDialog();
			},
			()=>{
				////  ウィンドウと一緒に閉じてしまった
				if( !onTapRight )
				{
					// Covers closing without pressing join, including cancel: input is re-armed
					// here.
					SetWaitWindowTap();
				}
			}
		);
	}
}
