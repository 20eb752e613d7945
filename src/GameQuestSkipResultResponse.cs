/*
 * Holds the GameQuestSkipResult reply: exp and gold values with before and after pairs, result
 * card, drop and comp prize arrays, cname and ctype, the float fields gold_up, exp_up and
 * touha_fever_rate, touha and raid values, ability_up flags, gg_id and quest unit entries. The
 * constructor leaves arrays null, cname empty and numbers zero.
 */
using System.Collections;
using System.Collections.Generic;

public class GameQuestSkipResultResponse : ServerWebResponse
{
	public int exp;
	public int skill_exp;
	public int card_exp;
	public int gold;
	/// <summary>
	/// before_gold and after_gold, like before_exp and after_exp, come as separate values, so a
	/// change such as 1200 to 1500, a difference of 300, is not stored here; gold is its own field.
	/// </summary>
	public int before_gold;
	public int after_gold;
	public int before_exp;
	public int after_exp;
	public int[] next_id_list;
	public SSvQuestResultCard[] card;
	public SSvQuestResultPrize[] drop;
	public SSvQuestResultPrize[] comp;
	public int[] pb_cards;
	public string cname;
	public int ctype;
	public float gold_up;
	public float exp_up;
	public int touha_fever_now;
	public int touha_fever;
	public float touha_fever_rate;
	public SSvTouhaRewardList[] touha_pt_reward;
	public int raid_unit_id;
	public int raid_lv;
	public int touha_ability_up_flg;
	public int raid_ability_up_flg;
	public int kourin_ability_up_flg;
	public int gg_id;
	public SSvQuestUnitOpen[] quest_unit;

	public GameQuestSkipResultResponse()
	{
		exp = 0;
		skill_exp = 0;
		card_exp = 0;
		gold = 0;
		before_gold = 0;
		after_gold = 0;
		before_exp = 0;
		after_exp = 0;
		next_id_list = null;
		card = null;
		drop = null;
		comp = null;
		pb_cards = null;
		cname = string.Empty;
		ctype = 0;
		gold_up = 0f;
		exp_up = 0f;
		touha_fever_now = 0;
		touha_fever = 0;
		touha_fever_rate = 0f;
		touha_pt_reward = null;
		raid_unit_id = 0;
		raid_lv = 0;
		touha_ability_up_flg = 0;
		raid_ability_up_flg = 0;
		kourin_ability_up_flg = 0;
		gg_id = 0;
		quest_unit = null;
		__type = "GameQuestSkipResult";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameQuestSkipResultResponse(dictionary, this);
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
