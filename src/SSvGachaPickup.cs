using UnityEngine;
using Ionic.Zip;

public class SSvGachaPickup
{
	public int gid;			// Gacha group ID
	public int prize_type;	// Prize type (reserved)
	public int type;		// Category Category
	public int bid;			// Item ID
	public int cnt;			// Number of displayed one PU
	public string str;		// message
}
