using System;
using System.Text;

namespace Battle.UI
{
	/// <summary>
	/// The battle's pause dialog for a quest with clear-rank conditions: the yes/no pause dialog
	/// whose message also lists the quest's clear-rank conditions, worded as the quest selection's
	/// clear-rank tab words them (MissionSelectionRewardInfo).
	/// </summary>
	public static class PanelPauseDialog
	{
		public static void Open(int questID, string caption, string message, string labelLeft, string labelRight, Action onLeft, Action onRight, Action onClosed)
		{
			CommonDialog.ShowYesNoDialog(caption, message + GetRankConditionText(questID), labelLeft, labelRight, onLeft, onRight, onClosed,
				new CommonDialogSE() { left = SECommonDef.WINDOW_OPEN, right = SECommonDef.WINDOW_CLOSE });
		}

		// One line per rank that has a condition; empty without bonus data or when the quest does
		// not show its conditions.
		private static string GetRankConditionText(int questID)
		{
			SSvQuestBonusBaseData data = DataContext.GetQuestBonusBaseData(questID);
			if (data == null || data.is_bns_con_disp == 0)
			{
				return string.Empty;
			}
			string format = Localization.Get((data.is_bns_rate_disp == 0) ? "QUEST_SELECT_INFO_CLEAR_RANK_LINEUP_RATE_NONE" : "QUEST_SELECT_INFO_CLEAR_RANK_CONDITIONS_FMT");
			var sb = new StringBuilder();
			if (data.rank_none == 0)
			{
				AppendRank(sb, "QUEST_SELECT_INFO_CLEAR_RANK_CONDITIONS_S", format, data.rank_s);
				AppendRank(sb, "QUEST_SELECT_INFO_CLEAR_RANK_CONDITIONS_A", format, data.rank_a);
				AppendRank(sb, "QUEST_SELECT_INFO_CLEAR_RANK_CONDITIONS_B", format, data.rank_b);
				AppendRank(sb, "QUEST_SELECT_INFO_CLEAR_RANK_CONDITIONS_C", format, data.rank_c);
			}
			else
			{
				AppendRank(sb, "QUEST_SELECT_INFO_CLEAR_RANK_CONDITIONS_NONE", format, data.rank_none);
			}
			return sb.ToString();
		}

		private static void AppendRank(StringBuilder sb, string rankKey, string format, int value)
		{
			if (value <= 0)
			{
				return;
			}
			sb.Append("\n").Append(Localization.Get(rankKey)).Append(" ").Append(string.Format(format, value));
		}
	}
}
