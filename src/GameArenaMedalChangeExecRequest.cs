/*
 * Builds the POST request for game/ArenaMedalChangeExec.do from seven integer values, and pairs it
 * with a GameArenaMedalChangeExecResponse. Create stores the values in public fields.
 * RequestFactory_Common copies them into the form only when the base calls the request delegate,
 * so edits to the fields before then change what is sent.
 */
using UnityEngine;

public class GameArenaMedalChangeExecRequest : ServerWebRequestFunctions {
	public int id;
	public int type;
	public int item_type;
	public int item_id;
	public int item_num;
	public int price;
	public int change_num;
	
	/// <summary>
	/// Sets both factory delegates first, then stores the seven arguments in the same order they
	/// are declared.
	/// </summary>
	private GameArenaMedalChangeExecRequest (int id, int type, int item_type, int item_id, int item_num, int price, int change_num)
	{
		ReqFactoryDelegate	= new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate( this.RequestFactory );
		RespFactoryDelegate = ResponseFactory;
		this.id = id;
		this.type = type;
		this.item_type = item_type;
		this.item_id = item_id;
		this.item_num = item_num;
		this.price = price;
		this.change_num = change_num;
	}
	
	/// <summary>
	/// The argument order must match the constructor's: id, type, item_type, item_id, item_num,
	/// price, change_num. Swapping two ints still compiles and posts the wrong values.
	/// </summary>
	public static GameArenaMedalChangeExecRequest Create (int id, int type, int item_type, int item_id, int item_num, int price, int change_num)
	{
		return new GameArenaMedalChangeExecRequest (id, type, item_type, item_id, item_num, price, change_num);
	}

	/// <summary>
	/// Adds seven fields named after the members, each converted with ToString and sent as given.
	/// For example, price -5 would be posted as "-5", because nothing here checks ranges.
	/// </summary>
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate
		, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs
		, string stBaseURL)
	{
		string stURL = stBaseURL + "game/ArenaMedalChangeExec.do";
		WWWForm oForm = new WWWForm();
		oForm.AddField("id", id.ToString());
		oForm.AddField("type", type.ToString());
		oForm.AddField("item_type", item_type.ToString());
		oForm.AddField("item_id", item_id.ToString());
		oForm.AddField("item_num", item_num.ToString());
		oForm.AddField("price", price.ToString());
		oForm.AddField("change_num", change_num.ToString());
			
		return new ServerWebRequest( stURL, oForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaMedalChangeExec", funcs )
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM,
		};
	}

	/// <summary>
	/// Completes the request with NetworkContext.baseURL.
	/// </summary>
	public ServerWebRequest RequestFactory ( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs,
			NetworkContext.baseURL);
	}
	
	/// <summary>
	/// Creates the response object that receives this request's reply.
	/// </summary>
	public static ServerWebResponse ResponseFactory ()
	{
		return new GameArenaMedalChangeExecResponse ();
	}
}
