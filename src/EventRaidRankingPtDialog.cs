/*
 * Shows the raid points from a defeat, by category and as the player's total, plus the new rank
 * with an arrow that shows how the rank changed. Awake applies the same row-layout change as the
 * coin dialog.
 */
using System;
using UnityEngine;

/// <summary>
/// レイドの報酬結果とランキングポイントのダイアログ
/// </summary>
public class EventRaidRankingPtDialog : WindowBase
{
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
	UILabel txtRanking;
	[SerializeField]
	Transform objArrow;
	[SerializeField]
	UIEventListener btnOK;

	public void Init(SSvRaidBossInfo raidboss, SSvRaidRewardCommon pt, int nowRanking, int newRanking, Action clickOk)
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

		// レイドポイント
		txtRewardMVP.text = pt.mvp.ToString();
		txtRewardDiscoverer.text = pt.discover.ToString();
		txtRewardParticipation.text = pt.attack.ToString();
		txtRewardSpeedClear.text = string.Empty;
		// Unlike the coin dialog, the total is read from usr_total rather than summed from the
		// rows.
		txtRewardTotal.text = pt.usr_total.ToString();

		// 順位
		txtRanking.text = newRanking.ToString();
		// 順位ののための矢印 ここから
		objArrow.transform.localRotation = UnityEngine.Quaternion.identity;
		objArrow.transform.localScale = UnityEngine.Vector3.one;
		// A lower number is a better rank. A nowRanking of 0 or less counts as a rise whatever the
		// new rank: 12→8 is green, 0→50 is green, 8→8 is yellow and turned sideways, and 8→12 is
		// red and flipped.
		if (newRanking < nowRanking || nowRanking <= 0)
		{
			// 順位が上がった
			objArrow.GetComponent< UILabel >().color = UnityEngine.Color.green;
		}
		else
		if (newRanking == nowRanking)
		{
			// 順位が変わらない
			objArrow.transform.Rotate(new UnityEngine.Vector3(0, 0, 270));	// 横向き
			objArrow.GetComponent< UILabel >().color = UnityEngine.Color.yellow;
		}
		else
		if (newRanking > nowRanking)
		{
			// 順位が下がった
			objArrow.transform.localScale = new UnityEngine.Vector3(1, -1, 1);	// 反転
			objArrow.GetComponent< UILabel >().color = UnityEngine.Color.red;
		}
		// ここまで
	}

	protected override void Awake()
	{
		base.Awake();

		// 指定リーダーの演舞幕 使わないので殺しておく
		specificIcon.SetActive(false);

		// 表示位置修正
		UnityEngine.Vector3 vec = (txtRewardMVP.transform.parent.localPosition + txtRewardDiscoverer.transform.parent.localPosition) / 2f;
		txtRewardMVP.transform.parent.localPosition = vec;
		vec = (txtRewardDiscoverer.transform.parent.localPosition + txtRewardParticipation.transform.parent.localPosition) / 2f;
		txtRewardDiscoverer.transform.parent.localPosition = vec;
		vec = (txtRewardParticipation.transform.parent.localPosition + txtRewardSpeedClear.transform.parent.localPosition) / 2f;
		txtRewardParticipation.transform.parent.localPosition = vec;
		txtRewardSpeedClear.transform.parent.gameObject.SetActive(false);
	}
}
