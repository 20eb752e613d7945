using UnityEngine;
using Ionic.Zip;

/// <summary>
/// Quest task tied to a unit and its required level.
/// </summary>
public class SSvCharaQuestBaseData
{
	public int	u_id;					// unit ID
	public int	seq;					// Task number
	public int	q_id;					// Quest ID
	public int	lv;						// level
	public int	skill;					// skill ID
}
