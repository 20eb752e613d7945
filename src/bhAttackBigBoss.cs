/*
 * Runs a single melee attack against a big-boss target. CheckEntry waits for the action time,
 * finds a target through GetBigBossNearEnemy, rolls critical against CalcCriticalRate, starts the
 * Attack animation and freezes movement. Execute then counts down the animation length until it
 * returns true, and ExecActionEvent deals the single hit. OnChangeMotionSpeed defers speed changes
 * to the next Execute.
 */
using UnityEngine;

public class bhAttackBigBoss : baseBehavior
{
	private bool _bOnMove;
	private bool _bAttack;
	private eDamageType _dmgType;
	private System.Collections.Generic.List<int> _callEventList;

	public bhAttackBigBoss(CharaBehavior chr) : base(chr)
	{
		mode = eBehaviorMode.AttackBigBoss;
		_callEventList = new System.Collections.Generic.List<int>();
	}

	public override bool CheckEntry()
	{
		if (_battleManager._battleTime < _chara._attackInfo.actionTime)
		{
			return false;
		}

		// 対象を探す
		CharaBehavior target = GetBigBossNearEnemy();
		if (target == null)
		{
			return false;
		}

		if(UnityEngine.Random.Range(0.0f, 1.0f) < _chara._battleParamInfo.CalcCriticalRate())
		{
			_dmgType = eDamageType.Critical;
		}
		else
		{
			_dmgType = eDamageType.Normal;
		}
		
		// モーション開始
		_chara._animInfo.SetState(eCharaState.Attack);
		_chara._moveInfo.ResetActionTime();
		
		// モーション時動きを停止
		_bOnMove = _chara._moveInfo.isMoveReq;
		_chara._moveInfo.isMoveReq = false;

		_bAttack = false;
		
		_chara._charaParamInfo.attackTarget = target;
		_callEventList.Clear();
		

		_animetionTime = _chara._animInfo.AnimLength;

		return true;
	}

	// 攻撃モーションからidleモードへ
	public override bool Execute()
	{
		// While the animation is stopped the countdown pauses, and a dead owner ends the behaviour
		// at once without restoring the move request.
		if (_chara._animInfo.isStopping)
		{
			return false;
		}

		if (!_chara.IsAlive())
		{
			return true;
		}
		
		if(_callEventList.Count > 0)
		{
			CallOnChangeMotionSpeed(_callEventList[0]);
			_callEventList.Clear();
		}

		// The countdown uses plain delta time, so changes to motion speed do not shorten it.
		_animetionTime -= BattleManagerCommon.GetDeltaTime();

		if (_animetionTime <= 0.0f)
		{
			// もとの動き確認状態に戻す
			_chara._moveInfo.isMoveReq = _bOnMove;
			return true;
		}

		return false;
	}

	// 攻撃エフェクトを発射(通常の場合アクションイベントで衝突位置へ)
	public override void ExecAttackEffect(int attackEffectIndex)
	{
		_chara.InstantiateAttackEffect(attackEffectIndex);
	}

	// アクションイベント遷移
	public override void ExecActionEvent()
	{
		// _bAttack limits the damage and the hit sound to one per entry, and a missing target also
		// uses up that one chance.
		if (_bAttack == false)
		{
			CharaBehavior target = GetBigBossNearEnemy();
			if(target == null)
			{
				_bAttack = true;
				return;
			}

			BattleParam param = _chara._battleParamInfo;
			GameObject effectPrefab = _chara.GetAttackHitEffectPrefab();

			// ダメージと怯み
			if (target)
			{
				_chara._attackInfo.Attack(_dmgType, target, 0, param.attackFlag, effectPrefab);
			}
			else
			{
				_chara._moveInfo.ResetReturnTime(); //攻撃時間追随
			}

			// ヒットSE
			CharaSEPlayer sePlayer = _chara._bodyTransform.gameObject.GetComponent<CharaSEPlayer>();
			if (sePlayer != null)
			{
				sePlayer.PlaySE("SE_01MAJINGER_1C2UC_2HIT");
			}

			_bAttack = true;
		}
	}
	
	public override void OnChangeMotionSpeed(int ratio)
	{
		_callEventList.Clear();
		// Only the latest ratio is kept, and it is applied on the next Execute.
		_callEventList.Add(ratio);
	}
	
	private void CallOnChangeMotionSpeed(int ratio)
	{
		_chara._charaMotionEvent.ExecChangeMotionSpeed(ratio);
	}
}
