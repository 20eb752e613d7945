/*
 * Finds PvP characters on a small grid for subclasses. MakeCharaInfo gathers one side's characters
 * and gives each a grid cell from GetDetectionPos, where x is the column and y is the line.
 * GetLineCharaList filters those cells by line and column range, and GetNearChara picks the living
 * one with the smallest x. GetNearChara skips invisible characters unless every living character
 * of that side is invisible. GetLineNearChara chains the filter and the pick.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PVPCharaFindBase
{
	protected class CharaInfo
	{
		public CharaBehavior cb;

		public Vector3 pos;

		public CharaInfo(CharaBehavior cb, Vector3 pos)
		{
			this.cb = cb;
			this.pos = pos;
		}
	}

	/// <summary>
	/// Maps a character to its grid cell. A big boss always gets (1, 1). Others are looked up by
	/// the ground XZ of their start position in the player or enemy table, and an unknown type or
	/// missing key yields (0, 0).
	/// </summary>
	public static Vector2 GetDetectionPos(CharaBehavior cb)
	{
		if (cb.pvpCharaAction.Param.AddUnitParam.IsBigBoss)
		{
			return Vector2.one;
		}
		// The XZ ground point is the dictionary key, so a start position off the table's exact key
		// falls through to zero.
		Vector3 groundXZ = GroundManager.GetGroundXZ(cb.pvpCharaAction.Param.StartPos);
		Vector2 key = new Vector2(groundXZ.x, groundXZ.z);
		Vector2 value = Vector2.zero;
		switch (cb._charaParamInfo.type)
		{
		case eCharaType.PLAYER:
			if (PVPCharaDefine.PlayerDetectionPos.TryGetValue(key, out value))
			{
				return value;
			}
			break;
		case eCharaType.ENEMY:
			if (PVPCharaDefine.EnemyDetectionPos.TryGetValue(key, out value))
			{
				return value;
			}
			break;
		}
		return value;
	}

	/// <summary>
	/// With findAlive true, characters are searched with the Alive tag and also checked with
	/// IsAlive; with false, the Active tag is used and no alive check is made. Returns null when
	/// the search finds nobody, but an empty list when everyone is filtered out.
	/// </summary>
	protected static List<CharaInfo> MakeCharaInfo(eCharaType targetType, bool findAlive = true)
	{
		Battle.TagStatus tagStatus = Battle.TagStatus.Alive;
		if (!findAlive)
		{
			tagStatus = Battle.TagStatus.Active;
		}
		List<CharaBehavior> list = Battle.CharaManager.Search(targetType, Battle.TagMove.Chara, tagStatus).Copy();
		if (list == null || list.Count == 0)
		{
			return null;
		}
		List<CharaInfo> list2 = new List<CharaInfo>();
		foreach (CharaBehavior item in list)
		{
			if (!findAlive || item.IsAlive())
			{
				// The Vector2 to Vector3 cast sets z to 0, so only pos.x (column) and pos.y (line)
				// carry meaning.
				list2.Add(new CharaInfo(item, (Vector3)GetDetectionPos(item)));
			}
		}
		return list2;
	}

	/// <summary>
	/// Strips the CharaInfo wrappers in order; a null input gives null rather than an empty list.
	/// </summary>
	private static List<CharaBehavior> GetCharaList(List<CharaInfo> infos)
	{
		if (infos == null)
		{
			return null;
		}
		List<CharaBehavior> list = new List<CharaBehavior>();
		foreach (CharaInfo info in infos)
		{
			list.Add(info.cb);
		}
		return list;
	}

	/// <summary>
	/// Returns null if any bound is out of range or the line has no living character in the column
	/// range.
	/// </summary>
	protected static CharaBehavior GetLineNearChara(List<CharaInfo> list, int lineNum, int minX, int maxX)
	{
		List<CharaInfo> lineCharaList = GetLineCharaList(list, lineNum, minX, maxX);
		if (lineCharaList != null && lineCharaList.Count > 0)
		{
			return GetNearChara(lineCharaList);
		}
		return null;
	}

	/// <summary>
	/// Picks the living character with the smallest pos.x; strict less-than keeps the first of tied
	/// entries. Example: visible at x 2, invisible at x 0, visible at x 1 gives the one at x 1, but
	/// if that side's living characters are all invisible, the one at x 0 wins. An empty list
	/// returns null.
	/// </summary>
	protected static CharaBehavior GetNearChara(List<CharaInfo> list)
	{
		CharaBehavior result = null;
		float num = float.MaxValue;
		foreach (CharaInfo item in list)
		{
			if (!(item.pos.x < num) || !item.cb.IsAlive())
			{
				continue;
			}
			// Uses the first entry's type for the whole list, so the list must hold one side only.
			if (IsAllInvisible(list[0].cb._charaParamInfo.type))
			{
				num = item.pos.x;
				result = item.cb;
				continue;
			}
			if (item.cb.pvpCharaAction.Param.AddAbilityParam.IsInvisible)
			{
				continue;
			}
			num = item.pos.x;
			result = item.cb;
		}
		return result;
	}

	protected static List<CharaInfo> GetLineCharaList(List<CharaInfo> list, int lineNum, int minX, int maxX)
	{
		if (lineNum < 0 || lineNum > 2)
		{
			return null;
		}
		if (minX < 0 || minX > 2)
		{
			return null;
		}
		if (maxX < 0 || maxX > 2)
		{
			return null;
		}
		// The (int) cast truncates pos.y, while the x bounds compare the float directly.
		return list.FindAll((CharaInfo t) => (int)t.pos.y == lineNum && t.pos.x <= Mathf.Min(maxX, 2f) && t.pos.x >= (float)minX && t.cb.IsAlive());
	}

	/// <summary>
	/// Exact float equality on the cell; returns the first match, or null when none matches.
	/// </summary>
	protected static CharaInfo FindCharaInfo(List<CharaInfo> infos, int x, int y)
	{
		return infos.Find((CharaInfo t) => t.pos.x == (float)x && t.pos.y == (float)y);
	}

	/// <summary>
	/// Counts living characters of the type that are not invisible; true when that count is zero,
	/// which includes the case of no living characters at all.
	/// </summary>
	private static bool IsAllInvisible(eCharaType type)
	{
		return Battle.CharaManager.Search(type, Battle.TagMove.Chara, Battle.TagStatus.Alive).Count(delegate(CharaBehavior cb)
		{
			if (!cb.pvpCharaAction.Param.AddAbilityParam.IsInvisible)
			{
				return true;
			}
			return false;
		}) == 0;
	}
}
