/*
 * Drives the formation panel for multi battles on top of PvpFormationPanel. On wake it hides the
 * ship and guardian slots of the left formation. It turns the last enemy wave into a rival party
 * for display and shows the battle timer gauge. Party saves go through callbacks injected by
 * SetUpRequestAction, which must be set before RequestPartySet for a request to be made; after a
 * successful save the battle-start callback runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MultiFormationView : PvpFormationPanel
{

	[SerializeField] private UILabel movePointText;
	[SerializeField] private UILabel movePointRemainTimeText;
	[SerializeField] private UIProgressBar movePointPrgressBar;
	[SerializeField] private UISprite timePerGreenSprite;
	[SerializeField] private UISprite timePerRedSprite;
	[SerializeField] private UILabel usedMovePointLabel;//使用移動力

	/// <summary>
	/// Receives the scene mode, the selected team index, the right-side formation icons and a
	/// completion callback; stays null until SetUpRequestAction is called.
	/// </summary>
	private System.Action<int, int, List<PvpFormationCardIcon>, System.Action<bool>> requestPartyAction;
	private System.Action requestBattleStartAction;

	public string WaitTimeText
	{
		get { return movePointRemainTimeText.text; }
		set { movePointRemainTimeText.text = value; }
	}

	public string MovePoint
	{
		get { return movePointText.text; }
		set { movePointText.text = value; }
	}

	public float MovePointBar
	{
		get { return movePointPrgressBar.value; }
		set { movePointPrgressBar.value = value; }
	}

	public int SelectPartyIndex
	{
		get { return selectedTeamIndex; }
	}

	protected override void Update()
	{
		base.Update();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	protected override void Awake()
	{
		base.Awake();
		int i = 0;
		foreach (var item in m_formation_left)
		{
			// Slots are matched by enumeration order, so only the entries at ShipPosi and
			// GuardianPosi are hidden.
			item.gameObject.SetActive (i != ShipPosi && i != GuardianPosi);
			i++;
		}
	}

	public void SetEnemyInfo(SSvMultiBattleEnemyTeam[] arena_seiha_enemy_wave)
	{
		if (arena_seiha_enemy_wave != null &&
			arena_seiha_enemy_wave.Length > 0)
		{
			SSvArenaRivalParty party = new SSvArenaRivalParty();
			// Only the last wave is shown as the enemy party, while the wave count label below
			// shows how many waves there are.
			SSvMultiBattleEnemyTeam enemy_seiha_wave_last = arena_seiha_enemy_wave[arena_seiha_enemy_wave.Length - 1];
			party.leader = enemy_seiha_wave_last.leader;
			party.posi = enemy_seiha_wave_last.posi;
			party.unit = enemy_seiha_wave_last.unit_list;
			party.gunit = enemy_seiha_wave_last.gunit;
			party.img = enemy_seiha_wave_last.img;
			bool isClear = (enemy_seiha_wave_last.win_cond == 2);
			// When win_cond is not 2, the leader is cleared and posi becomes -1, so the boss
			// relocation below is skipped.
			if(enemy_seiha_wave_last.win_cond != 2)
            {
				party.leader = 0;
				party.posi = -1;
			}
			if (party.posi == 8) // bossはいるが隊列にいるかいないか
			{
				// A boss at slot 8 is moved to slot 4 only if slot 4 is empty and the boss's bid
				// matches a raid boss entry; e.g. units at 0 to 3 plus a listed boss at 8 end with
				// the boss at 4.
				SSvUnit bossunit = System.Array.Find(party.unit, (SSvUnit a) => {
					return a.posi == 8;
				});
				if (bossunit != null)
				{
					SSvUnit tmpUnit = System.Array.Find(party.unit, (SSvUnit a) => {
						return a.posi == 4;
					});

					SSvMultiBattleRaidBoss raidBoss = enemy_seiha_wave_last.raid_boss_list != null ?
					System.Array.Find(enemy_seiha_wave_last.raid_boss_list, (SSvMultiBattleRaidBoss a) => {
						return a.raid_boss_id == bossunit.bid;
					}) : null;

					//隊列編成数が4で隊列にBOSSが存在しない場合
					if (tmpUnit == null && raidBoss != null)
					{
						bossunit.posi = 4;
						party.posi = 4;
					}
				}
			}
			SetEnemyInfo(party, true, isClear);
			if (txtWaveCount)
				txtWaveCount.text = arena_seiha_enemy_wave.Length.ToString();
		}
	}

	public void SetUpRequestAction(System.Action<int, int, List<PvpFormationCardIcon>, System.Action<bool>> partySetAction, System.Action battleStartAction)
	{
		requestPartyAction = partySetAction;
		requestBattleStartAction = battleStartAction;
	}
	

	public bool SetBattleTimer(SSvMultiBattleSituation ms)
	{
		var timer = new PVPTurnManager.TimerData(ms);
		// Below a quarter the red gauge is shown, otherwise the green one; e.g. 0.2 shows red and
		// 0.5 shows green. Both fills are set, so either gauge is correct when shown.
		var isZero = timer.DispValue < 0.25f;
		if (isZero)
		{
			timePerGreenSprite.transform.parent.gameObject.SetActive(false);
			timePerRedSprite.transform.parent.gameObject.SetActive(true);
		}
		else {
			timePerGreenSprite.transform.parent.gameObject.SetActive(true);
			timePerRedSprite.transform.parent.gameObject.SetActive(false);
		}

		timePerGreenSprite.fillAmount = timer.DispValue;
		timePerRedSprite.fillAmount = timer.DispValue;
		
		usedMovePointLabel.text = ms.stamina.ToString();

		// Tells the caller the timer has filled once DispValue reaches 1.0.
		var isComplete = (timer.DispValue >= 1.0f);

		return isComplete;
	}

	protected override void InitSceneMode(int scene_type, System.Action close_action, System.Action return_mypage, string overrideTitle = null)
	{
		//設定ボタン
		m_btn_battle = m_btn_battle_seiha;

		SetSceneMode(scene_type);
		CreateMenuBar(m_topMenuParent, m_bottomMenuParent, Localization.Get("MULTI_FORMATION_SETTING_TITLE"), Localization.Get("MULTI_FORMATION_ATACK_SETTING_MESSAGE"), close_action, return_mypage, (int)MenuBarTopView.HelpType.MULTI_SETTING, overrideTitle);

	}

	protected override void VisualSettting()
	{
		base.VisualSettting();

		m_ComboObj.SetActive(false);
	}

	protected override void RequestPartySet(System.Action<bool> dlgt) {
		// The caller's delegate is stored first so the hook delegate passed on can reach it; with
		// no requestPartyAction set, no request is made.
		SetRequestPartySetHookDelegate(dlgt);
		if (requestPartyAction != null) {
			requestPartyAction(SceneMode, selectedTeamIndex, m_formation_right, RequestPartySetHookDelegate);
		}
	}

	protected override void RequestPartySetDelegate(bool success) {
		// A failed save leaves the panel as is; only success starts the battle.
		if (success) {
			if (requestBattleStartAction != null)
				requestBattleStartAction();
		}
	}

	protected override void BattleBtnOnClick(GameObject btn)
	{
		base.BattleBtnOnClick (btn);
	}

	protected override void SetShipIcon()
	{
		RepositionShip();
		// The ship slot on the right stays visible but cannot be clicked and is drawn grey.
		m_formation_right[ShipPosi].DisableOnClick();
		m_formation_right[ShipPosi].SetGlayColor();
	}

	protected override void PostInit()
	{
		base.PostInit();
		m_btn_panel_chg.gameObject.SetActive (true);
	}
}
