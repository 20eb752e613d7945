/*
 * Holds a reply with int and long scalars, nested detail, result and enemy objects, and arrays of
 * rewards, units, drama, results and help units, and parses it by stepping the helper's
 * enumerator, recording exceptions with SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGekitaiPlayResponse : ServerWebResponse
{
	public GameGekitaiPlayResponse()
	{
		// Scalars start at zero, the three nested objects start as fresh instances, and the six
		// arrays start null until assigned.
		this.state = 0;
		this.pt_this = 0;
		this.damege_this = 0L;
		this.result_rank = 0;
		this.detail_user = new SSvGekitaiEventDetailUser();
		this.pt_reward_list = null;
		this.bt_reward_list = null;
		this.unit_info_list = null;
		this.drama = null;
		this.result_info_base = new SSvGekitaiResultInfoBase();
		this.result_info_list = null;
		this.enemy_data = new SSvGekitaiEnemy();
		this.help_unit_list = null;
		this.__type = "GameGekitaiPlay";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameGekitaiPlayResponse(dictionary, this);
		for (;;)
		{
			try
			{
				// A false MoveNext ends parsing with no further yield.
				if (!enumerator.MoveNext())
				{
					break;
				}
			}
			catch (Exception exception)
			{
				base.SetException(exception);
				break;
			}
			yield return enumerator;
		}
		yield break;
	}

	public int state;

	public int pt_this;

	public long damege_this;

	public int result_rank;

	public SSvGekitaiEventDetailUser detail_user;

	public SSvGekitaiPointReward[] pt_reward_list;

	public SSvGekitaiBattleReward[] bt_reward_list;

	public SSvGekitaiUnitInfo[] unit_info_list;

	public SSvDramaBaseData[] drama;

	public SSvGekitaiResultInfoBase result_info_base;

	public SSvGekitaiResultInfo[] result_info_list;

	public SSvGekitaiEnemy enemy_data;

	public SSvGekitaiHelpUnit[] help_unit_list;
}
