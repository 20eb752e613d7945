/*
 * Walks a character toward its enemy target until the target is within near-attack range.
 * CheckEntry waits until walkTime has passed and applies the side-specific cancel checks. It
 * refuses when another enemy blocks the way or the target is already near. Execute keeps moving,
 * stands facing its direction when blocked, and starts the return timer when the target dies.
 */
using Battle;
using UnityEngine;

/// <summary>
/// 自前めくり
/// </summary>
public class bhMoveToEnemy : baseBehavior
{
  //コンストラクタ
  public bhMoveToEnemy(CharaBehavior chr) : base(chr)
  {
    mode = eBehaviorMode.MoveToEnemy;
  }

	// エントリチェック
	override public bool CheckEntry() {

    // 歩いてすぐ攻撃しない
    if ( _battleManager._battleTime < _chara._moveInfo.walkTime ) {
      return false;
    }

    if ( _chara._charaParamInfo.IsPlayerChara && _chara._moveInfo.IsNearEnemyMoveCancel() ) {
      return false;
    }
    if ( _chara._charaParamInfo.IsEnemyChara && _chara._moveInfo.IsNearShipCancel() ) {
      return false;
    }

    if ( IsEnemyHit() ) {
      return false;
    }

    // The Unity object truth test rejects a null or destroyed target before IsAlive is called.
    if( _chara._moveInfo.enemyTarget && _chara._moveInfo.enemyTarget.IsAlive() &&
      _chara._nearEnemyInfo.GetNearEnemy( _chara._moveInfo.enemyTarget, Constants.NEAR_ATTACK_RATE ) == null ) {
      _onProcess = true;
      _chara._animInfo.SetState( eCharaState.Walk );
      return true;
    }

    return false;

  }


  public override bool Execute()
  {
    if ( _chara._animInfo.isStopping ) {
      return false;
    }

    if ( _chara._moveInfo.enemyTarget == null ) {  // 怯えとかかな・・・
      return true;
    }

    // 周りに敵がいたら棒立ち
    if ( IsEnemyHit() ) {
      _chara._charaMat.SetDirection( _chara._moveInfo.directionType );
      return true;
    }

    // 対象が死んだら戻る
    if ( !_chara._moveInfo.enemyTarget.IsAlive() ) {

      _chara._moveInfo.StartReturnTime();
      return true;
    }

    // Ships and big bosses are approached at moveTarget. Other targets are followed to their
    // current position on every call, so a moving target is tracked.
    if ( _chara._moveInfo.enemyTarget._battleParamInfo.moveType == MOVE_TYPE.SHIP || _chara._moveInfo.enemyTarget._battleParamInfo.IsBigBossType ) {
      _chara._moveInfo.MoveTo( _chara._moveInfo.moveTarget, false, false, false, -1f, true );
    } else {
      _chara._moveInfo.MoveTo( _chara._moveInfo.enemyTarget._transform.position, false, false, false, -1f, true );
    }
  

    // 敵のそばにきたら終了
    if ( _chara._nearEnemyInfo.GetNearEnemy( _chara._moveInfo.enemyTarget, Constants.NEAR_ATTACK_RATE ) == null ) {
      return false;
    }


    if ( _chara._charaParamInfo.IsPlayerChara && !BattleDataManager.battle.rule.IsPlayerAreaOnlyMove() ) {
      // Player characters record the target's grid position as their return point unless the rule
      // limits them to the player area.
      _chara._moveInfo.returnTarget = GroundManager.GetPosFromCharaPos( _chara._moveInfo.enemyTarget._transform.position );  // ＞プレイヤはXを固定するために、とりあえず値を入れておく
    }

    return true;
  }

  // 自分の前に敵がいたら停止する。
  private bool IsEnemyHit() {

    // With no near character there can be no blocker, so the cone test is skipped.
    if ( _chara._nearEnemyInfo.mostNearChara == null ) {
      return false;
    }
    if ( _chara._moveInfo.enemyTarget == null ) {
      return false;
    }

    // Here the cone is measured around the direction to the target itself.
    Vector3 moveDistance = _chara._moveInfo.enemyTarget._transform.position - _chara._transform.position;

    // 自分の近くにいる敵で、移動方向の45°以内にいる敵がいれば自分も停止する
    foreach( lormeLor.Pair<CharaBehavior, float> tgt in _chara._nearEnemyInfo.enemyList ) {
      if ( tgt.Chara != _chara._moveInfo.enemyTarget ) {
        Vector3 toEnemyDistance = tgt.Chara._transform.position - _chara._transform.position;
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
