using UnityEngine;
using Ionic.Zip;

public class SSvChipUnitList
{
	public int id;		// Unit chip ID
	public int base_id;	// Item table ID
	public int group_id;// Item group ID
	public int item_type;// Item type
	public string name;	// Item name
	public int num;		// Acquisition quantity
	public int chip_num;// Number of Unit tips
	public long limit;	// Expiration date
	public int remain;	// Retention amount
	public int sort;	// The sort order
}
