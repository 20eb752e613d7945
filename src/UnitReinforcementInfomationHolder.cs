/*
 * Holds the figures and labels of a unit reinforcement screen. SetInfo loads a card's base data
 * into four parameter bars and gives each one UpdateExecBtn_cb as its change callback. That
 * callback sums the bars' costs, scales the sum by any campaign rate, refreshes the total power
 * label and switches the view's execute button. A campaign with a positive end time installs an
 * expiry check that Update runs every frame. Once the time is reached, the check drops the
 * campaign, recomputes the cost and swaps the Yes action of the open confirm window. SetInfo must
 * run before CalcTotalPower or the callback, since both read m_card_data.
 */
using System;
using UnityEngine;

// ユニット強化に関する数値情報を格納するクラス
public class UnitReinforcementInfomationHolder : MonoBehaviour
{	
	// 親要素のView
	public UnitReinforcementView m_view;

	// パラメータごとのUnitReinforcementParamBar
	public UnitReinforcementParamBar m_bar_hp;
	public UnitReinforcementParamBar m_bar_atk;
	public UnitReinforcementParamBar m_bar_amr;
	public UnitReinforcementParamBar m_bar_spd;

	// 総合値ラベル
	public UILabel m_txt_totalPower_before;
	public UILabel m_txt_totalPower_after;

	// レベルテキスト
	public UILabel m_txt_level;

	// マシン名
	public UILabel m_txt_machine_name;	
	
	// 武器名
	public UILabel m_txt_weapon_name;	

	// 所持金テキスト
	public UILabel m_txt_current_money;
	/// <summary>
	/// Compared with m_val_cost_money to choose the red cost text and the execute button state.
	/// </summary>
	public int m_val_current_money;

	// 消費強化金テキスト
	public UILabel m_txt_cost_money;
	/// <summary>
	/// Holds the cost after campaign scaling, not the raw sum from the bars.
	/// </summary>
	public int m_val_cost_money;

	// 現在のカードデータ
	private SSvCard m_card_data;

	// パラメータリセット消費金額
	public int m_val_cost_bonus_reset;

	// キャンペーン情報
	private SSvCampaignList m_campaign_info = null;

	// 計算処理
	private Procedure m_campaign_proc = new Procedure();
	/// <summary>
	/// Stays -1 until a campaign with info arrives, and becomes 0 when that campaign has no
	/// positive end time.
	/// </summary>
	private long       m_campaign_endtime = -1;

	/// <summary>
	/// 現在の強化金をセットする
	/// </summary>
	/// <param name="money">設定する値</param>
	public void SetCurrentMoney(int money)
	{
		// A negative value shows as "-" but stays stored as it is, so any positive cost counts as
		// more than the money held.
		m_val_current_money = money;
		
		// テキストの編集
		m_txt_current_money.text = (m_val_current_money > -1) ? m_val_current_money.ToString() : "-";
	}

	/// <summary>
	/// 消費する強化金をセットする
	/// </summary>
	/// <param name="money">消費する金額</param>
	public void SetCostMoney(int money)
	{
		// キャンペーン情報取得
		float campaign_param = 1.0f;
		// With no campaign the rate stays 1, so the cost passes through unchanged.
		if (m_campaign_info != null)
		{
			campaign_param = m_campaign_info.param;
		}
		
		// Rounded to the nearest integer, for example 1250 at a rate of 0.8 gives 1000.
		m_val_cost_money = Mathf.RoundToInt(money * campaign_param);
	
		// テキストの編集
		m_txt_cost_money.text = (m_val_cost_money > 0 && m_val_cost_money > m_val_current_money) ? ("[ff0000]" + m_val_cost_money.ToString()) : m_val_cost_money.ToString();
	}

	// Use this for initialization
	protected void Awake ()
	{	
	}
	

	protected void Start ()
	{
	}

	protected void Update()
	{
		if (m_campaign_proc != null)
		{
			// Runs whatever Func SetCampaignInfo installed, which is the expiry check while a
			// timed campaign is active.
			m_campaign_proc.Execute();
		}
	}

	// インスタンス破棄時の処理
	protected void OnDestroy()
	{
		if (m_campaign_proc != null)
		{
			// Drops the expiry callback so it is not run for a destroyed object.
			m_campaign_proc.Func = null;
		}
	}

	/// <summary>
	/// キャンペーン情報をセット
	/// </summary>
	/// <param name="info"></param>
	public void SetCampaignInfo(SSvCampaignList info)
	{
		// A null info only clears the rate, and the previous end time and installed check are left
		// as they were.
		m_campaign_info = info;
		if (m_campaign_info != null)
		{
			// キャンペーン期限監視開始処理
			if (m_campaign_info.end_ms > 0)
			{
				m_campaign_endtime = m_campaign_info.end_ms;
				// The check now runs every frame until it reaches the end time and removes itself.
				m_campaign_proc.Func = OnUpdateCampaignTimeOverJudgement;
			}
			else
			{
				m_campaign_endtime = 0;
				m_campaign_proc.Func = null;
			}
		}
	}

	/// <summary>
	/// ユニットの総合値を計算する
	/// </summary>
	/// <param name="hp">HP</param>
	/// <param name="atk">ATK</param>
	/// <param name="def">AMR</param>
	/// <param name="agi">SPD</param>
	public int CalcTotalPower(int hp, int atk, int def, int agi)
	{
		// Needs m_card_data from SetInfo, and returns 0 when no base data is found for the card.
		SSvUnitBaseData unit_base_data = DataContext.GetUnitBaseData(m_card_data.bid, true);
		if (unit_base_data != null)
		{
			// The fifth value comes from the unit's base data rather than from the bars.
			StructDefExtentions.BasicParam param = new StructDefExtentions.BasicParam(hp, atk, def, agi, unit_base_data.mv);
			return param.GetTotalPower();
		}

		return 0;
	}

	/// <summary>
	/// 下部にある実行ボタンの表示を更新するコールバック関数
	/// </summary>
	public void UpdateExecBtn_cb()
	{
		// Does nothing until all four bars are assigned.
		if (m_bar_hp != null && m_bar_atk != null && m_bar_amr != null && m_bar_spd != null)
		{
			
			// 必要金額を更新
			SetCostMoney( m_bar_hp.CalcCostMoney() +
						  m_bar_atk.CalcCostMoney() + 
						  m_bar_amr.CalcCostMoney() + 
						  m_bar_spd.CalcCostMoney());
			
			// 金額不足の場合
			if (m_val_cost_money > m_val_current_money)
			{
				// A shortage of money disables the button before any other condition is checked.
				SetExecBtnState(false);
			}
			// 強化可能な場合
			else if ( isAllRemodeled() == false && isNoSelect() == false )
			{
				// Enabled only when at least one bar is not fully remodeled and at least one bar
				// is above its minimum.
				SetExecBtnState(true);
			}
			else
			{
				SetExecBtnState(false);
			}
			
			// 強化後の総合力の更新
			string total_power_after = CalcTotalPower(m_bar_hp.ParamAfter, m_bar_atk.ParamAfter, m_bar_amr.ParamAfter, m_bar_spd.ParamAfter).ToString();
			// Compares the text against the before label, so for example a before value of "1200"
			// and an after value of 1250 shows the after value in green.
			if (total_power_after != m_txt_totalPower_before.text)
			{
				total_power_after = "[00ff00]" + total_power_after;
			}
			
			m_txt_totalPower_after.text = total_power_after;
		}
	}

	/// <summary>
	/// 実行ボタンの有効状態を設定する
	/// </summary>
	/// <param name="state"></param>
	public void SetExecBtnState(bool state)
	{
		if (m_view != null)
		{
			m_view.SetEnforceBtnState(state);
		}
	}

	/// <summary>
	/// プラスマイナスボタンを非活性化する
	/// </summary>
	public void DisablePlusMinusBtns()
	{
		m_bar_hp.DisablePlusMinusBtns();
		m_bar_atk.DisablePlusMinusBtns();
		m_bar_amr.DisablePlusMinusBtns();
		m_bar_spd.DisablePlusMinusBtns();
	}

	/// <summary>
	/// プラスマイナスボタンを更新する
	/// </summary>
	public void RefreshPlusMinusBtns()
	{
		m_bar_hp.RefreshPlusMinusBtns();
		m_bar_atk.RefreshPlusMinusBtns();	
		m_bar_amr.RefreshPlusMinusBtns();	
		m_bar_spd.RefreshPlusMinusBtns();
	}

	/// <summary>
	/// 表示をクリアする
	/// </summary>
	public void ClearInfo()
	{
		// With the card cleared, the campaign expiry check skips its cost recompute.
		m_card_data = null;
		
		m_txt_totalPower_before.text = string.Empty;
		m_txt_totalPower_after.text = string.Empty;

		m_txt_level.text = string.Empty;
		m_txt_machine_name.text = string.Empty;
		m_txt_weapon_name.text = string.Empty;
		
		m_bar_hp.ClearInfo();
		m_bar_atk.ClearInfo();
		m_bar_amr.ClearInfo();
		m_bar_spd.ClearInfo();
	}

	/// <summary>
	/// UnitReinforcementParamBarにデータをセットしていく
	/// </summary>
	/// <param name="card_data">現在のユニットにおけるカードデータの参照</param>
	public void SetInfo(SSvCard card_data)
	{
		m_card_data = card_data;

		SSvUnitBaseData unit_base_data = DataContext.GetUnitBaseData(card_data.bid, false);
		
		// カードの限界突破数（現在進行形のものと終着地点の双方を求める）
		int current_remodel_count = DataContext.GetRemodelLimitNumber(unit_base_data.rarity, card_data.limit);
		// The first call uses the card's current limit and this one uses a fixed limit of 4,
		// giving the current count and the final count.
		int last_remodel_count = DataContext.GetRemodelLimitNumber(unit_base_data.rarity, 4);

		// 改造計算をセットしていく
		m_bar_hp.Init(unit_base_data.r_cost, card_data.cstm_hp, current_remodel_count, last_remodel_count, card_data.hp, unit_base_data.hp1, unit_base_data.hp2, unit_base_data.rarity, UpdateExecBtn_cb);
		// Each bar gets the same cost, counts and rarity plus its own card and base values, and
		// each calls UpdateExecBtn_cb when it changes.
		m_bar_atk.Init(unit_base_data.r_cost, card_data.cstm_atk, current_remodel_count, last_remodel_count, card_data.atk, unit_base_data.atk1, unit_base_data.atk2, unit_base_data.rarity, UpdateExecBtn_cb);
		m_bar_amr.Init(unit_base_data.r_cost, card_data.cstm_def, current_remodel_count, last_remodel_count, card_data.def, unit_base_data.def1, unit_base_data.def2, unit_base_data.rarity, UpdateExecBtn_cb);
		m_bar_spd.Init(unit_base_data.r_cost, card_data.cstm_agi, current_remodel_count, last_remodel_count, card_data.agi, unit_base_data.agi1, unit_base_data.agi2, unit_base_data.rarity, UpdateExecBtn_cb);

		// 総合力の更新
		m_txt_totalPower_before.text = CalcTotalPower(m_bar_hp.ParamBefore, m_bar_atk.ParamBefore, m_bar_amr.ParamBefore, m_bar_spd.ParamBefore).ToString();
		// Before and after start out equal, so the after label has no green tag until a bar
		// changes.
		m_txt_totalPower_after.text = m_txt_totalPower_before.text;

		// レベルを表示
		m_txt_level.text = card_data.lv.ToString();

		// 機体データ表示
		m_txt_machine_name.text = unit_base_data.m_name;
		
		// 武器名データ表示
		m_txt_weapon_name.text = unit_base_data.w_name;
		
		// 実行ボタンの更新
		UpdateExecBtn_cb();
	}

	/// <summary>
	/// 強化処理終了後の描画情報を入力する
	/// </summary>
	/// <param name="up_hp"></param>
	/// <param name="up_atk"></param>
	/// <param name="up_amr"></param>
	/// <param name="up_spd"></param>
	public void DrawEnforceExecResult(int up_hp, int up_atk, int up_amr, int up_spd)
	{
		m_bar_hp.DrawEnforceExecResult(up_hp);
		m_bar_atk.DrawEnforceExecResult(up_atk);
		m_bar_amr.DrawEnforceExecResult(up_amr);
		m_bar_spd.DrawEnforceExecResult(up_spd);
		// Both labels get the total from ParamBefore after the bars have drawn the result, which
		// removes any green tag.
		m_txt_totalPower_before.text = m_txt_totalPower_after.text = CalcTotalPower(m_bar_hp.ParamBefore, m_bar_atk.ParamBefore, m_bar_amr.ParamBefore, m_bar_spd.ParamBefore).ToString();
	}

	/// <summary>
	/// 全種類においてカンストしているかどうか取得するメソッド
	/// </summary>
	/// <returns>全種類のゲージが強化済みならば真</returns>
	public bool isAllRemodeled()
	{
		// True only when every one of the four bars reports it is fully remodeled.
		return ( m_bar_hp.isAllRemodeled() && m_bar_atk.isAllRemodeled() &&  m_bar_amr.isAllRemodeled() && m_bar_spd.isAllRemodeled() );
	}
	
	/// <summary>
	/// 全種類のゲージが最小値ならばtrueを返すメソッド
	/// </summary>
	/// <returns></returns>
	public bool isNoSelect()
	{
		// True only when all four bars are at their minimum, meaning nothing is selected to
		// reinforce.
		return ( m_bar_hp.isNoSelect() && m_bar_atk.isNoSelect() &&  m_bar_amr.isNoSelect() && m_bar_spd.isNoSelect() );
	}
	
	/// <summary>
	/// 描画調整
	/// </summary>
	private void UpdateInfoDraw()
	{
	}

	/// <summary>
	/// キャンペーンの期限が切れたら、ダイアログの更新を行う
	/// </summary>
	private void OnUpdateCampaignTimeOverJudgement()
	{
		// Nothing happens until the end time is reached, and the check then acts only once because
		// Func is cleared at its end.
		if (TimeManager.CurrentTime >= m_campaign_endtime)
		{
			// 情報を無効化
			m_campaign_info = null;
			
			// 必要金額を更新
			if (m_card_data != null)
			{
				UpdateExecBtn_cb();
			}
			
			// 次のダイアログのOKボタンの処理を変更する
			if (m_view != null && m_view.ConfirmWindow != null)
			{
				// Copies the recomputed cost text into the confirm window, including the red tag
				// when the money is short.
				m_view.ConfirmWindow.SetCostText(m_txt_cost_money.text);

				// 金額不足の場合
				if (m_val_cost_money > m_val_current_money)
				{
					// When short, Yes now closes the confirm window and shows a notice with a
					// single OK button instead of reinforcing.
					m_view.ConfirmWindow.SetYesAction(() =>
					{
						// 元のダイアログを閉じる
						m_view.ConfirmWindow.OnClosePressed(null);
						
						// 金額不足ダイアログを表示
						CommonDialog.ShowOKDialog(Localization.Get("REINFORCE_CONFIRM_CAMPAIGN_OVER_MONEY_INSUFFICIENT_TITLE"),
						                          Localization.Get("REINFORCE_CONFIRM_CAMPAIGN_OVER_MONEY_INSUFFICIENT_INFO"),
						                          Localization.Get("REINFORCE_CONFIRM_CAMPAIGN_OVER_MONEY_INSUFFICIENT_BTN_YES"));
					});
				}
				// 金額充足ダイアログを表示
				else
				{
					// The current Yes action is captured before it is replaced, so the follow-up
					// dialog can still run it.
					System.Action yes_delegate = m_view.ConfirmWindow.m_OnWindowYes;
					m_view.ConfirmWindow.SetYesAction(() =>
					{
						// 元のダイアログを閉じる
						m_view.ConfirmWindow.OnClosePressed(null);

						// ダイアログ変更UI呼び出し
						string title = Localization.Get("REINFORCE_CONFIRM_CAMPAIGN_OVER_MONEY_SUFFICIENT_TITLE");
						string message = Localization.Get("REINFORCE_CONFIRM_CAMPAIGN_OVER_MONEY_SUFFICIENT_INFO");
						string btn_no = Localization.Get("REINFORCE_CONFIRM_CAMPAIGN_OVER_MONEY_SUFFICIENT_BTN_NO");
						CommonDialog.ShowYesNo(
							title, 
							message, 
							ButtonColor.Red, btn_no, null,
							ButtonColor.Green, Localization.Get("REINFORCE_CONFIRM_CAMPAIGN_OVER_MONEY_SUFFICIENT_BTN_YES"),
							() =>
							{
								// Runs the original confirm action and then closes the topmost
								// dialog.
								yes_delegate();
								// ダイアログの削除
								CommonDialog.ClosePeekDialog(false);
							},
							null,null,false,false);
					});
				}
			}

			// Removes the check so that it stops running every frame.
			m_campaign_proc.Func  = null;
		}
	}
}
