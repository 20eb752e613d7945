using System;
using System.Collections.Generic;
using Battle;
using UnityEngine;

/// <summary>
/// Drives the player side of a PvP battle, the counterpart of PlayerManager in quest battles: it
/// builds the player's party and battleship from the versus data, runs the party's start
/// abilities, and hands the help attacker's and the battleship attacker's turns over. The
/// player's cores stay with PlayerManager.
/// </summary>
public partial class PVPPlayerManager : MonoBehaviour
{
	private static PVPPlayerManager inst;

	private int idx = 0;

	private bool isStartAddParamDone = false;

	public static PVPPlayerManager Inst
	{
		get { return inst; }
	}

	/// <summary>
	/// The player's battleship, or null.
	/// </summary>
	public CharaBehavior PlayerShip { get; private set; }

	/// <summary>
	/// Seconds the wave waits after the start abilities so their buffs can be shown; 0 when
	/// ExecStartAddParam changed nobody.
	/// </summary>
	public float WaitBuffTime { get; private set; }

	private void Awake()
	{
		// As PVPEnemyManager, the component works only under the PVP rule.
		enabled = BattleDataManager.battle.rule.isPVP;
		if (!enabled)
		{
			return;
		}
		if (null == inst)
		{
			inst = this;
		}
		idx = 0;
		WaitBuffTime = 0f;
	}

	private void OnDestroy()
	{
		if (inst == this)
		{
			inst = null;
		}
		if (PVPPlayerBattleShipAttackManager.Inst != null)
		{
			PVPPlayerBattleShipAttackManager.Inst.Destroy();
		}
		if (PVPHelpAttackManager.Inst != null)
		{
			PVPHelpAttackManager.Inst.Destroy();
		}
	}

	/// <summary>
	/// Builds the player's battleship, the party's units at their formation places, and the help
	/// attacker of a multi battle.
	/// </summary>
	public void GenerateParty()
	{
		GeneratePartyUnits(false);
		GenerateBattleShip();
	}

	/// <summary>
	/// After a continue: the party, removed by PVPBattleManager, comes back with its appearance.
	/// </summary>
	public void Restart()
	{
		GeneratePartyUnits(true);
	}

	private void GeneratePartyUnits(bool isContinue)
	{
		isStartAddParamDone = false;
		VsDataManager vs = BattleDataManager.vs_data;
		SSvUnitParty party = vs.MyParty;
		if (party != null && party.unit != null)
		{
			SSvSupport[] supports = party.sup ?? new SSvSupport[0];
			foreach (SSvUnit unit in party.unit)
			{
				if (unit == null || unit.bid == 0)
				{
					continue;
				}
				BattleParam param = CreateUnitParam(unit, supports, HelperType.None);
				if (param == null)
				{
					continue;
				}
				CharaBehavior cb = CharacterFactory.CreateCharacterFromPrefab(eCharaType.PLAYER, param, idx, VsDataManager.GetPlayerPos(unit.posi), eDirectionType.LEFT);
				idx++;
				PVPBattleManager.Inst.AddCharaBehavior(cb, true);
				cb.SetExBehaviorMode(isContinue ? eBehaviorMode.exAppear : eBehaviorMode.exWait);
				LoadUnitResources(param);
			}
		}

		// The help attacker of a multi battle waits off the field; the turn order gives it the
		// first turn (PVPTurnManager), for one attack (ShowHelpAttacker). Without one the manager
		// is still there, with no unit.
		if (PVPHelpAttackManager.Inst != null)
		{
			PVPHelpAttackManager.Inst.Destroy();
		}
		CharaBehavior helper = null;
		float helperRate = 1f;
		if (vs.MultiAssist != null)
		{
			foreach (SSvMultiBattleAssist assist in vs.MultiAssist)
			{
				if (assist == null || assist.assist_unit == null || assist.assist_unit.bid == 0)
				{
					continue;
				}
				BattleParam param = CreateUnitParam(assist.assist_unit, new SSvSupport[0], HelperType.Friend);
				if (param == null)
				{
					continue;
				}
				helper = CharacterFactory.CreateCharacterFromPrefab(eCharaType.PLAYER, param, idx, VsDataManager.GetPlayerPos(assist.assist_unit.posi), eDirectionType.LEFT, null, false, true);
				idx++;
				PVPBattleManager.Inst.AddCharaBehavior(helper, false);
				LoadUnitResources(param);
				helperRate = assist.assist_rate;
				break;
			}
		}
		new PVPHelpAttackManager(helper, helperRate);
	}

	private void GenerateBattleShip()
	{
		SSvUnitParty party = BattleDataManager.vs_data.MyParty;
		// the player's ship is hidden in every PvP variant (BattleDataManager.IsPlayerShipRule) but
		// as the battleship attacker, which sits outside the units' search (as PVPBattleManager's
		// ExecSkillStopChara takes it), so it does not count among the living (PlayerAllDead)
		if (party == null || party.cap == null || party.cap.bid <= 0 || !DataContext.IsExistBattleShipAction(party.cap))
		{
			return;
		}
		BattleParam param = CreateShipParam(party.cap);
		if (param == null)
		{
			return;
		}
		Vector2 pos = RotPosUtility.GetShipPos(eCharaType.PLAYER, BattleDataManager.battle.rule.line, daBattleRule.GridScreen.Screen1);
		PlayerShip = CharacterFactory.CreateCharacterFromPrefab(eCharaType.PLAYER, param, idx, pos, eDirectionType.LEFT, null, false, false, DataContext.IsExistBattleShipAction(party.cap));
		idx++;
		PlayerShip.transform.parent = PVPBattleManager.Inst.transform;
		PlayerShip.SetActive(true, true);
		CutinManager.LoadCaptainTexture(param.img_cap, param.img_ship, party.cap.bid);
		if (param.cid > 0)
		{
			VoiceManager.LoadCaptainVoice(param.cid);
		}
		PVPPlayerBattleShipAttackManager manager = new PVPPlayerBattleShipAttackManager();
		manager.SetCharaBehavior(PlayerShip);
		PVPInterfaceManager.Inst.LoadShowBattleShipAttackIcon(party.cap.bid, PlayerShip);
	}

	private static void LoadUnitResources(BattleParam param)
	{
		CutinManager.LoadPilotTexture(param.img_pilot);
		if (param.cid > 0)
		{
			VoiceManager.LoadUnitVoice(param.cid);
		}
	}

	/// <summary>
	/// Runs the game-start abilities of the player's units once per party build (every wave asks,
	/// as the party stays from wave to wave), and sets WaitBuffTime.
	/// </summary>
	public void ExecStartAddParam()
	{
		if (isStartAddParamDone)
		{
			WaitBuffTime = 0f;
			return;
		}
		isStartAddParamDone = true;
		WaitBuffTime = PVPEnemyManager.ExecStartAddParam(TagChara.Player);
	}

	/// <summary>
	/// Between waves: the player's units lose their debuffs and abnormal states.
	/// </summary>
	public void ResetAllPlayerDebuffAndAbnormality()
	{
		foreach (CharaBehavior chara in CharaManager.Search(TagChara.Player, TagMove.Chara, TagStatus.Alive).Copy())
		{
			if (chara.pvpCharaAction == null)
			{
				continue;
			}
			chara.pvpCharaAction.StatusEffect.ResetAll(false);
			chara.pvpCharaAction.Param.AddSkillParam.DebuffReset(false);
			chara.pvpCharaAction.Param.AddMindParam.DebuffReset();
		}
	}

	/// <summary>
	/// The help attacker's turn: it comes onto the field and makes its skill; endAction gets the
	/// help attacker when it has finished, or runs at once without one.
	/// </summary>
	public void ShowHelpAttacker(Action<CharaBehavior> endAction)
	{
		PVPHelpAttackManager manager = PVPHelpAttackManager.Inst;
		CharaBehavior helper = manager != null ? manager.Chara : null;
		if (helper == null)
		{
			if (endAction != null)
			{
				endAction(helper);
			}
			return;
		}
		helper.SetActive(true);
		helper.pvpCharaAction.Start(PvPCharaAction.AttackType.SKILL, null, null, (isFinished) =>
		{
			helper.SetActive(false);
			// The help attack is made once: the manager stays, without its unit, so the turn
			// order goes back to the sides' units.
			manager.Destroy();
			new PVPHelpAttackManager(null, manager.DamageRate);
			if (endAction != null)
			{
				endAction(helper);
			}
		});
	}

	/// <summary>
	/// The player's battleship special attack, made on the acting unit's turn; endAction gets the
	/// acting unit when it has finished.
	/// </summary>
	public void ShowBattleShipAttacker(CharaBehavior activeChara, Action<CharaBehavior> endAction)
	{
		PVPPlayerBattleShipAttackManager manager = PVPPlayerBattleShipAttackManager.Inst;
		if (manager == null || manager.Chara == null)
		{
			if (endAction != null)
			{
				endAction(activeChara);
			}
			return;
		}
		// The action runs once: the manager is busy until its end, which spends the held button's
		// request, so that the next frames do not start it again.
		manager.Exec();
		manager.Chara.pvpCharaAction.Start(PvPCharaAction.AttackType.SKILL, null, null, (isFinished) =>
		{
			manager.End();
			if (endAction != null)
			{
				endAction(activeChara);
			}
		});
	}
}
