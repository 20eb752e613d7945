/*
 * Builds the request that posts fifteen numeric values to game/UnitPartySet.do. Create passes them
 * unchanged to the private constructor, which copies each into a public field of the same name.
 * The constructor also registers RequestFactory, bound to this instance, and a shared static
 * ResponseFactory delegate with the ServerWebRequestFunctions base. When the base calls
 * RequestFactory, it supplies NetworkContext.baseURL, and RequestFactory_Common writes every field
 * into the form under its own name. A new GameUnitPartySetResponse receives the reply.
 */
using MasterDataTable;

/// <summary>
/// ユニットパーティー登録
/// </summary>
public class GameUnitPartySetRequest : ServerWebRequestFunctions
{
	//パラメータ
	public int pt_no;
	/// <summary>
	/// These public fields are read only when RequestFactory_Common runs, so a value changed after
	/// Create but before the request is built is the one posted.
	/// </summary>
	public long c1;
	public long u1;
	public long u2;
	public long u3;
	public long u4;
	public long u5;
	public long u6;
	public long s1;
	public long s2;
	public long s3;
	public long s4;
	public long s5;
	public long s6;
	public int main;

	/// <summary>
	/// ユニットパーティー登録 のリクエスト構築
	/// </summary>
	//リクエストからレスポンスのファクトリメソッドデリゲート
	private static ServerWebRequestFunctions.ServerResponseFactoryDelegate createResponseDelegate
		= new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameUnitPartySetRequest.ResponseFactory);

	//リクエスト構築生成
	private GameUnitPartySetRequest(int pt_no, long c1, long u1, long u2, long u3, long u4, long u5, long u6, long s1, long s2, long s3, long s4, long s5, long s6, int main)
		: base()
	{
		// リクエストファクトリの委譲
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = GameUnitPartySetRequest.createResponseDelegate;
		this.pt_no = pt_no;
		this.c1 = c1;
		this.u1 = u1;
		this.u2 = u2;
		this.u3 = u3;
		this.u4 = u4;
		this.u5 = u5;
		this.u6 = u6;
		this.s1 = s1;
		this.s2 = s2;
		this.s3 = s3;
		this.s4 = s4;
		this.s5 = s5;
		this.s6 = s6;
		this.main = main;
	}

	//リクエスト構築定義メソッド
	public static GameUnitPartySetRequest Create(int pt_no, long c1, long u1, long u2, long u3, long u4, long u5, long u6, long s1, long s2, long s3, long s4, long s5, long s6, int main)
	{
		// Arguments are forwarded in declaration order. Most of them are long, so swapping two
		// still compiles, and the call sites must follow the constructor's order exactly.
		return new GameUnitPartySetRequest(
			pt_no,
			c1,
			u1,
			u2,
			u3,
			u4,
			u5,
			u6,
			s1,
			s2,
			s3,
			s4,
			s5,
			s6,
			main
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
		string url = stBaseURL + "game/UnitPartySet.do";

		// 送信フォーム構築
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		// Every field is always added, with no check on its value. A zero is posted as "0", not
		// left out, so the form always carries all fifteen keys from pt_no through main.
		form.AddField("pt_no", pt_no.ToString());
		form.AddField("c1", c1.ToString());
		form.AddField("u1", u1.ToString());
		form.AddField("u2", u2.ToString());
		form.AddField("u3", u3.ToString());
		form.AddField("u4", u4.ToString());
		form.AddField("u5", u5.ToString());
		form.AddField("u6", u6.ToString());
		form.AddField("s1", s1.ToString());
		form.AddField("s2", s2.ToString());
		form.AddField("s3", s3.ToString());
		form.AddField("s4", s4.ToString());
		form.AddField("s5", s5.ToString());
		form.AddField("s6", s6.ToString());
		form.AddField("main", main.ToString());

		// ServerWebRequest返却
		return new ServerWebRequest(
			url
			, form
			, rspDelegate
			, rspErrDelegate
			, errmsgHandler
			, errmsgHandlerFatal
			, funcs: funcs
			, sw_tag: "GameUnitPartySet"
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
		// The base URL is taken from NetworkContext at the moment the request is built, and the
		// path is appended with no separator added.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	//レスポンス生成メソッド
	public static ServerWebResponse ResponseFactory()
	{
		return new GameUnitPartySetResponse();
	}
}
