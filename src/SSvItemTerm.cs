using UnityEngine;
using Ionic.Zip;

/// <summary>
/// Validity period for the item, given as r_time.
/// </summary>
public class SSvItemTerm
{
	public int item_id;	// Item ID
	public long r_time;	// Validity period for the target item
}
