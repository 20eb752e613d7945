/*
 * Holds a campaign-entry array and three integer fields, which start null and zero. ParseResponse
 * runs the helper's parse enumerator step by step, passing any exception from a step to
 * SetException.
 */
using System;

public class GameUnitTopResponse : ServerWebResponse
{
	/// <summary>
	/// Stays null until the helper assigns it, including when parsing fails first.
	/// </summary>
	public SSvCampaignList[] c_list;

	public int rc_fg;

	public int tac_fg;

	public int album_fg;

	public GameUnitTopResponse()
	{
		c_list = null;
		rc_fg = 0;
		tac_fg = 0;
		album_fg = 0;
		__type = "GameUnitTop";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUnitTopResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception innerException)
			{
				base.SetException(innerException);
				break;
			}
			yield return e;
		}
		yield break;
	}
}
