/*
 * Holds the name string from a rename reply, starting as an empty string. ParseResponse runs the
 * helper's enumerator step by step and reports any exception through SetException.
 */
using System;

public class GameUserRenameResponse : ServerWebResponse
{
	public string name;

	public GameUserRenameResponse()
	{
		// Starting empty rather than null means a failed parse still leaves a usable string.
		name = string.Empty;
		__type = "GameUserRename";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserRenameResponse(dictionary, this);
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
