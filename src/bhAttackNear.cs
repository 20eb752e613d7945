/*
 * Runs a character's near attack. The constructor works out the splash range, CheckEntry picks a
 * target, rolls for a critical and starts the Attack state, and Execute counts the animation down
 * at attack motion speed. ExecActionEvent fires the hit once per entry: SHOOTER and CANNON jobs
 * spawn a BulletBehavior, others damage the nearest enemy or splash every enemy on the facing
 * side. Motion speed changes are queued and applied on the next Execute.
 */
using System;
using System.Collections.Generic;
using lormeLor;
using Battle;
using Battle.UI;

public class bhAttackNear : baseBehavior
{
	bool _bOnMove = false;
	bool _bAttack = false;
	bool _bRange = false;
	float _rangeDamageRate = 1.0f;
	float _attackRadius;
	CharaBehavior _targetChara = null;
	eDamageType _dmgType = eDamageType.Normal;
    bool _isAttackCancel = false;
	List<int> _callEventList = null;

	/// <summary>
	/// Range is the job's range distance plus each ability's splashRangeChange, and the last
	/// positive splashRangeDamageRate wins; base 0 with changes +0.5 and -0.2 gives 0.3, which
	/// turns on splash and overwrites the character's attackRadius.
	/// </summary>
	public bhAttackNear(CharaBehavior chr)
		: base(chr)
	{
		mode = eBehaviorMode.AttackNear;
		_isAttackCancel = false;
		_callEventList = new List<int>();
		_rangeDamageRate = 1.0f;
		_attackRadius = chr._battleParamInfo.attackRadius;

		float _range = Constants.GetRangeDistance(chr._battleParamInfo.jobType);
		_rangeDamageRate = Constants.GetRangeDamageRate(chr._battleParamInfo.jobType);
		
		foreach(var abparam in _chara._battleParamInfo.abilityData.abilityList) {
			_range += abparam.splashRangeChange;
			if (abparam.splashRangeDamageRate > 0.0f) {
				_rangeDamageRate = abparam.splashRangeDamageRate;
			}
		}

		if (_range > 0.0f) {
			_bRange = true;
			chr._battleParamInfo.attackRadius = _range;
			_attackRadius = _range;
		}
	}
	
	public override bool CheckEntry()
	{
		// Waits until battle time reaches the character's action time unless an attack was
		// cancelled.
		if (_battleManager._battleTime < _chara._attackInfo.actionTime && _isAttackCancel == false) {
			return false;
		}

		// Re-applies the radius worked out in the constructor, since other code can change the
		// shared value.
		_chara._battleParamInfo.attackRadius = _attackRadius;

		// Target priority: the enemy near the move target, then near the current attack target,
		// then the closest enemy; with none, the attack does not start.
		CharaBehavior _target = null;
		if (_chara._moveInfo.enemyTarget != null) {
			_target = _chara._nearEnemyInfo.GetNearEnemy(_chara._moveInfo.enemyTarget, Constants.NEAR_ATTACK_RATE);
		}

		if (_chara._charaParamInfo.attackTarget != null && _target == null) {
			_target = _chara._nearEnemyInfo.GetNearEnemy(_chara._charaParamInfo.attackTarget, Constants.NEAR_ATTACK_RATE);
		}
		
		if (_target == null) {
			_target = _chara._nearEnemyInfo.mostNearChara;
		}
		if (_target != null) {
			if (UnityEngine.Random.Range(0f,1f) < _chara._battleParamInfo.CalcCriticalRate()) {
				_dmgType = eDamageType.Critical;
			} else {
				_dmgType = eDamageType.Normal;
			}
						
			_chara._animInfo.SetState(eCharaState.Attack);
			_chara._moveInfo.ResetActionTime();
			_chara._moveInfo.directionType = Constants.CalcAttackDirectionType(_chara, _target);
			_chara._charaMat.SetDirection(_chara._moveInfo.directionType);
			// The move request is suspended for the attack and restored by Execute when the
			// animation ends.
			_bOnMove = _chara._moveInfo.isMoveReq;
			_chara._moveInfo.isMoveReq = false;	
			_bAttack = false;
			_targetChara = _target;
			_chara._charaParamInfo.attackTarget = _target;
			_chara._charaParamInfo.isSearchAdd = true;
			_callEventList.Clear();

			_animetionTime = _chara._animInfo.AnimLength;
			return true;
		}
		return false;
	}
	
	public override bool Execute()
	{
		if (_chara._animInfo.isStopping) {
			return false;
		}

		// A dead character ends the behavior at once, without restoring its move request.
		if (!_chara.IsAlive()) {
			return true;
		}

		// Only the newest queued speed change is applied, one frame after it was queued.
		if (_callEventList.Count > 0) {
			CallOnChangeMotionSpeed(_callEventList[0]);
			_callEventList.Clear();
		}
	    // With length 1.0, motion speed 2 and delta 0.1, 0.2 is removed per frame, so the attack
	    // ends after 5 frames.
	    _animetionTime -= BattleManagerCommon.GetDeltaTime()* _chara._charaStatus.GetAttackMotionSpeed();
		if (_animetionTime <= 0.0f) {
			_chara._moveInfo.isMoveReq = _bOnMove;
			return true;
		}
		return false;
	}
	
	public override void ExecAttackEffect(int attackEffectIndex)
	{
		_chara.InstantiateAttackEffect(attackEffectIndex);
	}

	public override void ExecActionEvent()
	{
		// _bAttack lets the event fire only once per CheckEntry, even when no enemy was listed.
		if (!_bAttack) {
			if (_chara._nearEnemyInfo.enemyList.Count > 0) {
				CharaBehavior _nearTarget = _chara._nearEnemyInfo.GetNearEnemy(_targetChara, 1f);
				BattleParam _info = _chara._battleParamInfo;
			
				bool _isAttackFarRange = (_info.jobType == JOB_TYPE.SHOOTER || _info.jobType == JOB_TYPE.CANNON);
								
				if (_isAttackFarRange) {
					var instance = _chara.InstantiateAttackObject<BulletBehavior>();
					if (instance != null) {
						var _pos = instance.HasLocator ? instance.Locator.position : _chara._transform.position;
                        
						// The locator or character position becomes the bullet's visual start, and
						// the shooter's own position is its range origin.
						instance.Behavior.Initialize(_chara, _pos, _dmgType, _nearTarget);
					}
				} else {
					if (_nearTarget) {
						var hitEffectPrefab = _chara.GetAttackHitEffectPrefab();
						if (!_bRange) {
							// 通常
							_chara._attackInfo.Attack(_dmgType, _nearTarget, 0f, _info.attackFlag, hitEffectPrefab, 1.0f);
						} else {
							// Splash hits enemies on the facing side, plus any within 0.01 of the
							// attacker's ground x; the main target takes rate 1 and offset 0, and
							// each other enemy takes _rangeDamageRate with offsets 0.2, 0.4 and so
							// on in list order.
							var _isTargetLeft = _chara._moveInfo.directionType == eDirectionType.LEFT;
							var _charaX = GroundManager.GetGroundFloatX(_chara.transform.position.x, _chara.transform.position.z);
							float _range = 0.2f;
							int _killCount = 0;
							foreach(var _search in _chara._nearEnemyInfo.enemyList) {
								var _searchX = GroundManager.GetGroundFloatX(_search.Chara.transform.position.x, _search.Chara.transform.position.z);
								var _distance = _searchX - _charaX;
																
								if (UnityEngine.Mathf.Abs(_distance) > 0.01f) {
									if (_searchX < _charaX ^ _isTargetLeft) {
										continue;
									}
								}

								float _dmgRate = 1f;
								var _rate = _range;
								if (_search.Chara == _nearTarget) {
									_rate = 0.0f;
								} else {
									_range += 0.2f;
									_dmgRate = _rangeDamageRate;
								}
								_chara._attackInfo.Attack(_dmgType, _search.Chara, 0f, _info.attackFlag, hitEffectPrefab, 1.0f, _dmgRate, _rate);

                                // Kills are counted by hp at or below zero after the hit, and the
                                // mission record keeps the largest count.
                                if (_search.Chara._battleParamInfo.hp <= 0)
                                {
                                    ++_killCount;
                                }
							}

                            if (_killCount > MissionDataManager.Inst.AreaSkillKilled)
                            {
                                MissionDataManager.Inst.AreaSkillKilled = _killCount;
                            }
						}
					} else {
						// 外されちゃいました
						_chara._moveInfo.ResetReturnTime();
					}
					
					// The hit sound plays on the melee path whether the attack landed or missed.
					var _se = _chara._bodyTransform.gameObject.GetComponent<CharaSEPlayer>();
					if (_se != null) {
						_se.PlaySE("SE_01MAJINGER_1C2UC_2HIT");
					}
				}
			}
			_bAttack = true;
            _isAttackCancel = false;
		}
	}
	
	/// <summary>
	/// Keeps only the latest ratio; Execute applies it on its next call.
	/// </summary>
	public override void OnChangeMotionSpeed(int ratio)
	{
		_callEventList.Clear();
		_callEventList.Add(ratio);
	}

	void CallOnChangeMotionSpeed(int ratio)
	{
		_chara._charaMotionEvent.ExecChangeMotionSpeed(ratio);
	}
}
