/*
 * Drives the hits of a multi-hit skill. SetTarget chooses a target from the skill hit list and
 * puts it into hit-stop, and ExecSmallDamage deals the repeated small hits. ExecRanbu, or the
 * finishing branch of ExecDashRanbu, deals the blow-away hit, restarts the target's skill count
 * and clears the target. _initFlag is shared: ExecSmallDamage uses it to pick a target once and
 * ExecDashRanbu to compute the dash destination once, and Init resets it for both.
 */
using UnityEngine;
using lormeLor;
using System.Collections.Generic;

public class bhSkillRanbu : baseBehavior
{
	private bool _initFlag;
	private float _valueCounter;
	private CharaBehavior _target;
	
	private float _rate;
	
	public bhSkillRanbu(CharaBehavior chr) : base(chr)
	{
		Init();
	}

	/// <summary>
	/// Resets the target, counters and flags; rate scales every Attack this class makes.
	/// </summary>
	public void Init(float rate = 1.0f)
	{
		_initFlag = false;
		_valueCounter = 0.0f;
		_isMoveReq = false;

		_rate = rate;
		
		_target = null;
	}

	private bool _isMoveReq = false;
	public void MoveStart()
	{
		_isMoveReq = true;
	}
	
	private void SetTarget()
	{
		List<Pair<CharaBehavior, float>> list = _chara._nearEnemyInfo.GetSkillList();
		
		if (list.Count <= 0)
		{
			return;
		}
		
		_isMoveReq = false;
		
		// The first list entry is the default target, and the move target replaces it whenever it
		// appears in the list.
		_target = list[0].Chara;
		
		if (_chara._moveInfo.enemyTarget != null)
		{
			list.ForEach(target =>
			{
				if (target.Chara == _chara._moveInfo.enemyTarget)
				{
					_target = _chara._moveInfo.enemyTarget;
				}
			});
		}

		_chara._charaParamInfo.UpdateSkillHitRate();
		
		if (_chara._charaMotionEvent != null)
		{
			_chara._charaMotionEvent.OnForceLoopEnd(); //ループ強制解除
			_chara._charaMotionEvent.OnAnimationResume();
		}
		
		// 船には一発も当たらないので、何度も処理が通ってしまうのを回避
		if (_target._battleParamInfo.moveType == MOVE_TYPE.SHIP)
		{
			return;
		}
		
		if (_target._battleParamInfo.moveType == MOVE_TYPE.MAP_CHIP)
		{
			return;
		}
		
		// 大物ボスは除外
		if(_target._battleParamInfo.IsBigBossType)
		{
			return;
		}
		
		// 怯みモーションさせる
		if (_target._isHitStopping == false)
		{
			if (!_target.IsSkillPlaying())
			{
				_target._animInfo.SetState(eCharaState.DamageS);
				_target.ChangeHitStopState(true);
			}
		}

		_target.PouseSkillCount();
	}

	public bool ExecSmallDamage(SKILL_DAMAGE_TYPE type)
	{
		// フレンドスキル以外は抜けない
		if(_initFlag == false && _chara._battleParamInfo.skill.id == 8)
		{
			SetTarget();
			
			// ターゲットが設定できなかったらおしまい
			if (_target == null)
			{
				return false;
			}
			
			_initFlag = true;
		}

		if (_target == null)
		{
			return true;
		}

		// ターゲットが味方なら除外
		if (_target._charaParamInfo.type == _chara._charaParamInfo.type)
		{
			return true;
		}
		
		// ターゲットがアクティブでないなら戻る
		if(_target._charaParamInfo.isActive == false)
		{
			return true;
		}

		BattleParam param = _chara._battleParamInfo;
		GameObject effectPrefab = _chara.GetSkillHitEffectPrefab(type);
		
		// A rate of 1 and a ranbuDamageRate of 0.3 give 0.3. A ranbuDamageRate of 0, or a product
		// that is not positive, falls back to rate.
		float _skillDamageRate = _rate * _chara._battleParamInfo.skill.ranbuDamageRate;

		if ( _chara._battleParamInfo.skill.ranbuDamageRate <= 0.0f)
		{
			_skillDamageRate = _rate;
		}

		if (_skillDamageRate <= 0.0f)
		{
			_skillDamageRate = _rate;
		}
		
		// ダメージと怯み
		_chara._attackInfo.Attack(eDamageType.Skill, 
		                          _target, 
		                          0, 
		                          param.skill.flag, 
		                          effectPrefab, 
		                          _skillDamageRate,
		                          1.0f);

		return true;
	}
	
	public void ExecRanbu(bool attackReq)
	{
		if(attackReq == false)
		{
			return;
		}
		
		BattleParam param = _chara._battleParamInfo;
		GameObject effectPrefab = _chara.GetSkillHitEffectPrefab(SKILL_DAMAGE_TYPE.FINISH);

		// The finishing hit happens only once bhSkill.EndHitStop succeeds; otherwise the target is
		// kept for a later call.
		if (!bhSkill.EndHitStop(_target, _chara._charaParamInfo.type))
		{
			return;
		}

		// 吹っ飛び
		_chara._attackInfo.Attack(eDamageType.Skill, 
		                          _target, 
		                          param.skill.blowPower, 
		                          param.skill.flag, 
		                          effectPrefab, 
		                          _rate,
		                          1.0f);

		// スキル時間再開
		_target.StartSkillCount();
		
		// スキルの暴れ終了処理
		_target = null;
	}

	public bool ExecDashRanbu(bool attackReq)
	{
		bool dashEnd = false;

		// キル位置まで移動する必要があるか？
		if(_isMoveReq)
		{
			Vector3 pos = _chara._transform.position;
			
			float directionX = _chara.IsDirectionLeft ? -1.0f : 1.0f;

			if(_initFlag == false)
			{
				// The destination x is computed once per dash. For example, x 2, a ground skill
				// length of 5 and facing left give -3.
				_valueCounter = pos.x + (_chara._battleParamInfo.GetGroundSkillLength() * directionX);
				_initFlag = true;
			}

			bool step = false;

			Vector3 vec = bhSkill.CalcDashVec(_chara, _valueCounter, directionX, ref step);

			// When CalcDashVec reports step, the dash ends, unless targets are found below.
			if(step)
			{
				dashEnd = true;
			}

			// この処理は常に動く
			_chara._moveInfo.MoveTo(vec, true, false, true);

			// 移動処理が終わるタイミングで攻撃対象を検索する
			CharaNearEnemy findInfo = _chara._nearEnemyInfo;

			// Do this regardless
			List<Pair<CharaBehavior, float>> _hitHistory = findInfo.GetSkillList(true);

			// Any hit selects a target through SetTarget, which also clears _isMoveReq, and the
			// method then returns false. It returns true only when the dash ends with no hit.
			if (_hitHistory.Count > 0)
			{
				// ターゲット設定
				SetTarget();

				step = true;

				dashEnd = false;
			}

			// 動きを終了するか
			if (step && !dashEnd)
			{
				if (_chara._charaMotionEvent != null)
				{
					_chara._charaMotionEvent.OnForceLoopEnd(); //ループ強制解除
					_chara._charaMotionEvent.OnAnimationResume();
				}

				_isMoveReq = false;
			}
		}
		else if (attackReq)
		{
			// キメ
			BattleParam param = _chara._battleParamInfo;
			GameObject effectPrefab = _chara.GetSkillHitEffectPrefab(SKILL_DAMAGE_TYPE.FINISH);

			// 暴れ終了を命令する
			if (!bhSkill.EndHitStop(_target, _chara._charaParamInfo.type))
			{
				return dashEnd;
			}

			// 吹っ飛び
			_chara._attackInfo.Attack(eDamageType.Skill, 
			                          _target, 
			                          param.skill.blowPower, 
			                          param.skill.flag, 
			                          effectPrefab, 
			                          _rate, 
			                          1.0f);

			// スキル時間再開
			_target.StartSkillCount();
			
			// スキルの暴れ終了処理
			_target = null;
		}
		
		return dashEnd;
	}

	/// <summary>
	/// Releases the target from hit-stop and forgets it, but only when bhSkill.EndHitStop succeeds.
	/// </summary>
	public void EndHitStop()
	{
		if (_target == null)
		{
			return;
		}

		// 暴れ終了を命令する
		if(bhSkill.EndHitStop(_target, _chara._charaParamInfo.type) == false)
		{
			return;
		}

		_target = null;
	}
}
