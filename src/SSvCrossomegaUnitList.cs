using UnityEngine;
using Ionic.Zip;

public class SSvCrossomegaUnitList
{
	public int id;		// Unit Ichiban trading ID
	public int base_id;	// Item table ID
	public int group_id;// Item group ID
	public string name;	// Item name
	public int gold_num;// Amount to acquire
	public long limit;	// Expiry date
	public int remain;	// Retention amount
	public int sort;	// Sort order
}
