/*
 * Sends the tutorial "next step" request through ConnectBase and stores the outcome in Response
 * and IsSuccess for the caller to read once the callback has run.
 */
using MyPage;
using UnityEngine;


namespace Tutorial
{
	public class GameTutorialNextConnecter : ConnectBase
	{
		public bool RequestNext(int step){
			// Both results are reset before sending, so a previous request's outcome cannot be
			// read while this one is pending.
			this.Response = null;
			this.IsSuccess = false;
			return this.Request(
				GameTutorialRequest.Create(step),
				this.callback,true,this.errmsgHandler,this.errmsgHandlerFatal);

		}

		public GameTutorialResponse Response { get; private set; }
		public bool IsSuccess { get; private set; }

		void callback(bool success, ServerWebResponse response){
			this.Response = null;
			this.IsSuccess = success;
			if(success){
				this.Response = response as GameTutorialResponse;
				// A successful reply of another response type leaves Response null and skips the
				// popup store update, though IsSuccess stays true.
				if(this.Response == null){
					return;
				}
				//ポップアップデータ追加
				MyPageDataModel.AddPopupStore(this.Response.offer_ids);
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
