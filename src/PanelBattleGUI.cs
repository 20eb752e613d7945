/*
 * Runs the battle HUD: it shows the wave counter and wave rule, flies treasure icons from where
 * they drop to fixed slots, and handles the pause, speed, auto and full-auto buttons. Button
 * clicks are wired in Start and forwarded to the BattleManager fetched there, but the button
 * sprites are only redrawn when BattleManager raises OnBattleModeChange. Colliders and sprites are
 * switched on and off from wave-mode and battle-sequence events, which are subscribed in Awake and
 * removed in OnDestroy. Pausing opens a pause dialog, which can lead to a give-up confirmation;
 * closing the pause dialog restores the button panel depth and resumes the battle.
 */
#define RECORD_ACTION_LOG

using UnityEngine;
using System.Collections;
using Battle;
using Battle.UI;

public class PanelBattleGUI : MonoBehaviour
{
	[SerializeField]
	private GameObject treasureBoxRoot;
	
	[SerializeField]
	private Transform[] treasureLocators;
	
	[SerializeField]
	private GameObject waveCounterObject;
	[SerializeField]
	private UILabel textWaveCounter;
	[SerializeField]
	private GameObject waveRuleObject;
	[SerializeField]
	private UILabel textWaveRule;
	
	[SerializeField]
	private Collider pauseButtonCollider;
	[SerializeField]
	private Collider fastButtonCollider;
	[SerializeField]
	private Collider autoButtonCollider;
	[SerializeField]
	private Collider fullAutoButtonCollider;
	
	[SerializeField]
	private UISprite pauseButtonSprite;
	[SerializeField]
	private UISprite fastButtonSprite;
	[SerializeField]
	private UISprite autoButtonSprite;
	[SerializeField]
	private UISprite fullAutoButtonSprite;
	
	[SerializeField]
	private Transform playerShipLifeLocator;
	[SerializeField]
	private Transform enemyShipLifeLocator;
	
	[SerializeField]
	private UIPanel panelButtons;
	/// <summary>
	/// The value 7 is replaced in Start by the panel's real depth. That captured depth is what the
	/// dialog close callbacks restore after CreatePauseDialog raises it to 8500.
	/// </summary>
	private int _depthPanelButtons = 7;
	
	/// <summary>宝箱のアイコン</summary>
	private TreasureIcon _lastTreasureIcon;
	
	/// <summary>バトルマネージャー</summary>
	private BattleManager _battleManager;
	
	/// <summary>バトルシステムによる倍速</summary>
	private bool _fastButtonDisabled = false;
	
	public Transform BattleShipLifeTransform
	{
		get
		{
			return playerShipLifeLocator;
		}
	}

	public Transform EnemyBattleShipLifeTransform
	{
		get
		{
			return enemyShipLifeLocator;
		}
	}

	/// <summary>
	/// The counter object is shown for every rule except PvPDefault. A waveNo of 0 or below leaves
	/// the text unchanged and skips the flash; for example, waveNo 2 with maxWaveNum 5 shows "2/5"
	/// and flashes it.
	/// </summary>
	public void SetWaveNum( int waveNo, int maxWaveNum )
	{
		if (waveCounterObject != null && BattleDataManager.battle.rule.rule != daBattleRule.HeavenRule.PvPDefault)
		{
			waveCounterObject.gameObject.SetActive(true);
		}
		if ( waveNo > 0 )
		{
			textWaveCounter.text = string.Format( "{0}/{1}", waveNo, maxWaveNum );
			StartCoroutine( "AnimWaveInfo" );
		}
	}

	public void SetWaveRule( string ruleText )
	{
		if ( textWaveRule != null )
		{
			textWaveRule.text = ruleText;
		}
	}

	/// <summary>
	/// Both the container and the label are toggled, because either may be assigned without the
	/// other.
	/// </summary>
	public void HideWaveRule()
	{
		if ( waveRuleObject != null )
		{
			waveRuleObject.gameObject.SetActive( false );
		}
		if ( textWaveRule != null )
		{
			textWaveRule.gameObject.SetActive( false );
		}
	}

	public void DispWaveRule()
	{
		if ( waveRuleObject != null )
		{
			waveRuleObject.gameObject.SetActive( true );
		}
		if ( textWaveRule != null )
		{
			textWaveRule.gameObject.SetActive( true );
		}
	}

	public void ProduceTreasureBox( int posNo, Vector3 pos3d, TreasureType type )
	{
		// The world position is projected to GUI space, and z is zeroed so the icon sits on the UI
		// plane.
		Vector3 posGui = CameraManager.Get().GetPositionWorldToGui( pos3d );
		posGui.z = 0.0f;
		
		// The drop sound plays before the icon is taken, so it is heard even when no icon is
		// available.
		SeManager.PlaySE(Battle.Sound.SEBattleDef.DROP_CONTAINER);
		// Overwrites the tracked icon. If none is returned, the field becomes null and
		// IsEndTreasureEffect reports the effect as finished.
		_lastTreasureIcon = UIPartsManager.TakeTreasureIcon(treasureBoxRoot.transform);
		if (_lastTreasureIcon == null)
		{
			return;
		}

		_lastTreasureIcon.SetIcon( posGui, type );
		// posNo indexes treasureLocators, so it must be within that array's bounds.
		_lastTreasureIcon.MoveTo( treasureLocators[posNo].localPosition );
	}

	/// <summary>
	/// Only the most recently produced icon is checked, so earlier icons that are still moving do
	/// not delay the result. With no icon at all, it returns true.
	/// </summary>
	public bool IsEndTreasureEffect()
	{
		if (_lastTreasureIcon)
		{
			if (_lastTreasureIcon.IsMove())
			{
				return false;
			}
		}
		return true;
	}
	
	public void OnPauseButton(GameObject go)
	{
		// Presses outside the battle sequence are ignored. A disabled collider also blocks the
		// press, except during the battle tutorial.
		if(_battleManager.IsBattleSequence == false){
			return;
		}
		
		if (pauseButtonCollider.enabled == false && Tutorial.TutorialManager.IsBattleTutorial == false)
		{
			return;
		}

		// If the game is not paused, it pauses and opens either the tutorial skip dialog or the
		// normal pause dialog. If it is already paused, a real click (go not null) closes the top
		// dialog instead.
		if(_battleManager.IsGamePause == false){
			_battleManager.PauseGame(true);

			if(Tutorial.TutorialManager.IsTutorial){
				string title = Localization.Get("TUTORIAL_BATTLE_TITLE");
				string message = Localization.Get("TUTORIAL_BATTLE_MESSAGE");
				// The variable names are crossed with their keys. After the argument order below,
				// the TUTORIAL_BATTLE_YES text sits in the same slot as the OK label in
				// CreatePauseDialog and lines up with the skip callback.
				string yesButton = Localization.Get("TUTORIAL_BATTLE_NO");
				string noButton = Localization.Get("TUTORIAL_BATTLE_YES");
				
				CommonDialog.ShowYesNoDialog(title, message, noButton, yesButton, 
												delegate(){				// Yesが押されたそしてスキップ
													CommonDialog.ClosePeekDialog();
													Tutorial.TutorialManager.SkipAreaBattleOrder();
												}, 
												delegate(){			// Noが押された-> ポーズから復帰
													CommonDialog.ClosePeekDialog();
													
												},
												delegate(){			// ダイアログが閉じられたとき（ものすごい個別）
													// When the area battle is being skipped, the battle
													// is left paused and is not resumed here.
													if(Tutorial.TutorialManager.IsSkipAreaBattle() == false)
													{
														panelButtons.depth = _depthPanelButtons;
														OnResume();
													}
												});
			}else{
				CreatePauseDialog();
			}
			// The window-open sound plays for both the tutorial dialog and the normal pause
			// dialog.
			SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
		}else if(go != null){
			CommonDialog.ClosePeekDialog();
		}
	}
	
	public void ForceEndPauseDialog(){
		// Unpauses directly. Unlike the dialog close callbacks, it does not reset
		// panelButtons.depth.
		CommonDialog.ClosePeekDialog();
		_battleManager.PauseGame(false);
	}
	
	public void ChangeButtonVisible(bool visible)
	{
		SetControlButtonEnable(visible);
	}

	/// <summary>
	/// 倍速ボタンを無効化する.
	/// </summary>
	public void DisableFastButton(bool disable = true)
	{
		// Only OnFastPlayButton reads this flag, so the collider and sprite are left as they are.
		_fastButtonDisabled = disable;
	}

	void Awake()
	{
		// The rule and counter stay hidden until DispWaveRule or SetWaveNum shows them.
		HideWaveRule();
		if ( waveCounterObject != null )
		{
			waveCounterObject.gameObject.SetActive(false);
		}
		
		// These events are static, so they are removed in OnDestroy to stop a destroyed panel from
		// still receiving calls.
		EnemyManager.OnWaveModeChange	+= OnWaveModeChange;
		BattleManager.OnBattleModeChange	+= OnBattleModeChange;
		BattleManager.OnBattleSequenceChange += OnBattleSequenceChange;
		// The speed button starts out drawn in its MIDDLE state until the first OnBattleModeChange
		// arrives.
		ChangeFastButtonSprite(BattleManager.BATTLE_SPEED.MIDDLE);
	}
	
	void OnDestroy()
	{
		EnemyManager.OnWaveModeChange	-= OnWaveModeChange;
		BattleManager.OnBattleModeChange	-= OnBattleModeChange;
		BattleManager.OnBattleSequenceChange -= OnBattleSequenceChange;
	}
	
	// Use this for initialization
	void Start()
	{
		// The buttons are found by hierarchy path, so these strings must match the scene layout.
		UIManager.GetUIObject("panel_battle_gui/panel_button/anc_top/null_button/btn_speedup")
			.GetComponent<UIEventListener>().onClick += OnFastPlayButton;

		UIManager.GetUIObject("panel_battle_gui/panel_button/anc_top/null_button/btn_pause")
			.GetComponent<UIEventListener>().onClick += OnPauseButton;

		UIManager.GetUIObject("panel_battle_gui/panel_button/anc_top/null_button/btn_auto")
			.GetComponent<UIEventListener>().onClick += OnAutoPlayButton;

		UIManager.GetUIObject("panel_battle_gui/panel_button/anc_top/null_button/btn_fullauto")
			.GetComponent<UIEventListener>().onClick += OnFullAutoPlayButton;

		_battleManager = BattleManager.Get();

		// The depth is captured here, before any pause can raise it, so the restored value is the
		// scene's own depth.
		_depthPanelButtons = panelButtons.depth;
		NGUITools.SetLayer(panelButtons.gameObject, PanelType.CHALLENGE.ToLayer());

		// The lock overlays are shown only when the battle forces full auto, and only once, at
		// start.
		foreach (GameObject fullAutoLockObject in fullAutoLockObjects)
		{
			fullAutoLockObject.SetActive(_battleManager.IsForceFullAuto);
		}
	}
	
	private void OnFastPlayButton(GameObject go)
	{
		if (fastButtonCollider.enabled == false)
		{
			return;
		}

		if (_fastButtonDisabled)
		{
			return;
		}

		// The sound is chosen from the speed before switching: the high tone plays when the speed
		// is currently FAST. The sprite is not changed here; it waits for OnBattleModeChange.
		SeManager.PlaySE((_battleManager.BattleSpeed == BattleManager.BATTLE_SPEED.FAST) ? SECommonDef.BUTTON_HIGH : SECommonDef.BUTTON_LOW);
		_battleManager.SwitchFastPlayMode();

		//!< ミッション用に2倍速フラグON
		MissionDataManager.Inst.UsedSpeedMode = MissionDataManager.OnOffInt.ON;
	}

	private void OnAutoPlayButton(GameObject go)
	{
		if (autoButtonCollider.enabled == false)
		{
			return;
		}
		
		// As with speed, the tone reflects the state before the switch.
		SeManager.PlaySE((_battleManager.IsAutoPlay) ? SECommonDef.BUTTON_HIGH : SECommonDef.BUTTON_LOW);
		_battleManager.SwitchAutoPlayMode();
	}

	private void OnFullAutoPlayButton(GameObject go)
	{
		if (fullAutoButtonCollider.enabled == false)
		{
			return;
		}
		
		SeManager.PlaySE((_battleManager.IsFullAutoPlay) ? SECommonDef.BUTTON_HIGH : SECommonDef.BUTTON_LOW);
		_battleManager.SwitchFullAutoPlayMode();
	}

	// ポーズダイアログを表示
	private void CreatePauseDialog()
	{
		panelButtons.depth = 8500;	// ポーズボタンダイアログよりパネルボタンが前にいると、ボタンの移動軌跡がダイアログ上に出てしまう.
		
		// Quests with a rank condition use PanelPauseDialog with the quest id, and the rest use
		// the common dialog with custom sounds. In both, the OK button leads to OnGiveUp, and the
		// close callback puts the panel depth back and resumes.
		if (BattleDataManager.HasRankCondition)
		{
			PanelPauseDialog.Open( BattleDataManager.quest_id, Localization.Get ("BATTLE_PAUSE_TITLE"), 
										Localization.Get ("BATTLE_PAUSE_MESSAGE"),
										Localization.Get ("BATTLE_PAUSE_BUTTON_OK"),
										Localization.Get ("BATTLE_PAUSE_BUTTON_NO"),
										OnGiveUp, null,
										() => 
										{
											panelButtons.depth = _depthPanelButtons;
											OnResume();											
										});
		} 
		else 
		{
			CommonDialog.ShowYesNoDialog(
										Localization.Get ("BATTLE_PAUSE_TITLE"), 
										Localization.Get ("BATTLE_PAUSE_MESSAGE"),
										Localization.Get ("BATTLE_PAUSE_BUTTON_OK"),
										Localization.Get ("BATTLE_PAUSE_BUTTON_NO"),
										OnGiveUp, null,
										() =>
										{
											panelButtons.depth = _depthPanelButtons;
											OnResume();											
										}, new CommonDialogSE(){left = SECommonDef.WINDOW_OPEN, right = SECommonDef.WINDOW_CLOSE});
		}
	}

	// 諦めるが押されたとき
	private void OnGiveUp()
	{
		// クエストリタイア [弐]
		Heaven.ToolLog.SetLogAction(LogActionDef.BATTLE_GAME_PAUSE_GIVEUP);
		// The confirmation opens on top of the still-open pause dialog, which is why a confirmed
		// give-up closes two dialogs.
		CreateGiveUpDialog();
	}

	// バトル再開
	private void OnResume()
	{
		// Closes the top dialog before unpausing, so the pause dialog is removed whenever the
		// battle resumes through here.
		CommonDialog.ClosePeekDialog();
		
		_battleManager.PauseGame(false);
	}

	// ゲームを諦めるフロー
	// バトル終了→バトル結果から抜けことになる。
	private void CreateGiveUpDialog()
	{
		string title = Localization.Get("BATTLE_GIVE_UP_TITLE_1");	// 本当に戦闘を退避するか、
		// A different message key is used when seiha_base is set.
		string message = Localization.Get(BattleDataManager.seiha_base != null ? "BATTLE_GIVE_UP_MESSAGE_1_2" : "BATTLE_GIVE_UP_MESSAGE_1");	// 退避を決定した時点で戦闘は終了となり、結果画面に戻りますが良いですか？
		string noButton = Localization.Get("BATTLE_GIVE_BUTTON_NO");
		string yesButton = Localization.Get("BATTLE_GIVE_BUTTON_OK");

		// The first button cancels and closes only this confirmation, leaving the pause dialog
		// open. The second commits to giving up.
		CommonDialog.ShowYesNoDialog(title, message,
									noButton, yesButton, OnCancelGiveUp, OnDicedeGiveUp, null,
									new CommonDialogSE()
									{
										left = SECommonDef.WINDOW_CLOSE,
										right = SECommonDef.BUTTON_OK
									});
	}
	
	// 諦める実行。
	private void OnDicedeGiveUp()
	{
		// The buttons are redrawn as MIDDLE speed, auto off and full-auto off before the give-up
		// request.
		DisableGUI();
		
		CommonDialog.ClosePeekDialog(true);		// ダイアログを閉じる
		CommonDialog.ClosePeekDialog(true);		// 2枚分
		
		_battleManager.RequestGiveUp();
	}
	
	// 諦めるの途中でキャンセルした。
	private void OnCancelGiveUp()
	{
		CommonDialog.ClosePeekDialog();			// １枚分のダイアログを閉じる。
	}

	public void DisableGUI()
	{
		ChangeFastButtonSprite(BattleManager.BATTLE_SPEED.MIDDLE);
		ChangeAutoButtonSprite(false);
		ChangeFullAutoButtonSprite(false);
	}
	
	private IEnumerator AnimWaveInfo()
	{
		Color col = textWaveCounter.color;
		// The label flashes 8 times, each 0.1 s red plus 0.1 s in its original colour, for 1.6 s
		// in total, then returns to the colour read at the start.
		for ( int i = 0; i < 8; ++i )
		{
			textWaveCounter.color = Color.red;
			yield return new WaitForSeconds( 0.1f );
			textWaveCounter.color = col;
			yield return new WaitForSeconds( 0.1f );
		}
		yield return 0;
	}
	
	private void OnBattleModeChange(bool isAutoPlayEnable, BattleManager.BATTLE_SPEED battleSpeed, bool isAutoSkillPlayEnable)
	{
		ChangeAutoButtonSprite(isAutoPlayEnable);
		ChangeFastButtonSprite(battleSpeed);
		ChangeFullAutoButtonSprite(isAutoSkillPlayEnable);
	}

	private void OnBattleSequenceChange(BattleManager.eBattleSeq current)
	{
		// This only ever disables the buttons; they are re-enabled through OnWaveModeChange.
		if (current != BattleManager.eBattleSeq.Battle)
		{
			SetControlButtonEnable(false);	// Battleシーケンス以外ではボタンを押せないようする
		}
	}

	private void OnWaveModeChange(WaveMode current)
	{
		// WaitWaveInfo, Battle and TutorialPlay enable the controls, and every other mode disables
		// them.
		switch (current)
		{
			case WaveMode.WaitWaveInfo:
			case WaveMode.Battle:
				SetControlButtonEnable(true);	// バトル中にはボタンコントロールを有効に
				break;
			case WaveMode.TutorialPlay:
				SetControlButtonEnable(true);
				break;
			default:
				SetControlButtonEnable(false);	// バトル中以外にはボタンコントロールを無効に
				break;
		}
	}
	
	private void ChangeFastButtonSprite(BattleManager.BATTLE_SPEED battleSpeed)
	{
		if (fastButtonSprite != null)
		{
			// A speed outside these three cases leaves the sprite unchanged.
			switch (battleSpeed)
			{
				case BattleManager.BATTLE_SPEED.SLOW:
					fastButtonSprite.spriteName = "btn_play";
					break;
				case BattleManager.BATTLE_SPEED.MIDDLE:
					fastButtonSprite.spriteName = "btn_play2";
					break;
				case BattleManager.BATTLE_SPEED.FAST:
					fastButtonSprite.spriteName = "btn_play3";
					break;
			}
		}
	}
	
	private void ChangeAutoButtonSprite(bool isAutoEnable)
	{
		if (autoButtonSprite != null)
		{
			autoButtonSprite.spriteName = (isAutoEnable) ? "btn_auto_on" : "btn_auto_off";
			
			//!< ミッション用にオートバトルフラグをON
			if(isAutoEnable)
			{
				MissionDataManager.Inst.UsedAutoPlay = MissionDataManager.OnOffInt.ON;
			}
		}
	}

	private void ChangeFullAutoButtonSprite(bool isAutoEnable)
	{
		if (fullAutoButtonSprite != null)
		{
			fullAutoButtonSprite.spriteName = (isAutoEnable) ? "btn_fullauto_on" : "btn_fullauto_off";
		}
	}
	
	/// <summary>
	/// Colliders and sprites change together, so the buttons disappear and stop taking taps at
	/// once. The click handlers also check the collider state.
	/// </summary>
	private void SetControlButtonEnable(bool enable)
	{
		pauseButtonCollider.enabled = enable;
		fastButtonCollider.enabled = enable;
		autoButtonCollider.enabled = enable;
		fullAutoButtonCollider.enabled = enable;
		
		pauseButtonSprite.enabled = enable;
		fastButtonSprite.enabled = enable;
		autoButtonSprite.enabled = enable;
		fullAutoButtonSprite.enabled = enable;
	}

	/// <summary>
	/// Read only in Start to show or hide the full-auto lock overlays.
	/// </summary>
	[SerializeField]
	private GameObject[] fullAutoLockObjects;
}
