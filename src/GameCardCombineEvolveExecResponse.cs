/*
 * Carries the reply to GameCardCombineEvolveExec: gold, gg_id, evolve_flg, an SSvInventory list
 * and is_new_ps. The constructor zeroes the numbers and leaves list null, and ParseResponse drives
 * the helper one step per yield until it ends or throws.
 */
using System.Collections;
using System.Collections.Generic;

public class GameCardCombineEvolveExecResponse : ServerWebResponse
{
	public int gold;
	public int gg_id;
	public int evolve_flg;
	public SSvInventory[] list;
	public int is_new_ps;

	public GameCardCombineEvolveExecResponse()
	{
		gold = 0;
		gg_id = 0;
		evolve_flg = 0;
		list = null;
		is_new_ps = 0;
		__type = "GameCardCombineEvolveExec";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameCardCombineEvolveExecResponse(dictionary, this);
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
