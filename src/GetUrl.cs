/*
 * Defines the request and response for the common GetUrl server call. The request carries a check
 * code, an Android flag and an integer check code. Its constructor registers RequestFactory and
 * ResponseFactory, so the web access layer can build the HTTP request and an empty response.
 * RequestFactory appends common/GetUrl.do to the network root URL and posts the three fields as a
 * form. The response starts out with empty strings and zeros, and ParseResponse fills it one
 * helper step per iteration, recording an exception instead of rethrowing it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Heaven;

/// <summary>
/// 共通リクエスト
/// </summary>
public class	CommonGetUrlRequest : ServerWebRequestFunctions {
	/// <summary>
	/// リクエストファクトリ関数への委譲
	/// </summary>
	private static ServerResponseFactoryDelegate		responseFactoryDelegate;

	/// <summary>
	/// 端末チェックコード
	/// </summary>
	public	string			check_code;
	
	/// <summary>
	/// Posted as its decimal string, so 1 is sent as "1".
	/// </summary>
	public	int				is_android;
	
	public	int				check_code_int;
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	private	CommonGetUrlRequest( string check_code, int is_android, int check_code_int ) {
		ReqFactoryDelegate = new ServerWebRequestFactoryDelegate( RequestFactory );;
		RespFactoryDelegate    = new ServerResponseFactoryDelegate( ResponseFactory );

		this.check_code			 = check_code;
		this.is_android			 = is_android;
		this.check_code_int		 = check_code_int;
	}

	public static	CommonGetUrlRequest		Create( string check_code, int is_android, int check_code_int ) {
		return new CommonGetUrlRequest( check_code, is_android, check_code_int );
	}

	/// <summary>
	/// リクエストファクトリ関数：通常リクエスト用
	/// </summary>
	public	ServerWebRequest		RequestFactory_Common( 
		ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler, 
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, 
		ServerWebRequestFunctions funcs,
		string stBaseURL )
	{
		// No separator is inserted here, so stBaseURL must supply the trailing slash.
		string stURI		= stBaseURL + "common/GetUrl.do";
		
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		
		form.AddField("check_code",			check_code			);
		form.AddField("is_android",			is_android.ToString()	);
		form.AddField("check_code_int",		check_code_int.ToString()	);

		// The object initializer marks the request as sessionless and routes it to the SIM server
		// type.
		return new ServerWebRequest( stURI, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "CommonGetUrl", funcs ) {
			sessionExist	= false,
			ServerType		= SERVER_TYPE.SIM,
		};

	}

	/// <summary>
	/// リクエストファクトリ関数
	/// インスタンスから呼ばれ、適切にrequestの初期化などを行う
	/// </summary>
	public	ServerWebRequest		RequestFactory( 
		ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler, 
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, 
		ServerWebRequestFunctions funcs ) {
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.rootURL );
	}

	/// <summary>
	/// 応答ファクトリ関数
	/// </summary>
	public static   ServerWebResponse		ResponseFactory() {	return new CommonGetUrlResponse();	}
	
	
}

/// <summary>
/// 共通レスポンス
/// </summary>
public	class	CommonGetUrlResponse : ServerWebResponse {
	public	string	cl_data_ver;
	public	string	asset_bundle_url;
	public	string	base_data_url;
	public	string	notice_url;
	public	string	help_url;
	public	string	atom_url;
	public	string	server_rev;
	public	int	noah_flg;//bool
	public	string	chat_url;
	public	long	server_tm;
	public	int	asset_schedule_use; //bool
	/// アセットプレフィックス
	public	SSvAssetPrefix[]	asset_prefix;
	/// ベースデータスケジュールID
	public	int	basedata_schedule_id;
	/// コンストラクタ
	public	CommonGetUrlResponse() {
		cl_data_ver		= string.Empty;
		asset_bundle_url	= string.Empty;
		base_data_url		= string.Empty;
		notice_url		= string.Empty;
		help_url		= string.Empty;
		atom_url		= string.Empty;
		server_rev		= string.Empty;
		noah_flg		= 0;
		chat_url		= string.Empty;
		server_tm		= 0;
		asset_schedule_use = 0;
		asset_prefix = null;
		basedata_schedule_id = 0;
		// __type names this response with the same tag string the request passes to
		// ServerWebRequest.
		__type			= "CommonGetUrl";
	}
	/// レスポンスデータのパース
	public	override	System.Collections.IEnumerator	ParseResponse( Dictionary<string, object> dictionary ) {
		IEnumerator it = ServerResponseParseHelper.ParseClass_CommonGetUrlResponse( dictionary, this );
		
		while( true ) {
			try {
				// MoveNext is wrapped because C# forbids yield inside a try that has a catch. The
				// catch stores the exception with SetException and ends parsing.
				if( !it.MoveNext() ) break;
			} catch( Exception e ) {
				SetException( e );
				break;
			}
			// Yields the inner iterator itself at each step rather than its Current value.
			yield return it;
		}	// while (true) {
	}	// ParseResponse() {
}


/// <summary>
/// SSvアセットプレフィックス
/// </summary>
public	class	SSvAssetPrefix {
	/// ID
	public	int id;
	/// プレフィックス
	public	string prefix;
}
