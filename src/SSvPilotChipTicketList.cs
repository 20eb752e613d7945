using UnityEngine;
using Ionic.Zip;

public class SSvPilotChipTicketList
{
	public int id;			// Prize ID
	public int base_id;		// Item table ID
	public int group_id;	// Item group ID
	public int item_type;	// Item type
	public string name;		// Item name
	public int num;			// The amount to be acquired
	public int ticket_num;	// Number of tickets kept
	public long limit;		// Period of use
	public int remain;		// Retention amount
	public int sgid;		// Step up group ID
	public int sg_cnt;		// Cumulative number
	public int sg_now;		// NEW identification flag
	public int sort;
	public int pickup_flg;	// Evaluation token
}
