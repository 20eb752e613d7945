/*
 * Holds a reply with limit_time, event_id, a float core_rate, enemy waves, drops, enemy and player
 * parameter objects, drama, help_count and a byte bgm_change, and parses it by stepping the
 * helper's enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameRaidPlayResponse : ServerWebResponse
{
	public GameRaidPlayResponse()
	{
		// Arrays start null; enemy_rate and player_rate start as separate fresh
		// SSvRaidBattleParameter instances, not one shared object.
		this.limit_time = 0;
		this.event_id = 0;
		this.core_rate = 0f;
		this.enemy_wave = null;
		this.drop_list = null;
		this.enemy_rate = new SSvRaidBattleParameter();
		this.player_rate = new SSvRaidBattleParameter();
		this.drama = null;
		this.help_count = 0;
		this.bgm_change = 0;
		this.__type = "GameRaidPlay";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameRaidPlayResponse(dictionary, this);
		for (;;)
		{
			try
			{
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

	public int limit_time;

	public int event_id;

	public float core_rate;

	public SSvEnemyWave[] enemy_wave;

	public SSvEnemyDrop[] drop_list;

	public SSvRaidBattleParameter enemy_rate;

	public SSvRaidBattleParameter player_rate;

	public SSvDramaBaseData[] drama;

	public int help_count;

	/// <summary>
	/// A byte, so it holds 0 to 255.
	/// </summary>
	public byte bgm_change;
}
