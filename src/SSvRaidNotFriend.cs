using UnityEngine;
using Ionic.Zip;

/// <summary>
/// A ranked user who is not a friend.
/// </summary>
public class SSvRaidNotFriend
{
	public int	uid;			// user ID
	public int	rank;			// Contribution ranking
	public string	name;		// user name
}
