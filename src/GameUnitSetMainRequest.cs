/*
 * Builds the request that posts two long values, b_uniq_id and s_uniq_id, to game/UnitSetMain.do.
 * Create forwards them to the private constructor, which stores them in public fields and
 * registers two delegates with the ServerWebRequestFunctions base: RequestFactory, bound to this
 * instance, and a shared static delegate to ResponseFactory. RequestFactory adds
 * NetworkContext.baseURL and calls RequestFactory_Common, which builds the form. A new
 * GameUnitSetMainResponse receives the reply.
 */
using MasterDataTable;

/// <summary>
/// 指定ユニット選択
/// </summary>
public class GameUnitSetMainRequest : ServerWebRequestFunctions
{
	//パラメータ
	public long b_uniq_id;
	/// <summary>
	/// Both fields are long, so passing the two arguments in swapped order compiles and posts each
	/// value under the other's key.
	/// </summary>
	public long s_uniq_id;

	/// <summary>
	/// 指定ユニット選択 のリクエスト構築
	/// </summary>
	//リクエストからレスポンスのファクトリメソッドデリゲート
	private static ServerWebRequestFunctions.ServerResponseFactoryDelegate createResponseDelegate
		= new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameUnitSetMainRequest.ResponseFactory);

	//リクエスト構築生成
	private GameUnitSetMainRequest(long b_uniq_id, long s_uniq_id)
		: base()
	{
		// リクエストファクトリの委譲
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = GameUnitSetMainRequest.createResponseDelegate;
		this.b_uniq_id = b_uniq_id;
		this.s_uniq_id = s_uniq_id;
	}

	//リクエスト構築定義メソッド
	public static GameUnitSetMainRequest Create(long b_uniq_id, long s_uniq_id)
	{
		return new GameUnitSetMainRequest(
			b_uniq_id,
			s_uniq_id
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
		string url = stBaseURL + "game/UnitSetMain.do";

		// 送信フォーム構築
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		// b_uniq_id is added before s_uniq_id, each as decimal text. For example, 7 and 12 post
		// b_uniq_id=7 and s_uniq_id=12.
		form.AddField("b_uniq_id", b_uniq_id.ToString());
		form.AddField("s_uniq_id", s_uniq_id.ToString());

		// ServerWebRequest返却
		return new ServerWebRequest(
			url
			, form
			, rspDelegate
			, rspErrDelegate
			, errmsgHandler
			, errmsgHandlerFatal
			, funcs: funcs
			, sw_tag: "GameUnitSetMain"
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
		// NetworkContext.baseURL is read at build time, not at Create, and must end in a separator
		// because the path is appended directly.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	//レスポンス生成メソッド
	public static ServerWebResponse ResponseFactory()
	{
		return new GameUnitSetMainResponse();
	}
}
