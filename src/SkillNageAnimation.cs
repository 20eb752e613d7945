/*
 * Runs a grab-and-throw skill for one character. bhSkillNage picks targets either by dashing
 * forward until an enemy comes near (ExexAction, then ExecNage) or by searching around the
 * character (ExecAroundAction). It puts each target in hit stop and attaches a SkillNageAnimation
 * that makes the target's bone root follow a spawned animation. A later attack request runs
 * ExecFinishDamage, which damages and restores the targets, destroys the animation objects and
 * empties _infoList. _infoList is keyed by target index and is shared state that stops a target
 * from getting a second animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillNageAnimation : MonoBehaviour 
{
	/// <summary>
	/// Update reads nage without a null check, so SetData must run before the first Update;
	/// SetAnimation calls it right after AddComponent.
	/// </summary>
	bhSkillNage.NageInfo	nage;
	Animation anim;
	
	public void SetData( bhSkillNage.NageInfo info )
	{
		nage = info;
		// The cached Animation component of the spawned prefab is polled each frame to detect when
		// playback has finished.
		anim = info.animation.GetComponent<Animation>();
	}

	void Update()
	{
		if ( nage.chara._boneRoot == null )
		{
			return;
		}
		if ( nage.animation == null )
		{
			return;
		}
		// Copying the animation object's world pose onto the target's bone root every frame makes
		// the target follow the throw motion.
		nage.chara._boneRoot.position = nage.animation.transform.position;
		nage.chara._boneRoot.rotation = nage.animation.transform.rotation;
		
		// When playback stops, the target is returned to the global battle, its bone root gets
		// back its stored local pose and its hit stop is released. Destroying this object also
		// removes the prefab instance parented under it.
		if ( !anim.isPlaying )
		{
			CharaBehavior c = nage.chara;
			BattleManager.Get().PutIntoBattleGlobal(c.gameObject);
			c._boneRoot.localPosition = nage.startPos;
			c._boneRoot.localRotation = nage.startRot;
			c.ChangeHitStopState(false);
			Object.Destroy( gameObject );
		}
	}
}

public class bhSkillNage : baseBehavior 
{
	/// <summary>
	/// A per-target record shared by both classes. animData is the root carrying the
	/// SkillNageAnimation, animation is the prefab instance under it, and startPos/startRot are the
	/// bone-root local pose restored afterwards.
	/// </summary>
	public class NageInfo
	{
		public CharaBehavior	chara;
		public GameObject		animData;
		public GameObject		animation;
		public Vector3			startPos = new Vector3();
		public Quaternion		startRot = new Quaternion();
	}
	
	/// <summary>
	/// An entry keyed by the target's _charaParamInfo.index means an animation was already spawned
	/// for that target.
	/// </summary>
	Dictionary<int,NageInfo> _infoList = new Dictionary<int, NageInfo>();
	/// <summary>
	/// In the dash path this holds the destination x coordinate set by ExexAction and passed to
	/// CalcDashVec.
	/// </summary>
	float _valueCounter = 0.0f;
	bool _isMoveReq = false;
	float _rate;
	List<lormeLor.Pair<CharaBehavior,float>> _enemyList;
	/// <summary>
	/// Init moves to Dash on the first ExexAction; Dash moves to Nage once animations are set.
	/// NageUpdate runs only in Nage.
	/// </summary>
	public enum eNageSeq
	{
		Init = 0,
		Dash,
		Nage,
	}
	eNageSeq	_nageSeq;
	
	public bhSkillNage( CharaBehavior chr ):base(chr)
	{
		Init (1.0f);
	}
	
	public void Init( float rate = 1.0f )
	{
		_valueCounter = 0.0f;
		_isMoveReq = false;
		_rate = rate;
		_enemyList = new List<lormeLor.Pair<CharaBehavior,float>>();
		
		_enemyList.Clear();
		_infoList.Clear();
		_nageSeq = eNageSeq.Init;
	}
	public CharaBehavior GetEffectTarget()
	{
		if (_enemyList.Count <= 0)
		{
			return null;
		}
		if ( _enemyList[0].Chara == null )
		{
			return null;
		}

		return _enemyList[0].Chara;
	}
	/// <summary>
	/// The first call sets the dash goal. For example, at x = 10 facing left with a ground skill
	/// length of 3, the goal is 10 + 3 × -1 = 7. The next call animates the chosen targets.
	/// </summary>
	public void ExexAction()
	{
		if ( _nageSeq == eNageSeq.Init )
		{
			float dir = 1.0f;
			if ( _chara.IsDirectionLeft )
			{
				dir = -1.0f;
			}
			_valueCounter = _chara._transform.position.x + _chara._battleParamInfo.GetGroundSkillLength() * dir;
			_nageSeq = eNageSeq.Dash;
			_isMoveReq = true;
		}
		else
		if ( _nageSeq == eNageSeq.Dash )
		{
			_enemyList.ForEach((tgt)=>
			{
				SetAnimation(tgt.Chara);
			});
			_nageSeq = eNageSeq.Nage;
		}
	}
	/// <summary>
	/// Takes every target FindNearFront returns within atkRange, freezes and animates each at once,
	/// and goes straight to Nage with no dash.
	/// </summary>
	public void ExecAroundAction()
	{
		BattleParam btlPrm = _chara._battleParamInfo;
		eCharaType type = _chara._charaParamInfo.TargetCharaType;
		
		_enemyList.Clear();
		_enemyList = FindChara.FindNearFront( _chara, type, btlPrm.skill.atkRange, 0.0f, false );
		
		//At present, I will not dash, so off
		_enemyList.ForEach((tgt)=>
		{
			SetHitStop(tgt.Chara);
			SetAnimation(tgt.Chara);
		});
		_nageSeq = eNageSeq.Nage;
	}
	/// <summary>
	/// Returns true only when the dash reaches its goal without finding an enemy. Moving takes
	/// priority over attackReq, which takes priority over NageUpdate.
	/// </summary>
	public bool ExecNage( bool attackReq )
	{
		bool dashEndFlag = false;
		if ( _isMoveReq )
		{
			Transform t = _chara._transform;
			
			float dir;
			if ( _chara.IsDirectionLeft	)
			{
				dir = -1.0f;
			}
			else
			{
				dir = 1.0f;
			}
			bool isEnd = false;
			Vector3 mtx = bhSkill.CalcDashVec(_chara, _valueCounter, dir, ref isEnd);
			if ( isEnd )
			{
				dashEndFlag = true;
			}
			_chara._moveInfo.MoveTo( mtx, true, false, true );
			
			// List of nearby fronts
			List<lormeLor.Pair<CharaBehavior,float>> enemyLst;
			enemyLst = _chara._nearEnemyInfo.GetSkillList (true);

			if ( enemyLst.Count > 0 )
			{
				//Multiple enemies are nearby
				_enemyList.Clear();
				// Only one enemy is kept: the first list entry, replaced by the entry matching
				// moveInfo.enemyTarget if one exists.
				lormeLor.Pair<CharaBehavior,float> findChara = enemyLst[0];
				//Searching for the attacking monster first
				if ( _chara._moveInfo.enemyTarget != null)
				{
					enemyLst.ForEach ((target)=>
					                  {
						if ( target.Chara == _chara._moveInfo.enemyTarget )
						{
							findChara = target;
						}
					});
				}
				_enemyList.Add (findChara);
				_isMoveReq = false;
				SetHitStop(findChara.Chara);
				
				_chara._charaParamInfo.UpdateSkillHitRate();
				
				isEnd = true;
				dashEndFlag = false;
			}
			
			// Dash to the destination arrival -ダッシュ完了処理
			if ( isEnd && !dashEndFlag )
			{
				//State change
				if ( _chara._charaMotionEvent != null )
				{
					_chara._charaMotionEvent.OnForceLoopEnd();
					_chara._charaMotionEvent.OnAnimationResume();
				}
				_isMoveReq = false;
			}
		}
		else
		if ( attackReq )
		{
			// I will give you damage
			ExecFinishDamage();
		}
		else
		if ( _nageSeq == eNageSeq.Nage )
		{
			//Throw update
			NageUpdate();
		}
		return dashEndFlag;
	}
	public void ExecAroundNage( bool attackReq )
	{
		if ( attackReq )
		{
			// I will give you damage
			ExecFinishDamage();
		}
		else
		if ( _nageSeq == eNageSeq.Nage )
		{
			//Throw update
			NageUpdate();
		}
	}

	/// <summary>
	/// Skips null, same-type and inactive targets. The damage rate is _rate × ranbuDamageRate,
	/// falling back to _rate when that rate is not positive; e.g. 1.0 × 0.5 gives 0.5, but a rate
	/// of 0 gives 1.0. It passes 0 where the finish passes blowPower.
	/// </summary>
	public void ExecSmallDamage( SKILL_DAMAGE_TYPE type )
	{
		foreach( lormeLor.Pair<CharaBehavior,float> tgt in _enemyList )
		{
			if ( tgt.Chara == null )
			{
				continue;
			}
			if ( tgt.Chara._charaParamInfo.type == _chara._charaParamInfo.type )
			{
				continue;
			}
			//Invalidity
			if ( !tgt.Chara._charaParamInfo.isActive )
			{
				continue;
			}
				
			BattleParam btlPrm = _chara._battleParamInfo;
			
			GameObject hitEffectPrefab = _chara.GetSkillHitEffectPrefab( type );
			float skillRate = _rate*_chara._battleParamInfo.skill.ranbuDamageRate;
			//Something zero
			if ( _chara._battleParamInfo.skill.ranbuDamageRate <= 0.0f )
			{
				skillRate = _rate;
			}
			
			_chara._attackInfo.Attack( eDamageType.Skill, tgt.Chara, 0, btlPrm.skill.flag, hitEffectPrefab, skillRate );
		}
	}
	
	/// <summary>
	/// Skips null and inactive targets, SHIP and MAP_CHIP movers, and big bosses. DamageS and hit
	/// stop are applied only if the target is neither hit stopping nor playing its own skill, but
	/// its skill count is paused either way.
	/// </summary>
	void SetHitStop( CharaBehavior target )
	{
		if ( target == null )
		{
			return;
		}
		//Invalidity
		if ( !target._charaParamInfo.isActive )
		{
			return;
		}
		if ( target._battleParamInfo.moveType == MOVE_TYPE.SHIP )
		{
			return;
		}
		if ( target._battleParamInfo.moveType == MOVE_TYPE.MAP_CHIP )
		{
			return;
		}
		if ( target._battleParamInfo.IsBigBossType )
		{
			return;
		}
		
		if ( !target._isHitStopping && !target.IsSkillPlaying() )
		{
			target._animInfo.SetState( eCharaState.DamageS );
			//HitStop dedicated state - hit stop专用状态
			target.ChangeHitStopState(true);
		}
		target.PouseSkillCount();
	}
	
	//Animation setting
	void SetAnimation( CharaBehavior target )
	{
		if ( target == null )
		{
			return;
		}
		//Invalidity
		if ( !target._charaParamInfo.isActive )
		{
			return;
		}
		if ( target._battleParamInfo.moveType == MOVE_TYPE.SHIP )
		{
			return;
		}
		if ( target._battleParamInfo.moveType == MOVE_TYPE.MAP_CHIP )
		{
			return;
		}
		if ( target._battleParamInfo.IsBigBossType )
		{
			return;
		}
		
		// Only one animation per target index is created; repeated calls for the same target do
		// nothing.
		if ( !_infoList.ContainsKey(target._charaParamInfo.index) )
		{
			NageInfo info		= new NageInfo();
			info.chara 			= target;
			// The pose restored later is zero position and identity rotation whenever the target
			// has a bone root.
			if ( info.chara._boneRoot != null )
			{
				info.startPos		= Vector3.zero;
				info.startRot		= Quaternion.identity;
			}
			//Creating Animation Data Objects
			GameObject animData = new GameObject();
			animData.transform.position	= target._bodyTransform.transform.position;
			animData.transform.rotation	= new Quaternion( 0.2f, 0.7f, 0.2f, 0.7f );
			
			//Instantiated prefabs
			GameObject anim = SystemFunction.Instantiate("Assets/Resources/Prefabs/Battle/battle_animation_DAISETSUZAN.prefab", target._transform);
			anim.transform.parent = animData.transform;
			
			info.animData		= animData;
			info.animation		= anim;
			_infoList.Add( target._charaParamInfo.index, info );
			
			//Add Script
			SkillNageAnimation c = animData.AddComponent<SkillNageAnimation>();
			c.SetData(info);
		}
	}
	
	//Throw update
	void NageUpdate()
	{
	}
	
	//Final damage
	void ExecFinishDamage()
	{
		if ( _enemyList.Count <= 0 )
		{
			return;
		}
		BattleParam btlPrm = _chara._battleParamInfo;
		
		GameObject hitEffectPrefab = _chara.GetSkillHitEffectPrefab( SKILL_DAMAGE_TYPE.FINISH );
		// Hit stop is released unless the target is playing its own skill. The pose is restored
		// only if an animation was spawned, and the skill count is restarted after the full
		// blowPower hit.
		_enemyList.ForEach((tgt)=>
		{
			if ( tgt.Chara == null )
			{
				return;
			}
			if ( tgt.Chara._charaParamInfo.type == _chara._charaParamInfo.type )
			{
				return;
			}
			//Invalidity
			if ( !tgt.Chara._charaParamInfo.isActive )
			{
				return;
			}

			if ( !tgt.Chara.IsSkillPlaying() )
			{
				tgt.Chara.ChangeHitStopState(false);
			}

			if ( _infoList.ContainsKey(tgt.Chara._charaParamInfo.index ) )
			{
				Restore(tgt.Chara);
			}
			
			//At present, I will give different blasting ...
			_chara._attackInfo.Attack( eDamageType.Skill, tgt.Chara, btlPrm.skill.blowPower, btlPrm.skill.flag, hitEffectPrefab, _rate );
			tgt.Chara.StartSkillCount();
		} );
		// For this skill id, counts targets whose hp is at most 0 and keeps the larger of that
		// count and AreaSkillKilled.
		if ( _chara._battleParamInfo.skill.id == 13 )
		{
			var desLst = _enemyList.FindAll((t)=>
			                                {
				return t.Chara._battleParamInfo.hp <= 0;
			});
			if ( desLst.Count > MissionDataManager.Inst.AreaSkillKilled )
			{
				MissionDataManager.Inst.AreaSkillKilled = desLst.Count;
			}
		}

		// Destroying every animData removes the helper objects before each one runs its own
		// restore, and clearing the list lets a later use animate the same targets again.
		foreach( NageInfo info in _infoList.Values )
		{
			if ( info.animData == null )
			{
				continue;
			}
			//Delete
			Object.Destroy( info.animData );
		}
		_infoList.Clear();
		_chara._charaParamInfo.UpdateSkillHitRate();
	}
		
	/// <summary>
	/// The indexer throws if the target has no entry, so callers check ContainsKey first.
	/// </summary>
	void Restore( CharaBehavior chara )
	{
		_battleManager.PutIntoBattleGlobal( chara.gameObject );
		chara._boneRoot.localPosition = _infoList[chara._charaParamInfo.index].startPos;
		chara._boneRoot.localRotation = _infoList[chara._charaParamInfo.index].startRot;
	}
}
