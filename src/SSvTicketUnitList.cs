using UnityEngine;
using Ionic.Zip;

public class SSvTicketUnitList
{
	public int id;		// Unit Ticket ID
	public int base_id;	// Item table ID
	public int group_id;// Item group ID
	public string name;	// Item name
	public int num;		// Acquisition quantity
	public int ticket_num;// Number of Unit tickets held
	public long limit;	// Expiration date
	public int remain;	// Retention amount
	public string publicity;// Advertisement display destination URL
	public int sort;	// The sort order
}
