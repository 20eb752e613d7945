/*
 * Builds a request with no parameters for game/UnitTop.do. The private constructor, reached only
 * through Create, registers RequestFactory, bound to this instance, and a shared static delegate
 * to ResponseFactory with the ServerWebRequestFunctions base. When the base calls RequestFactory,
 * it passes NetworkContext.baseURL to RequestFactory_Common, which wraps an empty form in a
 * ServerWebRequest.
 */
using MasterDataTable;

/// <summary>
/// 特訓のトップページを開く
/// </summary>
public class GameUnitTopRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// 特訓のトップページを開く のリクエスト構築
	/// </summary>
	//リクエストからレスポンスのファクトリメソッドデリゲート
	private static ServerWebRequestFunctions.ServerResponseFactoryDelegate createResponseDelegate
		= new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameUnitTopRequest.ResponseFactory);

	//リクエスト構築生成
	private GameUnitTopRequest()
		: base()
	{
		// リクエストファクトリの委譲
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		// The response delegate is a single static object shared by every instance, and it is
		// created before the first constructor reads it.
		this.RespFactoryDelegate = GameUnitTopRequest.createResponseDelegate;
	}

	//リクエスト構築定義メソッド
	public static GameUnitTopRequest Create()
	{
		return new GameUnitTopRequest(
		);
	}

	//リクエスト生成メソッド
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate
		, ServerResponseDelegate rspErrDelegate
		, ServerWebAccessManager.ErrorMessageHandler errmsgHandler
		, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal
		, ServerWebRequestFunctions funcs
		, string stBaseURL
		)
	{
		//URL確定
		string url = stBaseURL + "game/UnitTop.do";

		// 送信フォーム構築
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();

		// ServerWebRequest返却
		return new ServerWebRequest(
			url
			, form
			, rspDelegate
			, rspErrDelegate
			, errmsgHandler
			, errmsgHandlerFatal
			, funcs: funcs
			, sw_tag: "GameUnitTop"
			) {
				sessionExist = true
				, ServerType = ServerWebRequestFunctions.SERVER_TYPE.SIM
			};
	}

	//リクエスト生成メソッド
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate
		, ServerResponseDelegate rspErrDelegate
		, ServerWebAccessManager.ErrorMessageHandler errmsgHandler
		, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal
		, ServerWebRequestFunctions funcs
		)
	{
		// The base URL is read from NetworkContext when the request is built and joined to the
		// path without a separator, so it must end in one.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	//レスポンス生成メソッド
	public static ServerWebResponse ResponseFactory()
	{
		// A new GameUnitTopResponse is created for every request.
		return new GameUnitTopResponse();
	}
}
