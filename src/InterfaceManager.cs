/*
 * Builds and drives the battle screen's UI for non-PvP battles. Awake instantiates the panels
 * under a "battle" UI group, caches the timer, rule plate, subtitle and boss-appear objects, and
 * subscribes to chara selection changes; Start then hides the buttons and timer. The first
 * instance stores itself in a static field, so other code reaches it through Get(). Skill and mind
 * buttons call into PlayerManager, and the cut-in methods hand data to CutinManager while stopping
 * and later releasing other charas through their animation stop state. While a chara is stored by
 * ExecOverKilledSkillStopChara, Update re-stops the other charas each frame until
 * ContinueSkillStopClear clears it, and Update also refreshes ship HP gauges and applies a pause
 * deferred during cut-ins.
 */
using System.Collections.Generic;
using UnityEngine;
using Battle;
using Battle.UI;
using Battle.Sound;

//======================================================================
/**
@brief		UIのマネージャ
*/
//======================================================================
public class InterfaceManager : MonoBehaviour
{
	public const float DirectionSkipWaitTime = 1.0f;
	/// <summary>
	/// Default movie_number for FinalExecSkillCutInEvent; ExecSkillCutInEvent treats any value
	/// above zero as a movie skill that marks overkill attacks.
	/// </summary>
	public const int FINAL_SKILL_MOVIE = 99;

	/// <summary>
	/// Set by the first Awake that runs outside PvP; in PvP Awake returns before this assignment.
	/// </summary>
	private static InterfaceManager _mgr = null;

	public DragMarker			_dragMarker;
	public PanelBattleGUI		_panelBattleGUI;
	public PanelManaGage	_panelManaGage;
	public PanelManaGage	_enemyPanelManaGage;
	public GameObject			_panelSubTitle;
	public GameObject			_panelSubTitleChild;
	public UITexture			_subtitleTex;
	public Texture[]			_tipsTexList;
	public float[]				_tipsTimeList;
	public Transform			_transformIndicator;
	public Transform			_transPanelBattleMain = null;
	public GameObject           _panelWhiteOut;

	public GameObject           _timeCounterObj = null;
	public UILabel				_timerLabelSec = null;
	public UILabel				_timerLabelCommaSec = null;
	/// <summary>
	/// Seconds at or below which SetTimeCounter paints the timer red; exactly 10.0 is already red
	/// because white needs a strictly greater time.
	/// </summary>
	private const int			timerWarningLimitSec = 10;		// タイマー警告が入る時刻の数値

	/// <summary>
	/// Hidden in Awake and shown only by SetRuleOnOff when the battle rule is a special rule.
	/// </summary>
	private GameObject			_rulePlateRootObj = null;   	// ルール状況プレートの根っこ

	//! ゲージの管理
	public Dictionary<CharaBehavior, StatusGaugeShip> _shipGaugeList;

	/// <summary>
	/// Set when the app goes to the background during a cut-in; Update clears it and opens the
	/// pause menu once CutinManager reports all cut-ins stopped.
	/// </summary>
	private bool		_reqPause;
	/// <summary>
	/// Raised by a tap on the subtitle screen button and reset whenever a subtitle animation
	/// starts, so IsSkipSubtTitle reports only taps made during the current subtitle.
	/// </summary>
	private bool		_isSubtitleSkip = false;

	/// <summary>
	/// While non-null, UpdateContinueSkillStop re-stops other charas every frame and
	/// ContinueSkillStop reports true.
	/// </summary>
	private CharaBehavior continueSkillCharaBehavior;

	private UIPanel		_root_panel;

	// キャプテン発話判定用
	private enum CaptainLifeStatus
	{
		/// <summary>
		/// Only equality against these values is checked, so their order has no effect; each band's
		/// line plays once until the HP ratio lands in a different band.
		/// </summary>
		MAX = 0,
		UNDER99,
		UNDER50,
		UNDER25,
	};
	/// <summary>
	/// Reset to MAX in Start, so damage lines can play again in a new battle.
	/// </summary>
	private CaptainLifeStatus _captainStatus = CaptainLifeStatus.MAX;

	// サブタイトル演出再生用
	private const string _animNameIn = "subtitle_in";
	private const string _animNameOut = "subtitle_out";

	// ボス出現演出用
	private GameObject _bossAppearObject;
	private Animation _bossAppearAnimation;

	/// <summary>
	/// True while any clip of the boss-appear Animation plays; ScreenTouchCallback uses it to
	/// decide whether a tap may close the intro.
	/// </summary>
	public bool IsBossAppearPlaying { get { return _bossAppearAnimation.isPlaying; } }

	/**
	Awake
	*/
	void Awake()
	{
		{
			// Disabling the component in PvP stops Unity from calling Start and Update for it, and
			// the early return leaves every panel field unset.
			enabled = !BattleDataManager.battle.rule.isPVP;
			if (!enabled)
			{
				return;
			}

			// マネージャ生成
			if (_mgr == null)
			{
				_mgr = this;
			}
		}

		if (BattleDataManager.battle.rule.isPVP)
		{
			return;
		}

		// Everything instantiated until EndGroup belongs to the "battle" group, which ClearAll
		// removes in one call.
		UIManager.BeginGroup("battle");

		_transPanelBattleMain	= UIManager.InstantiatePanel(
			"Assets/Design/Prefabs/Battle/panel_battle_main.prefab", string.Empty).transform;

		// Refreshed in Start and UpdatePanel so changes to child widgets are redrawn.
		_root_panel = _transPanelBattleMain.GetComponent<UIPanel>();

		_panelBattleGUI = UIManager.InstantiatePanel(
			"Assets/Design/Prefabs/Battle/panel_battle_gui.prefab",
			_transPanelBattleMain, string.Empty).GetComponent<PanelBattleGUI>();

		UIManager.InstantiatePanel(
			"Assets/Design/Prefabs/Battle/panel_chara_info.prefab",
			_transPanelBattleMain, string.Empty);

		UIManager.InstantiatePanel(
			"Assets/Design/Prefabs/Battle/panel_mind_btn.prefab",
			_transPanelBattleMain, string.Empty);

		// These path lookups resolve only after panel_battle_gui has been instantiated above, so
		// this block must stay after it.
		_timeCounterObj  = UIManager.GetUIObject("panel_battle_gui/anc_top/null_timer");
		_timerLabelSec = UIManager.GetUIObject("panel_battle_gui/anc_top/null_timer/txt_timer_sec").GetComponent<UILabel>();
		_timerLabelCommaSec = UIManager.GetUIObject("panel_battle_gui/anc_top/null_timer/txt_timer_comma_sec").GetComponent<UILabel>();

		_rulePlateRootObj   = UIManager.GetUIObject("panel_battle_gui/anc_top/null_sp_rule");
		_rulePlateRootObj.SetActive(false);

		GameObject spRuleUnitDeadObj = UIManager.GetUIObject("panel_battle_gui/anc_top/null_sp_rule/spr_mark_survival");
		GameObject spRuleNoDamageObj = UIManager.GetUIObject("panel_battle_gui/anc_top/null_sp_rule/spr_mark_escort");
		spRuleUnitDeadObj.SetActive(false);
		spRuleNoDamageObj.SetActive(false);
		// At most one mark is shown: survival for BattleShipUnitDeath, escort for
		// BattleShipNoDamage; any other special rule leaves both hidden.
		if (BattleDataManager.battle.rule.IsSpRule())
		{
			if (BattleDataManager.battle.rule.rule == daBattleRule.HeavenRule.BattleShipUnitDeath)
			{
				spRuleUnitDeadObj.SetActive(true);
				spRuleNoDamageObj.SetActive(false);
			}
			else if (BattleDataManager.battle.rule.rule == daBattleRule.HeavenRule.BattleShipNoDamage)
			{
				spRuleUnitDeadObj.SetActive(false);
				spRuleNoDamageObj.SetActive(true);
			}
		}

		_panelManaGage = UIManager.InstantiatePanel(
			"Assets/Design/Prefabs/Battle/panel_mana_gauge.prefab",
			_transPanelBattleMain, string.Empty).GetComponent<PanelManaGage>();

		_panelManaGage.SetMaxManaNum( timerWarningLimitSec );

        // Only the PvPDefault rule gets an enemy mana gauge; every other rule leaves
        // _enemyPanelManaGage null.
        if (BattleDataManager.battle.rule.rule == daBattleRule.HeavenRule.PvPDefault)
        {
			_enemyPanelManaGage =
				UIManager.InstantiatePanel(
				"Assets/Design/Prefabs/Battle/panel_mana_gauge_enemy.prefab",
				_transPanelBattleMain, string.Empty).GetComponent<PanelManaGage>();

			_enemyPanelManaGage.SetMaxManaNum(timerWarningLimitSec);
		}

		_panelSubTitle			= UIManager.InstantiatePanel(
			"Assets/Design/Prefabs/Battle/panel_subtitle.prefab", string.Empty);
		_panelSubTitleChild			= UIManager.GetUIObject("panel_subtitle/anc_center/null_subtitle");
		UIEventListener tapListener = UIManager.GetUIObject("panel_subtitle/anc_center/btn_screen").GetComponent<UIEventListener>();
		// The handler only raises the skip flag; callers poll IsSkipSubtTitle to react.
		tapListener.onClick += ((go) => { _isSubtitleSkip = true; });

		_transformIndicator	= UIManager.InstantiatePanel(
			"Assets/Design/Prefabs/Battle/panel_status_indicator.prefab", string.Empty).transform;

		_bossAppearObject = UIManager.InstantiatePanel("Assets/Design/Prefabs/Battle/panel_boss_appear.prefab", string.Empty);
		_bossAppearAnimation = _bossAppearObject.GetComponent<Animation>();

		// The touch collider is optional; without it the boss intro cannot be closed by tap and
		// only HideBossAppearAnimation hides it.
		Transform touchCollider = _bossAppearObject.transform.Find("touch_collider");
		if(touchCollider != null)
		{
			touchCollider.GetComponent<UIEventListener>().onClick = ScreenTouchCallback;
		}
		// Starts hidden; ShowBossAppearAnimation activates it and plays the clip.
		_bossAppearObject.SetActive(false);

		_panelWhiteOut = UIManager.InstantiatePanel("Assets/Design/Prefabs/Battle/panel_battle_whiteout.prefab", _transPanelBattleMain, string.Empty);
		_panelWhiteOut.SetActive(false);

		// Ship gauges are created later under their own "status_gauge_ship" group, not this one.
		UIManager.EndGroup();

		// Keyed by the ship chara that owns each gauge; filled by SetStatusMiniShipGauge and
		// drained by RemoveStatusMiniGauge.
		_shipGaugeList = new Dictionary<CharaBehavior, StatusGaugeShip>();
		
		_shipGaugeList.Clear();
		// The handler is removed again in OnDestroy so the static event does not keep calling a
		// destroyed instance.
		CharaManager.OnCharaSelectionChange += OnCharaSelectionChange;
	}

	public void ClearAll()
	{
		// Hides the indicator first, then drops result panels and both UI groups built by Awake
		// and SetStatusMiniShipGauge.
		if (_transformIndicator != null && _transformIndicator.gameObject != null)
		{
			_transformIndicator.gameObject.SetActive(false);
		}

		PanelResultManager.Clear();
		UIManager.ClearGroup("battle");
		UIManager.ClearGroup("status_gauge_ship");
	}

	public static InterfaceManager Get()
	{
		return _mgr;
	}

	void Start()
	{
		// Forces the root panel to rebuild once the panels made in Awake exist.
		_root_panel.Refresh();
		_root_panel.Invalidate(true);

		// Each battle starts with the action buttons and timer hidden and the per-battle flags
		// reset.
		_panelBattleGUI.ChangeButtonVisible(false);
		_timeCounterObj.SetActive(false);
		_reqPause = false;
		_isSubtitleSkip = false;
		this._captainStatus = CaptainLifeStatus.MAX;
	}


	void OnDestroy()
	{
		CharaManager.OnCharaSelectionChange -= OnCharaSelectionChange;
	}

	void Update()
	{
		// A pause requested while a cut-in played is held until all cut-ins stop, then opens the
		// pause menu through the same handler as the pause button.
		if( _reqPause && CutinManager.IsAllStopping )
		{
			_reqPause = false;
			_panelBattleGUI.OnPauseButton( null );
		}

		// Runs every frame so charas released by other code are stopped again while a continued
		// skill is active, and gauges track current HP.
		UpdateContinueSkillStop();
		UpdateMiniGauge();
	}


	public void RedrawUI()
	{
		// Only active widgets are returned; toggling each off and on leaves its active state
		// unchanged while making Unity run its disable and enable handlers again.
		UIWidget[] widgets = _transPanelBattleMain.gameObject.GetComponentsInChildren<UIWidget>();

		for (int i = 0; i < widgets.Length; i++)
		{
			widgets[i].gameObject.SetActive( !widgets[i].gameObject.activeSelf );
			widgets[i].gameObject.SetActive( !widgets[i].gameObject.activeSelf );
		}
	}


	void OnApplicationPause( bool pause )
	{
		if (BattleDataManager.battle.rule.isPVP)
		{
			return;
		}

		if (pause)
		{
			// Backgrounding with no cut-in running opens the pause menu at once, except during a
			// tutorial; otherwise the pause waits in _reqPause for Update.
			if ( CutinManager.IsAllStopping )
			{
				// チュートリアル中は除外
				if( SingletonBase<Tutorial.TutorialMenuBase>.Instance == null )
				{
					// バックグラウンドに行くとき、各カットインや動画は早送りになっているので解除
					_panelBattleGUI.OnPauseButton( null );
				}
			} 
			else
			{
				// カットインが再生中の場合はカットイン安定を待つ
				_reqPause = true;
			}
		}
	}

	//! バトルGUIを取得
	public PanelBattleGUI GetBattleGUI()
	{
		return _panelBattleGUI;
	}

	//! ゲームUIを取得
	public Transform GetParentIndicator()
	{
		return _transformIndicator;
	}

	public void RemoveStatusMiniGauge( CharaBehavior chara )
	{
		// Unknown charas are ignored; the gauge object is destroyed before the entry is removed so
		// no lookup returns a destroyed gauge.
		if(_shipGaugeList.ContainsKey(chara) )
		{
			if (_shipGaugeList[chara] != null )
			{
				Destroy( _shipGaugeList[chara].gameObject );
			}
			_shipGaugeList.Remove(chara);
		}
	}

	public void SetStatusMiniShipGauge(CharaBehavior chara)
	{
		// Only ship charas get a gauge: player ships hang under the player life anchor, enemy
		// ships under the enemy one, and player ships get none under PvPDefault.
		if (chara._battleParamInfo.moveType != MOVE_TYPE.SHIP)
		{
			return;
		}

		Transform gaugeTrans = null;
		if( true == chara._charaParamInfo.IsPlayerChara )
		{
			// PVP
			if( BattleDataManager.battle.rule.rule == daBattleRule.HeavenRule.PvPDefault )
			{
				return;
			}

			gaugeTrans = GetStatusMiniGaugeTrans(ShipGaugeType.Battleship);
		}
		else
		{
			gaugeTrans = GetStatusMiniGaugeTrans(ShipGaugeType.EnemyBattleship);
		}
		StatusGaugeShip scr = UIManager.InstantiatePanel(
			"Assets/Design/Prefabs/Battle/status_gauge_battleship.prefab",
			gaugeTrans, "status_gauge_ship").GetComponent<StatusGaugeShip>();

		// Without a StatusGaugeShip component nothing is tracked and Initialize is skipped.
		if (scr == null)
		{
			return;
		}

		scr.Initialize(
			chara, chara._charaParamInfo.IsPlayerChara ?
			ShipGaugeType.Battleship : ShipGaugeType.EnemyBattleship);

		// Dictionary.Add throws on a duplicate key, so a chara must have its gauge removed before
		// it is set again.
		_shipGaugeList.Add(chara, scr);
	}

	public void UpdateMiniGauge()
	{
		// The percent is floored: hp 37 of hpMax 120 gives 30.83, shown as 30. Entries whose chara
		// or gauge has been destroyed are skipped, not removed.
		foreach(KeyValuePair<CharaBehavior, StatusGaugeShip> item in _shipGaugeList)
		{
			if (item.Key == null)
			{
				continue;
			}

			if (item.Value == null)
			{
				continue;
			}

			item.Value.SetHPGauge(Mathf.FloorToInt(100.0f * ((float)item.Key._battleParamInfo.hp / (float)item.Key._battleParamInfo.hpMax)));
		}
	}

	public Transform GetStatusMiniGaugeTrans(ShipGaugeType type)
	{
		// Any other gauge type returns null.
		switch (type)
		{
			case ShipGaugeType.Battleship		: return _panelBattleGUI.BattleShipLifeTransform;
			case ShipGaugeType.EnemyBattleship	: return _panelBattleGUI.EnemyBattleShipLifeTransform;
		}

		return null;
	}

	public Battle.UI.StatusGaugeShip GetShipStatusGauge( CharaBehavior chara)
	{
		// Returns null for charas without a gauge, such as non-ship charas or player ships under
		// PvPDefault.
		if(!_shipGaugeList.ContainsKey(chara) )
		{
			return null;
		}

		return _shipGaugeList[chara];
	}

	public void MarkerReset()
	{
		_dragMarker.ResetAll();
	}

	//! 必殺スキル範囲表示
	public void DisplaySkillRange(bool display)
	{
		// The drag marker shows the range only when asked and the current chara's own marker is
		// not already showing it.
		_dragMarker.DispSkillRange(display & (CharaManager.Current._marker.RangeStage != CharaMarker.DispRangeState.On));
	}

	//! 必殺心得範囲表示
	public void DisplayMindRange(bool display)
	{
		_dragMarker.DispMindRange(display & (CharaManager.Current._marker.MindRangeState != CharaMarker.DispMindRangeState.On));
	}

	public void OnClickExecSpSkill()
	{
		// チュートリアル中は心得スキルを使わせない
		if (BattleDataManager.quest_base.rule == 8)
		{
			// Checked before the selection test, so no skill runs under this quest rule even with
			// a chara selected.
			return;
		}

		// 心得発動可能か

		if (CharaManager.IsCharaSelected &&
			CharaManager.Current._charaParamInfo.CanExecSkill &&
			CharaManager.Current._charaStatus._skillBanTime <= 0.0f)
		{
			// Runs only for a selected chara whose skill is usable and whose ban timer has reached
			// zero or below.
			PlayerManager.Get().ExecSkill(CharaManager.Current);
		}
	}

	public void OnClickExecCombiSkill()
	{
		// 戦艦攻撃リクエスト時のスキル禁止
		if (PlayerManager.Get().IsBattleShipAttackRequest())
		{
			return;
		}

		// Index 0 is the main member and the rest are subs; all join flags are set in a first
		// pass, then the skills run in a second pass in the same order.
		if (CharaManager.IsCharaSelected)
		{
			List <CharaBehavior> combiList = CharaManager.CombiCharaListByCurrent();

			// An empty list means no partner is available, so nothing is flagged or run.
			if (combiList.Count <= 0)
			{
				return;
			}

			// 連携メンバー一人一人に合体スキルであるフラグをセットして
			for (int i = 0; i < combiList.Count; ++i)
			{
				// 代表キャラ
				if (i == 0)
				{
					// isMain = true; isSelected = false;
					combiList[i]._battleParamInfo.JoinCombiSkill(true, combiList[i] == CharaManager.Current);
				}
				else
				{
					// isMain=false
					combiList[i]._battleParamInfo.JoinCombiSkill(false, combiList[i] == CharaManager.Current);
				}
			}

			// 連携の能力を実行
			for (int i = 0; i < combiList.Count; ++i)
			{
				// 代表キャラ
				if (i == 0)
				{
					// A list of three gives one main call followed by two sub calls.
					PlayerManager.Get().ExecCombiSkillMain(combiList[i]);
				}
				else
				{
					PlayerManager.Get().ExecCombiSkillSub(combiList[i]);
				}
			}
		}
	}

	public void OnClickExecAtk()
	{
		if (CharaManager.IsCharaSelected)
		{
			// Needs only some chara to be selected; the selected chara is not passed on.
			PlayerManager.Get().ExecPVPAtk();
		}
	}

	public void OnClickExecSpMind()
	{
		// チュートリアル中は心得スキルを使わせない
		if (BattleDataManager.quest_base.rule == 8)
		{
			return;
		}

		// 心得発動可能か

		if (CharaManager.IsCharaSelected &&
			CharaManager.Current._charaParamInfo.CanExecMind &&
			CharaManager.Current._charaStatus._mindBanTime <= 0.0f &&
			PlayerManager.Get().ExecMind(CharaManager.Current))
		{
			// Reached only after ExecMind succeeded, since it is the last operand of the && chain;
			// passing null stops every eligible chara, then effects pause and the mind cut-in and
			// button sound play.
			ExecSkillStopChara(null);
			EffectParamManager.PauseEffects();

			ExecMindCutInEvent(CharaManager.Current);
			SeManager.PlaySE(SEBattleDef.BUTTON_SKILL_MIND);
		}
	}

	// スキル終了時にキャラを止める
	public void ExecSkillStopChara( CharaBehavior behavior )
	{
		// The first argument is true only when no chara is stored by ExecOverKilledSkillStopChara.
		BattleManager.Get().SetSkillPause(
			continueSkillCharaBehavior == null, behavior );

		_dragMarker.enabled = false;

		// Stops every alive active chara except behavior, members of a started combi skill and
		// charas paused mid-declaration; MoveCharacters releases them.
		CharaManager.Search( TagChara.All, TagMove.All, TagStatus.AliveActive ).ReadonlyForEach( delegate (CharaBehavior chr)
		{
			if( behavior != chr )
			{
				// 合体技演出の対象は除外する
				if( chr._battleParamInfo.IsStartCombiSkill )
				{
					return;
				}

				// 宣言中は維持
				if( chr._charaMotionEvent.IsAnimationPausing )
				{
					return;
				}

				chr._animInfo.ChangeStopState( true );
			}
		} );
	}
	
	// スキル終了時にキャラを止める
	public void ExecOverKilledSkillStopChara( CharaBehavior behavior )
	{
		// Storing the chara lets Update keep others stopped each frame until
		// ContinueSkillStopClear; unlike ExecSkillStopChara, the pause is set per combi member
		// with false.
		continueSkillCharaBehavior = behavior;

		if( behavior._battleParamInfo.IsStartCombiSkill )
		{
			foreach( var item in CharaManager.CombiSkillCharaList )
			{
				BattleManager.Get().SetSkillPause(
					false, item );
			}
		}
		else
		{
			BattleManager.Get().SetSkillPause(
				false, behavior );
		}


		_dragMarker.enabled = false;

		CharaManager.Search( TagChara.All, TagMove.All, TagStatus.AliveActive ).ReadonlyForEach( delegate (CharaBehavior chr)
		{
			if( behavior != chr )
			{
				// 合体技演出の対象は除外する
				if( chr._battleParamInfo.IsStartCombiSkill )
				{
					return;
				}

				// 宣言中は維持
				if( chr._charaMotionEvent.IsAnimationPausing )
				{
					return;
				}

				chr._animInfo.ChangeStopState( true );
			}
		} );
	}

	public void ExecCaptainManaCutInEvent(CharaBehavior behavior)
	{
		// Only player ship charas with battle params pass IsExecCaptainCutIn.
		if (!IsExecCaptainCutIn(behavior))
		{
			return;
		}

		CutinManager.CaptainManaCutinRequest(
			behavior._battleParamInfo.serifCore
			, behavior._battleParamInfo.cid);
	}

	public void ExecCaptainDamagedCutInEvent(CharaBehavior behavior)
	{
		if (behavior == null)
		{
			return;
		}

		if (behavior._battleParamInfo == null)
		{
			return;
		}

		// A dead captain speaks no damage line.
		if (behavior._battleParamInfo.hp <= 0)
		{
			return;
		}

		if (!IsExecCaptainCutIn(behavior))
		{
			return;
		}

		string serif = string.Empty;
		// Bands are ratio below 0.25, below 0.5 and below 1.0. Example: hp 40 of 100 is 0.4, so
		// the half-damage line plays once and a later hit at 38 returns early; a heal to 60 enters
		// the first-damage band and plays again.
		if ((float)(behavior._battleParamInfo.hp) / (float)(behavior._battleParamInfo.hpMax) < 0.25f)
		{
			if (_captainStatus == CaptainLifeStatus.UNDER25)
			{
				return;
			}

			_captainStatus = CaptainLifeStatus.UNDER25;
			serif = behavior._battleParamInfo.serifQuarterDamage;
		}
		else if ((float)(behavior._battleParamInfo.hp) / (float)(behavior._battleParamInfo.hpMax) < 0.5f)
		{
			if (_captainStatus == CaptainLifeStatus.UNDER50)
			{
				return;
			}

			_captainStatus = CaptainLifeStatus.UNDER50;
			serif = behavior._battleParamInfo.serifHalfDamage;
		}
		else if ((float)(behavior._battleParamInfo.hp) / (float)(behavior._battleParamInfo.hpMax) < 1.0f)
		{
			if (_captainStatus == CaptainLifeStatus.UNDER99)
			{
				return;
			}

			_captainStatus = CaptainLifeStatus.UNDER99;
			serif = behavior._battleParamInfo.serifFirstDamage;
		}


		// The band is recorded even when a captain cut-in is already playing, so that band's line
		// is dropped, not delayed.
		if (!PlayerManager.Get().IsCaptainCutinPlaying())
		{
			CutinManager.CaptainDamagedCutinRequest(
				serif
				, behavior._battleParamInfo.cid);
		}
	}

	private bool IsExecCaptainCutIn(CharaBehavior behavior)
	{
		if( behavior == null )
		{
			return false;
		}

		// Enemy charas, missing battle params and non-ship units all fail; the null check on
		// behavior comes first since the others dereference it.
		if( behavior._charaParamInfo.IsEnemyChara )
		{
			return false;
		}
		
		if (behavior._battleParamInfo == null)
		{
			return false;
		}

		if (behavior._battleParamInfo.moveType != MOVE_TYPE.SHIP)
		{
			return false;
		}

		return true;
	}

	public void ExecMindCutInEvent(CharaBehavior behavior, bool is_awake = false)
	{
		if( behavior == null )
		{
			return;
		}

		// Mind cut-ins are shown only for non-enemy charas.
		if( behavior._charaParamInfo.IsEnemyChara )
		{
			return;
		}

		// 個別ファイルの優先
		if ( false == VoiceManager.PlayPilotVoice(behavior._battleParamInfo.mind.voice_id, behavior._battleParamInfo.mind.voice_name))
		{
			// 個別ファイルの優先が失敗したので――cidファイルを再生
			VoiceManager.PlayUnitVoice(behavior._battleParamInfo.cid, behavior._battleParamInfo.mind.voice_name);
		}
		
		// The voice starts before the cut-in is requested.
		string str_mind_name = behavior._battleParamInfo.mind.name;

		CutinManager.MindCutinRequest(
			behavior._battleParamInfo.pilotName,
			str_mind_name,
			behavior._battleParamInfo.mind.text,
			behavior._battleParamInfo.img_pilot,
			behavior._battleParamInfo.abilityData.isAwake);
	}

	public string SkillMovieName( CharaBehavior behavior)
	{
		// Example: skill "Burst" at lv 3 gives "Burst Lv3"; at lv 6 or higher it gives "Burst
		// LvMAX", or "Burst LvΩ" for an omega skill.
		string movieName = behavior._battleParamInfo.skill.name + " Lv";
		int lv = behavior._battleParamInfo.skill.lv;
		movieName += (lv >= 6 ? (behavior._battleParamInfo.IsOmegaSkill ? "Ω" : "MAX") : lv.ToString());
		return movieName;
	}

	public void ExecSkillCutInEvent(CharaBehavior behavior, bool zoomKeep = false, int movie_number = 0 )
	{
		if( behavior == null )
		{
			return;
		}

		// Enemy skills outside PvPDefault show no cut-in but still reset camera zoom and
		// background.
		if( behavior._charaParamInfo.IsEnemyChara && BattleDataManager.battle.rule.rule != daBattleRule.HeavenRule.PvPDefault )
		{
			ResetZoomCamera();
			return;
		}


		string movieName = SkillMovieName(behavior);

		// zoomKeep leaves no end callback; a normal cut-in (movie_number zero or less) resets zoom
		// and background, a movie cut-in resets only the background.
		CutinManager.VoidDelegate onCutinEnd = null;
		if (!zoomKeep)
		{
			if( movie_number <= 0 )
			{
				onCutinEnd = new CutinManager.VoidDelegate( ResetZoomCamera );
			}
			else
			{
				onCutinEnd = new CutinManager.VoidDelegate( ResetBGColor );
			}
		}

		// 連携技かどうかを判別して、撃墜攻撃フラグを持たせたり連携技をメンバーごとにPauseフラグを立てる
		if (movie_number > 0)
		{
			if( behavior._battleParamInfo.IsStartCombiSkill )
			{
				foreach(var item in CharaManager.CombiSkillCharaList)
				{
					item._attackInfo.SetOverKilledAttack(true);	// 各連携メンバーにオーバキルのフラグを設定する
				}
			}
			else
			{
				behavior._attackInfo.SetOverKilledAttack(true);	// オーバキルのフラグを設定する
			}

			// Only the triggering chara gets the final-movie flag, even in a combi.
			behavior._attackInfo.IsFinalMovieSkill = true;
		}

		CutinManager.SkillCutinRequest(
			behavior._battleParamInfo,
			behavior._battleParamInfo.jobType,
			behavior._battleParamInfo.pilotName,
			movieName,
			behavior._battleParamInfo.skill.text,
			behavior._battleParamInfo.img_pilot,
			behavior._battleParamInfo.live2d_pilot,
			behavior._battleParamInfo.abilityData.isAwake,
			onCutinEnd,
			behavior._charaParamInfo.isBattleShipAttacker,
			movie_number,
			() => {
				// A skip marks the attack as skipped and restores the speed lowered by
				// ContinueMovieStart; the same flag is passed as the last argument, so an attack
				// already skipped is requested as skipped.
				behavior._attackInfo.IsSkillMoviewSkip = true;
				Get().RestoreSpeed();
			}, behavior._attackInfo.IsSkillMoviewSkip);
	}

	/// <summary>
	/// Unlike ExecSkillCutInEvent it has no enemy filter and no overkill marking, takes the
	/// caller's end callback, and a skip does not restore speed.
	/// </summary>
	public void FinalExecSkillCutInEvent(CharaBehavior behavior, CutinManager.VoidDelegate onCutinEnd = null, int movie_number = FINAL_SKILL_MOVIE)
	{
		if( behavior == null )
		{
			return;
		}

		string movieName = SkillMovieName(behavior);

		CutinManager.SkillCutinRequest(
			behavior._battleParamInfo,
			behavior._battleParamInfo.jobType,
			behavior._battleParamInfo.pilotName,
			movieName,
			behavior._battleParamInfo.skill.text,
			behavior._battleParamInfo.img_pilot,
			behavior._battleParamInfo.live2d_pilot,
			behavior._battleParamInfo.abilityData.isAwake,
			onCutinEnd,
			behavior._charaParamInfo.isBattleShipAttacker,
			movie_number,
			() => {
				behavior._attackInfo.IsSkillMoviewSkip = true;
			}, behavior._attackInfo.IsSkillMoviewSkip
		);
	}

	public void ResetZoomCamera()
	{
		// Zoom and background reset together; ResetBGColor alone is used when a movie keeps the
		// zoom.
		GroundManager.Get().ResetBGColor();
		CameraManager.Get().ResetZoom();
	}

	public void ResetBGColor()
	{
		GroundManager.Get().ResetBGColor();
	}

	public void ExecCutInEvent(
		CharaBehavior	behavior,
		bool			zoomKeep = false,
		int movie_number = 0	)
	{
		if( behavior == null )
		{
			return;
		}

		// Movie 0 is a normal skill: effects resume and the skill pause is set with false for the
		// user or for every combi member before the cut-in starts.
		if (movie_number == 0)
		{
			EffectParamManager.PlayEffects();

			// 合体スキルか
			if (behavior._battleParamInfo.IsStartCombiSkill)
			{
				foreach (var item in CharaManager.CombiSkillCharaList)
				{
					BattleManager.Get().SetSkillPause(
						false, item );
				}
			}
			else
			{
				BattleManager.Get().SetSkillPause(
					false, behavior );
			}
		}

		ExecSkillCutInEvent( behavior, zoomKeep, movie_number);

		//チュートリアルは初期グループ以外は動いているけど動画再生するから止めるのははずせない。
		if (movie_number == 0 && behavior._charaParamInfo.IsPlayerChara
			|| BattleDataManager.battle.rule.rule == daBattleRule.HeavenRule.PvPDefault)
		{
			// 合体スキルか
			if (behavior._battleParamInfo.IsStartCombiSkill)
			{
				foreach (var item in CharaManager.CombiSkillCharaList)
				{
					MoveCharacters(item);
				}
			}
			else
			{
				MoveCharacters(behavior);
			}
		}
	}

	/**
	@brief	全キャラクターの独自フレームを再開
	*/
	public void MoveCharacters(CharaBehavior behavior)
	{
		// behavior's own stop state is left as it was; every other alive active chara is released,
		// with no combi or declaration exception.
		CharaManager.Search( TagChara.All, TagMove.All, TagStatus.AliveActive ).ReadonlyForEach(
			 delegate (CharaBehavior chr)
			{
				if( behavior != chr )
					chr._animInfo.ChangeStopState( false );
			} );

		EffectParamManager.PlayEffects();
	}

	/**
	@brief	指定キャラクターの独自フレームを再開
	*/
	public void MoveTargetCharacters(List<CharaBehavior> behaviors)
	{
		// Releases only listed charas, and only those still alive and active.
		CharaManager.Search( TagChara.All, TagMove.All, TagStatus.AliveActive ).ReadonlyForEach(
			 delegate (CharaBehavior chr)
			{
				if( behaviors.Contains(chr) )
					chr._animInfo.ChangeStopState( false );
			} );

		EffectParamManager.PlayEffects();
	}

	public void SetTimerOnOff(bool sw)
	{
		if (_timeCounterObj == null)
			return;

		// Turning the timer off also resets its colour to white so a later show does not start
		// red.
		if (sw)
		{
			_timeCounterObj.SetActive(true);
		}
		else
		{
			_timeCounterObj.SetActive(false);
			_timerLabelSec.color = Color.white;
			_timerLabelCommaSec.color = Color.white;
		}
	}

	public void SetTimeCounter(float time)
	{
		if (_timeCounterObj == null)
			return;

		// An inactive timer is not updated, so calls before SetTimerOnOff(true) have no effect.
		if (!_timeCounterObj.activeInHierarchy)
			return;

		string timerTextSec = "000\"";
		string timerTextCommaSec = "00";

		if (time > 0)
		{
			// Example: 12.345 gives sec 12 and commaSec 1234 - 1200 = 34, shown as 012" and 34 in
			// white; any time at or below zero shows 000" and 00 in red.
			int sec = (int)time;
			int commaSec = (int)(time * 100) - sec * 100;
			timerTextSec = string.Format("{0:D3}\"", sec);
			timerTextCommaSec = string.Format("{0:D2}", commaSec);
		}

		_timerLabelSec.text = timerTextSec;
		_timerLabelCommaSec.text = timerTextCommaSec;

		if (time > timerWarningLimitSec)
		{
			_timerLabelSec.color = Color.white;
			_timerLabelCommaSec.color = Color.white;
		}
		else
		{
			_timerLabelSec.color = Color.red;
			_timerLabelCommaSec.color = Color.red;
		}
	}

	/// <summary>
	/// ルール状況プレートのオンオフを切り替える
	/// </summary>
	/// <param name="sw">[in]</param>
	public void SetRuleOnOff( bool sw )
	{
		if ( _rulePlateRootObj == null )
		{
			return;
		}
		if( sw )
		{
			bool bIsSpRule = BattleDataManager.battle.rule.IsSpRule();
			_rulePlateRootObj.SetActive( bIsSpRule );

			// SPルールならばレイアウトも調整
			if ( _timeCounterObj.activeInHierarchy && bIsSpRule )
			{
				// With both timer and plate shown they are offset 55 units left and right to sit
				// side by side; otherwise each gets its local transform reset.
				_timeCounterObj.transform.SetLocalPositionX( -55.0f );
				_rulePlateRootObj.transform.SetLocalPositionX( 55.0f );
			}
			else
			{
				_timeCounterObj.ResetLocalTransform();
				_rulePlateRootObj.ResetLocalTransform();
			}
		}
		else
		{
			_rulePlateRootObj.SetActive( false );
		}
	}

	/// <summary>
	/// サブタイトル表示設定
	/// </summary>
	/// <param name="quest">クエストの情報</param>
	/// <param name="isTutorial">チュートリアルエピソードかどうか</param>
	/// <param name="bgmTitle">BGMのタイトル</param>
	/// <param name="isDebug">Z押しデバッグバトルかどうか</param>
	public void SetSubTitle(
		SSvQuestBaseData quest,
		bool             isTutorial,
		bool             isTutorialStory,
		string           bgmTitle,
		bool			 isDebug
	)
	{
		// Debug battles get a fixed title; tutorials without story and quests with no story record
		// keep an empty subtitle, so the string overload hides the panel.
		string sentense = string.Empty;
		string subtitle = string.Empty;
		string episode = string.Empty;

		if ( isDebug )
		{
			subtitle = "バトルテスト";
		}
		else if ( quest != null )
		{
			if ( isTutorial && !isTutorialStory )
			{
				subtitle = string.Empty;
			}
			else
			{
				SSvQuestStoryBaseData story_data = DataContext.GetQuestStoryBaseData( quest.story_id );
				if ( story_data != null )
				{
					sentense = story_data.title;
					subtitle = story_data.name;
					episode = quest.name;

					// For type 3 the quest name moves into the subtitle slot; for type 13 the
					// episode line is dropped.
					if ( quest.type == 3 /* アイドルクエスト */)
					{
						subtitle = episode;
						episode = string.Empty;
					}
					else if ( quest.type == 13 /* PvE海岸線上陸做戦*/)
					{
						episode = string.Empty;
					}
				}
			}
		}

		SetSubTitle( sentense, subtitle, episode, bgmTitle );
	}

	public void SetSubTitle( string sentense, string subtitle, string episode, string bgmTitle)
	{
		// Only an exactly empty subtitle hides the panel; a null subtitle goes on to the label
		// writes.
		if ( subtitle == string.Empty )
		{
			HideSubTitle();
			return;
		}

		UILabel title = UIManager.GetUIObject("panel_subtitle/anc_center/null_subtitle/null_subtitle/null_subtitle01/txt_sentense").GetComponent<UILabel>();
		title.text = sentense;

		UILabel stage = UIManager.GetUIObject("panel_subtitle/anc_center/null_subtitle/null_subtitle/null_subtitle01/txt_subtitle").GetComponent<UILabel>();
		stage.text = subtitle;

		UILabel area = UIManager.GetUIObject("panel_subtitle/anc_center/null_subtitle/null_subtitle/null_subtitle01/txt_episode").GetComponent<UILabel>();
		area.text = episode;

		UILabel bgm = UIManager.GetUIObject("panel_subtitle/anc_center/null_subtitle/null_subtitle/null_subtitle01/txt_episode/txt_bgm_title").GetComponent<UILabel>();
		// The BGM label is hidden for null or empty titles.
		if ( string.IsNullOrEmpty( bgmTitle ) )
		{
			bgm.gameObject.SetActive( false );
		}
		else
		{
			bgm.gameObject.SetActive( true );
			bgm.text = bgmTitle;
		}
	}

	public bool ShowSubTitleIn()
	{
		// Returns false when the panel was hidden by an empty subtitle, so callers skip the intro;
		// otherwise plays the sound and in-animation and clears the skip flag.
		if ( !_panelSubTitle.activeInHierarchy )
		{
			return false;
		}
		SeManager.PlaySE(SEBattleDef.TITLE_TELOP);
		_panelSubTitle.SetActive(true);
		_panelSubTitleChild.SetActive(true);
        _panelSubTitleChild.GetComponent<Animation>().Play( _animNameIn );
		_isSubtitleSkip = false;

		return true;
	}
	
	public bool IsFinishShowSubTitleIn()
	{
		// A hidden panel or missing child counts as finished, so a wait on a hidden subtitle ends
		// at once.
		if ( !_panelSubTitle.activeInHierarchy )
		{
			return true;
		}
		if( _panelSubTitleChild == null
		||  !_panelSubTitleChild.GetComponent<Animation>().IsPlaying( _animNameIn ) )
		{
			return true;
		}
		return false;
	}
	
	public bool IsFinishShowSubTitleOut()
	{
		if ( !_panelSubTitle.activeInHierarchy )
		{
			return true;
		}
		if( _panelSubTitleChild == null
		||  !_panelSubTitleChild.GetComponent<Animation>().IsPlaying( _animNameOut ) )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// サブタイトル表示
	/// </summary>
	public void ShowSubTitle()
	{
		// Only clears the skip flag; visibility is left to ShowSubTitleIn and HideSubTitle.
		_isSubtitleSkip = false;
	}

	/// <summary>
	/// サブタイトル非表示
	/// </summary>
	public void HideSubTitle()
	{
		// While inactive, ShowSubTitleIn and ShowSubTitleOut do nothing and both IsFinish checks
		// return true.
		_panelSubTitle.SetActive(false);
		_panelSubTitleChild.SetActive(false);
	}

	/// <summary>
	/// バトル終了時のサブタイトル非表示
	/// </summary>
	public void ShowSubTitleOut()
	{
		// Does nothing when the panel is hidden; IsFinishShowSubTitleOut then returns true at
		// once.
		if ( !_panelSubTitle.activeInHierarchy )
		{
			return;
		}
		_panelSubTitle.SetActive(true);
		_panelSubTitleChild.SetActive(true);
		_panelSubTitleChild.GetComponent<Animation>().Play( _animNameOut );
		_isSubtitleSkip = false;
	}

	/// <summary>
	/// サブタイトルのスキップされたか
	/// </summary>
	public bool IsSkipSubtTitle()
	{
		return _isSubtitleSkip;
	}

	public void ShowBossAppearAnimation()
	{
		SeManager.PlaySE(Battle.Sound.SEBattleDef.BOSS_APPEAR);
		_bossAppearObject.SetActive(true);
		_bossAppearAnimation.Play("boss_appear");
	}

	public void HideBossAppearAnimation()
	{
		_bossAppearAnimation.Stop();
		_bossAppearObject.SetActive(false);
	}

	public void ShowBossDeadWhiteOut()
	{
		_panelWhiteOut.SetActive(true);
	}

	void ScreenTouchCallback(GameObject go)
	{
		// Taps during the first second of the boss_appear clip are ignored.
		if (IsBossAppearPlaying && _bossAppearAnimation["boss_appear"].time > 1.0f)
		{
			HideBossAppearAnimation();
		}
	}

// スキル演出用

	/// <summary>
	/// スキルストップの解除
	/// </summary>
	public void ContinueSkillStopClear()
	{
		// Charas already stopped by the continued skill are not released here; this only stops the
		// per-frame re-stop and redraws the root panel.
		continueSkillCharaBehavior = null;
		UpdatePanel();
	}

	/// <summary>
	/// スキルのストップ
	/// </summary>
	public bool ContinueSkillStop( CharaBehavior cb = null)
	{
		// With the default null any stored chara gives true; passing the stored chara itself gives
		// false, so only it is exempt.
		return continueSkillCharaBehavior != null && continueSkillCharaBehavior != cb;
	}


	/// <summary>
	/// スキルストップの継続
	/// </summary>
	void UpdateContinueSkillStop()
	{
		if( continueSkillCharaBehavior != null )
		{
			CharaManager.Search( TagChara.All, TagMove.All, TagStatus.AliveActive ).ReadonlyForEach( delegate (CharaBehavior chr)
			{
				if( continueSkillCharaBehavior != chr )
				{
					// 合体技演出の対象は除外する
					if( chr._battleParamInfo.IsStartCombiSkill )
					{
						return;
					}

					// 宣言中は維持
					if( chr._charaMotionEvent.IsAnimationPausing )
					{
						return;
					}

					// Opposing charas that are taking damage, dead or avoiding keep running in
					// those states; same-side charas are stopped whatever their state.
					if( chr._charaParamInfo.IsPlayerChara != continueSkillCharaBehavior._charaParamInfo.IsPlayerChara )
					{
						switch( chr._animInfo.state )
						{
						case eCharaState.DamageS:
						case eCharaState.DamageL:
						case eCharaState.Dead:
						case eCharaState.Avoid:
							return;
						}
					}
					chr._animInfo.ChangeStopState( true );
				}
			} );
		}
	}
	
	/// <summary>
	/// 連続で再生するスキル動画のため早送り指定
	/// </summary>
	public void ContinueMovieStart()
	{
		// Slows the battle and disables the fast button for back-to-back skill movies;
		// RestoreSpeed, also called when a skill movie is skipped, undoes both.
		BattleManager.Get().ChangeBattleSpeed(BattleManager.BATTLE_SPEED.SLOW);
		_panelBattleGUI.DisableFastButton(true);
	}
	
	/// <summary>
	/// 早送りを通常に戻す
	/// </summary>
	public void RestoreSpeed()
	{
		BattleManager.Get().RestoreBattleSpeed();
		_panelBattleGUI.DisableFastButton(false);
	}
	
	/// PanelRefresh
	public void UpdatePanel()
	{
		// Same Refresh and Invalidate pair as Start.
		_root_panel.Refresh();
		_root_panel.Invalidate(true);
	}

	/// <summary>
	/// Both chara arguments are ignored; any selection change just redraws the root panel.
	/// </summary>
	public void OnCharaSelectionChange(CharaBehavior previous, CharaBehavior current)
	{
		UpdatePanel();
	}
}
