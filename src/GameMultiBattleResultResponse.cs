/*
 * Reply tagged "GameMultiBattleResult" holding battle figures, a reward list, a point result and
 * offers, each left at its zero, null, empty string or empty object default until the helper
 * parser sets it.
 */
using System.Collections;
using System.Collections.Generic;

public class GameMultiBattleResultResponse : ServerWebResponse
{
	public int enemy_type = 0;

	public long uniq_id = 0L;

	public int is_destroy = 0;

	public int is_show_result = 0;

	public int boss_damage = 0;

	public int combo_cnt = 0;

	/// <summary>
	/// These defaults remain if the helper throws part way, so a failed parse can leave a mix of
	/// parsed and default values.
	/// </summary>
	public float damage_bns = 0f;

	public int bonus_dmg = 0;

	public int assist_dmg = 0;

	public SSvBoxRewardPrize[] reward_list = null;

	public SSvMultiPointResult point_result = new SSvMultiPointResult();

	public string cname = string.Empty;

	public int ctype = 0;

	public SSvCpProductDataOffer[] offer = null;

	public GameMultiBattleResultResponse()
	{
		base.__type = "GameMultiBattleResult";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameMultiBattleResultResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception exception)
			{
				SetException(exception);
				break;
			}
			yield return e;
		}
	}
}
