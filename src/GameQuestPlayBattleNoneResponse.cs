/*
 * Carries the GameQuestPlayBattleNone reply: next quest ids, clear prizes, is_new_p, touha reward
 * entries and drama data. All four arrays start null, so any list the helper does not set stays
 * null; ParseResponse fills them by stepping the helper.
 */
using System.Collections;
using System.Collections.Generic;

public class GameQuestPlayBattleNoneResponse : ServerWebResponse
{
	public int[] next_id_list;
	public SSvQuestResultPrize[] clear;
	public int is_new_p;
	public SSvTouhaRewardList[] touha_pt_reward;
	public SSvDramaBaseData[] drama;

	public GameQuestPlayBattleNoneResponse()
	{
		next_id_list = null;
		clear = null;
		is_new_p = 0;
		touha_pt_reward = null;
		drama = null;
		__type = "GameQuestPlayBattleNone";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameQuestPlayBattleNoneResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception ex)
			{
				SetException(ex);
				break;
			}
			yield return e;
		}
	}
}
