/// <summary>
/// Response for a completed purchase call, tagged by the __type set in the constructor.
/// ParseResponse steps the helper's parse enumerator, yields after each step, and on an exception
/// records it through SetException and stops.
/// </summary>
public class IapGoogleCompleteIapPurchaseGoogleResponse : ServerWebResponse
{
	public int cp;

	public int cp_destination;

	public string msg = string.Empty;

	public int stat;

	public IapGoogleCompleteIapPurchaseGoogleResponse()
	{
		__type = "IapGoogleCompleteIapPurchaseGoogle";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator enumerator = ServerResponseParseHelper.ParseClass_IapGoogleCompleteIapPurchaseGoogleResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!enumerator.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception exception)
			{
				SetException(exception);
				break;
			}
			yield return enumerator;
		}
	}
}
