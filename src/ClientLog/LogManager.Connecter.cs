using System;

namespace ClientLog {
	public partial class LogManager {
		/// <summary>
		/// Sends a batch of action logs in the background: no input lock, and a failed send is
		/// handled here without a dialog (the entries stay and go again later).
		/// </summary>
		private class Connecter : ConnectBase {
			public bool SendList(int[] action_id, long[] timestamp, Action<bool> callback) {
				return Request(GameTransitionLogRequest.Create(action_id, timestamp),
					(bool success, ServerWebResponse response) => {
						if (callback != null) {
							callback(success);
						}
					},
					false,
					(ServerWebResponse response) => true,
					(ServerWebResponse response) => true);
			}
		}
	}
}
