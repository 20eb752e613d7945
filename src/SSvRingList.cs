using UnityEngine;
using Ionic.Zip;

public class SSvRingList
{
	public int type;	    // Missing ring prize type
	public int id;			// Missing ring prize ID
	public int base_id;		// Item table ID
	public int group_id;	// Item group ID
	public int item_type;	// Item type
	public string name;		// Item name
	public int num;			// The amount to be acquired
	public int ring_num;	// Kakijyowa's amount
	public long start;		// Start date
	public long limit;		// Period of use
	public int remain;		// Retention amount
	public string publicity;// Advertisement display destination URL
	public int sgid;		// Step up group ID
	public int sg_cnt;		// Cumulative number
	public int sg_now;		// Initial cumulative number
	public int sort;		// The sort
	public int dis_flg;		// Display/NO display(0:Display/1:No display)
}
