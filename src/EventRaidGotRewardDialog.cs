/*
 * Shows the coins earned from a raid boss: the boss icon, name, level and max HP, a scroll list of
 * attackers who dealt damage, and coins for each contribution category with their sum. Awake hides
 * the unused leader icon and the speed-clear row, then moves the three remaining rows to midpoints
 * so they spread over the space of four.
 */
using System;
using UnityEngine;
using Heaven.Linq;

/// <summary>
/// レイド討伐獲得報酬ダイアログ
/// </summary>
public class EventRaidGotRewardDialog : WindowBase
{
	[SerializeField]
	UILabel txtTitle;
	[SerializeField]
	UITexture iconUnit;
	[SerializeField]
	GameObject specificIcon;
	[SerializeField]
	UILabel txtUnitName;
	[SerializeField]
	UILabel txtUnitLv;
	[SerializeField]
	UILabel txtHpMax;
	[SerializeField]
	NGUIScrollPanel scrollList;
	[SerializeField]
	UILabel txtRewardMVP;
	[SerializeField]
	UILabel txtRewardDiscoverer;
	[SerializeField]
	UILabel txtRewardParticipation;
	[SerializeField]
	UILabel txtRewardSpeedClear;
	[SerializeField]
	UILabel txtRewardTotal;
	[SerializeField]
	UIEventListener btnOK;

	public void Init(SSvRaidBossInfo raidboss, SSvRaidRewardCommon coin, Action clickOk)
	{
		btnOK.onClick =
		delegate(GameObject go)
		{
			if (clickOk != null)
			{
				clickOk();
			}
		};


		// ボスの情報
		SSvUnitBaseData boss_data = DataContext.GetUnitBaseData(raidboss.boss_param.boss_eneid);
		TextureLoader.SetID(iconUnit, TextureUtil.Path.UNIT_ICON, boss_data.id);
		txtUnitName.text = boss_data.m_name;
		txtUnitLv.text = raidboss.boss_param.lv.ToString();
		txtHpMax.text = raidboss.boss_param.hp_max.ToString();

		// アタッカー表示
		var attackers = raidboss.attacker.Where(a => 0 < a.uid && 0 < a.damage);
		this.scrollList.ClearItem();
		this.scrollList.StartLoad(attackers.Length);
		this.scrollList.ReplaceDelegate = delegate(int prev, int next, GameObject go)
		{
			// Row indices beyond the filtered list leave the row unchanged.
			if (next < attackers.Length)
			{
				UILabel label = go.transform.Find("txt_name").GetComponent<UILabel>();
				label.text = attackers[next].name;

				label = go.transform.Find("txt_nb").GetComponent<UILabel>();
				label.text = Localization.Get("EVENT_RAID_REWARD_DAMAGE").Replace("[damage]", attackers[next].damage.ToString());
			}
		};

		// 貢献度ごとの報酬
		txtRewardMVP.text = coin.mvp.ToString();
		txtRewardDiscoverer.text = coin.discover.ToString();
		txtRewardParticipation.text = coin.attack.ToString();
		txtRewardSpeedClear.text = string.Empty;

		// 合計報酬
		txtRewardTotal.text = (coin.mvp + coin.discover + coin.attack).ToString();
	}

	protected override void Awake()
	{
		base.Awake();

		// 指定リーダーの演舞幕 使わないので殺しておく
		specificIcon.SetActive(false);

		// 表示位置修正
		Vector3 vec = (txtRewardMVP.transform.parent.localPosition + txtRewardDiscoverer.transform.parent.localPosition) / 2f;
		txtRewardMVP.transform.parent.localPosition = vec;
		vec = (txtRewardDiscoverer.transform.parent.localPosition + txtRewardParticipation.transform.parent.localPosition) / 2f;
		txtRewardDiscoverer.transform.parent.localPosition = vec;
		vec = (txtRewardParticipation.transform.parent.localPosition + txtRewardSpeedClear.transform.parent.localPosition) / 2f;
		txtRewardParticipation.transform.parent.localPosition = vec;
		txtRewardSpeedClear.transform.parent.gameObject.SetActive(false);
	}
}
