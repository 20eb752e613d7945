/*
 * Fires one bullet along a line. CheckEntry requires the action time to have passed and the enemy
 * manager to be in battle mode, and then needs at least one hit from FindChara.FindLine within
 * FIND_LINE. It rolls critical, starts the Shot animation and turns the character toward the hits.
 * Execute counts the animation down, ExecActionEvent spawns and initializes one BulletBehavior,
 * and motion speed changes wait for the next Execute.
 */
using UnityEngine;
using lormeLor;
using System.Collections.Generic;

public class bhAttackLine : baseBehavior
{
	private bool _bAttack;
	private eDamageType _dmgType;

	private List<int> _callEventList;

	public bhAttackLine(CharaBehavior chr) : base(chr)
	{
		mode = eBehaviorMode.AttackLine;
		_callEventList = new List<int>();
	}
	
	public override bool CheckEntry()
	{
		if (_battleManager._battleTime < _chara._attackInfo.actionTime)
		{
			return false;
		}
		
		if (!_enemyManager.IsBattleMode)
		{
			return false;
		}

		// 対象を探す
		eCharaType targetCharaType = _chara._charaParamInfo.TargetCharaType;
		bool findEnemy = _chara._charaParamInfo.IsEnemyChara;
		bool findPlayer = _chara._charaParamInfo.IsPlayerChara;
		bool isCharaSelectMove = false;
		List<Pair<CharaBehavior, float>> lineList = 
			FindChara.FindLine(
			                   _chara, 
			                   targetCharaType, 
			                   Constants.FIND_LINE, 
			                   findEnemy, 
			                   findPlayer, 
			                   isCharaSelectMove);

		if (lineList.Count <= 0)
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
		_chara._animInfo.SetState(eCharaState.Shot);
		_chara._moveInfo.ResetActionTime();

		//進行方向優先のため敵が居る方向に向く
		bool isFind = false;
		// Looks for any hit on the side currently faced. For example, a character facing right
		// with hits only at smaller x leaves isFind false.
		foreach (Pair<CharaBehavior, float> kvp in lineList)
		{
			if (_chara.IsDirectionRight)
			{
				if (kvp.Chara._transform.position.x > _chara._transform.position.x)
				{
					isFind = true;
					break;
				}
			}
			else if (_chara.IsDirectionLeft)
			{
				if (kvp.Chara._transform.position.x < _chara._transform.position.x)
				{
					isFind = true;
					break;
				}
			}
		}
		// With no hit ahead, the direction is flipped so the shot heads toward the hits behind; a
		// character facing neither way is left as it is.
		if (!isFind)
		{
			if (_chara.IsDirectionRight)
			{
				_chara._moveInfo.directionType = eDirectionType.LEFT;
			}
			else if (_chara.IsDirectionLeft)
			{
				_chara._moveInfo.directionType = eDirectionType.RIGHT;
			}
		}
		// Called on every entry, whether or not the direction was flipped.
		_chara._charaMat.SetDirection(_chara._moveInfo.directionType);

		_bAttack = false;
		
		_chara._charaParamInfo.isSearchAdd = true;
		_callEventList.Clear();
		
		_animetionTime = _chara._animInfo.AnimLength;
		
		return true;
	}
	
	// 攻撃モーションからidleモードへ
	public override bool Execute()
	{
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
		
		// サブ武装追撃モーションの速度を決める（キャラ別設定値 x 攻撃モーション速度コントローラ）
		float maspf = BattleManagerCommon.GetDeltaTime() * _chara._charaStatus.GetAttackMotionSpeed();
		_animetionTime -= maspf;
		
		if (_animetionTime <= 0.0f)
		{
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
		if (_bAttack == false)
		{
			ObjectInstance<BulletBehavior> instance = _chara.InstantiateAttackObject<BulletBehavior>();
			if (instance != null)
			{
				// Falls back to the character's own position when the spawned object has no
				// locator. A null instance still uses up the single shot.
				Vector3 launchPosition = instance.HasLocator ? instance.Locator.position : _chara._transform.position;
				instance.Behavior.Initialize(_chara, launchPosition, _dmgType);
			}
			_bAttack = true;
		}
	}
	
	public override void OnChangeMotionSpeed(int ratio)
	{
		_callEventList.Clear();
		_callEventList.Add(ratio);
	}
	
	private void CallOnChangeMotionSpeed(int ratio)
	{
		_chara._charaMotionEvent.ExecChangeMotionSpeed(ratio);
	}
}
