/*
 * Holds a card-id array and a reward array from an album reply, both null until parsed.
 * ParseResponse iterates the helper's enumerator and converts a thrown exception into a
 * SetException call.
 */
using System;

public class GameUserCardAlbumResponse : ServerWebResponse
{
	public int[] card_ids;
	public SSvAlbumReward[] rewards;

	public GameUserCardAlbumResponse()
	{
		// Both arrays stay null if the helper fails before it reaches them.
		card_ids = null;
		rewards = null;
		__type = "GameUserCardAlbum";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserCardAlbumResponse(dictionary, this);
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
