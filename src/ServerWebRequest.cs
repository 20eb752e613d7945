/*
 * Holds one server call: its target server type, URL, POST form, reply text and headers, and the
 * callbacks and handlers for success, error and retry. Its Phase starts at WaitResponse. isDone
 * moves it to Complete, and a non-null Exception moves it to Error, which isDone=false cannot
 * undo. The constructor runs commonInitialize first, which nulls every callback and sets SIM and
 * sessionExist true, and only then stores the handlers it was given. m_isRetryFunc stays null.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Remoting;

public class ServerWebRequest {

	public SERVER_TYPE	ServerType;					// このリクエストをどこのサーバに投げるか

	public string	stURL;							// アクセスするURL
	public WWWForm	oWWWForm;						// Postするデータ

	public string	stReturn;						// 帰ってきた文字列
	public Dictionary<string,string> dcResponseHeader;	// 帰ってきたヘッダ(エラーチェックはしない)

	// ステータスエラーが起きた場合、リトライする。
	public bool	m_IsTime;							// 1秒おきのリトライの場合true/数秒おきのリトライの場合はfalse
	public string	m_RequestType;					// (CUpdate.HTTPResult用)どのリクエストでエラーが起きたのか。
	public ServerResponseDelegate m_respDlgt;	// エラーが起きなかったときに呼ぶもの
	public ServerResponseDelegate m_respErrDlgt;	// エラーが起きたときに呼ぶもの
	public ServerWebAccessManager.ErrorMessageHandler m_errmsgHandler;				// エラー時メッセージ用
	public ServerWebAccessManager.ErrorMessageHandler m_errmsgHandlerFatal;			// エラー時メッセージ用(リトライあり)
	public ServerWebAccessManager.IsRetryFunc m_isRetryFunc;
	public	ServerWebRequestFunctions m_FuncObj;	// リクエスト～レスポンス用

	public bool sessionExist;						// セッションが必要かどうかを保持

	public enum Phase {
		WaitResponse = 0,	// レスポンスの到着待ち
		Complete         ,	// 解析完了
		Error            ,	// 上記の何れかで発生した例外
		MAX
	}
	private Phase			ePhase;									// 解析段階
	private System.Exception	exception;								// 例外

	public ServerWebRequest(string stURL,  WWWForm oWWWForm, ServerResponseDelegate dlgt, ServerResponseDelegate errDlgt, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, string sw_tag, ServerWebRequestFunctions funcs) {
	
		commonInitialize(stURL, sw_tag);

		this.oWWWForm = oWWWForm;
		m_respDlgt    = dlgt;
		m_respErrDlgt = errDlgt;
		m_errmsgHandler = errmsgHandler;
		m_errmsgHandlerFatal = errmsgHandlerFatal;
		m_isRetryFunc = null;
		m_FuncObj = funcs;
	}

	public Phase    phase     { get { return ePhase;}}	// 現在の段階
	public Exception Exception {							// 捕捉した例外
		get { return exception;}
		// Setting null keeps the current phase, so clearing an exception does not by itself leave
		// Error.
		set {
			exception = value;
			if(exception != null) ePhase = Phase.Error;		// exceptionにセットした時点で止まるので
		}
	}
	public bool isDone  {									// パース処理を開始してよいフラグ
		get { return ePhase == Phase.Complete;}
		set {
			// Setting true always wins, even over Error. Setting false returns to WaitResponse
			// only when no error is recorded.
			if(value)                 ePhase = Phase.Complete;
			else if(ePhase != Phase.Error) ePhase = Phase.WaitResponse;
		}
	}
	public bool isError { get { return ePhase == Phase.Error;}	// 例外が起きていたらtrue
	}

	/**
	 * リトライ用の状態リセットを行う
	 */
	public void ResetForRetry()
	{
		// This clears the reply and the error but keeps the URL, form, callbacks and server type,
		// so the same object can be sent again.
		exception = null;
		stReturn = null;
		dcResponseHeader = null;
		ePhase = Phase.WaitResponse;
	}

	protected void commonInitialize(string stURL, string type)
	{
		this.stURL   = stURL;
		m_RequestType = type;
		exception = null;
		stReturn  = null;
		dcResponseHeader = null;
		ePhase  = Phase.WaitResponse;

		// REQUEST用情報
		m_FuncObj = null;

		// 認証用情報
		m_respDlgt    = null;
		m_respErrDlgt = null;
		m_errmsgHandler = null;
		m_errmsgHandlerFatal = null;
		m_isRetryFunc = null;
		sessionExist = true;
		ServerType   = SERVER_TYPE.SIM;
	}
}
