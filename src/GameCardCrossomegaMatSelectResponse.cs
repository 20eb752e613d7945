/*
 * Holds the GameCardCrossomegaMatSelect reply: lv, exp, hp, atk, def, agi, total and gold, each
 * zero after construction. ParseResponse steps the parse helper, yielding the helper itself after
 * each successful MoveNext and stopping on the first exception.
 */
using System.Collections;
using System.Collections.Generic;

public class GameCardCrossomegaMatSelectResponse : ServerWebResponse
{
	public int lv;
	public int exp;
	public int hp;
	public int atk;
	public int def;
	public int agi;
	public int total;
	public int gold;

	public GameCardCrossomegaMatSelectResponse()
	{
		lv = 0;
		exp = 0;
		hp = 0;
		atk = 0;
		def = 0;
		agi = 0;
		total = 0;
		gold = 0;
		__type = "GameCardCrossomegaMatSelect";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameCardCrossomegaMatSelectResponse(dictionary, this);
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
