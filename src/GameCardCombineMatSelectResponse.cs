/*
 * Carries the GameCardCombineMatSelect reply: six float rates and hp, atk, def, agi, total and
 * limit, all zero until ParseResponse steps the parse helper.
 */
using System.Collections;
using System.Collections.Generic;

public class GameCardCombineMatSelectResponse : ServerWebResponse
{
	public float f1rate;
	public float f2rate;
	public float f3rate;
	public float fa1rate;
	public float fa2rate;
	public float fa3rate;
	public int hp;
	public int atk;
	public int def;
	public int agi;
	public int total;
	public int limit;

	public GameCardCombineMatSelectResponse()
	{
		f1rate = 0f;
		f2rate = 0f;
		f3rate = 0f;
		fa1rate = 0f;
		fa2rate = 0f;
		fa3rate = 0f;
		hp = 0;
		atk = 0;
		def = 0;
		agi = 0;
		total = 0;
		limit = 0;
		__type = "GameCardCombineMatSelect";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameCardCombineMatSelectResponse(dictionary, this);
		while (true)
		{
			// An exception from the helper ends the loop after SetException, so fields the helper
			// assigned before the failure keep those values and the rest stay zero.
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
