using System.Linq;
using UnityEngine;

/// <summary>
/// Quest battle manager: finding an enemy by the index it was generated with, and the circle hit
/// test that the search and target code share.
/// </summary>
public partial class BattleManager
{
	/// <summary>
	/// The enemy (unit or ship) that EnemyManager generated with this index: CharacterFactory names
	/// it "Enemy #" or "EnemyShip #" followed by the index. Null when there is none.
	/// </summary>
	public CharaBehavior FindEnemyByID(int id)
	{
		string name = "Enemy #" + id;
		string shipName = "EnemyShip #" + id;
		return Battle.CharaManager.Search(chara => chara != null && chara._charaParamInfo.IsEnemyChara && (chara.name == name || chara.name == shipName)).FirstOrDefault();
	}

	/// <summary>
	/// Whether two circles on the ground overlap: the centres posA and posB lie within range plus
	/// the two radii. Returns the squared distance of the centres when they do, otherwise -1.
	/// </summary>
	public float IsCircleToCircleHitCheck(Vector3 posA, Vector3 posB, float range, float radiusA, float radiusB)
	{
		float hitRange = range + radiusA + radiusB;
		float sqrMagnitude = (posA - posB).sqrMagnitude;
		if (sqrMagnitude <= hitRange * hitRange)
		{
			return sqrMagnitude;
		}
		return -1f;
	}
}
