/*
 * Holds one enemy set's battle settings. ContainsBoss is true when any enemy's type passes
 * Constants.IsBossType, and false when the array is null.
 */
using System.Linq;
using UnityEngine;
using BattleData;

public class EnesetList{
	public int seq;
	public int win_cond;
	public int time;
	public int stage_id;
	public int mapset_id;
	public string bgm;
	public EnemyInfo[] enemy;
	
    public bool ContainsBoss { get { return (enemy == null) ? false : enemy.Any((en) => { return Constants.IsBossType(en.type); }); } }
}
