/*
 * Sends an enemy character to a randomly chosen nearby grid cell while the player ship exists,
 * ending within POSITION_DIFF_THRES of the point or on the shared cancel check.
 */
using Battle;
using UnityEngine;

public class bhMoveRandomShip : baseBehavior
{
  //コンストラクタ
  public bhMoveRandomShip( CharaBehavior chr ) : base( chr )
  {
    mode = eBehaviorMode.MoveShip;
  }

  // エントリチェック
  override public bool CheckEntry()
  {

    if ( _chara._charaParamInfo.IsPlayerChara ) {
      return false;
    }

    if ( !bhCommon.IsMoveCheckEntry( _chara, true ) ) {
      return false;
    }

    if ( _playerManager.PlayerShip == null ) {
      return false;
    }

    int addx = 0;
    int groundz = GroundManager.GetGroundZ(_chara.transform.position.z);
    // Above 0.6, about 40% of draws, a random lane 0 to 2 is picked, since int Random.Range
    // excludes its upper bound. Otherwise the lane stays and the column steps by one.
    if ( Random.Range( 0f, 1f ) > 0.6f ) {
      groundz = Random.Range(0,3); // 右側に移動する必要はない
    } else {
      ++addx;   // 右側には移動しない
    }

    // A character at a negative column goes to column 1 of its current lane, ignoring the choice
    // above.
    if ( GroundManager.GetGroundX( _chara._transform.position ) < 0 ) {
      // 右に向かって移動
      _chara._moveInfo.RequestMoveTarget( GroundManager.GetPos( 1, GroundManager.GetGroundZ( _chara.transform.position.z ), false ) );
    } else {
      // ShooterRandomのときは右移動しない
      if( _chara._battleParamInfo.moveType == MOVE_TYPE.RANDOM_SHOOTER && addx == 1) {
        return false;
      }
      
      // 左に向かって移動
      _chara._moveInfo.RequestMoveTarget( GroundManager.GetPos( GroundManager.GetGroundX(_chara._transform.position)+addx, groundz, false ) );
    }

    return true;
  }
    

  // 移動チェック
  override public bool Execute()
  {
    if ( _chara._animInfo.isStopping ) {
      return false;
    }

    // 移動キャンセルチェック
    if ( bhCommon.IsMoveExecute( _chara, _playerManager.PlayerShip ) ) {
      return true;
    }

    if ( (_chara._moveInfo.moveTarget - _chara._transform.position).magnitude < Constants.POSITION_DIFF_THRES ) {
      return true;
    }

    return false;
  }
  
  
}
