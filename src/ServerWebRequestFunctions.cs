using UnityEngine;

/// <summary>
/// 本体で必要な関数まとめ
/// </summary>
public abstract class ServerWebRequestFunctions
{
	/// <summary>
	/// どこのサーバに投げるか: ゲーム(SIM)サーバとチャットサーバ
	/// </summary>
	public enum SERVER_TYPE
	{
		SIM,
		CHAT,
	}

	/// <summary>
	/// Called with the server type when a request ends (the success or the error handler).
	/// </summary>
	public delegate void ServerResponseDelegate(SERVER_TYPE serverType);

	/// <summary>
	/// Factory pair that each request type registers in its constructor, so callers build requests
	/// and responses without knowing the concrete type.
	/// </summary>
	public delegate ServerWebResponse ServerResponseFactoryDelegate();

	public delegate ServerWebRequest ServerWebRequestFactoryDelegate(   ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
	                                                                    ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
	                                                                    ServerWebRequestFunctions funcs);

	/// <summary>
	/// RequestFactoryを格納します
	/// </summary>
	public ServerWebRequestFactoryDelegate ReqFactoryDelegate = null;

	/// <summary>
	/// ResponseFactoryを格納します
	/// </summary>
	public ServerResponseFactoryDelegate RespFactoryDelegate = null;
}
