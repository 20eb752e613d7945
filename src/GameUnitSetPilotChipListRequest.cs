/*
 * Posts a unit id and slot to the server and parses the reply into an array of inventory pilot
 * chips. Create builds the request object, whose constructor hands RequestFactory and
 * ResponseFactory to the base class. RequestFactory supplies the shared base URL,
 * RequestFactory_Common builds the form post, and the matching response object is filled by
 * ParseResponse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameUnitSetPilotChipListResponse : ServerWebResponse
{
	public SSvInventoryPilotChip[] list;

	public GameUnitSetPilotChipListResponse()
	{
		list = null;
		// The tag matches the name passed to ServerWebRequest in RequestFactory_Common.
		__type = "GameUnitSetPilotChipList";
	}

	/// <summary>
	/// Steps the helper's enumerator one item at a time. If a step throws, the exception is stored
	/// through SetException and iteration ends instead of propagating. Each yield hands back the
	/// inner enumerator itself, not its Current.
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator en = ServerResponseParseHelper.ParseClass_GameUnitSetPilotChipListResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!en.MoveNext())
				{
					break;
				}
			}
			catch (Exception exception)
			{
				SetException(exception);
				break;
			}
			yield return en;
		}
	}
}
public class GameUnitSetPilotChipListRequest : ServerWebRequestFunctions
{
	public long uniq_id;

	public int slot;

	private GameUnitSetPilotChipListRequest(long uniq_id, int slot)
	{
		base.ReqFactoryDelegate = RequestFactory;
		base.RespFactoryDelegate = ResponseFactory;
		this.uniq_id = uniq_id;
		this.slot = slot;
	}

	public static GameUnitSetPilotChipListRequest Create(long uniq_id, int slot)
	{
		return new GameUnitSetPilotChipListRequest(uniq_id, slot);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The path is appended directly, so stBaseURL must already end with a separator.
		string text = stBaseURL + "game/UnitSetPilotChipList.do";
		WWWForm wWWForm = new WWWForm();
		// Both values go as decimal strings, so slot 3 is sent as "3".
		wWWForm.AddField("uniq_id", uniq_id.ToString());
		wWWForm.AddField("slot", slot.ToString());
		return new ServerWebRequest(text, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUnitSetPilotChipList", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameUnitSetPilotChipListResponse();
	}
}
