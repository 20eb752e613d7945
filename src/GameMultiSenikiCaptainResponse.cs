/*
 * Reply tagged "GameMultiSenikiCaptain" with one seniki object and a captain array, both filled by
 * a stepped helper parser that records exceptions instead of throwing.
 */
using System.Collections;
using System.Collections.Generic;

public class GameMultiSenikiCaptainResponse : ServerWebResponse
{
	/// <summary>
	/// Created up front, so it is non-null before parsing begins, unlike captain.
	/// </summary>
	public SSvMultiSeniki seniki = new SSvMultiSeniki();

	public SSvMultiCaptain[] captain = null;

	public GameMultiSenikiCaptainResponse()
	{
		base.__type = "GameMultiSenikiCaptain";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameMultiSenikiCaptainResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception exception)
			{
				SetException(exception);
				break;
			}
			yield return e;
		}
	}
}
