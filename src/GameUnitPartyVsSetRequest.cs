/*
 * Builds the request that posts fourteen numeric values to game/UnitPartyVsSet.do. Create forwards
 * them to the private constructor, which copies each into a public field of the same name. The
 * constructor also registers RequestFactory, bound to this instance, and a shared static
 * ResponseFactory delegate with the ServerWebRequestFunctions base. RequestFactory supplies
 * NetworkContext.baseURL to RequestFactory_Common, which adds every field to the form under its
 * own name. A new GameUnitPartyVsSetResponse takes the reply.
 */
using MasterDataTable;

/// <summary>
/// ユニットパーティー対戦相手登録
/// </summary>
public class GameUnitPartyVsSetRequest : ServerWebRequestFunctions
{
	//パラメータ
	public int pt_no;
	/// <summary>
	/// c1, g1 and u1 through u5 are long, while p1 through p5 and l_pos are int. All are turned
	/// into text with ToString, so u1 = 3000000000 posts as "3000000000" without overflow.
	/// </summary>
	public long c1;
	public long g1;
	public long u1;
	public long u2;
	public long u3;
	public long u4;
	public long u5;
	public int p1;
	public int p2;
	public int p3;
	public int p4;
	public int p5;
	public int l_pos;

	/// <summary>
	/// ユニットパーティー対戦相手登録 のリクエスト構築
	/// </summary>
	//リクエストからレスポンスのファクトリメソッドデリゲート
	private static ServerWebRequestFunctions.ServerResponseFactoryDelegate createResponseDelegate
		= new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameUnitPartyVsSetRequest.ResponseFactory);

	//リクエスト構築生成
	private GameUnitPartyVsSetRequest(int pt_no, long c1, long g1, long u1, long u2, long u3, long u4, long u5, int p1, int p2, int p3, int p4, int p5, int l_pos)
		: base()
	{
		// リクエストファクトリの委譲
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = GameUnitPartyVsSetRequest.createResponseDelegate;
		this.pt_no = pt_no;
		this.c1 = c1;
		this.g1 = g1;
		this.u1 = u1;
		this.u2 = u2;
		this.u3 = u3;
		this.u4 = u4;
		this.u5 = u5;
		this.p1 = p1;
		this.p2 = p2;
		this.p3 = p3;
		this.p4 = p4;
		this.p5 = p5;
		this.l_pos = l_pos;
	}

	//リクエスト構築定義メソッド
	public static GameUnitPartyVsSetRequest Create(int pt_no, long c1, long g1, long u1, long u2, long u3, long u4, long u5, int p1, int p2, int p3, int p4, int p5, int l_pos)
	{
		// Arguments pass through in declaration order. Because many neighbouring parameters share
		// a type, swapping two still compiles, so call sites must keep this order.
		return new GameUnitPartyVsSetRequest(
			pt_no,
			c1,
			g1,
			u1,
			u2,
			u3,
			u4,
			u5,
			p1,
			p2,
			p3,
			p4,
			p5,
			l_pos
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
		string url = stBaseURL + "game/UnitPartyVsSet.do";

		// 送信フォーム構築
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		// All fourteen keys are always sent, zeros included. The fields are read here rather than
		// at Create, so assignments made to them in between are included.
		form.AddField("pt_no", pt_no.ToString());
		form.AddField("c1", c1.ToString());
		form.AddField("g1", g1.ToString());
		form.AddField("u1", u1.ToString());
		form.AddField("u2", u2.ToString());
		form.AddField("u3", u3.ToString());
		form.AddField("u4", u4.ToString());
		form.AddField("u5", u5.ToString());
		form.AddField("p1", p1.ToString());
		form.AddField("p2", p2.ToString());
		form.AddField("p3", p3.ToString());
		form.AddField("p4", p4.ToString());
		form.AddField("p5", p5.ToString());
		form.AddField("l_pos", l_pos.ToString());

		// ServerWebRequest返却
		return new ServerWebRequest(
			url
			, form
			, rspDelegate
			, rspErrDelegate
			, errmsgHandler
			, errmsgHandlerFatal
			, funcs: funcs
			, sw_tag: "GameUnitPartyVsSet"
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
		// NetworkContext.baseURL is read on each call and joined to the path directly, so it must
		// already end with a separator.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	//レスポンス生成メソッド
	public static ServerWebResponse ResponseFactory()
	{
		return new GameUnitPartyVsSetResponse();
	}
}
