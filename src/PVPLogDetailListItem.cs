/*
 * Draws one row of the battle-log detail: both teams' icons, their dead, hit and attacker states
 * for that turn, and a line describing the action. The first Draw builds icon instances from the
 * parties in the given Data, and later Draws only update their states. BattleInfo holds the
 * description line for one side; Draw shows it for the acting side and hides the other. Icons are
 * indexed by board position, so Item.damage keys, attacker and the dead lists address the same
 * slots.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PVPLogDetailListItem : MonoBehaviour
{
    [Serializable]
    public class BattleInfo
    {
        [SerializeField]
        public GameObject objRoot;

        [SerializeField]
        private UILabel txtExplain;

        [SerializeField]
        private UISprite sprIconNormal;
        [SerializeField]
        private UISprite sprIconSkill;
		[SerializeField]
		private UISprite sprIconShipAction;

        /// <summary>
        /// Resets all three icons, then shows one chosen by type, and writes the explanation with
        /// the action name and num. When a name lookup fails, act stays null and the format gets
        /// null. A ShipAction id that is not found leaves every icon hidden.
        /// </summary>
        public void Show(int type, int num, int id)
        {
            sprIconNormal.gameObject.SetActive(false);
            sprIconSkill.gameObject.SetActive(false);
			sprIconShipAction.gameObject.SetActive(false);
            objRoot.SetActive(true);

            string act = null;
            if (type == (int)PVPLogDetailDialog.DamageType.Normal) {
                act = Localization.Get("PVP_ARENA_DLOG_DETAIL_ATTACK");
                sprIconNormal.gameObject.SetActive(true);
            }
            else if (type == (int)PVPLogDetailDialog.DamageType.ShipAction) {
                if (DataContext.skill_finisher_captain_arena.ContainsKey(id)) {
                    act = DataContext.skill_finisher_captain_arena[id].name;
                    sprIconShipAction.gameObject.SetActive(true);
                }
            }
            else {
                // Every type other than Normal and ShipAction uses the skill sprite. Only Poison
                // and Spark set its sprite name here.
                sprIconSkill.gameObject.SetActive(true);
                if (type == (int)PVPLogDetailDialog.DamageType.Skill) {
                    var skill = DataContext.GetSkillFinisherArenaBaseData(id, warning: false);
                    if (skill != null) {
                        act = skill.name;
                    }
                }
                else if (type == (int)PVPLogDetailDialog.DamageType.OmegaSkill) {
                    var skill = DataContext.GetSkillFinisherOmegaArenaBaseData(id, warning: false, isLog: true);
                    if (skill != null) {
                        act = skill.name;
                    }
                }
				else if (type == (int)PVPLogDetailDialog.DamageType.XOmegaSkill) {
					var skill = DataContext.GetSkillFinisherCombiArenaBaseData(id, warning: false, isLog: true);
					if (skill != null) {
						act = skill.name;
					}
				}
                else if (type == (int)PVPLogDetailDialog.DamageType.Poison) {
                    sprIconSkill.spriteName = "pvp_defenselog_icon_combustion";
                    act = Localization.Get("PVP_ARENA_DLOG_DAMAGE_POISON");
                }
                else if (type == (int)PVPLogDetailDialog.DamageType.Spark) {
                    sprIconSkill.spriteName = "pvp_defenselog_icon_spark";
                    act = Localization.Get("PVP_ARENA_DLOG_DAMAGE_SPARK");
                }
            }

            txtExplain.text = string.Format(Localization.Get("PVP_ARENA_DLOG_EXPLAIN"), act, num);
        }

        public void Hide()
        {
            objRoot.SetActive(false);
        }
    }

    // プレイヤーチーム側アイコン配置オブジェクト
    [SerializeField]
    private GameObject iconPrefab;
    [SerializeField]
    private GameObject[] iconPlayer;

    // エネミーチーム側アイコン配置オブジェクト
    [SerializeField]
    private GameObject[] iconEnemy;

    // 各チーム側の攻撃・ダメージ情報等
    [SerializeField]
    private BattleInfo[] battleInfo;

    // 初期化済みかどうか
    private bool init = false;

    // プレイヤーチーム側に配置したアイコンのインスタンスを保持
    private PVPLogIconBase[] icon_player;

    // エネミーチーム側に配置したアイコンのインスタンスを保持
    private PVPLogIconBase[] icon_enemy;

    /// <summary>
    /// Shrinks each created icon to 70% in x and y.
    /// </summary>
    private Vector3 icon_scale = new Vector3(0.7f, 0.7f, 1.0f);

    /// <summary>
    /// アイテム内容を描画
    /// </summary>
    /// <param name="data">バトルログ詳細データ</param>
    /// <param name="idx">バトルログ詳細ウィンドウの詳細リストにおいてこのアイテムが持つインデックス</param>
    public void Draw(PVPLogDetailDialog.Data data, int idx)
    {
        // 初回は比較などに使うアイコンの初期化を行う
        if (!init) {
            // Icons are built once, from the parties of the first Data drawn into this row; later
            // calls reuse them even if a different Data is passed.
            init = true;

            InitIcon(iconPlayer, data.party_own, ref icon_player);
            InitIcon(iconEnemy, data.party_tgt, ref icon_enemy);
        }

        PVPLogDetailDialog.Item x = data.item[idx];

        // それぞれのチームのアイコン描画。ダメージを受けたアイコンは枠が変わり、ダメージ数値もそのアイコン上に表示して欲しい。
        // 死亡した場合はアイコンを暗くしてほしい。
        SetStatus(icon_player, x.own_dead);
        SetStatus(icon_enemy, x.tgt_dead);
        // Hit icons sit on the enemy side for an attack and on the player side for a defence. Each
        // damaged position needs an icon, or the index hits a null slot.
        var atktar_icon = x.attack ? icon_enemy : icon_player;
        foreach (var d in x.damage) {
            atktar_icon[d.Key].SetStatus(false, true, d.Value);
        }

        // 攻撃者を枠表示する
        if (x.attacker >= 0) {
            var dark_icon = x.attack ? icon_player : icon_enemy;
            dark_icon[x.attacker].SetStatus(true, false, -1);
        }

        //攻撃タイプ表示
        int is_enemy = x.attack ? 0 : 1;
        battleInfo[is_enemy].Show((int)x.type, x.damage.Count, x.id);
        battleInfo[is_enemy ^ 1].Hide();
    }

    // アイコンにダメージ数、ステータス枠表示の情報描画
    private void SetStatus(PVPLogIconBase[] icon, List<int> dead)
    {
        // Empty positions have no icon and are skipped.
        for (int i=0; i<icon.Length; i++) {
            PVPLogIconBase x = icon[i];
            if (x != null) {
                x.SetStatus(false, dead.Contains(i), -1);
            }
        }
    }

    // 各チームに配置するための要素を作る
    private void InitIcon(GameObject[] obj, SSvArenaParty party, ref PVPLogIconBase[] icon)
    {
        // One slot per placement object; a unit whose posi is outside that range gets no icon.
        icon = new PVPLogIconBase[obj.Length];

        for (int i=0; i<party.unit.Length; i++) {
            var x = party.unit[i];

            if (x.posi >= obj.Length) {
                continue;
            }
			// 9:gridsoul, 10:船長 の対応は固定
            icon[(int)x.posi] = SetIcon(x, obj[(int)x.posi].transform);
        }

        // The grid unit and captain go to fixed slots 9 and 10, and only when both the icon array
        // and placement object exist there.
        if (party.gunit != null && icon.Length > 9 && obj[9] != null) {
            icon[9] = SetIcon(party.gunit, obj[9].transform);
        }
        if (party.captain != null && icon.Length > 10 && obj[10] != null) {
            icon[10] = SetIcon(party.captain, obj[10].transform);
        }
    }

    // 船長アイコンを作成
    private PVPLogIconBase SetIcon(SSvCaptain captain, Transform trans)
    {
        PVPLogIconBase icon = null;
        // Returns null when instantiation fails or the prefab has no PVPLogIconBase, leaving that
        // slot empty.
        GameObject obj = SystemFunction.InstantiateRefTransform(iconPrefab, trans, null);
        if (obj != null) {
            icon = obj.GetComponent<PVPLogIconBase>();
            if (icon != null) {
                obj.transform.localScale = icon_scale;
                icon.Setup(captain, trans);
            }
        }
        return icon;
    }

    // ユニットアイコンを作成
    private PVPLogIconBase SetIcon(SSvUnit unit, Transform trans)
    {
        PVPLogIconBase icon = null;
        GameObject obj = SystemFunction.InstantiateRefTransform(iconPrefab, trans, null);
        if (obj != null) {
            icon = obj.GetComponent<PVPLogIconBase>();
            if (icon != null) {
                obj.transform.localScale = icon_scale;
                icon.Setup(unit, trans);
            }
        }
        return icon;
    }
}
