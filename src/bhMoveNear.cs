/*
 * Moves a character toward the nearest character of its target type. CheckEntry rejects manual
 * player characters. For automatic movement it waits for battle mode and a randomized start time,
 * then picks the target and builds a route. Execute keeps walking until one of these: the shared
 * cancel check, the route goal, or, for player characters, a big-boss sighting or arrival at a
 * matched in-bounds point.
 */
using Battle;
using UnityEngine;

/// <summary>
/// 近い敵に向かって歩いていくモード
/// </summary>
public class bhMoveNear : baseBehavior
{
	CharaBehavior	searchChara = null;

	/// <summary>
	/// When true, the next automatic check draws a new start time, and it is set again only after
	/// an entry succeeds.
	/// </summary>
	private bool	isSetWaitAutoTime;
	private float	waitAutoTime;

	//コンストラクタ
	public bhMoveNear( CharaBehavior chr ) : base( chr )
  {
		mode = eBehaviorMode.MoveNear;
		isSetWaitAutoTime = true;
		waitAutoTime = 0f;
	}

	// エントリチェック
	override public bool CheckEntry()
  {

    if ( !IsAutoMove && _chara._charaParamInfo.IsPlayerChara ) {
      return false;
    }

    if ( !bhCommon.IsMoveCheckEntry( _chara, _chara._charaParamInfo.IsEnemyChara ) ) {
      return false;
    }

    eCharaType ctype = _chara._charaParamInfo.TargetCharaType;

    if ( IsAutoMove ) {
      // 戦闘モード以外であれば動かない
      if ( !_enemyManager.IsBattleMode ) {
        return false;
      }

      // 移動開始時間になっていない
      if ( isSetWaitAutoTime )
        SetWaitAutoTime();
      // Example: at battle time 10 with a drawn delay of 0.8, waitAutoTime is 10.8 and entry is
      // refused until the clock reaches it.
      if ( _battleManager._battleTime < waitAutoTime ) {
        return false;
      }

      // 思い切り攻撃しに行くはやめろ みたいなルール
      if ( _chara._charaParamInfo.IsPlayerChara &&
        _chara._nearEnemyInfo.IsFindBigBoss() ) {
        return false;
      }

      // Player shooters that already find characters on their line do not start walking.
      if ( _chara._charaParamInfo.IsPlayerChara &&
        _chara._battleParamInfo.jobType == JOB_TYPE.SHOOTER &&
        FindChara.FindLine( _chara, ctype, Constants.FIND_LINE, _chara._charaParamInfo.IsEnemyChara, _chara._charaParamInfo.IsPlayerChara, false ).Count > 0 ) {
        return false;
      }
    }
   
    searchChara = FindChara.FindNearChara( _chara, ctype, true );

    // In automatic PvPDefault battles, player characters head for the first alive enemy ship
    // instead of the nearest character.
    if(IsAutoMove && BattleDataManager.battle.rule.rule == daBattleRule.HeavenRule.PvPDefault && _chara._charaParamInfo.IsPlayerChara) {
      var list = CharaManager.Search( eCharaType.ENEMY, TagMove.Ship, TagStatus.Alive ).Copy();
      // 1体しかいないといういつかはこうなるとは思ってた・・
      if(list.Count > 0) searchChara = list[ 0 ];
    }

    if ( searchChara == null )
      return false;

    if ( !_chara._moveInfo.MakeMoveRoute( searchChara ) )
      return false;

    isSetWaitAutoTime = true;

    return true;
  }

  // 移動チェック
  override public bool Execute() {

    if ( _chara._animInfo.isStopping ) {
      return false;
    }

    // 移動キャンセルチェック
    if ( bhCommon.IsMoveExecute( _chara, searchChara ) ) {
      return true;
    }
		
	if( _chara._moveInfo.IsMoveGoal() )
			return true;

    // 船を狙いに行く時はボーナスボス以外は近い敵を狙いに行く
    // 近距離の人にとってはボーナスボスの狙い先じゃない方に行くのはおかしいから聞かないことにする
    if ( _chara._charaParamInfo.IsPlayerChara ) {
      if ( _chara._nearEnemyInfo.IsFindBigBoss() ) {
        return true;
      }
      
      // 自分のレンジ内で目が合ったらマッチング
      bool isMatched = false;
      Vector3 targetpos = GroundManager.InboundArea( _chara._moveInfo.moveTarget, 
                                                     _chara._charaParamInfo.type, ref isMatched, 
                                                     _chara._moveInfo.directionType );
      if( isMatched ) {
        float lensq = ( _chara._transform.position - targetpos ).sqrMagnitude;
        if( lensq < Constants.POSITION_DIFF_THRES * Constants.POSITION_DIFF_THRES ) { // 大きい差が出る場合もあるからね・・・
          return true;
        }
      }
    }

    return false;
  }


  public void SetWaitAutoTime() {
    isSetWaitAutoTime = false;
    // Float Random.Range includes both ends, so the delay lies between 0.3 and WALK_TIME minus
    // 0.1.
    waitAutoTime = Random.Range(0.3f, Constants.WALK_TIME - 0.1f) + _battleManager._battleTime;
  }

}
