/// <summary>
/// Builds the friend-offer server request. Create stores the target user ids. The constructor
/// registers RequestFactory and ResponseFactory as the delegates that ServerWebRequestFunctions
/// uses to make the request and its GameFriendOfferResponse. RequestFactory posts the ids to
/// game/FriendOffer.do under NetworkContext.baseURL.
/// </summary>
public class GameFriendOfferRequest : ServerWebRequestFunctions
{
	// フレンド申請（承認）するユーザーid
	public int[] user_id;

	private GameFriendOfferRequest(int[] user_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameFriendOfferRequest.ResponseFactory);
		this.user_id = user_id;
	}

	public static GameFriendOfferRequest Create(int[] user_id)
	{
		return new GameFriendOfferRequest(user_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/FriendOffer.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		// Each id is added as its own repeated user_id field. A null or empty array sends the form
		// with no user_id field.
		if (this.user_id != null && this.user_id.Length > 0)
		{
			int[] array = this.user_id;
			for (int i = 0; i < array.Length; i++)
			{
				int num = array[i];
				form.AddField("user_id", num.ToString());
			}
		}
		// The request is marked as needing an existing session and is routed to the SIM server
		// type.
		return new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameFriendOffer", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameFriendOfferResponse();
	}
}
