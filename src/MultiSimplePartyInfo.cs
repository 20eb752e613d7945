using UnityEngine;

/// <summary>
/// A user's multi battle party in short: each unit's icon and level, in the order of its
/// position (1 captain, 2 and 3 the children).
/// </summary>
public class MultiSimplePartyInfo : MonoBehaviour
{
	[SerializeField]
	private UITexture[] unitIcons;

	[SerializeField]
	private UILabel[] unitLevels;

	public void SetInfo(SSvMultiSimpleParty party)
	{
		int count = unitIcons != null ? unitIcons.Length : 0;
		for (int i = 0; i < count; i++)
		{
			SSvMultiSimplePartyUnit unit = FindUnit(party, i + 1);
			if (unitIcons[i] != null)
			{
				unitIcons[i].gameObject.SetActive(unit != null);
				if (unit != null)
				{
					TextureLoader.SetID(unitIcons[i], TextureUtil.Path.UNIT_ICON, unit.bid);
				}
			}
			if (unitLevels != null && i < unitLevels.Length && unitLevels[i] != null)
			{
				unitLevels[i].text = unit != null ? "Lv." + unit.lv : string.Empty;
			}
		}
	}

	private static SSvMultiSimplePartyUnit FindUnit(SSvMultiSimpleParty party, int posi)
	{
		if (party == null || party.unit == null)
		{
			return null;
		}
		foreach (SSvMultiSimplePartyUnit unit in party.unit)
		{
			if (unit != null && unit.posi == posi)
			{
				return unit;
			}
		}
		return null;
	}
}
