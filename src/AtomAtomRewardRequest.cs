/*
 * Builds the form POST for the ATOM reward endpoint. Create stores the three fields and registers
 * this instance's RequestFactory and the static ResponseFactory as its delegates. When the request
 * is issued, RequestFactory passes NetworkContext.baseURL to RequestFactory_Common, which appends
 * the endpoint path, writes the fields as form data and returns a session-bound request aimed at
 * the SIM server type. The reply is parsed into a new AtomAtomRewardResponse.
 */
using UnityEngine;

/// <summary>
/// AtomAtomReward リクエストクラス
/// </summary>
public class AtomAtomRewardRequest : ServerWebRequestFunctions
{
	public string url_scheme;
	public int platform;
	public string noah_id;

	/// <summary>
	/// The constructor is private, so Create is the only way to get an instance with both delegates
	/// set.
	/// </summary>
	private AtomAtomRewardRequest( string url_scheme, int platform, string noah_id )
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;

		this.url_scheme = url_scheme;
		this.platform = platform;
		this.noah_id = noah_id;
	}

	public static AtomAtomRewardRequest Create( string url_scheme, int platform, string noah_id )
	{
		return new AtomAtomRewardRequest( url_scheme, platform, noah_id );
	}

	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL )
	{
		string url = stBaseURL + "atom/AtomReward.do";
		WWWForm form = new WWWForm();
		form.AddField( "url_scheme", url_scheme );
		// WWWForm takes strings, so the int platform is sent in decimal text; for example, 2 is
		// sent as "2".
		form.AddField( "platform", platform.ToString() );
		form.AddField( "noah_id", noah_id );

		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "AtomAtomReward", funcs ){ sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}

	public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
	{
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL );
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new AtomAtomRewardResponse();
	}

	private static ServerResponseFactoryDelegate dwg;
}
