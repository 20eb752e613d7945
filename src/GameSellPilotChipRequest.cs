/*
 * Builds the request that posts an array of long values to game/SellPilotChip.do, one form entry
 * per element under the repeated key pc. Callers get an instance only through Create, whose
 * private constructor stores the array and registers two delegates with the
 * ServerWebRequestFunctions base: RequestFactory, bound to this instance, and a shared static
 * delegate to ResponseFactory. RequestFactory passes NetworkContext.baseURL to
 * RequestFactory_Common, which builds the form and the ServerWebRequest, and ResponseFactory
 * supplies a fresh GameSellPilotChipResponse for the reply.
 */
using MasterDataTable;

/// <summary>
/// 欠片売却実行
/// </summary>
public class GameSellPilotChipRequest : ServerWebRequestFunctions
{
	//パラメータ
	public long[] pc;

	/// <summary>
	/// 欠片売却実行 のリクエスト構築
	/// </summary>
	//リクエストからレスポンスのファクトリメソッドデリゲート
	private static ServerWebRequestFunctions.ServerResponseFactoryDelegate createResponseDelegate
		= new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameSellPilotChipRequest.ResponseFactory);

	//リクエスト構築生成
	private GameSellPilotChipRequest(long[] pc)
		: base()
	{
		// リクエストファクトリの委譲
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = GameSellPilotChipRequest.createResponseDelegate;
		// Only the array reference is stored, so if the caller edits the elements after Create,
		// the edited values are what gets posted.
		this.pc = pc;
	}

	//リクエスト構築定義メソッド
	public static GameSellPilotChipRequest Create(long[] pc)
	{
		return new GameSellPilotChipRequest(
			pc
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
		string url = stBaseURL + "game/SellPilotChip.do";

		// 送信フォーム構築
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		// A null or empty array adds nothing, and the form is posted with no pc entry; {5, 9} adds
		// pc=5 and then pc=9, keeping array order and any duplicates.
		if (pc != null && pc.Length > 0)
		{
			foreach (var one in pc)
			{
				form.AddField("pc", one.ToString());
			}
		}

		// ServerWebRequest返却
		return new ServerWebRequest(
			url
			, form
			, rspDelegate
			, rspErrDelegate
			, errmsgHandler
			, errmsgHandlerFatal
			, funcs: funcs
			, sw_tag: "GameSellPilotChip"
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
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	//レスポンス生成メソッド
	public static ServerWebResponse ResponseFactory()
	{
		return new GameSellPilotChipResponse();
	}
}
