/*
 * A big boss's line attack. Once its action time has come and the enemy manager is in battle mode,
 * CheckEntry plays the shot motion. Its action event drops one bullet on a random depth of ground
 * line frontLine minus 2. Execute applies a queued motion speed change, then ends the behaviour
 * when the motion's length has run out or the character dies.
 */
using System;
using System.Collections.Generic;
using lormeLor;
using Battle;
using Battle.UI;

public class bhAttackLineBigBoss : baseBehavior
{
	/// <summary>
	/// Set after the first bullet, so a second action event in the same motion fires nothing;
	/// CheckEntry clears it.
	/// </summary>
	bool _bAttack = false;
	eDamageType _dmgType = eDamageType.Normal;
	List<int> _callEventList = null;
	
	public bhAttackLineBigBoss(CharaBehavior chr)
		: base(chr)
	{
		mode = eBehaviorMode.AttackLineBigBoss;
		_callEventList = new List<int>();
	}
	
	public override bool CheckEntry()
	{
		if (_battleManager._battleTime < _chara._attackInfo.actionTime) {
			return false;
		}
		
		if (_enemyManager.IsBattleMode == false) {
			return false;
		}

		// The roll is strictly below the rate: with a rate of 0.25, a roll of 0.2 is critical and
		// 0.25 is normal.
		if (UnityEngine.Random.Range(0f,1f) < _chara._battleParamInfo.CalcCriticalRate()) {
			_dmgType = eDamageType.Critical;
		} else {
			_dmgType = eDamageType.Normal;
		}
						
		_chara._animInfo.SetState(eCharaState.Shot);
		_chara._moveInfo.ResetActionTime();
		_bAttack = false;
		_callEventList.Clear();
		
		_animetionTime = _chara._animInfo.AnimLength;
		return true;
	}
	
	public override bool Execute()
	{
		if (_chara._animInfo.isStopping) {
			return false;
		}

		if (!_chara.IsAlive()) {
			return true;
		}

		// A ratio queued by OnChangeMotionSpeed is applied here once and dropped.
		if (_callEventList.Count > 0) {
			CallOnChangeMotionSpeed(_callEventList[0]);
			_callEventList.Clear();
		}
	    _animetionTime -= BattleManagerCommon.GetDeltaTime();
		if (_animetionTime <= 0.0f) {
			_chara._moveInfo.isMoveReq = false;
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
		if (!_bAttack) {
			var instance = _chara.InstantiateAttackObject<BulletBehavior>();
			if (instance != null) {
				int _line = GroundManager.frontLine - 2;
				// The integer Range leaves out its upper bound: a groundDepth of 3 gives depth 0,
				// 1 or 2.
				int _depth = UnityEngine.Random.Range(0,GroundManager.groundDepth);
				
				var _pos = GroundManager.GetPos(_line,_depth);
				instance.Behavior.Initialize(_chara, _pos, _pos, _dmgType);
			}
			_bAttack = true;
		}
	}

	/// <summary>
	/// Only the newest ratio is kept until the next Execute.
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
