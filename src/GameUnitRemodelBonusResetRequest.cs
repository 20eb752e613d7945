/*
 * Builds the request that posts one long, uniq_id, to game/UnitRemodelBonusReset.do. Create
 * reaches the private constructor, which stores the value and registers RequestFactory, bound to
 * this instance, and a shared static ResponseFactory delegate with the ServerWebRequestFunctions
 * base. RequestFactory passes NetworkContext.baseURL to RequestFactory_Common, which builds a
 * one-field form inside a ServerWebRequest. A new GameUnitRemodelBonusResetResponse receives the
 * reply.
 */
using MasterDataTable;

/// <summary>
/// 特訓ボーナスリセット
/// </summary>
public class GameUnitRemodelBonusResetRequest : ServerWebRequestFunctions
{
	//パラメータ
	public long uniq_id;

	/// <summary>
	/// 特訓ボーナスリセット のリクエスト構築
	/// </summary>
	//リクエストからレスポンスのファクトリメソッドデリゲート
	private static ServerWebRequestFunctions.ServerResponseFactoryDelegate createResponseDelegate
		= new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameUnitRemodelBonusResetRequest.ResponseFactory);

	//リクエスト構築生成
	private GameUnitRemodelBonusResetRequest(long uniq_id)
		: base()
	{
		// リクエストファクトリの委譲
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = GameUnitRemodelBonusResetRequest.createResponseDelegate;
		// The value is read again when the form is built, so changing the public field after
		// Create changes the posted value.
		this.uniq_id = uniq_id;
	}

	//リクエスト構築定義メソッド
	public static GameUnitRemodelBonusResetRequest Create(long uniq_id)
	{
		return new GameUnitRemodelBonusResetRequest(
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
		string url = stBaseURL + "game/UnitRemodelBonusReset.do";

		// 送信フォーム構築
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		// The field is always added. For example, uniq_id 42 posts uniq_id=42, and 0 posts "0".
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
			, sw_tag: "GameUnitRemodelBonusReset"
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
		// NetworkContext.baseURL is joined to the path with nothing in between, so it has to end
		// with a separator.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	//レスポンス生成メソッド
	public static ServerWebResponse ResponseFactory()
	{
		// A fresh response object is made each time the shared static delegate is invoked.
		return new GameUnitRemodelBonusResetResponse();
	}
}
