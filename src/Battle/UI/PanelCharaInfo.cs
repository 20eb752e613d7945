namespace Battle.UI
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using System;
	using BattleData;
	using Battle.Sound;

	/// <summary>
	/// Panel chara info.
	/// </summary>
	public class PanelCharaInfo : MonoBehaviour
	{
		[SerializeField]
		private UISprite _skillCostSprite;
		[SerializeField]
		private UILabel _skillCostCountText;
		[SerializeField]
		private UILabel _skillName;
		[SerializeField]
		private UIButtonColor _rangeButton;
		[SerializeField]
		private UIButton _skillButton;
		[SerializeField]
		private UISprite _skillButtonDisable;
		[SerializeField]
		private UISprite _skillInfoBase;
		[SerializeField]
		private UILabel _skillInfoText;
		[SerializeField]
		private UIEventListener _pvpAtkButton;
		[SerializeField]
		private UISprite _skillBan;
		[SerializeField] private GameObject _omegaSkillButton;
		[SerializeField] private GameObject _omegaSkillButtonDisabled;
		[SerializeField] private GameObject _combiSkillButton;
		[SerializeField] private GameObject _combiSkillButtonDisabled;
		private BoxCollider _rangeButtonCollider;
		private BoxCollider _skillButtonCollider;
		private BoxCollider _pvpAtkButtonCollider;
		private bool checkCurrentCharaState = false;
		private InterfaceManager _interfaceManager;
		private OmegaSkillBtn omega_skill_btn;
		private CombiSkillBtn combi_skill_btn;
		private UILabel[] omega_color_chg;
		private SkillParam prev_skill_param;

		/// <summary>
		/// Gets a value indicating whether this instance is skill button collider enable.
		/// </summary>
		/// <value><c>true</c> if this instance is skill button collider enable; otherwise, <c>false</c>.</value>
		private bool IsSkillButtonColliderEnable {
			get {
				return _skillButtonCollider.enabled;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is range button collider enable.
		/// </summary>
		/// <value><c>true</c> if this instance is range button collider enable; otherwise, <c>false</c>.</value>
		private bool IsRangeButtonColliderEnable {
			get {
				return _rangeButtonCollider.enabled;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is PV PA tk button collider enable.
		/// </summary>
		/// <value><c>true</c> if this instance is PV PA tk button collider enable; otherwise, <c>false</c>.</value>
		private bool IsPVPAtkButtonColliderEnable {
			get {
				return _pvpAtkButtonCollider.enabled;
			}
		}

		/// <summary>
		/// Raises the chara selection change event.
		/// </summary>
		/// <param name="previous">Previous.</param>
		/// <param name="current">Current.</param>
		private void OnCharaSelectionChange(CharaBehavior previous, CharaBehavior current) {
			// Skill name and cost labels are tinted white unless the selected chara's current
			// skill is its omega skill, then yellow; the loop at the end applies the tint on both
			// branches.
			Color skill_name_color = Color.white;
			if (current == null) {
				_skillName.text = string.Empty;
				_skillCostCountText.gameObject.SetActive (false);
				_skillCostSprite.gameObject.SetActive (false);
				_skillInfoBase.gameObject.SetActive (false);
				_skillBan.gameObject.SetActive (false);
				SetRangeButtonEnable (false);
				SetSkillButtonEnable (false);
			} 
			else {
				// The range button is only re-enabled while a battle wave is active; outside
				// battle the flag stays false and the button stays disabled.
				if (checkCurrentCharaState) {
					SetRangeButtonEnable (true);
				}
				// Either widget being set lets this block run, but it writes through both, so both
				// must be assigned in the inspector.
				if ( _skillCostCountText != null || _skillCostSprite != null ) {
					SkillParam skill_param = current._battleParamInfo.skill;
					_skillName.text = skill_param.name;
					_skillInfoText.text = skill_param.detail;
					int cost_count = 0;
					// With no cost array, or an empty one, mana stays -1 and the count shows 0;
					// the sprite lookup then decides whether the cost widgets are shown.
					int mana = -1;
					if(skill_param.cost != null) cost_count = skill_param.cost.Length;
					if(cost_count > 0) mana = skill_param.cost[0];
					_skillCostCountText.text = cost_count.ToString();
					string mana_name = BattleDataUtil.GetManaSpriteName(mana, true);
					if (mana_name != string.Empty) {
						_skillCostSprite.spriteName = mana_name;
						_skillCostCountText.gameObject.SetActive (true);
						_skillCostSprite.gameObject.SetActive (true);
					} else {
						_skillCostCountText.gameObject.SetActive (false);
						_skillCostSprite.gameObject.SetActive (false);
					}
					// Reference comparison: yellow only when the active skill is the same object
					// as skill_omega, not merely an equal one.
					if(skill_param == current._battleParamInfo.skill_omega) {
						skill_name_color = Color.yellow;
					}
				}
				// Runs right away so buttons and mana highlights match the new chara without
				// waiting for the next Update.
				CheckCurrentCharaState ();

				_skillButtonDisable.gameObject.SetActive (current._battleParamInfo.IsGuest);
			}

			// omega_color_chg is built in Awake, so this handler must not fire before Awake has
			// run.
			foreach(var uilabel in omega_color_chg) {
				uilabel.color = skill_name_color;
			}
		}

		/// <summary>
		/// Update disp skill info.
		/// </summary>
		private void UpdateDispSkillInfo() {
			if (CharaManager.Current == null) return;

			SkillParam skill_param = CharaManager.Current._battleParamInfo.skill;
			// Skips the label and sprite refresh while the current skill object is unchanged; a
			// new chara or a skill swap both bypass this.
			if (prev_skill_param == skill_param) return;

			_skillName.text = skill_param.name;
			_skillInfoText.text = skill_param.detail;

			// Unlike the selection handler, this indexes cost[0] without a length check, so the
			// current skill must have at least one cost entry here.
			string mana_name = BattleDataUtil.GetManaSpriteName(skill_param.cost[0], true);
			if (mana_name != string.Empty) {
				_skillCostSprite.spriteName = mana_name;
			}

			prev_skill_param = skill_param;
		}

		/// <summary>
		/// Raises the wave mode change event.
		/// </summary>
		/// <param name="current">Current.</param>
		private void OnWaveModeChange(WaveMode current) {
			if (current.IsBattle ()) {
				checkCurrentCharaState = true;
				SetRangeButtonEnable (true);
			} else {
				// Leaving battle clears the polling flag first, so Update stops calling
				// CheckCurrentCharaState after this.
				checkCurrentCharaState = false;
				SetSkillButtonEnable (false);
				SetRangeButtonEnable (false);
				PlayerManager player_manager = PlayerManager.Get ();
				player_manager.ClearActiveState ();
			}
		}

		/// <summary>
		/// Raises the press show range button event.
		/// </summary>
		/// <param name="go">Go.</param>
		/// <param name="state">If set to <c>true</c> state.</param>
		private void OnPressShowRangeButton(GameObject go, bool state) {
			// When the collider is off, a press only hides the info base; the range preview is not
			// toggled, so a release from an earlier press will not reach DisplaySkillRange either.
			if (IsRangeButtonColliderEnable) {
				_skillInfoBase.gameObject.SetActive (state);
				_interfaceManager.DisplaySkillRange (state);
			} else {
				_skillInfoBase.gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// Raises the click skill button event.
		/// </summary>
		private void OnClickSkillButton(GameObject go) {
			if (!IsSkillButtonColliderEnable) {
				return;
			}
			// The same button runs the combination skill while that animation is active, otherwise
			// the special skill.
			if( combi_skill_btn.IsEnabled ) {
				_interfaceManager.OnClickExecCombiSkill();
			} else {
				_interfaceManager.OnClickExecSpSkill();
			}
		}

		/// <summary>
		/// Raises the click P v PA tk button event.
		/// </summary>
		/// <param name="go">Go.</param>
		private void OnClickPVPAtkButton(GameObject go) {
			if (!IsPVPAtkButtonColliderEnable) {
				return;
			}

			_interfaceManager.OnClickExecAtk ();
		}

		/// <summary>
		/// Awake this instance.
		/// </summary>
		private void Awake() {
			EnemyManager.OnWaveModeChange += OnWaveModeChange;
			CharaManager.OnCharaSelectionChange += OnCharaSelectionChange;

			_skillName.text = string.Empty;
			_interfaceManager = InterfaceManager.Get ();
			_rangeButton.GetComponent<UIEventListener> ().onPress += OnPressShowRangeButton;
			_rangeButtonCollider = _rangeButton.GetComponent<BoxCollider> ();
			_skillButton.GetComponent<UIEventListener> ().onClick += OnClickSkillButton;
			_skillButtonCollider = _skillButton.GetComponent<BoxCollider> ();
			_pvpAtkButtonCollider = _pvpAtkButton.GetComponent<BoxCollider> ();
			SetRangeButtonEnable (false);
			SetSkillButtonEnable (false);
			// The PvP attack handler is assigned with = rather than +=, replacing any onClick
			// already on that listener.
			if (BattleDataManager.battle.rule.isPVP) {
				SetPVPAtkButtonEnable (true);
				_pvpAtkButton.onClick = OnClickPVPAtkButton;
			} else {
				SetPVPAtkButtonEnable (false);
			}
			// Child 0 of the cost label must carry a UILabel; these three labels are the ones
			// recoloured for omega skills.
			omega_color_chg = new[] {
				_skillCostCountText,
				_skillCostCountText.transform.GetChild(0).GetComponent<UILabel>(),
				_skillName,
			};
			// Created after the Set*Enable calls above, so those calls see null button wrappers;
			// SetOmegaSkillButtonEnable skips the null wrappers and returns early.
			omega_skill_btn = new OmegaSkillBtn(_omegaSkillButton);
			combi_skill_btn = new CombiSkillBtn(_combiSkillButton);
		}

		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		private void OnDestroy() {
			EnemyManager.OnWaveModeChange -= OnWaveModeChange;
			CharaManager.OnCharaSelectionChange -= OnCharaSelectionChange;
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update() {
			// The C key mirrors holding the range button, going through the same collider check.
			if( Input.GetKeyDown(KeyCode.C) ) {
				OnPressShowRangeButton( null, true );
			} else if( Input.GetKeyUp(KeyCode.C) ) {
				OnPressShowRangeButton( null, false );
			}
				
			// Runs every frame even outside battle, so skill text follows skill changes at any
			// time.
			UpdateDispSkillInfo();

			if (!checkCurrentCharaState) {
				return;
			}
			CheckCurrentCharaState ();
		}

		/// <summary>
		/// Checks the state of the current chara.
		/// </summary>
		private void CheckCurrentCharaState() {
			if (CharaManager.IsCharaSelected) {
				PlayerManager player_manager = PlayerManager.Get ();

				// Highlights the mana stock for the current chara's cost before the button state
				// below is decided.
				player_manager.ManaActivate (CharaManager.CurrentManaCost,CharaManager.CurrentManaMaxCost);
				if (CharaManager.Current._charaParamInfo.CanExecSkill 
					&& !CharaManager.Current._battleParamInfo.IsStartCombiSkill) {
					if (_skillCostCountText != null) {
						_skillCostCountText.text = PlayerManager.Get ().manaStocker.ActiveIndices.Count.ToString();
					}
					SetSkillButtonEnable (true);
				} else {
					if (_skillCostCountText != null) {
						// When the skill cannot run, the count shows the larger of the highlighted
						// mana count and the skill's cost length, e.g. 2 active and cost length 3
						// shows 3.
						int cost = Math.Max (PlayerManager.Get ().manaStocker.ActiveIndices.Count, CharaManager.Current._battleParamInfo.skill.cost.Length);
						_skillCostCountText.text = cost.ToString();
					}
					SetSkillButtonEnable (false);
				}
				_skillBan.gameObject.SetActive (CharaManager.Current._charaStatus._skillBanTime > 0f ? true : false);
			} else {
				PlayerManager.Get ().ClearActiveState ();
				SetSkillButtonEnable (false);
				_skillBan.gameObject.SetActive (false);
			}

			_interfaceManager.UpdatePanel ();
		}

		/// <summary>
		/// Sets the range button enable.
		/// </summary>
		/// <param name="enable">If set to <c>true</c> enable.</param>
		private void SetRangeButtonEnable(bool enable) {
			// Enabling also needs a selected chara; otherwise the button is forced to the disabled
			// state.
			if (enable && CharaManager.IsCharaSelected) {
				_rangeButtonCollider.enabled = true;
				_rangeButton.SetState (UIButtonColor.State.Normal, false);
			} else {
				_rangeButtonCollider.enabled = false;
				_rangeButton.SetState (UIButtonColor.State.Disabled, true);
			}
		}

		/// <summary>
		/// Sets the skill button enable.
		/// </summary>
		/// <param name="enable">If set to <c>true</c> enable.</param>
		private void SetSkillButtonEnable(bool enable) {
			// Every toggle of the skill button also updates the omega or combination button for
			// the current chara.
			_skillButtonCollider.enabled = enable;
			_skillButton.gameObject.SetActive( enable );
			SetExtraSkillButtonEnable(enable);
		}

		/// <summary>
		/// Sets the PV PA tk button enable.
		/// </summary>
		/// <param name="enable">If set to <c>true</c> enable.</param>
		private void SetPVPAtkButtonEnable(bool enable) {
			_pvpAtkButtonCollider.enabled = enable;
			_pvpAtkButton.gameObject.SetActive (enable);
		}

		/// <summary>
		/// Sets the omega skill button enable.
		/// </summary>
		/// <param name="enable">If set to <c>true</c> enable.</param>
		private void SetOmegaSkillButtonEnable(bool enable) {
			// Showing the omega button always tears down the combination button first, including
			// its pending appear coroutine, so the two never run together.
			if (combi_skill_btn != null) combi_skill_btn.Stop ();
			StopCoroutine ("EnebleCombiSkillButton");
			if (_combiSkillButtonDisabled.activeSelf) {
				_combiSkillButtonDisabled.SetActive (false);
			}
			if (omega_skill_btn == null) return;

			CharaBehavior chara = CharaManager.Current;
			if (chara == null || chara._battleParamInfo == null) return;

			bool is_omega = chara._battleParamInfo.IsOmegaSkill;
			// Same chara without an omega skill: the button was already cleared on an earlier
			// call.
			if (chara == omega_skill_btn.chara && !is_omega) return;

			if (!is_omega) {
				omega_skill_btn.Stop ();
				StopCoroutine ("EnebleOmegaSkillButton");
				if (_omegaSkillButtonDisabled.activeSelf) {
					_omegaSkillButtonDisabled.SetActive (false);
				}
			} else if (omega_skill_btn.IsEnabled != enable) {
				if (enable) {
					if (_omegaSkillButtonDisabled.activeSelf) {
						omega_skill_btn.Loop ();
						_omegaSkillButtonDisabled.SetActive (false);
					} else {
						StartCoroutine ("EnebleOmegaSkillButton");
					}
				} else if (PlayerManager.Get ().HasEnoughMana (chara._battleParamInfo.skill.cost)) {
					omega_skill_btn.Stop ();
					_omegaSkillButtonDisabled.SetActive (true);
				} else {
					StopCoroutine ("EnebleOmegaSkillButton");
					StartCoroutine ("DisableOmegaSkillButton");
				}
			}
			// Remembered so the next call and the appear coroutine can tell whether the selected
			// chara changed.
			omega_skill_btn.chara = chara;
		}

		/// <summary>
		/// Shows the omega skill button with its appear animation.
		/// </summary>
		private IEnumerator EnebleOmegaSkillButton() {
			if (omega_skill_btn.IsEnabled) yield break;

			// The appear animation and sound play only if the chara is still the one the button
			// was armed for; otherwise it jumps to the loop.
			if (CharaManager.Current == omega_skill_btn.chara) {
				omega_skill_btn.Start ();
				SeManager.PlaySE (SEBattleDef.NOTIFY_SKILL, false);
				yield return new WaitWhile (() => omega_skill_btn.IsPlaying ());
			}
			omega_skill_btn.Loop ();
		}

		/// <summary>
		/// Hides the omega skill button after its launch animation.
		/// </summary>
		private IEnumerator DisableOmegaSkillButton() {
			if (!omega_skill_btn.IsEnabled) yield break;

			omega_skill_btn.Exec ();
			yield return new WaitWhile (() => omega_skill_btn.IsPlaying ());
			omega_skill_btn.Stop ();
		}

		/// <summary>
		/// Sets the extra skill button enable.
		/// </summary>
		/// <param name="enable">If set to <c>true</c> enable.</param>
		private void SetExtraSkillButtonEnable(bool enable) {
			CharaBehavior chara = CharaManager.Current;
			if (chara == null || chara._battleParamInfo == null) return;

			bool is_combi = chara._battleParamInfo.IsCombiSkill;
			if (is_combi) {
				SetCombiSkillButtonEnable (enable, is_combi);
			} else {
				SetOmegaSkillButtonEnable (enable);
			}

			// On enable, or during a combination skill, the cost sprite is left alone; otherwise
			// it reverts to the normal skill's first cost entry.
			if (enable || chara._battleParamInfo.IsStartCombiSkill) return;

			string mana_name = BattleDataUtil.GetManaSpriteName(chara._battleParamInfo.skill_normal.cost[0], true);
			if (mana_name != string.Empty) {
				_skillCostSprite.spriteName = mana_name;
			}
		}

		/// <summary>
		/// Sets the combi skill button enable.
		/// </summary>
		/// <param name="enable">If set to <c>true</c> enable.</param>
		/// <param name="is_combi">If set to <c>true</c> the current chara has a combi skill.</param>
		private void SetCombiSkillButtonEnable(bool enable, bool is_combi) {
			if (combi_skill_btn == null) return;

			CharaBehavior chara = CharaManager.Current;
			if (chara == null || chara._battleParamInfo == null) return;

			// Mirror of the omega path: the omega button and its coroutine are cleared before the
			// combination button is handled.
			omega_skill_btn.Stop ();
			StopCoroutine ("EnebleOmegaSkillButton");
			if (_omegaSkillButtonDisabled.activeSelf) {
				_omegaSkillButtonDisabled.SetActive (false);
			}

			if (chara == combi_skill_btn.chara && !is_combi) return;

			if (!is_combi) {
				combi_skill_btn.Stop ();
				StopCoroutine ("EnebleCombiSkillButton");
				if (_combiSkillButtonDisabled.activeSelf) {
					_combiSkillButtonDisabled.SetActive (false);
				}
				SetOmegaSkillButtonEnable (enable);
			} else if (combi_skill_btn.IsEnabled != enable) {
				if (enable) {
					if (_combiSkillButtonDisabled.activeSelf) {
						combi_skill_btn.Loop ();
						_combiSkillButtonDisabled.SetActive (false);
					} else {
						StartCoroutine ("EnebleCombiSkillButton");
					}
				} else if (PlayerManager.Get ().HasEnoughMana (chara._battleParamInfo.skill.cost)) {
					combi_skill_btn.Stop ();
					_combiSkillButtonDisabled.SetActive (true);
				} else {
					StopCoroutine ("EnebleCombiSkillButton");
					StartCoroutine ("DisableCombiSkillButton");
				}
			}
			combi_skill_btn.chara = chara;
		}

		/// <summary>
		/// Shows the combi skill button with its appear animation.
		/// </summary>
		private IEnumerator EnebleCombiSkillButton() {
			if (combi_skill_btn.IsEnabled) yield break;

			combi_skill_btn.Start ();
			SeManager.PlaySE (SEBattleDef.NOTIFY_XOMEGA, false);
			// Waits first for the emerge clip to report playing, then for it to finish, so a clip
			// that starts a frame late is not taken as already over.
			yield return new WaitWhile (() => !combi_skill_btn.IsPlaying ());
			yield return new WaitWhile (() => combi_skill_btn.IsPlaying ());
			// Forces the button sprite to rebuild before looping; the child named
			// btn_use_omegaskill_cross must exist.
			combi_skill_btn.Redraw ();
			combi_skill_btn.Loop ();
		}

		/// <summary>
		/// Hides the combi skill button after its launch animation.
		/// </summary>
		private IEnumerator DisableCombiSkillButton() {
			if (!combi_skill_btn.IsEnabled) yield break;

			combi_skill_btn.Exec ();
			yield return new WaitWhile (() => combi_skill_btn.IsPlaying ());
			combi_skill_btn.Stop ();
		}

		/// <summary>
		/// Omega skill button animation control.
		/// </summary>
		public class OmegaSkillBtn {
			private Animation anim;
			private GameObject obj;
			private bool enabled;
			public CharaBehavior chara;
			private string[] anim_tbl = {
				"omega_skill_btn_emerge",
				"omega_skill_btn_loop",
				"omega_skill_btn_launch",
			};

			private enum AnimID {
				START,
				LOOP,
				EXEC,
			}

			public OmegaSkillBtn(GameObject go) {
				obj = go;
				anim = go.GetComponent<Animation> ();
			}

			public bool IsEnabled {
				get {
					return enabled;
				}
			}

			private void Enable(AnimID id) {
				enabled = true;
				obj.SetActive (true);
				Play (id);
			}

			public void Start() {
				Enable (AnimID.START);
			}

			public void Loop() {
				Enable (AnimID.LOOP);
			}

			public void Stop() {
				enabled = false;
				obj.SetActive (false);
			}

			/// <summary>
			/// Exec clears enabled but keeps the object active so the launch clip is visible;
			/// callers Stop once it ends.
			/// </summary>
			public void Exec() {
				enabled = false;
				Play (AnimID.EXEC);
			}

			private void Play(AnimID id) {
				anim.Play (anim_tbl[(int)id]);
			}

			public bool IsPlaying() {
				return anim.isPlaying;
			}
		}

		/// <summary>
		/// Combi skill button animation control.
		/// </summary>
		public class CombiSkillBtn {
			private Animation anim;
			private GameObject obj;
			private bool enabled;
			public CharaBehavior chara;
			private string[] anim_tbl = {
				"omega_skill_cross_btn_emerge",
				"omega_skill_cross_btn_loop",
				"omega_skill_cross_btn_launch",
			};

			public enum AnimID {
				START,
				LOOP,
				EXEC,
			}

			public CombiSkillBtn(GameObject go) {
				obj = go;
				anim = go.GetComponent<Animation> ();
			}

			public bool IsEnabled {
				get {
					return enabled;
				}
			}

			private void Enable(AnimID id) {
				enabled = true;
				obj.SetActive (true);
				Play (id);
			}

			/// <summary>
			/// Activates without choosing a clip, unlike Start and Loop.
			/// </summary>
			public void Enable() {
				enabled = true;
				obj.SetActive (true);
			}

			public void Start() {
				Enable (AnimID.START);
			}

			public void Loop() {
				Enable (AnimID.LOOP);
			}

			public void Stop() {
				enabled = false;
				obj.SetActive (false);
			}

			public void Exec() {
				enabled = false;
				Play (AnimID.EXEC);
			}

			public void Play(AnimID id) {
				anim.Play (anim_tbl[(int)id]);
			}

			public bool IsPlaying() {
				return anim.isPlaying;
			}

			/// <summary>
			/// Toggling the object off and on after MarkAsChanged makes NGUI redraw the sprite.
			/// </summary>
			public void Redraw() {
				obj.transform.Find ("btn_use_omegaskill_cross").GetComponent<UISprite> ().MarkAsChanged ();
				obj.SetActive (false);
				obj.SetActive (true);
			}
		}
	}
}
