/*
 * Reply tagged "GameMultiSenikiEntry" with an array of seniki entries, filled by a helper parser
 * stepped inside a try so that errors are recorded, not thrown.
 */
using System.Collections;
using System.Collections.Generic;

public class GameMultiSenikiEntryResponse : ServerWebResponse
{
	public SSvMultiSeniki[] seniki = null;

	public GameMultiSenikiEntryResponse()
	{
		base.__type = "GameMultiSenikiEntry";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameMultiSenikiEntryResponse(dictionary, this);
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
			// One yield per successful helper step.
			yield return e;
		}
	}
}
