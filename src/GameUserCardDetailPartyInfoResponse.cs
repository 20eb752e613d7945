/*
 * Receives per-mode int arrays for one card: normal, vs, arena attack, arena defence, multi and
 * guild defence. Each array starts null until the parse helper assigns it. ParseResponse advances
 * that helper step by step and yields between steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameUserCardDetailPartyInfoResponse : ServerWebResponse
{
	public int[] normal;
	public int[] vs;
	public int[] arena_atk;
	public int[] arena_def;
	public int[] multi;
	public int[] guild_def;

	public GameUserCardDetailPartyInfoResponse()
	{
		normal = null;
		vs = null;
		arena_atk = null;
		arena_def = null;
		multi = null;
		guild_def = null;		
		__type = "GameUserCardDetailPartyInfo";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator _enum = ServerResponseParseHelper.ParseClass_GameUserCardDetailPartyInfoResponse( dictionary, this);			
		// An exception from a step is recorded with SetException and stops parsing quietly instead
		// of throwing out of the coroutine.
		while (true) {
			try {
				if (_enum.MoveNext() == false) {
					break;
				}
			}
			catch ( System.Exception ex ) {
				SetException(ex);
				break;
			}
			yield return _enum;
		}
				yield break;
	}
}
