/*
 * Keeps the GameQuestUnitAlbum reply as an SSvQuestUnitAlbum array that starts null; ParseResponse
 * advances the helper and hands any exception to SetException before stopping.
 */
using System.Collections;
using System.Collections.Generic;

public class GameQuestUnitAlbumResponse : ServerWebResponse
{
	public SSvQuestUnitAlbum[] list;

	public GameQuestUnitAlbumResponse()
	{
		list = null;
		__type = "GameQuestUnitAlbum";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameQuestUnitAlbumResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception ex)
			{
				SetException(ex);
				break;
			}
			yield return e;
		}
	}
}
