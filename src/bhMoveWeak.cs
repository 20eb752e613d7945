/*
 * Walks a character toward the weakest character of its target type. A route is built on entry,
 * and the walk ends on the shared cancel check, made against the player ship, or at the route
 * goal.
 */
using Battle;
using UnityEngine;

/// <summary>
/// 一番弱い敵に向かって歩いていくモード
/// </summary>
public class bhMoveWeak : baseBehavior
{
	CharaBehavior searchChara = null;

	//コンストラクタ
	public bhMoveWeak( CharaBehavior chr ) : base( chr )
  {
		mode = eBehaviorMode.MoveWeak;
	}


	// エントリチェック
	override public bool CheckEntry() {

    if ( !bhCommon.IsMoveCheckEntry( _chara, true ) ) {
      return false;
    }

    eCharaType ctype = _chara._charaParamInfo.TargetCharaType;


    searchChara = FindChara.GetWeakChara( ctype );

		if( searchChara == null ) {
			return false;
		}

    if (!_chara._moveInfo.MakeMoveRoute( searchChara ))
      return false;

    return true;
  }

  // 移動チェック
  override public bool Execute()
  {
    if (_chara._animInfo.isStopping) {
      return false;
    }

    // 移動キャンセルチェック
    if ( bhCommon.IsMoveExecute( _chara, _playerManager.PlayerShip ) ) {
      return true;
    }
		
		if( _chara._moveInfo.IsMoveGoal() )
			return true;

    return false;
  }
  
  
}
