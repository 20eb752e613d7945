/*
 * Places drop entries on a quest's enemies before battle and hands them out as enemies are beaten,
 * remembering every drop already granted. SetDropInfo gives each entry to one randomly chosen
 * matching enemy that has no drop yet. Drop later reads that enemy's drop, or with allDrop the
 * whole list in BattleDataManager.drop_list, and records only new entries in DropList. DropIDList
 * and BoxList expose the ids and box types of DropList.
 */
using System.Collections.Generic;
using BattleData;
using UnityEngine;

/// <summary>
/// ドロップ計算クラス
/// </summary>
public class DropManager {

	/// <summary>
	/// ドロップできるアイテムの最大数
	/// </summary>
	public const int DropMax = 4;

	/// <summary>
	/// ドロップ情報リスト
	/// </summary>
	public System.Collections.Generic.List<SSvEnemyDrop> DropList { get; private set; }

	/// <summary>
	/// ドロップIDリスト取得
	/// </summary>
	public int[] DropIDList {
		get {
			// DropList is set only by the constructor here, but the null check still returns an
			// empty array rather than throwing.
			if(DropList != null) {
				var list = new List<int>();
				foreach(var d in DropList)
					list.Add(d.id);
				return list.ToArray();
			}
			return new int[0];
		}
	}

	/// <summary>
	/// ドロップしたボックスリスト取得
	/// </summary>
	public int[] BoxList {
		get {
			if(DropList != null) {
				var list = new List<int>();
				foreach(var d in DropList)
					list.Add(d.box_type);
				return list.ToArray();
			}
			return new int[0];
		}
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public DropManager() {
		DropList = new List<SSvEnemyDrop>();
	}

	/// <summary>
	/// ドロップを取得
	/// </summary>
	/// <returns>ドロップした、ボックスの種類</returns>
	/// <param name="info">撃破した敵の情報</param>
	/// <param name="allDrop">trueの場合はバトル全体のドロップをまとめて落とす。</param>
	public List<int> Drop(EnemyInfo info, bool allDrop = false) {
		// すべてのドロップを処理
		var dropList = new List<SSvEnemyDrop>();
		// With allDrop the whole battle list is taken and info is never read, so info may be null
		// in that case.
		if(allDrop)
		{
			if(BattleDataManager.drop_list != null) {
				dropList.AddRange(BattleDataManager.drop_list);
			}
		}
		// 普通のドロップ処理
		else
		{
			if(info.drop != null) {
				dropList.Add(info.drop);
			}
		}
		
		// ドロップ情報を処理する
		var boxList = new List<int>();
		foreach(var e in dropList) {
			// Contains skips entries already granted, for example one dropped singly before an
			// allDrop call, so they are neither stored twice nor returned again.
			if(!DropList.Contains(e)) {
				DropList.Add(e);
				boxList.Add(e.box_type);
				DropManagerLog.Log("ドロップ！おめでとう！ (" + e.DebugString() + ")");
			}
		}
		
		return boxList;
	}

	/// <summary>
	/// ドロップ情報を敵情報に配置する
	/// </summary>
	public static void SetDropInfo(List<EnesetList> enesetList, SSvEnemyDrop[] dropList, int questID, int seed) {
		if(dropList == null)
			return;
		DropManagerLog.Start();
		DropManagerLog.Log("[ドロップ情報設定開始]qustID=" + questID + " seed="+seed);
		// ドロップ情報全部繰り返し
		foreach(var d in dropList) {
			DropManagerLog.Log("ドロップ情報、割り当て中・・・ (" + d.DebugString() + ")");
			var infos = new List<EnemyInfo>();
			// 対象の敵IDで、リピートでなく、ドロップ未設定の敵を抽出
			foreach(var es in enesetList) {
				foreach(var e in es.enemy) {
					// Only enemies with the same eneid, not flagged repeat and still without a
					// drop qualify, so one enemy never receives two entries.
					if(e.eneid == d.enemy && !e.repeat && e.drop == null) {
						infos.Add(e);
					}
				}
			}

			// With no candidate the entry is placed on no enemy; a warning is logged and an error
			// recorded with QuestAging, and processing moves on to the next entry.
			if(infos.Count <= 0) {
			string msg = "警告：割り当てるべきキャラが足りません(drop_id=" + d.id + ") ※最後の敵でまとめてドロップ";
				DropManagerLog.Warning(msg + "\n");
				DebugMenu.QuestAging.SetError("questID=" + questID + " " + msg);
			}
			else {
				// ランダムに値を取得して設定する
				int idx = Random.Range(0, infos.Count);
				infos[idx].drop = d;
				DropManagerLog.Log(string.Format("{0}/{1}番目の敵に割り当て\n", idx + 1, infos.Count));
			}
		}
		
		DropManagerLog.Log("割り当て結果...");
		foreach(var es in enesetList) {
			foreach(var e in es.enemy) {
				if(e.drop != null) {
					DropManagerLog.Log("eneid=" + e.eneid + " drop=" + e.drop.DebugString());
				}
				else {
					DropManagerLog.Log("eneid=" + e.eneid);
				}
			}
		}

		DropManagerLog.Log("[設定終了]\n");
	}
}
