/*
 * Builds the request that posts one long, uniq_id, to game/UserCardDetailRemodel.do. Create passes
 * the value to the private constructor, which stores it and registers RequestFactory, bound to
 * this instance, and a shared static ResponseFactory delegate with the ServerWebRequestFunctions
 * base. RequestFactory supplies NetworkContext.baseURL to RequestFactory_Common, which builds a
 * one-field form. A new GameUserCardDetailRemodelResponse takes the reply.
 */
using MasterDataTable;

/// <summary>
/// ユニットの概要画面を開く（育成専用）
/// </summary>
public class GameUserCardDetailRemodelRequest : ServerWebRequestFunctions
{
	//パラメータ
	public long uniq_id;

	/// <summary>
	/// ユニットの概要画面を開く（育成専用） のリクエスト構築
	/// </summary>
	//リクエストからレスポンスのファクトリメソッドデリゲート
	private static ServerWebRequestFunctions.ServerResponseFactoryDelegate createResponseDelegate
		= new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameUserCardDetailRemodelRequest.ResponseFactory);

	//リクエスト構築生成
	private GameUserCardDetailRemodelRequest(long uniq_id)
		: base()
	{
		// リクエストファクトリの委譲
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = GameUserCardDetailRemodelRequest.createResponseDelegate;
		// The public field is read again when the form is built, so assigning it after Create
		// changes the posted value.
		this.uniq_id = uniq_id;
	}

	//リクエスト構築定義メソッド
	public static GameUserCardDetailRemodelRequest Create(long uniq_id)
	{
		return new GameUserCardDetailRemodelRequest(
			uniq_id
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
		string url = stBaseURL + "game/UserCardDetailRemodel.do";

		// 送信フォーム構築
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		// uniq_id is always sent as decimal text. For example, 1234 posts uniq_id=1234, and 0 is
		// sent rather than skipped.
		form.AddField("uniq_id", uniq_id.ToString());

		// ServerWebRequest返却
		return new ServerWebRequest(
			url
			, form
			, rspDelegate
			, rspErrDelegate
			, errmsgHandler
			, errmsgHandlerFatal
			, funcs: funcs
			, sw_tag: "GameUserCardDetailRemodel"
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
		// NetworkContext.baseURL is looked up on each call and must end with a separator, because
		// the path is appended to it directly.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	//レスポンス生成メソッド
	public static ServerWebResponse ResponseFactory()
	{
		return new GameUserCardDetailRemodelResponse();
	}
}
