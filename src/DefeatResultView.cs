/*
 * Shows the animated result of one defeat event battle. Awake fills the static labels from the
 * event detail and disables the close button. SetData sets the remaining-gauge bar and starts
 * ShowResult, which reveals the damage with a count-up, then the points, then the rank, and then
 * opens one treasure window per battle reward through OpenRewardWin. The two coroutines meet
 * through open_reward, and the detail and close buttons become usable only after the last reward
 * summary is drawn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DefeatResultView : SimpleOKWindow
{
	public UIEventListener btn_detail;

	[SerializeField]
	private UILabel title;

	[SerializeField]
	private UITexture enemy_tex;

	[SerializeField]
	private UILabel enemy_name;

	[SerializeField]
	private UILabel gauge_txt;

	[SerializeField]
	private UIProgressBar gauge;

	[SerializeField]
	private GameObject finish;

	[SerializeField]
	private UILabel points_txt;

	[SerializeField]
	private UILabel points_update;

	[SerializeField]
	private UILabel points;

	[SerializeField]
	private UILabel total_points_txt;

	[SerializeField]
	private UILabel total_points_update;

	[SerializeField]
	private UILabel total_points;

	[SerializeField]
	private UILabel max_points_txt;

	[SerializeField]
	private UILabel max_points_update;

	[SerializeField]
	private UILabel max_points;

	[SerializeField]
	private GameObject[] rank;

	[SerializeField]
	private GameObject[] rank2;

	[SerializeField]
	private GameObject rank_light;

	[SerializeField]
	private GameObject null_reward;

	[SerializeField]
	private UITexture reward_icon;

	[SerializeField]
	private UISprite reward_box;

	[SerializeField]
	private UILabel reward_txt;

	[SerializeField]
	private UILabel detail;

	private bool open_reward;
	private BoxCollider close_btn;

	protected override void Awake()
	{
		SSvGekitaiEventDetailBase detailBase = DefeatEventData.Instance.Detail.detail_base;
		this.title.text = Localization.Get("DEFEAT_RESULT_TITLE");
		TextureLoader.SetBasename(this.enemy_tex, TextureUtil.Path.GEKITAI_ENEMY_ICON, detailBase.image, null, false);
		this.enemy_name.text = detailBase.seiryoku_name;
		this.gauge_txt.text = Localization.Get("DEFEAT_DETAIL_REMAIN");
		this.points_txt.text = Localization.Get("DEFEAT_RESULT_DAMAGE");
		this.total_points_txt.text = Localization.Get("DEFEAT_RESULT_POINT");
		this.detail.text = Localization.Get("DEFEAT_RESULT_DETAIL");
		this.points.text = string.Empty;
		this.total_points.text = string.Empty;
		this.close_btn = this.m_BtnClose.transform.GetComponent<BoxCollider>();
		// The close collider stays off until ShowResult finishes, so the window cannot be
		// dismissed mid-animation.
		this.close_btn.enabled = false;
	}

	public void SetData(GameGekitaiPlayResponse resp, UIEventListener.VoidDelegate click_ok)
	{
		SSvGekitaiEventDetailBase detailBase = DefeatEventData.Instance.Detail.detail_base;
		SSvGekitaiEventDetailUser detailUser = DefeatEventData.Instance.Detail.detail_user;

		long gauge = resp.detail_user.gauge_now;
		// Cast to float so the division is fractional; for example, gauge_now 250 of gauge_max
		// 1000 gives 0.25.
		this.gauge.value = (float)gauge / (float)detailBase.gauge_max;
		var menuGauge = this.gauge.GetComponent<DefeatMenuGauge>();
		if (menuGauge != null) menuGauge.Update();

		StartCoroutine(ShowResult(click_ok));
	}

	IEnumerator ShowResult(UIEventListener.VoidDelegate click_ok)
	{
		var data = DefeatEventData.Instance;
		var resp = data.Result;
		SSvGekitaiEventDetailBase detailBase = data.Detail.detail_base;
		SSvGekitaiEventDetailUser detailUser = data.Detail.detail_user;

		yield return new WaitForSeconds(0.5f);

		int max = detailUser.pt_one_max;
		bool update = resp.pt_this > max;
		if (update) max = resp.pt_this;

		int frame = 60;
		int damage = (int)resp.damege_this;
		// Counts up over 60 frames only when each step exceeds 1: damage 6000 gives steps of 100
		// showing 0 to 5900 before the final value, while damage below 120 jumps straight to the
		// final value. The count sound plays every fourth frame, 15 times in all.
		int add = damage / frame;
		if (add > 1)
		{
			int dg = 0;
			for (int i = 0; i < frame; ++i)
			{
				this.points.text = string.Format("{0:#,0}", dg);
				dg += add;
				yield return 0;
				if ((i & 3) == 0) SeManager.PlaySE(SECommonDef.MEMORY_COUNT, false);
			}
		}
		this.points.text = resp.damege_this.ToString();

		yield return new WaitForSeconds(0.5f);

		SeManager.PlaySE(SECommonDef.OPEN_CONTAINER, false);
		this.total_points.text = string.Format("{0:#,0}", resp.pt_this) + Localization.Get("DEFEAT_DETAIL_POINT_FORMAT");

		yield return new WaitForSeconds(0.5f);

		// Index 0 is the shared rank frame and is always shown; of the rest, only the slot equal
		// to result_rank is active in both rank and rank2, so rank2 must be at least as long as
		// rank.
		for (int j = 1; j < this.rank.Length; j++)
		{
			bool act = j == resp.result_rank;
			this.rank[j].SetActive(act);
			this.rank2[j].SetActive(act);
		}
		this.rank[0].SetActive(true);
		// The extra light shows for result_rank 13 or higher.
		this.rank_light.SetActive(resp.result_rank >= 13);
		SeManager.PlaySE(SECommonDef.COMPOSITION_SUCCESS_GREATER_2, false);

		yield return new WaitForSeconds(1.5f);

		this.rank[0].GetComponent<Animation>().Play("repulsion_result_rank_slide");

		SSvGekitaiBattleReward[] rewards = resp.bt_reward_list;
		if (rewards != null && rewards.Length > 0)
		{
			// Set before the coroutine starts so the wait below cannot pass early; with no rewards
			// it stays false and the wait ends at once.
			this.open_reward = true;
			StartCoroutine(OpenRewardWin(rewards));
		}

		yield return new WaitWhile(() => this.open_reward);

		if (rewards != null && rewards.Length > 0)
		{
			// Only the last reward in the list appears in the summary; box_type 3 picks the gold
			// sprite, 2 picks silver, and any other value picks bronze.
			SSvGekitaiBattleReward reward = rewards[rewards.Length - 1];
			reward_box.spriteName = (reward.box_type == 3) ? "rep_result_reward_box_gold" : (reward.box_type == 2) ? "rep_result_reward_box_silver" : "rep_result_reward_box_bronze";
			ItemContext.LoadTexture(this.reward_icon, reward.prize_type, reward.prize_id);
			if (reward.prize_type == 3)
			{
				reward_txt.text = DataContext.GetSupportBaseData(reward.prize_id).name;
			}
			else
			{
				this.reward_txt.text = ItemContext.GetPrizeName(reward.prize_type, reward.prize_id);
			}
			this.null_reward.SetActive(true);
		}

		// Enabled last, after every reward window has closed.
		btn_detail.onClick = click_ok;
		this.close_btn.enabled = true;
		this.m_BtnClose.transform.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
		this.isClosePermission = true;
	}

	IEnumerator OpenRewardWin(SSvGekitaiBattleReward[] rewards)
	{
		foreach (var r in rewards)
		{
			int box_type = r.box_type;
			bool isOpening = true;
			// Each window clears its own isOpening flag through the close callback, so the windows
			// open one at a time in list order.
			TreasureChestOpenView.OpenWin(r.prize_type, r.prize_id, r.prize_num, box_type, () => isOpening = false, false, -1, TreasureChestOpenView.Type.Normal);

			yield return new WaitForSeconds(0.5f);
			SeManager.PlaySE(SECommonDef.GET_FULL_REMODELING_BONUS, false);

			yield return new WaitWhile(() => isOpening);
		}

		// Cleared only after the whole list is done, which releases the wait in ShowResult.
		this.open_reward = false;
	}
}
