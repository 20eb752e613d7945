/*
 * Buffers client log entries in memory and sends them in batches through a Connecter. SetLog
 * appends entries while FlagLogRecord is set. Update waits until the connection has been idle for
 * RequestIdleTime with at least RequestCountMin entries, or for ForceSendTime when that is
 * positive. RequestInfoData then sends the action and time of the oldest entries, at most
 * RequestCountMax of them. Sent entries are removed only when the send callback reports success.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

namespace ClientLog {
	public partial class LogManager : SingletonBase<LogManager> {
		public class LogInfo {
			public long time;
			public int logAction;
			public int dataInt;
			public string dataStr;
		}

		private const int DATA_CAPACITY = 200;
		private List<LogInfo> logInfoList = new List<LogInfo>(DATA_CAPACITY);
		private Connecter connecter_ = new Connecter();
		private float idlingTime = 0f;
		public bool FlagLogRecord = true;

		// ログを送る頻度を制御するパラメータ
		[SerializeField] public float RequestIdleTime = 3f;
		[SerializeField] public int RequestCountMin = 10;
		[SerializeField] public int RequestCountMax = 100;

		[SerializeField]
		public float ForceSendTime = 0;

		public static void SetLog(LogInfo log) {
			// Entries are dropped when no instance exists yet or when recording is off.
			LogManager instance = LogManager.Instance;
			if (instance != null) {
				if ( !instance.FlagLogRecord) {
					return;
				}
				instance.logInfoList.Add(log);
			}
		}

		protected override void OnSingletonDestroy() {
			int count = logInfoList.Count;
			if (count > RequestCountMax) {
				count = RequestCountMax;
			}
			if (count > 0) {
				// Sends without a callback, so these entries are not removed from the list.
				this.RequestInfoData(count, true);
			}
			base.OnSingletonAwake();
		}

		void Start () {
		}

		void OnDestroy () {
		}

		// Update is called once per frame
		void Update () {
			if (connecter_.IsConnecting) {
				idlingTime = 0f;
				return;
			} else {
				idlingTime += Time.deltaTime;

				// 最大送信数
				int count = 0;

				// 通信してないので待ってるよ
				if (idlingTime > RequestIdleTime) {
					count = logInfoList.Count;

					// 規定数
					if (count < RequestCountMin) {
						// Returns before the ForceSendTime check, so with fewer than
						// RequestCountMin entries nothing is sent this frame.
						return;
					}

					// 規定数を越えてる時は切り上げ
					if (count > RequestCountMax) {
						count = RequestCountMax;
					}
				}

				if (ForceSendTime > 0 && idlingTime > ForceSendTime) {
					count = logInfoList.Count;
					// 規定数を越えてる時は切り上げ
					if (count > RequestCountMax) {
						count = RequestCountMax;
					}
				}
				if (count > 0) {
					RequestInfoData(count);
				}
			}
		}

		private void RequestInfoData(int count, bool isCallbackNull = false) {
			if ( !FlagLogRecord) {
				return;
			}
			if (logInfoList.Count < count) {
				count = logInfoList.Count;
			}
			if (count <= 0) {
				return;
			}

			Action<bool> callback = null;
			if (!isCallbackNull) {
				callback = ((bool success) => {
					// 正常に送信処理が終了したら
					if (success) {
						// Removing from the front is correct because SetLog only appends. With 150
						// entries, a batch of 100 sends indices 0–99, and success leaves the other
						// 50 plus any added since.
						logInfoList.RemoveRange(0, count);
					}
				});
			}
			// サーバーに送るためにパケットを作る
			List<int> action_list = new List<int>();
			List<long> time_list = new List<long>();
			logInfoList.GetRange(0, count).ForEach(info => {
				action_list.Add(info.logAction);
				time_list.Add(info.time);
			});
			connecter_.SendList(action_list.ToArray(), time_list.ToArray(), callback);
		}
	}
}
