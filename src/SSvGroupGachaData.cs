using UnityEngine;
using Ionic.Zip;

public class SSvGroupGachaData
{
	public int gg_id;		// Gacha group ID
	public int cnt;			// Number of drawings made
	public int type;		// Gacha type
}
