/*
 * Builds a SIM-server form request to the base URL plus game/TransitionLog.do, carrying log
 * actions and their timestamps. Create is the only way to construct one. The constructor registers
 * RequestFactory and ResponseFactory as the delegates declared by ServerWebRequestFunctions.
 * RequestFactory fills in NetworkContext.baseURL before the shared builder forms the request.
 */
using UnityEngine;
using System.Net.Sockets;

public class GameTransitionLogRequest : ServerWebRequestFunctions {
   public int[] action_id;
   public long[] timestamp;

	private GameTransitionLogRequest(int[] action_id, long[] timestamp) {
      ReqFactoryDelegate = RequestFactory;
      RespFactoryDelegate = ResponseFactory;
      this.action_id = action_id;
      this.timestamp = timestamp;
	}

   public static GameTransitionLogRequest Create(int[] action_id, long[] timestamp) {
      return new GameTransitionLogRequest(action_id, timestamp);
   }

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/TransitionLog.do";
		WWWForm form = new WWWForm();

      // Each element becomes its own repeated action_id field, in array order. A null or empty
      // array adds none, and the two arrays are not checked for matching lengths.
      if(action_id != null && action_id.Length > 0) {
         foreach(int id in action_id) {
            form.AddField("action_id", id.ToString());
         }
      }
      if(timestamp != null && timestamp.Length > 0) {
         foreach(long time in timestamp) {
            form.AddField("timestamp", time.ToString());
         }
      }

		// Marked as needing a session and bound to the SIM server.
		return new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameTransitionLog", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM,
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

   public static ServerWebResponse ResponseFactory() {
      return new GameTransitionLogResponse();
   }
}
