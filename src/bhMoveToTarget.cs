/*
 * Carries out a requested move to moveInfo.moveTarget. CheckEntry accepts only while isMoveReq is
 * set and walkTime has passed, and it records a return point. Execute walks on each call and ends
 * on a near enemy or ship, a withdrawn request, or when IsGoal accepts the arrival. IsGoal may
 * retarget instead of finishing. When it finishes, it clears isMoveReq, sets the facing and
 * updates returnTarget.
 */
using Battle;
using UnityEngine;

/// <summary>
/// ターゲットに移動するモード
/// </summary>
public class bhMoveToTarget : baseBehavior
{
  private Vector3 _moveTarget;


  //コンストラクタ
  public bhMoveToTarget( CharaBehavior chr ) : base( chr )
  {
    mode = eBehaviorMode.MoveToTarget;
    _moveTarget = chr._transform.position;
  }



  // エントリチェック
  override public bool CheckEntry()
  {
    if ( !_chara._moveInfo.isMoveReq ) {
      return false;
    }

    if ( _battleManager._battleTime < _chara._moveInfo.walkTime ) {
      return false;
    }

    if( _chara._charaParamInfo.IsPlayerChara && _chara._moveInfo.IsNearEnemyMoveCancel() ) {
      return false;
    }
    if( _chara._charaParamInfo.IsEnemyChara && _chara._moveInfo.IsNearShipCancel() ) {
      return false;
    }

    _moveTarget = _chara._moveInfo.moveTarget;

    // このイベントはキャンセルの可能性が残っているので、後でセットしてはいけない

    // 右にいくと敵にあたるなら、元の位置に戻るようにする
    if ( _chara._charaParamInfo.IsEnemyChara ||
      !GroundManager.IsFrontLineArea( _chara._moveInfo.moveTarget ) ) {
      _chara._moveInfo.returnTarget = _chara._moveInfo.moveTarget;
    }

    _chara._animInfo.SetState( eCharaState.Walk );
    
    return true;
  }

  // 移動チェック
  public override bool Execute()
  {

    if ( _chara._animInfo.isStopping ) {
      return false;
    }

    if ( !_chara.IsAlive() ) {
      return true;
    }

    // リクエストの終点が変わったら情報を更新
    if ( ( _moveTarget - _chara._moveInfo.moveTarget ).sqrMagnitude > 0.01f ) {
      _moveTarget = _chara._moveInfo.moveTarget;
    }

    // 敵がいたら移動終了
    if ( _chara._moveInfo.IsNearEnemyMoveCancel() ) {
      return true;
    }
    if ( _chara._charaParamInfo.IsEnemyChara && _chara._moveInfo.IsNearShipCancel() ) {
      return true;
    }

    // 移動キャンセルチェック
    if ( !_chara._moveInfo.isMoveReq ) {
      return true;
    }

    // 移動処理
		float len = _chara._moveInfo.MoveTo( _chara._moveInfo.moveTarget );

    // 移動方向が切り替わったかチェック
    if ( _chara._moveInfo.IsMoveAnotherPos( len ) ) {
      return false;
    }

    // 終点チェック
    if ( IsGoal(len) ) {
      return true;
    }

    return false;
  }
  
  private bool IsGoal( float len ) {
    // Arrival needs a remaining length below POSITION_DIFF_THRES, and the checks below can still
    // turn an arrival into a new target.
    if ( len >= Constants.POSITION_DIFF_THRES ) {
      return false;
    }

    // 攻める人
    bool isFineMove = false;
    if ( BattleDataManager.battle.rule.IsPlayerShipRule() && _chara._charaParamInfo.IsPlayerChara) {
      CharaBehavior ship = PlayerManager.Get().PlayerShip;
      if ( ship != null ) {
        Vector3 len1 = ship.transform.position - _chara.transform.position;
        Vector3 len2 = ship.transform.position - _chara._moveInfo.moveTarget;
        if ( len1.magnitude <= 1.8f ) {
          if ( len2.magnitude <= 1.8f ) {
            // 自分が船に近い、かつ、移動方向の近くに船がある
            // リカバー中じゃ無い
            if ( !BattleShip.BattleShipRecover.isOnBoardCondition( _chara ) ) {
              // When both the character and its target are within 1.8 units of the ship, the
              // target moves to the last column, groundStartX + groundWidth - 1, in the ship's
              // lane. With groundStartX 0 and width 5, that is column 4.
              _chara._moveInfo.moveTarget = GroundManager.GetPos( GroundManager.groundStartX + GroundManager.groundWidth-1, GroundManager.GetGroundZ( ship.transform.position.z ) );
              isFineMove = true;
            }
          }
        }
      }
    }
    if ( isFineMove ) {
      return false;
    }

    // 全体的に邪魔な
    if ( _battleManager.IsMoveEnemyShooter( _chara ) ) {
      // Steps the target one column right in the current lane and keeps moving.
      _chara._moveInfo.moveTarget = GroundManager.GetPos( GroundManager.GetGroundX( _chara.transform.position )+1, GroundManager.GetGroundZ( _chara.transform.position.z ) );
      return false;
    }

    _chara._moveInfo.isMoveReq = false;

	//リクエストの戻り先と同じならターゲットが反転する		
	if( _chara._moveInfo.returnTarget == _chara._moveInfo.moveTarget )
	{
	    //元々の向き→move方向
		if( _chara._charaParamInfo.IsPlayerChara )
		{
			_chara._moveInfo.directionType = eDirectionType.LEFT;
		}
		else
		{
			_chara._moveInfo.directionType = eDirectionType.RIGHT;
		}
	}
	
    if ( _chara._moveInfo.directionType == eDirectionType.LEFT ) {
    } else {
      // プレイヤーで回収対象
      if ( _chara._charaParamInfo.IsPlayerChara && BattleShip.BattleShipRecover.isOnRecoverArea( _chara ) ) {
        // 回収エリアで動かなくなっている場合 敵がいない前提だが
        if ( _chara._nearEnemyInfo.mostNearChara == null ) {
          _chara._moveInfo.directionType = eDirectionType.LEFT;
        }
      }
    }

    // 戻る処理
    bool isReqReset = false;
    if ( _chara._charaParamInfo.IsEnemyChara ) {
      isReqReset = true;
    }
    // returnTarget is updated for every enemy, and under the player-area-only rule also for
    // targets outside the front line.
    if ( BattleDataManager.battle.rule.IsPlayerAreaOnlyMove() ) {
      if ( !GroundManager.IsFrontLineArea( _chara._moveInfo.moveTarget ) ) {
        isReqReset = true;
      }
    }
    if ( isReqReset ) {
      _chara._moveInfo.returnTarget = _chara._moveInfo.moveTarget;
    }

    return true;
  }
}
