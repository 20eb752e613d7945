using System.Collections.Generic;
using lormeLor;
using UnityEngine;

public class PVPCharaFindTargetBullet : PVPCharaFindBase
{
	/// <summary>
	/// Returns hit candidates sorted by CompareFindList. Units already in hitList are skipped, so
	/// each one is hit once per bullet. A non-null target limits the search to that unit alone.
	/// </summary>
	public static List<Pair<CharaBehavior, float>> FindTarget(CharaBehavior myBehavior, List<CharaBehavior> hitList, bool isSkill, float radius, float startZ, Vector3 hitLocator, Vector3 prevLocatorPos, CharaBehavior target = null)
	{
		List<Pair<CharaBehavior, float>> targetInfo = new List<Pair<CharaBehavior, float>>();
		Battle.CharaManager.Search(myBehavior._charaParamInfo.TargetCharaType, Battle.TagMove.Chara, Battle.TagStatus.AliveActive).ReadonlyForEach(delegate(CharaBehavior t)
		{
			if (!(target != null) || !(t != target))
			{
				if (hitList == null || !hitList.Contains(t))
				{
					// Invisible units can be hit only by skills.
					if (!t._charaStatus.IsInvisibleCheck() || isSkill)
					{
						Vector3 position = t._transform.position;
						Vector3 vector = hitLocator;
						if (t.pvpCharaAction.Param.AddUnitParam.IsBigBoss)
						{
							if (vector.x <= t._transform.position.x)
							{
								targetInfo.Add(new Pair<CharaBehavior, float>(t, vector.x - t._transform.position.x));
							}
						}
						else
						{
							// The check is flattened onto the shooter's height and the start
							// depth, so only the x travel between frames matters.
							vector.y = myBehavior.transform.position.y;
							vector.z = startZ;
							float num = radius + t._battleParamInfo.bodyRadius;
							Vector3 vector2 = prevLocatorPos;
							vector2.y = myBehavior.transform.position.y;
							vector2.z = startZ;
							Vector3 rhs = vector2 - position;
							Vector3 rhs2 = vector - position;
							// When the previous and current positions lie on opposite sides of the
							// unit (the cosine is below -0.9), the bullet passed through it within
							// one frame. The step length widens the radius so the hit is not
							// missed.
							if (Vector3.Dot(rhs.normalized, rhs2.normalized) < -0.9f)
							{
								float magnitude = (vector - vector2).magnitude;
								num += magnitude;
							}
							float num2 = IsCircleToCircleHitCheck(position, vector, num);
							if (num2 > 0f)
							{
								targetInfo.Add(new Pair<CharaBehavior, float>(t, num2));
							}
						}
					}
				}
			}
		});
		targetInfo.Sort(new CompareFindList());
		return targetInfo;
	}

	/// <summary>
	/// Returns the squared distance when inside the range, otherwise -1. Zero counts as a hit, but
	/// the caller only accepts values above 0.
	/// </summary>
	private static float IsCircleToCircleHitCheck(Vector3 posA, Vector3 posB, float range)
	{
		float sqrMagnitude = (posA - posB).sqrMagnitude;
		if (sqrMagnitude <= range * range)
		{
			return sqrMagnitude;
		}
		return -1f;
	}
}
