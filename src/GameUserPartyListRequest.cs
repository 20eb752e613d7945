/*
 * Builds the request that posts one int, party_no, to game/UserPartyList.do. Create forwards it to
 * the private constructor, which stores it and registers RequestFactory, bound to this instance,
 * and a shared static ResponseFactory delegate with the ServerWebRequestFunctions base.
 * RequestFactory supplies NetworkContext.baseURL to RequestFactory_Common, which builds the form.
 * A new GameUserPartyListResponse receives the reply.
 */
using MasterDataTable;

/// <summary>
/// ユニットパーティー一覧取得
/// </summary>
public class GameUserPartyListRequest : ServerWebRequestFunctions
{
	//パラメータ
	public int party_no;

	/// <summary>
	/// ユニットパーティー一覧取得 のリクエスト構築
	/// </summary>
	//リクエストからレスポンスのファクトリメソッドデリゲート
	private static ServerWebRequestFunctions.ServerResponseFactoryDelegate createResponseDelegate
		= new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameUserPartyListRequest.ResponseFactory);

	//リクエスト構築生成
	private GameUserPartyListRequest(int party_no)
		: base()
	{
		// リクエストファクトリの委譲
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = GameUserPartyListRequest.createResponseDelegate;
		// The value stays in a public field and is read again at build time, so a later assignment
		// replaces it.
		this.party_no = party_no;
	}

	//リクエスト構築定義メソッド
	public static GameUserPartyListRequest Create(int party_no)
	{
		return new GameUserPartyListRequest(
			party_no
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
		string url = stBaseURL + "game/UserPartyList.do";

		// 送信フォーム構築
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		// party_no is always added, with no range check. For example, 3 posts party_no=3, and 0 or
		// a negative number is sent as written.
		form.AddField("party_no", party_no.ToString());

		// ServerWebRequest返却
		return new ServerWebRequest(
			url
			, form
			, rspDelegate
			, rspErrDelegate
			, errmsgHandler
			, errmsgHandlerFatal
			, funcs: funcs
			, sw_tag: "GameUserPartyList"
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
		// path directly, so it has to end in a separator.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	//レスポンス生成メソッド
	public static ServerWebResponse ResponseFactory()
	{
		return new GameUserPartyListResponse();
	}
}
