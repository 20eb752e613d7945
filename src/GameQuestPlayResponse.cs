/*
 * Holds the GameQuestPlay reply: enemy wave, drop, rank and drama arrays, plus fe_result, event_id
 * and a byte bgm_change. Arrays start null and numbers zero; ParseResponse advances the helper one
 * step per yield and records any exception with SetException rather than letting it escape.
 */
using System.Collections;
using System.Collections.Generic;

public class GameQuestPlayResponse : ServerWebResponse
{
	public SSvEnemyWave[] enemy_wave;
	public SSvEnemyDrop[] drop_list;
	public SSvEnemyRank[] rank_list;
	public SSvDramaBaseData[] drama;
	public int fe_result;
	public int event_id;
	public byte bgm_change;

	public GameQuestPlayResponse()
	{
		enemy_wave = null;
		drop_list = null;
		rank_list = null;
		drama = null;
		fe_result = 0;
		event_id = 0;
		bgm_change = 0;
		__type = "GameQuestPlay";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameQuestPlayResponse(dictionary, this);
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
