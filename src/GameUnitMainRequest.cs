/*
 * Builds a request with no parameters for game/UnitMain.do. Create reaches the private
 * constructor, which registers RequestFactory, bound to this instance, and a shared static
 * delegate to ResponseFactory with the ServerWebRequestFunctions base. RequestFactory adds
 * NetworkContext.baseURL and hands off to RequestFactory_Common, which posts an empty form inside
 * a ServerWebRequest.
 */
using MasterDataTable;

/// <summary>
/// チェンジユニット選択
/// </summary>
public class GameUnitMainRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// チェンジユニット選択 のリクエスト構築
	/// </summary>
	//リクエストからレスポンスのファクトリメソッドデリゲート
	private static ServerWebRequestFunctions.ServerResponseFactoryDelegate createResponseDelegate
		= new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameUnitMainRequest.ResponseFactory);

	//リクエスト構築生成
	private GameUnitMainRequest()
		: base()
	{
		// リクエストファクトリの委譲
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = GameUnitMainRequest.createResponseDelegate;
	}

	//リクエスト構築定義メソッド
	public static GameUnitMainRequest Create()
	{
		return new GameUnitMainRequest(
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
		string url = stBaseURL + "game/UnitMain.do";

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
			, sw_tag: "GameUnitMain"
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
		// NetworkContext.baseURL is read when the base invokes this delegate, not when Create
		// runs. It is joined to the path with no separator, so it must end in one itself.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	//レスポンス生成メソッド
	public static ServerWebResponse ResponseFactory()
	{
		// Each call returns a new response object, so replies to separate requests stay apart even
		// though all instances share one delegate.
		return new GameUnitMainResponse();
	}
}
