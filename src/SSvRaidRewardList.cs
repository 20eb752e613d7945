using UnityEngine;
using Ionic.Zip;

/// <summary>
/// One raid reward granted when pt is reached.
/// </summary>
public class SSvRaidRewardList
{
	public int		pt;				// Battle record
	public int		prize_type;		// Prize type
	public int		prize_id;		// Prize ID
	public int		prize_num;		// Prize amount
	public string	vparts_name;	// Suit parts name
	public int		vparts_rarity;	// Suit parts rarity
	public int		vparts_equip;	// Suit parts equipment position
}
