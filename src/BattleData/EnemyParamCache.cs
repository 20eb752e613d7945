/*
 * Builds a lookup from each EnemyInfo to the BattleParam that CreateBattleParam.CreateEnemy makes
 * for it. The constructor fills it from every enemy of every EnesetList, AddParamCache adds single
 * entries, and GetParam reads them back.
 */
using System.Collections.Generic;
using UnityEngine;
using BattleData;

namespace BattleData
{
public class EnemyParamCache
{
	/// <summary>
	/// パラメータキャッシュ
	/// </summary>
	private Dictionary<EnemyInfo, BattleParam> paramCache = new Dictionary<EnemyInfo, BattleParam>();
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name='enesetList'>
	/// Enemy情報
	/// </param>
	public EnemyParamCache(EnesetList[] enesetList, bool getArenaData = true) {
		// A null list leaves the cache empty, so every later GetParam call returns null.
		if(enesetList == null)
			return;
		float start = Time.realtimeSinceStartup;
		foreach(EnesetList list in enesetList) {
			foreach(EnemyInfo info in list.enemy)
				AddParamCache(info, getArenaData);
		}
		float end = Time.realtimeSinceStartup;
	}

	public void AddParamCache(EnemyInfo info, bool getArenaData = true) {
		var cbp = new CreateBattleParam();
		var param = cbp.CreateEnemy(info, getArenaData);
		// Dictionary.Add throws on a duplicate key, so each EnemyInfo can be cached only once,
		// whether through the constructor or a later AddParamCache call.
		paramCache.Add(info, param);
	}
	/// <summary>
	/// バトルパラメータ取得
	/// </summary>
	/// <returns>
	/// バトルパラメータ
	/// </returns>
	/// <param name='info'>
	/// Enemy情報
	/// </param>
	public BattleParam GetParam(EnemyInfo info) {
		// An info that was never added gives null instead of throwing.
		if(paramCache.ContainsKey(info))
				return paramCache[info];
        return null;
	}
}
}
