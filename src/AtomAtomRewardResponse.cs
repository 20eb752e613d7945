/*
 * Holds the reward id and info message returned by the server. ParseResponse steps the helper's
 * parse iterator and yields it after each step. If a step throws, it stores the exception with
 * SetException and ends, instead of throwing out of the coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// AtomAtomReward クラス
/// </summary>
public class AtomAtomRewardResponse : ServerWebResponse
{
	public int reward_id;
	public string info_msg;

	public AtomAtomRewardResponse() : base()
	{
		reward_id = 0;
		info_msg = "";
		this.__type = "AtomAtomReward";
	}

	// レスポンス解析
	public override IEnumerator ParseResponse(Dictionary<string, System.Object> dictionary)
	{
		var it_AtomAtomRewardResponse = ServerResponseParseHelper.ParseClass_AtomAtomRewardResponse( dictionary, this );
		while(true)
		{
			try
			{
				// C# forbids yield return inside a try that has a catch, so only MoveNext is
				// wrapped and the yield sits outside the try.
				if(!it_AtomAtomRewardResponse.MoveNext())
				{
					break;
				}
			}
			catch(Exception e)
			{
				SetException(e);
				break;
			}
			yield return it_AtomAtomRewardResponse;
		}
	}
}
