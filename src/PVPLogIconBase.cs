/*
 * Icon used in the battle-log detail rows, set up from either a unit or a captain by forwarding
 * fixed arguments to IconBaseManager.Setup and then clearing the sort text. SetStatus toggles
 * three overlays: the selection frame, the dark overlay for dead characters and the damage label.
 */
using UnityEngine;
using System;

/// <summary>
/// バトルログ詳細一覧用アイコンの親クラスで、アイコンの情報を設定する各メソッドを実装。
/// </summary>
public class PVPLogIconBase : IconBaseManager
{
    // NGUI要素

    // アイテムが選択されている状態か
    [SerializeField]
    private GameObject objCurrent;

    // アイテムが暗く表示される状態か
    [SerializeField]
    private GameObject objDark;

    // アイテムのダメージ量
    [SerializeField]
    private UILabel txtDamage;

    // 派生元のObject情報
    private Transform parent;

    /// <summary>
    /// Draw passes -1 to reset an icon and hide the number. The label is shown only for damage
    /// above zero, so zero damage hides it too.
    /// </summary>
    public void SetStatus(bool current, bool dead, int damage)
    {
        objCurrent.SetActive(current);
        objDark.SetActive(dead);

        if (damage > 0) {
            txtDamage.text = damage.ToString();
            txtDamage.gameObject.SetActive(true);
        }
        else {
            txtDamage.gameObject.SetActive(false);
        }
    }

    public void Setup(SSvUnit unit, Transform trans)
    {
        bool personalize_flag = false;
        if (unit.chip != null) {
            // The icon is flagged as designated when the unit's chip is personalized to this
            // unit's own bid.
            personalize_flag = unit.chip.personalize_id == unit.bid;
        }

        // 既存の情報活用する処理を呼び出し
		int is_captain = 0;
		int bid = unit.bid;
        long eid = -1;
        byte limit = unit.limit;
        int p_chip_bid = unit.p_chip_bid;
        int cnt = 0;
        Action<SSvCard, IconBaseManager> pre_touch = null;
        int is_lock = unit.is_lock;
        bool equip_icon = false;
        //Bonusがあれば、is equip iconを表示する用に
		bool is_bonus = unit.bns1 > 0 || unit.bns2 > 0 || unit.bns3 > 0;
        bool is_omega = unit.HasOmegaFinisher();
        Setup( is_captain, bid, eid, limit, p_chip_bid, cnt, pre_touch, is_lock, equip_icon, is_bonus, null,
               lockStateFlag:false, showLockIcon:false, addDragComponent:false, maxDetail:false, omegaAwake:is_omega,crossOmega:false, isDesignated:personalize_flag);
        
        // Cleared after Setup so no sort text is shown on log icons.
        SortText = null;

        this.parent = trans;
    }

    public void Setup(SSvCaptain captain, Transform trans)
    {
        // The captain icon passes 1 as its first argument, 9 in the p_chip_bid slot and true for
        // showLockIcon, unlike the unit icon.
        Setup(1, captain.bid, -1, captain.limit, 9, 0, null, captain.is_lock, false, false, null,
              lockStateFlag:false, showLockIcon:true, addDragComponent:false, maxDetail:false, omegaAwake:false, crossOmega:false, isDesignated:false);
        
        SortText = null;

        this.parent = trans;
    }
}
