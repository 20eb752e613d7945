/*
 * Builds the pilot chip change exec request from six Int32 values. Create forwards them in order
 * to the private constructor, which stores them and registers the request and response factories
 * on the base. RequestFactory_Common writes each value as a form field with the same name as the
 * member, then posts to the endpoint under the base URL that RequestFactory takes from
 * NetworkContext.
 */
using System;
using UnityEngine;

public class GamePilotChipChangeExecRequest : ServerWebRequestFunctions
{
	public Int32 id;
	public Int32 type;
	public Int32 item_type;
	public Int32 item_id;
	public Int32 item_num;
	public Int32 price;

	private GamePilotChipChangeExecRequest(
		Int32 id,
		Int32 type,
		Int32 item_type,
		Int32 item_id,
		Int32 item_num,
		Int32 price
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
	}

	/// <summary>
	/// The arguments are positional and all Int32, so swapping two of them still compiles but sends
	/// the values under the wrong field names.
	/// </summary>
	public static GamePilotChipChangeExecRequest Create(
		Int32 id,
		Int32 type,
		Int32 item_type,
		Int32 item_id,
		Int32 item_num,
		Int32 price
	)
	{
		return new GamePilotChipChangeExecRequest(
			id,
			type,
			item_type,
			item_id,
			item_num,
			price
		);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/PilotChipChangeExec.do";
		WWWForm form = new WWWForm();
		// Fields are added in declaration order, and each value is written in decimal. For
		// example, a price of 1500 posts price=1500.
		form.AddField("id", id.ToString());
		form.AddField("type", type.ToString());
		form.AddField("item_type", item_type.ToString());
		form.AddField("item_id", item_id.ToString());
		form.AddField("item_num", item_num.ToString());
		form.AddField("price", price.ToString());
		// The initializer sets sessionExist to true and ServerType to SIM.
		return new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GamePilotChipChangeExec", funcs) {
			sessionExist = true, ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GamePilotChipChangeExecResponse();
	}
}
