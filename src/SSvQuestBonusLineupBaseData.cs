using UnityEngine;
using Ionic.Zip;

/// <summary>
/// One lineup entry with its drop rate held as a float.
/// </summary>
public class SSvQuestBonusLineupBaseData
{
	public int	p_type;					// Prize type
	public int	p_id;					// Prize ID
	public int	p_num;					// Number of prize gotten
	public float	rate;				// Drop rate
	public int	box_type;				// Box type
}
