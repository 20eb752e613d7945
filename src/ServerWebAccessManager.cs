/*
 * Runs a per-server queue of web requests one at a time through a phase machine polled in Update.
 * Idle takes the next queued request, Request hands it to the controller, Connecting waits for it
 * to finish, and Processing reads the response, queues it and sorts failures into fatal, retry or
 * ordinary errors. Successes go back to Idle and start the next request in the same frame. Errors
 * pass through the Error phase, and retries park in WaitRetry until the dialog callback resends.
 * Init registers one manager per SERVER_TYPE in a static dictionary that Instance reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Net.Sockets;
using System.Diagnostics;

public class ServerWebAccessManager : MonoBehaviour {

	public class ConfigParam {
		public bool verbose = false;
	}

	public delegate bool ErrorMessageHandler(ServerWebResponse response);

	private Phase m_Phase;

	// リクエスト
	private Queue<ServerWebRequest> m_WebRequestQueue;
	private ServerWebRequest m_CurrentWebRequest;
	/// <summary>
	/// Handle from ServerWebRequestFacade.StartResponse, set in CheckConnection and used to poll
	/// and end the response in Processing.
	/// </summary>
	private int m_FacadeHandle;

   // resp,レスポンスエラー時の遷移先
   private ServerResponseDelegate m_RespDlgt;
   private ServerResponseDelegate m_RespErrDlgt;

	private ErrorMessageHandler m_ErrMsgHandler;
	private ErrorMessageHandler m_ErrMsgHandlerFatal;

	// レスポンス
	private Queue<ServerWebResponse> m_WebResponseQueue;
	private ServerWebResponse m_LastWebResponse;

	private int m_ResponseWaitCount;
	private bool m_ErrorFlg;
	private Exception m_Exception;
	private bool m_FatalErrorFlg;
	private bool m_RetryFlg;
	private bool m_DataUpdateFlg;
	private bool m_MaintenanceFlg;

	private Action m_FatalErrorDelegate;

	public delegate bool IsRetryFunc( ServerWebResponse response );

	private static Dictionary<SERVER_TYPE, ServerWebAccessManager> instanceDic = new Dictionary<SERVER_TYPE, ServerWebAccessManager>();
	private ServerWebAccessControl mController = null;

#region プロパティ
	public SERVER_TYPE ServerType { get; set; }
	public ConfigParam Config { get; set; }

	public int RequestQueueNum {
		get { return m_WebRequestQueue.Count; }
	}
	public bool IsConnecting{
		get{
			// Also true in WaitRetry and Error, so a request parked on the retry dialog counts as
			// connecting.
			return m_Phase != Phase.Idle || m_WebRequestQueue.Count > 0;
		}
	}
	public Exception Exception {
		get{ return m_Exception; }
	}
	public bool FatalError {
		get{ return m_FatalErrorFlg; }
	}

	public Action<ServerWebResponse> ResponseDelegate { get; set; }
#endregion

   private void Awake()
	{
		m_WebRequestQueue = new Queue<ServerWebRequest>();
		m_WebResponseQueue = new Queue<ServerWebResponse>();
	}

   private void Start()
	{
		// shared assetsの処理との兼ね合いで、AwakeでPhase.Idleにするとマズイ場合があった
		m_Phase = Phase.Idle;
	}

   /// <summary>
   /// 毎フレームポーリングして処理していく
   /// </summary>
   private void Update()
	{
		switch( m_Phase )
		{
			case Phase.Idle:
			// 待機中のリクエストがあれば開始する
			StartNextRequest();
			break;

			case Phase.Request:
			// リクエスト処理
			SendCurrentRequest();
			break;

			case Phase.Connecting:		// 接続中
			CheckConnection();
			break;

			case Phase.Processing:
			// データの受け取り中
			m_ResponseWaitCount++;

			m_LastWebResponse = ServerWebRequestFacade.GetResponse(m_FacadeHandle) as ServerWebResponse;
			// A null result means the response is not ready, so the phase stays Processing and
			// polls again next frame.
			if( null != m_LastWebResponse )
			{
				ServerWebRequestFacade.EndResponse(m_FacadeHandle);
				var oResponse = m_LastWebResponse;
				m_WebResponseQueue.Enqueue(oResponse);

            // エラー処理
            if (Config.verbose)
            {
					string strMsg = "Call class name : " + m_CurrentWebRequest.m_RequestType +
									" / res_code:" + oResponse.res +
									" / state:" + oResponse.state;
                if (oResponse.exception != null)
                {
						strMsg += " / Error:" + oResponse.exception.Message;
					}
				}

				// 通信結果が成功扱いではなかった時
				if (!oResponse.IsSuccess()) {
					// The checks below stop at the first match: a response with res -7 and a
					// TimeoutException sets only the data-update flag. Data-update and maintenance
					// do not set the fatal flag. Even without it, they can still reach the fatal
					// cleanup in the Error phase.
					m_Exception = oResponse.exception;

					// 致命的なエラー
					// Lib通信エラー、タイムアウト、無通信
					if (oResponse.state == ServerWebResponse.StateType.ERROR) {
						m_FatalErrorFlg = true;
					}

					// ゲームサーバーからのエラーレスポンスで、再接続にてデータ取得が成功見込みの時。
					if (oResponse.res == -7) {
						// データサーバーのデータ取得エラー
						m_DataUpdateFlg = true;
					} else if (oResponse.res == -4) {
						// メンテナンス中。
						m_MaintenanceFlg = true;
					} else if (oResponse.res == 10) {
						// DB未起動
						m_RetryFlg = true;
					} else if (m_Exception is TimeoutException) {
						// タイムアウトの時
						m_RetryFlg = true;
					} else if (m_Exception is SocketException) {
						SocketException socketExp = m_Exception as SocketException;
						// Only these three socket errors allow a retry; other codes leave just the
						// error flag.
						switch (socketExp.ErrorCode) {
						case (int)SocketError.TimedOut:
						case (int)SocketError.HostNotFound:
						case (int)SocketError.NetworkUnreachable:
							m_RetryFlg = true;
							break;
						}
					} else if (oResponse.res == -1) {
						// 内部エラー
						m_FatalErrorFlg = true;
					}

               // The request's own predicate can add a retry but cannot clear flags set above.
               if (m_CurrentWebRequest.m_isRetryFunc != null)
               {
                  if (m_CurrentWebRequest.m_isRetryFunc(oResponse))
                  {
                     // リトライフラグを立てる。
							m_RetryFlg = true;
						}
					}
					// エラー発生を通知
					m_ErrorFlg = true;
				}

				// Copied to fields because the Error phase runs in a later frame and calls
				// m_RespErrDlgt from there.
				m_RespDlgt = m_CurrentWebRequest.m_respDlgt;
				m_RespErrDlgt = m_CurrentWebRequest.m_respErrDlgt;
				m_ErrMsgHandler = m_CurrentWebRequest.m_errmsgHandler;
				m_ErrMsgHandlerFatal = m_CurrentWebRequest.m_errmsgHandlerFatal;
				// Called for every response before the outcome is chosen.
				if (this.ResponseDelegate != null) {
					this.ResponseDelegate(oResponse);		//デリゲートの呼び出し
				}

				// Fatal wins over retry, and retry over an ordinary error. A fatal handler that
				// returns true only suppresses the dialog; the phase still becomes Error.
				if (m_FatalErrorFlg) {
					// 致命的なエラー
					if (m_ErrMsgHandlerFatal == null || m_ErrMsgHandlerFatal(oResponse) == false) {
						// 致命的なエラー
						if (m_DataUpdateFlg) {
							NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_DATAUPDATE, m_Exception, SceneManager.ReDownload);
						} else if (m_MaintenanceFlg) {
							NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_MAINTENANCE, m_Exception, SceneManager.ReDownload);
						} else {
							NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_FATAL, m_Exception, SceneManager.ReDownload);
						}
					}
					m_Phase = Phase.Error;
				} else if (m_RetryFlg) {
					// リトライボタンの追加
					// A request aborted while the dialog is open is not resent: Abort already dropped
					// it and its response.
					ServerWebRequest retryRequest = m_CurrentWebRequest;
					NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_RETRY, m_Exception, () => {
						if (m_CurrentWebRequest != retryRequest) {
							return;
						}
                  // Discards the oldest queued response, then resets the same request object.
                  // Setting Request resends it on the next Update without going through the queue.
                  GetResponseData();

						m_CurrentWebRequest.ResetForRetry();
						m_Phase = Phase.Request;
					}, Localization.Get("ERROR_BUTTON_RETRY"));
					// The queue stalls here: WaitRetry only clears the flags each frame and leaves
					// only through the dialog callback or Abort.
					m_Phase = Phase.WaitRetry;
				} else if (m_ErrorFlg) {
					if (m_ErrMsgHandler == null || m_ErrMsgHandler(oResponse) == false) {
						NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL, m_Exception, null);
					}
					m_Phase = Phase.Error;
				} else {
               // 正常終了時、レスポンスを内部に保存して終了
					try {
						// Exceptions thrown by the success handler are swallowed, so the phase
						// still returns to Idle.
						if (m_RespDlgt != null) {
							m_RespDlgt(ServerType);
						}
					} catch (Exception) {
						// ゲームサーバーとのオフライン通信時に発生する例外。
					}
					m_Phase = Phase.Idle;
					// Cleared before StartNextRequest, which starts nothing while a current
					// request is set.
					m_CurrentWebRequest = null;

					// 次のリクエストがあれば続けて開始する
					StartNextRequest();
				}
			}
			break;

			case Phase.Error:
			try {
				if (m_RespErrDlgt != null) {
					m_RespErrDlgt(ServerType);
				}
			} catch (Exception) {
				// ゲームサーバーとのオフライン通信時に発生する例外。
			}

         // エラー終了時
         m_ErrorFlg = false;
			// A fatal response can have set the retry flag too.
			m_RetryFlg = false;

			// Any of these flags drops every pending request and unread response after notifying
			// the fatal-error delegates.
			if (m_FatalErrorFlg || m_DataUpdateFlg || m_MaintenanceFlg) {
				m_FatalErrorFlg = false;
				m_DataUpdateFlg = false;
				m_MaintenanceFlg = false;
				if (m_FatalErrorDelegate != null) {
					m_FatalErrorDelegate();
				}
				m_WebRequestQueue.Clear();
				m_WebResponseQueue.Clear();
			}

			// 共通の終了処理
			m_CurrentWebRequest = null;

			// Unlike success, no request starts in this frame; the next Idle Update picks it up.
			m_Phase = Phase.Idle;
			break;

		case Phase.WaitRetry:
			m_RetryFlg = false;
			m_ErrorFlg = false;
			break;

		default:
			break;
		}
		return;
	}

	/// <summary>
	/// キューから次のリクエストを取り出して送信を開始する
	/// </summary>
	private void StartNextRequest()
	{
		if( m_WebRequestQueue.Count > 0 && m_CurrentWebRequest == null )
		{
			m_Phase = Phase.Request;
			m_CurrentWebRequest = m_WebRequestQueue.Dequeue();
			// A field holding the current DateTime ticks is added to the form when the request
			// leaves the queue.
			m_CurrentWebRequest.oWWWForm.AddField("_tm_", DateTime.Now.Ticks.ToString());
			SendCurrentRequest();
		}
	}

	/// <summary>
	/// 現在のリクエストを送信する
	/// </summary>
	private void SendCurrentRequest()
	{
		// When Receive returns false the phase stays Request, and Update calls this again next
		// frame.
		if( mController.Receive(m_CurrentWebRequest) )
		{
			m_Phase = Phase.Connecting;
			CheckConnection();
		}
	}

	/// <summary>
	/// 接続の完了を確認する
	/// </summary>
	private void CheckConnection()
	{
		// Both completion and error move to Processing, where failures are classified from the
		// response. Any other request phase keeps polling in Connecting.
		switch( m_CurrentWebRequest.phase )
		{
			case ServerWebRequest.Phase.Complete:
			case ServerWebRequest.Phase.Error:
				// 接続完了時
				m_FacadeHandle = ServerWebRequestFacade.StartResponse(m_CurrentWebRequest);
				m_LastWebResponse = null;
				m_ResponseWaitCount = 0;
				m_Phase = Phase.Processing;
				break;
		}
	}

	void OnDestroy() {
		m_WebRequestQueue.Clear();
		m_WebResponseQueue.Clear();
		// 自身が終了した時にディクショナリの値を削除する。
		if (instanceDic.ContainsKey(this.ServerType) && instanceDic[this.ServerType] == this) {
			instanceDic.Remove(this.ServerType);
		}
	}

	public static ServerWebAccessManager Instance(SERVER_TYPE serverType)
	{
		if (!instanceDic.ContainsKey(serverType))
			return null;
		return instanceDic[serverType];
	}

	public ServerWebAccessManager Init(SERVER_TYPE serverType, ServerWebAccessControl controller, ConfigParam config)
	{
		this.ServerType = serverType;
		this.Config = config;
		this.mController = controller;

		// The fields are set even on a duplicate, which is then destroyed and returns null, so
		// callers must check the result.
		if (instanceDic.ContainsKey(serverType)) {
			Destroy(this.gameObject);
			return null;
		} else {
			instanceDic[serverType] = this;
			DontDestroyOnLoad(this.gameObject);
			return this;
		}
	}

	public void Request(ServerWebRequest oServerWebRequest) {
		m_WebRequestQueue.Enqueue(oServerWebRequest);
	}

	public ServerWebResponse GetResponseData()
	{
		// Every response, successful or not, is queued in arrival order and taken out only here,
		// or dropped by a fatal-class error or destruction. Queue.Dequeue throws
		// InvalidOperationException when the queue is empty.
		return m_WebResponseQueue.Dequeue();
	}

	/// <summary>
	/// Aborting the current request drops it without an Error phase or callbacks, and drops its
	/// response when that waits on the retry dialog. A queued request is removed by rebuilding the
	/// queue, which keeps the order of the others.
	/// </summary>
	public void Abort(ServerWebRequest oServerWebRequest) {
		if (m_CurrentWebRequest == oServerWebRequest) {
			mController.Abort(m_CurrentWebRequest);
			if (m_Phase == Phase.WaitRetry) {
				GetResponseData();
			}
			m_CurrentWebRequest = null;
			m_Phase = Phase.Idle;
		} else {
			// A request that is neither current nor queued is ignored. The rebuild drops every
			// copy of the request, and the loop breaks at once after replacing the queue.
			foreach (ServerWebRequest request in m_WebRequestQueue) {
				if (request == oServerWebRequest) {
					Queue<ServerWebRequest> newQueue = new Queue<ServerWebRequest>();
					foreach (ServerWebRequest item in m_WebRequestQueue) {
						if (item != oServerWebRequest) {
							newQueue.Enqueue(item);
						}
					}
					m_WebRequestQueue = newQueue;
					break;
				}
			}
		}
	}

	public void SetFatalErrorDelegate(Action delg) {
		// Delegates combine, so adding the same one twice calls it twice and each removal takes
		// off one.
		m_FatalErrorDelegate += delg;
	}

	public void RemoveFatalErrorDelegate(Action delg) {
		m_FatalErrorDelegate -= delg;
	}

	enum Phase
	{
		Idle,
		Request,
		Connecting,
		Processing,
		Error,
		WaitRetry,
	}

	/// <summary>
	/// ステートのデバッグプリント
	/// </summary>
	[Conditional("DEBUG_LOG_OUT")]
	public void DebugPrintState()
	{
	}
}
