/*
 * Builds a request with no parameters for game/UserCardList.do. Create calls the private
 * constructor, which registers RequestFactory, bound to this instance, and a shared static
 * ResponseFactory delegate with the ServerWebRequestFunctions base. RequestFactory supplies
 * NetworkContext.baseURL to RequestFactory_Common, which posts an empty form inside a
 * ServerWebRequest.
 */
using MasterDataTable;

/// <summary>
/// ユニット強化/付替え
/// </summary>
public class GameUserCardListRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// ユニット強化/付替え のリクエスト構築
	/// </summary>
	//リクエストからレスポンスのファクトリメソッドデリゲート
	private static ServerWebRequestFunctions.ServerResponseFactoryDelegate createResponseDelegate
		= new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameUserCardListRequest.ResponseFactory);

	//リクエスト構築生成
	private GameUserCardListRequest()
		: base()
	{
		// リクエストファクトリの委譲
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		// Every instance registers the same static delegate object, which points at
		// ResponseFactory.
		this.RespFactoryDelegate = GameUserCardListRequest.createResponseDelegate;
	}

	//リクエスト構築定義メソッド
	public static GameUserCardListRequest Create()
	{
		return new GameUserCardListRequest(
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
		string url = stBaseURL + "game/UserCardList.do";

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
			, sw_tag: "GameUserCardList"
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
		// NetworkContext.baseURL is read each time this delegate runs, not at Create, and is
		// concatenated with the path without a separator.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	//レスポンス生成メソッド
	public static ServerWebResponse ResponseFactory()
	{
		// Each call hands back a new response object, so no reply state is carried between
		// requests.
		return new GameUserCardListResponse();
	}
}
