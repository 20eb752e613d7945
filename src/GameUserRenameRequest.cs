/*
 * Builds the request for the user rename call and pairs it with a GameUserRenameResponse. Create
 * stores the new name and wires ReqFactoryDelegate to RequestFactory and RespFactoryDelegate to
 * ResponseFactory. RequestFactory passes NetworkContext.baseURL to RequestFactory_Common, which
 * posts the name as a single form field.
 */
using UnityEngine;

public class GameUserRenameRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Read only when the request is built, so the value held at that moment is the one sent.
	/// </summary>
	public string name;

	private GameUserRenameRequest(string name)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		RespFactoryDelegate = ResponseFactory;
		this.name = name;
	}

	public static GameUserRenameRequest Create(string name)
	{
		return new GameUserRenameRequest(name);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs,
		string stBaseURL
	)
	{
		string url = stBaseURL + "game/UserRename.do";
		WWWForm wwwForm = new WWWForm();
		// The string is added unchanged, so any length or character checks must happen before
		// Create.
		wwwForm.AddField("name", name);

		ServerWebRequest req = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUserRename", funcs);

		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;

		return req;
	}

	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs
	)
	{
		return RequestFactory_Common(rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs,NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameUserRenameResponse();
	}
}
