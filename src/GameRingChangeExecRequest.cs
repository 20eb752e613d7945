/*
 * Builds the ring change exec request from seven Int32 values. Create passes them in order to the
 * private constructor, which stores them and registers the factories on the base.
 * RequestFactory_Common adds one form field per value, named after the member, and posts to the
 * endpoint under NetworkContext.baseURL, with sessionExist set to true.
 */
using System;
using UnityEngine;

public class GameRingChangeExecRequest : ServerWebRequestFunctions
{
	public Int32 id;
	public Int32 type;
	public Int32 item_type;
	public Int32 item_id;
	public Int32 item_num;
	public Int32 price;
	/// <summary>
	/// change_num is the one value in this request that the six-field pilot chip change request
	/// does not have. It is posted last.
	/// </summary>
	public Int32 change_num;

	private GameRingChangeExecRequest(
		Int32 id,
		Int32 type,
		Int32 item_type,
		Int32 item_id,
		Int32 item_num,
		Int32 price,
		Int32 change_num
	)
	{
		ReqFactoryDelegate = RequestFactory;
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
	/// The arguments are positional and all Int32, so the call order must match the parameter list,
	/// or the values go out under the wrong names.
	/// </summary>
	public static GameRingChangeExecRequest Create(
		Int32 id,
		Int32 type,
		Int32 item_type,
		Int32 item_id,
		Int32 item_num,
		Int32 price,
		Int32 change_num
	)
	{
		return new GameRingChangeExecRequest(
			id,
			type,
			item_type,
			item_id,
			item_num,
			price,
			change_num
		);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/RingChangeExec.do";
		WWWForm form = new WWWForm();
		// Fields are added in declaration order as decimal strings. For example, item_num 3 and
		// change_num 2 post item_num=3 and change_num=2.
		form.AddField("id", id.ToString());
		form.AddField("type", type.ToString());
		form.AddField("item_type", item_type.ToString());
		form.AddField("item_id", item_id.ToString());
		form.AddField("item_num", item_num.ToString());
		form.AddField("price", price.ToString());
		form.AddField("change_num", change_num.ToString());
		return new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameRingChangeExec", funcs) {
			sessionExist = true, ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameRingChangeExecResponse();
	}
}
