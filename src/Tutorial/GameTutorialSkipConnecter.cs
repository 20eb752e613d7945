/*
 * Sends the tutorial skip request through ConnectBase and records the outcome in Response and
 * IsSuccess.
 */
using UnityEngine;

namespace Tutorial
{
	public class GameTutorialSkipConnecter : ConnectBase
	{
		public bool RequestSkip(){
			this.Response = null;
			this.IsSuccess = false;
			return this.Request(
				GameTutorialSkipRequest.Create(),
				this.callback,true,this.errmsgHandler,this.errmsgHandlerFatal);

		}

		public GameTutorialSkipResponse Response { get; private set; }
		public bool IsSuccess { get; private set; }

		void callback(bool success, ServerWebResponse response){
			this.Response = null;
			// IsSuccess follows the server result, while Response is null whenever the reply is
			// not a GameTutorialSkipResponse.
			this.IsSuccess = success;
			if(success){
				this.Response = response as GameTutorialSkipResponse;
				if(this.Response == null){
				}
			}
		}

		bool errmsgHandler(ServerWebResponse response){
			return true;
		}
		bool errmsgHandlerFatal(ServerWebResponse response){
			return true;
		}
	}
}
