using System;
using System.Collections.Generic;
using Battle;
using UnityEngine;

/// <summary>
/// Drives the enemy side of a PvP battle, the counterpart of EnemyManager in quest battles: it
/// builds each wave's enemy units (with their bosses, big boss and guardian) and the enemy
/// battleship, keeps the enemy's core (mana) stock shown on the enemy gauge, counts the enemies
/// and bosses still standing, and hands the guardian's and the battleship attacker's turns over.
/// </summary>
public partial class PVPEnemyManager : MonoBehaviour
{
	private static PVPEnemyManager inst;

	/// <summary>
	/// Seconds given to the start-ability buff display (a chosen value: no source names it).
	/// </summary>
	private const float START_BUFF_WAIT_TIME = 1f;

	private Battle.ManaStocker manaStocker = new Battle.ManaStocker(PlayerManager.ManaStockNumMax);

	private int idxEnemy = 0;

	private int currentWave = 0;

	public static PVPEnemyManager Inst
	{
		get { return inst; }
	}

	/// <summary>
	/// Bosses (big bosses included) still standing in this wave; PVPCharaAttack counts them down.
	/// </summary>
	public int CurrentBossNum { get; set; }

	/// <summary>
	/// Big bosses still standing in this wave.
	/// </summary>
	public int CurrentBigBossNum { get; set; }

	/// <summary>
	/// Enemy units still standing in this wave.
	/// </summary>
	public int CurrentEnemyNum { get; set; }

	/// <summary>
	/// The big boss of this wave, or null when the wave has none.
	/// </summary>
	public CharaBehavior BigBoss { get; private set; }

	/// <summary>
	/// The enemy battleship, or null.
	/// </summary>
	public CharaBehavior BattleShip { get; private set; }

	/// <summary>
	/// Seconds the wave waits after the start abilities so their buffs can be shown; 0 when
	/// ExecStartAddParam changed nobody.
	/// </summary>
	public float WaitBuffTime { get; private set; }

	private void Awake()
	{
		// As EnemyManager, the component works only under the PVP rule.
		enabled = BattleDataManager.battle.rule.isPVP;
		if (!enabled)
		{
			return;
		}
		if (null == inst)
		{
			inst = this;
		}
		idxEnemy = 0;
		currentWave = 0;
		CurrentBossNum = 0;
		CurrentBigBossNum = 0;
		CurrentEnemyNum = 0;
		BigBoss = null;
		WaitBuffTime = 0f;
	}

	private void OnDestroy()
	{
		if (inst == this)
		{
			inst = null;
		}
		if (PVPEnemyBattleShipAttackManager.Inst != null)
		{
			PVPEnemyBattleShipAttackManager.Inst.Destroy();
		}
		PVPGuardianAction.Clear();
	}

	#region mana

	public void AddMana(int manaType, Vector3 guiPos)
	{
		manaStocker.Add(manaType);
		if (PVPInterfaceManager.Inst != null)
		{
			PVPInterfaceManager.Inst.AddMana(eCharaType.ENEMY, manaType, guiPos);
		}
	}

	public bool HasEnoughMana(int[] manaData)
	{
		return manaStocker.HasEnoughMana(manaData);
	}

	/// <summary>
	/// True when the enemy's stock covers the unit's skill cost.
	/// </summary>
	public bool HasEnoughMana(CharaBehavior cb)
	{
		return HasEnoughMana(cb._battleParamInfo.skill.cost);
	}

	public void RemoveManaActive(int[] manaData)
	{
		// As EnemyManager: the cost is marked active so the gauge shows it, then the same indices
		// leave the stock and the gauge.
		manaStocker.ManaActivate(manaData, null);
		if (PVPInterfaceManager.Inst != null)
		{
			PVPInterfaceManager.Inst.ActiveMana(eCharaType.ENEMY, manaStocker.ActiveIndices);
		}
		manaStocker.RemoveActiveMana();
		if (PVPInterfaceManager.Inst != null)
		{
			PVPInterfaceManager.Inst.RemoveMana(eCharaType.ENEMY, manaStocker.ActiveIndices);
		}
	}

	public void UseCore(CharaBehavior cb)
	{
		RemoveManaActive(cb._battleParamInfo.skill.cost);
	}

	#endregion

	#region generation

	/// <summary>
	/// Builds the enemy units of the wave: the normal units, the bosses, the big boss and the
	/// guardian, and resets the counts of those standing.
	/// </summary>
	public void StartGenerate(int wave)
	{
		currentWave = wave;
		CurrentBossNum = 0;
		CurrentBigBossNum = 0;
		CurrentEnemyNum = 0;
		BigBoss = null;
		PVPGuardianAction.Clear();

		// The bosses and big bosses are units of the wave's list, named again in their own lists.
		VsDataManager vs = BattleDataManager.vs_data;
		SSvUnit[] units;
		SSvUnit[] bosses;
		SSvUnit[] bigBosses;
		vs.bossUnitDir.TryGetValue(wave, out bosses);
		vs.bigBossUnitDir.TryGetValue(wave, out bigBosses);
		if (vs.enemyUnitDir.TryGetValue(wave, out units) && units != null)
		{
			foreach (SSvUnit unit in units)
			{
				PVPAdditionUnitParam.CharaType type = PVPAdditionUnitParam.CharaType.NORMAL;
				if (bigBosses != null && Array.IndexOf(bigBosses, unit) >= 0)
				{
					type = PVPAdditionUnitParam.CharaType.BIG_BOSS;
				}
				else if (bosses != null && Array.IndexOf(bosses, unit) >= 0)
				{
					type = PVPAdditionUnitParam.CharaType.BOSS;
				}
				GenerateUnit(unit, type);
			}
		}
		SSvUnit guardian;
		if (vs.guardianUnit.TryGetValue(wave, out guardian) && guardian != null && guardian.bid != 0)
		{
			GenerateGuardian(guardian);
		}
	}

	private CharaBehavior GenerateUnit(SSvUnit unit, PVPAdditionUnitParam.CharaType type)
	{
		if (unit == null || unit.bid == 0)
		{
			return null;
		}
		BattleParam param = CreateUnitParam(unit);
		if (param == null)
		{
			return null;
		}
		Vector2 pos = GetEnemyPos(unit.posi);
		CharaBehavior cb = CharacterFactory.CreateCharacterFromPrefab(eCharaType.ENEMY, param, idxEnemy, pos, eDirectionType.RIGHT);
		idxEnemy++;
		PVPBattleManager.Inst.AddCharaBehavior(cb, true);
		cb.SetExBehaviorMode(eBehaviorMode.exAppear);
		cb.pvpCharaAction.Param.AddUnitParam.SetCharaType(type);
		LoadUnitResources(param);

		CurrentEnemyNum++;
		if (cb.pvpCharaAction.Param.AddUnitParam.IsBossChara)
		{
			CurrentBossNum++;
		}
		if (cb.pvpCharaAction.Param.AddUnitParam.IsBigBoss)
		{
			CurrentBigBossNum++;
			BigBoss = cb;
		}
		return cb;
	}

	private void GenerateGuardian(SSvUnit unit)
	{
		BattleParam param = CreateUnitParam(unit);
		if (param == null)
		{
			return;
		}
		Vector2 pos = GetEnemyPos(unit.posi);
		CharaBehavior cb = CharacterFactory.CreateCharacterFromPrefab(eCharaType.ENEMY, param, idxEnemy, pos, eDirectionType.RIGHT, null, true);
		idxEnemy++;
		// The guardian waits off the field and comes on for its turns (PVPGuardianAction).
		PVPBattleManager.Inst.AddCharaBehavior(cb, false);
		LoadUnitResources(param);
		new PVPGuardianAction(cb);
		PVPInterfaceManager.Inst.SetGuardianUI(unit.bid, param.machineName, unit.p_chip_bid, unit.limit, param.fullRemodeling);
	}

	/// <summary>
	/// Builds the enemy battleship and its special attack manager, when the enemy has a captain.
	/// </summary>
	public void GenerateBattleShip()
	{
		SSvCaptain cap = BattleDataManager.vs_data.enemyBattleShip;
		if (cap == null || cap.bid <= 0)
		{
			return;
		}
		BattleParam param = CreateShipParam(cap);
		if (param == null)
		{
			return;
		}
		Vector2 pos = RotPosUtility.GetShipPos(eCharaType.ENEMY, BattleDataManager.battle.rule.line, daBattleRule.GridScreen.Screen1);
		BattleShip = CharacterFactory.CreateCharacterFromPrefab(eCharaType.ENEMY, param, idxEnemy, pos, eDirectionType.RIGHT, null, false, false, DataContext.IsExistBattleShipAction(cap));
		idxEnemy++;
		PVPBattleManager.Inst.AddCharaBehavior(BattleShip, true);
		CutinManager.LoadCaptainTexture(param.img_cap, param.img_ship, cap.bid);
		if (param.cid > 0)
		{
			VoiceManager.LoadCaptainVoice(param.cid);
		}
		PVPEnemyBattleShipAttackManager manager = new PVPEnemyBattleShipAttackManager();
		manager.SetCharaBehavior(BattleShip);
		PVPInterfaceManager.Inst.LoadShowEnemyBattleShipAttackIcon(cap.bid);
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
	/// Ground cell of the enemy formation place posi (from 0), shifted to the enemy's side of the
	/// field as PVPCharaDefine does.
	/// </summary>
	private static Vector2 GetEnemyPos(int posi)
	{
		int index = Mathf.Clamp(posi, 0, VsDataManager.EnemyPosList.Length - 1);
		return VsDataManager.EnemyPosList[index] + Vector2.right * GroundManager.GetStartX(daBattleRule.HeavenRule.PvPDefault, daBattleRule.GridScreen.Screen1);
	}

	#endregion

	#region wave state

	/// <summary>
	/// True when no enemy unit of the wave is left standing; the guardian, which has its own turns
	/// outside the units' (PVPTurnManager), does not count. Counted by hp, as PlayerManager.PlayerAllDead
	/// does: the PvP battle's defeats leave the search's Alive list as it was.
	/// </summary>
	public bool EnemyAllDead()
	{
		foreach (CharaBehavior chara in CharaManager.Search(TagChara.Enemy, TagMove.Chara, TagStatus.All).Copy())
		{
			if (!chara._charaParamInfo.isGuardian && chara._battleParamInfo.hp > 0)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// True when every boss of the wave is down.
	/// </summary>
	public bool EnemyBossDead()
	{
		return CurrentBossNum <= 0;
	}

	/// <summary>
	/// Target range bits (PVPCharaFindBigBossTarget) of the current wave's big boss of character
	/// id cid for its normal attack; -1 leaves the normal targeting. The server's wave data
	/// (SSvEnemyWave, SSvEnemy) carries no such range, so no wave names one.
	/// </summary>
	public int CurrentWaveBigBossAtkRange(int cid)
	{
		return -1;
	}

	/// <summary>
	/// Runs the game-start abilities of every enemy unit, and sets WaitBuffTime.
	/// </summary>
	public void ExecStartAddParam()
	{
		WaitBuffTime = ExecStartAddParam(TagChara.Enemy);
	}

	/// <summary>
	/// Runs the start abilities of one side's units; returns the wait for their buff display.
	/// </summary>
	public static float ExecStartAddParam(TagChara side)
	{
		bool changed = false;
		foreach (CharaBehavior chara in CharaManager.Search(side, TagMove.All, TagStatus.Alive).Copy())
		{
			if (chara.pvpCharaAction == null)
			{
				continue;
			}
			chara.pvpCharaAction.Param.AddAbilityParam.ExecAbility();
			changed = true;
		}
		return changed ? START_BUFF_WAIT_TIME : 0f;
	}

	/// <summary>
	/// Defeats every enemy unit still standing (quests won by defeat move on each turn).
	/// </summary>
	public void KillAllEnemy()
	{
		foreach (CharaBehavior chara in CharaManager.Search(TagChara.Enemy, TagMove.Chara, TagStatus.Alive).Copy())
		{
			if (chara._charaParamInfo.isGuardian)
			{
				continue;
			}
			chara._battleParamInfo.hp = 0;
			if (chara.pvpCharaAction.Param.AddUnitParam.IsBossChara)
			{
				CurrentBossNum--;
				if (chara.pvpCharaAction.Param.AddUnitParam.IsBigBoss)
				{
					CurrentBigBossNum--;
				}
			}
			CurrentEnemyNum--;
			chara.pvpCharaAction.State.DeadCheck();
		}
	}

	#endregion

	#region special turns

	/// <summary>
	/// The guardian's turn: it attacks, and endAction gets the guardian when it has finished.
	/// </summary>
	public void ShowGuardinTime(Action<CharaBehavior> endAction)
	{
		PVPGuardianAction.Inst.Exec(endAction);
	}

	/// <summary>
	/// The enemy battleship's special attack, made on the acting unit's turn; endAction gets the
	/// acting unit when it has finished.
	/// </summary>
	public void ShowBattleShipAttacker(CharaBehavior activeChara, Action<CharaBehavior> endAction)
	{
		PVPEnemyBattleShipAttackManager manager = PVPEnemyBattleShipAttackManager.Inst;
		if (manager == null || manager.Chara == null)
		{
			if (endAction != null)
			{
				endAction(activeChara);
			}
			return;
		}
		// The battleship makes its special skill against the acting unit's side; endAction gets
		// the acting unit once the attack has finished.
		manager.Chara.pvpCharaAction.Start(PvPCharaAction.AttackType.SKILL, null, null, (isFinished) =>
		{
			if (endAction != null)
			{
				endAction(activeChara);
			}
		});
	}

	#endregion
}
