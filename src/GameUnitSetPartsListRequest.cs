/*
 * Builds the request that posts a long uniq_id and an int slot to game/UnitSetPartsList.do. Create
 * forwards both to the private constructor, which stores them in public fields and registers
 * RequestFactory, bound to this instance, and a shared static ResponseFactory delegate with the
 * ServerWebRequestFunctions base. RequestFactory supplies NetworkContext.baseURL to
 * RequestFactory_Common, which builds the two-field form. A new GameUnitSetPartsListResponse
 * receives the reply.
 */
using MasterDataTable;

/// <summary>
/// チェンジスロット情報取得
/// </summary>
public class GameUnitSetPartsListRequest : ServerWebRequestFunctions
{
	//パラメータ
	public long uniq_id;
	/// <summary>
	/// slot is an int and is posted as given, with no range check on this side.
	/// </summary>
	public int slot;

	/// <summary>
	/// チェンジスロット情報取得 のリクエスト構築
	/// </summary>
	//リクエストからレスポンスのファクトリメソッドデリゲート
	private static ServerWebRequestFunctions.ServerResponseFactoryDelegate createResponseDelegate
		= new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameUnitSetPartsListRequest.ResponseFactory);

	//リクエスト構築生成
	private GameUnitSetPartsListRequest(long uniq_id, int slot)
		: base()
	{
		// リクエストファクトリの委譲
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = GameUnitSetPartsListRequest.createResponseDelegate;
		this.uniq_id = uniq_id;
		// The fields stay public and are read again when the form is built, so later assignments
		// replace these values.
		this.slot = slot;
	}

	//リクエスト構築定義メソッド
	public static GameUnitSetPartsListRequest Create(long uniq_id, int slot)
	{
		return new GameUnitSetPartsListRequest(
			uniq_id,
			slot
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
		string url = stBaseURL + "game/UnitSetPartsList.do";

		// 送信フォーム構築
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		// Both keys are always present. For example, uniq_id 500 and slot 2 post uniq_id=500 and
		// slot=2, and slot 0 posts "0".
		form.AddField("uniq_id", uniq_id.ToString());
		form.AddField("slot", slot.ToString());

		// ServerWebRequest返却
		return new ServerWebRequest(
			url
			, form
			, rspDelegate
			, rspErrDelegate
			, errmsgHandler
			, errmsgHandlerFatal
			, funcs: funcs
			, sw_tag: "GameUnitSetPartsList"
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
		// NetworkContext.baseURL is read on each call and concatenated with the path as-is.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	//レスポンス生成メソッド
	public static ServerWebResponse ResponseFactory()
	{
		return new GameUnitSetPartsListResponse();
	}
}
