/*
 * Runs the player side of a battle as a scene singleton. It builds the party and an optional
 * battleship from BattleDataManager data, and fills a shared ManaStocker. Every core change is
 * mirrored to either the PVP interface or the normal mana gauge. Skill, combo-skill and mind
 * commands become request flags on characters. Update gates all work on the battle sequence, lets
 * the skill-chain window decay, and drives the captain cutin: SetCaptainCutin raises a request,
 * the cutin's callback EndCaptainCutin starts a countdown, and the countdown's end resumes play.
 * Start must run before GenerateParty, because it creates the ability creator, the
 * BattleShipRecover and the chain list that party generation and skills use.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Battle;

public class PlayerManager : MonoBehaviour
{
  
	/// <summary>
	/// Singleton slot filled by the first instance to run Awake; later instances leave it
	/// unchanged, and Get returns it.
	/// </summary>
	private static PlayerManager _mgr = null;

	BattleManager _battleManager;
	InterfaceManager _interfaceManager;

	/// <summary>
	/// Created in Start and disposed in OnDestroy; the ship-button, hangar and recover-status
	/// helpers below check it for null first.
	/// </summary>
	private BattleShip.BattleShipRecover _shipRecover;
 
	/// <summary>
	/// True from SetCaptainCutin until EndCaptainCutin runs, and GenerateParty also clears it;
	/// IsCaptainCutinWait reports it.
	/// </summary>
	bool _isCaptainCtuinExec;
	/// <summary>
	/// _isWaitCutin and _cutinWaitCounter form the post-cutin pause: EndCaptainCutin sets both, and
	/// Update counts the counter down before resuming play.
	/// </summary>
	bool _isWaitCutin;
	float _cutinWaitCounter;
	int _shipAbilityId;

	public AbilityCreator abilityCreater;
    /// <summary>
    /// Created with ManaStockNumMax (10) as its argument; every add, activate and remove in this
    /// class goes through it first and is then mirrored onto the PVP interface or the mana gauge
    /// panel.
    /// </summary>
    public Battle.ManaStocker manaStocker = new Battle.ManaStocker(ManaStockNumMax);

    /// <summary>
    /// Time left in the skill chain window; ExecSkill and ExecCombiSkillMain reset it to 60, and
    /// Update empties the chain when it runs out.
    /// </summary>
    float _skillChainTimer;

    /// <summary>
    /// Character indices of the skills fired in the current chain, at most five and without
    /// repeats; its Count is the combo number passed to CalcCrossComboDamageRate.
    /// </summary>
    public List<int> _skillChainList { get; private set; }

	CharaBehavior _playerShip;

	public CharaBehavior PlayerShip {
		get {
			return _playerShip;
		}
	}

    /// <summary>
    /// Multiplied by 1.1 in EndCaptainCutin to get the pause after a captain cutin, so a value of 3
    /// gives 3.3 seconds; Start sets it to 0.
    /// </summary>
    public int _shipBuffCount { get; private set; }

	public const int FriendPosIdx = 14;
	public const int BattleUnitNum = 5;		// 戦闘人数
	public const int ReserveUnitNum = 2;		// 控え人数
    /// <summary>
    /// Besides sizing the stock, this value is passed to AddMana as the mana type of a rainbow
    /// core, as the comments in AddLeaderCore mark it.
    /// </summary>
    public const int ManaStockNumMax = 10; // 最大数
    /// <summary>
    /// _isCutinRequest is a request flag that Update consumes; _battleAttackSequenceEnable gates
    /// BattleShipAttackBtnEnable when it is called with seq_check.
    /// </summary>
    bool _isCutinRequest = false;
    bool _battleAttackSequenceEnable = false;

    /// <summary>
    /// Longest chain reached in this battle, updated in ExecSkill and ExecCombiSkillMain; the chain
    /// list never holds more than five entries, so this never exceeds five.
    /// </summary>
    public int MaxChainCombo { get; private set; }

    /// <summary>
    /// Returns false when the recover object or its hangar is missing, for example before Start;
    /// otherwise it asks the hangar.
    /// </summary>
    public bool IsDock( CharaBehavior cb_ ) 
    {
        if( _shipRecover == null || _shipRecover.Hanger == null ) 
        {
            return false;
        }

        return _shipRecover.Hanger.IsDock( cb_ );
    }

	/// <summary>
	/// Holds three heal amounts, all starting at zero.
	/// </summary>
	public class HealInfo
	{	
		public float heal;
		public float healAll;
		public float healWeak;

		public HealInfo()
		{
			heal = 0f;
			healAll = 0f;
			healWeak = 0f;
		}
	}

	public static PlayerManager Get() {
		return _mgr;
	}

	public bool IsManaFull {
		get { return manaStocker.IsFull; }
	}

	// Awake is called when the script instance is being loaded.
	void Awake() 
	{
		if( _mgr == null ) {
			_mgr = this;
		}
	}

	void OnDestroy()
    {
        // Removes the wave-mode handler added in Start; a new delegate for the same instance
        // method compares equal, so the unsubscribe matches.
        EnemyManager.OnWaveModeChange -= new EnemyManager.WaveModeChangeEvent(OnWaveModeChange);
		if( _shipRecover != null )
		{
			// Nulling the recover object after Dispose makes later ship-button calls see null and
			// do nothing.
			_shipRecover.Dispose();
			_shipRecover = null;
		}
	}

	// Use this for initialization
	void Start()
	{
		_battleManager = BattleManager.Get();

		abilityCreater = new AbilityCreator ();

		_interfaceManager = InterfaceManager.Get();

		_shipRecover = new BattleShip.BattleShipRecover( 5, 2 );

		_skillChainList = new List<int>();
        _skillChainTimer = 0;

        _isCaptainCtuinExec = false;
        _isWaitCutin = false;
        _cutinWaitCounter = 0f;

        _shipBuffCount = 0;

        // This is the only subscription; OnWaveModeChange then turns the battleship button on and
        // off as the wave mode changes.
        EnemyManager.OnWaveModeChange += new EnemyManager.WaveModeChangeEvent( OnWaveModeChange );
    }

    /// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update()
    {
        // First gate: outside the battle sequence (the PVP manager's sequence in PVP), nothing in
        // this frame runs, not even the ship recover or the chain timer.
        if( BattleDataManager.battle.rule.isPVP )
        {
            // PVP時
            if( PVPBattleManager.Inst.CurrentSequence != PVPBattleManager.BattleSequence.BATTLE )
            {
                // バトルフレームでない場合は処理しない
                return;
            }
        }
        else if( !_battleManager.IsBattleSequence )
        {
            // バトルフレームでない場合は処理しない
            return;
        }

        if( _shipRecover != null )
        {
            _shipRecover.Update();
        }

        // チュートリアル中は除く
        if( !Tutorial.TutorialManager.IsBattleTutorial )
        {
            // 連携更新
            if( _skillChainTimer > 0f )
            {
                // The chain timer uses BattleManagerCommon.GetDeltaTime, while the cutin wait
                // below uses Time.deltaTime. When the timer runs out the list empties, so the next
                // skill starts again at combo 1.
                _skillChainTimer -= BattleManagerCommon.GetDeltaTime(true);

                if(_skillChainTimer <= 0f )
                {
                    _skillChainList.Clear();
                }
            }
        }

        // Second gate: the cutin handling below runs only while the wave is in battle mode, so a
        // pending request stays pending through non-battle frames.
        if( BattleDataManager.battle.rule.isPVP )
        {
            if( !PVPWaveManager.Inst.IsBattleMode)
            {
                // バトルモードでない場合は処理しない
                return;
            }
        }
        else if( !EnemyManager.Get().IsBattleMode)
        {
            // バトルモードでない場合は処理しない
            return;
        }


		// Consumes the request once. It tints the ground, stops characters and pauses effects,
		// then asks CutinManager for the captain cutin with EndCaptainCutin as the completion
		// callback. _isWaitCutin is cleared, so a countdown left from an earlier cutin cannot
		// resume play during this one.
		if( _isCutinRequest )
		{
			GroundManager.Get().SetCaptaiSkillColor();
			_interfaceManager.ExecSkillStopChara( null );

			EffectParamManager.PauseEffects( false, false, null );
			_isCutinRequest = false;

			// カットイン要求
			_isWaitCutin = false;

			CutinManager.CaptainCutinRequest( BattleDataManager.party.cap ,EndCaptainCutin, string.Empty );
		}

		if( _isWaitCutin )
		{
			// Countdown after the cutin. At zero, non-PVP battles are unpaused and characters move
			// again; in both modes the background colour and effects are restored.
			_cutinWaitCounter -= Time.deltaTime;
			if( _cutinWaitCounter <= 0 )
			{
                if( BattleDataManager.battle.rule.isPVP )
                {
                }
                else 
                {
				    BattleManager.Get().PauseGame(false);
				    BattleManager.Get().SetSkillPause(false, _playerShip);
				    InterfaceManager.Get().MoveCharacters(null);
                }
                GroundManager.Get().ResetBGColor(false);

				EffectParamManager.PlayEffects();

				_isWaitCutin = false;
			}
        }
	}

	/// <summary>
	/// カットイン終了
	/// </summary>
	void EndCaptainCutin()
	{
        // Runs when the cutin ends: it starts the countdown, clears the exec flag and shows the
        // battleship attack button again.
        _isWaitCutin = true;
		_cutinWaitCounter = (float)_shipBuffCount * 1.1f;
		_isCaptainCtuinExec = false;

		// 戦艦攻撃ボタン再表示
		ShowBattleShipAttackBtn(true);
	}

	public bool IsCaptainCutinWait()
	{
		return _isCaptainCtuinExec;
	}

	// カットイン中かどうか ( 要求しているだけも含む )
	public bool IsCaptainCutinPlaying()
	{
		// True while a request is pending or the post-cutin countdown runs. Between Update
		// consuming the request and EndCaptainCutin firing, both flags are false;
		// IsCaptainCutinWait covers that span.
		return _isCutinRequest || _isWaitCutin;
	}

// ------------------------------------------------------------
// カットイン要求
// ------------------------------------------------------------
	public void SetCaptainCutin()
	{
		// Only raises flags; the cutin itself starts on the next Update frame that passes both
		// gates. Pending mana and damaged captain cutins are cancelled here.
		_isCutinRequest = true;
		_isCaptainCtuinExec = true;
		CutinManager.CaptainManaCutinCancel();
		CutinManager.CaptainDamagedCutinCancel();
	}

    /// <summary>
    /// Order of work: leader abilities without captain data, then the ship when the rule has one,
    /// then the units, then starting cores. After that come the ship recover and captain abilities,
    /// leader abilities, resist/start/event abilities, and finally selecting the first unit. With
    /// isContinue, units start in exAppear instead of exWait and the start bonus fires.
    /// </summary>
    public void GenerateParty( 
        bool isContinue, 
        SSvUnitParty party, 
        SSvUnit friend, 
        SSvSupport[] friendSupport, 
        HelperType helperType,
		daBattleRule rule
	){
		bool isRedPower = false;
		bool isBluePower = false;
		bool isyellowPower = false;

		// この段階ではキャップのアビリティはロードしない 
		abilityCreater.CreateLeaderAbility( party.unit, null, false );

	    BattleData.CreateBattleParam param = new BattleData.CreateBattleParam();
		// Tutorials ignore BattleDataManager.CostParamRatio and use a ratio of 1.
		float costRatio = BattleDataManager.CostParamRatio;
		if( Tutorial.TutorialManager.IsTutorial )
		{
			costRatio = 1.0f;
		}

		// idx is the character index handed to the factory; when a ship exists it takes 0, so
		// units start at 1, otherwise at 0.
		int idx = 0;
		var battleCharaList = new List< CharaBehavior >();

		// シップを召喚
		float ship_hp = 0;
		if( rule.IsPlayerShipRule() )
		{
			BattleParam shipParam = param.CreatePlayerShip ( party.cap , costRatio, out ship_hp, BattleDataManager.raid_param_player, BattleDataManager.core_rate );
	        Vector2 shipPos = RotPosUtility.GetShipPos(eCharaType.PLAYER,rule.line ,daBattleRule.GridScreen.Screen1);

			_playerShip = CharacterFactory.CreateCharacterFromPrefab ( eCharaType.PLAYER, shipParam, idx, shipPos, eDirectionType.LEFT ,null, false, false, DataContext.IsExistBattleShipAction(party.cap) );
			MissionDataManager.Inst.PlayerShip = _playerShip;
			idx++;
			_battleManager.addCharaBehavior ( _playerShip ,true);

			battleCharaList.Add(_playerShip);

			if( shipParam.cid > 0 )
			{
				VoiceManager.LoadCaptainVoice ( shipParam.cid );
			}

		    CutinManager.LoadCaptainTexture( shipParam.img_cap, shipParam.img_ship, party.cap.bid );
		}

        // Builds the spawn order: the first BattleUnitNum-1 (4) non-null party units, then the
        // friend if its bid is non-zero, then the rest of the party from slot 4 on. friendTag is
        // the friend's 1-based position: four units plus a friend gives friendTag 5, with the
        // friend at list index 4. With no friend it stays -1, so no index matches friendTag-1.
        List<SSvUnit> unitList = new List<SSvUnit>();
        int friendTag = -1;
        for ( int i = 0; i < BattleUnitNum-1; ++i ) 
        {
            if( i < party.unit.Length && party.unit[i] != null)
            {
                unitList.Add( party.unit[i] );
            }
        }
        if (friend != null && friend.bid != 0)
        {
            unitList.Add(friend);
            friendTag = unitList.Count;
        }
        for (int i = BattleUnitNum - 1; i < party.unit.Length; ++i)
        {
            if (i < party.unit.Length && party.unit[i] != null)
            {
                unitList.Add(party.unit[i]);
            }
        }

		// Party supports and the friend's supports are pooled, and each unit receives the whole
		// pool.
		List< SSvSupport > supportList = new List<SSvSupport> ( party.sup );
		if( friendSupport != null )
		{
			supportList.AddRange( friendSupport );
		}

		CharaBehavior firstChara = null;
		// Separate slot counters. Long attackers take back slots through _8half unless BattleGrid
		// is 9; every other unit takes front slots through _yhalf; the both-sides rule uses _yhalf
		// for all units.
		int _yhalf = 0;
		int _8half = 0;
		for ( int i = 0; i < unitList.Count; ++i ) 
		{
			//味方
			HelperType ht = HelperType.None;
			if (i == friendTag-1)
			{
				ht = helperType;
			}
			BattleParam unitParam = param.CreatePlayer( unitList[i],   supportList.ToArray(), costRatio, ht, BattleDataManager.raid_param_player );

			// 最初のユニットに合わせる
			Vector2 unitPos;
			eDirectionType unitDir = eDirectionType.LEFT;
			if ( rule.rule == daBattleRule.HeavenRule.BothSides )
			{
				unitPos = getBothRueStartPos(_yhalf,out unitDir);
				_yhalf++;
			}
			else if(Constants.IsLongAttacker(unitParam.jobType)&&BattleDataManager.battle.rule.BattleGrid != 9)
			{
                unitPos = getStartPos(_8half, true, rule.line == daBattleRule.GridLine.Line4);
				_8half++;
			}
			else
			{
				unitPos = getStartPos(_yhalf, false, rule.line == daBattleRule.GridLine.Line4);
				_yhalf++;
			}
			CharaBehavior cb = CharacterFactory.CreateCharacterFromPrefab ( eCharaType.PLAYER, unitParam, idx, unitPos, unitDir );
			_battleManager.addCharaBehavior ( cb ,true);
			if (i == 0)
			{
				firstChara = cb;
			}
			// A continuing party plays the appear behaviour; a fresh party waits.
			if (isContinue)
			{
				cb.SetExBehaviorMode(eBehaviorMode.exAppear);
			}
			else
			{
				cb.SetExBehaviorMode(eBehaviorMode.exWait);
			}

			battleCharaList.Add(cb);
			CutinManager.LoadPilotTexture ( unitParam.img_pilot );
			CutinManager.LoadPilotLive2DResorces ( unitParam.live2d_pilot );

			if( unitParam.skill_normal.voice_id > 0 )
			{
				VoiceManager.LoadPilotVoice( unitParam.skill_normal.voice_id );
			}
			if ( unitParam.mind.voice_id > 0 )
			{
				VoiceManager.LoadPilotVoice ( unitParam.mind.voice_id );
			}
			if ( unitParam.cid > 0 )
			{
				VoiceManager.LoadUnitVoice ( unitParam.cid );
			}

            idx++;

			// コア対象色を確認 
			var type = BattleData.BattleDataUtil.GetManaType( unitParam.jobType );

			switch( (BattleData.BattleDataUtil.ManaType)type )
            {
                case BattleData.BattleDataUtil.ManaType.RED:
                    isRedPower = true;
                    break;
                case BattleData.BattleDataUtil.ManaType.BLUE:
                    isBluePower = true;
                    break;
                case BattleData.BattleDataUtil.ManaType.YELLOW:
                    isyellowPower = true;
                    break;
                case BattleData.BattleDataUtil.ManaType.MIX:
                    isRedPower = true;
                    isBluePower = true;
                    isyellowPower = true;
                    break;
            }
        }
        // 初期ブースト追加
		if ( isRedPower )
		{
			for (int c=0;c<BattleDataManager.red_core;c++)
			{
				PlayerManager.Get().AddMana (1,false);
			}
		}
		if ( isBluePower )
		{
			for (int c=0;c<BattleDataManager.blue_core;c++)
			{
				PlayerManager.Get().AddMana (2,false);
			}
		}
		if ( isyellowPower )
		{
			for (int c=0;c<BattleDataManager.yellow_core;c++)
			{
				PlayerManager.Get().AddMana (0,false);
			}
		}

		for (int c=0;c<BattleDataManager.rainbow_core;c++)
		{
			PlayerManager.Get().AddMana (ManaStockNumMax, false);
		}
        
		// 戦艦攻撃ボタン初期化
		if( rule.IsPlayerShipRule() )
		{
			float hp = 1f;
			ship_hp *= hp;
			// The recover object receives the full character list, including the ship, before
			// captain abilities are created; AddCapAbility is then handed the filled object.
			_shipRecover.Set( battleCharaList, ship_hp, party, isContinue );

			// 所持してるキャプテンスキルをロード  
			abilityCreater.CreateCapAbility( party.cap );
			abilityCreater.AddCapAbility( _playerShip, battleCharaList, _shipRecover );

			// The cutin hooks are wired only when a ship exists; the wave and start bonus hooks
			// are wired under every rule.
			EnemyManager.Get().StartCutinAction = abilityCreater.SendStartCutin;
			EnemyManager.Get().WaveCutinAction = abilityCreater.SendWaveCaptainCutin;
		}
		EnemyManager.Get().WaveBonusAction = abilityCreater.SendParamUpWaveBonus;
		EnemyManager.Get().StartBonusAction = abilityCreater.SendParamStartUpBonus;

		// リーダースキルを追加 
		abilityCreater.AddLeaderAbility(battleCharaList);

		// Resist, start and event-specific abilities run in that order over the same list, after
		// the leader abilities were added.
		AbilityManager.ExecResistAbility( battleCharaList, isContinue );

        AbilityManager.ExecStartAbility( battleCharaList );

        AbilityManager.ExecEventSpecificAbility( battleCharaList );

		// Clears any captain cutin marker left from an earlier party, as happens on a continue.
		_isCaptainCtuinExec = false;

		// 初期設定
		if( rule.IsPlayerShipRule() )
		{
			if ( _shipRecover != null )
			{
				// Ship HP is filled last, after Set and all ability passes.
				_shipRecover.SetHPFull();
			}
		}

		// Only a continue fires the start bonus here.
		if( isContinue )
		{
			if( EnemyManager.Get().StartBonusAction != null )
				EnemyManager.Get().StartBonusAction();
		}

		// Counts every spawned unit, including the friend but not the ship.
		WinCondition.Instance.FirstPartyNum = unitList.Count;
		CharaManager.SelectChara(firstChara);
	}
    
	public void SetWaitAutoTime()
	{
        // Calls SetWaitAutoTime on every player character found by the search, dead or alive.
        CharaManager.Search(eCharaType.PLAYER, TagMove.Chara, TagStatus.All).SafeForEach(chara => chara.SetWaitAutoTime());
	}

	public void GenerateEnemyManaBonus( Vector3 pos, int mana )
	{
		// Drops mana values that Constants.IsActiveMana rejects; otherwise it adds a core produced
		// from the given GUI position.
		if( !Constants.IsActiveMana( mana ) )
        {
            return;
		}

		// 回復
		AddManaFromGUIPosition( mana, pos);
		
		return ;
	} 


	/// <summary>
	/// Grants one core, chosen by the alive unit at position 1. If that unit is dead, nothing is
	/// granted. CANNON or BRAVE gets a rainbow core, three or more distinct jobs among the alive
	/// party also give a rainbow core, and anything else gets the captain's own colour.
	/// </summary>
	public void AddLeaderCore()
	{
		var battleList = CharaManager.Search(TagChara.Player, TagMove.Chara, TagStatus.Alive).Copy();
		var captain = battleList.Find( t => t._battleParamInfo.posi == 1 );

		if (captain == null)
		{
			return; // キャップテンが死んでいる
		}
		if (captain._battleParamInfo.jobType == JOB_TYPE.CANNON || captain._battleParamInfo.jobType == JOB_TYPE.BRAVE)
		{
			AddMana(ManaStockNumMax, true); // 虹を追加
		}
		else 
		{
			// The captain is already in battleList, so adding it first changes nothing, and the
			// HashSet counts distinct jobs. For example, jobs A, A, B give a count of 2 and the
			// captain's colour; A, B, C give 3 and a rainbow core.
			var jobSet = new HashSet<JOB_TYPE>();
			jobSet.Add(captain._battleParamInfo.jobType);
			foreach (var chara in battleList)
			{
				jobSet.Add(chara._battleParamInfo.jobType);
			}

			if (jobSet.Count > 2) // ジョブが3種類以上なら虹
			{
				AddMana(ManaStockNumMax, true); // 虹を追加
			}
			else 
			{
				AddMana(BattleData.BattleDataUtil.GetManaColor(captain._battleParamInfo.jobType), true);
			}
		}
	}
    
	/// <summary>
	/// Removes every player character found with TagMove.All and clears the ship area. It then
	/// regenerates the party with isContinue true, so units play the appear behaviour and the start
	/// bonus fires.
	/// </summary>
	public void ContinueParty()
	{
		CharaManager.Search(TagChara.Player, TagMove.All, TagStatus.All).SafeForEach(chara =>
		{
			if( chara._statusGauge != null )
			{
				chara._statusGauge.QueueClear();
			}
            _battleManager.deleteCharaBehavior ( chara ,true);
		});

		if( GroundManager.Get() != null )
		{
			GroundManager.Get().ClearShipArea();
		}
        
		// 戦闘メンバーを生成
		GenerateParty(true, BattleDataManager.party, BattleDataManager.friend, BattleDataManager.friend_support, BattleDataManager.helper_type, BattleDataManager.battle.rule);
        
		// 戦艦攻撃ボタン初期化
		ShowBattleShipAttackBtn( true );
	}

	/// <summary>
	/// スキル発動
	/// </summary>
	/// <param name="chara"></param>
	public void ExecSkill ( CharaBehavior chara )
	{
		// Does nothing for non-player characters, or while any alive ship can fire its attack
		// action.
		if( !chara._charaParamInfo.IsPlayerChara ) 
        {
            return;
		} 
		
		// 特殊攻撃発射中は無効
		if( IsBattleShipAttackRequest() )
		{
			return ;
		}

		InterfaceManager.Get()._panelBattleGUI.ChangeButtonVisible( false );

		// カメラワーク再生
		CameraManager.Get().SetZoomChara( chara._transform.position, 1f, 2f, 31f );

		InterfaceManager.Get().ExecSkillStopChara( chara );

		EffectParamManager.PauseEffects( false, false, null );

		// 連携スキル用のリストに追加
		_skillChainTimer = 60f;
        // Chain rule: reusing a character already in the chain, or firing a sixth skill, restarts
        // the chain. For example, indices 2, 4, 1 give combo 3; firing 4 again clears the list and
        // leaves [4], combo 1.
        if ( _skillChainList.Contains( chara._charaParamInfo.index ) )
        {
            _skillChainList.Clear();
        }
        else if( _skillChainList.Count >= 5 )
        {
            _skillChainList.Clear();
        }
        _skillChainList.Add( chara._charaParamInfo.index );
        chara._battleParamInfo.CalcCrossComboDamageRate(_skillChainList.Count);

		// 属性コアスキルダメージ倍率の計算
        chara._battleParamInfo.abilityData.CalcSkillCoreDamageRate( manaStocker.ActiveIndices.Count );

        // 最大連続数記録
        if (_skillChainList.Count > MaxChainCombo)
        {
            MaxChainCombo = _skillChainList.Count;
        }

		// UseCore spends this character's cores; then the ship command is disabled and the skill
		// request flag is raised.
		UseCore ( chara );

        // 戦艦コマンド使えなくする
		BattleShipAttackBtnEnable ( false);

		// スキル発動要求
		chara._charaParamInfo.skillRequest = true;
	}

	public void ExecCombiSkillMain ( CharaBehavior chara )
	{
		if( !chara._charaParamInfo.IsPlayerChara ) 
		{
			return;
		} 

		// 特殊攻撃発射中は無効
		if( IsBattleShipAttackRequest() )
		{
			return;
		}

		InterfaceManager.Get()._panelBattleGUI.ChangeButtonVisible( false );
		CameraManager.Get().SetZoomChara( chara._transform.position, 1f, 2f, 31f );
		InterfaceManager.Get().ExecSkillStopChara( chara );

		EffectParamManager.PauseEffects( false, false, null );


		// 連携スキル用のリストに追加
		_skillChainTimer = 60f;
		if ( _skillChainList.Contains( chara._charaParamInfo.index ) )
		{
			_skillChainList.Clear();
		}
		else if( _skillChainList.Count >= 5 )
		{
			_skillChainList.Clear();
		}
		_skillChainList.Add( chara._charaParamInfo.index );
		chara._battleParamInfo.CalcCrossComboDamageRate(_skillChainList.Count);


		// 属性コアスキルダメージ倍率の計算
		chara._battleParamInfo.abilityData.CalcSkillCoreDamageRate( manaStocker.ActiveIndices.Count );

		// 最大連続数記録
		if (_skillChainList.Count > MaxChainCombo)
		{
			MaxChainCombo = _skillChainList.Count;
		}

		// The cores are paid for by CharaManager.GetCombiSkillCurrent, not by the character passed
		// in.
		UseCore ( Battle.CharaManager.GetCombiSkillCurrent() );

		// 戦艦コマンド使えなくする
		BattleShipAttackBtnEnable ( false);

		// スキル発動要求
		chara._charaParamInfo.skillRequest = true;
	}

	/// <summary>
	/// Sub participant of a combi skill: it only raises the request, with no chain, core, camera or
	/// button changes.
	/// </summary>
	public void ExecCombiSkillSub ( CharaBehavior chara )
	{
		if( !chara._charaParamInfo.IsPlayerChara ) 
		{
			return;
		} 

		// 特殊攻撃発射中は無効
		if( IsBattleShipAttackRequest() )
		{
			return;
		}

		// スキル発動要求
		chara._charaParamInfo.skillRequest = true;
	}

	public void ExecPVPAtk()
	{	
		PVPWaveManager.Inst.CharaActionManager.SelectedCommand( PvPCharaAction.AttackType.NORMAL );
	}

	// コアが足りてるかどうかを問わず、使用する。
	public void UseCore ( CharaBehavior cb )
	{
        // PVP activates the skill's own cost on the stocker; other modes activate CharaManager's
        // current cost and max cost through ManaActivate. In both modes the display is updated
        // from ActiveIndices before RemoveActiveMana deletes those cores.
        if ( BattleDataManager.battle.rule.isPVP )
        {
            manaStocker.ManaActivate( cb._battleParamInfo.skill.cost );
            PVPInterfaceManager.Inst.ActiveMana( eCharaType.PLAYER, manaStocker.ActiveIndices);
            PVPInterfaceManager.Inst.RemoveMana( eCharaType.PLAYER, manaStocker.ActiveIndices); 
        }
        else 
        {
            Get().ManaActivate( Battle.CharaManager.CurrentManaCost, Battle.CharaManager.CurrentManaMaxCost );
            _interfaceManager._panelManaGage.SetActiveEffect( manaStocker.ActiveIndices );
            _interfaceManager._panelManaGage.RemoveMana( manaStocker.ActiveIndices );
        }

        // 実際にコアを削除
        manaStocker.RemoveActiveMana();
    }

    /// <summary>
    /// Acts only in PVP; in other modes it does nothing.
    /// </summary>
    public void UseCore ( int[] cost )
    {
        if ( BattleDataManager.battle.rule.isPVP )
        {
            manaStocker.ManaActivate( cost );
            PVPInterfaceManager.Inst.ActiveMana( eCharaType.PLAYER, manaStocker.ActiveIndices);
            PVPInterfaceManager.Inst.RemoveMana( eCharaType.PLAYER, manaStocker.ActiveIndices); 

            // 実際にコアを削除
            manaStocker.RemoveActiveMana();
        }
    }

	/// <summary>
	/// マインド発動
	/// </summary>
	/// <param name="chara"></param>
	public bool ExecMind ( CharaBehavior chara )
	{
        // PVP時
        if ( BattleDataManager.battle.rule.isPVP )
        {
			// In PVP the command goes to the PVP action manager, and chara is not checked.
			return PVPWaveManager.Inst.CharaActionManager.SelectedCommand( PvPCharaAction.AttackType.MIND );
        }

		// Returns false without side effects for non-player characters or while a ship attack can
		// be fired; otherwise it disables the ship command and raises the mind request.
		if( !chara._charaParamInfo.IsPlayerChara ) 
			return false;
		
		// 特殊攻撃発射中は無効
		if( IsBattleShipAttackRequest() )
		{
			return false;
		}
		
		// 戦艦コマンド使えなくする
		BattleShipAttackBtnEnable ( false);

		// スキル発動要求
		chara._charaParamInfo.mindRequest = true;
		
		return true;
	}

	public int GetDeadNum(  ) 
	{
		
		// Counts by IsAlive, whereas PlayerAllDead counts by hp > 0.
		return Battle.CharaManager.Search( Battle.TagChara.Player ,Battle.TagMove.All ,Battle.TagStatus.All ).Count(chara => !chara.IsAlive());
	}

	/// <summary>
	/// リザルトモードに変更
	/// </summary>
	public void ExecResult( ) 
	{
        // posIndex counts only non-guest characters, in rows of three. Indices 0 to 2 go to x 2.1,
        // 3.7, 5.3 at y 10; later ones go to x 2.9, 4.5, and so on at y 8.9, z -5.8. Guests keep
        // the default (6.9, 10, -7.5) and use no slot.
        var posIndex = 0;
        CharaManager.Search(TagChara.Player, TagMove.All, TagStatus.All).SafeForEach(chr =>
		{
            // 召喚誘導演出用に再度表示
            if ( !chr._charaParamInfo.isActive )
            {
                // Inactive characters are moved to GroundManager position (6, 1) before being
                // shown.
                chr._transform.position = GroundManager.GetPos( 6, 1, false);
            }
			chr.SetActive( true );

			//ステータスバーを出す場合はコメントアウト
			if( chr._marker != null )
			{
				chr._marker.SetVisible( false );
			}
			var rangeScope = chr._transform.Find( "Scope" );
			if( rangeScope != null )
			{
				rangeScope.gameObject.SetActive( false );
			}

			if( chr._statusGauge != null )
			{
				chr._statusGauge.SetActive( false );
			}

			// The behaviour returned for exResult is cast so its target position can be set below.
			exResult behavior = (exResult)chr.SetExBehaviorMode (eBehaviorMode.exResult);
			Vector3 resultPos = new Vector3(6.9f, 10.0f, -7.5f);

            if ( chr._battleParamInfo.helperType != HelperType.Guest )
            {
                if (posIndex < 3)
                {
                    resultPos = new Vector3(2.1f + 1.6f * posIndex, 10.0f, -7.5f);
                }
                else
                {
                    resultPos = new Vector3(2.9f + 1.6f * (posIndex - 3), 8.9f, -5.8f);
                }
                posIndex++;
            }

			behavior.SetTargetPosition( resultPos );
		});
	}


	/// <summary>
	/// 待機場所に戻る
	/// </summary>
	public void ExecWarpBack( )
	{
        // Resets each alive player to its recorded start position and clears the move and enemy
        // targets so no move resumes; it then faces the character left and sets the wait
        // animation.
        Battle.CharaManager.Search(TagChara.Player, TagMove.All, TagStatus.Alive).ReadonlyForEach(chr =>
		{
			chr.transform.position = chr._charaParamInfo.startPos;		
			chr._moveInfo.moveTarget = chr.transform.position;
			chr._moveInfo.returnTarget = chr.transform.position;
			chr._moveInfo.isMoveReq = false;
			chr._moveInfo.enemyTarget = null;
			chr._moveInfo.directionType = eDirectionType.LEFT;
			chr._animInfo.SetState(eCharaState.Wait);
        });
	}

	/// <summary>
	/// キャプテンアビリティ演出が実行されたかどうか
	/// </summary>
	/// <returns></returns>
	public bool IsExecStartCaptainCutin()
	{
		if( AbilityManager.shipStartList.Contains ( _shipAbilityId ) )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// コアゲージを増やす
	/// </summary>
	/// <param name="manaType"></param>
	/// <param name="guiPos"></param>
	public void AddManaFromGUIPosition ( int manaType ,Vector3 guiPos )
	{
        // The stocker is updated first; then the PVP interface or the gauge shows the new core
        // from guiPos.
        manaStocker.Add(manaType);

        if ( BattleDataManager.battle.rule.isPVP )
        {
            PVPInterfaceManager.Inst.AddMana( eCharaType.PLAYER, manaType, guiPos );
        }
        else
        {
            _interfaceManager._panelManaGage.ProduceManaFromGUIPosition(manaType, guiPos);
        }
	}
	/// <summary>
	/// isPlaySE passes through to the display; GenerateParty passes false for starting cores, while
	/// AddLeaderCore passes true.
	/// </summary>
	public void AddMana ( int manaType , bool isPlaySE = true )
	{
        manaStocker.Add(manaType);

        if ( BattleDataManager.battle.rule.isPVP )
        {
            PVPInterfaceManager.Inst.AddMana( eCharaType.PLAYER, manaType, isPlaySE );
        }
        else
        {
            _interfaceManager._panelManaGage.ProduceMana(manaType, isPlaySE);
        }
	}

	public void RefreshManaList()
	{
		// If any active job is BRAVE or CANNON, nothing is removed. Otherwise, the element types
		// of the active jobs plus the rainbow type form the list given to RemoveManaAll on both
		// the stocker and the matching display.
		var list = FindChara.GetActiveJobType(false);
		if (list.Contains(JOB_TYPE.BRAVE)) //	ブレイブ
		{
			return;
		}
		else if (list.Contains(JOB_TYPE.CANNON)) //	キャノン
		{
			return;
		}

		List< int > ignoreManaTypeList = new List< int >(); 
		list.ForEach(jobType =>
		{
			ignoreManaTypeList.AddSafely(Constants.ConvertToElementType(jobType));
		});
		ignoreManaTypeList.AddSafely(ManaStockNumMax);
        manaStocker.RemoveManaAll(ignoreManaTypeList);

        if ( BattleDataManager.battle.rule.isPVP )
        {
            PVPInterfaceManager.Inst.RemoveManaAll( eCharaType.PLAYER, ignoreManaTypeList);
        }
        else
        {
			_interfaceManager._panelManaGage.RemoveManaAll( ignoreManaTypeList );
			// Only the non-PVP path also clears the active highlight on the stocker and the gauge.
			ClearActiveState();
        }
	}

	public void ManaActivate( int[] manaData, int[] maxManaData )
	{
		// Marks cores as active on the stocker and highlights them on the gauge without removing
		// them; UseCore calls this outside PVP.
		manaStocker.ManaActivate(manaData, maxManaData);
		_interfaceManager._panelManaGage.SetActiveEffect(manaStocker.ActiveIndices);
	}

	public void ClearActiveState()
	{
        manaStocker.ClearActiveState();
		_interfaceManager._panelManaGage.ClearActiveEffect();
	}

	/// <summary>
	/// コマンドが使用可能かどうか
	/// </summary>
	/// <param name="manaData"></param>
	public bool HasEnoughMana( int[] manaData )
	{
		return manaStocker.HasEnoughMana( manaData );
	}

	public BattleShip.RecoverStatus GetRecoverStatus( CharaBehavior chara )
	{
		// Returns null when there is no recover object, otherwise the recover object's status for
		// the character.
		if( _shipRecover == null )
		{
			return null;
		}
		return _shipRecover.GetRecoverStatus( chara );
	}

	/// <summary>
	/// 復活命令
	/// </summary>
	public void ExAppear()
	{
        // Puts every player character into exAppear, and plays the appear on both PVP battleship
        // attack managers when they exist.
        Battle.CharaManager.Search(TagChara.Player, TagMove.Chara, TagStatus.All).ReadonlyForEach(chara =>
            chara.SetExBehaviorMode(eBehaviorMode.exAppear)
        );

        if ( PVPPlayerBattleShipAttackManager.Inst != null )
        {
            PVPPlayerBattleShipAttackManager.Inst.ShowExAppear();
        }

        if ( PVPEnemyBattleShipAttackManager.Inst != null )
        {
            PVPEnemyBattleShipAttackManager.Inst.ShowExAppear();
        }
	}

	public bool IsAllExAppear()
	{
		// False while any active player character is still in the appear behaviour, or, in PVP,
		// while either battleship attack character is; true otherwise.
		if( Battle.CharaManager.Search(TagChara.Player, TagMove.Chara, TagStatus.Active).Any(chara => chara.IsExAppearBehavior()) )
			return false;

        if ( BattleDataManager.battle.rule.isPVP )
        {
            if ( PVPPlayerBattleShipAttackManager.Inst != null &&
                 PVPPlayerBattleShipAttackManager.Inst.Chara != null &&
                 PVPPlayerBattleShipAttackManager.Inst.Chara.IsExAppearBehavior() )
                return false;

            if ( PVPEnemyBattleShipAttackManager.Inst != null &&
                 PVPEnemyBattleShipAttackManager.Inst.Chara != null &&
                 PVPEnemyBattleShipAttackManager.Inst.Chara.IsExAppearBehavior() )
                return false;
        }

		return true;
	}

	public bool PlayerAllDead()
	{
		var count = Battle.CharaManager.Search(TagChara.Player, TagMove.All, TagStatus.All).Count(t => t._battleParamInfo.hp > 0);
		return (count == 0);
	}

	public void ShowBattleShipAttackBtn( bool _show )
	{
		if( _shipRecover != null )
		{
			// Showing the button also re-arms the sequence flag; hiding it leaves the flag
			// unchanged.
			if (_show)  _battleAttackSequenceEnable = true;
			_shipRecover.ShowBattleShipAttackBtn( _show );
		}
	}

	public void BattleShipAttackBtnEnable( bool _enable , bool seq_check = false  )
	{
		if( _shipRecover != null )
		{
			// With seq_check, enabling is refused unless the sequence flag is set; disabling
			// always goes through.
			if (!_battleAttackSequenceEnable&&seq_check) _enable = false;
			_shipRecover.BattleShipAttackBtnEnable( _enable );
		}
	}

	public void SetActiveBattleShipIcon( bool _active )
	{
		if( _shipRecover != null )
		{
			_shipRecover.SetActiveBattleShipIcon( _active );
		}
	}

	/// <summary>
	/// 特殊攻撃が撃てるかどうか
	/// </summary>
	/// <returns></returns>
	public bool IsBattleShipAttackRequest( )
	{
        // Scans the ships of every side and returns true if any alive ship has its attack action
        // enabled. ExecSkill, ExecCombiSkillMain, ExecCombiSkillSub and ExecMind refuse to act
        // while this is true.
        bool enable = false;
        Battle.SearchResult result = Battle.CharaManager.Search(TagChara.All, TagMove.Ship, TagStatus.All);
        result.ReadonlyForEach(_chara =>
		{
			if (!_chara.IsAlive()) { return; }
			if (_chara._battleShipData != null && _chara._battleShipData.IsAttackActionEnable)
			{
				enable = true;
			}

        });

		return enable;
	}


	/// <summary>
	/// 開始位置を取得する
	/// </summary>
	/// <returns>The start position.</returns>
	/// <param name="posIndex">Position index.</param>
	private Vector2 getStartPos( int posIndex, bool isBack, bool is4Line = true)
	{
		// おおよそ縦に並べれば良いが、微妙に下がって並ぶようにしたい
		// 以下に個別に定義する

		// { x =0, y=2 }
		Vector2[] startPos = {
			new Vector2( 3, 2 ),
			new Vector2( 3, 1 ),
			new Vector2( 3, 3 ),
			new Vector2( 3, 0 ),
			new Vector2( 4, 0 ),
			new Vector2( 4, 1 ),
		};

		// { x =4, y=2 }
		Vector2[] startPosBack = {
			new Vector2( 4, 2 ),
			new Vector2( 4, 1 ),
			new Vector2( 4, 3 ),
			new Vector2( 4, 0 ),
			new Vector2( 3, 0 ),
			new Vector2( 3, 1 ),
		};

		// Indices outside 0 to 4 fall back to 0. Without four lines, indices from 2 upward skip
		// slot 2: index 3 becomes 4 and gives front (4, 0) or back (3, 0), and index 4 becomes 5.
		if( posIndex < 0 || posIndex >= 5 ) {
			posIndex = 0;
		}

        if ( !is4Line && posIndex >= 2 )
        {
            posIndex = posIndex + 1;
        }

		Vector2 pos;
		if ( isBack )
		{
			pos = startPosBack[posIndex];
		}
		else
		{
			pos = startPos[posIndex];
		}

        //一番広いのを基準に作っている為
        if (BattleDataManager.battle.rule.BattleGrid == 7)
        {
            pos.x += 1;
        }
        else if (BattleDataManager.battle.rule.BattleGrid == 9)
        {
            pos.x += 2;
        }
		return pos;
	}

	/// <summary>
	/// 開始位置を取得する
	/// </summary>
	/// <returns>The start position.</returns>
	/// <param name="posIndex">Position index.</param>
	private Vector2 getBothRueStartPos( int posIndex,out eDirectionType dir )
	{
		// おおよそ縦に並べれば良いが、微妙に下がって並ぶようにしたい
		// 以下に個別に定義する

		// { x =0, y=2 }
		Vector2[] startPos = {
			new Vector2( -1, 2 ),
			new Vector2( -1, 1 ),
			new Vector2( 0, 2 ),
			new Vector2( 0, 1 ),
			new Vector2( -1, 0 ),
			new Vector2( 0, 0 ),
		};

		// Out-of-range indices fall back to slot 0. Slots 2 and 3 sit at x 0 and face right, the
		// rest face left; for example, index 3 returns (0, 1) facing right.
		if( posIndex < 0 || posIndex >= startPos.Length ) 
		{
			posIndex = 0;
		}
		dir = eDirectionType.LEFT;

		if(posIndex == 2||posIndex == 3)
		{
			dir = eDirectionType.RIGHT;
		}
		return startPos[posIndex];
	}

	private void OnWaveModeChange( WaveMode current )
	{
		// Ignored without a recover object. Battle and TutorialPlay modes enable the button and
		// the sequence flag; every other mode disables both.
		if( _shipRecover == null ) 
			return;
			
		switch( current )
		{
		case WaveMode.Battle:
		case WaveMode.TutorialPlay:
			_battleAttackSequenceEnable = true;
			_shipRecover.BattleShipAttackBtnEnable( true );
			break;
		default:
			_battleAttackSequenceEnable = false;
			_shipRecover.BattleShipAttackBtnEnable( false );
			break;
		}
	}
}
