using UnityEngine;
using Ionic.Zip;

public class SSvGachaStepInfo
{
	public int need_type;	// The prize item type offered when drawing is completed
	public int need_item_id;	// The ID of the item issued at the end of the drawing
	public int need_num;		// Number of drawings
	public string unit_num;		// Number of individuals
	public string ssr_rate;		// Rate of exceeding rarity
	public string bonus;			// Bonus gacha use Candidate character string
}
