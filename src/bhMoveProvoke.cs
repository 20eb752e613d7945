/*
 * Makes a provoked character walk toward its provoker. CheckEntry reads the provoker from the
 * character status, ignores one on the same side, and builds a route. Execute ends on the
 * character's death or at the goal. It also ends when the provoker is gone, dead or inactive, and
 * in that case clears the provoked state.
 */
using Battle;
using UnityEngine;

/// <summary>
/// 怒り状態
/// </summary>
public class bhMoveProvoke : baseBehavior
{
	CharaBehavior searchChara = null;


	//コンストラクタ
	public bhMoveProvoke( CharaBehavior chr ) : base( chr )
  {
		mode = eBehaviorMode.MoveProvoke;
	}


	// エントリチェック
	override public bool CheckEntry() {

    // Skips re-entry while the previous provoker is already the attack target.
    if ( searchChara != null && _chara._charaParamInfo.attackTarget == searchChara )
      return false;

    searchChara = _chara._battleParamInfo.charaStat.GetProvokeChara();

    if ( searchChara == null )
      return false;

    if ( searchChara._charaParamInfo.type == _chara._charaParamInfo.type )
      return false;
    
    if ( !_chara._moveInfo.MakeMoveRoute( searchChara ) )
      return false;

    return true;
  }

  // 移動チェック
  override public bool Execute()
  {
    if ( _chara._animInfo.isStopping ) {
      return false;
    }

    // やっつけ ここに死亡との整合性がないと、怒りつつ死亡というバグと化したようです ＞いまさらだよね
    if( !_chara.IsAlive() ) {
      return true;
    }

    bool isEnd = false;
    if ( searchChara == null ) {
      isEnd = true;
    }

    if( !isEnd && !searchChara.IsAlive() ) {
      isEnd = true;
    }

    if( !isEnd && !searchChara._charaParamInfo.isActive ) {
      isEnd = true;
    }

    if ( isEnd ) {
      _chara._battleParamInfo.charaStat.ForceProvokeInit();
      searchChara = null;
      return true;
    }

		if( _chara._moveInfo.IsMoveGoal() ) {
      return true;
		}

    return false;
  }
  
}
