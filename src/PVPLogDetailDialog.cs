/*
 * Builds the battle-log detail shown in this dialog from an arena or guild-arena detail-log
 * response and hands it to a scroll list. Data sorts out which user entry is the viewer and which
 * is the opponent, then turns the two per-side hit lists into one turn-ordered list of Item rows.
 * GetPosList maps character UIDs to board positions so each hit records a position rather than a
 * UID. Each Item carries a snapshot of the positions dead so far on both sides. DrawList sets the
 * two team names and has the scroll panel draw row `next` through PVPLogDetailListItem.Draw.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PVPLogDetailDialog : WindowBase
{
    [SerializeField]
    private UILabel[] textTeamName;

    [SerializeField]
    private NGUIScrollPanel scrollList;

	public class Data
    {
        // データの妥当性確認
        public bool invalid;

        // ダイアログに表示するユーザー名
        public string[] name = new string[2];

        // 自分/相手のパーティ情報
        public SSvArenaParty party_own, party_tgt;

        public SSvArenaDetailLogInfo own_info, tgt_info;

        // バトル中の各アクションのリスト
        public List<Item> item = new List<Item>();

        public Data(GameArenaDetailLogResponse resp, int user_id)
        {
            // Only info_state 1 counts as valid, but the names are still filled in before the
            // early return, so an invalid log still shows both team names.
            invalid = resp.info_state != 1;

            // user_id is the opponent's (the log's), so inv is the index of this user's own entry:
            // if entry 0 is the opponent, inv is 1, so own_info comes from index 1 and tgt_info from 0.
            int inv = resp.user_info_list[0].user_id == user_id ? 1 : 0;
            own_info = resp.user_info_list[inv];
            tgt_info = resp.user_info_list[inv ^ 1];

            name[0] = own_info.name;
            name[1] = tgt_info.name;

            if (invalid) {
                return;
            }

            // Only the first party of each array is used; an empty party array here throws
            // IndexOutOfRangeException.
            party_own = resp.party_own[0];
            party_tgt = resp.party_tgt[0];

            // 自分の防衛ログ + 相手の攻撃ログ
            item.AddRange(GetDetailLogItem(
                false,
                resp.own_info_list,
                party_own, party_tgt));
            // 自分の攻撃ログ + 相手の防衛ログ
            item.AddRange(GetDetailLogItem(
                true,
                resp.tgt_info_list,
                party_tgt, party_own));

            // ターン順に並び替える
            item.Sort((a, b) => { return a.turn - b.turn; });

            // 死亡したポジションの一覧作成
            List<int> own_dead = new List<int>(), tgt_dead = new List<int>();
            // Walks the sorted items while keeping running lists, so each item sees every position
            // hit up to and including its own turn. For example, an attack in turn 1 hitting
            // target position 2, then a defence in turn 2 hitting own position 0, gives item 1
            // tgt_dead [2] and item 2 own_dead [0] with tgt_dead [2].
            for (int i=0; i<item.Count; i++) {
                var x = item[i];
                // An attack item's damage lands on the opponent's side, and a defence item's
                // damage lands on the user's own side.
                var dst = x.attack ? tgt_dead : own_dead;

                foreach(var d in x.damage) {
                    dst.Add(d.Key);
                }
                // Fresh copies give each row its own state; sharing the running lists would make
                // every row show the final state.
                x.own_dead = new List<int>(own_dead);
                x.tgt_dead = new List<int>(tgt_dead);
            }
        }

        /// <summary>
        /// Same steps as the arena constructor, applied to the guild-arena response type.
        /// </summary>
        public Data(GameGuildArenaDetailLogResponse resp, int user_id)
        {
            invalid = resp.info_state != 1;

            int inv = resp.user_info_list[0].user_id == user_id ? 1 : 0;
            own_info = resp.user_info_list[inv];
            tgt_info = resp.user_info_list[inv ^ 1];

            name[0] = own_info.name;
            name[1] = tgt_info.name;

            if (invalid) {
                return;
            }

            party_own = resp.party_own[0];
            party_tgt = resp.party_tgt[0];

            // 自分の防衛ログ + 相手の攻撃ログ
            item.AddRange(GetDetailLogItem(
                false,
                resp.own_info_list,
                party_own, party_tgt));
            // 自分の攻撃ログ + 相手の防衛ログ
            item.AddRange(GetDetailLogItem(
                true,
                resp.tgt_info_list,
                party_tgt, party_own));

            // ターン順に並び替える
            item.Sort((a, b) => { return a.turn - b.turn; });

            // 死亡したポジションの一覧作成
            List<int> own_dead = new List<int>(), tgt_dead = new List<int>();
            for (int i=0; i<item.Count; i++) {
                var x = item[i];
                var dst = x.attack ? tgt_dead : own_dead;

                foreach(var d in x.damage) {
                    dst.Add(d.Key);
                }
                x.own_dead = new List<int>(own_dead);
                x.tgt_dead = new List<int>(tgt_dead);
            }
        }

        /// <summary>
        /// 防衛ログ/攻撃ログを共通化する為の処理
        /// </summary>
        private List<Item> GetDetailLogItem(
            bool atk,
            SSvArenaDefeatInfo[] info,
            SSvArenaParty def_party,
            SSvArenaParty atk_party)
        {
            // Positions of hit characters are looked up in the defending party, and the position
            // of the attacker in the attacking party.
            Dictionary<long, int> pos = GetPosList(def_party);
            Dictionary<long, int> pos_atk = GetPosList(atk_party);

            List<Item> list = new List<Item>();

            foreach(var x in info) {
                // The defender's UID must be in the defending party; otherwise the indexer throws
                // KeyNotFoundException.
                int p = pos[x.def_uid];
                bool add = false;

                // 同じターンの攻撃はまとめる
                foreach(var item in list) {
                    // Entries in a turn already present are merged into that turn's first item,
                    // which keeps its type, id and attacker. Hitting the same position twice in
                    // one turn makes the Add throw ArgumentException.
                    if (x.turn == item.turn) {
                        item.damage.Add(p, x.def_dmg);
                        add = true;
                        break;
                    }
                }

                if (!add) {
                    // An attacker missing from the party gets -1, and Draw then skips the attacker
                    // frame.
                    int atk_p = 
                        pos_atk.ContainsKey(x.atk_uid) ? pos_atk[x.atk_uid] : -1;
                    list.Add(new Item(x, p, atk, atk_p));
                }
            }
            return list;
        }

        /// <summary>
        /// キャラのUIDから配置位置を参照できるテーブルを作る
        /// </summary>
        private Dictionary<long, int> GetPosList(SSvArenaParty party)
        {
            Dictionary<long, int> dict = new Dictionary<long, int>();

            // When a unit UID repeats, the first position wins.
            foreach(var x in party.unit) {
                if (!dict.ContainsKey(x.uid)) {
                    dict.Add(x.uid, (int)x.posi);
                }
            }
            // The grid unit is fixed at position 9 and the captain at 10, matching the icon slots.
            // These use Add, so a UID already mapped throws.
            if (party.gunit != null) {
                dict.Add(party.gunit.uid, 9);
            }
            if (party.captain != null) {
                dict.Add(party.captain.uid, 10);
            }
            return dict;
        }
    }

    /// <summary>
    /// 攻撃ログアイテム
    /// </summary>
    public class Item
    {
        // 攻撃ターン
        public int turn;

        // 攻撃側/防御側
        public bool attack;

        // 攻撃方法（通常/アビリティ/スパークなど）
        public DamageType type;

        // アビリティ/スパークの場合のID
        public int id;

		// ダメージを受けた対象
        public Dictionary<int, int> damage = new Dictionary<int, int>();

        // 自分/相手の生存状況
        public List<int> own_dead, tgt_dead;

        // 攻撃側
        public int attacker;

        /// <summary>
        /// Each item starts with the single hit of the entry that created it; GetDetailLogItem adds
        /// later hits of the same turn.
        /// </summary>
        public Item(SSvArenaDefeatInfo info, int pos, bool atk, int atk_pos)
        {
            turn = info.turn;
            attack = atk;
            type = (DamageType)info.atk_type;
            id = info.atk_id;
            damage.Add(pos, info.def_dmg);
            attacker = atk_pos;
        }
    }

	/// <summary>
	/// Values run 0 to 6 in declaration order and come straight from the server's atk_type by cast.
	/// </summary>
	public enum DamageType
	{
		Normal = 0,
		Skill,
		OmegaSkill,
		Poison,
		Spark,
		ShipAction,
		XOmegaSkill,
	}

    /// <summary>
    /// Reads data.name by each label's index, so more than two labels would run past the two-entry
    /// name array.
    /// </summary>
    public void DrawList(Data data)
    {
        for (int i=0; i<textTeamName.Length; i++) {
            textTeamName[i].text = data.name[i];
        }

		scrollList.ClearItem();
        // The list is cleared first, so an invalid or empty log leaves the dialog with names and
        // no rows.
        if (data.item != null && data.item.Count > 0 && !data.invalid) {
            int col = 0;	// 現状1行なので0から

            scrollList.StartLoad(data.item.Count, col);
            scrollList.ReplaceDelegate =
            (int prev, int next, GameObject obj) =>
			{
				// Rows are pooled; `next` is the index into data.item that this GameObject should
				// now display.
				var item = obj.GetComponent<PVPLogDetailListItem>();
				if (item) {
					item.Draw(data, next);
				}
			};
        }
    }
}
