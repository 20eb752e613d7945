/*
 * Sends an idle character toward a close target-side character when no enemy is near and no move
 * is requested. CheckEntry picks the closest candidate inside a radius, with a PvPDefault fallback
 * to the search-attack target, and sets Walk. Execute follows the target's current position and
 * ends when an enemy comes near, the target dies, or it arrives.
 */
using Battle;
using System.Collections.Generic;
using UnityEngine;

public class bhSaveField : baseBehavior
{
	CharaBehavior _atkTarget = null;


	//コンストラクタ
	public bhSaveField( CharaBehavior chr ) : base( chr )
  {
		mode = eBehaviorMode.SaveField;
	}


	// エントリチェック
	override public bool CheckEntry() {
    eCharaType ctype = _chara._charaParamInfo.TargetCharaType;

    if ( _chara._nearEnemyInfo.mostNearChara != null ) {
      return false;
    }

    // 移動中
    if ( _chara._moveInfo.isMoveReq ) {
      return false;
    }

    // 移動に切り替わるときはfalse
    List<CharaBehavior> list = FindChara.GetMemberList( ctype, true, true, true );
    if ( list.Count == 0 ) {
      return false;
    }

    _atkTarget = null;
    // Radius that shrinks to each accepted candidate's value, so the closest candidate wins.
    float minLen = ( Constants.FTGHTER_RADIUS );

		// ショートレンジの敵は船への4箇所の配置占有を果たしてもらう
		if( _chara._charaParamInfo.IsEnemyChara && _chara._battleParamInfo.moveType == MOVE_TYPE.DEF_SHIP &&  Constants.IsNearAttacker( _chara._battleParamInfo.jobType ) ) {
			minLen = Constants.ENEMY_SHIP_GUARD_FTGHTER_RADIUS;
		}

    Transform chr_transform = _chara._transform;
    Vector3 chara_position = chr_transform.position;

		list.ForEach( delegate( CharaBehavior chr ) {
      if ( BattleDataManager.battle.rule.rule == daBattleRule.HeavenRule.PvPDefault ) {
        // In PvPDefault only candidates in the same lane count.
        if ( GroundManager.GetGroundZ( chr._transform.position.z ) != GroundManager.GetGroundZ( _chara._transform.position.z ) ) {
          return;
        }
      }

      Transform t_tf = chr._transform;
      Vector3 position  = t_tf.position;
			float min = BattleManager.Get().IsCircleToCircleHitCheck( chara_position, position, minLen, 0, 0 );
			// Example with minLen 3: values 2.5 then 1.2 take the first and shrink minLen to 2.5,
			// then take the second. Negative values are never taken.
			if ( min >= 0 && min <= minLen ) {
				minLen = min;
				_atkTarget = chr;
			}
		});

    // プレイヤー遮蔽時は近い敵を優先する
    if ( BattleDataManager.battle.rule.rule == daBattleRule.HeavenRule.PvPDefault &&
      _atkTarget == null && _chara._charaParamInfo.IsEnemyChara &&
      Constants.IsNearAttacker( _chara._battleParamInfo.jobType ) &&
      _chara._charaParamInfo._searchAttack != null &&
      _chara._charaParamInfo._searchAttack._battleParamInfo.moveType != MOVE_TYPE.SHIP ) {
      // Fallback only for enemy close-range fighters whose search-attack target is not a ship.
      _atkTarget = _chara._charaParamInfo._searchAttack;
    }

    if ( _atkTarget != null ) {
      _chara._animInfo.SetState( eCharaState.Walk );
      return true;
    }

		return false;
	}

  // 移動チェック
  public override bool Execute()
  {
    if ( _chara._animInfo.isStopping ) {
      return false;
    }

    // 近くに敵がいたらモード変更
    if ( _chara._nearEnemyInfo.mostNearChara != null ) {
      return true;
    }

		if( !_atkTarget.IsAlive() ) {
				// A dead target resets the return time before the behavior ends.
				_chara._moveInfo.ResetReturnTime();
				return true;
		}

    if ( _chara._moveInfo.MoveTo( _atkTarget._transform.position ) < Constants.POSITION_DIFF_THRES ) {
      return true;
    }

    return false;
  }
}
