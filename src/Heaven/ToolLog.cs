/*
 * Records numbered user actions: each call keeps a short newest-first list, forwards the action to
 * the client log, notifies onSetLog and leaves a breadcrumb.
 */
using System;
using System.Collections.Generic;

namespace Heaven
{
	public partial class ToolLog
	{
		public static System.Action onSetLog;

		private const int LIST_CAPACITY = 20;
		private static List<int> action_list = new List<int>(LIST_CAPACITY);

		/// <summary>
		/// The Conditional attribute removes calls unless RECORD_ACTION_LOG is defined where they
		/// are compiled.
		/// </summary>
		[System.Diagnostics.Conditional("RECORD_ACTION_LOG")]
		public static void SetLogAction(int log_action)
		{
			if (!TimeManager.IsInitialize) {
				return;
			}

			if (Tutorial.TutorialManager.IsTutorial) {
				return;
			}

			// Trims the list to 19 entries so that the insert below leaves at most 20; with 20
			// entries, one is removed at index 19.
			if (action_list.Count >= LIST_CAPACITY) {
				action_list.RemoveRange(LIST_CAPACITY - 1, (action_list.Count - LIST_CAPACITY) + 1);
			}

			action_list.Insert(0, log_action);
			ClientLog.LogManager.SetLog (new ClientLog.LogManager.LogInfo {
				time = TimeManager.CurrentTime,
				logAction = log_action,
				dataInt = UserInfo.Inst.Rank,
			});
			if (onSetLog != null) {
				onSetLog ();
			}
			string action_log = log_action.ToString ();

			SmartBeat.SmartBeat.leaveBreadcrumb (action_log);
		}

		[System.Diagnostics.Conditional("RECORD_ACTION_LOG")]
		public static void SetLogAction(uint log_action)
		{
			SetLogAction((int)log_action);
		}
	}
}
