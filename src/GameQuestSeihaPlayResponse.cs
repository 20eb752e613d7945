/*
 * Carries the GameQuestSeihaPlay reply: enemy_wave and drama arrays, both null after construction.
 * ParseResponse drives the helper and catches its exceptions around MoveNext only, since C#
 * forbids yield return in a try with a catch.
 */
using System.Collections;
using System.Collections.Generic;

public class GameQuestSeihaPlayResponse : ServerWebResponse
{
	public SSvEnemyWave[] enemy_wave;
	public SSvDramaBaseData[] drama;

	public GameQuestSeihaPlayResponse()
	{
		enemy_wave = null;
		drama = null;
		__type = "GameQuestSeihaPlay";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameQuestSeihaPlayResponse(dictionary, this);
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
