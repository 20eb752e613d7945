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
/// <summary>
/// Contribution values the raid rewards are based on.
/// </summary>
public class SSvRaidRewardCommon
{
	public int	attack;		// offense
	public int	discover;		// cutting
	public int	mvp;			// At the time of MVP
	/// <summary>
	/// Total contribution across all users, held as a long.
	/// </summary>
	public long	usr_total;	// Total contribution of all users
}

/// <summary>
/// A ranked user who is not a friend.
/// </summary>
public class SSvRaidNotFriend
{
	public int	uid;			// user ID
	public int	rank;			// Contribution ranking
	public string	name;		// user name
}

/// <summary>
/// One rare raid reward entry.
/// </summary>
public class SSvRaidRewardRare
{
	public int	box_type;		// Box points
	public int	prize_type;		// Prize type
	public int	prize_id;		// Prize ID
	public int	prize_num;		// Prize amount
	public string vparts_name;	// Suit parts name
	public int	vparts_rarity;	// Suit parts rarity
	public int	vparts_equip;	// Suit parts equipment position
}
