using UnityEngine;
using Ionic.Zip;

public class SSvGetCard
{
	public int bid;			// Basic ID
	public long uid;		// individual ID
	public int type;	    // Card type
	public int is_new;		// Newly acquired or not
	public int is_new_ps;	// Possession Newly
}
