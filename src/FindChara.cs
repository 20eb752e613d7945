/*
 * Spatial queries that pick battle characters from CharaManager.Search results by distance, box,
 * lane or line tests, mostly on ground coordinates from GroundManager. Most searches return
 * Pair<CharaBehavior, float> lists sorted with CompareFindList, where the float is a distance-like
 * key. Ship and big-boss targets skip the geometric test. They go through CheckHitSpecialType,
 * which compares an x value with a fixed line (6 on the player side, GroundManager.enemyShipLine
 * on the enemy side) and usually stores the key 0.1. GetSkillHitChara picks one of these searches
 * per skill id to list who a skill reaches. Smaller helpers return job types, the character with
 * the lowest HP ratio, and filtered member lists.
 */
using System.Collections.Generic;
using System.Linq;
using Battle;
using lormeLor;
using UnityEngine;

public class FindChara
{
	/// <summary>
	/// キャラリストサーチ
	/// </summary>
	/// <param name="findType">検索したいキャラの種類</param>
	public static List<Pair<CharaBehavior, float>> FindNearList(CharaBehavior myBehavior, eCharaType findType)
	{
		// Unlike the other list searches, this result is never sorted, so its order follows the
		// Search iteration.
		List<Pair<CharaBehavior,float>> findList = new List<Pair<CharaBehavior, float>>();

		CharaManager.Search(findType, TagMove.All, TagStatus.AliveActive).ReadonlyForEach(searchChara =>
		{
			if (searchChara == myBehavior) return;

			if (searchChara._battleParamInfo.moveType != MOVE_TYPE.SHIP)
			{
				// Non-ship characters outside the ground's x bounds (margin 1) are dropped before
				// any other test; ships are exempt from this bounds check.
				if (!GroundManager.isInboundX(searchChara._transform.position, 1f)) return;
			}

			if (searchChara._battleParamInfo.moveType == MOVE_TYPE.SHIP)
			{
				// Reach is attack radius plus 0.3, positive for an enemy attacker and negative for
				// a player. Example: an enemy with radius 1.2 at ground x 5.0 gets chkShipX 6.5,
				// which is at least 6, so it hits. The ship test depends only on the attacker's
				// position, never on the ship's.
				float addLen = myBehavior._battleParamInfo.attackRadius + 0.3f;
				addLen *= myBehavior._charaParamInfo.IsEnemyChara ? 1f : -1f;
				float chkShipX = GroundManager.GetGroundFloatX(myBehavior._transform.position.x, myBehavior._transform.position.z) + addLen;

				bool isHit = false;
				if (myBehavior._charaParamInfo.IsEnemyChara)//敵が攻撃をしているケース
				{
					if (chkShipX >= 6f)//Limit座標より奥に入っている
					{
						isHit = true;
					}
					else
					{
						if (GroundManager.IsInboundShipX(myBehavior._transform.position, myBehavior._charaParamInfo.type))
						{
							isHit = true;
						}
					}
				}
				else//プレイヤーが攻撃をしているケース
				{
					if (GroundManager.enemyShipLine >= chkShipX)//敵ラインより奥に自機が入っている
					{
						isHit = true;
					}
					else
					{
						if (GroundManager.IsInboundShipX(myBehavior._transform.position, myBehavior._charaParamInfo.type))
						{
							isHit = true;
						}
					}
				}

				if (isHit)
				{
					// Ship hits get the fixed key 0.1.
					findList.Add(new Pair<CharaBehavior, float>(searchChara, 0.1f));
				}
			}
			else if (searchChara._battleParamInfo.IsBigBossType)
			{
				float chkX = GroundManager.GetGroundFloatX(searchChara._transform.position.x, searchChara._transform.position.z);
				float myX = GroundManager.GetGroundFloatX(myBehavior._transform.position.x, myBehavior._transform.position.z);
				// A big boss is included when its ground x plus 2 reaches the attacker's x.
				// Example: boss at 3 and attacker at 4.5 gives 5 >= 4.5, so the boss is added with
				// key -1.5; keys can be negative.
				if (chkX + 2f >= myX)
				{
					findList.Add(new Pair<CharaBehavior, float>(searchChara, chkX - myX));
				}
			}
			else
			{
				// Under the PvPDefault rule, ordinary targets must share the attacker's ground
				// lane (z).
				if(BattleDataManager.battle.rule.rule == daBattleRule.HeavenRule.PvPDefault)
				{
					if(GroundManager.GetGroundZ(searchChara._transform.position.z) != GroundManager.GetGroundZ(myBehavior._transform.position.z)) return;
				}
				// Combined radius of the attacker's reach and the target's body. A positive return
				// from the circle check counts as a hit, and the stored key is that value minus
				// the target's squared body radius.
				float length = myBehavior._battleParamInfo.attackRadius + searchChara._battleParamInfo.bodyRadius;
				var ret = BattleManager.Get().IsCircleToCircleHitCheck(searchChara._transform.position, myBehavior._transform.position, length, 0.0f, 0.0f);
				if (ret > 0.0f)
				{
					findList.Add(new Pair<CharaBehavior, float>(searchChara, ret - (searchChara._battleParamInfo.bodyRadius * searchChara._battleParamInfo.bodyRadius)));
				}
			}
			
		});

		return findList;
	}


	/// <summary>
	/// キャラリストサーチ
	/// </summary>
	public static List<Pair<CharaBehavior, float>> FindNearFront(CharaBehavior myBehavior, eCharaType charaType, float fRange, float flength, bool isOwnAdd = false)
	{
		//判定が絡みすぎるので、少しだけ幅を詰める
		if(myBehavior._charaParamInfo.IsEnemyChara)
		{
			// Enemy attackers lose 0.1 of range, floored at 0.1. Example: 0.15 becomes 0.05, which
			// is then raised to 0.1.
			fRange -= 0.1f;
			if(fRange < 0.1f)
			{
				fRange = 0.1f;
			}
		}

		List<Pair<CharaBehavior, float>> result = new List<Pair<CharaBehavior, float>>();
		CharaManager.Search(charaType, TagMove.All, TagStatus.AliveActive).ReadonlyForEach(searchChara =>
		{
			// isOwnAdd lets the caller appear in its own result.
			if(searchChara == myBehavior && !isOwnAdd) return;

			if(searchChara._battleParamInfo.IsBigBossType
				 || searchChara._battleParamInfo.moveType == MOVE_TYPE.SHIP)
			{
				// The search centre is the attacker's ground x minus flength, the same point the
				// vector offset below produces for ordinary targets.
				var worldPos = GroundManager.GetGroundFloatX(myBehavior._transform.position.x, myBehavior._transform.position.z) - flength;
				if (CheckHitSpecialType(searchChara._battleParamInfo.moveType, worldPos, fRange, searchChara, charaType == eCharaType.PLAYER))
				{
					result.Add(new Pair<CharaBehavior, float>(searchChara, 0.1f));
				}
				return;
			}
			
			var pos = new Vector3(flength, 0f, 0f);
			var target = GroundManager.GetGroundPos(searchChara._transform.position) - GroundManager.GetGroundPos(myBehavior._transform.position) + pos;
			var y = target.magnitude;
			// Threshold is fRange plus a model margin: 0.52 for modelScale >= 1, otherwise 0.4.
			// Example: fRange 1 with scale 1 accepts targets closer than 1.52.
			var v = fRange + ((searchChara._battleParamInfo.modelScale >= 1) ? 0.52f : 0.4f);
			if(y >= v) return;

			// The key here is the plain distance, not its square.
			result.Add(new Pair<CharaBehavior, float>(searchChara, y));
		});

		result.Sort(new CompareFindList());
		return result;
	}


	/// <summary>
	/// 単純に半径でサーチ
	/// </summary>
	public static List<Pair<CharaBehavior, float>> FindNearPoint(CharaBehavior myBehavior, eCharaType charaType, float fRange, Vector3 pos)
	{
		List<Pair<CharaBehavior, float>> result = new List<Pair<CharaBehavior, float>>();
		CharaManager.Search(charaType, TagMove.All, TagStatus.AliveActive).ReadonlyForEach(searchChara =>
		{
			if(searchChara == myBehavior) return;

			if (searchChara._battleParamInfo.IsBigBossType || searchChara._battleParamInfo.moveType == MOVE_TYPE.SHIP)
			{
				// The probe point is projected to the ground first, and its x is tested with
				// fRange as reach.
				if (CheckHitSpecialType(searchChara._battleParamInfo.moveType, GroundManager.GetGroundPos(pos).x, fRange, searchChara, charaType == eCharaType.PLAYER))
				{
					result.Add(new Pair<CharaBehavior, float>(searchChara, 0.1f));
				}
				return;
			}

			// For ordinary targets the acceptance radius is only the model margin around the
			// ground-projected point.
			float v = (searchChara._battleParamInfo.modelScale >= 1) ? 0.52f : 0.4f;
			Vector3 val = GroundManager.GetGroundPos(searchChara._transform.position) - GroundManager.GetGroundPos(pos);
			float len = val.magnitude;
            if (len < v)
            {
                result.Add(new Pair<CharaBehavior, float>(searchChara, len));
            }
		});

		result.Sort(new CompareFindList());
		return result;
	}


	/// <summary>
	/// 最も近いキャラを取得
	/// </summary>
	public static CharaBehavior FindNearChara(CharaBehavior myBehavior, eCharaType charaType, bool checkInBoundX = false)
	{
		CharaBehavior nearChara = null;
		// Sentinel is the squared length of (10000,10000,10000), which is 3e8, so any real
		// candidate replaces it; null is returned when nothing qualifies.
		float length = new Vector3(10000, 10000, 10000).sqrMagnitude;

		CharaManager.Search(charaType, TagMove.All, TagStatus.AliveActive).ReadonlyForEach(searchChara =>
		{
			if (searchChara == myBehavior) return;

			if (searchChara._battleParamInfo.moveType != MOVE_TYPE.SHIP)
			{
				// With checkInBoundX, non-ships outside the x bounds (margin -0.25) are skipped
				// unless isSearchAdd is set on them.
				if(checkInBoundX && !GroundManager.isInboundX(searchChara._transform.position, -0.25f) && !searchChara._charaParamInfo.isSearchAdd) return;
			}

			// Squared ground distances are compared; the strict < keeps the first character found
			// on ties.
			float tmpLength = (GroundManager.GetGroundPos(searchChara._transform.position) - GroundManager.GetGroundPos(myBehavior._transform.position)).sqrMagnitude;
			if (tmpLength < length)
			{
				length = tmpLength;
				nearChara = searchChara;
			}
		});

		return nearChara;
	}

	/// <summary>
	/// Boxを生成する
	/// </summary>
	public static List<Pair<CharaBehavior, float>> FindBoxForPos(Vector3 pos, eCharaType charaType, float width, float height)
	{
		List<Pair<CharaBehavior, float>> result = new List<Pair<CharaBehavior, float>>();
		pos = GroundManager.GetGroundPos(pos);

		CharaManager.Search(charaType, TagMove.All, TagStatus.AliveActive).ReadonlyForEach(searchChara =>
		{
			if (searchChara._battleParamInfo.IsBigBossType || searchChara._battleParamInfo.moveType == MOVE_TYPE.SHIP)
			{
				// Special types use half the box width as reach from the box centre x.
				if (CheckHitSpecialType(searchChara._battleParamInfo.moveType, pos.x, width * 0.5f, searchChara, charaType == eCharaType.PLAYER))
				{
					result.Add(new Pair<CharaBehavior, float>(searchChara, 0.1f));
				}
				return;
			}

			Vector3 searchPos = GroundManager.GetGroundPos(searchChara.transform.position);
            float v = (searchChara._battleParamInfo.modelScale >= 1) ? 0.52f : 0.4f;
			// The box spans width along x and height along z, each widened by the model margin.
			// Example: centre x 2, width 2, margin 0.4 accepts x from 0.6 to 3.4.
			if (searchPos.x > pos.x + width * 0.5f + v) return;
			if (searchPos.x < pos.x - width * 0.5f - v) return;
			if (searchPos.z > pos.z + height * 0.5f + v) return;
			if (searchPos.z < pos.z - height * 0.5f - v) return;

			// Key is the squared ground distance to the box centre.
			result.Add(new Pair<CharaBehavior, float>(searchChara, (GroundManager.GetGroundPos(searchChara._transform.position) - GroundManager.GetGroundPos(pos)).sqrMagnitude));
		});

		result.Sort(new CompareFindList());
		return result;
	}

	/// <summary>
	/// Boxを生成する
	/// </summary>
	public static List<Pair<CharaBehavior, float>> FindBox(CharaBehavior myBehavior, eCharaType charaType, float length, float width, float height, bool forceAddLength = false, bool checkSkillRange = true, bool isCheckStartPos = false)
	{
		List<Pair<CharaBehavior, float>> result = new List<Pair<CharaBehavior, float>>();
		Vector3 pos;
		if (myBehavior._battleParamInfo.IsBigBossType)
		{
			// Big-boss callers anchor the box at their ground x with a fixed z of 2.0.
			pos = new Vector3(GroundManager.GetGroundFloatX(myBehavior.transform.position.x, myBehavior.transform.position.z), 0.0f, 2.0f);
		}
		else
		{
			pos = GroundManager.GetGroundPos(myBehavior.transform.position);
			if (isCheckStartPos)
			{
				// In Skill or Combi state with skill id 10, 12 or 16 and a bhSkill behaviour, the
				// box starts from the skill's recorded start position instead of the current one.
				if ((myBehavior._animInfo.state == eCharaState.Skill
					 || myBehavior._animInfo.state == eCharaState.Combi)
					 && (myBehavior._battleParamInfo.skill.id == 12
					 || myBehavior._battleParamInfo.skill.id == 16
					 || myBehavior._battleParamInfo.skill.id == 10))
				{
					var obj = myBehavior.GetSkillBehavior();
					if (obj is bhSkill)
					{
						var skill_bh = obj as bhSkill;
						pos = GroundManager.GetGroundPos(skill_bh._skillStartPos);
					}
				}
			}
		}

		// With forceAddLength, the caller supplies the sign of length; otherwise facing LEFT
		// subtracts it and any other direction adds it.
		if (forceAddLength)
		{
			pos.x += length;
		}
		else
		{
			if (myBehavior._moveInfo.directionType == eDirectionType.LEFT)
			{
				pos.x -= length;
			}
			else
			{
				pos.x += length;
			}
		}

		CharaManager.Search(charaType, TagMove.All, TagStatus.AliveActive).ReadonlyForEach(searchChara =>
		{
			if (searchChara == myBehavior) return;

			if (searchChara.IsExAppearBehavior()) return;

			if (searchChara._battleParamInfo.IsBigBossType || searchChara._battleParamInfo.moveType == MOVE_TYPE.SHIP)
			{
				// Here the ship-side flag comes from the target's own IsPlayerChara, not from the
				// requested type.
				if (CheckHitSpecialType(searchChara._battleParamInfo.moveType, pos.x, width * 0.5f, searchChara, searchChara._charaParamInfo.IsPlayerChara))
				{
					result.Add(new Pair<CharaBehavior, float>(searchChara, 0.1f));
				}
				return;
			}


			Vector3 searchPos = GroundManager.GetGroundPos(searchChara.transform.position);
			var v = (searchChara._battleParamInfo.modelScale >= 1) ? 0.52f : 0.4f;//モデルのスケールが1以上みたいなのプレイヤー相当なら0.52
			// With checkSkillRange off, the margin becomes the target's bodyRadius. Shoot-ranbu
			// skills also need an x distance below atkLength + 1. Example: atkLength 3 with distX
			// 4 is rejected because 4 <= 4.
			if (!checkSkillRange)
			{
				if (Constants.IsShootRanbuID(myBehavior._battleParamInfo.skill.id))
				{//弾幕だけ連発になるので横だけチェック
					var myX = GroundManager.GetGroundFloatX(myBehavior._transform.position.x, myBehavior._transform.position.z);
					var charaX = GroundManager.GetGroundFloatX(searchChara._transform.position.x, searchChara._transform.position.z);
					var distX = Mathf.Abs(myX - charaX);
					if (myBehavior._battleParamInfo.skill.atkLength + 1 <= distX)
					{//レンジ外
						return;
					}
				}
				v = searchChara._battleParamInfo.bodyRadius;
			}
			if (searchPos.x > pos.x + width * 0.5f + v) return;
			if (searchPos.x < pos.x - width * 0.5f - v) return;
			if (searchPos.z > pos.z + height * 0.5f + v) return;
			if (searchPos.z < pos.z - height * 0.5f - v) return;

			// Key is the squared ground distance from the attacker, not from the box centre.
			float dist = (GroundManager.GetGroundPos(searchChara._transform.position) - GroundManager.GetGroundPos(myBehavior._transform.position)).sqrMagnitude;
			result.Add(new Pair<CharaBehavior, float>(searchChara, dist));
		});

		result.Sort(new CompareFindList());
		return result;
	}
	/// <summary>
	/// Big bosses (BIG_BOSS or STOP_BIG_BOSS) hit when boss ground x + 2 &gt;= pos - length. For
	/// ships, a player search hits when pos + length &gt;= 6, and any other search hits when
	/// enemyShipLine &gt;= pos - length. Other move types return false. Example: pos 5 with length
	/// 1.2 in a player search gives 6.2 &gt;= 6, which is true.
	/// </summary>
	private static bool CheckHitSpecialType(MOVE_TYPE moveType, float pos, float length, CharaBehavior searchChara, bool isPlayerSearch)
	{
		if (moveType == MOVE_TYPE.BIG_BOSS || moveType == MOVE_TYPE.STOP_BIG_BOSS)
		{
			float eX = pos - length;
			float bigX = GroundManager.GetGroundFloatX(searchChara.transform.position.x, searchChara.transform.position.z) + 2.0f;
			if (bigX >= eX)
			{
				return true;
			}
		}
		else if (moveType == MOVE_TYPE.SHIP)
		{
			float chkX = pos;
			if(isPlayerSearch)
			{
				chkX += length;

				float endLine = 6f;
				if (chkX >= endLine)
				{
					return true;
				}
			}
			else
			{
				chkX -= length;

				float startLine = GroundManager.enemyShipLine;
				if (startLine >= chkX)
				{
					return true;
				}
			}
		}

		return false;
	}


	/// <summary>
	/// 指定された座標がLineにヒットしているかチェック
	/// </summary>
	public static bool IsLineTargetFind(eCharaType charaType, float fLength, Vector3 checkPos)
	{
		// Ships match from any lane; other characters must share the ground lane of checkPos.
		var checkZ = GroundManager.GetGroundZ(checkPos.z);
		foreach (var chara in CharaManager.Search(charaType, TagMove.All, TagStatus.AliveActive).Copy())
		{
			if (chara._battleParamInfo.moveType != MOVE_TYPE.SHIP)
			{
				var z = GroundManager.GetGroundZ(chara.transform.position.z);
				if (z != checkZ) continue;
			}

			var length = GroundManager.GetGroundX(chara.transform.position) - GroundManager.GetGroundX(checkPos);
			// Comparing squares compares magnitudes. Example: fLength 2 with an x difference of -1
			// gives 1 < 4, which is a hit; the first hit returns true immediately.
			if (Mathf.Pow(length, 2) >= Mathf.Pow(fLength, 2)) continue;

			return true;
		}
		return false;
	}


	/// <summary>
	/// 同じ列
	/// </summary>
	public static List<Pair<CharaBehavior, float>> FindLine(CharaBehavior myBehavior, eCharaType charaType, float fLength, bool checkRight = true, bool checkLeft = true, bool checkDirection = true)
	{
		List<Pair<CharaBehavior, float>> result = new List<Pair<CharaBehavior, float>>();

		var serchZ = GroundManager.GetGroundZ(myBehavior.transform.position.z);
		CharaManager.Search(charaType, TagMove.All, TagStatus.AliveActive).ReadonlyForEach(searchChara =>
		{
			if (searchChara == myBehavior) return;

			if (searchChara._battleParamInfo.moveType == MOVE_TYPE.SHIP)
			{
				// A ship is represented by its side's line: 6 for players, enemyShipLine for
				// enemies. It is kept when the attacker's ground x is within CalcAtkLength of that
				// line, with the signed difference as key.
				float endLine = searchChara._charaParamInfo.IsPlayerChara ? 6f : GroundManager.enemyShipLine;
				var len = GroundManager.GetGroundX(myBehavior.transform.position) - endLine;
				if (len * len > myBehavior._battleParamInfo.CalcAtkLength() * myBehavior._battleParamInfo.CalcAtkLength()) return;

				result.Add(new Pair<CharaBehavior, float>(searchChara, len));
				return;
			}
			if (searchChara._battleParamInfo.IsBigBossType)
			{
				// A big boss is kept by the same CalcAtkLength test on the signed ground x
				// difference.
				var len = GroundManager.GetGroundX(myBehavior.transform.position) - GroundManager.GetGroundX(searchChara.transform.position);
				if (len * len > myBehavior._battleParamInfo.CalcAtkLength() * myBehavior._battleParamInfo.CalcAtkLength()) return;

				result.Add(new Pair<CharaBehavior, float>(searchChara, len));
				return;
			}


			// Outside the x bounds (no margin), only non-player characters in Attack or Shot state
			// are still considered.
			if (!GroundManager.isInboundX(searchChara._transform.position, 0.0f))
			{
				if (!((searchChara._animInfo.state == eCharaState.Attack
					 || searchChara._animInfo.state == eCharaState.Shot)
					&& !searchChara._charaParamInfo.IsPlayerChara)
					)
				{
					return;
				}
			}

			var searchZ = GroundManager.GetGroundZ(searchChara.transform.position.z);
			if (searchZ != serchZ) return;

			// Same lane and ground x difference within CalcAtkLength are required before the
			// directional filters.
			var x = GroundManager.GetGroundX(myBehavior.transform.position) - GroundManager.GetGroundX(searchChara.transform.position);
			if (x * x > myBehavior._battleParamInfo.CalcAtkLength() * myBehavior._battleParamInfo.CalcAtkLength()) return;

			// This uses world-space offsets. The right/left filters and the fLength limit apply
			// only when checkDirection is true; checkRight false drops targets with larger world
			// x.
			Vector3 val = searchChara._transform.position - myBehavior._transform.position;
			if (!checkRight && val.x > 0 && checkDirection) return;
			if (!checkLeft && val.x < 0 && checkDirection) return;
			float dist = val.sqrMagnitude;
			if (dist >= fLength * fLength && checkDirection) return;

			result.Add(new Pair<CharaBehavior, float>(searchChara, dist));
		});

		result.Sort(new CompareFindList());
		return result;
	}


	/// <summary>
	/// 同じ列
	/// </summary>
	public static List<Pair<CharaBehavior, float>> FindLineX(CharaBehavior myBehavior, eCharaType charaType, float fLength)
	{
		List<Pair<CharaBehavior, float>> result = new List<Pair<CharaBehavior, float>>();

		CharaManager.Search(charaType, TagMove.All, TagStatus.AliveActive).ReadonlyForEach(searchChara =>
		{
			if (searchChara == myBehavior) return;

			// Target must share the exact ground x column, sit inside the x bounds (margin 1), and
			// be closer than fLength in squared ground distance.
			if (GroundManager.GetGroundX(searchChara.transform.position) != GroundManager.GetGroundX(myBehavior.transform.position)) return;

			if (!GroundManager.isInboundX(searchChara._transform.position, 1.0f)) return;

			float dist = (GroundManager.GetGroundPos(searchChara._transform.position) - GroundManager.GetGroundPos(myBehavior._transform.position)).sqrMagnitude;
			if (dist < fLength * fLength)
			{
				result.Add(new Pair<CharaBehavior, float>(searchChara, dist));
			}
		});

		result.Sort(new CompareFindList());
		return result;
	}


	/// <summary>
	/// 存在しているランブル対象を探す
	/// </summary>
	public static List<Pair<CharaBehavior, float>> FindBulletTarget(CharaBehavior myBehavior, List<CharaBehavior> hitList, bool isSkill, float radius, Vector3 startPos, Vector3 hitLocator)
	{
		var targetList = new List<Pair<CharaBehavior, float>>();
		targetList.Clear();

		CharaManager.Search(myBehavior._charaParamInfo.TargetCharaType, TagMove.All, TagStatus.AliveActive).ReadonlyForEach(searchChara =>
		{
			// Characters already in hitList are skipped; hitList may be null.
			if (hitList != null && hitList.Contains(searchChara)) return;

			// Invisible targets are skipped unless the hit comes from a skill.
			if (searchChara._charaStatus.IsInvisibleCheck() && !isSkill) return;

			float hitLen = radius + searchChara._battleParamInfo.bodyRadius;

			Vector3 outVec = searchChara._transform.position;
			Vector3 chkPos = hitLocator;
			if (searchChara._battleParamInfo.moveType == MOVE_TYPE.SHIP)
			{
				// Ships use the hit locator's ground x (taken with the start z). Player bullets
				// hit at or before enemyShipLine and enemy bullets at or past 6, keyed by the
				// signed difference. No circle test follows.
				float myX = GroundManager.GetGroundFloatX(chkPos.x, startPos.z);
				float endLine = myBehavior._charaParamInfo.IsPlayerChara ? GroundManager.enemyShipLine : 6f;
				if (myBehavior._charaParamInfo.IsPlayerChara)
				{
					if (myX <= endLine)
					{
						targetList.Add(new Pair<CharaBehavior, float>(searchChara, myX - endLine));
					}
				}
				else
				{
					if (myX >= endLine)
					{
						targetList.Add(new Pair<CharaBehavior, float>(searchChara, myX - endLine));
					}
				}
				return;
			}
			else if (searchChara._battleParamInfo.IsBigBossType)
			{
				// Big bosses compare integer ground columns: the boss is added when the bullet
				// column is at or below the boss column.
				int myX = GroundManager.GetGroundX(chkPos.x, startPos.z);
				int bigX = GroundManager.GetGroundX(searchChara._transform.position.x, searchChara._transform.position.z);
				if (myX <= bigX)
				{
					targetList.Add(new Pair<CharaBehavior, float>(searchChara, myX - bigX));
				}
			}
			else
			{
				// Shoot-ranbu skills filter by x distance first: a fixed 4.0 in PvP, otherwise
				// atkLength + 1.
				if (isSkill && Constants.IsShootRanbuID(myBehavior._battleParamInfo.skill.id))
				{//弾幕だけ連発になるので横だけチェック
					var charaX = GroundManager.GetGroundFloatX(searchChara._transform.position.x, searchChara._transform.position.z);
					var myX = GroundManager.GetGroundFloatX(myBehavior._transform.position.x, myBehavior._transform.position.z);
					var distX = Mathf.Abs(charaX - myX);
					var atkRate = myBehavior._battleParamInfo.skill.atkLength + 1;

                    // PVPの場合はPVP用の計算をする
                    if ( BattleDataManager.battle.rule.isPVP )
                    {
                        if ( 4.0f <= distX )
                        {//レンジ外
					        return;
				        }
                    }
                    else
                    {
					    if (atkRate <= distX)
					    {//レンジ外
						    return;
					    }
                    }
				}

				//地面のせいで座標がおかしいので計算値を合わせる
				chkPos.z = startPos.z;
			}

			float hitRad = 0.0f;
			// PVP処理分岐
			if ( BattleDataManager.battle.rule.isPVP)
			{
				// PvP uses PVPBattleManager's bullet check and other battles use BattleManager's.
				// A result >= 0 is a hit and becomes the key.
				hitRad = PVPBattleManager.Inst.IsCircleToBulletHitCheck(outVec, chkPos, hitLen, startPos);
			}
			else
			{
				hitRad = BattleManager.Get().IsCircleToBulletHitCheck(outVec, chkPos, hitLen, startPos);
			}

			if (hitRad >= 0.0f)
			{
				// ExAppear characters are excluded only after passing the hit test.
				if (searchChara.IsExAppearBehavior())
				{
					return;
				}
				targetList.Add(new Pair<CharaBehavior, float>(searchChara, hitRad));
			}          
		});

		targetList.Sort(new CompareFindList());
		return targetList;
	}

	/// <summary>
	/// キャラ番号を返す
	/// </summary>
	public static List<JOB_TYPE> GetActiveJobType(bool isGuestActive = false)
	{
		List<JOB_TYPE> elemntList = new List<JOB_TYPE>();

		// Only alive player characters tagged as Chara are read; they need not be active.
		CharaManager.Search(TagChara.Player, TagMove.Chara, TagStatus.Alive).ReadonlyForEach(searchChara =>
		{
			// Guest helpers are left out unless isGuestActive is true.
			if (!isGuestActive && searchChara._battleParamInfo.helperType == HelperType.Guest) return;

			elemntList.AddSafely(searchChara._battleParamInfo.jobType);
		});
		return elemntList;
	}


	/// <summary>
	/// HPrateが一番小さいキャラを取得
	/// </summary>
	public static CharaBehavior GetWeakChara(eCharaType type)
	{
		CharaBehavior weakChara = null;
		// The null test lets the first character win regardless of the start value 100. Example:
		// 30/120 = 0.25 beats 50/100 = 0.5. The strict > keeps the earlier one on ties.
		float searchRate = 100;

		CharaManager.Search(type, TagMove.Chara, TagStatus.AliveActive).ReadonlyForEach(searchChara =>
		{
			float rate = (float)searchChara._battleParamInfo.hp / (float)searchChara._battleParamInfo.hpMax;
			if ((weakChara == null) || searchRate > rate)
			{
				weakChara = searchChara;
				searchRate = rate;
			}
		});

		return weakChara;
	}

	/// <summary>
	/// キャラリストを取得
	/// </summary>
	public static List<CharaBehavior> GetMemberList(eCharaType type, bool onlyActive, bool onlyAlive, bool onlyInGround)
	{
		// Flags map to tags: alive and active to AliveActive, alive only to Alive, active only to
		// Active, neither to All.
		TagStatus status = TagStatus.All;
		if (onlyAlive)
		{
			status = onlyActive ? TagStatus.AliveActive : TagStatus.Alive;
		}
		else if (onlyActive)
		{
			status = TagStatus.Active;
		}
		if (onlyInGround)
		{
			// onlyInGround keeps only characters whose position passes GroundManager.isInbound.
			return CharaManager.Search(type, TagMove.All, status).Where(chara => GroundManager.isInbound(chara._transform.position));
		}
		else
		{
			return CharaManager.Search(type, TagMove.All, status).Copy();
		}
	}

	/// <summary>
	/// スキル攻撃の当たる座標
	/// </summary>
	public static List<CharaBehavior> GetSkillHitChara(CharaBehavior chara, float margin = 0.65f)
	{
		var dispList = new List<CharaBehavior>();
		dispList.Clear();

		var bp = chara._battleParamInfo;

		eDirectionType type = bhSkill.GetSkillDirectionType(chara);
		// segne is -1 for a LEFT skill direction and +1 otherwise; it signs every offset below.
		float segne = (type == eDirectionType.LEFT) ? -1f : 1f;

		// Skill ids not listed leave the result empty.
		switch (chara._battleParamInfo.skill.id)
		{
			case 1:
			case 8:
				List<Pair<CharaBehavior, float>> comboResult = chara._nearEnemyInfo.GetSkillList(false);
				// Ids 1 and 8 read the precomputed skill list. NORMAL with the MULTIHIT flag takes
				// everyone; otherwise it takes one target, the current enemyTarget if it is
				// listed, else the first entry.
				if (chara._battleParamInfo.skill.id == (int)SkillID.NORMAL && Constants.GetAttackFlag(bp.skill.flag, ATTACK_FLAG.MULTIHIT))
				{
					comboResult.ForEach(elm => { dispList.Add(elm.Chara); });
				}
				else
				{
					if (comboResult.Count > 0)
					{
						var targetChara = comboResult[0].Chara;
						comboResult.ForEach(target =>
						{
							if (target.Chara == chara._moveInfo.enemyTarget)
							{
								targetChara = chara._moveInfo.enemyTarget;
							}
						});

						dispList.Add(targetChara);
					}
				}
				break;

			case 2:
			case 13:
			case 18:
			case 19:
			case 21:
				// Ids 19 and 21 search the caller's own side; the others search the target side.
				// Passing atkLength * -segne centres the search ahead: facing right with atkLength
				// 2 at x 3 gives a centre of 5.
				eCharaType charaType = (chara._battleParamInfo.skill.id == 19 || chara._battleParamInfo.skill.id == 21) ? chara._charaParamInfo.type : chara._charaParamInfo.TargetCharaType;
				var list = FindNearFront(chara, charaType, chara._battleParamInfo.skill.atkRange, chara._battleParamInfo.skill.atkLength * -segne);
				list.ForEach(tgt => { dispList.Add(tgt.Chara); });
				break;

			case 20:
				// Id 20 takes every alive, active character of the caller's own type.
				dispList = CharaManager.Search(chara._charaParamInfo.type, TagMove.All, TagStatus.AliveActive).Copy();
				break;

			case 7:
			case 14:
				// Ids 7 and 14 affect only the caller.
				dispList.Add(chara);
				break;

			case 3:
			case 6:
			case 11:
			case 17:
				// The box centre sits (atkLength*0.5+0.5) ahead, with width atkLength and height
				// 0.2*margin. checkSkillRange is off, so body radii replace model margins.
				// Example: atkLength 4 facing right gives centre +2.5 spanning 4 along x.
				var result3 = FindBox(chara, chara._charaParamInfo.TargetCharaType, (bp.skill.atkLength * 0.5f + 0.5f) * segne, bp.skill.atkLength, 0.2f * margin, true, false);
				result3.ForEach(tgt => { dispList.Add(tgt.Chara); });
				break;

			case 10:
			case 12:
			case 16:
				// During Skill or Combi, segne is reset from the move direction: LEFT gives +1,
				// anything else -1.
				if (chara._animInfo.state == eCharaState.Skill || chara._animInfo.state == eCharaState.Combi)
				{
					bool flg = false;
					if (chara._moveInfo.directionType == eDirectionType.LEFT)
					{
						flg = true;
					}

					if (flg)
					{
						segne = 1;
					}
					else
					{
						segne = -1;
					}
				}

				// isCheckStartPos is set, so FindBox may measure from the skill's start position.
				var result4 = FindBox(chara, chara._charaParamInfo.TargetCharaType, (bp.skill.atkLength * 0.5f + 0.4f) * segne, bp.skill.atkLength, 0.8f * margin, true, true, true);
				result4.ForEach(tgt => { dispList.Add(tgt.Chara); });

				if (chara._charaParamInfo.attackTarget != null)
				{
					// attackTarget is appended after the box results without a duplicate check, so
					// it can appear twice.
					dispList.Add(chara._charaParamInfo.attackTarget);
				}
				break;

			case 4:
			case 5:
			case 9:
			case 15:
				// A box of boxWidth by boxHeight*margin, centred atkLength ahead, with skill-range
				// margins on.
				var result5 = FindBox(chara, chara._charaParamInfo.TargetCharaType, bp.skill.atkLength * segne, bp.skill.boxWidth, bp.skill.boxHeight * margin, true, true);
				result5.ForEach(tgt => { dispList.Add(tgt.Chara); });
				break;
		}

		return dispList;
	}
}
