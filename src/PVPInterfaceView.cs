/*
 * Runs the battle screen's on-screen controls and readouts. It draws the attack/skill button, the
 * mind button, both mana gauges, the guardian gauge, the turn timer, the enemy mind panel, the
 * skill info panel, the mission counter and the battleship controls, and passes presses on to
 * callbacks and to PVPBattleManager. Nested serializable classes hold the Inspector-wired widgets
 * for each panel, and the outer MonoBehaviour sets them up in Awake and Start, then exposes thin
 * public methods that battle code calls. Game speed and auto mode live in instance fields and are
 * also persisted under keys picked in Awake from the battle's vs_type. A pause raised by the app
 * going to background waits until all cut-ins stop, and Update then finishes it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Battle;
using Battle.Sound;
using Tutorial;
using Heaven;

public class PVPInterfaceView : MonoBehaviour
{
	/// <summary>
	/// Sets the maximum mana count on both gauges in Start. It also caps the retry loop in
	/// AtkButtonInfo.OnClick.
	/// </summary>
	private const int PVP_MAX_MANA_GUAGE = 10;
	private const string SavePVPHitHintKey = "pvp_hit_hint_key";
	private const string PVP_INTERFACE_GAME_SPEED = "pvp_interface_game_speed";
	private const string PVP_INTERFACE_GAME_SPEED_SEIHA = "pvp_interface_game_speed_seiha";
	private const string PVP_INTERFACE_GAME_SPEED_MULTI = "pvp_interface_game_speed_multi";
	private const string PVP_INTERFACE_GAME_SPEED_GUILD = "pvp_interface_game_speed_guild";
	private const string PVP_INTERFACE_GAME_SPEED_QUEST = "pvp_interface_game_speed_quest";
	private const string PVP_INTERFACE_AUTO_MODE = "pvp_interface_auto_mode";
	private const string PVP_INTERFACE_AUTO_MODE_SEIHA = "pvp_interface_auto_mode_seiha";
	private const string PVP_INTERFACE_AUTO_MODE_MULTI = "pvp_interface_auto_mode_multi";
	private const string PVP_INTERFACE_AUTO_MODE_GUILD = "pvp_interface_auto_mode_guild";
	private const string PVP_INTERFACE_AUTO_MODE_QUEST = "pvp_interface_auto_mode_quest";
	/// <summary>
	/// Both enums are saved as their int values (SLOW=0, NORMAL=1, FAST=2; OFF=0, ON=1), so
	/// reordering them changes what stored settings mean.
	/// </summary>
	public enum GameSpeedType { SLOW, NORMAL, FAST }
	public enum AutoMode { OFF, ON }
	private GameSpeedType currentGameSpeed = GameSpeedType.NORMAL;
	/// <summary>
	/// This cache is overwritten on every get, so the stored value always wins over it.
	/// </summary>
	private static GameSpeedType gameSpeed;
	/// <summary>
	/// gameSpeedKey is assigned only in Awake, so this property reads and writes the right slot
	/// only after an instance has woken. The getter reloads from local storage on each call and
	/// defaults to NORMAL when nothing is stored.
	/// </summary>
	public static GameSpeedType GameSpeed
    {
		get
        {
			gameSpeed = (GameSpeedType)SystemFunction.LoadLocalInt(gameSpeedKey, (int)GameSpeedType.NORMAL);
			return gameSpeed;
        }
		set
        {
			gameSpeed = value;
			SystemFunction.SaveLocalInt(gameSpeedKey, (int)gameSpeed);
        }
    }

	private static AutoMode gameAutoMode;
	/// <summary>
	/// Works the same way as GameSpeed, using gameAutoModeKey, and defaults to OFF.
	/// </summary>
	public static AutoMode GameAutoMode
	{
		get
		{
			gameAutoMode = (AutoMode)SystemFunction.LoadLocalInt(gameAutoModeKey, (int)AutoMode.OFF);
			return gameAutoMode;
		}
		set
		{
			gameAutoMode = value;
			SystemFunction.SaveLocalInt(gameAutoModeKey, (int)gameAutoMode);
		}
	}

	public Action onClickAtk;
	/// <summary>
	/// Both keys are static, so every instance shares the key chosen by the most recent Awake.
	/// </summary>
	private static string gameAutoModeKey;
	private static string gameSpeedKey;

	[Serializable]
	public class AtkButtonInfo
	{
		/// <summary>
		/// The int value of each of the first six members is also an index into btnTex, so btnTex
		/// needs at least six entries in that order.
		/// </summary>
		public enum ButtonType
		{
			NORMAL,
			SKILL,
			NO_SKILL,
			MASK,
			NORMAL_OMEGA,
			SKILL_OMEGA,
			COMBI_NORMAL,
			COMBI_SKILL,
			COMBI_CROSS,
		}

		private enum BtnToggleRoutesType
		{
			NORMAL,
			OMEGA,
			COMBI,
			NONE,
		}

		[Serializable]
		public class CrossOmegaBtnMngr
		{
			public UISprite[] tex;
			public UISprite skillTex;
			public enum State
			{
				ACTIVE_ATK,
				ACTIVE_SKILL,
				ACTIVE_COMBI,
			}
			/// <summary>
			/// Hides every state sprite, then shows only the sprite for state_ and sets its two
			/// overlay children from the omega and cross flags.
			/// </summary>
			public void ActiveTex(State state_, bool isSkill_, bool isOmega_, bool isCross_)
			{
				for (int i = 0; i < tex.Length; i++)
					tex[i].gameObject.SetActive(false);
				skillTex.gameObject.SetActive(isSkill_);
				tex[(int)state_].gameObject.SetActive(true);
				tex[(int)state_].transform.Find("btn_use_omegaskill").gameObject.SetActive(isOmega_);
				tex[(int)state_].transform.Find("btn_use_cross_omegaskill").gameObject.SetActive(isCross_);
			}
			/// <summary>
			/// Shows the plain attack sprite with both overlays hidden, for a character that has no
			/// skill available.
			/// </summary>
			public void NoSkillTex()
			{
				for (int i = 0; i < tex.Length; i++)
					tex[i].gameObject.SetActive(false);
				skillTex.gameObject.SetActive(false);
				tex[(int)State.ACTIVE_ATK].gameObject.SetActive(true);
				tex[(int)State.ACTIVE_ATK].transform.Find("btn_use_omegaskill").gameObject.SetActive(false);
				tex[(int)State.ACTIVE_ATK].transform.Find("btn_use_cross_omegaskill").gameObject.SetActive(false);
			}
			public void Clear()
			{
				for (int i = 0; i < tex.Length; i++)
					tex[i].gameObject.SetActive(false);
				skillTex.gameObject.SetActive(false);
			}
		}

		public CrossOmegaBtnMngr crossOmegaBtn;
		public UISprite[] btnTex;
		public UIEventListener aktButton;
		public UIEventListener infoBtn;
		public GameObject skillLockObj;
		public UISprite coreSprite;
		public UILabel coreNum;
		public GameObject skillHint;
		public GameObject infoObj;
		/// <summary>
		/// The owner's handler for a requested switch. The sprite changes only when it returns
		/// true.
		/// </summary>
		private Func<ButtonType, bool> onClickButton;
		private ButtonType currentType;
		/// <summary>
		/// Built lazily in AllClear from coreNum and its first child's UILabel, and recolored in
		/// Setup. AllClear must therefore run before Setup, which Awake ensures.
		/// </summary>
		private UILabel[] omega_color_chg;
		/// <summary>
		/// Each route is a cycle of button types. A press moves to the next entry and wraps to the
		/// first after the last. The key order here must follow BtnToggleRoutesType, because
		/// OnClick finds a route by counting keys.
		/// </summary>
		private readonly Dictionary<BtnToggleRoutesType, List<ButtonType>> btnToggleRoutesDic = new Dictionary<BtnToggleRoutesType, List<ButtonType>>()
		{
			{BtnToggleRoutesType.NORMAL, new List<ButtonType>(){ButtonType.NORMAL, ButtonType.SKILL} },
			{BtnToggleRoutesType.OMEGA, new List<ButtonType>(){ButtonType.NORMAL_OMEGA, ButtonType.SKILL_OMEGA} },
			{BtnToggleRoutesType.COMBI, new List<ButtonType>(){ButtonType.COMBI_NORMAL, ButtonType.COMBI_SKILL, ButtonType.COMBI_CROSS} },
		};

		public ButtonType CurrntType
		{
			get
			{
				return currentType;
			}
		}

		/// <summary>
		/// Enables the info panel and shows the skill lock and core cost. It picks sprites with
		/// character context only for player characters, then colors the core labels red when the
		/// skill wastes cores, yellow for an omega skill, and white otherwise.
		/// </summary>
		public void Setup(CharaBehavior chara, ButtonType btnType, bool skillLock, int manaType, int manaNum, Func<ButtonType, bool> onClickButton)
		{
			infoObj.gameObject.SetActive(true);
			this.onClickButton = onClickButton;

			skillLockObj.SetActive(skillLock);
			coreSprite.spriteName = BattleData.BattleDataUtil.GetManaSpriteName(manaType, true);
			coreNum.text = manaNum.ToString();

			// chara is dereferenced here, before the null check further down.
			if (chara._charaParamInfo.IsPlayerChara)
            {
				ChangeButtonSprite(btnType, chara);
			}
			else
            {
				ChangeButtonSprite(btnType, null);
            }

			aktButton.onClick = OnClick;


			if (null != chara)
			{
				Color clCore = chara.pvpCharaAction.Param.AddSkillParam.WasteOfCore() ? Color.red : (chara._battleParamInfo.IsOmegaSkill ? Color.yellow : Color.white);
				for (int ind = 0; ind < omega_color_chg.Length; ind++)
				{
					omega_color_chg[ind].color = clCore;
				}
			}
			
		}

		public void ChangeSkillCoreInfo(int manaType_, int manaNum_ )
        {
			coreSprite.spriteName = BattleData.BattleDataUtil.GetManaSpriteName(manaType_, true);
			coreNum.text = manaNum_.ToString();
        }

		/// <summary>
		/// Resets the button to MASK and detaches the click handler so the button does nothing
		/// until the next Setup.
		/// </summary>
		public void AllClear()
		{
			ChangeButtonSprite(ButtonType.MASK);
			infoObj.gameObject.SetActive(false);
			aktButton.onClick = null;
			skillLockObj.SetActive(false);
			if (omega_color_chg == null)
			{
				omega_color_chg = new UILabel[2];
				omega_color_chg[0] = coreNum;
				omega_color_chg[1] = coreNum.transform.GetChild(0).GetComponent<UILabel>();
			}
		}

		/// <summary>
		/// btnTex[5] is the SKILL_OMEGA sprite, and the message is sent only while that type is
		/// showing.
		/// </summary>
		public void ExecOmegaSkill()
        {
			if(currentType == ButtonType.SKILL_OMEGA)
            {
				btnTex[5].gameObject.SendMessage("OnFinish");
			}
        }

		/// <summary>
		/// Works out the next type on the current route and asks onClickButton to accept it. The
		/// sprite changes only when the handler returns true.
		/// </summary>
		private void OnClick(GameObject btnObj)
		{
			if (!PVPWaveManager.Inst.IsBattleMode)
			{
				return;
			}

			// 攻撃発動前の艦隊攻撃の受け付けは必要ないので弾いてしまう.
			// ただし、戦艦が指示してきたので、フィルタスルー.
			if (PVPPlayerBattleShipAttackManager.IsExec() || PVPPlayerBattleShipAttackManager.IsAttackActionReserve())
			{
				return;
			}

			// A character with no skill has nothing to toggle to.
			if (currentType == ButtonType.NO_SKILL)
				return;

			ButtonType nextType = ButtonType.SKILL;
			BtnToggleRoutesType routeType = BtnToggleRoutesType.NORMAL;
			// routeType is advanced once for each key passed before a match. With three keys and
			// no match it lands on NONE, for example for MASK or NO_SKILL.
			foreach (var key in btnToggleRoutesDic.Keys)
            {
				if (btnToggleRoutesDic[key].Contains(currentType)) break;
				routeType++;
            }

			if (routeType == BtnToggleRoutesType.NONE)
            {
				return;
            }

			bool doComplete = false;
			int whileCounter = 0;
			// Walking from a copy lets the COMBI route skip entries that cannot be used, while
			// currentType stays unchanged for the final comparison.
			var chkCurrentType = currentType;

            // Example: from COMBI_NORMAL with no normal skill ready, the next type is COMBI_SKILL
            // and is rejected. From COMBI_SKILL with no combo ready, COMBI_CROSS is rejected. From
            // COMBI_CROSS, the last entry, it wraps to COMBI_NORMAL. That equals currentType, so
            // the method returns without a change.
            do
            {
				for (int i = 0; i < btnToggleRoutesDic[routeType].Count; i++)
				{
					if (chkCurrentType == btnToggleRoutesDic[routeType][i])
					{
						// The last entry always completes by wrapping to the first, so every walk
						// stops within the length of one route.
						if (i == btnToggleRoutesDic[routeType].Count - 1)
						{
							nextType = btnToggleRoutesDic[routeType][0];
							doComplete = true;
							break;
						}
						else
						{
							nextType = btnToggleRoutesDic[routeType][i + 1];
							// タイプがコンビの場合は仲間技、Ωがないと選択できないように
							if (routeType == BtnToggleRoutesType.COMBI)
							{
								var chara = Battle.CharaManager.Current;
								
								if (nextType == ButtonType.COMBI_SKILL && chara._charaParamInfo.CanExecSkillNormal)
                                {
									doComplete = true;
									break;
								}
								else if (nextType == ButtonType.COMBI_CROSS && chara._battleParamInfo.IsExecCombiSkill())
                                {
									doComplete = true;
									break;
								}
							}
							else
                            {
								doComplete = true;
                            }
							break;
						}
					}
				}
				chkCurrentType = nextType;
				whileCounter++;
				// A guard against an endless walk. After ten passes the loop is forced to stop and
				// the last candidate is kept.
				if (whileCounter > PVP_MAX_MANA_GUAGE)
                {
					doComplete = true;
					UnityEngine.Debug.LogError("while error");
				}
            }while (!doComplete);
			
			if (currentType == nextType)
				return;

			if (null != onClickButton && onClickButton.Invoke(nextType))
			{
				ChangeButtonSprite(nextType, CharaManager.Current);
			}
		}

		/// <summary>
		/// Hides every sprite first so that only the new type's sprites end up shown. The omega
		/// types show the base sprite plus an omega overlay at their own index.
		/// </summary>
		private void ChangeButtonSprite(ButtonType btnType, CharaBehavior chara_= null)
		{
			for (int i = 0; i < btnTex.Length; i++)
				btnTex[i].gameObject.SetActive(false);

			crossOmegaBtn.Clear();
			bool isNormalSkill = false;
			bool isOmegaSkill = false;
			bool isExecCross = false;

			// Skill flags are read only for player characters. Otherwise they stay false and the
			// combo overlays stay hidden.
			if(chara_ && chara_._charaParamInfo.IsPlayerChara)
            {
				isNormalSkill = chara_._charaParamInfo.CanExecSkillNormal;
				isOmegaSkill = chara_._charaParamInfo.CanExecSkillOmega;
				isExecCross = chara_._battleParamInfo.IsExecCombiSkill();
            }
			
			switch (btnType)
			{
				case ButtonType.NORMAL:
					btnTex[(int)ButtonType.NORMAL].gameObject.SetActive(true);
					break;
				case ButtonType.SKILL:
					btnTex[(int)ButtonType.SKILL].gameObject.SetActive(true);
					break;
				case ButtonType.NO_SKILL:
					btnTex[(int)ButtonType.NO_SKILL].gameObject.SetActive(true);
					break;
				case ButtonType.MASK:
					btnTex[(int)ButtonType.MASK].gameObject.SetActive(true);
					break;
				case ButtonType.NORMAL_OMEGA:
					btnTex[(int)ButtonType.NORMAL].gameObject.SetActive(true);
					btnTex[(int)(ButtonType.NORMAL_OMEGA)].gameObject.SetActive(true);
					break;
				case ButtonType.SKILL_OMEGA:
					btnTex[(int)ButtonType.SKILL].gameObject.SetActive(true);
					btnTex[(int)(ButtonType.SKILL_OMEGA)].gameObject.SetActive(true);
					break;
				case ButtonType.COMBI_NORMAL:
					crossOmegaBtn.ActiveTex(CrossOmegaBtnMngr.State.ACTIVE_ATK, isNormalSkill, isOmegaSkill, isExecCross);
					break;
				case ButtonType.COMBI_SKILL:
					crossOmegaBtn.ActiveTex(CrossOmegaBtnMngr.State.ACTIVE_SKILL, isNormalSkill, isOmegaSkill, isExecCross);
					break;
				case ButtonType.COMBI_CROSS:
					// The cross notification sound plays on every redraw into COMBI_CROSS,
					// including when the type has not changed.
					SeManager.PlaySE(SEBattleDef.NOTIFY_XOMEGA, false);
					crossOmegaBtn.ActiveTex(CrossOmegaBtnMngr.State.ACTIVE_COMBI, isNormalSkill, isOmegaSkill, isExecCross);
					break;
			}

			// Sounds and cost updates happen only on a real change of type.
			if (btnType != currentType)
            {
				// The skill notice plays on entering an omega type from anything except the other
				// omega type. Toggling NORMAL_OMEGA to SKILL_OMEGA stays silent.
				if (btnType == ButtonType.NORMAL_OMEGA && currentType != ButtonType.SKILL_OMEGA 
					|| btnType == ButtonType.SKILL_OMEGA && currentType != ButtonType.NORMAL_OMEGA)
                {
					SeManager.PlaySE(SEBattleDef.NOTIFY_SKILL, false);
				}

				if (null != chara_)
                {
					int skillCostID_ = 0;
					int skillCostNum_ = 0;
					switch (btnType)
                    {
						case ButtonType.COMBI_NORMAL:
						case ButtonType.COMBI_SKILL:
							if (isOmegaSkill == false)
							{
								// The first cost entry supplies the core sprite and the array
								// length supplies the count. Example: a cost of {3,3} shows core
								// type 3 with the number 2.
								skillCostID_ = chara_._battleParamInfo.skill_normal.cost[0];
								skillCostNum_ = chara_._battleParamInfo.skill_normal.cost.Length;
							}
							else
							{
								skillCostID_ = chara_._battleParamInfo.skill_omega.cost[0];
								skillCostNum_ = chara_._battleParamInfo.skill_omega.cost.Length;
							}
							ChangeSkillCoreInfo(skillCostID_, skillCostNum_);
							break;
						case ButtonType.COMBI_CROSS:
							skillCostID_ = chara_._battleParamInfo.skill_combi.cost[0];
							skillCostNum_ = chara_._battleParamInfo.skill_combi.cost.Length;
							ChangeSkillCoreInfo(skillCostID_, skillCostNum_);
							break;
					}
				}
            }


			// Updated last so the comparisons above see the previous type.
			currentType = btnType;
		}
	}

	[Serializable]
	public class MindButtonInfo
	{
		public enum ButtonType
		{
			OFF,
			ON,
			MASK,
		}

		public UIEventListener mindButton;
		public UIEventListener infoBtn;
		public GameObject mindLockObj;
		public UITexture pilotTex;
		public Animation pilotTexAnim;
		public UILabel coolTime;
		public UISprite[] btnTex;
		public GameObject mindHint;
		public GameObject infoObj;
		private Func<ButtonType, bool> onClickButton;
		private ButtonType currentType;
		private int coolTimeValue;
		/// <summary>
		/// -1 never equals a real pilot ID, so the first Setup after AllClear always loads the
		/// portrait.
		/// </summary>
		private int lastPilotID = -1;
		private string last_custom_pilot_image;

		public void Setup(ButtonType btnType, bool mindLock, int pilotID, int remainingMindTurn, Func<ButtonType, bool> onClickButton, string custom_pilot_image)
		{
			infoObj.gameObject.SetActive(true);
			mindLockObj.gameObject.SetActive(mindLock);
			// The portrait is reloaded only when pilotID changes. Inside that branch, a custom
			// image is loaded only when it differs from the last one loaded.
			if (lastPilotID != pilotID)
			{
				lastPilotID = pilotID;
				if (!String.IsNullOrEmpty(custom_pilot_image))
				{
					if (custom_pilot_image != last_custom_pilot_image){
						last_custom_pilot_image = custom_pilot_image;
						TextureLoader.SetBasename(pilotTex, TextureUtil.Path.PILOT_SS, custom_pilot_image);
					}
				}
				else
				{
					last_custom_pilot_image = String.Empty;
					TextureLoader.SetID(pilotTex, TextureUtil.Path.PILOT_S, pilotID);
				}
				pilotTexAnim.Play();
			}
			currentType = btnType;
			this.onClickButton = onClickButton;
			ChangeButtonSprite(currentType);
			mindButton.onClick = OnClick;
			// Only Setup sets this value. UpdateButtonState reads it and does not count it down.
			coolTimeValue = remainingMindTurn;
			
			// The cooldown number is hidden when the button is usable (ON) and shown otherwise.
			if (currentType == ButtonType.ON)
			{
				coolTime.gameObject.SetActive(false);
			}
			else
			{
				coolTime.gameObject.SetActive(true);
				coolTime.text = coolTimeValue.ToString();
			}
		}

		public void AllClear()
		{
			ChangeButtonSprite(ButtonType.MASK);
			infoObj.gameObject.SetActive(false);
			mindLockObj.gameObject.SetActive(false);
			mindButton.onClick = null;
			pilotTex.mainTexture = null;
			coolTime.text = 0.ToString();
			lastPilotID = -1;
			last_custom_pilot_image = String.Empty;
		}

		/// <summary>
		/// Recomputes the state from coolTimeValue: exactly 0 means ON with the label hidden, and
		/// any other value means OFF with the number shown.
		/// </summary>
		public void UpdateButtonState()
		{
			if (0 == coolTimeValue)
			{
				coolTime.gameObject.SetActive(false);
				currentType = ButtonType.ON;
			}
			else
			{
				coolTime.gameObject.SetActive(true);
				coolTime.text = coolTimeValue.ToString();
				currentType = ButtonType.OFF;
			}
			ChangeButtonSprite(currentType);
		}

		private void OnClick(GameObject btnObj)
		{
			if (!PVPWaveManager.Inst.IsBattleMode)
			{
				return;
			}

			// 攻撃発動前の艦隊攻撃の受け付けは必要ないので弾いてしまう.
			// ただし、戦艦が指示してきたので、フィルタスルー.
			if (PVPPlayerBattleShipAttackManager.IsExec() || PVPPlayerBattleShipAttackManager.IsAttackActionReserve())
			{
				return;
			}

			// An OFF button ignores presses. An accepted press asks for OFF and then redraws from
			// the stored cooldown.
			if (ButtonType.OFF == currentType)
				return;

			if (null != onClickButton && onClickButton.Invoke(ButtonType.OFF))
			{
				UpdateButtonState();
			}
		}

		/// <summary>
		/// The OFF sprite is always on as the base, and the ON and MASK sprites are layered over
		/// it.
		/// </summary>
		private void ChangeButtonSprite(ButtonType btnType)
		{
			btnTex[(int)ButtonType.OFF].gameObject.SetActive(true);
			btnTex[(int)ButtonType.ON].gameObject.SetActive(btnType == ButtonType.ON);
			btnTex[(int)ButtonType.MASK].gameObject.SetActive(btnType == ButtonType.MASK);
		}
	}

	[Serializable]
	public class BattleUserInfo
	{
		public UILabel name;
		public Battle.UI.PanelManaGage manaGuage;
	}

	[Serializable]
	public class GuardianInfo
	{
		public UILabel name;
		public UITexture tex;
		public UITexture pilotTex;
		public UISprite limitBreak;
		public UIProgressBar bar;
		public UIProgressBar warningBar;
		public GameObject[] warning;
		public GameObject guardianObj;
	}

	[Serializable]
	public class EnemyMindInfo
	{
		public GameObject iconObj;
		public UILabel name;
		public UILabel detail;
		public UITexture tex;
		public Animation anim;
		[HideInInspector]
		public IconBaseManager iconBase;

		public void CreateIcon()
		{
			// Needs tex and iconObj wired. Start calls this, so SetEnemyMindInfoUnit and
			// SetEnemyMindInfo need Start to have run.
			iconBase = UIManager.InstantiateObj(iconObj, tex.transform, "pvp_battle_ui", PanelType.Main).GetComponent<IconBaseManager>();
			iconBase.transform.localScale = Vector3.one * 0.7f;
		}
	}

	[Serializable]
	public class SkillInfo
	{
		public UILabel name;
		public UILabel detail;
		public UISprite type;
		public PVPUISkillRangeManager range;
		public Animation anim;

		/// <summary>
		/// Sets the type plate and range for a finisher or a mind skill, fills in the texts, and
		/// plays the panel animation forward. States that are not playing restart at 0, while a
		/// state that is still playing carries on from its current time, which reverses a hide that
		/// is halfway through.
		/// </summary>
		public void ShowInfo(PVPUISkillRangeManager.RangeType skillRanteType, int skillType, string name, string detail, int bit, float animSpeed = 1f, bool omega = false)
		{
			switch (skillRanteType)
			{
				case PVPUISkillRangeManager.RangeType.SKILL_FINISHER:
					type.spriteName = "player_spirit_plate_font2";
					range.SetRange(bit, skillRanteType, PVPContext.isStatusUpSkill(skillType));
					break;
				case PVPUISkillRangeManager.RangeType.SKILL_MIND:
					type.spriteName = "player_spirit_plate_font1";
					// The third argument is false only for skillType 4 and 5.
					range.SetRange(bit, skillRanteType, skillType != 5 && skillType != 4);
					break;
			}
			this.name.text = name;
			this.detail.text = detail;
			this.name.color = omega ? Color.yellow : Color.white;
			foreach (AnimationState state in anim)
			{
				if (!anim.IsPlaying(state.name))
				{
					state.time = 0f;
				}
				state.speed = animSpeed;
			}
			anim.Play();
		}

		/// <summary>
		/// Plays the animation backwards by using a negative speed. With reset, any state that is
		/// not playing jumps to its end first so the full hide plays. Without reset, it reverses
		/// from where it stopped.
		/// </summary>
		public void HideInfo(float animSpeed = 1f, bool reset = true)
		{
			foreach (AnimationState state in anim)
			{
				if (!anim.IsPlaying(state.name) && reset)
				{
					state.time = state.length;
				}
				state.speed = animSpeed * -1;
			}
			anim.Play();
		}
	}

	[Serializable]
	public class TimerInfo
	{
		/// <summary>
		/// obj[0] is the normal timer display and obj[1] the warning display, and both need entries
		/// at indices 0 and 1.
		/// </summary>
		public GameObject[] obj;
		public UISprite[] timer;
		public void Hide()
		{
			obj[0].SetActive(false);
			obj[1].SetActive(false);
		}

		public void SetTimer(float val)
		{
			// Below a quarter, the display switches to the warning object. Example: 0.2 shows
			// obj[1], while 0.25 still shows obj[0]. Both fill sprites get the same value.
			bool isWarning = val < 0.25f;
			obj[0].SetActive(!isWarning);
			obj[1].SetActive(isWarning);
			timer[0].fillAmount = timer[1].fillAmount = val;
		}
	}


	[SerializeField]
	private GameObject systemButtonParent;
	[SerializeField]
	private UIEventListener pauseBtn;
	[SerializeField]
	private UIEventListener changeSpeedBtn;
	[SerializeField]
	private UIEventListener autoBtn;
	[SerializeField]
	private GameObject autoButtonMask;
	[SerializeField]
	private UIEventListener debugBtn;
	[SerializeField]
	private UIEventListener skipTurn;
	[SerializeField]
	private UIEventListener helpBtn;

	// ここから下は情報
	[SerializeField]
	private BattleUserInfo player;
	[SerializeField]
	private BattleUserInfo enemy;

	[SerializeField]
	private AtkButtonInfo btnInfo;
	[SerializeField]
	private MindButtonInfo mindInfo;
	[SerializeField]
	private GuardianInfo guardian;
	[SerializeField]
	private EnemyMindInfo enemyMindInfo;
	[SerializeField]
	private SkillInfo skillInfo;
	[SerializeField]
	private TimerInfo timerInfo;

	[SerializeField]
	private GameObject panelWhiteOut;

	[SerializeField]
	private UILabel playerDebugTxt;
	[SerializeField]
	private UILabel enemyDebugTxt;

	[SerializeField]
	private UILabel waveNum;
	[SerializeField]
	private GameObject waveInfo;

	[SerializeField]
	private Animation ruleInfo;
	[SerializeField]
	private UILabel ruleTxt;

	[SerializeField]
	private UnityEngine.Transform enemyBossLife;

	[SerializeField]
	private UIToggle hitInfoBtn;

	[SerializeField]
	private GameObject m_missionCount;
	[SerializeField]
	private UILabel m_missionCountTitle;
	[SerializeField]
	private UILabel m_missionCountValue;
	[SerializeField]
	private Animation m_missionCountAnim;
	[SerializeField]
	private GameObject SelectTargetInfoText;

	private AutoMode currentAutoType = AutoMode.OFF;
	/// <summary>
	/// Shared by UpdateGuardianGauge and SetTimer so the warning sound plays once per crossing.
	/// ChangeWaveInfo resets it.
	/// </summary>
	private bool showGuardianWarning = false;
	/// <summary>
	/// Set by ShowFadeOut so that a later trip to the background no longer opens the pause dialog.
	/// </summary>
	private bool touchEventOff = false;
	/// <summary>
	/// Set when the app is backgrounded during a cut-in. Update finishes the pause once all cut-ins
	/// stop.
	/// </summary>
	private bool reqPause = false;
	private bool showHitInfo = false;
	private bool showClearRank = false;

	private readonly Dictionary<GameSpeedType, string> GameSpeedButtonDir = new Dictionary<GameSpeedType, string>()
	{
		{ GameSpeedType.FAST, "btn_play3" },
		{ GameSpeedType.NORMAL, "btn_play2" },
		{ GameSpeedType.SLOW, "btn_play" },
	};

	private readonly Dictionary<AutoMode, string> AutoButtonDir = new Dictionary<AutoMode, string>()
	{
		{ AutoMode.ON, "btn_fullauto_on" },
		{ AutoMode.OFF, "btn_fullauto_off" },
	};

	/// <summary>
	/// Stays null when the object has no ShipHangerView, and then every battleship method below
	/// does nothing.
	/// </summary>
	BattleShipActionInterface battleShipActionInterface = null;
    /// <summary>
    /// While true, the speed button is ignored so that a speed forced by ChangeSpeed(speed, true)
    /// cannot be changed by the player.
    /// </summary>
    bool disableSpeedBtn = false;

    public Battle.UI.PanelManaGage PlayerManaGuage
    {
        get
        {
            return player.manaGuage;
        }
    }

    public Battle.UI.PanelManaGage EnemyManaGuage
    {
        get
        {
            return enemy.manaGuage;
        }
    }

	public UnityEngine.Transform EnemyBossLife
	{
		get
		{
			return enemyBossLife;
		}
	}


	public bool ShowHitInfo
	{
		get { return showHitInfo; }
	}

	public AtkButtonInfo.ButtonType CurrentAtkBtnType
	{
		get
		{
			return btnInfo.CurrntType;
		}
	}

	/// <summary>
	/// Resets every panel to its hidden or cleared state and builds omega_color_chg through
	/// btnInfo.AllClear. It then picks the storage keys for this battle mode.
	/// </summary>
	void Awake()
	{
		btnInfo.AllClear();
		mindInfo.AllClear();
		foreach (var warning in guardian.warning)
		{
			warning.SetActive(false);
		}
		debugBtn.gameObject.SetActive(false);
		skipTurn.gameObject.SetActive(false);
		showGuardianWarning = false;
		panelWhiteOut.SetActive(false);
		touchEventOff = false;
		reqPause = false;
		showHitInfo = false;
		timerInfo.Hide();

		var vsType = BattleDataManager.vs_data.vs_type;

		// Example: a MULTI battle reads and writes pvp_interface_auto_mode_multi. Any vs_type not
		// listed shares the plain key.
		gameAutoModeKey = vsType == VsDataManager.VSType.SEIHA_QUEST ? PVP_INTERFACE_AUTO_MODE_SEIHA 
			: vsType == VsDataManager.VSType.MULTI ? PVP_INTERFACE_AUTO_MODE_MULTI 
			: vsType == VsDataManager.VSType.GUILD ? PVP_INTERFACE_AUTO_MODE_GUILD 
			: vsType == VsDataManager.VSType.QUEST ? PVP_INTERFACE_AUTO_MODE_QUEST
			: PVP_INTERFACE_AUTO_MODE;
		gameSpeedKey = vsType == VsDataManager.VSType.SEIHA_QUEST ? PVP_INTERFACE_GAME_SPEED_SEIHA
			: vsType == VsDataManager.VSType.MULTI ? PVP_INTERFACE_GAME_SPEED_MULTI
			: vsType == VsDataManager.VSType.GUILD ? PVP_INTERFACE_GAME_SPEED_GUILD
			: vsType == VsDataManager.VSType.QUEST ? PVP_INTERFACE_GAME_SPEED_QUEST
			: PVP_INTERFACE_GAME_SPEED;

        var shipHangerView = GetComponent<ShipHangerView>();
        if (shipHangerView != null)
        {
            battleShipActionInterface = new BattleShipActionInterface(shipHangerView);
        }
		// The rank pause dialog is offered only when the quest has rank base data.
		showClearRank = DataContext.GetQuestRankBaseData(BattleDataManager.quest_id) != null;
		disableSpeedBtn = false;
        }

	/// <summary>
	/// Wires the buttons, names and gauges, and applies the forced full-auto and tutorial
	/// restrictions.
	/// </summary>
	void Start()
	{
		player.manaGuage.SetMaxManaNum(PVP_MAX_MANA_GUAGE);
		player.name.text = UserInfo.Inst.Name;

		enemy.name.text = BattleDataManager.vs_data.enemyName;
		enemy.manaGuage.SetMaxManaNum(PVP_MAX_MANA_GUAGE);

		pauseBtn.onClick = PauseGame;
		changeSpeedBtn.onClick = ChangeSpeed;
		autoBtn.onClick = ChangeAuto;
		helpBtn.onClick = ShowHelp;

		// Under forced full auto, the auto button keeps its handler but loses its collider, and
		// the mask covers it.
		var isForceFullAuto = BattleDataManager.battle.rule.IsForceFullAuto;
		if (isForceFullAuto)
		{
			autoBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
			SelectTargetInfoText.gameObject.SetActive(false);
		}
		autoButtonMask.SetActive(isForceFullAuto);

		// Holding the info button shows the skill panel at triple animation speed, and releasing
		// it hides the panel.
		btnInfo.infoBtn.onPress = ((GameObject, isPress) =>
		{
			if (isPress)
				ShowCurrentCharaSkillInfo(true, 3);
			else
				HideSkillInfo();
		});
		mindInfo.infoBtn.onPress = ((GameObject, isPress) =>
		{
			if (isPress)
				ShowCurrentCharaSkillInfo(false, 3);
			else
				HideSkillInfo();
		});

		UISprite sp = changeSpeedBtn.GetComponent<UISprite>();
		if (null != sp)
		{
			// currentGameSpeed is still NORMAL at this point. LoadGameSpeed later swaps in the
			// saved sprite.
			sp.spriteName = GameSpeedButtonDir[currentGameSpeed];
		}
		playerDebugTxt.gameObject.SetActive(false);
		enemyDebugTxt.gameObject.SetActive(false);
		waveInfo.SetActive(BattleDataManager.vs_data.vs_type == VsDataManager.VSType.QUEST 
			|| BattleDataManager.vs_data.vs_type == VsDataManager.VSType.SEIHA_QUEST
			|| BattleDataManager.vs_data.vs_type == VsDataManager.VSType.MULTI);
		helpBtn.gameObject.SetActive(BattleDataManager.vs_data.vs_type != VsDataManager.VSType.QUEST
			&& BattleDataManager.vs_data.vs_type != VsDataManager.VSType.MULTI);
		if (TutorialManager.IsTutorial)
		{
			helpBtn.gameObject.SetActive(false);
		}
		ruleInfo.gameObject.SetActive(false);
		PVPWaveManager.Inst.OnWaveChange += ChangeWaveInfo;


		enemyMindInfo.CreateIcon();
		// Stored as a user int, with 1 meaning shown. Any other value reads as hidden.
		showHitInfo = SystemFunction.LoadUserInt(SavePVPHitHintKey, 0) == 1;
		hitInfoBtn.value = showHitInfo;
		EventDelegate.Set(hitInfoBtn.onChange, delegate() {
			showHitInfo = hitInfoBtn.value;
			SystemFunction.SaveUserInt(SavePVPHitHintKey, showHitInfo ? 1 : 0);
		});

		if (TutorialManager.IsTutorial)
		{
			autoBtn.onClick = null;
			autoBtn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Finishes a pause deferred by OnApplicationPause once no cut-in is running. PauseGame still
	/// returns early outside the battle sequence.
	/// </summary>
	void Update()
	{
		if (reqPause && CutinManager.IsAllStopping)
		{
			reqPause = false;
			PauseGame(null);
		}

		if (battleShipActionInterface != null)
        {
			battleShipActionInterface.Update();
		}
	}

	/// <summary>
	/// Marks every child widget changed and flips each one's active flag twice. Each widget ends in
	/// its starting state but goes through enable and disable.
	/// </summary>
	public void RedrawUI()
    {
		UIWidget[] widgets = gameObject.GetComponentsInChildren<UIWidget>();
		for (int i = 0; i < widgets.Length; i++)
        {
			widgets[i].MarkAsChanged();
			widgets[i].gameObject.SetActive(!widgets[i].gameObject.activeSelf);
			widgets[i].gameObject.SetActive(!widgets[i].gameObject.activeSelf);
		}
    }

	/// <summary>
	/// Pauses when the app goes to the background, and only in PVP battles that have not faded out.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (!BattleDataManager.battle.rule.isPVP)
		{
			return;
		}
		if (touchEventOff)
		{
			return;
		}
		if (pauseStatus)
		{
			if (CutinManager.IsAllStopping)
			{
				if (null == TutorialMenuBase.Instance) // チュートリアルメニュー非表示時のみ許容しておく
				{
					PauseGame(null);
				}
			}
			else
			{
				// The pause is deferred during a cut-in, and Update carries it out once all
				// cut-ins stop.
				reqPause = true;
            }
		}
	}

	void ChangeWaveInfo()
	{
		// Waves are shown 1-based. Example: CurrentWave 0 of a 3-wave battle reads "1/3".
		waveNum.text = string.Format("{0}/{1}", PVPWaveManager.Inst.CurrentWave + 1, BattleDataManager.vs_data.waveCount);
		foreach (var warning in guardian.warning)
		{
			warning.SetActive(false);
		}
		showGuardianWarning = false;
	}

	public void SetupAtkBtn(CharaBehavior chara, AtkButtonInfo.ButtonType bType, bool skillLock, int manaType, int manaNum, Func<AtkButtonInfo.ButtonType, bool> onClick)
	{
		btnInfo.Setup(chara, bType, skillLock, manaType, manaNum, onClick);
	}

	public AtkButtonInfo.ButtonType AtkButtonType()
	{
		return btnInfo.CurrntType;
	}

	public void ClearAtkBtn()
	{
		btnInfo.AllClear();
	}

	public void ExecOmegaSkill()
    {
		btnInfo.ExecOmegaSkill();
    }

	public void SetupMindBtn(MindButtonInfo.ButtonType bType, bool mindLock, int pilotID, int remainingMindTurn, Func<MindButtonInfo.ButtonType, bool> onClick, string custom_pilot_image)
	{
		mindInfo.Setup(bType, mindLock, pilotID, remainingMindTurn, onClick, custom_pilot_image);
	}

	public void ClearMindBtn()
	{
		mindInfo.AllClear();
	}

	public void UpdateMindBtnState()
	{
		mindInfo.UpdateButtonState();
	}

	public void DispSystemButton(bool disp)
	{
		systemButtonParent.gameObject.SetActive(disp);
	}

	/// <summary>
	/// Resets both bars to 0, hides the warning bar, and loads the unit icon, plus the pilot face
	/// when pilotID is positive.
	/// </summary>
	public void SetGuardian(int unitID, string name, int pilotID, int breakNum, bool fullRemodeling)
	{
		ShowGuardianObj(true);
		guardian.bar.value = 0;
		guardian.warningBar.value = 0;
		guardian.warningBar.gameObject.SetActive(false);
		TextureLoader.SetID(guardian.tex, TextureUtil.Path.UNIT_ICON, unitID);
		guardian.name.text = name;
		if (pilotID > 0)
		{
			TextureLoader.SetID(guardian.pilotTex, TextureUtil.Path.PILOT_ELEMENT_FACE, pilotID, null, true);
		}
		if (breakNum > 0)
		{
			if (fullRemodeling)
			{
				// The full flag replaces breakNum with 100 as the key into LimitTypeDir, and it
				// takes effect only when breakNum is positive.
				breakNum = 100;
			}
			guardian.limitBreak.spriteName = IconBaseManager.LimitTypeDir[breakNum];
			guardian.limitBreak.gameObject.SetActive(true);
		}
		else
		{
			guardian.limitBreak.gameObject.SetActive(false);
		}
	}

	public void ShowGuardianObj(bool active)
	{
		guardian.guardianObj.SetActive(active);
	}

	/// <summary>
	/// The warning sound plays once when the gauge rises above 0.8. Falling back to 0.8 or below
	/// clears the flag, so a later rise plays it again. Example: 0.7 then 0.85 plays it, 0.9 does
	/// not, 0.6 resets it, and 0.81 plays it again.
	/// </summary>
	public void UpdateGuardianGauge(float value)
	{
		guardian.bar.value = value;
		guardian.warningBar.value = value;
		if (!showGuardianWarning && guardian.bar.value > 0.8f)
		{
			showGuardianWarning = true;
			SeManager.PlaySE(SEBattleDef.BOSS_APPEAR, false);
		}
		else if (guardian.bar.value <= 0.8f)
		{
			showGuardianWarning = false;
		}
		guardian.warningBar.gameObject.SetActive(showGuardianWarning);
		foreach (var warning in guardian.warning)
		{
			warning.SetActive(showGuardianWarning);
		}
	}

	/// <summary>
	/// Shows a pilot portrait, using the custom image when one is given, and hides the unit icon.
	/// </summary>
	public void SetEnemyMindInfo(string mindName, string detail, int pilotID, string pilot_image)
	{
		enemyMindInfo.name.text = mindName;
		enemyMindInfo.detail.text = detail;

		if (String.IsNullOrEmpty(pilot_image))
		{
			TextureLoader.SetID(enemyMindInfo.tex, TextureUtil.Path.PILOT_S, pilotID);
		}
		else
		{
			TextureLoader.SetBasename(enemyMindInfo.tex, TextureUtil.Path.PILOT_SS, pilot_image);
		}
		enemyMindInfo.iconBase.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows a unit icon instead of a portrait and clears the portrait texture so only one of the
	/// two is visible.
	/// </summary>
	public void SetEnemyMindInfoUnit(string mindName, string detail, int unitID, byte limit, bool full)
	{
		enemyMindInfo.name.text = mindName;
		enemyMindInfo.detail.text = detail;
		enemyMindInfo.iconBase.Setup(0, unitID, -1, limit, 0, -1, null, 0, false, full);
		enemyMindInfo.iconBase.gameObject.SetActive(true);
		enemyMindInfo.tex.mainTexture = null;
	}

	public void ShowEnemyMindInfo(bool active)
	{
		enemyMindInfo.anim.gameObject.SetActive(active);
		if (active)
		{
			enemyMindInfo.anim.Play();
		}
	}

	public void ShowCurrentCharaSkillInfo(bool isSkill, float speed = 1)
	{
		var chara = CharaManager.Current;
		if (null == chara)
            return;
		ShowCharaSkillInfo(isSkill, chara, speed);
	}

	/// <summary>
	/// Each show pushes the battleship flag and each hide pops it, so shows and hides must stay
	/// paired to keep the count balanced.
	/// </summary>
	public void HideSkillInfo(bool reset = true)
	{
		skillInfo.HideInfo(1, reset);
		PopHideSetExecBattleShipAttackFlag();
    }

	/// <summary>
	/// Builds the panel from the character's finisher skill or mind. Only the finisher path can
	/// color the name for omega.
	/// </summary>
	public void ShowCharaSkillInfo(bool isSkill, CharaBehavior chara, float speed = 1)
	{
		if (null == chara) return;
		
		string name = string.Empty, detail = string.Empty;
		int bit = 0, type = 0;
		var billOmega = false;
		if (isSkill)
		{
			name = chara._battleParamInfo.skill.name;
			detail = chara._battleParamInfo.skill.detail;
			bit = chara._battleParamInfo.skill.pvpSkillRangeBit;
			type = chara._battleParamInfo.skill.id;
			billOmega = chara._battleParamInfo.IsOmegaSkill;
		}
		else
		{
			name = chara._battleParamInfo.mind.name;
			detail = chara._battleParamInfo.mind.detail;
			type = chara._battleParamInfo.mind.id;
			// Mind IDs 2 and 4 use their own range bits, ID 1 uses a fixed bit value of 2, and all
			// others show no range.
			if (chara._battleParamInfo.mind.id == 2 || chara._battleParamInfo.mind.id == 4)
			{
				bit = chara._battleParamInfo.mind.pvpSkillRangeBit;
			}
			else if (chara._battleParamInfo.mind.id == 1)
			{
				bit = 2;
			}
			else
            {
				bit = 0;
            }
		}
		skillInfo.ShowInfo(isSkill ? PVPUISkillRangeManager.RangeType.SKILL_FINISHER : PVPUISkillRangeManager.RangeType.SKILL_MIND, type, name, detail, bit, speed, billOmega);
		PushHideSetExecBattleShipAttackFlag();
	}

	/// <summary>
	/// Ignored outside the battle sequence or while already paused. Otherwise it pauses, plays the
	/// window sound, and opens one of three dialogs. The close callback of each dialog unpauses.
	/// </summary>
	public void PauseGame(GameObject obj)
	{
		if (!PVPBattleManager.Inst.IsBattleSequence)
		{
			return;
		}
		if (PVPBattleManager.Inst.GamePause)
		{
			return;
		}

		PVPBattleManager.Inst.PauseGame(true);
		SeManager.PlaySE(SECommonDef.WINDOW_OPEN, false);

		if (!TutorialManager.IsTutorial)
        {
			// The rank-aware pause dialog needs both quest rank base data and a rank condition on
			// the battle.
			if (showClearRank && BattleDataManager.HasRankCondition)
            {
				Battle.UI.PanelPauseDialog.Open
				(
					BattleDataManager.quest_id,
					Localization.Get("BATTLE_PAUSE_TITLE"),
					Localization.Get("BATTLE_PAUSE_MESSAGE"),
					Localization.Get("BATTLE_PAUSE_BUTTON_OK"),
					Localization.Get("BATTLE_PAUSE_BUTTON_NO"),
					GiveUpConfirm,
					null,
					delegate()
                    {
						CommonDialog.ClosePeekDialog();
						// The manager is checked for null because the dialog can close after the
						// battle manager is gone.
						if (null != PVPBattleManager.Inst)
						{
							PVPBattleManager.Inst.PauseGame(false);
						}
                    }
				);
			}
			else
			{
				string title = Localization.Get("PVP_BATTLE_PAUSE_TITLE");
				string message = BattleDataManager.vs_data.vs_type == VsDataManager.VSType.GUILD ? Localization.Get("PVP_BATTLE_PAUSE_MESSAGE_GUILD")
					: BattleDataManager.vs_data.vs_type == VsDataManager.VSType.MULTI ? Localization.Get("PVP_BATTLE_PAUSE_MESSAGE_MULTI")
					: BattleDataManager.vs_data.vs_type == VsDataManager.VSType.SEIHA_QUEST ? Localization.Get("BATTLE_PAUSE_MESSAGE")
					: Localization.Get("PVP_BATTLE_PAUSE_MESSAGE");
				string yes = Localization.Get("PVP_BATTLE_PAUSE_OK");
                CommonDialog.ShowYesNoDialog
				(
					title,
					message,
					Localization.Get("PVP_BATTLE_PAUSE_NO"),
					yes,
					GiveUpConfirm,
					null,
					delegate()
					{
						CommonDialog.ClosePeekDialog();
						if (null != PVPBattleManager.Inst)
						{
							PVPBattleManager.Inst.PauseGame(false);
						}
					}
				);
			}
		}
		else
		{
			// In the tutorial, the pause dialog's first callback skips the current tutorial area
			// rather than giving up.
			string yes = Localization.Get("TUTORIAL_PVP_BATTLE_TITLE");
			string message = Localization.Get("TUTORIAL_PVP_BATTLE_MESSAGE");
			string no = Localization.Get("TUTORIAL_PVP_BATTLE_NO");
			CommonDialog.ShowYesNoDialog
			(
				yes,
				message,
				Localization.Get("TUTORIAL_PVP_BATTLE_YES"),
				no,
				delegate()
				{
					TutorialManager.RequestNextAreaSkip();
					TutorialManager.SkipAreaOrder();
					CommonDialog.ClosePeekDialog();
				},
				null,
				delegate()
				{
					CommonDialog.ClosePeekDialog();
					if (null != PVPBattleManager.Inst)
					{
						PVPBattleManager.Inst.PauseGame(false);
					}
				}
			);
		}
	}

    /// <summary>
    /// Asks for a second confirmation, with a message that depends on vs_type. Its second callback
    /// logs the give-up, ends the battle and closes every open dialog.
    /// </summary>
    public void GiveUpConfirm()
	{
		string title = Localization.Get("PVP_BATTLE_GIVE_UP_CONFIRM_TITLE");
		string message = BattleDataManager.vs_data.vs_type == VsDataManager.VSType.QUEST ? Localization.Get("BATTLE_GIVE_UP_MESSAGE_1_VS") : BattleDataManager.vs_data.vs_type == VsDataManager.VSType.GUILD ? Localization.Get("PVP_BATTLE_GIVE_UP_CONFIRM_MESSAGE_GUILD") : BattleDataManager.vs_data.vs_type == VsDataManager.VSType.MULTI ? Localization.Get("PVP_BATTLE_GIVE_UP_CONFIRM_MESSAGE_MULTI") : BattleDataManager.vs_data.vs_type == VsDataManager.VSType.SEIHA_QUEST ? Localization.Get("PVP_BATTLE_GIVE_UP_CONFIRM_MESSAGE_SEIHA") : Localization.Get("PVP_BATTLE_GIVE_UP_CONFIRM_MESSAGE");
		string yes = Localization.Get("PVP_BATTLE_GIVE_UP_CONFIRM_YES");
		CommonDialog.ShowYesNoDialog
		(
			title,
			message,
			Localization.Get("PVP_BATTLE_GIVE_UP_CONFIRM_NO"),
			yes,
			null,
			delegate ()
			{
				ToolLog.SetLogAction((int)ToolLog.ActionLog.PvPBattleGiveUp);
				PVPBattleManager.Inst.GiveUp();
				CommonDialog.CloseAllDialog();
			},
			delegate ()
			{
			}
		);
	}

	/// <summary>
	/// Turns input back on and reapplies the stored speed and auto mode without their sounds.
	/// </summary>
	public void Restart()
	{
		SystemFunction.EnableEvents(this.gameObject);
		PVPBattleManager.Inst.ChangeGameSpeed(currentGameSpeed, false);
		PVPBattleManager.Inst.ChangeAutoMode(currentAutoType == AutoMode.ON, false, true);
	}

	/// <summary>
	/// Blocks all input on this object and shows the white-out panel. touchEventOff also stops
	/// backgrounding from opening the pause dialog.
	/// </summary>
	public void ShowFadeOut()
	{
		touchEventOff = true;
		SystemFunction.DisableEvents(this.gameObject, true);
		panelWhiteOut.SetActive(true);
	}

	public void ChangeWaveRule()
	{
		ruleInfo.gameObject.SetActive(true);
		ruleTxt.text = WinCondition.Instance.GetWinCondName(PVPWaveManager.Inst.CurrentWaveWinCond);
		ruleInfo.Play();
	}

	public void HideWaveRule()
	{
		ruleInfo.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shares the guardian warning flag, which this method only sets. The flag clears through
	/// ChangeWaveInfo or a guardian gauge at or below 0.8.
	/// </summary>
	public void SetTimer(float val)
	{
		timerInfo.SetTimer(val);
		if (!showGuardianWarning && val < 0.25f)
		{
			showGuardianWarning = true;
			SeManager.PlaySE(SEBattleDef.BOSS_APPEAR, false);
		}
		foreach (var warning in guardian.warning)
		{
			warning.SetActive(showGuardianWarning);
		}
	}

	public void ShowMissionCount( bool isActive_ )
    {
		m_missionCount.SetActive(isActive_);
	}
	public void RenewMissionCountTitle(string title_)
	{
		m_missionCountTitle.text = title_;
	}
	public void RenewMissionCountValue(int num_, int max_)
	{
		// Shows the count as "num/max", for example 3 of 5 as "3/5".
		m_missionCountValue.text = "" + num_ + "/" + max_;
	}
	public void ChangeMissionCountAnim(string name_)
	{
		m_missionCountAnim.Play(name_);
	}





	public void ShowBattleShipAttackBtn(bool _isActive)
    {
        if (battleShipActionInterface != null)
        {
			battleShipActionInterface.ShowBattleShipAttackBtn(_isActive);
        }
    }

    public void LoadShowBattleShipAttackIcon(int bid, CharaBehavior _cb)
    {
        if (battleShipActionInterface != null)
        {
			battleShipActionInterface.LoadShowBattleShipAttackIcon(bid, _cb);
        }
    }

    public void BattleShipAttackBtnEnable(bool _enable)
    {
        if (battleShipActionInterface != null)
        {
			battleShipActionInterface.BattleShipAttackBtnEnable(_enable);
        }
    }
	public void LoadShowEnemyBattleShipAttackIcon(int bid)
    {
		// Enemy battleship icons load only for a positive bid.
		if (bid > 0 && battleShipActionInterface != null)
		{
			battleShipActionInterface.LoadEnemyShowBattleShipAttackIcon(bid);
		}
	}
	public void RemainTurnActive(bool active)
    {
		if (battleShipActionInterface != null)
		{
			battleShipActionInterface.WaitTurnActive(active);
		}
	}
	public void SetWaitTurn(int turn)
    {
		if (battleShipActionInterface != null)
		{
			battleShipActionInterface.SetWaitTurn(turn);
		}
	}
	public void EnemyRemainTurnActive(bool active)
	{		
		if (battleShipActionInterface != null)
		{
			battleShipActionInterface.EnemyWaitTurnActive(active);
		}
	}
	public void SetEnemyWaitTurn(int turn)
	{
		if (battleShipActionInterface != null)
		{
			battleShipActionInterface.SetEnemyWaitTurn(turn);
		}
	}
	public void SetActiveBattleShipIcon(bool active)
    {
		if (battleShipActionInterface != null)
		{
			battleShipActionInterface.SetActiveIcon(active);
		}
	}

    /// <summary>
    /// Applies a speed from battle code without touching currentGameSpeed or saving it, so
    /// RestoreSpeed can return to the player's choice. disableBtn locks the speed button until the
    /// next call to this method.
    /// </summary>
    public void ChangeSpeed( GameSpeedType speed, bool disableBtn )
    {
		PVPBattleManager.Inst.ChangeGameSpeed(speed, false);
		disableSpeedBtn = disableBtn;
    }

    public void RestoreSpeed()
    {
        ChangeSpeed(currentGameSpeed, false);
    }

    /// <summary>
    /// Speed button handler that cycles SLOW to NORMAL to FAST and back to SLOW, saves the new
    /// speed, applies it with sound, and marks the speed-mode mission flag.
    /// </summary>
    void ChangeSpeed(GameObject obj)
	{
		if (disableSpeedBtn) { return; }
		if (!PVPBattleManager.Inst.IsBattleSequence)
		{
			return;
		}

		switch (currentGameSpeed)
		{
			case GameSpeedType.SLOW:
				currentGameSpeed = GameSpeedType.NORMAL;
				break;
			case GameSpeedType.NORMAL:
				currentGameSpeed = GameSpeedType.FAST;
				break;
			case GameSpeedType.FAST:
				currentGameSpeed = GameSpeedType.SLOW;
				break;
		}
		SaveGameSpeed();
		ChangeSpeed();

		MissionDataManager.Inst.UsedSpeedMode = 1;
	}

	/// <summary>
	/// Applies currentGameSpeed and swaps the button sprite to match it.
	/// </summary>
	void ChangeSpeed(bool playSe = true)
	{
		PVPBattleManager.Inst.ChangeGameSpeed(currentGameSpeed, playSe);

		UISprite sp = changeSpeedBtn.GetComponent<UISprite>();
		if (null != sp)
		{
			sp.spriteName = GameSpeedButtonDir[currentGameSpeed];
		}
	}

	/// <summary>
	/// Auto button handler that flips between ON and OFF, saves the result and applies it with
	/// sound.
	/// </summary>
	void ChangeAuto(GameObject obj)
	{
		if (!PVPBattleManager.Inst.IsBattleSequence)
		{
			return;
		}

		switch (currentAutoType)
		{
			case AutoMode.ON:
				currentAutoType = AutoMode.OFF;
				break;
			case AutoMode.OFF:
				currentAutoType = AutoMode.ON;
				break;
		}
		SaveGameAutoMode();
		ChangeAuto();
	}

	/// <summary>
	/// The auto-play mission flag is set only when auto turns on, and turning it off does not clear
	/// the flag.
	/// </summary>
	void ChangeAuto(bool playSe = true)
	{
		PVPBattleManager.Inst.ChangeAutoMode(currentAutoType == AutoMode.ON, playSe);

		UISprite sp = autoBtn.GetComponent<UISprite>();
		if (null != sp)
		{
			sp.spriteName = AutoButtonDir[currentAutoType];
		}

		if (currentAutoType == AutoMode.ON)
		{
			MissionDataManager.Inst.UsedAutoPlay = 1;
		}
	}

	void ShowHelp(GameObject obj)
	{
		if (!PVPBattleManager.Inst.IsBattleSequence)
		{
			return;
		}
		
		PVPBattleManager.Inst.PauseGame(true);
		SeManager.PlaySE(SECommonDef.BUTTON_OK, false);

		// Help type 51 is used for SEIHA_QUEST battles and 44 for all others.
		int type = BattleDataManager.vs_data.vs_type == VsDataManager.VSType.SEIHA_QUEST ? 51 : 44;
		HelpWindow.OpenHelpWindow_HelpType(type, delegate ()
		{
			PVPBattleManager.Inst.PauseGame(false);
		});
	}

	/// <summary>
	/// Loads the speed saved for this battle mode and applies it without a sound.
	/// </summary>
	public void LoadGameSpeed()
	{
		currentGameSpeed = GameSpeed;
		ChangeSpeed(false);
	}

	/// <summary>
	/// Forced full auto overrides the saved setting without writing it back, so the player's own
	/// choice survives.
	/// </summary>
	public void LoadGameAutoMode(bool isFullAuto = false)
	{
		currentAutoType = isFullAuto ? AutoMode.ON : GameAutoMode;
		ChangeAuto(false);
	}

	/// <summary>
	/// Both save methods write through the static property setters and so depend on the keys set in
	/// Awake.
	/// </summary>
	void SaveGameSpeed()
	{
		GameSpeed = currentGameSpeed;
	}

	void SaveGameAutoMode()
	{
		GameAutoMode = currentAutoType;
	}

	void PushHideSetExecBattleShipAttackFlag()
	{
        if (battleShipActionInterface != null)
        {
			battleShipActionInterface.PushHideSetExecBattleShipAttackFlag();
		}
	}

	void PopHideSetExecBattleShipAttackFlag()
	{
		if (battleShipActionInterface != null)
		{
			battleShipActionInterface.PopHideSetExecBattleShipAttackFlag();
		}
	}
}
