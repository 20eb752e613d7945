using UnityEngine;
using Ionic.Zip;

public class SSvGachaItem
{
	public int item_id;		// Get present item ID number
	public int cnt;			// Acquisition present item Quantity
}
