/*
 * Drives a projectile fired by a CharaBehavior. Initialize sets its speed, direction and attack
 * values, then fills the shared _hitList with targets already in reach. Update moves it each frame
 * and damages the queued target that _hitCnt points at once the hit locator reaches it, and it
 * appends newly found targets through AddHitList. ReleaseSelf restores the bullet child's
 * Awake-time local transform and hands the object to EffectManager.Release. PVP battles filter
 * targets through pvpTargetList and attack through pvpCharaAction instead of _attackInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using lormeLor;
using Battle;
using Battle.UI;
using Battle.Effect;

[Serializable()]
public class BulletBehavior : MonoBehaviour
{
	/// <summary>
	/// Parts set on the prefab: the child that moves and rotates, the hit effect passed to every
	/// Attack call, and two flags.
	/// </summary>
	[Serializable()]
	private class Reference
	{
		public GameObject _bullet;
		public GameObject _hitEffect;
		/// <summary>
		/// When true, finishing waits up to one more second through ReleaseSelfDelay instead of
		/// releasing at once, and Update stops moving the bullet meanwhile.
		/// </summary>
		public bool _isDerayDestroy = false; // 戻るまでの遅延ffg
		/// <summary>
		/// When true, Initialize tilts the bullet child 35 degrees in addition to facing it along
		/// its travel.
		/// </summary>
		public bool _inclination = false; // 傾きを考慮するフラグ
	}

    /// <summary>
    /// Child of the bullet object found in Awake; its position is the point used for reach,
    /// map-chip and range checks.
    /// </summary>
    public const string HitLocatorName = "hit_locator";

	[SerializeField]
	Reference _ref = null;

	[SerializeField]
	string _hitSEName;

	Transform _myTransform;
	GameObject _myBulletObject;
	Transform _hitLocator;

	CharaBehavior _parentChara;
	CharaSEPlayer _charaSEPlayer;

	/// <summary>
	/// Index of the next _hitList entry to damage; entries below it are done, so _hitList.Count
	/// &gt; _hitCnt means a hit is still pending.
	/// </summary>
	int _hitCnt = 0;

	List<CharaBehavior> _hitList = new List<CharaBehavior>();

	/// <summary>
	/// Set when a target's ability voids multi-hit; AddHitList then adds nothing more, and the next
	/// landed hit releases the bullet.
	/// </summary>
	bool antiMultiHit = false;
	float _radius = 0.0f;

	Vector2 _velocity;
	Vector3 _startPosition;

	int _attackFlag = 0;
	eDamageType _damageType = 0;
	float _shootRange = 0.0f;
	float _blowPower = 0.0f;
	float _damageRate = 1f;

	bool _isDerayDestroyExec = false;

	bool _isInitialized = false;

	Vector3 _awakeBulletLocalPosition;
	Quaternion _awakeBulletLocalRotation;
	Vector3 _awakeBulletLocalScale;

	/// <summary>
	/// Lifetime in GetDeltaTime units, set to 15 on Initialize; ReleaseSelfDelay can only lower it.
	/// </summary>
	float _releaseCounter = 0.0f;

    bool pvpDeadCheck = false;                           //対人系の必殺技の弾で使用 敵が死んでるかをチェックします

    /// <summary>
    /// Hit locator position before this frame's move; the PVP search gets it with the current
    /// position so it can test the segment covered this frame.
    /// </summary>
    Vector3 prevLocatorPos;

    List<CharaBehavior> pvpTargetList = new List<CharaBehavior>();  //対人戦で弾が攻撃を当てる対象

	public bool IsReferenceValid {
		get {
			// Awake reads _ref._bullet without a null check, so this is the way to test a prefab
			// before use.
			return _ref != null && _ref._bullet != null && _ref._hitEffect != null;
		}
	}
	
	public void Initialize(CharaBehavior parentChara, Vector3 vec, eDamageType damageType)
	{
		Initialize(parentChara, parentChara._transform.position, vec, damageType, 1.0f, null, false);
	}

    // 対人用のイニシャライザ
    public void InitializePVP(CharaBehavior parentChara, Vector3 vec, eDamageType damageType, bool deadCheck)
    {

        Initialize(parentChara, parentChara._transform.position, vec, damageType, 1.0f, null, deadCheck);
    }

	public void Initialize(CharaBehavior parentChara, Vector3 vec, eDamageType damageType, CharaBehavior target)
	{
		Initialize(parentChara, parentChara._transform.position, vec, damageType, 1.0f, target, false);
	}
	
	public void Initialize(CharaBehavior parentChara, Vector3 startPosition, Vector3 vec, float damageRate)
	{
		Initialize(parentChara, startPosition, vec, eDamageType.Skill, damageRate, null, false);
	}
	
	public void Initialize(CharaBehavior parentChara, Vector3 startPosition, Vector3 vec, eDamageType damageType)
	{
		Initialize(parentChara, startPosition, vec, damageType, 1.0f, null, false);
	}

    /// <summary>
    /// Every other overload ends here with damageRate 1 and no target unless one is given; vec
    /// places the moving child, while startPosition is the origin for range and searches.
    /// </summary>
    public void Initialize(CharaBehavior parentChara, Vector3 startPosition, Vector3 vec, eDamageType damageType, float damageRate, CharaBehavior target, bool pvpDeadCheck = false)
	{
        this.pvpDeadCheck = pvpDeadCheck;

		EffectManager.PutIntoEffectGlobal(_myTransform, false);
		
		// Direction sign: in PVP the player side flies toward -x and the other side toward +x;
		// elsewhere it follows facing, so shotSpeed 10 facing left gives velocity (-10, 0).
		var flag = 1f;
	    if(BattleDataManager.battle.rule.isPVP)
	    {
            flag = parentChara._charaParamInfo.IsPlayerChara ? -1 : 1;    
	    }
	    else
	    {
            flag = parentChara.IsDirectionLeft ? -1 : 1;
	    }
		_velocity = new Vector2(parentChara._battleParamInfo.shotSpeed * flag, 0.0f);
		// Skill shots take flag, range and blow power from the skill data; other shots use the
		// normal attack flag, CalcAtkLength and no blow.
		if (damageType == eDamageType.Skill) {
			_attackFlag = parentChara._battleParamInfo.skill.flag;
			_shootRange = parentChara._battleParamInfo.skill.atkLength;
			_blowPower = parentChara._battleParamInfo.skill.blowPower;
		} else {
			_attackFlag = parentChara._battleParamInfo.attackFlag;
			_shootRange = parentChara._battleParamInfo.CalcAtkLength();
			_blowPower = 0.0f;
		}

		// The root starts at the shooter while the visible child is moved to vec.
		_myTransform.position = parentChara._transform.position;
		_myBulletObject.transform.position = vec;

		_parentChara = parentChara;
		_radius = 0.1f;

		_damageType = damageType;
		_startPosition = startPosition;

		_damageRate = damageRate;

		_isDerayDestroyExec = false;

		// Puts the hit locator on the shooter's depth so z comparisons against targets line up.
		_hitLocator.SetPositionZ(_parentChara._transform.position.z);

		_hitCnt = 0;
		antiMultiHit = false;
		_isInitialized = true;

		_releaseCounter = 15f;

		// Rotate adds to the current rotation; this does not pile up between uses only because
		// ReleaseSelf restores the Awake localRotation.
		if (_ref._inclination) {
			// 斜め発射
			Vector3 vecEuler = (_velocity.x > 0) ? new Vector3(-35f, 180.0f, 0f) : new Vector3(35f, 0f, 0f);
			_myBulletObject.transform.Rotate(vecEuler);
		} else {
			if (_velocity.x > 0) {
				_myBulletObject.transform.Rotate(new Vector3(0, 180f, 0f));
			}
		}
        
        //対人戦用弾の処理
        if (BattleDataManager.battle.rule.isPVP)
        {
            //攻撃対象リストをセット
            pvpTargetList.Clear();
            //射線上のターゲットリストをセット
            if (parentChara.pvpCharaAction.MotionEvent.TargetList.Count > 0)
            {
                // The allowed PVP targets are the motion event's line-of-fire list plus its normal
                // target.
                pvpTargetList.AddRange(parentChara.pvpCharaAction.MotionEvent.TargetList);
            }
            //通常攻撃のターゲットをセット
            if (parentChara.pvpCharaAction.MotionEvent.Target != null)
            {
                pvpTargetList.Add(parentChara.pvpCharaAction.MotionEvent.Target);
            }
        }

		if (_parentChara._battleParamInfo.IsExecMultiHit()) {
			_attackFlag = Constants.AddAttackFlag(_attackFlag, ATTACK_FLAG.MULTIHIT);
		}
		// ISBULLET is always added, and MULTIHIT is added when the shooter's params allow
		// multi-hit.
		_attackFlag = Constants.AddAttackFlag(_attackFlag, ATTACK_FLAG.ISBULLET);

		var targetList = new List<Pair<CharaBehavior, float>>();
		targetList.Clear();
		// An explicit target goes in first, and the sweep below skips it so it is not listed
		// twice.
		if (target != null) {
			targetList.Add(new Pair<CharaBehavior, float>(target, parentChara._transform.position.x - target.transform.position.x));
		}
        
		// Launch sweep: keeps enemies whose x lies between the shooter and the hit locator and
		// whose z is within radius plus body radius of the shooter; shooter x 0, locator x 1.5,
		// body radius 0.3 gives x in [0, 1.5] and z within ±0.4.
		CharaManager.Search(_parentChara._charaParamInfo.TargetCharaType, TagMove.All, TagStatus.AliveActive).
			ReadonlyForEach(chr => {
			if (target == chr) {
				return;
			}
			// Invisible characters can be hit only by skill shots.
			if (chr._charaStatus.IsInvisibleCheck() && _damageType != eDamageType.Skill) {
				return;
			}
            // In PVP, a character outside pvpTargetList is never taken, and an empty list drops
            // everyone.
            if (BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP)
            {
                //もしPVP用の攻撃対象判定のチェックがれていなかったら処理を抜ける
                if (pvpTargetList == null || pvpTargetList.Count == 0)
                {
                    return;
                }
                //pvpの攻撃対象でなかったらリターン
                if (!pvpTargetList.Contains(chr))
                {
                    return;
                }
            }
			var _myTrans = chr._transform;
			var _myPos = _parentChara._transform.position;
			var _hitPos = _hitLocator.position;
			var _takePos = chr._transform.position;
			var _rangePos1 = (_myPos.x > _hitPos.x) ? _hitPos.x : _myPos.x;
			var _rangePos2 = (_myPos.x > _hitPos.x) ? _myPos.x : _hitPos.x;

			var _range = _radius + chr._battleParamInfo.bodyRadius;

			var _minZ = _myPos.z + _range;
			var _maxZ = _myPos.z - _range;

			if (_rangePos1 > _takePos.x || _takePos.x > _rangePos2) {
				return;
			}

			if (_minZ < _takePos.z || _maxZ > _takePos.z) {
				return;
			}
           
			// STOP_BIG_BOSS characters are never added here.
			if (chr._battleParamInfo.moveType == MOVE_TYPE.STOP_BIG_BOSS) {
				// 殲滅型には攻撃をしない
                return;
			}
			
			targetList.Add(new Pair<CharaBehavior, float>(chr, parentChara._transform.position.x - _myTrans.position.x));
		});

		
		// With MULTIHIT off, AddHitList keeps only element 0, so the CompareFindList order decides
		// the single target.
		targetList.Sort(new CompareFindList());
		// Returning here means the beam animation below starts only when nothing was in reach at
		// launch.
		if (targetList.Count > 0) {
			AddHitList(targetList);
			return;
		}

		if (_parentChara._battleParamInfo.weaponType == eWeaponType.BEAM_SHOOT &&
		    _myBulletObject.GetComponent<Animation>() != null && _myBulletObject.GetComponent<Animation>().clip != null && _myBulletObject.GetComponent<Animation>()[_myBulletObject.GetComponent<Animation>().clip.name] != null) {
			// Speed is 60 * shotSpeed / 30, i.e. twice shotSpeed; shotSpeed 15 plays the clip at
			// 30.
			_myBulletObject.GetComponent<Animation>()[_myBulletObject.GetComponent<Animation>().clip.name].speed = (60 * (_parentChara._battleParamInfo.shotSpeed / 30f));
			_myBulletObject.GetComponent<Animation>().Play(_myBulletObject.GetComponent<Animation>().clip.name);
		}
	}

	/// <summary>
	/// Called with a non-empty list. With MULTIHIT set it appends each allowed target in order
	/// until one has multi-hit void; that one is still appended, then the rest are ignored. Without
	/// MULTIHIT only the first entry is appended.
	/// </summary>
	void AddHitList(List<Pair<CharaBehavior, float>> targetList)
	{
		if (Constants.GetAttackFlag(_attackFlag, ATTACK_FLAG.MULTIHIT)) {
			targetList.ForEach(element => {
				if (antiMultiHit) {
					return;
				}
                if (BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP)
                {
                    //もしPVP用の攻撃対象判定のチェックがれていなかったら処理を抜ける
                    if (pvpTargetList == null || pvpTargetList.Count == 0)
                    {
                        return;
                    }
                    //pvpの攻撃対象でなかったらリターン
                    if (!pvpTargetList.Contains(element.Chara))
                    {
                        return;
                    }
                }
				_hitList.Add(element.Chara);
				if (element.Chara._battleParamInfo.abilityData.IsMultiHitVoid()) {
					antiMultiHit = true;
					element.Chara._statusGauge.SetResultStatus(StatusMessage.eStatusType.AntiMultHit, StatusMessage.eSkillType.Ability, string.Empty);
				}
			});
		} else {
			_hitList.Add(targetList[0].Chara);
		}
	}

	/// <summary>
	/// Records the bullet child's local transform so ReleaseSelf can put it back before reuse.
	/// </summary>
	void Awake()
    {
        _myTransform = transform;
        _charaSEPlayer = GetComponent<CharaSEPlayer>();
        
        _myBulletObject = _ref._bullet;
        _hitLocator = _myBulletObject.transform.Find(HitLocatorName);

		_awakeBulletLocalPosition = _myBulletObject.transform.localPosition;
		_awakeBulletLocalRotation = _myBulletObject.transform.localRotation;
		_awakeBulletLocalScale = _myBulletObject.transform.localScale;
    }

	void Update()
	{
		// A bullet whose shooter is gone is released at once.
		if(_parentChara == null) {
			ReleaseSelf();
			return;
		}

        // Computed before the lifetime check so a pending hit keeps the bullet alive past its
        // counter.
        var _isMultiHit = _hitList.Count > _hitCnt;

        var deltaTime = BattleManagerCommon.GetDeltaTime();
        _releaseCounter -= deltaTime;
        if (_releaseCounter < 0.0f && !(_isMultiHit)) {
            ReleaseSelf();
            return;
        }

        // The lifetime counter has already been reduced, so it keeps running while the shooter's
        // animation is stopped.
        if (_parentChara._animInfo.isStopping)
        {
            return;
        }
        
		if (_isDerayDestroyExec) {
			return;
		}

        prevLocatorPos = _hitLocator.position;
        _myTransform.Translate(_velocity.x * deltaTime, _velocity.y * deltaTime, 0);

		// At most one queued target is resolved per frame.
		if (_isMultiHit) {
			var _target = _hitList[_hitCnt];
			if (_target == null) {
				_hitCnt ++;
			} else {
				var _isReached = true;
				// もう既に処理をしてずれてしまった
				if (_target._battleParamInfo.moveType != MOVE_TYPE.SHIP) {
					var _targetX = _target.transform.position.x;
					var _hitLocatorX = _hitLocator.position.x;
				
					if (_velocity.x < 0) {
						if (_hitLocatorX > _targetX) {
							_isReached = false;
						}
					} else {
						if (_hitLocatorX < _targetX) {
							_isReached = false;
						}
					}
				}
				
				if (_isReached) {
					_hitCnt ++;
					PlayHitSE();

	                if (BattleDataManager.battle.rule.isPVP)
	                {
	                    var wideAttackRange = _parentChara.pvpCharaAction.Param.AddAbilityParam.GetWideAttackRange();
	                    if (wideAttackRange != 0)
	                    {
	                        // Wide-attack range: every character FindSkillTargets returns is
	                        // attacked, with core-drop attacks sealed during the loop and the
	                        // previous seal state restored afterwards.
	                        var foundList = PVPCharaFindTarget.FindSkillTargets(_target, wideAttackRange, true);
	                        if (foundList.Count > 0)
	                        {
	                            /// コア落下行動を防止します
	                            var _org = PVPBattleManager.Inst.SealedCoreDropAtk;

	                            foreach (var charaBehavior in foundList)
	                            {
	                                _parentChara.pvpCharaAction.Param.AtkInfo.Attack(
	                                    _damageType == eDamageType.Skill ? PVPCharaAttack.PVPDamageType.SKILL : PVPCharaAttack.PVPDamageType.NORMAL,
	                                    charaBehavior,
	                                    0f,
	                                    _attackFlag,
	                                    _ref._hitEffect,
	                                    _damageRate,
	                                    pvpDeadCheck);

	                                /// コア落下をできなくします
	                                PVPBattleManager.Inst.SealCoreDropAttack(true);

	                            }
	                            // ここで属性変化を戻します
	                            PVPBattleManager.Inst.SealCoreDropAttack(_org);
	                        }

	                    }
	                    else
	                    {
	                        _parentChara.pvpCharaAction.Param.AtkInfo.Attack(
	                            _damageType == eDamageType.Skill ? PVPCharaAttack.PVPDamageType.SKILL : PVPCharaAttack.PVPDamageType.NORMAL,
	                            _target,
	                            0f,
	                            _attackFlag,
	                            _ref._hitEffect,
	                            _damageRate,
	                            pvpDeadCheck);
	                    }
	                }
	                else
	                {
	                    // Only this non-PVP path passes _blowPower; the PVP calls pass 0.
	                    _parentChara._attackInfo.Attack(_damageType, _target, _blowPower, _attackFlag, _ref._hitEffect, _damageRate);
	                }
					
					// Without MULTIHIT, or after a multi-hit void, the first landed hit ends the
					// bullet.
					if (!Constants.GetAttackFlag(_attackFlag, ATTACK_FLAG.MULTIHIT) || antiMultiHit) {
						SetRelease();
						return;
					}
				}
            }
		}

		var foundChara = new List<Pair<CharaBehavior, float>>();
        // PVP searches use three times the radius and the segment from prevLocatorPos; a big-boss
        // shooter measures depth from the bullet child instead of the start position.
        if (BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP)
        {
            var startZ = _startPosition.z;
            if (_parentChara.pvpCharaAction.Param.AddUnitParam.IsBigBoss)
            {
                startZ = _myBulletObject.transform.position.z;
            }
            // 対人用は弾サイズを必殺使用弾と同じにしているのでこちら
            foundChara = PVPCharaFindTargetBullet.FindTarget(_parentChara,_hitList,
                _damageType == eDamageType.Skill, _radius * 3f,startZ, _hitLocator.position,prevLocatorPos);
        }
        else
        {
            foundChara = FindChara.FindBulletTarget(_parentChara, _hitList, _damageType == eDamageType.Skill, _radius, _startPosition, _hitLocator.position);
        }
		
		// Finding new targets skips the map and range checks for this frame.
		if (foundChara.Count > 0) {
			AddHitList(foundChara);
			return;
		}

		var _hitLocatorPost = _hitLocator.position;
		// Hitting a map chip or flying past the shot range ends the bullet, delayed when
		// _isDerayDestroy is set.
		if (isMapchipsHit(_hitLocatorPost) || isShootRangeOver(_startPosition.x, _hitLocator.position.x, _shootRange)) {
			if (_ref._isDerayDestroy) {
				_isDerayDestroyExec = true;
				ReleaseSelfDelay(1f);
				return;
			}
			ReleaseSelf();
		}
	}

	// その行動が終了した際にコールする行動終了処理
	void SetRelease()
	{
		if (_ref._isDerayDestroy) {
			_isDerayDestroyExec = true;
			ReleaseSelfDelay(1f);
			return;
		}
		ReleaseSelf();
	}

	/// <summary>
	/// Compares squared distances, so the direction does not matter; length 2 becomes 1.503 * 2.5 =
	/// 3.7575, so the shot ends once |start - x| exceeds that. A length of 0 or less never ends it.
	/// </summary>
	bool isShootRangeOver(float startPos, float x, float length)
	{
		if (length > 0) {
			float r = startPos - x;
			length = 1.503f * (length + 0.5f);
			if ((r * r) > (length * length)) {
				return true;
			}
		}
		return false;
	}

	bool isMapchipsHit(Vector3 pos)
	{
		// Without a ground manager, map chips never stop a bullet.
		if (GroundManager.Get() == null) {
			return false;
		}

		return GroundManager.Get().MapchipsIsHit(pos);
	}

	void PlayHitSE()
	{
		if (_charaSEPlayer != null) {
			_charaSEPlayer.PlayBulletSE(_hitSEName, _parentChara);
		}
	}

	/// <summary>
	/// Only shortens the lifetime: a counter of 12 becomes 1, while 0.5 stays 0.5.
	/// </summary>
	void ReleaseSelfDelay(float delay)
	{
		if (_releaseCounter > delay) {
			_releaseCounter = delay;	
		}
	}

	void ReleaseSelf()
	{
		// The skill hit rate is updated only when a skill bullet has listed at least one target.
		if (_damageType == eDamageType.Skill && _hitList.Count > 0) {
			_parentChara._charaParamInfo.UpdateSkillHitRate();
		}

		_hitList.Clear();

		_myBulletObject.transform.localPosition = _awakeBulletLocalPosition;
		_myBulletObject.transform.localRotation = _awakeBulletLocalRotation;
		_myBulletObject.transform.localScale = _awakeBulletLocalScale;

		_isInitialized = false;

		EffectManager.Release(gameObject);
	}
}
