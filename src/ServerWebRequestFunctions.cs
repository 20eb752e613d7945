using UnityEngine;

/// <summary>
/// 本体で必要な関数まとめ
/// </summary>
public abstract class ServerWebRequestFunctions
{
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
