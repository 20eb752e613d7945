/*
 * Runs one HTTP POST at a time per server type, with one ServerWebAccessControl component
 * registered per SERVER_TYPE in a static dictionary. Receive hands a ServerWebRequest to an idle
 * instance. Update then steps it through Phase: an optional wait, starting the WebGet coroutine,
 * and watching the fields that coroutine sets (eHTTPPhase, stException, stReturn, headers). On
 * completion or failure Update copies the result or exception onto the ServerWebRequest and clears
 * it, so the instance can take the next request. Cookies collected from earlier responses are kept
 * on the instance and attached to later requests.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Net;
using System.Text;
using System.Security.Cryptography;
using Ionic.Zlib;
using Ionic.Zip;

/// <summary>
/// Each component is registered by Init and removed by OnDestroy; oWebRequest is the single
/// in-flight request, and a non-null value blocks Receive.
/// </summary>
public class ServerWebAccessControl : MonoBehaviour {
	public enum Phase
	{
		Listen,
		RequestWait,
		Request,
		Requested,
		Wait,
		Done,
		Error,

		MAX
	};
	/// <summary>
	/// Frame rate used to turn a wait given in frames into seconds, since Update accumulates
	/// Time.deltaTime.
	/// </summary>
	const float BASE_FRAME_TIME = 30f;

	Phase ePhase;
	/// <summary>
	/// Progress of the WebGet coroutine, written by it and read by Update. Complete is set only for
	/// an HTTP 200 response, and Done is a passing state before that check.
	/// </summary>
	public enum HTTPPhase
	{
		Listen,
		Busy,
		Done,
		Complete,
		Error,

		MAX
	};
	HTTPPhase eHTTPPhase;

	ServerWebRequest oWebRequest;
	HTTP.Request oRequest;
	System.Collections.Generic.Dictionary<string, string> oWebHeaderCollection;
	System.Net.CookieCollection oCookieCollection;
	System.Exception stException;
	string stReturn;
	HttpStatusCode oHttpStatusCode = HttpStatusCode.OK;

	bool m_TimeoutFlg = false;
	protected float m_accessWaitTime = 0;
	protected float m_accessWaitCount = 0;
	
	string m_RequestCoroutineName;
	
	/// <summary>
	/// Converts a count of frames at 30 per second into seconds. For example, 15 gives 0.5, and
	/// RequestWait then holds until 0.5 s of deltaTime has added up. A negative time keeps the
	/// previous wait but still resets the counter.
	/// </summary>
	public void SetAccessWaitTime(int time) {
		if (time >= 0) {
			this.m_accessWaitTime = time/BASE_FRAME_TIME;
		}
		this.m_accessWaitCount = 0;
	}
	
	public SERVER_TYPE ServerType { get; set; }
	public ConfigParam Config { get; set; }
	
	public ServerWebRequest CurrentRequest { get { return this.oWebRequest; } }
	public float accessWaitTime { get { return this.m_accessWaitTime; } }
	bool TimeoutFlg
	{
		get { return this.m_TimeoutFlg; } 
		set { this.m_TimeoutFlg = value; }
	}

#region MonoBehaviour
	void Awake()
	{
	}

	//*********************************************************************
	// Start
	//*********************************************************************
	void Start()
	{
		this.ePhase 	= Phase.Listen;
		this.eHTTPPhase = HTTPPhase.Listen;
	}

	void Update()
	{
		switch( this.ePhase )
		{
			case Phase.Listen:
			{
				// Waits here until Receive stores a request; the counter is reset so the delay
				// starts from this frame.
				if( this.oWebRequest != null )
				{
					this.ePhase = Phase.RequestWait;
					m_accessWaitCount = 0;
				}
			}break;
			case Phase.RequestWait:
			{
				m_accessWaitCount += Time.deltaTime;
				if(m_accessWaitCount >= m_accessWaitTime)
				{
					// Clears the last failure and timeout state before the new attempt, so Wait
					// does not see a stale exception.
					this.stException = null;
					m_TimeoutFlg = false;
					this.ePhase = Phase.Request;
				}
			}break;
			case Phase.Request:
			{
				// The coroutine is started by name so abort can stop it with StopCoroutine using
				// the same string. The phase moves on at once so it is started only once.
				m_RequestCoroutineName = "WebGet";
				StartCoroutine(m_RequestCoroutineName, this.oWebRequest);

				this.ePhase = Phase.Requested;
			}break;
			case Phase.Requested:
			{
				// Any HTTPPhase other than Listen means WebGet has reached a sent or failed state.
				if( this.eHTTPPhase != HTTPPhase.Listen )
				{
					this.ePhase = Phase.Wait;
				}
			}break;
			case Phase.Wait:
			{
				// An exception takes priority. Without one, the machine waits until eHTTPPhase is
				// Complete.
				if( this.stException != null )
				{
					this.ePhase = Phase.Error;
				}
				else if( this.eHTTPPhase == HTTPPhase.Complete )
				{
					this.ePhase = Phase.Done;
				}
			}break;
			case Phase.Done:
			{
				this.oWebRequest.isDone = true;
				this.oWebRequest.Exception = null;
				this.oWebRequest.stReturn = this.stReturn;

				// Headers are copied into a new dictionary owned by the request, so later
				// responses do not change it.
				this.oWebRequest.dcResponseHeader = new Dictionary<string, string>();
				if( this.oWebHeaderCollection != null )
				{
					foreach( string stKey in this.oWebHeaderCollection.Keys )
					{
						this.oWebRequest.dcResponseHeader[ stKey ] = this.oWebHeaderCollection[ stKey ];
					}
				}
				// Releasing the request and resetting both phases is what lets Receive accept the
				// next one.
				this.oWebRequest = null;

				this.ePhase 	= Phase.Listen;
				this.eHTTPPhase = HTTPPhase.Listen;
			}break;
			case Phase.Error:
			{
				// The request can already be null if abort cleared it; only Exception is set on
				// this path, and isDone is not.
				if( this.oWebRequest != null )
				{
					if( this.stException != null )
					{
						this.oWebRequest.Exception = this.stException;
					}
					else
					{
						this.oWebRequest.Exception = new Exception("error");
					}
					this.oWebRequest = null;
				}

				this.ePhase 	= Phase.Listen;
				this.eHTTPPhase = HTTPPhase.Listen;
			}break;
		}
	}
	
	//*********************************************************************
	// OnDestroy
	//*********************************************************************
	void OnDestroy()
	{
		// Removes the entry only when it points to this component. A duplicate destroyed by Init
		// therefore leaves the registered instance in place.
		if (ServerWebAccessControl.instanceDic.ContainsKey(this.ServerType) && ServerWebAccessControl.instanceDic[this.ServerType] == this) {
			ServerWebAccessControl.instanceDic.Remove(this.ServerType);
		}
	}
#endregion

	static Dictionary<SERVER_TYPE, ServerWebAccessControl> instanceDic = new Dictionary<SERVER_TYPE, ServerWebAccessControl>();
	
	/// <summary>
	/// Returns null when no component has been initialised for that server type.
	/// </summary>
	public static ServerWebAccessControl Instance(SERVER_TYPE serverType) {
		if (ServerWebAccessControl.instanceDic.ContainsKey(serverType) == false) {
			return null;
		}
		
		return ServerWebAccessControl.instanceDic[serverType];
	}
	
	//*********************************************************************
	// Init
	//*********************************************************************
	public ServerWebAccessControl Init(SERVER_TYPE serverType, ServerWebAccessControl.ConfigParam config)
	{
		// ServerType is set before the duplicate check so OnDestroy can compare entries even on a
		// rejected instance. A second Init for the same type destroys this GameObject and returns
		// null.
		this.ServerType = serverType;
		this.Config = config;

		if( ServerWebAccessControl.instanceDic.ContainsKey( serverType ) == true )
		{
			DestroyObject(gameObject);
			return null;
		}
		
		ServerWebAccessControl.instanceDic[serverType] = this;
		
		// The registered instance survives scene loads, so the dictionary entry stays valid.
		GameObject.DontDestroyOnLoad(gameObject);
		return this;
	}

	//*********************************************************************
	// Receive
	//*********************************************************************
	public bool Receive(ServerWebRequest oWebRequest)
	{
		return this.receive( oWebRequest );
	}

	//*********************************************************************
	// Abort
	//*********************************************************************
	public void Abort(ServerWebRequest oWebRequest)
	{
		this.abort( oWebRequest );
	}

	public CookieCollection GetCookieCollection()
	{
		return this.oCookieCollection;
	}
#region private
	//*********************************************************************
	// Receive
	//*********************************************************************
	private bool receive(ServerWebRequest oReq)
	{
		// Returns false while a request is in flight; the caller must retry later, since nothing
		// is queued.
		if( this.oWebRequest != null )
		{
			return false;
		}

		this.oWebRequest = oReq;

		return true;
	}

	//*********************************************************************
	// Abort
	//*********************************************************************
	private void abort(ServerWebRequest oReq)
	{
		// Ignored unless oReq is the current request. Otherwise it cancels the HTTP transfer,
		// stops the coroutine and returns both phase machines to Listen.
		if (this.oWebRequest == oReq) {
			if (oRequest != null) {
				oRequest.Abort();
			}
			
			oRequest = null;

			StopCoroutine (m_RequestCoroutineName);

			this.eHTTPPhase = HTTPPhase.Listen;
			this.oWebRequest = null;
			this.ePhase = Phase.Listen;
		}
	}

	//*********************************************************************
	// WebGet
	//*********************************************************************
	IEnumerator WebGet(ServerWebRequest serverWebRequest)
	{
		if( this.eHTTPPhase != HTTPPhase.Listen )
		{
			yield return null;
		}
		// The deadline is computed again just before Send, so the time spent building the request
		// does not count toward NetworkContext.timeoutMsec.
		System.DateTime timeout = System.DateTime.Now.AddMilliseconds(NetworkContext.timeoutMsec);
		try
		{
			string stURL = serverWebRequest.stURL;
			oRequest = new HTTP.Request( "POST" , stURL );
			string stMethod = string.Empty;
			byte[] buffer = serverWebRequest.oWWWForm.data;
			
			ServerLogRecord.LogRequest(stMethod, stURL, serverWebRequest.m_RequestType);
			
			if( stURL.StartsWith( "https:" , StringComparison.OrdinalIgnoreCase ) )
			{
			}
			
			// タイムアウトの設定
			oRequest.connectTimeout = NetworkContext.timeoutMsec;
			
			// Cookies from earlier responses are added to the shared static HTTP.Request cookie
			// store before sending.
			if ( oCookieCollection != null )
			{
				HTTP.Request.cookies.Add( oCookieCollection );
			}
			
			// データの送信
			byte[] bytes = serverWebRequest.oWWWForm.data;
			oRequest.headers.Set( "Content-Type", "application/x-www-form-urlencoded");
			// With encryptParam set, the whole form body is replaced by a single field, "param="
			// plus the encrypted form string. Otherwise the raw form bytes are sent.
			if (Config.encryptParam) {
				string param = "param=" + ServerParamsUtil.Encrypt(Encoding.ASCII.GetString(bytes), serverWebRequest.sessionExist);
				oRequest.bytes = Encoding.ASCII.GetBytes(param);
			} else {
				oRequest.bytes = bytes;
			}
			// Content-Length is the size of the body sent, the encrypted param when there is one.
			oRequest.headers.Set( "Content-Length", oRequest.bytes.Length.ToString() );
			oRequest.headers.Set("User-Agent", Config.stUserAgent);
			
			// BASIC認証
			if (!String.IsNullOrEmpty(NetworkContext.authUser)) {
				Encoding encode			 = Encoding.ASCII;
				// Builds the Basic credential as base64 of "user:password" in ASCII. It is added
				// only when NetworkContext.authUser is not empty.
				string basicAuthUserPass = Convert.ToBase64String(encode.GetBytes(NetworkContext.authUser + ":" + NetworkContext.authPassword));
				oRequest.headers.Set("Authorization", "Basic " + basicAuthUserPass);
			}

			// タイムアウトの開始
			timeout = System.DateTime.Now.AddMilliseconds(NetworkContext.timeoutMsec);
			// 送信
			oRequest.Send();

			// Setting Busy is the signal Update waits for in the Requested phase.
			this.eHTTPPhase = HTTPPhase.Busy;
		}
		catch( System.Exception ex )
		{
			this.stException = ex;
			this.eHTTPPhase = HTTPPhase.Error;
		}

		// A failure while building or sending ends the coroutine at once; Update sees Error
		// through stException.
		if( this.eHTTPPhase == HTTPPhase.Error )
		{
			oRequest = null;
			yield break;
		}
		
		// Checks the deadline once per frame. On expiry it aborts the transfer, sets TimeoutFlg
		// and records a TimeoutException, which sends Update to its Error phase.
		while (!oRequest.isDone) {
			try {
				// 接続状態をチェック
				if (System.DateTime.Now > timeout) {
					oRequest.Abort();
					TimeoutFlg = true;
					throw new TimeoutException("Request Time Out");
				}
			} catch (System.Exception ex) {
				this.stException = ex;
				this.eHTTPPhase = HTTPPhase.Error;
			}
			
			if( this.eHTTPPhase == HTTPPhase.Error )
			{
				oRequest = null;
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}

		try
		{
			// A transport error recorded by the HTTP library is rethrown so it ends up in
			// stException, like every other failure.
			if ( oRequest.exception != null ) {
				throw oRequest.exception;
			}
			
			// レスポンスの取得
			HTTP.Response res = oRequest.response;

            // 受信ヘッダー情報設定
            oWebHeaderCollection = new Dictionary<string, string>();
            foreach (string stKey in res.headers.Keys)
            {
                oWebHeaderCollection[stKey] = res.headers.Get(stKey);
            }

			// クッキーの保存
			if (HTTP.Request.cookies.Count > 0) {
				// The first response starts the cookie collection; later responses add their
				// cookies for the same URI to it.
				if( oCookieCollection == null )
				{
					oCookieCollection = HTTP.Request.cookies.GetCookies( oRequest.uri );
				}
				else
				{
					oCookieCollection.Add( HTTP.Request.cookies.GetCookies( oRequest.uri ) );
				}
			}

			// HTTP応答ステータス
			oHttpStatusCode = (HttpStatusCode)res.status;
		
			this.eHTTPPhase = HTTPPhase.Done;

			// Only status 200 is treated as success, and its body is decoded as UTF-8. Any other
			// status becomes a StatusCodeException, so Update moves to Error rather than Done.
			if( oHttpStatusCode == HttpStatusCode.OK )
			{
				Encoding oEnc = System.Text.Encoding.UTF8;
				this.stReturn = oEnc.GetString(res.Bytes);

				this.eHTTPPhase = HTTPPhase.Complete;
			}
			else
			{
				// StatusCode で例外発生
				throw new StatusCodeException(res.message, oHttpStatusCode);
			}
		}
		catch( System.Exception ex )
		{
			this.stException = ex;
			this.eHTTPPhase = HTTPPhase.Error;
		}

		// The finished transfer is released, whether it succeeded or failed, so abort does not act
		// on it.
		oRequest = null;
		yield return null;
	}
#endregion

	/// <summary>
	/// Per-server settings passed to Init. encryptParam defaults to false, and stUserAgent is sent
	/// as the User-Agent header as it stands.
	/// </summary>
	public class ConfigParam
	{
		public bool encryptParam = false;
		public string stUserAgent = null;
	}
}

/// <summary>
/// Exception carrying an integer result code, kept in res_code alongside the message.
/// </summary>
public class ServerWebResponseException : System.Exception {
	public int res_code;
	public ServerWebResponseException(string msg, int res_code) : base(msg) {
		this.res_code = res_code;
	}
}
