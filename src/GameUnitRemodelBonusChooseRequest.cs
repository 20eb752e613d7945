/*
 * Builds the request that posts a long uniq_id and an int bonus_id to
 * game/UnitRemodelBonusChoose.do. Create forwards both values to the private constructor, which
 * stores them in public fields and registers two delegates with the ServerWebRequestFunctions
 * base: RequestFactory, bound to this instance, and a shared static ResponseFactory delegate.
 * RequestFactory supplies NetworkContext.baseURL to RequestFactory_Common, and a new
 * GameUnitRemodelBonusChooseResponse receives the reply.
 */
using MasterDataTable;

/// <summary>
/// 特訓ボーナス選択
/// </summary>
public class GameUnitRemodelBonusChooseRequest : ServerWebRequestFunctions
{
	//パラメータ
	public long uniq_id;
	/// <summary>
	/// Both fields are public and are read only when the form is built, so assigning them after
	/// Create changes what is posted.
	/// </summary>
	public int bonus_id;

	/// <summary>
	/// 特訓ボーナス選択 のリクエスト構築
	/// </summary>
	//リクエストからレスポンスのファクトリメソッドデリゲート
	private static ServerWebRequestFunctions.ServerResponseFactoryDelegate createResponseDelegate
		= new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameUnitRemodelBonusChooseRequest.ResponseFactory);

	//リクエスト構築生成
	private GameUnitRemodelBonusChooseRequest(long uniq_id, int bonus_id)
		: base()
	{
		// リクエストファクトリの委譲
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = GameUnitRemodelBonusChooseRequest.createResponseDelegate;
		this.uniq_id = uniq_id;
		this.bonus_id = bonus_id;
	}

	//リクエスト構築定義メソッド
	public static GameUnitRemodelBonusChooseRequest Create(long uniq_id, int bonus_id)
	{
		return new GameUnitRemodelBonusChooseRequest(
			uniq_id,
			bonus_id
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
		string url = stBaseURL + "game/UnitRemodelBonusChoose.do";

		// 送信フォーム構築
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		// Values go out as decimal text under their field names. For example, uniq_id 1001 and
		// bonus_id 3 post uniq_id=1001 and bonus_id=3, and a zero is sent as "0" rather than
		// omitted.
		form.AddField("uniq_id", uniq_id.ToString());
		form.AddField("bonus_id", bonus_id.ToString());

		// ServerWebRequest返却
		return new ServerWebRequest(
			url
			, form
			, rspDelegate
			, rspErrDelegate
			, errmsgHandler
			, errmsgHandlerFatal
			, funcs: funcs
			, sw_tag: "GameUnitRemodelBonusChoose"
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
		// The base URL is fetched from NetworkContext at build time, not stored on the instance.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	//レスポンス生成メソッド
	public static ServerWebResponse ResponseFactory()
	{
		return new GameUnitRemodelBonusChooseResponse();
	}
}
