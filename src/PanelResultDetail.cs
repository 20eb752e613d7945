/*
 * Builds the result detail text. It converts the before and after experience into user levels,
 * compares the rank table rows for those levels, and lists each limit that rose. On a level-up it
 * also shows the rank-up animation and text. Afterwards it may start a tutorial operator and
 * report an achievement.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// リザルト詳細
/// </summary>
public class PanelResultDetail : MonoBehaviour {
	public UIEventListener okBtn;

	[SerializeField]
	private UILabel rankInfo;
	[SerializeField]
	private UILabel otherInfo;
	[SerializeField]
	private GameObject rankAnim;

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="response"></param>
	/// <param name="disType"></param>
	public void Init(ServerWebResponse response, QuestResult.ResultDispType disType)
	{
		int beforeExp = 0;
		int afterExp = 0;
		// Each case casts to its own response type. For any other disType both values stay 0, so
		// both levels match and no lines are added.
		switch(disType)
		{
			case QuestResult.ResultDispType.QUEST:
			{
				GameQuestResultResponse res = response as GameQuestResultResponse;
				beforeExp = res.before_exp;
				afterExp = res.after_exp;
			}
			break;
			case QuestResult.ResultDispType.QUEST_SEIHA:
			{
				GameQuestSeihaResultResponse res = response as GameQuestSeihaResultResponse;
				beforeExp = res.before_exp;
				afterExp = res.after_exp;
			}
			break;
			case QuestResult.ResultDispType.QUEST_ARENA_SEIHA:
			{
				GameQuestArenaSeihaResultResponse res = response as GameQuestArenaSeihaResultResponse;
				beforeExp = res.before_exp;
				afterExp = res.after_exp;
			}
			break;
			case QuestResult.ResultDispType.QUEST_VS:
			{
				GameQuestVsResultResponse res = response as GameQuestVsResultResponse;
				beforeExp = res.before_exp;
				afterExp = res.after_exp;
			}
			break;
		}

		int befLv = UserInfo.Inst.GetUserLvFromExp(beforeExp);
		int aftLv = UserInfo.Inst.GetUserLvFromExp(afterExp);
		SSvUserRankBaseData befBaseData = DataContext.GetUserRank(befLv, false);
		SSvUserRankBaseData aftBaseData = DataContext.GetUserRank(aftLv, false);
		StringBuilder sb = new StringBuilder();
		// For example, a stamina cap of 50 before and 53 after adds one line with 3. Differences
		// of zero or less add nothing.
		int staNum = aftBaseData.sta - befBaseData.sta;
		if(staNum > 0)
		{
			sb.Append(string.Format(Localization.Get("RESULT_STAMINA__LIMIT_UP"), staNum));
			sb.Append("\n");
		}

		int friNum = aftBaseData.fri - befBaseData.fri;
		if(friNum > 0)
		{
			sb.Append(string.Format(Localization.Get("RESULT_FRIEND_LIMIT_UP"), friNum));
			sb.Append("\n");
		}

		int costNum = aftBaseData.cost - befBaseData.cost;
		if(costNum > 0)
		{
			sb.Append(string.Format(Localization.Get("RESULT_COST_LIMIT_UP"), costNum));
			sb.Append("\n");
		}

		// Only a real level increase shows the animation, and rankAnim is not deactivated
		// otherwise. The stamina recovery line goes last with no trailing newline.
		if(aftLv > befLv)
		{
			rankAnim.SetActive(true);
			rankInfo.text = string.Format(Localization.Get("RESULT_RANK_UP"), befLv, aftLv);
			sb.Append(Localization.Get("RESULT_STAMINA_RECOVERY"));
		}

		otherInfo.text = sb.ToString();

		// StartResultOperator does nothing outside the tutorial.
		Tutorial.TutorialOperatorMain.StartResultOperator(Tutorial.TutorialOperatorMain.ResultType.UserRank);

		//トロフィー確認用
		if (3 <= aftLv)
		{
			// This report runs on every result whose after level is 3 or higher, not just when
			// that level is first reached.
			SocialAchievement.ReportAchievement(10005);
		}

	}
}
