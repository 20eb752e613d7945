/*
 * Sends requests and turns their replies into response objects looked up by integer handle.
 * Request builds the request through funcs.ReqFactoryDelegate and hands it to the
 * ServerWebAccessManager instance for its ServerType. StartResponse reads the request's reply text
 * and exception as they stand, so it needs a finished request. It parses the reply, runs the
 * response's ParseResponse, and stores the result under a new handle for GetResponse. EndResponse
 * sets that slot back to null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/**
 * ServerWebAccessManager的なにかをかばう
 */
public class ServerWebRequestFacade : SingletonBase<ServerWebRequestFacade>{

	private Dictionary<int,ServerWebResponse> dicServerWebResponse = new Dictionary<int, ServerWebResponse>();
	private int mHandleCount = 0;

	// フレームのどのくらいの割合を消費していいか
	public float mFrameOccupyRate  = 0.9f;
	// フレーム終了間際にどのくらい処理を終わらせるか
	public float mFrameMinProcRate = 0.4f;

	private ServerWebRequestFacade(){ 
	}

	/**
	 * 外向きのAPI
	 */
	public static ServerWebRequest Request(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,ServerWebRequestFunctions funcs, ServerWebAccessManager.ErrorMessageHandler errmsgHandler = null, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal = null)
	{
		return Instance._request( rspDelegate,  rspErrDelegate, errmsgHandler,  errmsgHandlerFatal, funcs);
	}


	/**
	 * Responseの非同期処理を開始する。戻り値はハンドル
	 */
	public static int StartResponse(ServerWebRequest oServerWebRequest)
	{
		return Instance._response(oServerWebRequest);
	}

	/**
	 * Responseを取得する
	 */
	public static ServerWebResponse GetResponse(int handle)
	{
		// This returns null both for an unknown handle and for a slot set to null, so callers
		// cannot tell the two apart.
		if( Instance.dicServerWebResponse.ContainsKey(handle)){
			return Instance.dicServerWebResponse[handle];
		}
		return null;
	}

	/**
	 * Responseのハンドルを破棄する
	 */
	public static void EndResponse(int handle)
	{
		if( Instance != null){
			// Writing through the indexer adds the key if it is absent, and the entry stays in the
			// dictionary holding null.
			Instance.dicServerWebResponse[handle] = null;
		}
	}

	public static void Abort(ServerWebRequest oServerWebRequest){

		if( Instance != null){
			Instance._abort(oServerWebRequest);
		}
	}

	protected override void OnSingletonAwake()
	{
	}
	
	protected override void OnSingletonDestroy()
	{
		StopAllCoroutines();
	}



	// サーバー処理はServerWebAccessManagerへ投げ、帰ってきた結果をResponseに書き込む
	private ServerWebRequest _request(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		ServerWebRequest oServerWebRequest = funcs.ReqFactoryDelegate(rspDelegate,rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs);
		ServerWebAccessManager.Instance(oServerWebRequest.ServerType).Request(oServerWebRequest);

		return oServerWebRequest;
	}

	// Response処理 Coroutine化し、ハンドルを返す
	private int _response(ServerWebRequest oServerWebRequest)
	{
		// The pre-increment makes the first handle 1, and each call gets a new one.
		int handle = ++mHandleCount;
		// The coroutine has no yield return, so StartCoroutine runs it to the end before returning
		// and the handle's slot is already set.
		StartCoroutine(_response_core(oServerWebRequest, handle));
		return handle;
	}

	// Responseの非同期処理
	private IEnumerator _response_core(ServerWebRequest oServerWebRequest, int handle){

		// 最初にnull、レスポンス作成完了時に非null
		dicServerWebResponse[handle] = null;

		// サーバから上がってきた結果を変換
		ServerWebResponse oServerWebResponse = oServerWebRequest.m_FuncObj.RespFactoryDelegate();
		// A factory that returns null falls back to ErrorResponse, so every path below has an
		// object to record the error on.
		if(oServerWebResponse == null) {
			oServerWebResponse = new ErrorResponse();
		}

		// 通信例外は非同期シーケンスに入る前に終わらせておく
		if(oServerWebRequest.Exception != null){
			oServerWebResponse.SetException(oServerWebRequest.Exception);
			dicServerWebResponse[handle] = oServerWebResponse;
			yield break;
		}

		ServerSimpleJSONAsync parser = null;
		try{
			// Construction and logging share one try, so an exception from either one is recorded,
			// and logging is skipped if construction throws.
			parser = new ServerSimpleJSONAsync(oServerWebRequest.stReturn, true);
			ServerLogRecord.LogResponse(oServerWebRequest.stReturn, oServerWebRequest.m_RequestType);
		} catch(System.Exception e) {
			oServerWebResponse.SetException(e);
			dicServerWebResponse[handle] = oServerWebResponse;
			yield break;
		}

		float limMaxFrameTime = (1.0f / Application.targetFrameRate) * mFrameOccupyRate;
		float limMinFrameTime = (1.0f / Application.targetFrameRate) * mFrameMinProcRate;

		// 小分けにして返されたパース済み辞書
		IEnumerator itr = parser.parseAsync();

		while(true){
			// A value the parser cannot read throws out of MoveNext; it is recorded like the others.
			bool more;
			try{
				more = itr.MoveNext();
			} catch(System.Exception e) {
				oServerWebResponse.SetException(e);
				dicServerWebResponse[handle] = oServerWebResponse;
				yield break;
			}

			// 例外が飛んだら終了
			if(parser.Exception != null) {
				// The parser can also report a failure through its Exception property without
				// throwing, so this is checked after every step, before the loop decides to stop.
				oServerWebResponse.SetException(parser.Exception);
				dicServerWebResponse[handle] = oServerWebResponse;
				yield break;
			}
			if(!more) break;
		}

		Dictionary<string,object> dicParsedResult = parser.ResultDictionary;
		if(dicParsedResult == null){
			// A missing parse result becomes an error-shaped reply with res -1 so
			// ParseResponse still gets a dictionary.
			dicParsedResult = new Dictionary<string, object>();
			dicParsedResult["res"]   = -1;
			dicParsedResult["msg"]  = "(no message)";
		}

		// Response解析処理へ
		itr = oServerWebResponse.ParseResponse(dicParsedResult);

		// The first step that sets the response's exception ends the loop early, and the response
		// is stored under the handle either way.
		while(itr.MoveNext()){

			// 例外が返ってきたら終了
			if(oServerWebResponse.exception != null){
				dicServerWebResponse[handle] = oServerWebResponse;
				yield break;
			}
		}
		dicServerWebResponse[handle] = oServerWebResponse;
	}

	// 通信の中止
	private void _abort(ServerWebRequest oServerWebRequest){
		// Abort goes to the same manager instance that Request used, chosen by the request's
		// ServerType.
		ServerWebAccessManager.Instance(oServerWebRequest.ServerType).Abort(oServerWebRequest);
	}
	
}
