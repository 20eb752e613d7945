/*
 * Holds the reply to GameCardCombineExec: a result code, gold, two parallel sets of mae_ and ato_
 * values, learned mind and skill ids, two float rates and a did array. The constructor zeroes
 * every number and nulls every array before ParseResponse lets the helper fill them step by step.
 */
using System.Collections;
using System.Collections.Generic;

public class GameCardCombineExecResponse : ServerWebResponse
{
	public int result;
	public int gold;
	/// <summary>
	/// The mae_ fields and the ato_ fields mirror each other suffix for suffix, from lv through
	/// fa3, with the f_omega pair kept apart after did.
	/// </summary>
	public int mae_lv;
	public int mae_exp;
	public int mae_lb;
	public int mae_hp;
	public int mae_atk;
	public int mae_def;
	public int mae_agi;
	public int mae_ttl;
	public int mae_rec;
	public int mae_m1;
	public int mae_m2;
	public int mae_m3;
	public int mae_f1;
	public int mae_f2;
	public int mae_f3;
	public int mae_fa1;
	public int mae_fa2;
	public int mae_fa3;
	public int ato_lv;
	public int ato_exp;
	public int ato_lb;
	public int ato_hp;
	public int ato_atk;
	public int ato_def;
	public int ato_agi;
	public int ato_ttl;
	public int ato_rec;
	public int ato_m1;
	public int ato_m2;
	public int ato_m3;
	public int ato_f1;
	public int ato_f2;
	public int ato_f3;
	public int ato_fa1;
	public int ato_fa2;
	public int ato_fa3;
	public int[] learn_mind;
	public int[] learn_skill;
	public float rate_s2;
	public float rate_s3;
	public int[] did;
	public int mae_f_omega;
	public int ato_f_omega;

	public GameCardCombineExecResponse()
	{
		result = 0;
		gold = 0;
		mae_lv = 0;
		mae_exp = 0;
		mae_lb = 0;
		mae_hp = 0;
		mae_atk = 0;
		mae_def = 0;
		mae_agi = 0;
		mae_ttl = 0;
		mae_rec = 0;
		mae_m1 = 0;
		mae_m2 = 0;
		mae_m3 = 0;
		mae_f1 = 0;
		mae_f2 = 0;
		mae_f3 = 0;
		mae_fa1 = 0;
		mae_fa2 = 0;
		mae_fa3 = 0;
		ato_lv = 0;
		ato_exp = 0;
		ato_lb = 0;
		ato_hp = 0;
		ato_atk = 0;
		ato_def = 0;
		ato_agi = 0;
		ato_ttl = 0;
		ato_rec = 0;
		ato_m1 = 0;
		ato_m2 = 0;
		ato_m3 = 0;
		ato_f1 = 0;
		ato_f2 = 0;
		ato_f3 = 0;
		ato_fa1 = 0;
		ato_fa2 = 0;
		ato_fa3 = 0;
		learn_mind = null;
		learn_skill = null;
		rate_s2 = 0f;
		rate_s3 = 0f;
		did = null;
		mae_f_omega = 0;
		ato_f_omega = 0;
		__type = "GameCardCombineExec";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameCardCombineExecResponse(dictionary, this);
		while (true)
		{
			// MoveNext stands alone in the try because C# disallows yield return inside a try with
			// a catch; the yield after the block hands the inner enumerator itself, not its
			// Current, to the caller.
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
