/*
 * Builds and drives the PvP battle screen, acting as the single entry point through which battle
 * code reaches the HUD. Awake runs only when the battle rule is PvP. It registers the static
 * instance and creates the main view, indicator parent, title, result screen, boss warning, story
 * manager, wave scroll and wave info panels. Most public methods forward to the view or one of
 * these helpers, and the mana methods pick the player or enemy gauge by character type. Character
 * selection events feed ChangeCharaUI, which stores the selected character so that Update can
 * refresh hit percentages every frame. A one-shot button-type override and a first-time captain
 * cut-in flag are the only other state kept between calls.
 */
using UnityEngine;
using System.Collections.Generic;
using Battle;
using Battle.Sound;

public class PVPInterfaceManager : MonoBehaviour
{
	#region Fields

	const string PrefabPath = "Assets/Design/Prefabs/Battle/panel_pvp_battle_ui.prefab";
	const string IndicatorPath = "Assets/Design/Prefabs/Battle/panel_status_indicator.prefab";
	const string BossWarningPath = "Assets/Design/Prefabs/Battle/panel_boss_appear.prefab";

	/// <summary>
	/// UIManager group that every panel created here joins; the static Clear destroys the whole
	/// group at once.
	/// </summary>
	public const string Group = "pvp_battle_ui";

	/// <summary>
	/// Default movie number for FinalExecSkillCutInEvent; in ExecSkillCutinEvent any movie number
	/// above zero, not only this one, marks the attack as a final-movie skill.
	/// </summary>
	public const int FINAL_SKILL_MOVIE = 99;

	// Singletonパターン
	private static PVPInterfaceManager inst;
	public static PVPInterfaceManager Inst { get { return inst; } }
	#endregion Fields

	#region Delegate

	/// <summary>
	/// Supplies a button type that replaces whatever ChangeCharaSkillUI computed; see
	/// SetForceChangeAtkButtonType.
	/// </summary>
	public delegate PVPInterfaceView.AtkButtonInfo.ButtonType ChangeForceBtnTypeDelegate();

	#endregion Delegate

	/// <summary>
	/// Passed to the view when the attack button is set up, so the view invokes it with the button
	/// type on click.
	/// </summary>
	public System.Func<PVPInterfaceView.AtkButtonInfo.ButtonType, bool> OnClickAtkButton;
	/// <summary>
	/// Passed to the view by ChangeCharaMindUI as the mind button's click handler.
	/// </summary>
	public System.Func<PVPInterfaceView.MindButtonInfo.ButtonType, bool> OnClickMindButton;

	PVPInterfaceView view;
	PVPTitle title;
	PVPResult result;
	PVPStoryManager storyManager;
	WaveScroll waveScroll;
	PanelWaveInfo waveInfo;
	Transform indicatorTrans;
	Animation bossWarningAnim;
	/// <summary>
	/// Character whose buttons are shown; written by ChangeCharaUI and read each frame by Update
	/// for the hit display, null meaning nothing selected.
	/// </summary>
	CharaBehavior currentChara;

	/// <summary>
	/// Set on the first GetCaptainCatuinData call so the captain cut-in data is handed out at most
	/// once.
	/// </summary>
	bool captanCutinFirst;
	/// <summary>
	/// One-shot override cleared right after ChangeCharaSkillUI uses it.
	/// </summary>
	ChangeForceBtnTypeDelegate changeForceBtnTypeAction = null;

    #region UnityMessage

    private void Awake()
	{

		// バトルルールチェック
		enabled = BattleDataManager.battle.rule.isPVP;
		// In a non-PvP battle the component disables itself and returns before anything is
		// created, so every panel field stays null.
		if (!enabled) return;

		// Only the first instance to get here becomes Inst; a later one keeps its own panels but
		// is not reachable through Inst.
		if (inst == null)
		{
			inst = this;
		}

		// Viewを生成
		view = UIManager.InstantiatePanel (PrefabPath, Group).GetComponent<PVPInterfaceView>();
		indicatorTrans = UIManager.InstantiatePanel (IndicatorPath, Group).transform;

		// タイトル部分を生成
		title = PVPTitle.CreateTitle ();

		// クエスト以外は戦闘結果を生成
		if( BattleDataManager.vs_data.vs_type != VsDataManager.VSType.QUEST )
		{
			// In quests result stays null, which is why ShowResult, IsEndResult and SetMultiTimeUp
			// all check it.
			result = PVPResult.CreateResult  ();
		}

		// ボス戦ワーニング生成
		GameObject warningObj = UIManager.InstantiatePanel (BossWarningPath, Group);
		// Hidden until ShowBossWarning(true) activates it; the active state is what
		// ShowBossWarning uses to avoid replaying.
		warningObj.SetActive (false);
		bossWarningAnim = warningObj.GetComponent<Animation> ();
		var collider = warningObj.transform.Find ("touch_collider");
		// The tap collider is optional; when present, a click goes to BossWarningSkip.
		if (collider != null) {
			collider.GetComponent<UIEventListener> ().onClick = BossWarningSkip;
		}

		storyManager = new PVPStoryManager ();
		waveScroll = new WaveScroll (Group);
		waveInfo = new PanelWaveInfo (Group);
	}

	void Start()
	{
		// ステータス変更時の処理を登録
		PvPCharaManager.OnCharaSelect += ChangeCharaUI;
	}

	void Update()
	{
		// With no character selected UpdateHit does nothing, so hit hints keep their last state.
		UpdateHit(currentChara);
	}

	void OnDestroy()
	{
		if (waveScroll != null)
			waveScroll.Dispose ();
		
		if (waveInfo != null)
			waveInfo.Dispose ();
		
		// ステータス変更時の処理を解除
		PvPCharaManager.OnCharaSelect -= ChangeCharaUI;

		// Cleared so that Inst does not keep returning a destroyed component.
		inst = null;
	}

	#endregion
	#region Func

	public void Restart()
	{
		view.Restart ();
	}

	/// <summary>
	/// Static, so it can tear down the PvP UI without a live instance, removing the title, result,
	/// story and result-panel state plus the status gauge, PvP and battle groups.
	/// </summary>
	public static void Clear ()
	{
		PVPTitle.ClearTitle ();
		PVPResult.Clear ();
		PVPStoryManager.Clear ();
		PanelResultManager.Clear ();
		UIManager.ClearGroup ("status_gauge");
		UIManager.ClearGroup (Group);
		UIManager.ClearGroup ("battle");
	}

	public Transform GetParentIndicator ()
	{
		return indicatorTrans;
	}

	public void ShowTitle ()
	{
		title.ShowTitle ();
	}

	public bool WaitTitle ()
	{
		return title.WaitTitle ();
	}

	public void HideTitle ()
	{
		title.HideTitle ();
	}

	public void WaveScrollStart(System.Action onFinish)
	{
		waveScroll.Play (onFinish);
	}

	public void WaveScrollUpdate()
	{
		waveScroll.Update ();
	}

	public bool BossWarningAnimPlaying
	{
		get { return bossWarningAnim.isPlaying; }
	}

	/// <summary>
	/// Sound and animation start only on the switch from hidden to shown, so calling this with true
	/// every frame does not restart them.
	/// </summary>
	public void ShowBossWarning(bool active)
	{
		if ( active )
		{
			if( !bossWarningAnim.gameObject.activeSelf )
			{
				SeManager.PlaySE(SEBattleDef.BOSS_APPEAR);
				bossWarningAnim.gameObject.SetActive(true);
				bossWarningAnim.Play ();
			}
		}
		else
		{
			if (bossWarningAnim.gameObject.activeSelf)
			{
				bossWarningAnim.gameObject.SetActive(false);
			}
		}

	}

	public void ShowWaveInfoStart(int winCond)
	{
		// The second argument is always 0 here.
		waveInfo.SetWaveRule (winCond, 0);
		// GetCaptainCatuinData returns captain data only on its first call, so only the first wave
		// info shown gets the captain cut-in.
		waveInfo.Play (GetCaptainCatuinData(), BattleDataManager.battle.rule.isPVP);
	}

	public void ShowPvpWaveInfoStart()
	{
		waveInfo.PvpPlay (GetCaptainCatuinData());
	}

	public void ShowWaveInfoUpdate()
	{
		waveInfo.Update ();
	}

	public bool WaveInfoAnimPlaying
	{
		get { return waveInfo.IsPlaying; }
	}


	public void ShowEpisode(int timing, System.Action EndAction)
	{
		storyManager.StartEpisode (timing, EndAction);
	}

	public void ShowResult(PVPResult.ResultType rType)
	{
		// Resets the time scale so the result plays at normal speed even if the battle was sped up
		// or slowed down.
		Time.timeScale = 1f;
		if (result != null) {
			result.ShowObject (rType);
		}
	}

	public bool IsEndResult
	{
		// Without a result object (quests) this reports false.
		get { return result != null ? result.IsEndResult : false; }
	}
		
	public void SetMultiTimeUp()
	{
		Time.timeScale = 1f;
		if (result != null)
		{
			result.ShowObject (PVPResult.ResultType.MULTI_TIMEUP);
		}
	}

	public void RedrawUI()
	{
		view.RedrawUI ();
	}


	//! マナを生成
	public void AddMana(eCharaType type, int manaType, Vector3 guiPos)
	{
		switch (type)
		{    
		case eCharaType.PLAYER:
			view.PlayerManaGuage.ProduceManaFromGUIPosition (manaType, guiPos);
			break;
		case eCharaType.ENEMY:
			view.EnemyManaGuage.ProduceManaFromGUIPosition (manaType,guiPos);
			break;
		}
	}
    public void AddMana(eCharaType type, int manaType, bool playSe = true)
    {
        switch (type)
        {
            case eCharaType.PLAYER:
                view.PlayerManaGuage.ProduceMana(manaType, playSe);
                break;
            case eCharaType.ENEMY:
                view.EnemyManaGuage.ProduceMana(manaType, playSe);
                break;
        }
    }

    //! エレメントを可視化
    public void ActiveMana(eCharaType type, List<int> activeIndices)
	{
		switch (type)
		{
		case eCharaType.PLAYER:
			view.PlayerManaGuage.SetActiveEffect (activeIndices);
			break;
		case eCharaType.ENEMY:
			view.EnemyManaGuage.SetActiveEffect (activeIndices);
			break;
		}

	}

	//! マナをスキルによって消費する
	public void RemoveMana(eCharaType type, List<int> activeIndices)
	{
		switch (type)
		{
		case eCharaType.PLAYER:
			view.PlayerManaGuage.RemoveMana (activeIndices);
			break;
		case eCharaType.ENEMY:
			view.EnemyManaGuage.RemoveMana (activeIndices);
			break;
		}

	}

	//! 指定したエレメントを全て消す
	public void RemoveManaAll(eCharaType type, List<int> ignoreManaTypeList)
	{

		switch (type)
		{
		case eCharaType.PLAYER:
			view.PlayerManaGuage.RemoveManaAll (ignoreManaTypeList);
			break;
		case eCharaType.ENEMY:
			view.EnemyManaGuage.RemoveManaAll (ignoreManaTypeList);
			break;
		}


	}
		
	//! 全ての輝いているエレメントをクリア
	public void ClearAllMana(eCharaType type)
	{

		switch (type)
		{
		case eCharaType.PLAYER:
			view.PlayerManaGuage.ClearAllMana ();
			break;
		case eCharaType.ENEMY:
			view.EnemyManaGuage.ClearAllMana ();
			break;
		}

	}

	//! 現在輝いているマナを取得
	public int GetDifferentManaNum(eCharaType type, int manaType)
	{
		switch (type)
		{
		case eCharaType.PLAYER:
			// Icons not matching the type, counting ALL icons as matches; with 5 icons, 2 of the
			// type and 1 ALL, GetManaNum gives 3 and this returns 2.
			return view.PlayerManaGuage.ManaIcon.Count - GetManaNum (type, manaType);
		case eCharaType.ENEMY:
			return view.EnemyManaGuage.ManaIcon.Count - GetManaNum (type, manaType);
		default:
			break;
		}

		// Reached only for character types other than player or enemy.
		return 0;
	}

    /// <summary>
    /// Counts icons on the chosen side's gauge whose element equals manaType or is ALL, since an
    /// ALL icon stands in for any element; other character types return 0.
    /// </summary>
    public int GetManaNum(eCharaType type , int manaType)
	{

		int matchNum = 0;
		switch (type)
		{
		case eCharaType.PLAYER:

			for(int i=0;i<view.PlayerManaGuage.ManaIcon.Count;i++)
			{
				if (view.PlayerManaGuage.ManaIcon [i].GetElementType () == manaType)
					++matchNum;
				else if(view.PlayerManaGuage.ManaIcon [i].GetElementType () == (int)eElementType.ALL)//全属性の判定
					++matchNum;
			}
			break;
		case eCharaType.ENEMY:
			for(int i=0;i<view.EnemyManaGuage.ManaIcon.Count;i++)
			{
				if (view.EnemyManaGuage.ManaIcon [i].GetElementType () == manaType)
					++matchNum;
				else if(view.EnemyManaGuage.ManaIcon [i].GetElementType () == (int)eElementType.ALL)//全属性の判定
					++matchNum;
			}
			break;
		}

		return matchNum;

	}

	//! 心情カットインを実行
	public void ExecMindCutinEvent(CharaBehavior cb)
	{
		if (cb == null)
		{
			return;
		}

		//! 心情カットインを実行
		if(	!VoiceManager.PlayPilotVoice( cb._battleParamInfo.mind.voice_id, cb._battleParamInfo.mind.voice_name ) )
		{
			VoiceManager.PlayUnitVoice(cb._battleParamInfo.cid, cb._battleParamInfo.mind.voice_name);
		}

		string mindName = cb._battleParamInfo.mind.name;
		string name      = cb._battleParamInfo.pilotName;
		string introText = cb._battleParamInfo.mind.text;
		string imgPilot  = cb._battleParamInfo.img_pilot;

		CutinManager.MindCutinRequest(name, mindName, introText, imgPilot, cb._battleParamInfo.abilityData.isAwake);

	}

	/// <summary>
	/// Builds the cut-in title from the skill name and level; level 3 gives "Name Lv3", while level
	/// 6 or higher gives "Name LvMAX", or "Name LvΩ" for an omega skill.
	/// </summary>
	public string SkillMovieName(CharaBehavior behavior)
	{
		var name = behavior._battleParamInfo.skill.name + " Lv";
		var lv = behavior._battleParamInfo.skill.lv;
		name += (lv >= 6 ? (behavior._battleParamInfo.IsOmegaSkill ? "Ω" : "MAX") : behavior._battleParamInfo.skill.lv.ToString());
		return name;
	}

	//! PvP用 必殺技カットイン実行
	/// <param name="zoomKeep">カットイン終了後にズームを継続させるかどうか</param>
	public void ExecSkillCutinEvent (CharaBehavior cb, bool zoomKeep = false, int movie_number = 0 )
	{
		if (cb == null)
		{
			return;
		}

		EffectParamManager.PlayEffects();
		// 必殺カットイン開始で次の確率計算の前にポーズをかける
		PVPBattleManager.Inst.SetSkillPause( false, cb );

		string skillName = SkillMovieName(cb);
		JOB_TYPE jobType = cb._battleParamInfo.jobType;
		string name    = cb._battleParamInfo.pilotName;
		string textSKill = cb._battleParamInfo.skill.text;
		string imgPilot  = cb._battleParamInfo.img_pilot;
		string live2dPilot = cb._battleParamInfo.live2d_pilot;
		bool isHelpAttacker = false;
		// A positive movie number flags the attack as overkilled and as a final-movie skill before
		// the cut-in is requested.
		if ( movie_number > 0)
		{
			cb._attackInfo.SetOverKilledAttack(true);
			cb._attackInfo.IsFinalMovieSkill = true;
		}

		// Guardians, help attackers and battleship attackers all use the help-attacker cut-in
		// layout.
		if( cb._charaParamInfo.isGuardian ||cb._charaParamInfo.isHelpAttacker || cb._charaParamInfo.isBattleShipAttacker)
		{
			isHelpAttacker = true;
		}

		CutinManager.PVPSkillCutinRequest(cb._battleParamInfo, jobType, name, skillName, textSKill, imgPilot
			, live2dPilot, cb._battleParamInfo.abilityData.isAwake, isHelpAttacker
			, () =>
			{
				// When the cut-in ends, background and zoom are reset only if the caller did not
				// ask to keep the zoom and the motion uses the original cut-in; with a movie the
				// zoom is kept even then.
				if (!zoomKeep && cb.pvpCharaAction.MotionEvent.IsOriginalCutin)
				{
					GroundManager.Get().ResetBGColor ();
					if (movie_number <= 0)
					{
						CameraManager.Get().ResetZoom ();
					}
				}			
			}
			, cb._charaParamInfo.IsEnemyChara
			, cb._charaParamInfo.isHelpAttacker
			, cb._charaParamInfo.isBattleShipAttacker
			, movie_number
			, () =>
			{
				// Skipping the movie records the skip on the attack and restores game speed, which
				// may have been slowed by ContinueMovieStart.
				cb._attackInfo.IsSkillMoviewSkip = true;
				RestoreSpeed();
			}
			,  cb._attackInfo.IsSkillMoviewSkip
            );

	}

    //! PvP用 必殺技カットイン実行
    public void FinalExecSkillCutInEvent(CharaBehavior cb, CutinManager.VoidDelegate onCutinEnd = null, int movie_number = PVPInterfaceManager.FINAL_SKILL_MOVIE )
    {
        // Unlike ExecSkillCutinEvent, this version plays no effects, sets no pause, leaves the
        // attack flags alone, hands the end callback straight to the caller and does not restore
        // speed on skip.
        if (cb == null)
        {
            return;
        }

        string skillName = SkillMovieName(cb);
        var jobType = cb._battleParamInfo.jobType;
        string name = cb._battleParamInfo.pilotName;
        string textSKill = cb._battleParamInfo.skill.text;
        string imgPilot = cb._battleParamInfo.img_pilot;
        string live2dPilot = cb._battleParamInfo.live2d_pilot;
        bool isHelpAttacker = false;
        if (cb._charaParamInfo.isGuardian || cb._charaParamInfo.isHelpAttacker || cb._charaParamInfo.isBattleShipAttacker)
        {
            isHelpAttacker = true;
        }

        CutinManager.PVPSkillCutinRequest(cb._battleParamInfo, jobType, name, skillName, textSKill, imgPilot, live2dPilot, cb._battleParamInfo.abilityData.isAwake
            , isHelpAttacker, onCutinEnd, cb._charaParamInfo.IsEnemyChara
            , cb._charaParamInfo.isHelpAttacker, cb._charaParamInfo.isBattleShipAttacker, movie_number, () =>
            {
                cb._attackInfo.IsSkillMoviewSkip = true;
            }, cb._attackInfo.IsSkillMoviewSkip);
    }

  public void DispSystemButton(bool disp)
	{
		view.DispSystemButton(disp);
	}

	/// <summary>
	/// Refreshes the buttons for a newly selected character; with reset true the enemy mind info
	/// and skill info are closed first, and the stored currentChara also changes which target
	/// Update shows hit values for.
	/// </summary>
	public void ChangeCharaUI(CharaBehavior current = null, bool reset = true)
	{
		// 心情を閉じる
		if (reset)
		{
			ShowEnemyMindInfo(false);
			view.HideSkillInfo(false);
		}
		currentChara = current;

		//nullだったらクリア
		if (current == null)
		{
			view.ClearAtkBtn();
			view.ClearMindBtn();
			return;
		}

		// 敵だったら出すだけでボタン処理はなし
		if (current._charaParamInfo.IsEnemyChara)
		{
			view.ClearAtkBtn();
			view.ClearMindBtn();

			// A pilot chip id of 0 means no chip, so the unit id is used as the pilot id instead.
			var mind_pilot = current._battleParamInfo.pilot_chip_id == 0 ? current._battleParamInfo.cid : current._battleParamInfo.pilot_chip_id;

			// Quest, seiha quest and multi battles show the unit-based mind panel with limit break
			// and remodel data; other modes show the pilot-based one.
			if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.SEIHA_QUEST || BattleDataManager.vs_data.vs_type == VsDataManager.VSType.QUEST || BattleDataManager.vs_data.vs_type == VsDataManager.VSType.MULTI)
			{
				view.SetEnemyMindInfoUnit(current._battleParamInfo.mind.name, current._battleParamInfo.mind.detail, current._battleParamInfo.cid, current._battleParamInfo.limitBreak, current._battleParamInfo.fullRemodeling);
			}
			else
			{
				string imgPilotCustom = null;
				// A custom pilot image is passed only when the flag says img_pilot is custom;
				// otherwise null is passed.
				if(current._battleParamInfo.img_pilot_custom)
				{
					imgPilotCustom = current._battleParamInfo.img_pilot;
				}
				view.SetEnemyMindInfo(current._battleParamInfo.mind.name, current._battleParamInfo.mind.detail, mind_pilot, imgPilotCustom);
			}
			return;
		}

		ChangeCharaSkillUI(current,reset);
		ChangeCharaMindUI(current);
	}

	public void ChangeCharaMindUI(CharaBehavior current)
	{
		var mindButtonType = PVPInterfaceView.MindButtonInfo.ButtonType.OFF;
		// The mind button is ON only while the character can use its mind ability; a mind ban is
		// sent to the view separately.
		if (current._charaParamInfo.CanExecMind)
		{
			mindButtonType = PVPInterfaceView.MindButtonInfo.ButtonType.ON;
		}

		var mind_pilot = current._battleParamInfo.pilot_chip_id == 0 ? current._battleParamInfo.cid : current._battleParamInfo.pilot_chip_id;

		string imgPilotCustom = null;
		if(current._battleParamInfo.img_pilot_custom)
		{
			imgPilotCustom = current._battleParamInfo.img_pilot;
		}

		view.SetupMindBtn(mindButtonType, current.pvpCharaAction.StatusEffect.IsMindBan, mind_pilot,  current.pvpCharaAction.Param.GetRemainingMindTurn(), OnClickMindButton, imgPilotCustom);
	}

	public void ChangeCharaSkillUI(CharaBehavior chara, bool resetButtonType = true)
	{
		// With resetButtonType true the type starts at NORMAL, or NO_SKILL when neither a skill
		// nor a combi skill is usable, so a reselected character never starts already on a skill
		// button.
		var atkButtonType = PVPInterfaceView.AtkButtonInfo.ButtonType.NORMAL;
		var battleParam = chara._battleParamInfo;

		// ボタンの再設定は、いきなり必殺技が使えるようになることを防ぐ為
		if (resetButtonType)
		{
			if (!chara._charaParamInfo.CanExecSkill && !battleParam.IsHolderCombiSkill)
			{
				// 通常技のまま
				atkButtonType = PVPInterfaceView.AtkButtonInfo.ButtonType.NO_SKILL;
			}
		}
		else
		{
			// Without a reset the button keeps whatever type the view currently shows.
			atkButtonType = view.AtkButtonType();
		}

		// Combi takes priority over omega; NORMAL and SKILL become their combi or omega forms, and
		// any other type is left as is.
		if(battleParam.IsHolderCombiSkill)
		{
			// コンビスキルが使用可能
			if (atkButtonType == PVPInterfaceView.AtkButtonInfo.ButtonType.NORMAL)
			{
				atkButtonType = PVPInterfaceView.AtkButtonInfo.ButtonType.COMBI_NORMAL;
			}
			else if(atkButtonType == PVPInterfaceView.AtkButtonInfo.ButtonType.SKILL)
			{
				atkButtonType = PVPInterfaceView.AtkButtonInfo.ButtonType.COMBI_SKILL;
			}
		}
		else if (battleParam.IsOmegaSkill)
		{
			if (atkButtonType == PVPInterfaceView.AtkButtonInfo.ButtonType.NORMAL)
			{
				atkButtonType = PVPInterfaceView.AtkButtonInfo.ButtonType.NORMAL_OMEGA;
			}
			else if(atkButtonType == PVPInterfaceView.AtkButtonInfo.ButtonType.SKILL)
			{
				atkButtonType = PVPInterfaceView.AtkButtonInfo.ButtonType.SKILL_OMEGA;
			}
		}

		if (changeForceBtnTypeAction != null)
		{
			// A pending forced type replaces everything computed above and is consumed, so it
			// affects only this one setup.
			atkButtonType = changeForceBtnTypeAction();
			changeForceBtnTypeAction = null;
		}

		// Only the first cost entry is shown, along with how many entries the skill's cost has.
		int cost = battleParam.skill.cost[ 0 ];
		int costLength = battleParam.skill.cost.Length;
		view.SetupAtkBtn(chara, atkButtonType, chara.pvpCharaAction.StatusEffect.IsSkillBan, cost, costLength, OnClickAtkButton);
	}

	public void ExecOmegaSkill()
	{
		view.ExecOmegaSkill ();
	}

	//ガーディアン用
	public void SetGuardianUI(int unitid, string unitName, int pilotID, int breakNum, bool fullRemodeling)
	{
		view.SetGuardian(unitid, unitName, pilotID, breakNum, fullRemodeling);
	}

	public void UpdateGuardianGauge(float value)
	{
		view.UpdateGuardianGauge (value);
	}

	public void ShowGuardian(bool active)
	{
		view.ShowGuardianObj(active);
	}


	//! ミレイユの心情充填ゲージのボタン状態更新
	public void UpdateMindButtonState()
	{
		view.UpdateMindBtnState ();
	}

	public void ShowEnemyMindInfo(bool active)
	{
		view.ShowEnemyMindInfo(active);
	}

	public void ShowPlayerMindInfo(bool active)
	{
		// Uses CharaManager.Current rather than currentChara, and does nothing when no character
		// is current.
		var chara = CharaManager.Current;
		if (chara == null)
		{
			return;
		}

		if (active)
		{
			view.ShowCharaSkillInfo(false, chara, 1f);
			return;
		}

		view.HideSkillInfo(true);
	}

	public void ChangeWaveRule()
	{
		view.ChangeWaveRule();
	}

	public void HideWaveRule()
	{
		view.HideWaveRule();
	}

	public void PauseGame()
	{
		// ストーリー再生中は、ポーズ出来ない。
		if (storyManager.IsPlaying) return;

		view.PauseGame(null);
	}

	public void FinalFadeOut()
	{
		view.ShowFadeOut();
	}

	public void LoadGameSpeed()
	{
		view.LoadGameSpeed();
	}

	public void LoadGameAutoMode(bool isForceFullAuto)
	{
		view.LoadGameAutoMode(isForceFullAuto);
	}

	public void UpdateHit(CharaBehavior chara)
	{
		if (chara != null)
        {
            // Runs for every alive, active character; those of the selected character's target
            // type get a hit percentage, and all others have their hit info hidden.
            CharaManager.Search(Battle.TagChara.All, Battle.TagMove.Chara, Battle.TagStatus.AliveActive).ReadonlyForEach((t) =>
            {
				if (chara._charaParamInfo.TargetCharaType == t._charaParamInfo.type)
				{
					int hitVal = Mathf.RoundToInt(chara.pvpCharaAction.Param.HitRate(true, true, true, true) * 100.0f);
					int avoidVal = Mathf.RoundToInt(t.pvpCharaAction.Param.AvoidRate(true, true, true, true) * 100.0f);
					// Both rates are rounded to whole percents before subtracting; hit 0.854 and
					// avoid 0.2 give 85 - 20 = 65.
					int val = hitVal - avoidVal;

					// The skill's hit bonus is chosen from the button type the view shows; for a
					// combi skill it is the omega bonus when omega can run, else the normal one,
					// and with no skill button the current skill's bonus applies only while a
					// skill attack is under way.
					switch (view.AtkButtonType())
					{
						case PVPInterfaceView.AtkButtonInfo.ButtonType.SKILL:
							val += (int)(chara._battleParamInfo.skill_normal.hitUpVal * 100);
							break;
						case PVPInterfaceView.AtkButtonInfo.ButtonType.SKILL_OMEGA:
							val += (int)(chara._battleParamInfo.skill_omega.hitUpVal * 100);
							break;
						case PVPInterfaceView.AtkButtonInfo.ButtonType.COMBI_SKILL:
							var skill_type = chara._charaParamInfo.CanExecSkillOmega;
							if (skill_type)
							{
								val += (int)(chara._battleParamInfo.skill_omega.hitUpVal * 100);
							}
							else
							{
								val += (int)(chara._battleParamInfo.skill_normal.hitUpVal * 100);
							}
                            break;
						case PVPInterfaceView.AtkButtonInfo.ButtonType.COMBI_CROSS:
							val += (int)(chara._battleParamInfo.skill_combi.hitUpVal * 100);
							break;
						default:
							if (chara.pvpCharaAction.SkillAttacking)
							{
								val += (int)(chara._battleParamInfo.skill.hitUpVal * 100);
							}
							break;
					}
					// With a SKILL button and hitUpVal 0.1 the 65 above becomes 75; results are
					// clamped to 0..100.
					val = Mathf.Clamp(val, 0, 100);

					if (t.pvpCharaAction.Param.ForceAvoid(false))
					{
						val = 0;
					}

					// Forced hit is checked after forced avoid, so when both hold the displayed
					// value is 100.
					if (chara.pvpCharaAction.Param.ForceHit())
					{
						val = 100;
					}

					t._statusGauge.SetPVPHintVal(val);
					// Visibility follows the ShowHitInfo setting read through Inst.
					t._statusGauge.SetPVPHitInfo(inst.ShowHitInfo);
				}
				else
				{
					t._statusGauge.SetPVPHitInfo(false);
				}
			});
		}
	}

	public void SetTimer(float val)
	{
		view.SetTimer(val);
	}

	public void ShowMissionCount(bool isActive_)
	{
		view.ShowMissionCount(isActive_);
	}

	public void RenewMissionCountTitle(string title_)
	{
		view.RenewMissionCountTitle(title_);
	}

	public void RenewMissionCountValue(int num_, int max_)
	{
		view.RenewMissionCountValue(num_, max_);
	}

	public void ChangeMissionCountAnim(string name_)
	{
		view.ChangeMissionCountAnim(name_);
	}

	public void ShowBattleShipAttackBtn(bool _isActive)
	{
		view.ShowBattleShipAttackBtn(_isActive);
	}

	public void SetActiveBattleShipIcon(bool active)
	{
		view.SetActiveBattleShipIcon(active);
	}

	public void SetActive(bool flg)
	{
		view.gameObject.SetActive(flg);
	}

	public void ContinueMovieStart()
	{
		// Switches to slow speed for a continue movie; RestoreSpeed, also called when a skill
		// movie is skipped, switches back.
		view.ChangeSpeed(PVPInterfaceView.GameSpeedType.SLOW,true);
	}

	public void RestoreSpeed()
	{
		view.RestoreSpeed();
	}

	public void LoadShowBattleShipAttackIcon(int bid, CharaBehavior _cb)
	{
		view.LoadShowBattleShipAttackIcon(bid, _cb);
	}

	public void BattleShipAttackBtnEnable(bool _enable)
	{
		view.BattleShipAttackBtnEnable(_enable);
	}

	public void LoadShowEnemyBattleShipAttackIcon(int bid)
	{
		view.LoadShowEnemyBattleShipAttackIcon(bid);
	}

	public void RemainTurnActive(bool active)
	{
		view.RemainTurnActive(active);
	}

	public void SetRemainTurn(int turn)
	{
		view.SetWaitTurn(turn);
	}

	public void EnemyRemainTurnActive(bool active)
	{
		view.EnemyRemainTurnActive(active);
	}

	public void SetEnemyRemainTurn(int turn)
	{
		view.SetEnemyWaitTurn(turn);
	}

	public bool ShowHitInfo
	{
		get { return view.ShowHitInfo; }
	}

	public PVPInterfaceView.AtkButtonInfo.ButtonType CurrentAtkBtnType
	{
		get { return view.CurrentAtkBtnType; }
	}

	public PVPInterfaceView.AtkButtonInfo.ButtonType GetAtkButtonType()
	{
		return view.AtkButtonType();
	}

	/// <summary>
	/// Stores a one-shot override that the next ChangeCharaSkillUI call applies and then clears.
	/// </summary>
	public void SetForceChangeAtkButtonType(ChangeForceBtnTypeDelegate func)
	{
		changeForceBtnTypeAction = func;
	}

	//! ボスワーニング遷移スキップ
	void BossWarningSkip (GameObject self)
	{
		if (BossWarningAnimPlaying)
		{
			// A tap skips the warning only after the "boss_appear" clip has run for more than 1.0
			// second; earlier taps are ignored.
			if( bossWarningAnim["boss_appear"].time > 1.0f)
			{
				bossWarningAnim.Stop();
			}
		}
	}

	//! 初回の登場時のみカットインデータを返す
	SSvCaptain GetCaptainCatuinData()
	{
		// Every call after the first returns null, even if the first one found no captain.
		if (captanCutinFirst == true)
		{
			return null;
		}

		// A captain counts only when present with a bid above 0; otherwise null is returned and
		// the flag is still set.
		var data = BattleDataManager.vs_data.MyParty.cap != null && BattleDataManager.vs_data.MyParty.cap.bid > 0 ? BattleDataManager.vs_data.MyParty.cap : null;

		captanCutinFirst = true;
		return data;
	}

	//! ボス情報参照用
	public Transform EnemyBossLife
	{
		get { return view.EnemyBossLife; }
	}
	#endregion
}
