/*
 * Builds the request that posts a long uniq_id and four int values, hp, atk, def and agi, to
 * game/UnitRemodelExec.do. Create forwards them in order to the private constructor, which copies
 * them into public fields and registers RequestFactory, bound to this instance, and a shared
 * static ResponseFactory delegate with the ServerWebRequestFunctions base. RequestFactory supplies
 * NetworkContext.baseURL to RequestFactory_Common, which adds all five fields to the form. A new
 * GameUnitRemodelExecResponse takes the reply.
 */
using MasterDataTable;

/// <summary>
/// 特訓内容登録
/// </summary>
public class GameUnitRemodelExecRequest : ServerWebRequestFunctions
{
	//パラメータ
	public long uniq_id;
	/// <summary>
	/// The four int fields share one type, so the order of arguments at each Create call must match
	/// hp, atk, def, agi, or values end up under the wrong keys.
	/// </summary>
	public int hp;
	public int atk;
	public int def;
	public int agi;

	/// <summary>
	/// 特訓内容登録 のリクエスト構築
	/// </summary>
	//リクエストからレスポンスのファクトリメソッドデリゲート
	private static ServerWebRequestFunctions.ServerResponseFactoryDelegate createResponseDelegate
		= new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameUnitRemodelExecRequest.ResponseFactory);

	//リクエスト構築生成
	private GameUnitRemodelExecRequest(long uniq_id, int hp, int atk, int def, int agi)
		: base()
	{
		// リクエストファクトリの委譲
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = GameUnitRemodelExecRequest.createResponseDelegate;
		this.uniq_id = uniq_id;
		this.hp = hp;
		this.atk = atk;
		this.def = def;
		this.agi = agi;
	}

	//リクエスト構築定義メソッド
	public static GameUnitRemodelExecRequest Create(long uniq_id, int hp, int atk, int def, int agi)
	{
		return new GameUnitRemodelExecRequest(
			uniq_id,
			hp,
			atk,
			def,
			agi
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
		string url = stBaseURL + "game/UnitRemodelExec.do";

		// 送信フォーム構築
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		// All five keys are always sent. With hp 10, atk 0, def 0 and agi 5, the form still
		// carries atk=0 and def=0. Negative values are passed through with their minus sign.
		form.AddField("uniq_id", uniq_id.ToString());
		form.AddField("hp", hp.ToString());
		form.AddField("atk", atk.ToString());
		form.AddField("def", def.ToString());
		form.AddField("agi", agi.ToString());

		// ServerWebRequest返却
		return new ServerWebRequest(
			url
			, form
			, rspDelegate
			, rspErrDelegate
			, errmsgHandler
			, errmsgHandlerFatal
			, funcs: funcs
			, sw_tag: "GameUnitRemodelExec"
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
		// The base URL is read from NetworkContext each time a request is built and is
		// concatenated without adding a separator.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	//レスポンス生成メソッド
	public static ServerWebResponse ResponseFactory()
	{
		return new GameUnitRemodelExecResponse();
	}
}
