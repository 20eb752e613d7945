/*
 * Only __type is set; no reply fields are declared here. ParseResponse iterates the helper's parse
 * enumerator and stops once it is exhausted or a step throws, handing the exception to
 * SetException.
 */
using System;

public class GameUnitSetPartsExecResponse : ServerWebResponse
{
	public GameUnitSetPartsExecResponse()
	{
		__type = "GameUnitSetPartsExec";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUnitSetPartsExecResponse(dictionary, this);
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
