/*
 * Walks an enemy character toward the player ship. Formation characters wait until they may attack
 * the ship. Big bosses take their own route unless they have a near enemy. Execute stops on the
 * shared cancel check, at the route goal, or when another nearby enemy stands in front.
 */
using Battle;
using UnityEngine;

public class bhMoveShip : baseBehavior
{
	//コンストラクタ
	public bhMoveShip( CharaBehavior chr ) : base( chr )
  {
		mode = eBehaviorMode.MoveShip;
	}

  /// <summary>
	/// エントリチェック
	/// </summary>
  override public bool CheckEntry()
  {

    if ( _chara._charaParamInfo.IsPlayerChara ) {
      return false;
    }

    if ( !bhCommon.IsMoveCheckEntry( _chara, true ) ) {
      return false;
    }

    // 船　隊列を組んでいる人だけ
    if ( _chara._battleParamInfo.moveType == MOVE_TYPE.DEF_SHIP || 
      _chara._battleParamInfo.moveType == MOVE_TYPE.STOP_SHOOTER ) {
      if ( !_chara._attackInfo.IsStartAttackShip() )
        return false;
    }
    
    if ( _playerManager.PlayerShip == null ) {
      return false;
    }

    // ちょっと長い
    if ( _chara._battleParamInfo.IsBigBossType ) {
      if ( GetBigBossNearEnemy() != null ) {
        return false;  // 移動するバトルシップがいなくなるので、バトルシップランニングモードで上を通るようになってしまう
      }

      if ( !_chara._moveInfo.MakeBigBossMoveRoute() ) {
        return false;
      }
    } else {
      if ( !_chara._moveInfo.MakeMoveRoute( _playerManager.PlayerShip ) ) {
        return false;
      }
    }

    return true;
  }
    
  
  /// <summary>
	/// 移動チェック
	/// </summary>
  override public bool Execute()
  {
    if ( _chara._animInfo.isStopping ) {
      return false;
    }

    // 移動キャンセルチェック
    if ( bhCommon.IsMoveExecute( _chara, _playerManager.PlayerShip ) ) {
      return true;
    }

		if( _chara._moveInfo.IsMoveGoal() )
			return true;

    // 自分の前に敵がいたら移動終了
    if ( IsEnemyHit() ) {
      return true;
    }

    return false;
  }
  
  // 自分の前に敵がいたら停止する。
  private bool IsEnemyHit() {
    Vector3 moveDistance = _chara._moveInfo.moveTarget - _chara._transform.position;

    // 自分の近くにいる敵で、移動方向の45°以内にいる敵がいれば自分も停止する
    foreach( lormeLor.Pair<CharaBehavior, float> tgt in _chara._nearEnemyInfo.enemyList ) {
      // The current enemy target is excluded so that it never halts the walk toward itself.
      if ( tgt.Chara != _chara._moveInfo.enemyTarget ) {
        Vector3 toEnemyDistance = tgt.Chara._transform.position - _chara._transform.position;
        // Vector3.Angle is unsigned, so the cone spans 45 degrees to either side. Moving along +x,
        // a character at (1, 0, 0.9) relative is about 42 degrees off and stops the walk, while
        // one at (1, 0, 1.1), about 48 degrees off, does not.
        float angle = Vector3.Angle( moveDistance, toEnemyDistance );
        if ( angle < 45.0f ) {
          // 当たり
          return true;
        }
      }
    }

    return false;
  }

}
