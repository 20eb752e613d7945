using System.Collections.Generic;

/// <summary>
/// Names of the units already in a party, so that a unit of the same name cannot be put in twice.
/// A unit's name is its base data's m_name.
/// </summary>
public class CardCharaNameChecker
{
	private HashSet<string> nameList = new HashSet<string>();

	/// <summary>
	/// Takes the names of the party's cards, leaving out the card that is being replaced.
	/// </summary>
	public void InitNameListByCard(SSvCard[] cards, SSvCard excludeCard)
	{
		nameList.Clear();
		if (cards == null)
		{
			return;
		}
		foreach (SSvCard card in cards)
		{
			if (card == null || card.uniq_id <= 0)
			{
				continue;
			}
			if (excludeCard != null && card.uniq_id == excludeCard.uniq_id)
			{
				continue;
			}
			string name = GetName(card.bid);
			if (!string.IsNullOrEmpty(name))
			{
				nameList.Add(name);
			}
		}
	}

	public bool IsNameInList(int bid)
	{
		string name = GetName(bid);
		return !string.IsNullOrEmpty(name) && nameList.Contains(name);
	}

	public bool IsNameInList(SSvCard card)
	{
		return card != null && IsNameInList(card.bid);
	}

	private static string GetName(int bid)
	{
		SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(bid);
		return unitBase != null ? unitBase.m_name : null;
	}
}
