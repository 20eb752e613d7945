/*
 * Holds the result of the party removal call, an array of long ids filled by a parse helper.
 * ParseResponse steps that helper one item per yield so that parsing can spread over several
 * frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameUnitPartyRemoveResponse : ServerWebResponse
{
	public long[] remove_sup_list;

	public GameUnitPartyRemoveResponse()
	{
		remove_sup_list = null;		
		__type = "GameUnitPartyRemove";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator _enum = ServerResponseParseHelper.ParseClass_GameUnitPartyRemoveResponse( dictionary, this);			
		// An exception from the helper is stored with SetException and ends the loop rather than
		// escaping the coroutine.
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
