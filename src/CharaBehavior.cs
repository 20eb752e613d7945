using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Battle;
using Battle.Sound;
using Battle.Effect;
using Battle.UI;
using Stage;
using Tutorial;

/// <summary>
/// Unit component; the helper objects created in Awake all receive this instance and read its
/// fields, so they share its state.
/// </summary>
[Serializable]
public class CharaBehavior : MonoBehaviour
{
	#region public param

	/// <summary>
	/// Played through ExecEffect(string) when a dying unit has no explodePrefab of its own, and on
	/// each delayed ship or last-boss explosion in Update.
	/// </summary>
	public const string CharaExplosionPrefabPath = "Assets/Design/Prefabs/Effects/CharaCommon/eff_robo_break_explosion.prefab";
	public const string CharaStatusGuardPrefabPath = "Assets/Design/Prefabs/Effects/CharaCommon/eff_common_guard.prefab";
	public const string CharaAppearEffectPrefabPath = "Assets/Design/Prefabs/Effects/GameCommon/eff_unitset.prefab";
	public const string CharaInsideAppearEffectPrefabPath = "Assets/Design/Prefabs/Effects/GameCommon/eff_unitset_inside.prefab";
	public const string CriticalHitEffectPath = "Assets/Design/Prefabs/Effects/GameCommon/eff_common_game_critical.prefab";
	/// <summary>
	/// The first entry reuses CharaExplosionPrefabPath, but the next four repeat the other
	/// constants' paths as literals, so changing a constant does not change this list.
	/// </summary>
	public static readonly string[] RequiredCommonEffectPrefabs = new string[]
	{
			CharaExplosionPrefabPath,
			"Assets/Design/Prefabs/Effects/CharaCommon/eff_common_guard.prefab",
			"Assets/Design/Prefabs/Effects/GameCommon/eff_unitset.prefab",
			"Assets/Design/Prefabs/Effects/GameCommon/eff_unitset_inside.prefab",
			"Assets/Design/Prefabs/Effects/GameCommon/eff_common_game_critical.prefab",
			"Assets/Design/Prefabs/Effects/GameCommon/eff_unitset_reverse.prefab",
			"Assets/Design/Prefabs/Effects/GameCommon/eff_buff_order_come.prefab",
	};
	/// <summary>
	/// Used to turn eCharaState.Walk into a clip name when checking whether the walk animation is
	/// playing; Awake replaces it with a new MotionName only when _ref is not assigned.
	/// </summary>
	public MotionName _motionName;

	/// <summary>
	/// スキル中以外に左右どちらを向くかの定義
	/// </summary>
	public eSkillForceDirection _skillForceDirection = eSkillForceDirection.DEFAULT;

	public HideTargetType _hideTargetType = HideTargetType.BACK;
	#endregion

	#region property
	/// <summary>
	/// 左を向いているか
	/// </summary>
	public bool IsDirectionLeft
	{
		// Reads _moveInfo, which exists only after Awake; Initialize uses this to pick the
		// mirrored enemy gauge prefab under the BothSides rule.
		get { return _moveInfo.directionType == eDirectionType.LEFT; }
	}
	/// <summary>
	/// 右を向いているか
	/// </summary>
	public bool IsDirectionRight
	{
		get { return _moveInfo.directionType == eDirectionType.RIGHT; }
	}
	
	public string CharaName
	{
		get
		{
			return _charaName;
		}
	}

	/// <summary>
	/// 初期化が終わったかどうか
	/// </summary>
	public bool IsInitialized
	{
		get
		{
			return _isInitialized;
		}
	}


	/// <summary>
	/// キャラクターの中心ポジションを取得
	/// </summary>
	public Vector3 CenterPos
	{
		get
		{
			// Uses the world-space center of the sphere collider's bounds when a collider is
			// referenced; otherwise falls back to one unit above the body, e.g. body at (2,0,0)
			// gives (2,1,0).
			if (_ref != null && _ref._sphereCollider != null)
			{
				return _ref._sphereCollider.bounds.center;
			}

			return _bodyTransform.position + Vector3.up;
		}
	}
	#endregion

	#region private Reference
	/// <summary>
	/// Links assigned in the inspector; when present, Awake copies the body transform, animation
	/// and material from here, and the collider drives CenterPos, the gauge height and
	/// AdjustColliderRadius.
	/// </summary>
	[System.Serializable]
	private class Reference
	{
		public Transform _bodyTransform = null;
		public Animation _anim = null;
		public CharaMaterial _charaMaterial = null;
		public SphereCollider _sphereCollider = null;
	}

	[SerializeField]
	private Reference _ref;
	#endregion

	#region public クラス
	/// <summary>
	/// Added in Initialize only for units that are not MAP_CHIP and either are not ships or are in
	/// the PvPDefault rule, so it can be null and most users check it.
	/// </summary>
	public CharaMarker		_marker { get; set; }
	public CharaMaterial	_charaMat { get; set; }
	/// <summary>
	/// Stays null for MAP_CHIP units, ships (which get a mini ship gauge instead) and guardians;
	/// Update and the visibility methods check for null before using it.
	/// </summary>
	public StatusGaugeChara	_statusGauge { get; set; }
	public CharaStatus		_charaStatus { get; set; }
	public EnemyInfo		_enemyInfo { get; set; }
	/// <summary>
	/// 同リリ中の敵解放時の処理を抜けるためのフラグ
	/// </summary>
	public bool isPvpReleaseExec { get; set; }
	#endregion

	#region public var
	//=========================================
	//ビヘイビア
	//=========================================
	public List<baseBehavior> _behaviorArray { get; set; }
	/// <summary>
	/// Index of the running entry in _behaviorArray; a value equal to Count marks that no entry is
	/// running, and GetBehaviorMode then reports MAX.
	/// </summary>
	public int _behaviorIndex { get; set; }
	/// <summary>
	/// Changed only through ChangeHitStopState.
	/// </summary>
	public bool _isHitStopping { get; private set; }

	//=========================================
	//艦のデッドタイマー
	//=========================================
	public float _shipDeadCounter { get; set; }

	//爆発演出
	private Vector3 _explosionCenter;
	/// <summary>
	/// Half-extents region around _explosionCenter, filled by UpdateBossExeplosionPos and passed to
	/// GroundManager for the boss explosion position.
	/// </summary>
	private Vector3 _explosionSize;
	/// <summary>
	/// Set when the last boss dies; it makes Update repeat explosions as a ship does, and
	/// ExecDeadExplosionEvent then schedules no release.
	/// </summary>
	private bool _isExplosionBoss;
	private bool _isExecReleaseSelf; // Releaseが2回呼ばれないように防衛するフラグ
	/// <summary>
	/// Cached in Awake from base.transform; ExecEffect parents child effects to it.
	/// </summary>
	public Transform _transform { get; set; }
	public Transform _bodyTransform { get; set; } // キャラのモデル本体のトランスフォーム

	[SerializeField]
	private string _charaName = string.Empty;

	/// <summary>
	/// ボーン
	/// </summary>
	public Transform _boneRoot { get; set; }
	public CharaMotionEvent _charaMotionEvent { get; set; }

	private bool _isInitialized = false; // 初期化が終わったかどうか

	/// <summary>
	/// Reset to null in Initialize; when set, SetActive and ChangeLayer switch it on and off
	/// together with the unit.
	/// </summary>
	public BarrierBehavior	_barrierSkillData	{ get; set; }
	public FunnelBehavior	_funnelSkillData	{ get; set; }
	public GameObject		_shadow				{ get; set; }	// 影オブジェ

	//=========================================
	//サウンド用
	//=========================================
	private CharaSEPlayer _sePlayer = null;

	//追加職業ジェムフラグ
	private bool _isDispJem = false;

	//=========================================
	//エフェクト用
	//=========================================
	public BoosterData[] _boosterEffects = null;            //ブースター

	//=========================================
	//攻撃時エフェクト用
	//=========================================
	public AttackEffectData _attackEffect = null;           //攻撃情報(魔道書とか)

	//=========================================
	//スキルエフェクト用
	//=========================================
	public SkillEffectData _skillEffect = null;             //スキルエフェクト
	/// <summary>
	/// Used in place of _skillEffect whenever _battleParamInfo.IsStartCombiSkill is true, both for
	/// hit prefabs and for skill objects.
	/// </summary>
	public SkillEffectData _skillEffectCombi = null;        //コンビスキルエフェクト

	//==========================================
	//スキル発動時のアビリティエフェクト用
	//==========================================
	public AbilityData _abilityEffect = null;				//アビリティエフェクト

	//インターフェース管理
	private InterfaceManager _interfaceManager = null;
	//バトル管理
	private BattleManager _battleManager = null;
	//プレイヤー管理
	private PlayerManager _playerManager = null;

	/// <summary>
	/// 方向固定フラグ
	/// </summary>
	public enum eSkillForceDirection
	{
		DEFAULT,	// 使わない
		RIGHT,		// 右
		LEFT		// 左
	}

	public enum HideTargetType
	{
		BACK,
		NONE,
	}

	//=========================================
	//アニメーション関連
	//=========================================

	private int _lastBehaviorIndex = 0;

	//================================
	// PvP 新ビヘイビア
	//================================
	public PvPCharaAction		 pvpCharaAction;

	//==========================
	// ポジション関連
	//==========================
	public ShadowCloningData _shadowCloning; //影分身情報

	//=========================================
	//装備関連
	//=========================================
	//アビリティエフェクト
	public List<AbilityEffect> _abilityEffectList { get; set; }

	// ブースターオブジェクト
	public CharaBooster _boosterInfo { get; set; }

	//スキルエフェクト
	public CharaSkillEffect _skillEffectInfo { get; set; }

	//メッシュ
	public CharaMeshes _meshInfo { get; set; }

	//移動
	public CharaMove _moveInfo { get; set; }
	public CharaNearEnemy _nearEnemyInfo { get; set; }
	//影分身
	public CharaShadowCloning _shadowInfo { get; set; }

	//攻撃
	public CharaAttack _attackInfo { get; set; }

	//アニメーション
	public CharaAnimation _animInfo { get; set; }
	
	//バトル用パラメータ
	public BattleParam _battleParamInfo { get; set; }

	//キャラクター用のパラメータ置き場。タイプ的な意味合いも含む。
	public CharaParam _charaParamInfo { get; set; }

	/// <summary>
	/// True from Awake; while false, Update skips the whole status gauge block, including position,
	/// HP and cursor updates.
	/// </summary>
	public bool _isUpdateGaugePosition { get; set; }
	#endregion
	public BattleShipData _battleShipData { get; set; }
	#region private var
	//装備
	public List<string> _normalEquipList;
	public List<string> _skillEquipList;
	public List<string> _combiEquipList;
	#endregion

	#region public func

	/// <summary>
	/// Runs before Initialize and creates the helpers, each bound to this instance;
	/// _battleParamInfo is not created here and has to be assigned before Initialize, which reads
	/// it throughout.
	/// </summary>
	void Awake()
	{
		isPvpReleaseExec = false;

		// Created first because the _ref branch below writes the Animation into it.
		_animInfo = new CharaAnimation(this);
		

		if (_ref != null)
		{
			_bodyTransform = _ref._bodyTransform;
			// The motion-event component lives on the body; PvP animation handlers such as
			// OnAnimationPause and OnChangeBackBg call it directly.
			_charaMotionEvent = _bodyTransform.GetComponent<CharaMotionEvent>();
			_charaMat = _ref._charaMaterial;

			_animInfo.anim = _ref._anim;
		}
		else
		{
			// Without a reference block, a fresh motion-name table is used instead of the
			// serialized one.
			_motionName = new MotionName();
		}

		_transform = base.transform;
		//=========================================
		//変数初期化
		//=========================================
		_exBehavior = null;
		_isHitStopping = false;
		_shipDeadCounter = 0.0f;
		_isExecReleaseSelf = false;

		_boosterInfo = new CharaBooster(this);
		_skillEffectInfo = new CharaSkillEffect(this);
		// CharaMeshes receives _bodyTransform, so it has to come after the _ref copy above.
		_meshInfo = new CharaMeshes(this,_bodyTransform);
		_moveInfo = new CharaMove(this);
		_nearEnemyInfo = new CharaNearEnemy(this);
		_shadowInfo = new CharaShadowCloning(this);
		_attackInfo = new CharaAttack(this);
		_charaParamInfo = new CharaParam(this);
		_isUpdateGaugePosition = true;

		//モデルの先頭ボーン取得
		_boneRoot = null;

		if (_bodyTransform != null)
		{
			// First looks for a child named "root" directly under the body model.
			_boneRoot = _bodyTransform.Find("root");
		}

		//ボーンが取れなかったら探しなおし

		if (_boneRoot == null)
		{
			// Second attempt looks one level deeper, under a "null_offset" child.
			_boneRoot = _bodyTransform.Find("null_offset/root");
		}
	}

	/// <summary>
	/// Must run after Awake and after _battleParamInfo, _abilityEffect and BattleDataManager.battle
	/// are available; _abilityEffect is used without a null check. _isInitialized is set only at
	/// the very end, so Update does nothing but shadow updates until this has finished.
	/// </summary>
	public void Initialize()
	{
		//コンポーネントを検索
		_sePlayer = _bodyTransform.GetComponent<CharaSEPlayer>();
		//マネージャー
		_interfaceManager = InterfaceManager.Get();
		_battleManager = BattleManager.Get();
		_playerManager = PlayerManager.Get();
		//PvP向け
		if(BattleDataManager.battle.rule.isPVP)
		{
			// Created only in PvP; every PvP branch elsewhere dereferences pvpCharaAction, so
			// those paths rely on this having run.
			pvpCharaAction = new PvPCharaAction(this, GetBoneParentNode());
		}

		//PvP修正
		Transform parentIndicator = null;
		if(BattleDataManager.battle.rule.isPVP)
		{
			// In PvP the gauge is parented under the PvP interface's indicator root instead of the
			// normal InterfaceManager one.
			parentIndicator = PVPInterfaceManager.Inst.GetParentIndicator();
		}
		else
		{
			parentIndicator = _interfaceManager.GetParentIndicator();
		}

		//バトル用prefabのフォルダ
		string prefabPath = "Assets/Design/Prefabs/Battle/";
		//ステータスゲージ
		if (_charaParamInfo.IsPlayerChara)
		{
			// Player units: MAP_CHIP gets no gauge, a SHIP registers the mini ship gauge with the
			// interface manager and leaves _statusGauge untouched, and everything else
			// instantiates the player gauge prefab.
			if(_battleParamInfo.moveType == MOVE_TYPE.MAP_CHIP)
			{
				//ステータスゲージ出さない。出すと迷うもん。
				_statusGauge = null;
			}
			else if(_battleParamInfo.moveType == MOVE_TYPE.SHIP)
			{
				if(_interfaceManager != null)
				{
				_interfaceManager.SetStatusMiniShipGauge(this);
				}
			}
			else
			{
				_statusGauge = UIManager.InstantiatePanel(prefabPath + "status_gauge_player.prefab", parentIndicator, "status_gauge").GetComponent<StatusGaugeChara>();
			}
		}
		else
		{
			//ステータスゲージ

			var isBoss = false;
			if (_enemyInfo != null)
			{
				isBoss = Constants.IsBossType(_enemyInfo.type);
			}

			// Enemy gauge choice, e.g. a boss facing left under the BothSides rule ends up with
			// status_gauge_boss_02.prefab, and a normal enemy facing right gets
			// status_gauge_enemy_01_b.prefab.
			var gaugeFilePath = "status_gauge_enemy_01_b.prefab";
			if (isBoss)
			{
				gaugeFilePath = "status_gauge_boss_01.prefab";
			}

			if (BattleDataManager.battle.rule.rule == daBattleRule.HeavenRule.BothSides
					&& IsDirectionLeft)
			{

				gaugeFilePath = "status_gauge_enemy_02_b.prefab";
				if (isBoss)
				{
					gaugeFilePath = "status_gauge_boss_02.prefab";
				}
			}

			// Ships register the mini gauge; MAP_CHIP units and guardians get no gauge at all.
			if(_battleParamInfo.moveType == MOVE_TYPE.SHIP)
			{
				if(_interfaceManager != null)
				{
					_interfaceManager.SetStatusMiniShipGauge(this);
				}
			}
			else if(_battleParamInfo.moveType == MOVE_TYPE.MAP_CHIP || _charaParamInfo.isGuardian)
			{
				//守護兵ならゲージ出さない
			}
			else
			{
				_statusGauge = UIManager.InstantiatePanel(prefabPath + gaugeFilePath, parentIndicator, "status_gauge").GetComponent<StatusGaugeChara>();
			}
		}
		//移動ターゲット設定
		_moveInfo.returnTarget = _charaParamInfo.startPos;
		// The return point is the start position unless a move was requested before Initialize, in
		// which case it becomes that move target.
		if (_moveInfo.isMoveReq)
		{
			_moveInfo.returnTarget = _moveInfo.moveTarget;
		}
		// The gem indicators end up enabled only for PLAYER-type units that are not guests, ships
		// or MAP_CHIP; Update uses this flag to refresh the mind and skill-max indicators.
		_isDispJem = false;
		//ジェム表示情報セット
		if (_charaParamInfo.type != eCharaType.PLAYER)
		{
		}
		else if (_battleParamInfo.helperType == HelperType.Guest)
		{
		}
		else if (_battleParamInfo.moveType == MOVE_TYPE.SHIP)
		{
		}
		else if (_battleParamInfo.moveType == MOVE_TYPE.MAP_CHIP)
		{
		}
		else
		{
			_isDispJem = true;
		}

		//パラメータ
		_charaParamInfo.Init();


		//=========================================
		//シールド設定
		//=========================================
		_barrierSkillData = null;

		//=========================================
		//攻撃盾設定
		//=========================================
		_funnelSkillData = null;

		//本体初期化
		//パラメータ
		_charaStatus = new CharaStatus(this, GetBoneParentNode());
		//外部参照紐付け
		_battleParamInfo.charaStat = _charaStatus;
		//ビヘイビア登録
		_behaviorArray = new List<baseBehavior>(10);
		// Index 0 is always the hit-stop behavior and index 1 a plain baseBehavior, so they have
		// the highest priority; other code asks _behaviorArray[0] whether this is the last enemy.
		// In PvP the list holds only these two.
		_behaviorArray.Add(new bhHitStop(this));
		_behaviorArray.Add(new baseBehavior(this));

		_isHitStopping = false;
		_isExplosionBoss = false;
		_isExecReleaseSelf = false;
		isPvpReleaseExec = false;
		// Outside PvP, the first entry matching this unit's chara type, move type and job type
		// supplies the modes, which are appended in table order, so earlier modes win the priority
		// scan in Update.
		if(!BattleDataManager.battle.rule.isPVP)
		{
			bool isDataExist = false;

			foreach (sBehaviorMode behavior in Constants._BehaviorModeArray)
			{
				//条件に合うビヘイビアを追加する
				if (behavior._charaType == _charaParamInfo.type &&
						behavior._moveType == _battleParamInfo.moveType &&
						behavior._jobType == _battleParamInfo.jobType)
				{
					foreach (eBehaviorMode mode in behavior._modeArray)
					{
						baseBehavior baseInfo = null;
						//PvPじゃないなら行動を設定する
						if(BattleDataManager.battle.rule.isPVP == false)
						{
							switch (mode)
							{
							case eBehaviorMode.Skill:
								baseInfo = new bhSkill(this);
								break;
							case eBehaviorMode.Mind:
								baseInfo = new bhMind(this);
								break;
							case eBehaviorMode.MoveToTarget:
								baseInfo = new bhMoveToTarget(this);
								break;
							case eBehaviorMode.MoveToEnemy:
								baseInfo = new bhMoveToEnemy(this);
								break;
							case eBehaviorMode.MoveToPlayer:
								baseInfo = new bhMoveToPlayer(this);
								break;
							case eBehaviorMode.MoveWeak:
								baseInfo = new bhMoveWeak(this);
								break;
							case eBehaviorMode.MoveNear:
								baseInfo = new bhMoveNear(this);
								break;
							case eBehaviorMode.MoveProvoke:
								baseInfo = new bhMoveProvoke(this);
								break;
							case eBehaviorMode.MoveShip:
								baseInfo = new bhMoveShip(this);
								break;
							case eBehaviorMode.MoveRandomShip:
								baseInfo = new bhMoveRandomShip(this);
								break;
							case eBehaviorMode.Wait:
								baseInfo = new bhWait(this);
								break;
							case eBehaviorMode.AttackNear:
								baseInfo = new bhAttackNear(this);
								break;
							case eBehaviorMode.AttackLine:
								baseInfo = new bhAttackLine(this);
								break;
							case eBehaviorMode.SearchLine:
								baseInfo = new bhSearchLine(this);
								break;
							case eBehaviorMode.SaveField:
								baseInfo = new bhSaveField(this);
								break;
							case eBehaviorMode.HitStop:
								baseInfo = new bhHitStop(this);
								break;
							case eBehaviorMode.AttackShip:
								baseInfo = new bhAttackShip(this);
								break;
							case eBehaviorMode.AttackBigBoss:
								baseInfo = new bhAttackBigBoss(this);
								break;
							case eBehaviorMode.AttackLineBigBoss:
								baseInfo = new bhAttackLineBigBoss(this);
								break;
							case eBehaviorMode.SelfBomb:
								baseInfo = new bhSelfBomb(this);
								break;
							case eBehaviorMode.AutoSkill:
								baseInfo = new bhAutoSkill(this);
								break;
							case eBehaviorMode.AutoMind:
								baseInfo = new bhAutoMind(this);
								break;
							case eBehaviorMode.SkillShip:
								// Ship skill modes are added only for battle-ship attackers; for
								// other units baseInfo stays null and nothing is appended.
								if (_charaParamInfo.isBattleShipAttacker)
								{
									baseInfo = new bhSkillShip(this);
								}
								break;
							case eBehaviorMode.AutoSkillShip:
								if (_charaParamInfo.isBattleShipAttacker)
								{
									baseInfo = new bhAutoSkillShip(this);
								}
								break;
							default:
								break;
							}
							if (baseInfo != null)
							{
								_behaviorArray.Add(baseInfo);
							}
						}
					}
					// Set even if no mode in the matched entry produced a behavior, and the break
					// means that only the first matching entry is ever used.
					isDataExist = true;
					break;
				}
			}
			if (!isDataExist)
			{
				// With no matching table entry the unit still gets a wait behavior after the two
				// fixed entries.
				_behaviorArray.Add(new bhWait(this));
			}
			// Starting at Count means that no behavior is running yet, so the first Update scans
			// every entry; e.g. modes [Skill, MoveNear] give [HitStop, base, Skill, MoveNear],
			// Count 4, and indices 0 to 3 are checked.
			_behaviorIndex = _lastBehaviorIndex = _behaviorArray.Count;
		}

		// Height offset is collider center.y times body scale.y times 3, capped at 4; e.g.
		// center.y 0.5 and scale 1 give 1.5, center.y 2 gives 6 and is capped to 4, and with no
		// collider it is 2.5.
		if (_statusGauge != null)
		{
			//ゲージサイズ
			float gaugeScale = 1.0f;
			//ゲージ座標
			float gaugeOffsetY = (_ref != null && _ref._sphereCollider != null) ? _ref._sphereCollider.center.y * _bodyTransform.localScale.y * 3.0f : 2.5f;
			//本体のスケールをかけて調整
			Vector3 gaugeOffset = new Vector3(0.0f, Mathf.Min(gaugeOffsetY, 4.0f), 0.0f);
			//パラメータ設定
			var isLeader = false;
			// Outside PvP the leader is the player unit at posi 1; in PvP the flag comes from the
			// parameters.
			if(!BattleDataManager.battle.rule.isPVP
					&& _battleParamInfo.posi == 1 && _charaParamInfo.IsPlayerChara)
			{
				isLeader = true;
			}
			else if (BattleDataManager.battle.rule.isPVP)
			{
				isLeader = _charaParamInfo.isLeader;
			}

			// Starting HP percent is floored from hp/hpMax, e.g. 750/1000 gives 75; later frames
			// in Update divide by hpMaxStart instead.
			_statusGauge.Initialize(
					Mathf.FloorToInt(100.0f * ((float)_battleParamInfo.hp / _battleParamInfo.hpMax)),
					_bodyTransform.position,
					gaugeOffset,
					gaugeScale,
					_battleParamInfo.helperType,
					_battleParamInfo.jobType,
					_battleParamInfo.IsBigBossType,
					_battleParamInfo.moveType == MOVE_TYPE.BOMB_NEAR,
					isLeader,
					_battleParamInfo.pilot_chip_id > 0 && PlayerManager.Get().abilityCreater.LeaderAbility != null && isLeader);
		}
		//キャラマーカー追加
		if(_battleParamInfo.moveType != MOVE_TYPE.SHIP || BattleDataManager.battle.rule.rule == daBattleRule.HeavenRule.PvPDefault )
		{
			//マップチップはもう要らないんだ
			if (_battleParamInfo.moveType != MOVE_TYPE.MAP_CHIP)
			{
				// Marker is added as a component on this GameObject only under the conditions
				// above.
				_marker = gameObject.AddComponent<CharaMarker>();
			}
		}
		_battleParamInfo.abilityData.SetCharaBehavior(this);
		_charaStatus.MakeStartParam();
		
		//スキルエフェクトのキャッシュ更新
		if (_skillEffect != null)
		{
			if (_skillEffect.effects != null)
			{
				foreach (EffectData effectData in _skillEffect.effects)
				{
					// Each skill and combi effect and hit prefab is precached once; OnDestroy
					// clears the same entries with ClearCache.
					EffectManager.PreCache(effectData, 1);
				}
			}
			if (_skillEffect.hitPrefabs != null)
			{
				foreach (GameObject obj in _skillEffect.hitPrefabs)
				{
					EffectManager.PreCache(obj, 1);
				}
			}
		}
		if (_skillEffectCombi != null)
		{
			if (_skillEffectCombi.effects != null)
			{
				foreach (EffectData effectData in _skillEffectCombi.effects)
				{
					EffectManager.PreCache(effectData, 1);
				}
			}
			if (_skillEffectCombi.hitPrefabs != null)
			{
				foreach (GameObject obj in _skillEffectCombi.hitPrefabs)
				{
					EffectManager.PreCache(obj, 1);
				}
			}
		}

		//通常攻撃エフェクト準備
		if (_attackEffect != null)
		{
			if (_attackEffect.effects != null)
			{
				foreach (EffectData effectData in _attackEffect.effects)
				{
					EffectManager.PreCache(effectData, 1);
				}
			}
			// Hit and explode prefabs are precached without a null check of their own.
			EffectManager.PreCache(_attackEffect.hitPrefab, 1);
			EffectManager.PreCache(_attackEffect.explodePrefab, 1);
		}

		//アビリティ
		_abilityEffectList = new List<AbilityEffect>();
		_abilityEffectList.Clear();
		// Entries with no prefab or no locator are skipped; each instance is initialized with its
		// locator, parented to the body and left inactive in _abilityEffectList.
		for (int i = 0; i < _abilityEffect.abilityEffects.Length; ++i)
		{
			if (_abilityEffect.abilityEffects[i].abilityEffect == null)
			{
				continue;
			}
			if (_abilityEffect.abilityEffects[i].locator == null)
			{
				continue;
			}
			AbilityEffect obj = (AbilityEffect)Instantiate(_abilityEffect.abilityEffects[i].abilityEffect);
			if (obj == null)
			{
				continue;
			}
			obj.Initialize(this, _abilityEffect.abilityEffects[i].locator);
			
			obj.gameObject.transform.parent = _bodyTransform;
			obj.gameObject.SetActive(false);
			_abilityEffectList.Add(obj);
		}

		_animInfo.Init();
		_isInitialized = true;
	}

	public virtual void Start()
	{

	}

	/// <summary>
	/// Releases the effect caches taken in Initialize, hides the gauge and destroys it after a
	/// delay, removes the mini gauge outside PvP and calls Terminate on every behavior in the list.
	/// </summary>
	private void OnDestroy()
	{
		if (_skillEffect != null)
		{
			if (_skillEffect.effects != null)
			{
				foreach (EffectData effectData in _skillEffect.effects)
				{
					EffectManager.ClearCache(effectData, 1);
				}
			}
			if (_skillEffect.hitPrefabs != null)
			{
				foreach (GameObject obj in _skillEffect.hitPrefabs)
				{
					EffectManager.ClearCache(obj, 1);
				}
			}
		}
		if (_skillEffectCombi != null)
		{
			if (_skillEffectCombi.effects != null)
			{
				foreach (EffectData effectData in _skillEffectCombi.effects)
				{
					EffectManager.ClearCache(effectData, 1);
				}
			}
			if (_skillEffectCombi.hitPrefabs != null)
			{
				foreach (GameObject obj in _skillEffectCombi.hitPrefabs)
				{
					EffectManager.ClearCache(obj, 1);
				}
			}
		}

		if (_attackEffect != null)
		{
			if (_attackEffect.effects != null)
			{
				foreach (EffectData effectData in _attackEffect.effects)
				{
					EffectManager.ClearCache(effectData, 1);
				}
			}
			EffectManager.ClearCache(_attackEffect.hitPrefab, 1);
		}

		if (_statusGauge != null)
		{
			// The gauge is scheduled for destruction after one second and hidden straight away.
			_statusGauge.DestroyDelay(1.0f);
			_statusGauge.SetActive(false);
		}
		
		// BattleDataManager.battle is null-checked here because it can be gone when the object is
		// destroyed.
		if (BattleDataManager.battle != null
				&& !BattleDataManager.battle.rule.isPVP
				&& _interfaceManager != null)
		{
			_interfaceManager.RemoveStatusMiniGauge(this);
		}

		if (_behaviorArray != null)
		{
			for (int i = 0; i < _behaviorArray.Count; ++i)
			{
				_behaviorArray[i].Terminate();
			}
		}
	}

	/// <summary>
	/// The shadow-cloning update runs before the initialization check, so it also runs on frames
	/// before Initialize.
	/// </summary>
	public virtual void Update()
	{
		_shadowInfo.Update();

		if (!_isInitialized)
		{
			return;
		}

		if(BattleDataManager.battle.rule.isPVP)
		{
			// PvP path: skills tick, then an interrupting behavior runs if one is set; otherwise
			// the wave state decides between nothing, pvpCharaAction.Update and SpecialUpdate.
			_battleParamInfo.UpdateSkill();

			// The interrupting behavior has priority; it is dropped once its Execute returns true.
			if (_exBehavior != null)
			{
				if (_exBehavior.Execute())
				{
					_exBehavior = null;
				}
			}
			else if (PVPWaveManager.Inst.IsBuffWaitMode)
			{
				
			}
			// 戦闘中
			else if (PVPWaveManager.Inst.IsBattleMode)
			{
				pvpCharaAction.Update();
			}
			else if (PVPWaveManager.Inst.IsWaveChange)
			{
				pvpCharaAction.SpecialUpdate();
			}

			//歩いていなければ歩く音をリセットする
			if (_sePlayer != null && _animInfo != null && _animInfo.anim != null &&
					!_animInfo.anim.IsPlaying(eCharaState.Walk.ToMotionName(_motionName)))
			{
				// Resets the walk sound whenever the walk clip is not playing.
				_sePlayer.MoveSEReset();
			}
		}
		else
		{
			_battleParamInfo.UpdateSkill();

			//=========================================
			//通常処理
			//=========================================
			if (_exBehavior != null)
			{
				if (_exBehavior.Execute())
				{
					_exBehavior = null;
				}
			}
			else
			{
				_battleParamInfo.AbilityUpdate();

				// Regeneration runs only during the battle sequence and while no story scene is
				// playing.
				if (BattleManager.Get().IsBattleSequence && !EnemyManager.Get().StoryManager.IsPlaying)
				{
					_battleParamInfo.AbilityExecRegenerate();
					_charaStatus.ExecRegenerate();
				}

				//周辺の敵の情報を更新
				_nearEnemyInfo.UpdateEnemyList();

				// Cleared every frame before the behaviors run.
				_charaStatus._wallContact = false;
				//優先度の高いビヘイビアの開始条件チェック
				for (int i = 0; i < _behaviorArray.Count; ++i)
				{
					//現在実行中ビヘイビア以降までチェックを行った場合は抜ける
					if (i >= _behaviorIndex)
					{
						break;
					}
					//行動中のビヘイビアを変更する場合
					bool entry = _behaviorArray[i].CheckEntry();
					if (entry)
					{
						SetBehaviorIndex(i);
						break;
					}
				}

				//行動中のビヘイビアを実行
				bool finish = _behaviorArray[_behaviorIndex].Execute();
				// A finished Mind returns to the behavior that was running before it; any other
				// finish sets the index to Count, so the next frame rescans the whole list. E.g.
				// Mind at 4 entered from 2 returns to 2.
				if (finish)
				{
					//Mindが終わったら一つ前のビヘイビアに戻す
					int nextBehaviorModeIndex = _behaviorArray[_behaviorIndex].GetType() == typeof(bhMind)
						? _lastBehaviorIndex
						: _behaviorArray.Count;

					SetBehaviorIndex(nextBehaviorModeIndex);
				}

				bool isExploded = false;
				//死んでたら、爆発エフェクトを生成する
				if (_animInfo.state == eCharaState.Dead)
				{
					// Ships and the last boss explode repeatedly while dead: each time the counter
					// passes 0.5 seconds an explosion plays and the counter resets to zero.
					if (_battleParamInfo.moveType == MOVE_TYPE.SHIP ||
							_isExplosionBoss)
					{
						bool isExeplosion = _shipDeadCounter > 0.5f;
						if (isExeplosion)
						{
							//ポジションアップデートしちゃおう
							//アニメーション終わってるので
							UpdateBossExeplosionPos();
							//艦はダメージされても仰け反らないので
							//死んだときに専用爆発させる。
							Vector3 exPos = _isExplosionBoss
								? GroundManager.GetBossExplosionPos(_explosionCenter, _explosionSize)
								: GroundManager.GetShipExplosionPos(_charaParamInfo.type);

							// For a boss the position is taken from the recorded bounds region;
							// for a ship it comes from GroundManager by chara type.
							ExecEffect(CharaExplosionPrefabPath, exPos);
							SeManager.PlaySE(SEBattleDef.UNIT_EXPLOSION, false);
							_shipDeadCounter = 0.0f;
							isExploded = true;
						}
					}
				}

				//死体のカウントタイマーを進ませる
				if (!isExploded)
				{
					// Advances on every frame without an explosion, including while the unit is
					// alive, so it can already be past 0.5 when death begins.
					_shipDeadCounter += BattleManagerCommon.GetDeltaTime();
				}

				//キャプテンマナゲージ更新
				if (EnemyManager.Get().IsBattleMode)
				{
					// Ship mana counting and parameter updates happen only in battle mode; the
					// wave-scroll and buff-wait states run other status updates instead.
					UpdateCaptainManaGauge();
					//バトルシーケンス中はステータスの更新を行う。
					_charaStatus.UpdateParameter();
				}
				//波途中など
				else if (EnemyManager.Get().IsWaveScrollWait)
				{
					_charaStatus.UpdatePushed();
				}
				//リザルト演出中
				else if (EnemyManager.Get().IsBuffWait)
				{
					_charaStatus.UpdateResultBuffQueue();
				}
			}

			//割り込み行動中以外は位置調整をする
			if (_exBehavior == null)
			{
				// Position correction is skipped while an interrupting behavior owns the unit.
				_moveInfo.AdjustPosition();
			}

			//歩く音
			if (_sePlayer != null && _animInfo != null && _animInfo.anim != null &&
					!_animInfo.anim.IsPlaying(eCharaState.Walk.ToMotionName(_motionName)))
			{
				_sePlayer.MoveSEReset();
			}

			//=========================================
			//キャラの削除
			//=========================================
			DelayDelete();
		}
		// Gauge updates need a gauge, a layer other than HideChara (set by ChangeLayer when
		// hiding) and the update flag.
		if (_statusGauge != null
				&& gameObject.layer != UnityEngine.LayerMask.NameToLayer("HideChara")
				&& _isUpdateGaugePosition)
		{
			_statusGauge.UpdatePosition(_bodyTransform.position);
			
			//PvPのバトル中以外はゲージを更新しない
			if (BattleDataManager.battle.rule.isPVP &&
					!PVPWaveManager.Inst.IsBattleMode)
			{
				// Position has already followed the body; returning here in PvP outside battle
				// freezes the values below, where HP is floored from hp/hpMaxStart, e.g. 400/800
				// gives 50 even if hpMax has changed.
				return;
			}

			//最大HPをStartで開始したHPに合わせる
			_statusGauge.SetHPGauge(Mathf.FloorToInt(100.0f * ((float)_battleParamInfo.hp / _battleParamInfo.hpMaxStart)));

			// Mind state and whether the player has enough mana for this unit's skill cost are
			// shown only when gems are displayed.
			if (_isDispJem)
			{
				_statusGauge.SetMindBarStatus(_battleParamInfo.isMindExec);
				_statusGauge.SetSkillMaxStatus(
						PlayerManager.Get().HasEnoughMana(_battleParamInfo.skill.cost));
			}

			//カーソル更新
			bool isCursor = CharaManager.Current == this &&
			                (_marker.RangeStage != CharaMarker.DispRangeState.Off) &&
			                !(_marker.MindRangeState == CharaMarker.DispMindRangeState.On);
			// Cursor shows when this is CharaManager.Current, the marker range is not Off and the
			// mind range is not On; _marker is read without a null check here.
			_statusGauge.UpdateCurrentCursor(isCursor);
		}
	}
	#endregion

	#region 配列アクセス用数値
	//=========================================
	//_behaviorArrayのビヘイビア呼び出し
	//=========================================
	/// <summary>
	/// 実行するビヘイビアを設定する
	/// </summary>
	public void SetBehaviorIndex(int index,bool isResetTarget = false)
	{
		//ビヘイビア終了チェック
		if (_behaviorIndex < _behaviorArray.Count)
		{
			// The running entry is ended only if one is running: Terminate when the next index is
			// Count (no behavior), Interrupted when switching to another entry, and finishTask in
			// both cases.
			baseBehavior behavior = _behaviorArray[_behaviorIndex];
			if (index == _behaviorArray.Count)
			{
				behavior.Terminate();
			}
			else
			{
				behavior.Interrupted();
			}
			behavior.finishTask();
		}
		//ビヘイビアが終了するなら、ここで範囲図形を消しておく
		if (_behaviorArray.Count == index && _marker != null && _marker.RangeStage == CharaMarker.DispRangeState.SkillOn)
		{
			// When the behavior ends entirely, a skill range display is switched to SkillOff.
			_marker.RangeStage = CharaMarker.DispRangeState.SkillOff;
		}

		//攻撃ターゲットを外す
		if (_charaParamInfo.attackTarget != null)
		{
			if(index < _behaviorArray.Count)
			{
				//次行動しようとしてるビヘイビアモードが、特定のモードと異なる場合
				eBehaviorMode bMode = _behaviorArray[index].mode;
				// Switching to a mode other than Wait, AttackNear, Skill or AutoSkill drops the
				// attack target; ending all behavior drops it only when isResetTarget is true.
				if (bMode != eBehaviorMode.Wait
					&&  bMode != eBehaviorMode.AttackNear 
					&&  bMode != eBehaviorMode.Skill
					&&  bMode != eBehaviorMode.AutoSkill)
				{
					_charaParamInfo.attackTarget = null;
				}
			}
			else
			{
				if (isResetTarget)
				{
					_charaParamInfo.attackTarget = null;
				}
			}
		}
		// The previous index is kept so that a finished Mind can return to it in Update.
		_lastBehaviorIndex = _behaviorIndex;
		_behaviorIndex = index;
		// ステータスアップスキル中はステータスアップ用のメッシュをリセットする
		if (_charaStatus != null && _charaStatus.IsExecSkillStatusUp())
		{
			// During a status-up skill only the status-up meshes are reset; otherwise startup
			// meshes are reset and all skill effects are stopped.
			_meshInfo.ResetStatusUpMeshes();
		}
		else
		{
			//スキルとか溜め中だったのあったらその状態を解除
			_meshInfo.ResetStartupMeshes();
			// 演出用エフェクトも消しておく
			_skillEffectInfo.StopSkillEffectAll();
		}
	}

	#endregion

	#region キャラ動作中の割り込み処理用行動
	/// <summary>
	/// Interrupting behavior that Update runs instead of the behavior list until its Execute
	/// returns true.
	/// </summary>
	private baseBehavior _exBehavior;

	/// <summary>
	/// 外部からビヘイビアモード設定
	/// </summary>
	public baseBehavior SetExBehaviorMode(eBehaviorMode mode)
	{
		// Modes not listed leave _exBehavior unchanged, and that previous value is returned;
		// exAppear gets _charaParamInfo.index * 0.15f, e.g. index 2 gives 0.3f.
		switch (mode)
		{
		case eBehaviorMode.exAppearRight:
			_exBehavior = new exAppearRight(this);
			break;
		case eBehaviorMode.exResult:
			_exBehavior = new exResult(this);
			break;
		case eBehaviorMode.exRunAway:
			_exBehavior = new exRunAway(this);
			break;
		case eBehaviorMode.exWait:
			_exBehavior = new exWait(this, 0.0f);
			break;
		case eBehaviorMode.exAppear:
			_exBehavior = new exAppear(this, _charaParamInfo.index * 0.15f, false);
			break;
		case eBehaviorMode.exShipAppear:
			_exBehavior = new exShipAppear(this, 1.5f, false);
			break;
		}

		return _exBehavior;
	}

	//PVP向け出現追加
	public void SetPVPExAppear(baseBehavior exAppear)
	{
		// Replaces any pending interrupting behavior with one built by the caller.
		_exBehavior = exAppear;
	}

	/// <summary>
	/// バトル開始した時に出現モーション用行動をセット(コンティニュー復活用)
	/// </summary>
	public baseBehavior SetExApper()
	{
		// Same appear behavior with 0.0f and true, replacing whatever interrupt is set.
		_exBehavior = new exAppear(this, 0.0f, true);
		return _exBehavior;
	}

	/// <summary>
	/// 追加行動が登録されているかどうか
	/// </summary>
	public bool IsExecExBehavior()
	{
		if (_exBehavior == null)
		{
			return false;
		}

		return true;
	}

	//PvP向け
	public bool IsExAppearBehavior()
	{
		// True only when the interrupt's mode matches the unit kind: exAppear for non-ships and
		// exShipAppear for ships; any other interrupt returns false.
		if(!IsExecExBehavior())
		{
			return false;
		}
		//船と通常キャラを区別する
		//通常キャラ
		if(_battleParamInfo.moveType != MOVE_TYPE.SHIP && _exBehavior.mode != eBehaviorMode.exAppear)
		{
			return false;
		}
		//船
		if(_battleParamInfo.moveType == MOVE_TYPE.SHIP && _exBehavior.mode != eBehaviorMode.exShipAppear)
		{
			return false;
		}

		return true;
	}

	#endregion

	#region 行動制御用

	/// <summary>
	/// 現在の行動を返す
	/// </summary>
	/// <returns></returns>
	public eBehaviorMode GetBehaviorMode()
	{
		// MAX stands for no running behavior, both before Initialize and while the index equals
		// Count.
		if (_behaviorArray == null)
		{
			return eBehaviorMode.MAX;
		}

		if (_behaviorIndex >= _behaviorArray.Count)
		{
			return eBehaviorMode.MAX;
		}

		return _behaviorArray[_behaviorIndex].mode;
	}

	public bool IsAlive()
	{
		//チュートリアルのみ撃破させたくないので
		if (TutorialManager.IsBattleTutorial && _charaParamInfo.type == eCharaType.PLAYER)
		{
			return true;
		}

		if (_battleParamInfo.hp <= 0)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// 何らかの行動中か
	/// </summary>
	public bool IsAnyActionExec()
	{
		// True during an appear interrupt, or when the current mode is anything but Wait, HitStop
		// or MAX.
		bool isResult = false;
		//登場演出中
		if (IsExAppearBehavior())
		{
			isResult = true;
		}
		//通常行動中
		switch (GetBehaviorMode())
		{
		case eBehaviorMode.Wait:
		case eBehaviorMode.HitStop:
		case eBehaviorMode.MAX:
			break;
		default:
			isResult = true;
			break;
		}
		return isResult;
	}
	/// <summary>
	/// 戦艦アクションを止めるべき動作中か
	/// 登場演出・スキル・心情システムの実行中
	/// </summary>
	/// <returns></returns>
	public bool IsSkillActionExecForBattleShipAction()
	{
		// True if any of the appear interrupt, a running skill battle-ship action or a running
		// mind battle-ship action applies.
		bool isBShipAction = false;
		if (IsExAppearBehavior())
		{
			isBShipAction = true;
		}

		if (_battleParamInfo.IsRunSkillBattleShipAction)
		{
			isBShipAction = true;
		}
		if (_battleParamInfo.IsRunMindBattleShipAction)
		{
			isBShipAction = true;
		}

		return isBShipAction;
	}
	#endregion

	#region アクション実行時に外部から呼ばれる用
	/// <summary>
	/// 活動状態を切り替え
	/// </summary>
	/// <param name='bActive'>
	/// 活動するかどうか
	/// </param>
	/// <param name="updateCharaManager">
	/// CharaManager.UpdateCharaを呼ぶかどうか
	/// CharaManagerから呼ばれた場合の再帰回避用
	/// </param>
	public void SetActive(bool bActive, bool updateCharaManager = true)
	{
		// The parameter flag is written before CharaManager is updated, and the GameObject, gauge,
		// barrier and keep effects are switched afterwards.
		_charaParamInfo.isActive = bActive;

		if (updateCharaManager)
		{
			CharaManager.UpdateChara(this);
		}

		gameObject.SetActive(bActive);
		if (_statusGauge != null)
		{
			_statusGauge.SetActive(bActive);
		}

		if (_barrierSkillData != null)
		{
			_barrierSkillData.SetActive(bActive);
		}

		_charaStatus.SetActiveKeepEffect(bActive);

		//キープエフェクト切り替え
		if(BattleDataManager.battle.rule.isPVP )
		{
			// pvpCharaAction exists only in PvP, which matches this branch.
			pvpCharaAction.KeepEffect.SetActiveKeepData(bActive);
		}
	}

	/// <summary>
	/// レイヤーチェンジ
	/// </summary>
	/// <param name="bActive"></param>
	public void ChangeLayer(bool bActive)
	{
		// Enemies get the Enemy layer on the whole hierarchy and then the root object alone is set
		// back to Player; hiding puts everything on HideChara, which Update checks before
		// refreshing the gauge.
		if (bActive)
		{
			if (_charaParamInfo.IsPlayerChara)
			{
				gameObject.SetLayerRecrusively(LayerMask.NameToLayer("Player"));
			}
			else
			{
				gameObject.SetLayerRecrusively(LayerMask.NameToLayer("Enemy"));
				gameObject.SetLayer(LayerMask.NameToLayer("Player"));
			}
		}
		else
		{
			//見えない状態にチェンジ
			gameObject.SetLayerRecrusively(LayerMask.NameToLayer("HideChara"));
		}

		if (_statusGauge != null)
		{
			_statusGauge.SetActive(bActive);
		}

		if (_barrierSkillData != null)
		{
			_barrierSkillData.SetActive(bActive);
		}

		_charaStatus.SetActiveKeepEffect(bActive);

		//キープエフェクト切り替え
		if (BattleDataManager.battle.rule.isPVP)
		{
			pvpCharaAction.KeepEffect.SetActiveKeepData(bActive);
		}
	}

	/// <summary>
	/// Lifts the sphere so its bottom stays at local y 0, e.g. radius 0.8 gives center y 0.8;
	/// nothing happens without a referenced collider.
	/// </summary>
	public void AdjustColliderRadius(float radius)
	{
		if (_ref != null && _ref._sphereCollider != null)
		{
			_ref._sphereCollider.radius = radius;
			//Y方向に半径分かさ上げ
			var pos = _ref._sphereCollider.center;
			_ref._sphereCollider.center = new Vector3(pos.x, radius, pos.z);
		}
	}


	/// <summary>
	/// A null param returns at once. As a child, effPos is local to the unit; otherwise the effect
	/// is moved under the global effect root and effPos is applied as its local position there.
	/// </summary>
	public void ExecEffect(EffectParam effParam, Vector3 effPos, Vector3 effRot
			, bool isTransChild = false, CharaBehavior atker = null)
	{
		if (effParam == null)
		{
			return;
		}

		GameObject effectObject = effParam.myGameObject;
		if (isTransChild)
		{
			//親子付でエフェクトを表示したい場合。
			effectObject.transform.parent = _transform;
		}
		else
		{
			//グローバル階層で実行
			EffectManager.PutIntoEffectGlobal(effectObject);
		}

		effectObject.transform.localPosition = effPos;
		// Rotate adds effRot to the effect's current rotation rather than replacing it.
		effectObject.transform.Rotate(effRot);

		// The second argument is true only for non-looping effects.
		effParam.Initialize(this, effParam.IsLoop == false, null, 0.0f, atker);
	}

	//パス指定
	public void ExecEffect(string name, Vector3 pos)
	{
		// Takes a pooled effect by asset path; a null result is handled by the overload it calls.
		EffectParam param = EffectManager.Take(name);

		ExecEffect(param, pos, Vector3.zero, false);
	}

	public void ExecEffect(string name)
	{
		// Plays at the body position plus the ground's effect offset.
		ExecEffect(name, _bodyTransform.position + GroundManager.GetOffsetEffect());
	}

	public void ExecEffect(GameObject prefab)
	{
		EffectParam param = EffectManager.Take(prefab);

		ExecEffect(param, _bodyTransform.position + GroundManager.GetOffsetEffect(), Vector3.zero, false);
	}

	/// <summary>
	/// カットインイベント実行
	/// </summary>
	public void ExecCutInEvent(bool zoomKeep = false, int movie_number = 0)
	{
		//PVPの場合、バトル中じゃないと実行しないように
		if (BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP)
		{
			// PvP cut-ins run only during the battle sequence, yet the flag below is still set;
			// outside PvP a missing interface manager returns before the flag is set.
			if (PVPBattleManager.Inst.IsBattleSequence)
			{
				PVPInterfaceManager.Inst.ExecSkillCutinEvent(this, zoomKeep, movie_number);
			}
		}
		else
		{
			if (_interfaceManager == null)
			{
				return;
			}

			_interfaceManager.ExecCutInEvent(this, zoomKeep, movie_number);
		}

		//スキルカットイン指定が入った段階でフラグを立てる
		if (_charaParamInfo != null)
		{
			_charaParamInfo.isCutinEventCalled = true;
		}
	}

	/// <summary>
	/// スキル実行時
	/// エフェクトイベント(通常)
	/// </summary>
	/// <param name="effectIndex"></param>
	public void ExecSkillNormalEffect(int effectIndex)
	{
		// Pattern shared by the animation-event handlers: in PvP the event goes to
		// pvpCharaAction.MotionEvent, otherwise to the running behavior, and it is ignored when no
		// behavior is running (index at Count).
		if(BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP)
		{
			pvpCharaAction.MotionEvent.ExecSkillNormalEffect(effectIndex);
		}
		else
		{
			if (_behaviorArray == null)
			{
				return;
			}
			if (_behaviorIndex >= _behaviorArray.Count)
			{
				return;
			}

			_behaviorArray[_behaviorIndex].ExecSkillNormalEffect(effectIndex);
		}
	}
	/// <summary>
	/// スキル実行時
	/// エフェクトイベント(攻撃)
	/// </summary>
	/// <param name="effectIndex"></param>
	public void ExecSkillAttackEvent(int effectIndex)
	{
		// Attack-timing event from the skill motion, passed with its effect index.
		if(BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP)
		{
			pvpCharaAction.MotionEvent.ExecSkillAttackEvent(effectIndex);
		}
		else
		{
			if (_behaviorArray == null)
			{
				return;
			}
			if (_behaviorIndex >= _behaviorArray.Count)
			{
				return;
			}

			_behaviorArray[_behaviorIndex].ExecSkillAttackEvent(effectIndex);
		}
	}
	/// <summary>
	/// スキル実行時
	/// エフェクトイベント(スタート)
	/// </summary>
	/// <param name="effectIndex"></param>
	public void ExecSkillStartEvent(int effectIndex)
	{
		// Start event from the skill motion; the index selects the effect on the receiving side.
		if (BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP)
		{
			pvpCharaAction.MotionEvent.ExecSkillStartEvent(effectIndex);
		}
		else
		{
			if (_behaviorArray == null)
			{
				return;
			}
			if (_behaviorIndex >= _behaviorArray.Count)
			{
				return;
			}

			_behaviorArray[_behaviorIndex].ExecSkillStartEvent(effectIndex);
		}
	}
	/// <summary>
	/// スキル実行時
	/// エフェクトイベント(エンド)
	/// </summary>
	/// <param name="effectIndex"></param>
	public void ExecSkillEndEvent(int effectIndex)
	{
		// End event from the skill motion, routed like the start event.
		if (BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP)
		{
			pvpCharaAction.MotionEvent.ExecSkillEndEvent(effectIndex);
		}
		else
		{
			if (_behaviorArray == null)
			{
				return;
			}
			if (_behaviorIndex >= _behaviorArray.Count)
			{
				return;
			}

			_behaviorArray[_behaviorIndex].ExecSkillEndEvent(effectIndex);
		}
	}

	/// <summary>
	/// スキル実行時
	/// last.prefabのエフェクト用じゃないので注意
	/// </summary>
	public void ExecSkillEvent()
	{
		// Takes no index, unlike the other skill events.
		if (BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP)
		{
			pvpCharaAction.MotionEvent.ExecSkillEvent();
		}
		else
		{
			if (_behaviorArray == null)
			{
				return;
			}
			if (_behaviorIndex >= _behaviorArray.Count)
			{
				return;
			}

			_behaviorArray[_behaviorIndex].ExecSkillEvent();
		}
	}

	/// <summary>
	///通常で発動するエフェクトのイベント
	/// </summary>
	public void ExecEffectEvent()
	{
		// Effect event for ordinary actions, with the same routing.
		if (BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP)
		{
			pvpCharaAction.MotionEvent.ExecEffectEvent();
		}
		else
		{
			if (_behaviorArray == null)
			{
				return;
			}
			if (_behaviorIndex >= _behaviorArray.Count)
			{
				return;
			}

			_behaviorArray[_behaviorIndex].ExecEffectEvent();
		}
	}

	/// <summary>
	/// 個別の通常攻撃エフェクトを発動する
	/// </summary>
	/// <param name="attackEffectIndex"></param>
	public void ExecAttackEffect(int attackEffectIndex)
	{
		// The index is forwarded unchanged; InstantiateAttackEffect checks its range against the
		// attack effects.
		if (BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP)
		{
			pvpCharaAction.MotionEvent.ExecAttackEffect(attackEffectIndex);
		}
		else
		{
			if (_behaviorArray == null)
			{
				return;
			}
			if (_behaviorIndex >= _behaviorArray.Count)
			{
				return;
			}

			_behaviorArray[_behaviorIndex].ExecAttackEffect(attackEffectIndex);
		}
	}

	/// <summary>
	/// スキルダメージイベントをコールする
	/// </summary>
	/// <param name="type"></param>
	public void ExecSkillDamageEvent(SKILL_DAMAGE_TYPE type)
	{
		// Damage type comes from the motion and is forwarded unchanged.
		if (BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP)
		{
			pvpCharaAction.MotionEvent.ExecSkillDamageEvent(type);
		}
		else
		{
			if (_behaviorArray == null)
			{
				return;
			}
			if (_behaviorIndex >= _behaviorArray.Count)
			{
				return;
			}

			_behaviorArray[_behaviorIndex].ExecSkillDamageEvent(type);
		}
	}

	/// <summary>
	/// アニメーション側からコールされるpauseイベント
	/// </summary>
	public void OnAnimationPause()
	{
		// In PvP the pause is ignored for big-boss units and otherwise handled by the motion-event
		// component directly.
		if (BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP )
		{
			//PvPでビッグボスの場合、以下は通さない
			bool isExityEnemyBigBoss = pvpCharaAction.Param.AddUnitParam.IsBigBoss;
			
			if (isExityEnemyBigBoss)
			{
				return;
			}
			//現在実行中のアニメーションイベントを実行
			_charaMotionEvent.ExecAnimationPause();
		}
		else
		{
			if (_behaviorArray == null)
			{
				return;
			}
			if (_behaviorIndex >= _behaviorArray.Count)
			{
				return;
			}

			_behaviorArray[_behaviorIndex].OnAnimationPause();
		}
	}

	/// <summary>
	/// アニメーション側からコールされるスピード変更イベント
	/// </summary>
	public void OnChangeMotionSpeed(int ratio)
	{
		if (BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP)
		{
			// In PvP the speed ratio goes straight to the motion-event component instead of a
			// behavior.
			_charaMotionEvent.ExecChangeMotionSpeed(ratio);
		}
		else
		{
			if (_behaviorArray == null)
			{
				return;
			}
			if (_behaviorIndex >= _behaviorArray.Count)
			{
				return;
			}

			_behaviorArray[_behaviorIndex].OnChangeMotionSpeed(ratio);
		}
	}

	/// <summary>
	/// アニメーション側からコールされるbgチェンジイベント
	/// </summary>
	public void OnChangeSpBg(int bgId)
	{
		if (BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP)
		{			
			// In PvP the special background is changed with the current motion targets.
			List<CharaBehavior> target = pvpCharaAction.MotionEvent.TargetList;
			//新PvP向けSPBG
			SpStageManager.ChangePVPSpBg(this, target, false, bgId);
		}
		else
		{
			if (_behaviorArray == null)
			{
				return;
			}
			if (_behaviorIndex >= _behaviorArray.Count)
			{
				return;
			}

			_behaviorArray[_behaviorIndex].OnChangeSpBg(bgId);
		}
	}

	/// <summary>
	/// アニメーションモーション側からコールされるbgback用イベント
	/// </summary>
	public void OnChangeBackBg()
	{

		if (BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP)
		{		
			//新pvp向け
			_charaMotionEvent.OnMoveSkillOffsetBack();
			_charaMotionEvent.OnBattlePause(0);
			SpStageManager.ChangeBack(null);

			if (GroundManager.Get() != null)
			{
				GroundManager.Get().ResetImmidiate();
			}
		}
		else
		{
			if (_behaviorArray == null)
			{
				return;
			}
			if (_behaviorIndex >= _behaviorArray.Count)
			{
				return;
			}

			_behaviorArray[_behaviorIndex].OnChangeBackBg();
		}
	}

	/// <summary>
	/// アニメーションモーション側からコールされるbgback用イベント(背景のみ)
	/// </summary>
	public void OnChangeBackBgOnly()
	{
		// Same as OnChangeBackBg for PvP, but it leaves the skill offset and battle pause alone.
		if (BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP)
		{
			//新pvp向け
			SpStageManager.ChangeBack(null);

			if (GroundManager.Get() != null)
			{
				GroundManager.Get().ResetImmidiate();
			}
		}
		else
		{
			if (_behaviorArray == null)
			{
				return;
			}
			if (_behaviorIndex >= _behaviorArray.Count)
			{
				return;
			}

			_behaviorArray[_behaviorIndex].OnChangeBackBgOnly();
		}
	}

	/// <summary>
	/// アニメーションモーション側からコールされる回転イベント
	/// </summary>
	public void OnChangeSpRot(int rot)
	{
		// Has no PvP branch: it forwards to the running behavior in every rule, whenever one is
		// running.
		if (_behaviorArray == null)
		{
			return;
		}
		if (_behaviorIndex >= _behaviorArray.Count)
		{
			return;
		}

		_behaviorArray[_behaviorIndex].OnChangeSpRot(rot);
	}

	/// <summary>
	/// アニメーション側からコールされるキャラ死亡爆発イベント
	/// </summary>
	public void ExecDeadExplosionEvent()
	{
		// The last-boss case needs a non-PvP enemy, behavior 0 reporting the last enemy and a boss
		// type with the dead flash; it only records the explosion region and sets the flag, and no
		// release is scheduled here.
		float explotionRelaseSec = 0.3f;
		bool isLastBossBattle = !BattleDataManager.battle.rule.isPVP
			 && _charaParamInfo.IsEnemyChara
			 && _behaviorArray[0].IsLastEnemyDestory()
			 && Constants.IsExecBossDeadFlash(_enemyInfo.type);

		if (isLastBossBattle)
		{
			//ポジションは始めから取ってしまう。
			UpdateBossExeplosionPos();

			//ラスボスは最後に特殊演出が走るのでリリースタイミングを遅らせる
			_isExplosionBoss = true;
		}
		else
		{
			// Other units play their own explode prefab if set, or the common explosion, and are
			// released 0.3 seconds later.
			if (_attackEffect.explodePrefab != null)
			{
				ExecEffect(_attackEffect.explodePrefab);
			}
			else
			{
				ExecEffect(CharaExplosionPrefabPath);
			}
			
			SeManager.PlaySE(SEBattleDef.UNIT_EXPLOSION, false);
			
			//一応
			_isExplosionBoss = false;
			SetReleaseInvoke(explotionRelaseSec);
		}
	}

	/// <summary>
	/// ボスの爆発位置を更新する
	/// </summary>
	private void UpdateBossExeplosionPos()
	{
		// Region comes from the "model" renderer's bounds, with extents scaled by 0.45, e.g.
		// extents (2,4,2) give (0.9,1.8,0.9); without that renderer it uses the body's local
		// position and 0.5 on each axis.
		Renderer render = _meshInfo.GetRender("model");
		if (render != null)
		{
			_explosionCenter = render.bounds.center;
			_explosionSize = render.bounds.extents * 0.45f;
		}
		else
		{
			_explosionCenter = _bodyTransform.localPosition;
			_explosionSize = new Vector3(0.5f, 0.5f, 0.5f);
		}
	}
	/// <summary>
	/// 自分を消す予約
	/// </summary>
	public void SetReleaseInvoke(float time = 0f)
	{
		// Schedules ReleaseSelf by method name after time seconds; CancelReleaseInvoke removes a
		// pending call.
		Invoke("ReleaseSelf", time);
	}

	/// <summary>
	/// 自分を消す予約をキャンセル
	/// </summary>
	public void CancelReleaseInvoke()
	{
		CancelInvoke("ReleaseSelf");
	}

	/// <summary>
	/// Runs its body at most once. It hides the gauge; in PvP it hands the unit to PVPBattleManager
	/// and stops there, and otherwise it may drop mana and then deletes the unit.
	/// </summary>
	private void ReleaseSelf()
	{
		//2重呼ばれ防止用
		if (_isExecReleaseSelf)
		{
			return;
		}
		_isExecReleaseSelf = true;

		//インジケーターゲージ非表示
		if (_statusGauge != null)
		{
			_statusGauge.SetActive(false);
		}
		
		if (BattleDataManager.battle.rule.isPVP)
		{
			PVPBattleManager.Inst.DeleteCharaBehavior(this);
			return;
		}

		if (_charaParamInfo.IsEnemyChara)
		{
			// Enemies that are not the last one drop mana: mana 10 gives a fixed bonus of 10 at
			// the gauge's mana icon, -1 gives none and any other value goes through ExecBonusMana.
			if (!_behaviorArray[0].IsLastEnemyDestory())
			{
				//最後はバトル終了時に呼ぶので生成しない
				if (_enemyInfo.mana == 10)
				{
					PlayerManager.Get().GenerateEnemyManaBonus(_statusGauge.GetManaIconPos(), 10);
				}
				else if (_enemyInfo.mana != -1)
				{
					ExecBonusMana();
				}
			}
		}
		else if (CharaManager.Search(eCharaType.ENEMY, TagMove.Chara, TagStatus.Alive).Count() > 0)
		{
			//キャラが死んだ時にボーナスマナ
			ExecBonusMana();
		}

		// If the overkill check is true the unit is not deleted here and its gauge is shown again,
		// leaving removal to DelayDelete.
		if (!_attackInfo.IsOverKilledTarget())
		{
			_battleManager.deleteCharaBehavior(this);
		}
		else
		{
			if (_statusGauge != null)
			{
				_statusGauge.SetActive(true);
			}
		}
	}

	/// <summary>
	/// キャラ削除
	/// </summary>
	private void DelayDelete()
	{
		// Deletes the unit only when both overkill checks on the attack helper are true; runs
		// every frame from Update outside PvP.
		if (_attackInfo != null 
		&& _attackInfo.IsOverKilledDeleyDelete()
		&& _attackInfo.IsOverkilledAttackBattleEnd())
		{
			_battleManager.deleteCharaBehavior(this);
		}
	}

	/// <summary>
	/// Ships drop 10 at a fixed screen position. Others add up mana rates per job over alive,
	/// active, non-guest player units, and try the any-element chance before the per-job pick.
	/// </summary>
	private void ExecBonusMana()
	{
		//艦の場合は特定位置にボーナスマナを生成する
		if (_battleParamInfo.moveType == MOVE_TYPE.SHIP)
		{
			Vector3 shipDropManaPos = new Vector3(-1.45f, -0.63f, 0);
			PlayerManager.Get().GenerateEnemyManaBonus(shipDropManaPos, 10);
			return;
		}

		float almightyManaRate = 0;
		// 生存キャラ職業ごとのマナ獲得率
		Dictionary<JOB_TYPE, float> addRateList = new Dictionary<JOB_TYPE, float>();
		
		CharaManager.Search(TagChara.Player, TagMove.Chara, TagStatus.AliveActive).ReadonlyForEach((chr)=>
		{
			if (chr._battleParamInfo.helperType == HelperType.Guest)
			{
				//ゲストマナの追加率は無効
				return;
			}

			if (chr._battleParamInfo.almightyManaGetRate > 0)
			{
				//どの職業でもマナを獲得させるステータス
				almightyManaRate += chr._battleParamInfo.almightyManaGetRate;
			}
			if (addRateList.ContainsKey(chr._battleParamInfo.jobType))
			{
				addRateList[chr._battleParamInfo.jobType] += chr._battleParamInfo.manaGetRate;
			}
			else
			{
				addRateList.Add(chr._battleParamInfo.jobType, chr._battleParamInfo.manaGetRate);
			}

			// A unit whose mind allows dropping all sets the any-element rate to 100, so the roll
			// below always passes because Random.Range(0,1) is at most 1.
			if (chr._battleParamInfo.charaStat.IsMindExecDropManaAll())
			{
				almightyManaRate = 100;
			}
		});

		// マナが落ちない
		if (addRateList.Count <= 0)
		{
			// Returns without a drop when no counted player unit exists.
			return;
		}

		if (_battleManager != null
			&& _playerManager.PlayerShip != null
			&& _playerManager.PlayerShip._battleParamInfo.almightyManaGetRate > 0)
		{
			//船のマナ取得率情報
			almightyManaRate += _playerManager.PlayerShip._battleParamInfo.almightyManaGetRate;
		}

		// 全属性で拾える
		if (almightyManaRate > 0 && UnityEngine.Random.Range(0.0f, 1.0f) < almightyManaRate)
		{
			// Any-element success passes 10 rather than a job's element.
			PlayerManager.Get().GenerateEnemyManaBonus(_statusGauge.GetManaIconPos(), 10);
			return;
		}

		// With one job the drop is that job's element.
		if (addRateList.Count == 1)
		{
			// 1種類の職業しかないので計算しない
			foreach (JOB_TYPE key in addRateList.Keys)
			{
				int addRateList_KeyElement = Constants.ConvertToElementType(key);
				PlayerManager.Get().GenerateEnemyManaBonus(_statusGauge.GetManaIconPos(), addRateList_KeyElement);
				return;
			}
		}
		// 均等割りをしている
		float clearRate = 1 / (float)addRateList.Count;
		Dictionary<JOB_TYPE, float> normalizeMapJobManaRates = new Dictionary<JOB_TYPE, float>();
		
		foreach (JOB_TYPE key in addRateList.Keys)
		{
			normalizeMapJobManaRates.Add(key, clearRate + addRateList[key]);
		}
		foreach (JOB_TYPE jobKey in addRateList.Keys)
		{
			// Only positive rates are subtracted, spread over the other n-1 jobs, with results
			// floored at 0.
			if (addRateList[jobKey] <= 0)
			{
				continue;
			}
			float normalizeRate = addRateList[jobKey] / (addRateList.Count - 1);
			List<JOB_TYPE> map_jobType = new List<JOB_TYPE>(normalizeMapJobManaRates.Keys);
			for (int i = 0; i < map_jobType.Count; i++)
			{
				if (jobKey == map_jobType[i])
				{
					continue;
				}

				normalizeMapJobManaRates[map_jobType[i]] -= normalizeRate;
				if (normalizeMapJobManaRates[map_jobType[i]] <= 0)
				{
					normalizeMapJobManaRates[map_jobType[i]] = 0;
				}
			}
		}

		// Cumulative pick in the dictionary's key order: with A 0.7 and B 0.3, a roll of 0.65
		// picks A and 0.8 picks B; if the values add up to less than the roll, nothing drops.
		float random = UnityEngine.Random.Range(0.0f, 1.0f);
		float total = 0;
		foreach (JOB_TYPE element in normalizeMapJobManaRates.Keys)
		{
			if (random < total + normalizeMapJobManaRates[element])
			{
				int element_type = Constants.ConvertToElementType(element);
				PlayerManager.Get().GenerateEnemyManaBonus(_statusGauge.GetManaIconPos(), element_type);
				return;
			}

			total += normalizeMapJobManaRates[element];
		}
	}

	/// <summary>
	/// アニメーション側からコールされる汎用イベント
	/// </summary>
	public void ExecActionEvent()
	{
        if (BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP)
        {
            // General action event, routed like the skill events.
            pvpCharaAction.MotionEvent.ExecActionEvent();
        }
        else
        {
            if (_behaviorArray == null)
            {
                return;
            }
            if (_behaviorIndex >= _behaviorArray.Count)
            {
                return;
            }

            _behaviorArray[_behaviorIndex].ExecActionEvent();
        }
    }

	//=========================================
	//		マーカー
	//=========================================

	/// <summary>
	/// 点滅させる
	/// </summary>
	/// <param name='flag'>
	/// Flag.
	/// </param>
	public void SetMarkerBlink(bool flag)
	{
		// Ignored when the unit has no marker.
		if (_marker != null)
		{
			_marker.SetBlink(flag);
		}
	}

	public void SetMakerActive(bool isActive)
	{
		if (_marker == null)
		{
			return;
		}
		_marker.SetMarkerActive(isActive);
	}

	//=========================================
	//		スキル用
	//=========================================
	/// <summary>
	/// 現在実行中のスキルを取得する
	/// </summary>
	/// <returns>現在実行中のスキルビヘイビア、実行中でなければnull</returns>
	public baseBehavior GetSkillBehavior()
	{
		// Returns only a behavior whose mode is exactly Skill; AutoSkill and ship skills give
		// null.
		if (_behaviorArray == null)
		{
			return null;
		}
		if (_behaviorIndex < 0 || _behaviorIndex >= _behaviorArray.Count)
		{
			return null;
		}

		baseBehavior behavior = _behaviorArray[_behaviorIndex];
		//現在動作している行動スキルならば
		if (behavior.mode == eBehaviorMode.Skill)
		{
			return behavior;
		}

		return null;
	}

	public bool IsSkillPlaying()
	{
		if (GetSkillBehavior() != null)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	///	AutoWait用のデータセット
	/// </summary>
	public void SetWaitAutoTime()
	{
		// EnemyのWaitAutoは出さない
		if (_charaParamInfo.IsEnemyChara)
		{
			return;
		}

		foreach (baseBehavior behavior in _behaviorArray)
		{
			if (behavior.mode != eBehaviorMode.MoveNear)
			{
				continue;
			}

			bhMoveNear move = (bhMoveNear)behavior;
			move.SetWaitAutoTime();
			break;
		}
	}
	/// <summary>
	/// スキル実行中でないなら何もしない
	/// </summary>
	public void PouseSkillCount()
	{
		// Pauses the count only while a Skill-mode behavior is running; StartSkillCount below
		// resumes it under the same condition.
		baseBehavior skillB = GetSkillBehavior();

		if (skillB == null)
		{
			return;
		}

		skillB.StopValueCount();
	}
	/// <summary>
	/// スキル実行中でないなら何もしない
	/// </summary>
	public void StartSkillCount()
	{
		baseBehavior skillB = GetSkillBehavior();

		if (skillB == null)
		{
			return;
		}

		skillB.StartValueCount();
	}

	//=========================================
	//		汎用オブジェクト用
	//=========================================

	/// <summary>
	/// Charaが世界の中に入ったら通る
	/// </summary>
	public virtual void OnAdd()
	{
	}

	/// <summary>
	/// Charaが世界の中から抜けたら通る
	/// </summary>
	public virtual void OnDelete()
	{
		// Enemies drop a treasure box 3 units above the body; it is flagged as the last one when
		// exactly one active enemy remains and behavior 0 reports the last enemy.
		if (_charaParamInfo.IsEnemyChara)
		{
			Vector3 itemPos = _bodyTransform.position;
			itemPos.y += 3.0f;
			bool isWaveEndKill = false;
			if (_behaviorArray != null && _behaviorArray.Count > 0)
			{
				isWaveEndKill = _behaviorArray[0].IsLastEnemyDestory();
			}

			bool isLastSpawningEnemy = false;
			//最後の敵だったら、その旨を通知する
			if (CharaManager.Search(TagChara.Enemy, TagMove.All, TagStatus.Active).Count() == 1 &&
				isWaveEndKill)
			{
				isLastSpawningEnemy = true;
			}

			_battleManager.ProduceTreasureBox(itemPos, _enemyInfo, isLastSpawningEnemy);
		}
	}

	/// <summary>
	/// 通常攻撃のヒット用エフェクトを返す
	/// </summary>
	/// <returns></returns>
	public GameObject GetAttackHitEffectPrefab()
	{
		// Null when no attack effect data exists.
		if (_attackEffect == null)
		{
			return null;
		}
		return _attackEffect.hitPrefab;
	}

	/// <summary>
	/// スキルのヒット用エフェクトを返す
	/// </summary>
	/// <param name="damageType">エフェクト種類</param>
	public GameObject GetSkillHitEffectPrefab(SKILL_DAMAGE_TYPE damageType)
	{
		// A combi skill that has started uses the combi hit prefabs, otherwise the normal ones.
		if (_battleParamInfo.IsStartCombiSkill)
		{
			return GetSkillCombiHitEffectPrefab(damageType);
		}

		return GetSkillNormalHitEffectPrefab(damageType);
	}

	public GameObject GetSkillNormalHitEffectPrefab(SKILL_DAMAGE_TYPE damageType)
	{
		if (_skillEffect == null || _skillEffect.hitPrefabs == null)
		{
			return null;
		}
		// The damage type is used as an array index; a negative value or one past the end gives
		// null.
		if (damageType < 0 || _skillEffect.hitPrefabs.Length <= (int)damageType)
		{
			return null;
		}
		return _skillEffect.hitPrefabs[(int)damageType];
	}

	public GameObject GetSkillCombiHitEffectPrefab(SKILL_DAMAGE_TYPE damageType)
	{

		if (_skillEffectCombi == null || _skillEffectCombi.hitPrefabs == null)
		{
			return null;
		}
		if (damageType < 0 || _skillEffectCombi.hitPrefabs.Length <= (int)damageType)
		{
			return null;
		}
		return _skillEffectCombi.hitPrefabs[(int)damageType];
	}

	//===================================
	/// <summary>
	/// キャプテンマナゲージをゲームの進行によって進める処理
	/// </summary>
	void UpdateCaptainManaGauge()
	{
		// Only a player ship with mana counting enabled and a mana panel takes part. shipManaGauge
		// is a battle-time deadline: with max 20 at time 100 it becomes 120.
		if (_battleParamInfo == null)
		{
			return;
		}

		//プレイヤーの艦以外は対象外
		if (!_charaParamInfo.IsPlayerChara)
		{
			return;
		}
		if (_battleParamInfo.moveType != MOVE_TYPE.SHIP)
		{
			return;
		}

		//カウント実行条件がなしなら何もしない
		if (!_battleParamInfo.isShipManaCountExec)
		{
			return;
		}

		if (_interfaceManager == null)
		{
			return;
		}

		if (_interfaceManager._panelManaGage == null)
		{
			return;
		}

		//Full状態なら、カウント延長
		if (PlayerManager.Get().IsManaFull)
		{
			// While mana is full the deadline keeps moving forward, so the full interval restarts
			// once mana is spent.
			_battleParamInfo.shipManaGauge = BattleManager.Get()._battleTime + _battleParamInfo.shipManaGaugeMax;
			return;
		}

		//マナ発生を抑制中なら何もしない
		if (BattleDataManager.stop_create_core_ship)
		{
			return;
		}

		//設定した時間が超えたらマナ獲得処理
		if (BattleManager.Get()._battleTime >
			 _battleParamInfo.shipManaGauge
			)
		{
			//右下
			Vector3 manaDropPosition = new Vector3(1.45f, 0.63f, 0.0f);

			// Past the deadline, 10 is dropped at a fixed position, the deadline is reset from the
			// current time, a cut-in plays if none is already playing, and under PvPDefault the
			// enemy also gains mana.
			PlayerManager.Get().GenerateEnemyManaBonus(manaDropPosition, 10);

			//現在の時間から再カウント
			_battleParamInfo.shipManaGauge = BattleManager.Get()._battleTime + _battleParamInfo.shipManaGaugeMax;

			//カットインだけしとこう
			if (!PlayerManager.Get().IsCaptainCutinPlaying())
			{
				_interfaceManager.ExecCaptainManaCutInEvent(this);
			}

			//PVPの場合、敵のマナを増加させる
			if(BattleDataManager.battle.rule.rule == daBattleRule.HeavenRule.PvPDefault)
			{
				EnemyManager.Get().AddMana();
			}
		}
	}
	#region スキルオブジェクトのインスタンス化
	/// <summary>
	/// Picks the combi object data while a combi skill has started; null when that effect data is
	/// missing.
	/// </summary>
	public ObjectInstance<BehaviorType> InstantiateSkillObject<BehaviorType>() where BehaviorType : MonoBehaviour
	{
		if (_battleParamInfo.IsStartCombiSkill)
		{
			return InstantiateSkillCombiObject<BehaviorType>();
		}
		return InstantiateSkillNormalObject<BehaviorType>();
	}
	public ObjectInstance<BehaviorType> InstantiateSkillNormalObject<BehaviorType>() where BehaviorType : MonoBehaviour
	{
		if (_skillEffect == null)
		{
			return null;
		}

		return EffectParamManager.InstantiateObject<BehaviorType>(_skillEffect.objectData);
	}
	public ObjectInstance<BehaviorType> InstantiateSkillCombiObject<BehaviorType>() where BehaviorType : MonoBehaviour
	{
		if (_skillEffectCombi == null)
		{
			return null;
		}

		return EffectParamManager.InstantiateObject<BehaviorType>(_skillEffectCombi.objectData);
	}

	/// <summary>
	/// 攻撃オブジェクトをインスタンス化
	/// </summary>
	/// <typeparam name="BehaviorType"></typeparam>
	/// <returns></returns>
	public ObjectInstance<BehaviorType> InstantiateAttackObject<BehaviorType>() where BehaviorType : MonoBehaviour
	{
		if (_attackEffect == null)
		{
			return null;
		}

		// Builds the bullet object from the attack data, or returns null without attack data.
		return EffectParamManager.InstantiateObject<BehaviorType>(_attackEffect.bullet);
	}

	/// <summary>
	/// 攻撃エフェクトをインスタンス化
	/// </summary>
	/// <param name="attackEffectIndex"></param>
	/// <param name="dontDestroyOnEnd"></param>
	/// <returns></returns>
	public GameObject InstantiateAttackEffect(int attackEffectIndex, bool dontDestroyOnEnd = false)
	{
		// Null when the index fails CanUseAttackEffect; dontDestroyOnEnd is passed on unchanged.
		if (CanUseAttackEffect(attackEffectIndex))
		{
			return EffectParamManager.InstantiateAndExec(_attackEffect.effects[attackEffectIndex],
					this,
					dontDestroyOnEnd);
		}
		return null;
	}
	#endregion

	public void ChangeHitStopState(bool hitStop)
	{
		// Animation speed is set back to 1 whether hit stop starts or ends.
		_isHitStopping = hitStop;

		_animInfo.SetAnimationStateSpeed(1.0f);
	}

	public void SetColliderEnable(bool enable)
	{
		// Has no effect without a referenced collider.
		if (_ref != null && _ref._sphereCollider != null)
			_ref._sphereCollider.enabled = enable;
	}

	public void StatusGaugeQueueClear()
	{
		_statusGauge.QueueClear();
	}
	#endregion

	#region private func

	/// <summary>
	/// 攻撃エフェクトを発動できるか取得
	/// </summary>
	/// <param name="attackEffectIndex"></param>
	/// <returns></returns>
	bool CanUseAttackEffect(int attackEffectIndex)
	{
		if (_attackEffect == null)
		{
			return false;
		}
		if (_attackEffect.effects == null)
		{
			return false;
		}
		// Valid indices are 0 to Length-1, e.g. 0, 1 and 2 for three effects.
		if (attackEffectIndex < 0 || _attackEffect.effects.Length - 1 < attackEffectIndex)
		{
			return false;
		}
		return true;
	}

	//ボーンの親ノード取得
	Transform GetBoneParentNode()
	{
		// Ship units use their ship behaviour's offset target; others use the body transform, then
		// the reference's body, or null. Initialize passes this to CharaStatus and PvPCharaAction.
		if (gameObject.HasComponent<BattleShipBehaviour>())
		{
			return gameObject.GetComponent<BattleShipBehaviour>().OffsetTarget;
		}
		if (_bodyTransform != null)
		{
			return _bodyTransform;
		}

		if (_ref != null)
		{
			return _ref._bodyTransform;
		}

		return null;
	}

	#endregion
}
