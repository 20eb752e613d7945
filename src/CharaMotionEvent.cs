/*
 * Receives motion events for one battle character and relays them to its CharaBehavior, camera,
 * stage, interface and battle managers. Most handlers are private and take at most one int or
 * string, which suits being invoked by name, such as from animation timelines. Nearly every
 * handler first checks IsSetup, so a missing character link or multi_force_stop turns it into a
 * no-op. The component also keeps its own state: a loop controller and pause flags built around
 * the Animation component in Start, a per-state speed map used to pause and resume, a cached body
 * position for skill moves, and the last show-only equipment name. Start must run before the loop,
 * pause and reset methods, because they use the controller and Animation it sets up.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using Battle;
using Stage;

public class CharaMotionEvent : MonoBehaviour
{
	[SerializeField]
	private Reference _ref;

	/// <summary>
	/// Created in Start around m_animation; loop handlers return early while it is null.
	/// </summary>
	private AnimationLoopController m_controller;
	private Animation m_animation;
	/// <summary>
	/// Set by ExecAnimationPause and cleared by OnAnimationResume or the skill reset methods; it
	/// stops a second pause from overwriting the saved speeds with zeros.
	/// </summary>
	private bool m_isAnimationPausing;
	/// <summary>
	/// Set when a resume arrives while nothing is paused, so the next pause request is dropped
	/// instead of freezing the motion.
	/// </summary>
	private bool m_nextPauseCancel;
	/// <summary>
	/// Speed of each AnimationState captured at pause time, restored on resume.
	/// </summary>
	private Dictionary<AnimationState, float> m_stateSpeedPairs = new Dictionary<AnimationState, float>();
	/// <summary>
	/// Body position saved by OnMoveSkillUnder or OnMoveSkillUnderCombiLeader and written back by
	/// OnMoveSkillUnderReset; it stays Vector3.zero until one of them runs.
	/// </summary>
	private Vector3 cachePos = Vector3.zero;
	/// <summary>
	/// Last name passed to OnEquipShowOnly; only Start clears it, so a repeated name is skipped.
	/// </summary>
	private string m_only_show_equip = null;
	/// <summary>
	/// While true, IsSetup reports false and every handler gated on it does nothing.
	/// </summary>
	public bool multi_force_stop = false;

	public bool IsAnimationPausing
	{
		get { return m_isAnimationPausing; }
	}
	/// <summary>
	/// True only when multi_force_stop is off and both _ref and its CharaBehavior are assigned.
	/// </summary>
	public bool IsSetup
	{
		get
		{
			if(multi_force_stop == true) {
				return false;
			}
			return _ref != null && _ref._charaBehavior != null;
		}
	}

	void Start()
	{
		m_animation = GetComponent<Animation>();
		m_controller = new AnimationLoopController(m_animation);
		m_stateSpeedPairs.Clear();
		// Without an Animation component the speed map stays empty and the pause and resume
		// methods return at once.
		if (m_animation != null)
		{
			foreach (AnimationState state in m_animation)
			{
				m_stateSpeedPairs.AddSafely(state, state.speed);
			}
		}

		m_only_show_equip = null;
	}

	/// <summary>
	/// The booster handlers pass the index through unchanged to _boosterInfo.
	/// </summary>
	private void OnBoosterPlay(int boosterIndex)
	{
		if (IsSetup == false)
		{
			return;
		}
		_ref._charaBehavior._boosterInfo.PlayBooster(boosterIndex);
	}

	private void OnBoosterStop(int boosterIndex)
	{
		if (IsSetup == false)
		{
			return;
		}
		_ref._charaBehavior._boosterInfo.StopBooster(boosterIndex);
	}

	private void OnBoosterStopAll()
	{
		if (IsSetup == false)
		{
			return;
		}
		_ref._charaBehavior._boosterInfo.StopBoosterAll();
	}

	// アニメーション中にアクションイベントを実行（エフェクト等の音)
	private void ExecActionEvent()
	{
		if (IsSetup == false)
		{
			return;
		}

		_ref._charaBehavior.ExecActionEvent();
	}

	// アニメーション中にスキルイベントを実行（エフェクト等の再生）
	private void ExecSkillEvent()
	{
		if (IsSetup == false)
		{
			return;
		}

		_ref._charaBehavior.ExecSkillEvent();
	}

	// アニメーション中に必殺技のダメージエフェクトタイミングを実行
	private void ExecSkillDamageEvent(int damageNum)
	{
		if (IsSetup == false)
		{
			return;
		}

		// Only values 0 to 10 are cast to SKILL_DAMAGE_TYPE; -1 or 11, for example, are dropped.
		if (damageNum <= -1 || damageNum >= 11)
		{
			return;
		}

		_ref._charaBehavior.ExecSkillDamageEvent((SKILL_DAMAGE_TYPE)damageNum);
	}

	// アニメーション中にエフェクトイベントを実行（エフェクト等の再生）
	private void ExecEffectEvent()
	{
		if (IsSetup == false)
		{
			return;
		}

		_ref._charaBehavior.ExecEffectEvent();
	}

	// アニメーション中に攻撃エフェクトを実行
	private void ExecAttackEffect(int attackEffectIndex)
	{
		if (IsSetup == false)
		{
			return;
		}

		_ref._charaBehavior.ExecAttackEffect(attackEffectIndex);
	}

	// モーションから必殺技用の基本エフェクトを実行させる
	private void ExecSkillNormalEffect(int effectIndex)
	{
		if (IsSetup == false)
		{
			return;
		}

		_ref._charaBehavior.ExecSkillNormalEffect(effectIndex);
	}

	// モーションから必殺技用の攻撃ヒットエフェクトを実行
	private void ExecSkillAttackEvent(int effectIndex)
	{
		if (IsSetup == false)
		{
			return;
		}

		_ref._charaBehavior.ExecSkillAttackEvent(effectIndex);
	}

	// モーションから必殺技用の開始時エフェクトを実行
	private void ExecSkillStartEvent(int effectIndex)
	{
		if (IsSetup == false)
		{
			return;
		}

		_ref._charaBehavior.ExecSkillStartEvent(effectIndex);
	}

	// モーションから必殺技用の終了時エフェクトを実行
	private void ExecSkillEndEvent(int effectIndex)
	{
		if (IsSetup == false)
		{
			return;
		}

		_ref._charaBehavior.ExecSkillEndEvent(effectIndex);
	}

	// モーションからスキルエフェクトを停止
	private void ExecSkillEffectStop(int effectIndex)
	{
		if (IsSetup == false)
		{
			return;
		}

		_ref._charaBehavior._skillEffectInfo.StopSkillEffect(effectIndex);
	}

	// モーションからスキルエフェクトをすべて停止
	private void ExecSkillEffectStopAll()
	{
		if (IsSetup == false)
		{
			return;
		}

		_ref._charaBehavior._skillEffectInfo.StopSkillEffectAll();
	}

	// 死亡時のキャラ爆発エフェクトを実行
	private void ExecDeadExplosionEvent()
	{
		if (IsSetup == false)
		{
			return;
		}

		_ref._charaBehavior.ExecDeadExplosionEvent();
	}

	// カットインを実行
	private void ExecCutInEvent()
	{
		if (IsSetup == false)
		{
			return;
		}

		// Plain cut-in passes false; ExecCutInEventZoom passes true and also sets a zoom time.
		_ref._charaBehavior.ExecCutInEvent(false);
	}

	// ムービー番号を指定してカットインを実行
	private void ExecCutInContinueEvent(int movie_number)
	{
		if (IsSetup == false)
		{
			return;
		}

		_ref._charaBehavior.ExecCutInEvent(false, movie_number);
	}

	// 最終ムービースキルのフラグをセットする
	private void ExecCutInKilledEvent()
	{
		if (IsSetup == false)
		{
			return;
		}

		// Only sets the flag; nothing is played here.
		_ref._charaBehavior._attackInfo.IsFinalMovieSkill = true;
	}

	// カットインをズームインと共に実行
	private void ExecCutInEventZoom(int frame)
	{
		if (IsSetup == false)
		{
			return;
		}

		// Camera-driven handlers quietly skip when no CameraManager exists.
		if (CameraManager.Get() == null)
		{
			return;
		}

		_ref._charaBehavior.ExecCutInEvent(true);

		// The frame count is turned into seconds at 30 frames per second, so 15 frames gives 0.5
		// seconds.
		CameraManager.Get().SetZoomTime(frame / 30.0f);
	}

	// カメラ振動を実行させる
	// param --- 1:振幅,2:振動回数
	private void ExecShakeCamera(string param)
	{
		if (IsSetup == false)
		{
			return;
		}

		if (CameraManager.Get() == null)
		{
			return;
		}

		// Defaults used when param is empty or unparsable: amplitude 1 and vibration 210 / 30 = 7.
		float amp = 1.0f / 1.0f;
		float vibr = 210.0f / 30.0f;

		if (string.IsNullOrEmpty(param) == false)
		{
			// A param such as "2.5,10" gives amplitude 2.5 and vibration 10; the divide by 1 and
			// multiply by 30 / 30 leave the parsed values unchanged, a field that fails to parse
			// keeps its default, and fields after the second are ignored.
			string[] split_data = param.Split(new [] {","}, System.StringSplitOptions.RemoveEmptyEntries);
			if (split_data != null && split_data.Length > 0)
			{
				float v = 0;
				if (float.TryParse(split_data[0], out v) == true)
				{
					amp = v / 1.0f;
				}
				if (split_data.Length > 1)
				{
					v = 0;
					if (float.TryParse(split_data[1], out v) == true)
					{
						vibr = v * (30.0f / 30);
					}
				}
			}
		}
		CameraManager.Get().SetDynamicShake(amp, vibr);
	}

	// カメラズームを実行
	private void ExecCameraZoom(int frame)
	{
		if (IsSetup == false)
		{
			return;
		}

		if (CameraManager.Get() == null)
		{
			return;
		}

		// Zooms on the character's position at the moment of the event, then sets the zoom
		// duration from the frame count.
		CameraManager.Get().SetZoomChara(_ref._charaBehavior.transform.position, 1f, 2f, 31);
		CameraManager.Get().SetZoomTime(frame / 30.0f);
	}

	// ランブーの弾がヒットしたキャラにズームする
	private void ExecRanbuHitZoom(int frame)
	{
		if (IsSetup == false)
		{
			return;
		}

		if (CameraManager.Get() == null)
		{
			return;
		}

		baseBehavior skillBehavior = _ref._charaBehavior.GetSkillBehavior();
		// Only a bhSkill behavior records the character hit by the ranbu bullet; with any other
		// behavior, or no hit yet, the camera is left alone.
		if (!(skillBehavior is bhSkill))
		{
			return;
		}
		bhSkill skill = skillBehavior as bhSkill;
		if(skill._ranbuBulletHitChara == null)
		{
			return;
		}

		CameraManager.Get().SetZoomTarget(skill._ranbuBulletHitChara.transform, frame / 30.0f, 0.1f);
	}

	// キャラにズームを実行
	private void ExecPlayerZoom(int frame)
	{
		if (IsSetup == false)
		{
			return;
		}

		if (CameraManager.Get() == null)
		{
			return;
		}

		CameraManager.Get().SetZoomTarget(_ref._charaBehavior.transform, frame / 30.0f, 0.1f);
	}

	// ズームをリセットする
	private void ExecResetZoom()
	{
		if (IsSetup == false)
		{
			return;
		}

		if (CameraManager.Get() == null)
		{
			return;
		}

		CameraManager.Get().ResetZoom();
	}

	// 1を受け取った際に初期メッシュ表示に戻し、それ以外では胴体を消去する
	private void OnBodyDisp(int disp)
	{
		if (IsSetup == false)
		{
			return;
		}

		if (_ref._charaBehavior != null)
		{
			// 1 restores the meshes shown at startup; any other value, such as 0 or 2, hides only
			// the "model" mesh.
			if (disp == 1)
			{
				_ref._charaBehavior._meshInfo.ResetStartupMeshes();
			}
			else
			{
				_ref._charaBehavior._meshInfo.SetMeshVisible("model", false);			// モデル
			}
		}
	}

	// アニメ：ループ開始(継続ループ)
	private void OnLoopBeginInfinite()
	{
		if(m_controller == null) {
			return;
		}

		m_controller.LoopBeginInfinite();
	}

	// アニメ：ループ開始（回数指定）
	private void OnLoopBegin(int loopNum)
	{
		// Negative counts are ignored; 0 is passed on to the controller as is.
		if(m_controller == null || loopNum < 0) {
			return;
		}

		m_controller.LoopBegin(loopNum);
	}

	// アニメ：ループ終了（回数指定）
	private void OnLoopEnd()
	{
		if(m_controller == null) {
			return;
		}

		m_controller.LoopEnd();
	}

	// ループを強制的に終了させる
	public void OnForceLoopEnd()
	{
		if (m_controller == null)
		{
			return;
		}

		m_controller.ForceEnd();
	}

	// バリアスキルのエフェクトを再生する
	public void OnObjectActive()
	{
		if (IsSetup == false)
		{
			return;
		}

		if (_ref._charaBehavior._barrierSkillData != null)
		{
			_ref._charaBehavior._barrierSkillData.PlayEffect();
		}
	}

	// 装備品非表示
	private void OnEquipHide(string equipName)
	{
		// Equipment visibility only changes in the states CheckEquipSetState accepts.
		if (CheckEquipSetState() == false)
		{
			return;
		}

		_ref._charaBehavior._meshInfo.SetMeshVisible(equipName, false);
	}

	// 装備品表示
	private void OnEquipShow(string equipName)
	{
		if (CheckEquipSetState() == false)
		{
			return;
		}

		_ref._charaBehavior._meshInfo.SetMeshVisible(equipName, true);
	}

	// 装備品の見せたい部分を指定して表示させ、他を消し飛ばす
	private void OnEquipShowOnly(string equipName)
	{
		if (IsSetup == false)
		{
			return;
		}

		// Characters in the EX appear behavior keep their meshes untouched.
		if (_ref._charaBehavior.IsExAppearBehavior())
		{
			return;
		}

		// Repeating the current name does nothing, so the hide-all and the noCrossFade flag are
		// not applied twice.
		if (equipName == m_only_show_equip)
		{
			return;
		}

		m_only_show_equip = equipName;

		_ref._charaBehavior._meshInfo.HideAllMeshes();
		_ref._charaBehavior._meshInfo.SetMeshVisible(equipName, true);

		// これ以下は切り替え用のフック時にはフラグを立てておかないと、クロスフェードで前モーションの非同期化が起き悪さをする
		_ref._charaBehavior._animInfo.noCrossFade = true;
	}

	// 装備を切り替えるときの状態チェック
	private bool CheckEquipSetState()
	{
		// Returns false when not set up; true before the character is initialized, or while its
		// animation state is Skill, Combi, Attack or Shot; false in any other state.
		if (IsSetup == false)
		{
			return false;
		}

		if (false == _ref._charaBehavior.IsInitialized)
		{
			return true;
		}

		if (_ref._charaBehavior._animInfo.state == eCharaState.Skill)
		{
			return true;
		}
		else if (_ref._charaBehavior._animInfo.state == eCharaState.Combi)
		{
			return true;
		}
		else if (_ref._charaBehavior._animInfo.state == eCharaState.Attack || _ref._charaBehavior._animInfo.state == eCharaState.Shot)
		{
			return true;
		}

		return false;
	}

	// スキル用に装備品を切り替える
	private void OnSwitchEquipmentForSkill()
	{
		if (IsSetup == false)
		{
			return;
		}

		_ref._charaBehavior._meshInfo.SwitchEquipmentForSkill();
	}

	// 通常表示用に装備品を戻す
	private void OnSwitchEquipmentForNormal()
	{
		if (IsSetup == false)
		{
			return;
		}

		_ref._charaBehavior._meshInfo.SwitchEquipmentForNormal();
	}

	// モデルのカラー変更
	private void OnModelColorChange()
	{
		if (IsSetup == false)
		{
			return;
		}

		_ref._charaBehavior._meshInfo.ModelColorChange();
	}

	// モデルのカラー変更リセット
	private void OnModelColorReset()
	{
		if (IsSetup == false)
		{
			return;
		}

		_ref._charaBehavior._meshInfo.ModelColorReset();
	}

	//　モデルの透明度変更
	private void OnChangeModelAlpha(int a)
	{
		if (IsSetup == false)
		{
			return;
		}

		_ref._charaBehavior._charaMat.SetModelColor(a);
	}

	//　モデルの透明度変更リセット
	private void OnResetChangedModelAlpha()
	{
		if (IsSetup == false)
		{
			return;
		}

		_ref._charaBehavior._charaMat.ResetModelColor();
	}

	// モーションスピードを変更させる
	public void OnChangeMotionSpeed(int ratio)
	{
		if (IsSetup == false)
		{
			return;
		}

		_ref._charaBehavior.OnChangeMotionSpeed(ratio);
	}

	// モーションスピードを変更させる。0の場合は100として扱う
	public void ExecChangeMotionSpeed(int ratio)
	{
		if (IsSetup == false)
		{
			return;
		}

		if (ratio == 0)
		{
			ratio = 100;
		}

		_ref._charaBehavior._animInfo.SetAnimationStateSpeed(ratio / 100f);
	}

	// モーション一時停止用
	public void OnAnimationPause()
	{
		if (IsSetup == false)
		{
			return;
		}

		_ref._charaBehavior.OnAnimationPause();
	}

	// モーションを一時停止する
	public void ExecAnimationPause()
	{
		if(m_animation == null) {
			return;
		}

		// 先に再開が要求されていた場合は一時停止をキャンセルする
		if(m_nextPauseCancel) {
			m_nextPauseCancel = false;
		}
		else if(!m_isAnimationPausing) {
			foreach(AnimationState state in m_animation) {
				// Saving here, not only in Start, keeps any speed change made before the pause, so
				// resume brings back that speed.
				m_stateSpeedPairs[state] = state.speed;
				state.speed = 0f;
			}

			m_isAnimationPausing = true;
		}
	}

	// ストップから復帰させる
	public void OnAnimationResume()
	{
		if(m_animation == null) {
			return;
		}

		// 一時停止中なら動かす
		if(m_isAnimationPausing) {
			foreach(AnimationState state in m_animation) {
				// States missing from the map resume at speed 1.
				state.speed = m_stateSpeedPairs.GetSafely(state, 1f);
			}

			if(_ref != null && _ref._charaBehavior != null) {
				// Guarded separately because this method does not check IsSetup.
				_ref._charaBehavior._animInfo.beforeStopSpeed = 1f;
			}
			m_isAnimationPausing = false;
		}
		else {
			// A resume with no pause active is remembered so a pause and resume that arrive out of
			// order cancel out.
			m_nextPauseCancel = true;
		}
	}

	// 取得したBGを生成,変更する
	private void OnChangeSpBg(int bgId)
	{
		if (_ref == null || _ref._charaBehavior == null)
		{
			return;
		}

		_ref._charaBehavior.OnChangeSpBg(bgId);
	}

	// 個別BGから元のBGに戻す
	public void OnChangeBackBg()
	{
		if (_ref == null || _ref._charaBehavior == null)
		{
			return;
		}

		_ref._charaBehavior.OnChangeBackBg();
	}

	// 元のBGに戻す処理のみ
	public void OnChangeBackBgOnly()
	{
		if (_ref == null || _ref._charaBehavior == null)
		{
			return;
		}

		_ref._charaBehavior.OnChangeBackBgOnly();
	}

	// アニメーションイベントタイムライン内のContinueイベントで実行される
	public void OnBattleContinueMovieStart()
	{
		// ムービー再生判定
		var isExec = CutinManager.checkPlayOmegaskillMovie(_ref._charaBehavior._battleParamInfo, false);

		// The movie check runs before either branch and expects _ref and its CharaBehavior to be
		// assigned. In PVP the character is stopped through OnBattlePause(1); otherwise the
		// overkilled target is stopped and the character's effects are paused directly.
		if(BattleDataManager.battle.rule.isPVP)
		{
			OnBattlePause(1);

			if(isExec)
			{
				PVPInterfaceManager.Inst.ContinueMovieStart();
			}
		}
		else
		{
			InterfaceManager.Get().ExecOverKilledSkillStopChara(_ref._charaBehavior);

			// スキルストップ流用部分停止
			EffectParamManager.PauseEffects(false, true, _ref._charaBehavior);

			if(isExec)
			{
				InterfaceManager.Get().ContinueMovieStart();
			}
		}
	}

	// アニメーションイベントタイムライン内のPause/Resumeイベントで実行される
	public void OnBattlePause(int flag)
	{
		// flag 1 stops the character and pauses its effects; any other value, such as the 0 from
		// SkillFinishEventReset, sets characters moving again. Nothing happens without an
		// InterfaceManager, PVP included.
		if(InterfaceManager.Get() != null)
		{
			if(flag == 1)
			{
				if(BattleDataManager.battle.rule.isPVP)
				{
					PVPBattleManager.Inst.ExecSkillStopChara(_ref._charaBehavior);
				}
				else
				{
					InterfaceManager.Get().ExecSkillStopChara(_ref._charaBehavior);
				}

				// スキルストップ流用部分停止
				EffectParamManager.PauseEffects(false, true, _ref._charaBehavior);
			}
			else
			{
				if(BattleDataManager.battle.rule.isPVP)
				{
					PVPBattleManager.Inst.ExecMoveSkillStopedChara(_ref._charaBehavior);
				}
				else
				{
					// オーバーキル攻撃の場合は対象キャラもまとめて動かす
					if (_ref._charaBehavior._attackInfo.IsOverKilledAttack)
					{
						// The list starts with this character; RefarenceOverKillTarget adds the
						// overkill targets through the ref parameter so all of them are moved
						// together.
						List<CharaBehavior> initJumpCharas = new List<CharaBehavior>();
						initJumpCharas.AddSafely(_ref._charaBehavior);
						_ref._charaBehavior._attackInfo.RefarenceOverKillTarget(ref initJumpCharas);
						InterfaceManager.Get().MoveTargetCharacters(initJumpCharas);
					}
					else
					{
						InterfaceManager.Get().MoveCharacters(_ref._charaBehavior);
					}
				}
			}
		}
	}

	// 個別BG回転開始
	private void OnStartRotaionSpBg(int rot)
	{
		if (_ref == null || _ref._charaBehavior == null)
		{
			return;
		}

		SpStageManager.StartRoation(rot);
	}

	// 個別BG回転状態化
	private void OnSetRotaionSpBg(int rot)
	{
		if (_ref == null || _ref._charaBehavior == null)
		{
			return;
		}

		if (_ref == null || _ref._charaBehavior == null)
		{
			return;
		}

		_ref._charaBehavior.OnChangeSpRot(rot);
	}

	// 必殺スキル中座標調整
	private void OnMoveSkillCenter()
	{
		if (_ref == null || _ref._charaBehavior == null || _ref._charaBehavior._battleParamInfo == null)
		{
			return;
		}

		// Every branch below moves this body transform, not the character's root.
		Transform	trans		= _ref._charaBehavior._bodyTransform;

		// Only skill ids 5 and 17 are adjusted; any other skill leaves the position as is.
		if (_ref._charaBehavior._battleParamInfo.skill.id == 5)
		{
			if(BattleDataManager.battle.rule.isPVP)
			{
				var targetChara = _ref._charaBehavior.pvpCharaAction.MotionEvent.Target;
				if(targetChara == null)
				{
					return;
				}

				// The world-space gap to the target is subtracted from the local position: self at
				// x 4 and target at x 1 shifts local x back by 3.
				Vector3 localTargetPos = _ref._charaBehavior._bodyTransform.position - targetChara._bodyTransform.position;
				Vector3 nowPos = trans.localPosition;
				nowPos -= localTargetPos;
				trans.localPosition = nowPos;

				// スキルストップ時オフセット中の地面移動でズレる現象抑止
				_ref._charaBehavior._isUpdateGaugePosition = false;
			}
			else
			{
				// Facing LEFT gives -1, any other direction 1, so a ground skill length of 2 moves
				// a left-facing body by -2 in x.
				float dir = (_ref._charaBehavior._moveInfo.directionType == eDirectionType.LEFT) ? -1.0f : 1.0f;

				float addValue = 0;
				if (_ref._charaBehavior._battleParamInfo != null)
				{
					addValue = _ref._charaBehavior._battleParamInfo.GetGroundSkillLength() * dir;
				}

				// ズザ～！分延ばして調整
				Vector3 pos = trans.localPosition;
				pos.x += addValue;
				trans.localPosition = pos;
			}
		}
		else if (_ref._charaBehavior._battleParamInfo.skill.id == 17)	// ランブー
		{
			if(BattleDataManager.battle.rule.isPVP)
			{
				var targetChara = _ref._charaBehavior.pvpCharaAction.MotionEvent.Target;
				if(targetChara == null)
				{
					return;
				}

				Vector3 localTargetPos = _ref._charaBehavior._bodyTransform.position - targetChara._bodyTransform.position;
				Vector3 nowPos = trans.localPosition;
				nowPos -= localTargetPos;
				trans.localPosition = nowPos;

				// スキルストップ時オフセット中の地面移動でズレる現象抑止
				_ref._charaBehavior._isUpdateGaugePosition = false;
			}
			else
			{
				baseBehavior skillBehavior = _ref._charaBehavior.GetSkillBehavior();
				if (!(skillBehavior is bhSkill))
				{
					return;
				}
				bhSkill skill = skillBehavior as bhSkill;
				if(skill._ranbuBulletHitChara == null)
				{
					return;
				}

				// Same shift as the PVP branch, but toward the character the ranbu bullet hit.
				Vector3 localTargetPos = _ref._charaBehavior._bodyTransform.position - skill._ranbuBulletHitChara._bodyTransform.position;
				Vector3 nowPos = trans.localPosition;
				nowPos -= localTargetPos;
				trans.localPosition = nowPos;
			}
		}
	}

	// スキルストップ用に後ろに下げておく
	private void OnMoveSkillUnder(int xPos)
	{
		// Expects _ref and its CharaBehavior to be assigned. The position is cached before moving
		// so OnMoveSkillUnderReset can put it back.
		cachePos = _ref._charaBehavior._bodyTransform.position;

		if(BattleDataManager.battle.rule.isPVP)
		{
			// 移動スピード早くなるので一瞬でスキルストップ座標に移動させる
			if(_ref._charaBehavior._charaParamInfo.IsPlayerChara)
			{
				Vector3 offsetPos = GroundManager.GetPos(3, 1, false);
				_ref._charaBehavior._bodyTransform.position = offsetPos;
			}
			else
			{
				Vector3 offsetPos = GroundManager.GetPos(1, 1, false);
				_ref._charaBehavior._bodyTransform.position = offsetPos;
			}
		}
		else
		{
			Vector3 offsetPos = GroundManager.GetPos(xPos, 1, false);
			_ref._charaBehavior._bodyTransform.position = offsetPos;
		}
	}

	// 合体スキル時にリーダーの座標へ移動させる
	private void OnMoveSkillUnderCombiLeader()
	{
		// Outside a starting combination skill nothing is cached or moved; with an empty list the
		// position is cached but the body stays put.
		if (_ref._charaBehavior._battleParamInfo.IsStartCombiSkill)
		{
			cachePos = _ref._charaBehavior._bodyTransform.position;

			if (Battle.CharaManager.CombiSkillCharaList.Count > 0)
			{
				_ref._charaBehavior._bodyTransform.position = Battle.CharaManager.CombiSkillCharaList[0]._bodyTransform.position;
			}
		}
	}

	// 下げていた座標を戻す
	private void OnMoveSkillUnderReset()
	{
		// Restores the latest cached position; if no move was cached yet this is Vector3.zero.
		_ref._charaBehavior._bodyTransform.position = this.cachePos;
	}

	// エディット画面以外でポジションを戻すとき用
	public void OnMoveSkillOffsetBack()
	{
		if (_ref == null || _ref._charaBehavior == null)
		{
			return;
		}

		// Resets the local offset from GroundManager and turns gauge tracking back on after the
		// skill-center moves.
		_ref._charaBehavior._bodyTransform.localPosition = GroundManager.GetOffsetChara();
		_ref._charaBehavior._isUpdateGaugePosition = true;
	}

	// 個別BG用のスキル中のみのマテリアル変更
	public void OnChangeSelfMat(string colorName)
	{
		if (_ref == null || _ref._charaBehavior == null)
		{
			return;
		}

		SpStageManager.ChangeSelfMat(_ref._charaBehavior, colorName);
	}

	// 必殺でバトルスピードが変わるので
	public void OnChangeGameSpeed(int ratio)
	{
		if (BattleManager.Get() == null)
		{
			return;
		}

		// ratio is a percentage as in ExecChangeMotionSpeed: 0 means 100, and 50 gives a slow
		// ratio of 0.5.
		if (ratio == 0)
		{
			ratio = 100;
		}

		if(BattleDataManager.battle.rule.isPVP)
		{
			PVPBattleManager.Inst.GameSpeedSlowRatio = ratio / 100.0f;

			// 一時停止中は処理しない
			if (PVPBattleManager.Inst.GamePause == false)
			{
				Time.timeScale = PVPBattleManager.Inst.GameSpeed;
			}
		}
		else
		{
			BattleManager.Get().GameSpeedSlowRatio = ratio / 100.0f;

			// 一時停止中は処理しない
			if (BattleManager.Get().IsGamePause == false)
			{
				Time.timeScale = BattleManager.Get().GameSpeed;
			}
		}
	}

	// ステージスクロールのスピードを変更
	public void OnChangeBgScrollRatio(int ratio)
	{
		// No zero mapping here: 0 sets the scroll ratio to 0, and 150 gives 1.5.
		SpStageManager.ScrollRatio = ratio / 100.0f;
	}

	// 表示領域切り替え
	public void OnSetSelfActive(int flag)
	{
		if (_ref == null || _ref._charaBehavior == null)
		{
			return;
		}

		// Only 1 selects true; every other value selects false.
		_ref._charaBehavior._meshInfo.ChangeRendererLayer(flag == 1 ? true : false);
	}

	// 必殺終了時の各種リセット処理
	public void SkillFinishEventReset()
	{
		// The resets go through the character's _charaMotionEvent reference, while the loop
		// controller and pause flags cleared below are this component's own. Order: offsets back,
		// characters moving again, game speed, stage, motion speed, pause state, render layer,
		// then markers and shadows.
		if (IsSetup == false)
		{
			return;
		}

		// 座標を戻す
		_ref._charaBehavior._charaMotionEvent.OnMoveSkillOffsetBack();

		// 必殺の中断を解除する
		_ref._charaBehavior._charaMotionEvent.OnBattlePause(0);

		// ゲームスピードリセット
		_ref._charaBehavior._charaMotionEvent.OnChangeGameSpeed(0);

		// ステージのリセット
		if (GroundManager.Get() != null)
		{
			GroundManager.Get().ResetImmidiate();
		}

		// モーションスピードリセット
		_ref._charaBehavior._charaMotionEvent.ExecChangeMotionSpeed(100);

		//　モーション一時停止状態リセット
		m_controller.Reset();
		// Clearing both flags means the next pause request pauses again and the next resume is
		// treated as arriving before a pause.
		m_isAnimationPausing = false;
		m_nextPauseCancel = false;

		_ref._charaBehavior._charaMotionEvent.OnSetSelfActive(1);

		// ターゲットマーカー等を表示する
		SetMakerShadowActive(true);
	}

	// マーカーと影の表示を切り替える
	public void SetMakerShadowActive(bool isActive)
	{
		if (IsSetup == false)
		{
			return;
		}

		// Marker, drag target field, shadows of alive active characters and enemy signs all follow
		// the same isActive flag.
		_ref._charaBehavior.SetMakerActive(isActive);

		if (InterfaceManager.Get() != null && InterfaceManager.Get()._dragMarker != null)
		{
			InterfaceManager.Get()._dragMarker.SetTargetFieldActive(isActive);
		}

		// 生存中キャラの影の表示を切り替える
		CharaManager.Search(TagChara.All, TagMove.Chara, TagStatus.AliveActive).ReadonlyForEach(chr => 
		{
			chr._shadow.gameObject.SetActive(isActive);
		});

		if (EnemyManager.Get() != null)
		{
			if (isActive == true)
			{
				EnemyManager.Get().DispEnemySign();
			}
			else
			{
				EnemyManager.Get().HideEnemySign();
			}
		}
	}

	// スキル開始時のリセット処理
	public void SkillStartEventReset()
	{
		// アニメーションコントローラーのリセット
		m_controller.Reset();
		m_isAnimationPausing = false;
		m_nextPauseCancel = false;
	}

	// モーションからボイスを再生する
	public void PlayMotionVoice(int voiceIndex)
	{
		if (IsSetup == false)
		{
			return;
		}

		if (_ref._charaBehavior._battleParamInfo == null || _ref._charaBehavior._battleParamInfo.skill == null)
		{
			return;
		}

		// 必殺ムービー再生時はボイスを鳴らさない
		if (CutinManager.checkPlayOmegaskillMovie(_ref._charaBehavior._battleParamInfo, false))
		{
			return;
		}

		// ボイス名の指定がなければ抜ける
		if (_ref._charaBehavior._battleParamInfo.skill.voice_name.IsNullOrEmpty())
		{
			return;
		}

		// voice_name "atk" with voiceIndex 2 gives "atk_2".
		string playVoiceName = string.Format("{0}_{1}",_ref._charaBehavior._battleParamInfo.skill.voice_name,voiceIndex.ToString());

		// パイロットのボイスを再生を試み成功したらreturn、失敗したらユニットで再生を試みる
		if(!VoiceManager.PlayPilotVoice(_ref._charaBehavior._battleParamInfo.skill.voice_id, playVoiceName))
		{
			VoiceManager.PlayUnitVoice(_ref._charaBehavior._battleParamInfo.skill.voice_id, playVoiceName);
		}
	}

	// 指定した以外のアニメーションを停止する
	private void ForcedStopOtherAnimation(string name)
	{
		// Every state whose name differs from name is stopped; a name matching no state stops them
		// all.
		foreach (AnimationState state in m_animation)
		{
			if (state.name != name)
			{
				m_animation.Stop(state.name);
			}
		}
	}

	// モデルの表示をOFFにする
	private void HideModel()
	{
		// Looks for a direct child named "model" only; if none exists nothing is hidden.
		Transform modelTraform = this.transform.Find("model");
		if (modelTraform != null)
		{
			modelTraform.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Serializable wrapper so the CharaBehavior link is saved with this component.
	/// </summary>
	[System.Serializable]
	private class Reference
	{
		public CharaBehavior _charaBehavior;
	}
}
