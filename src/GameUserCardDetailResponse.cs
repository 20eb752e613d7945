/*
 * Response for a user card detail request. The constructor gives every field a default, with new
 * empty objects for the card parts, and sets the type tag. ParseResponse then fills the fields
 * from the parsed dictionary through a helper enumerator.
 */
using System.Collections.Generic;

public class GameUserCardDetailResponse : ServerWebResponse
{

	public int type;
	public int maxlv;
	public SSvUnit unit;
	public int ssr_flg;
	public SSvCaptain cap;
	public SSvSupport sup;
	public SSvReinforceCard rein;
	public SSvInventoryPilotChip chip;

	public int c1;
	public int c2;
	public int c3;

	public int d1;
	public int d2;
	public int d3;

	public GameUserCardDetailResponse()
	{
		this.type = 0;
		this.maxlv = 0;
		this.unit = new SSvUnit();
		this.ssr_flg = 0;
		this.cap = new SSvCaptain();
		this.sup = new SSvSupport();
		this.rein = new SSvReinforceCard();
		this.chip = new SSvInventoryPilotChip();
		this.c1 = 0;
		this.c2 = 0;
		this.c3 = 0;
		this.d1 = 0;
		this.d2 = 0;
		this.d3 = 0;
		this.__type = "GameUserCardDetail";
	}

	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameUserCardDetailResponse(dictionary, this);
		while (true)
		{
			// C# does not allow yield return inside a try block that has a catch, so only MoveNext
			// is wrapped. An exception goes to SetException and ends parsing instead of escaping.
			try
			{
				if (!enumerator.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception ex)
			{
				base.SetException(ex);
				break;
			}
			yield return enumerator;
		}
	}
}
