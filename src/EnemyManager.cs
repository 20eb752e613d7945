/*
 * Runs the enemy side of a non-PvP battle as a per-frame state machine over WaveMode. Each wave
 * moves from a story episode through boss and wave-info banners into Battle. It then goes to a
 * scroll wait and a stage scroll before the next episode, and a result episode follows the last
 * wave. A wave's enemies are created up front by SetEnemy/AddEnemy, and during Battle
 * generateEnemy has them appear one by one by accumulated wait times. Repeat entries get pooled
 * copies that infiniteGenerateEnemy re-emits. Warning signs are scheduled in shared time/flag
 * arrays and expired at the end of each Update. PlayBeforeStory or PlayGame moves the machine out
 * of Standby.
 */
using System;
using System.Collections.Generic;
using Battle;
using Battle.Tutorial;
using static daBattleRule;
using UnityEngine;

public partial class EnemyManager : MonoBehaviour
{
	/// <summary>
	/// Signature of OnWaveModeChange handlers; they receive the mode just switched to.
	/// </summary>
	public delegate void WaveModeChangeEvent(WaveMode current);

	public enum eWaveEpisodeState
	{
		Init,
		Playing,
		Finished
	}

	/// <summary>
	/// Pool for one repeat entry. id is the original's generateIdx and infoList holds its
	/// pre-created copies. idxList records the generateIdx of copies already emitted. emitTime is
	/// the battle time of the last emit or reset, and isPopStart turns on once the original has
	/// appeared.
	/// </summary>
	public class InfiniteEnemyData
	{
		public int id;

		public float emitTime;

		public bool isPopStart;

		public List<EnemyInfo> infoList = new List<EnemyInfo>();

		public List<int> idxList = new List<int>();
	}

	/// <summary>
	/// Singleton; only the first enabled instance is stored.
	/// </summary>
	private static EnemyManager _mgr;

	/// <summary>
	/// Invoked by startWave for every wave after the first.
	/// </summary>
	public Action WaveBonusAction;

	/// <summary>
	/// Invoked by startWave for the first wave only.
	/// </summary>
	public Action StartBonusAction;

	/// <summary>
	/// Queried by startWave on wave 0 only; returning true plays the wave banner with the party
	/// captain.
	/// </summary>
	public Func<bool> StartCutinAction;

	/// <summary>
	/// Queried by startWave when the start hook is absent, returned false, or the wave is not the
	/// first; true plays the banner with the party captain.
	/// </summary>
	public Func<bool> WaveCutinAction;

	[SerializeField]
	public GameObject[] _warningObj;

	/// <summary>
	/// Battle time at the previous GetDetailTime call, used to derive the per-frame delta.
	/// </summary>
	private float prevBattleTime;

	/// <summary>
	/// Battle time when the current wave entered Battle or was continued; GetDeltaWaveTime counts
	/// from here.
	/// </summary>
	private float waveStartBattleTime;

	private WaveMode waveMode;

	private BattleTutorialController tutorialController;

	/// <summary>
	/// Battle time of the most recent enemy appearance or wave start; every enemy wait in the
	/// current wave is measured from this value.
	/// </summary>
	private float _lastEmitTime;

	/// <summary>
	/// Running id assigned to each created enemy as generateIdx; reset only in Awake, so ids stay
	/// distinct across waves.
	/// </summary>
	private int _idxEnemy;

	/// <summary>
	/// -1 before the first wave and while the pre-battle story plays, then the zero-based wave
	/// index.
	/// </summary>
	private int _nNowWave;

	/// <summary>
	/// Index into the current wave's enemy array of the next entry to appear.
	/// </summary>
	private int _nNowEnemy;

	/// <summary>
	/// Per-lane battle time at which a lane warning expires; values of 0 or below mean nothing
	/// pending, and handled slots are set to -1.
	/// </summary>
	private float[] _warningTime = new float[GroundManager.groundDepth];

	/// <summary>
	/// Circle-warning expiry times, one slot per ground cell; Update decodes slot j as x = j %
	/// groundWidth, z = j / groundWidth.
	/// </summary>
	private float[] _warningCircleTime = new float[GroundManager.groundDepth * GroundManager.groundWidth];

	/// <summary>
	/// When a lane warning expires, true shows Stop instead of Off; generateEnemy sets it while a
	/// later enemy on that lane is still waiting, and StartEnemySign clears it.
	/// </summary>
	private bool[] _warningFlag = new bool[GroundManager.groundDepth];

	private bool[] _warningCircleFlag = new bool[GroundManager.groundDepth * GroundManager.groundWidth];

	/// <summary>
	/// Battle time after which WaveScrollWait may advance.
	/// </summary>
	private float _waveWaitTime;

	/// <summary>
	/// False while generateNextEnemy is still building the next wave; the WaveScroll state waits
	/// for true.
	/// </summary>
	private bool _nextGenerated;

	public List<InfiniteEnemyData> infiniteEnemyList = new List<InfiniteEnemyData>();

	/// <summary>
	/// Enemy-side mana stock behind the AddMana and mana activation methods.
	/// </summary>
	private ManaStocker manaStocker = new ManaStocker(10);

	/// <summary>
	/// Static listener list; cleared in OnDestroy so handlers do not outlive this battle.
	/// </summary>
	public static WaveModeChangeEvent OnWaveModeChange;

	private PanelWaveInfo waveInfo;

	private WaveScroll waveScroll;

	private BattleManager _battleManager;

	private InterfaceManager _interfaceManager;

	private PlayerManager _playerManager;

	private EnemySign _enemySign;

	public AbilityCreator abilityCreater;

	private BattleData.EnemyParamCache _enemyParamCache;

	/// <summary>
	/// Remaining time of the current wave in non-raid battles, counted down by LimitTimeCount and
	/// clamped at zero.
	/// </summary>
	public float LimitTime { get; private set; }

	public float GetDeltaWaveTime => _battleManager._battleTime - waveStartBattleTime;

	/// <summary>
	/// Remaining raid time; refilled only in Start and ContinueEnemy, so it keeps counting down
	/// across waves.
	/// </summary>
	public float RaidLimitTime { get; private set; }

	public bool IsRaidBattle
	{
		get
		{
			if (BattleDataManager.is_raid_boss)
			{
				return true;
			}
			return false;
		}
	}

	public int RaidDamage { get; set; }

	public bool IsLastWave => _nNowWave == BattleDataManager.MaxWaveNo - 1;

	public bool IsWin => waveMode == WaveMode.End;

	/// <summary>
	/// Set from WinCondition during Battle; cleared again by ContinueEnemy.
	/// </summary>
	public bool IsLose { get; private set; }

	public bool IsTimeUpLose { get; private set; }

	public bool IsOverLine { get; private set; }

	public bool IsBattleMode => waveMode.IsBattle();

	public bool IsStoryPlaying
	{
		get
		{
			if (StoryManager != null)
			{
				return StoryManager.IsPlaying;
			}
			return false;
		}
	}

	public bool IsBuffWait
	{
		get
		{
			if (waveInfo == null)
			{
				return false;
			}
			return waveInfo.IsBuffWait();
		}
	}

	public bool IsWaveScrollWait => waveMode.IsWaveScrollWait();

	public BattleTutorialController TutorialController => tutorialController;

	public BattleStoryManager StoryManager { get; private set; }

	public WaveScroll WaveScroller => waveScroll;

	public int GetCurrentWave()
	{
		return _nNowWave;
	}

	public int GetCurrentEnemy()
	{
		return _nNowEnemy;
	}

	public static EnemyManager Get()
	{
		return _mgr;
	}

	/// <summary>
	/// Disables the component under PvP, so Update and Start never run. Otherwise it resets wave
	/// state to Standby with wave -1 and creates the per-battle helpers. The BothSides rule puts
	/// the enemy sign into row mode.
	/// </summary>
	private void Awake()
	{
		base.enabled = !BattleDataManager.battle.rule.isPVP;
		if (base.enabled)
		{
			if (_mgr == null)
			{
				_mgr = this;
			}
			IsTimeUpLose = false;
			IsOverLine = false;
			LimitTime = 0f;
			prevBattleTime = 0f;
			ChangeWaveMode(WaveMode.Standby);
			_idxEnemy = 0;
			_nNowWave = -1;
			_nNowEnemy = 0;
			_waveWaitTime = 0f;
			_nextGenerated = false;
			waveInfo = new PanelWaveInfo("battle");
			waveScroll = new WaveScroll("battle");
			StoryManager = new BattleStoryManager(BattleDataManager.quest_id);
			bool isRow = false;
			if (BattleDataManager.battle.rule.rule == HeavenRule.BothSides)
			{
				isRow = true;
			}
			_enemySign = new EnemySign(GroundManager.groundStartX, GroundManager.groundWidth, GroundManager.groundDepth, isRow);
			_enemySign.Load();
			infiniteEnemyList.Clear();
			_enemyParamCache = new BattleData.EnemyParamCache(BattleDataManager.enesetList, false);
			HideWaveRule();
		}
	}

	private void OnDestroy()
	{
		if (_enemySign != null)
		{
			_enemySign.Dispose();
			_enemySign = null;
		}
		if (waveScroll != null)
		{
			waveScroll.Dispose();
			waveScroll = null;
		}
		if (StoryManager != null)
		{
			StoryManager.Dispose();
			StoryManager = null;
		}
		if (waveInfo != null)
		{
			waveInfo.Dispose();
			waveInfo = null;
		}
		_enemyParamCache = null;
		if (OnWaveModeChange != null)
		{
			OnWaveModeChange = null;
		}
	}

	/// <summary>
	/// Resolves the other managers. In a battle tutorial it attaches a controller: TutorialBattleNo
	/// 1 selects Tutorial2, 12 selects Tutorial3, and any other value Tutorial1.
	/// </summary>
	private void Start()
	{
		_nNowWave = -1;
		_battleManager = BattleManager.Get();
		_interfaceManager = InterfaceManager.Get();
		_playerManager = PlayerManager.Get();
		abilityCreater = new AbilityCreator();
		waveStartBattleTime = 0f;
		if (IsRaidBattle)
		{
			RaidLimitTime = BattleDataManager.limit_time;
		}
		if (Tutorial.TutorialManager.IsBattleTutorial)
		{
			tutorialController = base.gameObject.AddComponent<BattleTutorialController>();
			BattleTutorialType type_ = BattleTutorialType.Tutorial1;
			switch (BattleDataManager.TutorialBattleNo)
			{
			case 1:
				type_ = BattleTutorialType.Tutorial2;
				break;
			case 12:
				type_ = BattleTutorialType.Tutorial3;
				break;
			}
			tutorialController.Initialize(type_);
		}
	}

	private void Update()
	{
		// The delta is sampled before the early returns, so prevBattleTime follows every frame and
		// time passing during skipped frames is never counted later.
		float detailTime = GetDetailTime();
		if (!_battleManager.IsBattleSequence)
		{
			return;
		}
		if (_battleManager.IsGamePause)
		{
			return;
		}
		if (_enemySign != null)
		{
			_enemySign.Update();
		}
		switch (waveMode)
		{
		case WaveMode.Standby:
			return;
		// Once the episode ends, wave -1 means the PlayBeforeStory episode finished, so the
		// machine drops back to Standby to wait for PlayGame. Otherwise the wave number is shown,
		// and a boss wave plays its boss animation before startWave.
		case WaveMode.WaitEpisode:
			if (StoryManager.IsPlaying)
			{
				break;
			}
			if (_nNowWave == -1)
			{
				ChangeWaveMode(WaveMode.Standby);
				break;
			}
			_interfaceManager.GetBattleGUI().SetWaveNum(_nNowWave + 1, BattleDataManager.MaxWaveNo);
			if (BattleDataManager.GetNowEneset(_nNowWave).ContainsBoss)
			{
				_interfaceManager.ShowBossAppearAnimation();
				ChangeWaveMode(WaveMode.WaitBossInfo);
			}
			else
			{
				startWave();
				ChangeWaveMode(WaveMode.WaitWaveInfo);
			}
			break;
		case WaveMode.WaitBossInfo:
			if (!_interfaceManager.IsBossAppearPlaying)
			{
				_interfaceManager.HideBossAppearAnimation();
				startWave();
				ChangeWaveMode(WaveMode.WaitWaveInfo);
			}
			break;
		// When the wave banner finishes, Battle starts and all time baselines are set to now, so
		// the first enemy's wait counts from this moment.
		case WaveMode.WaitWaveInfo:
			waveInfo.Update();
			if (!waveInfo.IsPlaying)
			{
				GroundManager.Get().ResetBGColor(false);
				ChangeWaveMode(WaveMode.Battle);
				_lastEmitTime = _battleManager._battleTime;
				prevBattleTime = _battleManager._battleTime;
				waveStartBattleTime = _battleManager._battleTime;
				DispWaveRule();
			}
			break;
		// Each Battle frame counts time down, emits due enemies and pooled copies, then asks
		// WinCondition for the result. Lose only sets flags and leaves the mode in Battle.
		case WaveMode.Battle:
			LimitTimeCount(detailTime);
			generateEnemy();
			infiniteGenerateEnemy();
			WinCondition.WaveStatus waveStatus = WinCondition.Instance.GetWaveStatus(BattleDataManager.battle.rule.rule, _nNowWave, LimitTime, IsRaidBattle, RaidLimitTime);
			switch (waveStatus.Status)
			{
			case WinCondition.ClearStatus.Lose:
				IsLose = true;
				IsTimeUpLose = waveStatus.IsTimeUpLose;
				IsOverLine = waveStatus.IsOverLine;
				RaidDamage = BattleDataManager.raid_boss_one_battle_damage;
				break;
			case WinCondition.ClearStatus.Clear:
			{
				// Clear waits 2.75 s before advancing. On the last wave, win condition 2 or 1 adds
				// 3.15 s, giving 5.9 s in total.
				_waveWaitTime = _battleManager._battleTime + 2.75f;
				if (IsLastWave)
				{
					if (IsWinCond(2) || IsWinCond(1))
					{
						_waveWaitTime += 3.15f;
					}
					RaidDamage = BattleDataManager.raid_boss_one_battle_damage;
					// In a raid, enemy charas at 0 HP whose enemy type is 4 are marked through
					// SetOverkilledAttackBattleEnd before every enemy is destroyed.
					if (IsRaidBattle)
					{
						List<CharaBehavior> list = CharaManager.Search(TagChara.Enemy, TagMove.All, TagStatus.All).Copy();
						if (list.Count > 0)
						{
							foreach (CharaBehavior item in list)
							{
								if (item._battleParamInfo.hp <= 0 && item._charaParamInfo.IsEnemyChara && item._enemyInfo.type == 4)
								{
									item._attackInfo.SetOverkilledAttackBattleEnd();
								}
							}
						}
					}
				}
				_battleManager.AllEnemyDestroy();
				ChangeWaveMode(WaveMode.WaveScrollWait);
				break;
			}
			}
			break;
		// After the wait, nextWave either starts the next wave's generation and moves to
		// WaveScroll, or, past the last wave, plays story id 2 and moves to ResultEpisode.
		case WaveMode.WaveScrollWait:
		{
			if (_waveWaitTime > _battleManager._battleTime)
			{
				break;
			}
			WaveMode nextMode = WaveMode.WaveScroll;
			if (nextWave())
			{
				StoryManager.Start(2, false, true);
				nextMode = WaveMode.ResultEpisode;
			}
			ChangeWaveMode(nextMode);
			HideWaveRule();
			break;
		}
		// Both the scroll animation and generateNextEnemy must finish before the new wave's
		// episode starts.
		case WaveMode.WaveScroll:
			waveScroll.Update();
			if (!waveScroll.IsPlaying && _nextGenerated)
			{
				SSvEnemyWave nowEnemyWave = BattleDataManager.GetNowEnemyWave(_nNowWave);
				StoryManager.Start(nowEnemyWave.wave_id, true, true);
				ChangeWaveMode(WaveMode.WaitEpisode);
			}
			break;
		case WaveMode.ResultEpisode:
			if (!StoryManager.IsPlaying)
			{
				ChangeWaveMode(WaveMode.End);
			}
			break;
		case WaveMode.End:
			break;
		// When the tutorial controller stops playing, enemies are cleared and the wait is pushed 2
		// s later. Control then rejoins the normal WaveScrollWait path.
		case WaveMode.TutorialWait:
		case WaveMode.TutorialPlay:
			if (!tutorialController.IsPlaying)
			{
				_waveWaitTime += 2f;
				_battleManager.AllEnemyDestroy();
				tutorialController.Terminate();
				ChangeWaveMode(WaveMode.WaveScrollWait);
			}
			break;
		}
		// Expires lane warnings whose end time has passed. A lane flagged by generateEnemy shows
		// Stop, others turn Off, and -1 makes each expiry happen once.
		for (int i = 0; i < GroundManager.groundDepth; i++)
		{
			if (!(_warningTime[i] > 0f) || !(_warningTime[i] <= _battleManager._battleTime))
			{
				continue;
			}
			if (_warningFlag[i])
			{
				_enemySign.SetWarn(i, EnemySign.SignMode.Stop);
			}
			else
			{
				_enemySign.SetWarn(i, EnemySign.SignMode.Off);
			}
			_warningTime[i] = -1f;
		}
		// Same expiry for circle warnings; for example, with a groundWidth of 5, slot 12 maps to x
		// 2, z 2.
		for (int j = 0; j < GroundManager.groundDepth * GroundManager.groundWidth; j++)
		{
			if (!(_warningCircleTime[j] > 0f) || !(_warningCircleTime[j] <= _battleManager._battleTime))
			{
				continue;
			}
			if (_warningCircleFlag[j])
			{
				_enemySign.SetCircleWarn(j % GroundManager.groundWidth, j / GroundManager.groundWidth, EnemySign.SignMode.Stop);
			}
			else
			{
				_enemySign.SetCircleWarn(j % GroundManager.groundWidth, j / GroundManager.groundWidth, EnemySign.SignMode.Off);
			}
			_warningCircleTime[j] = -1f;
		}
	}

	/// <summary>
	/// Returns true after removing enemy ships when no wave remains. Otherwise it advances the
	/// wave, resets the entry index and starts generateNextEnemy. If the new wave needs a different
	/// stage or map chip, that work runs inside the scroll callback together with the stage change.
	/// </summary>
	private bool nextWave()
	{
		_interfaceManager.MarkerReset();
		_interfaceManager.SetTimerOnOff(false);
		_interfaceManager.SetRuleOnOff(false);
		if (_nNowWave + 1 >= BattleDataManager.MaxWaveNo)
		{
			destroyEnemyShip();
			return true;
		}
		_nNowWave++;
		_nNowEnemy = 0;
		getNowWaveEneset(_nNowWave);
		SSvEnemyWave nowEnemyWave = BattleDataManager.GetNowEnemyWave(_nNowWave);
		if (GroundManager.Get().IsChangeStage(nowEnemyWave) || GroundManager.Get().IsChangeMapchip(nowEnemyWave))
		{
			waveScroll.Play(delegate
			{
				destroyEnemyShip();
				StartCoroutine(generateNextEnemy());
				GroundManager.Get().ChangeStage(BattleDataManager.enemy_wave[_nNowWave], 0);
				MiniMapManager.Reset();
			});
		}
		else
		{
			destroyEnemyShip();
			StartCoroutine(generateNextEnemy());
		}
		_lastEmitTime = _battleManager._battleTime;
		return false;
	}

	/// <summary>
	/// Coroutine that creates the next wave's enemies 0.1 s apart after emptying the pool list,
	/// then runs abilities. It only builds waves after the first, since StartGenerate builds wave
	/// 0. The first entry's wait is raised to at least 2 so its warning has time to show.
	/// </summary>
	private System.Collections.IEnumerator generateNextEnemy()
	{
		_nextGenerated = false;
		EnesetList enesetList = getNowWaveEneset(_nNowWave);
		if (_nNowWave > 0)
		{
			infiniteEnemyList.Clear();
			int enemyCount = enesetList.enemy.Length;
			if (enemyCount > 0 && enesetList.enemy[0].wait < 2)
			{
				enesetList.enemy[0].wait = 2;
			}
			int j = 0;
			while (j < enemyCount)
			{
				EnemyInfo enemyInfo = enesetList.enemy[j];
				SetEnemy(enemyInfo);
				yield return new WaitForSeconds(0.1f);
				j++;
			}
			SetAbility();
		}
		_nextGenerated = true;
	}

	/// <summary>
	/// Runs resist abilities and then start abilities on the alive enemy charas found.
	/// </summary>
	private void SetAbility()
	{
		List<CharaBehavior> charaList = CharaManager.Search(eCharaType.ENEMY, TagMove.Chara, TagStatus.Alive).Copy();
		AbilityManager.ExecResistAbility(charaList, false);
		AbilityManager.ExecStartAbility(charaList);
	}

	private void destroyEnemyShip()
	{
		CharaManager.Search(TagChara.Enemy, TagMove.Ship, TagStatus.All).SafeForEach(delegate(CharaBehavior chara)
		{
			_battleManager.deleteCharaBehavior(chara, true);
		});
	}

	/// <summary>
	/// Sets up the wave's time limit, banner, music, cut-in, bonuses and ground state. The banner
	/// plays on wave 0, when a cut-in hook returned true (with the captain), or when the win
	/// condition differs from the previous wave's.
	/// </summary>
	private void startWave()
	{
		EnesetList nowEneset = BattleDataManager.GetNowEneset(_nNowWave);
		LimitTime = nowEneset.time;
		float timeCounter = LimitTime;
		// In a raid the first banner shows the raid limit instead of the wave time; the int cast
		// truncates, so 59.9 shows as 59.
		if (IsRaidBattle && _nNowWave == 0)
		{
			timeCounter = BattleDataManager.limit_time;
		}
		_interfaceManager.GetBattleGUI().HideWaveRule();
		waveInfo.SetWaveRule(nowEneset.win_cond, (int)timeCounter);
		BgmManager.StartByName(nowEneset.bgm);
		bool waveCutiFlag = false;
		if (_nNowWave == 0)
		{
			waveCutiFlag = (StartCutinAction != null && StartCutinAction());
		}
		if (!waveCutiFlag)
		{
			waveCutiFlag = (WaveCutinAction != null && WaveCutinAction());
		}
		if (waveCutiFlag)
		{
			SSvCaptain cap = null;
			cap = BattleDataManager.party.cap;
			waveInfo.Play(cap, BattleDataManager.battle.rule.isPVP);
		}
		else if (_nNowWave == 0)
		{
			waveInfo.Play(null, BattleDataManager.battle.rule.isPVP);
		}
		if (_nNowWave != 0)
		{
			EnesetList eneset = BattleDataManager.GetNowEneset(_nNowWave - 1);
			if (!waveCutiFlag && nowEneset.win_cond != eneset.win_cond)
			{
				waveInfo.Play(null, BattleDataManager.battle.rule.isPVP);
			}
		}
		PlayerManager.Get().AddLeaderCore();
		if (_nNowWave > 0)
		{
			if (WaveBonusAction != null)
			{
				WaveBonusAction();
			}
		}
		else if (StartBonusAction != null)
		{
			StartBonusAction();
		}
		GroundManager.Get().SetWaveStart(nowEneset.win_cond);
		ResourceLoader.CleanupMemory();
	}

	/// <summary>
	/// Returns null for any wave outside the array, including -1.
	/// </summary>
	private EnesetList getNowWaveEneset(int waveNo)
	{
		if (waveNo < 0 || waveNo >= BattleDataManager.enesetList.Length)
		{
			return null;
		}
		return BattleDataManager.enesetList[waveNo];
	}

	/// <summary>
	/// Battle-time delta since the last call, clamped so time going backwards yields 0; for
	/// example, 10.0 then 9.5 gives 0, not -0.5.
	/// </summary>
	private float GetDetailTime()
	{
		float elapsed = _battleManager._battleTime - prevBattleTime;
		if (elapsed < 0f)
		{
			elapsed = 0f;
		}
		prevBattleTime = _battleManager._battleTime;
		return elapsed;
	}

	/// <summary>
	/// Adds the delta to the mission timer, then counts down the raid timer when a raid limit is
	/// set, or the wave timer when the wave has a time. With neither, the display shows 0. For
	/// example, 0.01 left minus a 0.02 delta clamps to 0.
	/// </summary>
	private void LimitTimeCount(float deltaTime)
	{
		MissionDataManager.Inst.Timer += deltaTime;
		float timeCounter = 0f;
		if (IsRaidBattle)
		{
			if (BattleDataManager.limit_time != 0)
			{
				RaidLimitTime = Mathf.Max(RaidLimitTime - deltaTime, 0f);
				timeCounter = RaidLimitTime;
			}
		}
		else if (BattleDataManager.GetNowEneset(_nNowWave).time != 0)
		{
			LimitTime = Mathf.Max(LimitTime - deltaTime, 0f);
			timeCounter = LimitTime;
		}
		InterfaceManager.Get().SetTimeCounter(timeCounter);
	}

	/// <summary>
	/// Listeners fire only on a real change unless forced, and the panel refresh happens only when
	/// a listener is attached.
	/// </summary>
	public void ChangeWaveMode(WaveMode nextMode, bool forced = false)
	{
		if (nextMode != waveMode || forced)
		{
			waveMode = nextMode;
			if (OnWaveModeChange != null)
			{
				OnWaveModeChange(waveMode);
				_interfaceManager.UpdatePanel();
			}
		}
	}

	/// <summary>
	/// The copy source is taken before AddEnemy, because AddEnemy rewrites px, isInsideAppear and
	/// generateIdx on info. The pool id is read afterwards, so it holds the newly assigned index
	/// unless AddEnemy found no param. Each of the INFINITE_POP_MAX copies is cached and created
	/// immediately.
	/// </summary>
	public void SetEnemy(EnemyInfo info)
	{
		EnemyInfo info2 = (info.repeat ? new EnemyInfo(info) : null);
		AddEnemy(info);
		if (!info.repeat)
		{
			return;
		}
		InfiniteEnemyData infiniteEnemyData = new InfiniteEnemyData();
		infiniteEnemyData.id = info.generateIdx;
		infiniteEnemyData.idxList.Clear();
		for (int i = 0; i < Constants.INFINITE_POP_MAX; i++)
		{
			EnemyInfo enemyInfo = new EnemyInfo(info2);
			infiniteEnemyData.infoList.Add(enemyInfo);
			_enemyParamCache.AddParamCache(enemyInfo, false);
			AddEnemy(enemyInfo);
		}
		infiniteEnemyList.Add(infiniteEnemyData);
	}

	/// <summary>
	/// Skips the entry when no battle param exists. Otherwise it adjusts the spawn by move type,
	/// creates and registers the character, and stamps the running index into info.generateIdx.
	/// </summary>
	public void AddEnemy(EnemyInfo info)
	{
		Vector2 vector = new Vector2(info.px, info.pz);
		BattleParam param = _enemyParamCache.GetParam(info);
		if (param == null)
		{
			return;
		}
		bool hasShipPartsMotion = false;
		bool isShip = false;
		// Ships ignore px/pz and spawn at the enemy ship position for the rule's line.
		if (param.moveType == MOVE_TYPE.SHIP)
		{
			vector = RotPosUtility.GetShipPos(eCharaType.ENEMY, BattleDataManager.battle.rule.line, daBattleRule.GridScreen.Screen1);
			isShip = true;
			if (BattleDataManager.battle.rule.rule == HeavenRule.PvPDefault)
			{
				CutinManager.LoadCaptainTexture(param.img_cap, param.img_ship, param.cid);
			}
			hasShipPartsMotion = DataContext.IsExistBattleShipAction(param.cid);
		}
		else if (param.jobType == JOB_TYPE.SHOOTER)
		{
			if (info.px >= GroundManager.enemyShipLine)
			{
				info.isInsideAppear = true;
			}
			if (info.px <= GroundManager.enemyShipLine)
			{
				info.px = GroundManager.enemyShipLine;
			}
		}
		else if (IsMoveShipLineType(param.moveType))
		{
			if (info.px >= GroundManager.enemyShipLine)
			{
				info.isInsideAppear = true;
			}
			if (info.px <= GroundManager.enemyShipLine)
			{
				info.px = GroundManager.GetEnemyDefaultMoveX();
			}
		}
		// Only line-moving types may keep isInsideAppear, including shooters.
		if (!IsMoveShipLineType(param.moveType))
		{
			info.isInsideAppear = false;
		}
		eCharaType cType = eCharaType.ENEMY;
		BattleParam battleParam = param;
		int idx = _idxEnemy;
		Vector2 pos = vector;
		eDirectionType directionType = info.directionType;
		EnemyInfo charaInfo = info;
		CharaBehavior charaBehavior = CharacterFactory.CreateCharacterFromPrefab(cType, battleParam, idx, pos, directionType, charaInfo, false, false, hasShipPartsMotion);
		if (BattleDataManager.battle.rule.rule == HeavenRule.PvPDefault)
		{
			charaBehavior._battleParamInfo.skill.color = 0;
			if (charaBehavior._battleParamInfo.img_pilot != null)
			{
				CutinManager.LoadPilotTexture(charaBehavior._battleParamInfo.img_pilot);
			}
		}
		// The factory received px from before clamping; the move target uses the adjusted px, so a
		// clamped enemy walks to the line.
		charaBehavior._moveInfo.RequestMoveTarget(GroundManager.GetPos(info.px, info.pz));
		_battleManager.addCharaBehavior(charaBehavior, isShip);
		info.generateIdx = _idxEnemy;
		_idxEnemy++;
	}

	private bool IsMoveShipLineType(MOVE_TYPE type)
	{
		switch (type)
		{
		case MOVE_TYPE.NONE:
		case MOVE_TYPE.MAP_CHIP:
		case MOVE_TYPE.SHIP:
			return false;
		default:
			return true;
		}
	}

	/// <summary>
	/// Returns true once every entry of the wave has been reached. It first walks all remaining
	/// entries with a running wait sum to schedule warnings. It then lets the next entry appear
	/// when its wait since _lastEmitTime has passed, or immediately under PvPDefault.
	/// </summary>
	private bool generateEnemy()
	{
		bool result = false;
		EnesetList nowEneset = BattleDataManager.GetNowEneset(_nNowWave);
		if (_nNowEnemy >= nowEneset.enemy.Length)
		{
			result = true;
		}
		else
		{
			// Example: waits 3, 2 and 4 with _lastEmitTime at 10 give expected times 13, 15 and
			// 19, and warnings begin once battle time passes 11, 13 and 17. Negative waits count
			// as 0.
			float waitSum = 0f;
			for (int i = _nNowEnemy; i < nowEneset.enemy.Length; i++)
			{
				EnemyInfo enemyInfo = nowEneset.enemy[i];
				waitSum += (float)Mathf.Max(enemyInfo.wait, 0);
				if (enemyInfo.warningInfo)
				{
					continue;
				}
				CharaBehavior charaBehavior = _battleManager.FindEnemyByID(enemyInfo.generateIdx);
				if (charaBehavior == null)
				{
					continue;
				}
				if (charaBehavior._battleParamInfo.moveType != MOVE_TYPE.SHIP && (enemyInfo.generateIdx < 0 || _battleManager.FindEnemyByID(enemyInfo.generateIdx) != null))
				{
					int lane = enemyInfo.pz;
					// Due within 2 s: start the sign, ending at the expected time. Otherwise flag
					// the lane or cell so an earlier warning there expires into Stop rather than
					// Off.
					if (_battleManager._battleTime > _lastEmitTime + waitSum - 2f)
					{
						StartEnemySign(enemyInfo.px, enemyInfo.pz, _lastEmitTime + waitSum, enemyInfo.isInsideAppear);
						enemyInfo.warningInfo = true;
					}
					else if (enemyInfo.isInsideAppear)
					{
						_warningCircleFlag[GroundManager.EnemyGroundSignPos(enemyInfo.px, lane)] = true;
					}
					else
					{
						_warningFlag[lane] = true;
					}
				}
				else
				{
					// Enemy ships get no warning and are marked handled.
					enemyInfo.warningInfo = true;
				}
			}
			EnemyInfo nowEnemyInfo = nowEneset.enemy[_nNowEnemy];
			// An entry whose character is missing still advances the index but leaves
			// _lastEmitTime alone, so the next wait counts from the previous appearance.
			if (_battleManager._battleTime > _lastEmitTime + nowEnemyInfo.wait || BattleDataManager.battle.rule.rule == HeavenRule.PvPDefault)
			{
				if (nowEnemyInfo.generateIdx >= 0)
				{
					if (AppearEnemy(nowEnemyInfo))
					{
						_lastEmitTime = _battleManager._battleTime;
					}
					// A repeat entry's appearance starts its pool timer.
					if (nowEnemyInfo.repeat)
					{
						foreach (InfiniteEnemyData infiniteEnemy in infiniteEnemyList)
						{
							if (infiniteEnemy.id == nowEnemyInfo.generateIdx)
							{
								infiniteEnemy.isPopStart = true;
								infiniteEnemy.emitTime = _battleManager._battleTime;
								break;
							}
						}
					}
				}
				_nNowEnemy++;
			}
		}
		return result;
	}

	/// <summary>
	/// Starts a lane or cell sign ending at time and clears its Stop flag; a later generateEnemy
	/// pass may set the flag again before it expires.
	/// </summary>
	private void StartEnemySign(int x, int z, float time, bool isInsideApper)
	{
		if (isInsideApper)
		{
			_enemySign.SetCircleWarn(x, z, EnemySign.SignMode.Start);
			_warningCircleTime[GroundManager.EnemyGroundSignPos(x, z)] = time;
			_warningCircleFlag[GroundManager.EnemyGroundSignPos(x, z)] = false;
		}
		else
		{
			_enemySign.SetWarn(z, EnemySign.SignMode.Start);
			_warningTime[z] = time;
			_warningFlag[z] = false;
		}
	}

	/// <summary>
	/// Applies CONTINUE_LIFE_RATE once per continue, truncating each time, with a floor of 10. With
	/// a rate of 0.5, hp 100 after two continues gives 25, and hp 15 after one gives 7, raised to
	/// 10.
	/// </summary>
	public int CalcContinueHP(int hp)
	{
		for (int i = 0; i < _battleManager._continueCount; i++)
		{
			hp = (int)((float)hp * Constants.CONTINUE_LIFE_RATE);
		}
		if (hp <= 10)
		{
			hp = 10;
		}
		return hp;
	}

	/// <summary>
	/// Returns false when no character exists for the id. Pooled copies are reinitialised before
	/// reuse. Map chips stay where they are; others return to their start position and head for
	/// their cell, and all but ships also play the appear behavior.
	/// </summary>
	private bool AppearEnemy(EnemyInfo info, bool isInfinity = false)
	{
		CharaBehavior charaBehavior = _battleManager.FindEnemyByID(info.generateIdx);
		if (charaBehavior == null)
		{
			return false;
		}
		if (isInfinity)
		{
			charaBehavior.Initialize();
			charaBehavior._charaMat.InitDirection(charaBehavior._moveInfo.directionType);
			charaBehavior.CancelReleaseInvoke();
		}
		if (charaBehavior._statusGauge != null)
		{
			charaBehavior._statusGauge.UpdatePosition(charaBehavior._bodyTransform.position);
		}
		charaBehavior.SetActive(true);
		if (charaBehavior._battleParamInfo.moveType != MOVE_TYPE.SHIP && charaBehavior._battleParamInfo.moveType != MOVE_TYPE.MAP_CHIP)
		{
			charaBehavior.SetExBehaviorMode(eBehaviorMode.exAppear);
		}
		if (charaBehavior._battleParamInfo.moveType != MOVE_TYPE.MAP_CHIP)
		{
			charaBehavior._transform.position = charaBehavior._charaParamInfo.startPos;
			charaBehavior._moveInfo.RequestMoveTarget(GroundManager.GetPos(info.px, info.pz));
		}
		return true;
	}

	/// <summary>
	/// Works only on started pools. While every copy has been emitted, emitTime is held at now.
	/// With emit time E and wait W, a sign starts after E+W-2 at the first copy's position and ends
	/// at E+W+2, and a copy emits after E+W.
	/// </summary>
	private void infiniteGenerateEnemy()
	{
		if (!waveMode.IsBattle())
		{
			return;
		}
		foreach (InfiniteEnemyData infiniteEnemy in infiniteEnemyList)
		{
			if (!infiniteEnemy.isPopStart)
			{
				continue;
			}
			if (infiniteEnemy.idxList.Count >= Constants.INFINITE_POP_MAX)
			{
				infiniteEnemy.emitTime = _battleManager._battleTime;
				continue;
			}
			if (_battleManager._battleTime > infiniteEnemy.emitTime + Constants.INFINITE_WAIT_TIME - 2f)
			{
				EnemyInfo enemyInfo = infiniteEnemy.infoList[0];
				if (enemyInfo != null)
				{
					StartEnemySign(enemyInfo.px, enemyInfo.pz, infiniteEnemy.emitTime + Constants.INFINITE_WAIT_TIME + 2f, enemyInfo.isInsideAppear);
				}
			}
			if (!(_battleManager._battleTime > infiniteEnemy.emitTime + Constants.INFINITE_WAIT_TIME))
			{
				continue;
			}
			infiniteEnemy.emitTime = _battleManager._battleTime;
			// Chooses the unemitted copy with the lowest hp; on ties the earliest in the list
			// wins.
			EnemyInfo lowestHpInfo = null;
			foreach (EnemyInfo info in infiniteEnemy.infoList)
			{
				if (!infiniteEnemy.idxList.Contains(info.generateIdx))
				{
					if (lowestHpInfo == null)
					{
						lowestHpInfo = info;
					}
					else if (info.hp < lowestHpInfo.hp)
					{
						lowestHpInfo = info;
					}
				}
			}
			// The copy counts as emitted only if it actually appeared.
			if (lowestHpInfo != null && AppearEnemy(lowestHpInfo, isInfinity: true))
			{
				infiniteEnemy.idxList.Add(lowestHpInfo.generateIdx);
			}
		}
	}

	/// <summary>
	/// Plays story 0 with wave -1, so WaitEpisode returns to Standby when it ends.
	/// </summary>
	public void PlayBeforeStory()
	{
		_nNowWave = -1;
		StoryManager.Start(0, false, true);
		ChangeWaveMode(WaveMode.WaitEpisode);
	}

	/// <summary>
	/// The tutorial path skips the episode. Otherwise wave 0's episode plays, and WaitEpisode then
	/// calls startWave.
	/// </summary>
	public void PlayGame()
	{
		_nNowWave = 0;
		if (tutorialController != null)
		{
			tutorialController.PlayTutorial();
			return;
		}
		SSvEnemyWave nowEnemyWave = BattleDataManager.GetNowEnemyWave(_nNowWave);
		StoryManager.Start(nowEnemyWave.wave_id, true, true);
		ChangeWaveMode(WaveMode.WaitEpisode);
	}

	/// <summary>
	/// Calls StartGenerate on every entry of every wave, then creates wave 0's enemies and runs
	/// abilities. Outside PvPDefault the first wait is raised to at least 2. With no waves it stops
	/// after the reset.
	/// </summary>
	public void StartGenerate()
	{
		EnesetList[] enesetList = BattleDataManager.enesetList;
		foreach (EnesetList eneset in enesetList)
		{
			foreach (EnemyInfo enemyInfo in eneset.enemy)
			{
				enemyInfo.StartGenerate();
			}
		}
		if (enesetList.Length <= 0)
		{
			return;
		}
		EnesetList firstEneset = enesetList[0];
		if (firstEneset.enemy.Length > 0 && firstEneset.enemy[0].wait < 2 && BattleDataManager.battle.rule.rule != HeavenRule.PvPDefault)
		{
			firstEneset.enemy[0].wait = 2;
		}
		int enemyCount = firstEneset.enemy.Length;
		for (int j = 0; j < enemyCount; j++)
		{
			EnemyInfo info = firstEneset.enemy[j];
			SetEnemy(info);
		}
		SetAbility();
	}

	public void EndGenerate()
	{
		ChangeWaveMode(WaveMode.End);
		EnemyWarningDelete();
	}

	/// <summary>
	/// Turns off every sign and clears the expiry times; the Stop flags are left as they are.
	/// </summary>
	public void EnemyWarningDelete()
	{
		for (int i = 0; i < GroundManager.groundDepth; i++)
		{
			_enemySign.SetWarn(i, EnemySign.SignMode.Off);
			_warningTime[i] = -1f;
		}
		for (int j = 0; j < GroundManager.groundWidth * GroundManager.groundDepth; j++)
		{
			_enemySign.SetCircleWarn(j % GroundManager.groundWidth, j / GroundManager.groundWidth, EnemySign.SignMode.Off);
			_warningCircleTime[j] = -1f;
		}
	}

	/// <summary>
	/// Re-shows only pending signs without changing their times. Paired with HideEnemySign, which
	/// hides without clearing times, a hidden sign still expires on schedule.
	/// </summary>
	public void DispEnemySign()
	{
		for (int i = 0; i < GroundManager.groundDepth; i++)
		{
			if (_warningTime[i] > 0f)
			{
				_enemySign.SetWarn(i, EnemySign.SignMode.Start);
			}
		}
		for (int j = 0; j < GroundManager.groundDepth * GroundManager.groundWidth; j++)
		{
			if (_warningCircleTime[j] > 0f)
			{
				_enemySign.SetCircleWarn(j % GroundManager.groundWidth, j / GroundManager.groundWidth, EnemySign.SignMode.Start);
			}
		}
	}

	public void HideEnemySign()
	{
		for (int i = 0; i < GroundManager.groundDepth; i++)
		{
			_enemySign.SetWarn(i, EnemySign.SignMode.Off);
		}
		for (int j = 0; j < GroundManager.groundDepth * GroundManager.groundWidth; j++)
		{
			_enemySign.SetCircleWarn(j % GroundManager.groundWidth, j / GroundManager.groundWidth, EnemySign.SignMode.Off);
		}
	}

	/// <summary>
	/// The gauge holds an absolute battle time: now 40 with max 15 stores 55. Counting is enabled
	/// under PvPDefault or win condition 2.
	/// </summary>
	public void UpdateCaptaimManaCount()
	{
		if (_playerManager.PlayerShip == null || _playerManager.PlayerShip._battleParamInfo == null)
		{
			return;
		}
		_playerManager.PlayerShip._battleParamInfo.shipManaGauge = BattleManager.Get()._battleTime + _playerManager.PlayerShip._battleParamInfo.shipManaGaugeMax;
		if (BattleDataManager.battle.rule.rule == HeavenRule.PvPDefault)
		{
			_playerManager.PlayerShip._battleParamInfo.isShipManaCountExec = true;
		}
		else if (IsWinCond(2))
		{
			_playerManager.PlayerShip._battleParamInfo.isShipManaCountExec = true;
		}
		else
		{
			_playerManager.PlayerShip._battleParamInfo.isShipManaCountExec = false;
		}
	}

	/// <summary>
	/// Restarts the current wave after a continue. Every alive enemy is hidden at its start
	/// position with hp cut by CONTINUE_LIFE_RATE (minimum 10) and its skills, abilities and status
	/// reset. Emission then restarts from the first entry with warnings re-armed, started pools
	/// stopped and emptied, and timers refilled.
	/// </summary>
	public void ContinueEnemy()
	{
		_interfaceManager.MarkerReset();
		CharaManager.Search(TagChara.Enemy, TagMove.All, TagStatus.Alive).SafeForEach(delegate(CharaBehavior cb)
		{
			cb._transform.position = cb._charaParamInfo.startPos;
			cb.SetActive(false);
			if (cb._statusGauge != null)
			{
				cb._statusGauge.QueueClear();
			}
			cb._battleParamInfo.hp = (int)((float)cb._battleParamInfo.hp * Constants.CONTINUE_LIFE_RATE);
			if (cb._battleParamInfo.hp <= 10)
			{
				cb._battleParamInfo.hp = 10;
			}
			if (cb._marker != null)
			{
				cb._marker.RangeStage = CharaMarker.DispRangeState.Off;
				cb._marker.MindRangeState = CharaMarker.DispMindRangeState.Off;
			}
			var behaviorArray = cb._behaviorArray;
			foreach (baseBehavior baseBehavior in behaviorArray)
			{
				if (baseBehavior is bhSkill)
				{
					bhSkill bhSkill2 = baseBehavior as bhSkill;
					bhSkill2.ContinueSkillInit();
				}
			}
			cb._battleParamInfo.abilityData.ContinueEnemyStatus();
			if (cb._battleParamInfo.moveType != MOVE_TYPE.SHIP)
			{
				cb._battleParamInfo.abilityData.ExecGameStart();
			}
			if (cb._battleShipData != null)
			{
				cb._battleShipData.Clear();
			}
			cb._charaStatus.InitParam(true);
			cb._animInfo.ChangeStopState(false);
		});
		_nNowEnemy = 0;
		_lastEmitTime = _battleManager._battleTime;
		EnesetList[] enesetList = BattleDataManager.enesetList;
		for (int i = 0; i < enesetList.Length; i++)
		{
			EnemyInfo[] enemy = enesetList[i].enemy;
			foreach (EnemyInfo enemyInfo in enemy)
			{
				enemyInfo.warningInfo = false;
			}
		}
		foreach (InfiniteEnemyData infiniteEnemy in infiniteEnemyList)
		{
			if (infiniteEnemy.isPopStart)
			{
				infiniteEnemy.isPopStart = false;
				infiniteEnemy.idxList.Clear();
			}
		}
		// The elapsed mission time moves into SaveTimer before the timer restarts.
		MissionDataManager.Inst.SaveTimer += MissionDataManager.Inst.Timer;
		MissionDataManager.Inst.Timer = 0f;
		if (IsRaidBattle)
		{
			RaidLimitTime = BattleDataManager.limit_time;
			_interfaceManager.SetTimerOnOff(true);
			_interfaceManager.SetTimeCounter(RaidLimitTime);
		}
		else
		{
			EnesetList nowEneset = BattleDataManager.GetNowEneset(_nNowWave);
			LimitTime = nowEneset.time;
			_interfaceManager.SetTimerOnOff(LimitTime > 0f);
			_interfaceManager.SetTimeCounter(LimitTime);
		}
		_interfaceManager.SetRuleOnOff(true);
		IsLose = false;
		IsTimeUpLose = false;
		IsOverLine = false;
		PlayerManager.Get().SetWaitAutoTime();
		waveStartBattleTime = _battleManager._battleTime;
		// Forced, so listeners are notified even when the mode is already Battle.
		ChangeWaveMode(WaveMode.Battle, forced: true);
	}

	/// <summary>
	/// A waveNo of -1 means the current wave.
	/// </summary>
	public bool IsWinCond(int winCond, int waveNo = -1)
	{
		if (waveNo == -1)
		{
			waveNo = _nNowWave;
		}
		return WinCondition.Instance.GetWinCond(BattleDataManager.enemy_wave, waveNo) == winCond;
	}

	public void HideWaveRule()
	{
		if (!(_interfaceManager == null) && !(_interfaceManager._panelBattleGUI == null))
		{
			_interfaceManager._panelBattleGUI.HideWaveRule();
		}
	}

	public void DispWaveRule()
	{
		if (_interfaceManager == null || _interfaceManager._panelBattleGUI == null)
		{
			return;
		}
		EnesetList nowEneset = BattleDataManager.GetNowEneset(_nNowWave);
		_interfaceManager.GetBattleGUI().SetWaveRule(WinCondition.Instance.GetWinCondName(nowEneset.win_cond));
		_interfaceManager._panelBattleGUI.DispWaveRule();
		if (IsRaidBattle)
		{
			_interfaceManager.SetTimerOnOff(true);
			_interfaceManager.SetTimeCounter(RaidLimitTime);
		}
		else
		{
			_interfaceManager.SetTimerOnOff(LimitTime > 0f);
			_interfaceManager.SetTimeCounter(LimitTime);
		}
		_interfaceManager.SetRuleOnOff(true);
		PlayerManager.Get().SetWaitAutoTime();
		UpdateCaptaimManaCount();
	}

	/// <summary>
	/// Shows the next entry at once, without touching _lastEmitTime or warnings; it does nothing
	/// when no entries remain.
	/// </summary>
	public void GenerateNextEnemyForced()
	{
		EnesetList nowEneset = BattleDataManager.GetNowEneset(_nNowWave);
		if (_nNowEnemy < nowEneset.enemy.Length)
		{
			EnemyInfo info = nowEneset.enemy[_nNowEnemy];
			AppearEnemy(info);
			_nNowEnemy++;
		}
	}

	/// <summary>
	/// Stocks mana type 10 and animates it from a fixed GUI position.
	/// </summary>
	public void AddMana()
	{
		int manaType = 10;
		manaStocker.Add(manaType);
		if (_interfaceManager._enemyPanelManaGage != null)
		{
			Vector3 guiPos = new Vector3(-1.45f, -0.63f, 0f);
			_interfaceManager._enemyPanelManaGage.ProduceManaFromGUIPosition(manaType, guiPos);
		}
	}

	public void AddMana(int manaType, Vector2 guiPos)
	{
		manaStocker.Add(manaType);
		if (_interfaceManager._enemyPanelManaGage != null)
		{
			_interfaceManager._enemyPanelManaGage.ProduceManaFromGUIPosition(manaType, guiPos);
		}
	}

	public void ManaActivate(int[] manaData)
	{
		manaStocker.ManaActivate(manaData, null);
	}

	public bool HasEnoughMana(int[] manaData)
	{
		return manaStocker.HasEnoughMana(manaData);
	}

	/// <summary>
	/// Activates the cost first. SetActiveEffect reads ActiveIndices before RemoveActiveMana runs,
	/// and RemoveMana reads it afterwards.
	/// </summary>
	public void RemoveManaActive(int[] manaData)
	{
		manaStocker.ManaActivate(manaData, null);
		if (_interfaceManager._enemyPanelManaGage != null)
		{
			_interfaceManager._enemyPanelManaGage.SetActiveEffect(manaStocker.ActiveIndices);
		}
		manaStocker.RemoveActiveMana();
		if (_interfaceManager._enemyPanelManaGage != null)
		{
			_interfaceManager._enemyPanelManaGage.RemoveMana(manaStocker.ActiveIndices);
		}
	}

	public void UseCore(CharaBehavior cb)
	{
		RemoveManaActive(cb._battleParamInfo.skill.cost);
	}
}
