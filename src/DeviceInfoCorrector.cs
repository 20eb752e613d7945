/*
 * Builds the client side of several server calls about in-app purchases, purchase-age settings and
 * shop-offer notices, and defines an exception type that carries a numeric purchase error code.
 * Each request class is made only through its static Create. Its private constructor stores the
 * arguments and points the inherited ReqFactoryDelegate and RespFactoryDelegate at its own
 * RequestFactory and ResponseFactory. RequestFactory chooses the base URL and hands off to
 * RequestFactory_Common, which appends a fixed action path, packs the stored fields into a WWWForm
 * and returns a ServerWebRequest wired to the caller's delegates. Response classes set defaults
 * and a __type tag, then fill themselves by stepping a ServerResponseParseHelper enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Exception that pairs a message with an integer code; the four constants below give named values
/// for that code.
/// </summary>
internal class InAppPurchaseException : Exception
{
	public const int ERRCODE_IAP_SELECTPRODUCT	= 1;
	public const int ERRCODE_IAP_STARTPURCHASE	= 2;
	public const int ERRCODE_IAP_FAILEDMESSAGE	= 3;
	public const int ERRCODE_IAP_DEFERREDMESSAGE= 4;
	/// <summary>
	/// Holds whatever code the constructor received; it is not checked against the constants, so
	/// any int can appear here.
	/// </summary>
	public int ErrorCode;

	public InAppPurchaseException(int errorCode, string msg) : base(msg)
	{
		ErrorCode = errorCode;
	}
}

/// <summary>
/// Request for the product list; platform and store go out as decimal strings, so platform 1 and
/// store 2 become the form fields "1" and "2".
/// </summary>
public class IapCpProductListRequest : ServerWebRequestFunctions
{
	public int platform;
	public int store;

	/// <summary>
	/// Private so instances come only from Create; assigning both delegates here ties them to this
	/// instance's factory methods before any caller can reach the object.
	/// </summary>
	private IapCpProductListRequest(int platform , int store)
	{
		ReqFactoryDelegate	= RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.platform	= platform;
		this.store	= store;
	}

	public static IapCpProductListRequest Create(int platform , int store)
	{
		return new IapCpProductListRequest(platform , store);
	}

	/// <summary>
	/// Takes the base URL as a parameter so the same form and request can be built against any
	/// base; RequestFactory is the path that supplies the normal one.
	/// </summary>
	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL
	)
	{
		// The base URL is concatenated as-is, so it must already end with a slash: a base of "X/"
		// gives "X/iap/CpProductList.do", while "X" would give "Xiap/CpProductList.do".
		string actionURL = stBaseURL + "iap/CpProductList.do";
		WWWForm parameters = new WWWForm();
		parameters.AddField("platform" , platform.ToString());
		parameters.AddField("store" , store.ToString());
		// The name passed here is the same string the matching response class stores in __type, so
		// request and response carry one shared tag.
		return new ServerWebRequest( actionURL , parameters , rspDelegate , rspErrDelegate , errmsgHandler , errmsgHandlerFatal , "IapCpProductList" , funcs ){ sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}

	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs
	)
	{
		// Uses the base URL unchanged, unlike the two Google purchase requests, which rewrite its
		// scheme.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new IapCpProductListResponse();
	}
}

/// <summary>
/// Request that opens a Google purchase; offer_id is a long sent through ToString, so a value like
/// 9000000000 goes out whole as "9000000000".
/// </summary>
public class IapGoogleStartIapPurchaseGoogleRequest : ServerWebRequestFunctions
{
	public int lang;
	public int platform;
	public int store;
	public string bundle_id;
	public string product_id;
	public long offer_id;

	private IapGoogleStartIapPurchaseGoogleRequest(int lang , int platform , int store , string bundle_id , string product_id , long offer_id)
	{
		ReqFactoryDelegate	= RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.lang	= lang;
		this.platform	= platform;
		this.store	= store;
		this.bundle_id	= bundle_id;
		this.product_id	= product_id;
		this.offer_id	= offer_id;
	}

	public static IapGoogleStartIapPurchaseGoogleRequest Create(int lang , int platform , int store , string bundle_id , string product_id , long offer_id)
	{
		return new IapGoogleStartIapPurchaseGoogleRequest(lang , platform , store , bundle_id , product_id , offer_id);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL
	)
	{
		string actionURL = stBaseURL + "iap/google/StartIapPurchaseGoogle.do";
		WWWForm parameters = new WWWForm();
		parameters.AddField("lang" , lang.ToString());
		parameters.AddField("platform" , platform.ToString());
		parameters.AddField("store" , store.ToString());
		// bundle_id and product_id are added as given; nothing here checks them for null or empty.
		parameters.AddField("bundle_id" , bundle_id);
		parameters.AddField("product_id" , product_id);
		parameters.AddField("offer_id" , offer_id.ToString());
		return new ServerWebRequest( actionURL , parameters , rspDelegate , rspErrDelegate , errmsgHandler , errmsgHandlerFatal , "IapGoogleStartIapPurchaseGoogle" , funcs ){ sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}

	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs
	)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL.Replace("http:", "https:"));
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new IapGoogleStartIapPurchaseGoogleResponse();
	}
}

/// <summary>
/// Request that completes a Google purchase, carrying the store's transaction id and receipt data
/// plus presentbox, alongside the same identifying fields as the start request.
/// </summary>
public class IapGoogleCompleteIapPurchaseGoogleRequest : ServerWebRequestFunctions
{
	public int lang;
	public int platform;
	public int store;
	public string bundle_id;
	public string transaction_id;
	public string receipt_data;
	public int presentbox;
	public long offer_id;

	private IapGoogleCompleteIapPurchaseGoogleRequest(int lang , int platform , int store , string bundle_id , string transaction_id , string receipt_data , int presentbox , long offer_id)
	{
		ReqFactoryDelegate	= RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.lang	= lang;
		this.platform	= platform;
		this.store	= store;
		this.bundle_id	= bundle_id;
		this.transaction_id	= transaction_id;
		this.receipt_data	= receipt_data;
		this.presentbox	= presentbox;
		this.offer_id	= offer_id;
	}

	public static IapGoogleCompleteIapPurchaseGoogleRequest Create(int lang , int platform , int store , string bundle_id , string transaction_id , string receipt_data , int presentbox , long offer_id)
	{
		return new IapGoogleCompleteIapPurchaseGoogleRequest(lang , platform , store , bundle_id , transaction_id , receipt_data , presentbox , offer_id);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL
	)
	{
		string actionURL = stBaseURL + "iap/google/CompleteIapPurchaseGoogle.do";
		WWWForm parameters = new WWWForm();
		parameters.AddField("lang" , lang.ToString());
		parameters.AddField("platform" , platform.ToString());
		parameters.AddField("store" , store.ToString());
		parameters.AddField("bundle_id" , bundle_id);
		parameters.AddField("transaction_id" , transaction_id);
		// The whole receipt string travels as one form field in the request body.
		parameters.AddField("receipt_data" , receipt_data);
		parameters.AddField("presentbox" , presentbox.ToString());
		parameters.AddField("offer_id" , offer_id.ToString());
		return new ServerWebRequest( actionURL , parameters , rspDelegate , rspErrDelegate , errmsgHandler , errmsgHandlerFatal , "IapGoogleCompleteIapPurchaseGoogle" , funcs ){ sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}

	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs
	)
	{
		// Same https rewrite as the start request, so both halves of a purchase go to the same
		// rewritten base.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL.Replace("http:", "https:"));
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new IapGoogleCompleteIapPurchaseGoogleResponse();
	}
}

/// <summary>
/// Request that sends a date as three separate integer fields: year 2001, month 4, day 9 become
/// "2001", "4" and "9", with no zero padding and no range check.
/// </summary>
public class IapUserAgeChangeExecRequest : ServerWebRequestFunctions
{
	public int year;
	public int month;
	public int day;

	private IapUserAgeChangeExecRequest(int year , int month , int day)
	{
		ReqFactoryDelegate	= RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.year	= year;
		this.month	= month;
		this.day	= day;
	}

	public static IapUserAgeChangeExecRequest Create(int year , int month , int day)
	{
		return new IapUserAgeChangeExecRequest(year , month , day);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL
	)
	{
		string actionURL = stBaseURL + "iap/UserAgeChangeExec.do";
		WWWForm parameters = new WWWForm();
		parameters.AddField("year" , year.ToString());
		parameters.AddField("month" , month.ToString());
		parameters.AddField("day" , day.ToString());
		return new ServerWebRequest( actionURL , parameters , rspDelegate , rspErrDelegate , errmsgHandler , errmsgHandlerFatal , "IapUserAgeChangeExec" , funcs ){ sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}

	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs
	)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new IapUserAgeChangeExecResponse();
	}
}

public class GameNotifyCpShopOfferConfirmedRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// One entry per offer to report as confirmed.
	/// </summary>
	public long[] offer_uids;

	private GameNotifyCpShopOfferConfirmedRequest(long[] offer_uids)
	{
		ReqFactoryDelegate	= RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.offer_uids	= offer_uids;
	}

	public static GameNotifyCpShopOfferConfirmedRequest Create(long[] offer_uids)
	{
		return new GameNotifyCpShopOfferConfirmedRequest(offer_uids);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL
	)
	{
		string actionURL = stBaseURL + "game/NotifyCpShopOfferConfirmed.do";
		WWWForm parameters = new WWWForm();
		// A null or empty array skips the loop, so the request still goes out, just with no
		// offer_uids field at all.
		if (offer_uids != null && offer_uids.Length > 0) {
			foreach (long data in offer_uids) {
				// The same key is added once per element, so [5, 7] produces two offer_uids
				// fields, "5" then "7", and the server receives a repeated parameter.
				parameters.AddField("offer_uids" , data.ToString());
			}
		}
		return new ServerWebRequest( actionURL , parameters , rspDelegate , rspErrDelegate , errmsgHandler , errmsgHandlerFatal , "GameNotifyCpShopOfferConfirmed" , funcs ){ sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}

	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs
	)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameNotifyCpShopOfferConfirmedResponse();
	}
}

public class IapCpProductListResponse : ServerWebResponse
{
	/// <summary>
	/// Stays null until the parse helper fills it, so readers must allow for null if parsing
	/// stopped early.
	/// </summary>
	public SSvCpProductData[] product_list;

	public IapCpProductListResponse()
	{
		product_list = null;
		__type = "IapCpProductList";
	}

	/// <summary>
	/// C# forbids yield return inside a try that has a catch, so only MoveNext sits in the try and
	/// the yield follows it. An exception thrown by the helper is stored with SetException and ends
	/// the loop instead of escaping to whatever drives this enumerator. Each step yields the helper
	/// enumerator itself, not its Current value.
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_IapCpProductListResponse(dictionary, this);
		while(true) {
			try {
				if (!e.MoveNext()) {
					break;
				}
			} catch (Exception exception) {
				SetException(exception);
				break;
			}
			yield return e;
		}
	}
};

public class IapGoogleStartIapPurchaseGoogleResponse : ServerWebResponse
{
	/// <summary>
	/// Integer field that starts at 0 and keeps that value unless the parse helper assigns another.
	/// </summary>
	public int need_parental_confirm;
	public string item_id;
	public string uniq_id;

	public IapGoogleStartIapPurchaseGoogleResponse()
	{
		// Defaults give empty strings rather than null for any field the helper leaves unset.
		need_parental_confirm = 0;
		item_id = string.Empty;
		uniq_id = string.Empty;
		__type = "IapGoogleStartIapPurchaseGoogle";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_IapGoogleStartIapPurchaseGoogleResponse(dictionary, this);
		while(true) {
			try {
				if (!e.MoveNext()) {
					break;
				}
			} catch (Exception exception) {
				SetException(exception);
				break;
			}
			yield return e;
		}
	}
};

/// <summary>
/// Request that sends a single uuid, using the base URL unchanged like the other non-Google
/// requests.
/// </summary>
public class IapConfirmIapUnderAgeRequest : ServerWebRequestFunctions
{
	public string uuid;

	private IapConfirmIapUnderAgeRequest(string uuid)
	{
		ReqFactoryDelegate	= RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.uuid	= uuid;
	}

	public static IapConfirmIapUnderAgeRequest Create(string uuid)
	{
		return new IapConfirmIapUnderAgeRequest(uuid);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL
	)
	{
		string actionURL = stBaseURL + "iap/ConfirmIapUnderAge.do";
		WWWForm parameters = new WWWForm();
		// uuid is added straight into the form; nothing here checks it for null or empty.
		parameters.AddField("uuid" , uuid);
		return new ServerWebRequest( actionURL , parameters , rspDelegate , rspErrDelegate , errmsgHandler , errmsgHandlerFatal , "IapConfirmIapUnderAge" , funcs ){ sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}

	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs
	)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new IapConfirmIapUnderAgeResponse();
	}
}

public class IapConfirmIapUnderAgeResponse : ServerWebResponse
{
	public string item_id;
	public string uniq_id;

	public IapConfirmIapUnderAgeResponse()
	{
		// Empty-string defaults mean a response that lacks these keys still yields non-null
		// strings.
		item_id = string.Empty;
		uniq_id = string.Empty;
		__type = "IapConfirmIapUnderAge";
	}

	/// <summary>
	/// Same guarded stepping as the other responses: a thrown parse error is recorded through
	/// SetException and stops parsing without propagating.
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_IapConfirmIapUnderAgeResponse(dictionary, this);
		while(true) {
			try {
				if (!e.MoveNext()) {
					break;
				}
			} catch (Exception exception) {
				SetException(exception);
				break;
			}
			yield return e;
		}
	}
};
