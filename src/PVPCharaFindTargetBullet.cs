/*
 * Finds the characters a bullet hits in one step. FindTarget searches alive, active characters of
 * the shooter's target type, filters them, and tests each against the bullet position. It returns
 * pairs of character and sort key, ordered by CompareFindList.
 */
using System.Collections.Generic;
using lormeLor;
using UnityEngine;

public class PVPCharaFindTargetBullet : PVPCharaFindBase
{
	public static List<Pair<CharaBehavior, float>> FindTarget(CharaBehavior myBehavior, List<CharaBehavior> hitList, bool isSkill, float radius, float startZ, Vector3 hitLocator, Vector3 prevLocatorPos, CharaBehavior target = null)
	{
		List<Pair<CharaBehavior, float>> targetInfo = new List<Pair<CharaBehavior, float>>();
		Battle.CharaManager.Search(myBehavior._charaParamInfo.TargetCharaType, Battle.TagMove.Chara, Battle.TagStatus.AliveActive).ReadonlyForEach(delegate(CharaBehavior t)
		{
			// When a target is given, only that character is considered. Characters already in
			// hitList are skipped, and invisible ones are skipped unless the shot is a skill.
			if (!(target != null) || !(t != target))
			{
				if (hitList == null || !hitList.Contains(t))
				{
					if (!t._charaStatus.IsInvisibleCheck() || isSkill)
					{
						Vector3 position = t._transform.position;
						Vector3 bulletPos = hitLocator;
						if (t.pvpCharaAction.Param.AddUnitParam.IsBigBoss)
						{
							// A big boss counts as hit once the bullet's x is at or below the
							// boss's x. Its key is that non-positive x gap, not a squared
							// distance.
							if (bulletPos.x <= t._transform.position.x)
							{
								targetInfo.Add(new Pair<CharaBehavior, float>(t, bulletPos.x - t._transform.position.x));
							}
						}
						else
						{
							// Other characters get a circle test, with both bullet points moved to
							// the shooter's height and to startZ so only the ground-plane gap
							// counts.
							bulletPos.y = myBehavior.transform.position.y;
							bulletPos.z = startZ;
							float hitRange = radius + t._battleParamInfo.bodyRadius;
							Vector3 prevBulletPos = prevLocatorPos;
							prevBulletPos.y = myBehavior.transform.position.y;
							prevBulletPos.z = startZ;
							Vector3 toPrev = prevBulletPos - position;
							Vector3 toCurrent = bulletPos - position;
							// A direction cosine below -0.9 puts the previous and current bullet
							// points on nearly opposite sides of the target, so the bullet passed
							// it within one step. Widening the range by the step length still
							// counts the hit: radius 0.5 plus body 1 with a step of 2 gives a
							// range of 3.5.
							if (Vector3.Dot(toPrev.normalized, toCurrent.normalized) < -0.9f)
							{
								hitRange += (bulletPos - prevBulletPos).magnitude;
							}
							float sqrDistance = IsCircleToCircleHitCheck(position, bulletPos, hitRange);
							if (sqrDistance > 0f)
							{
								targetInfo.Add(new Pair<CharaBehavior, float>(t, sqrDistance));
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
	/// Returns the squared distance when it is within range and -1 otherwise, so the caller uses
	/// one value as both a hit flag and a sort key.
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
