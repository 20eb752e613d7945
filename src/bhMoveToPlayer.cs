/*
 * Walks a character with no nearby enemy toward the far side of the field. Under the BothSides
 * rule, the target point comes from locking onto a near character through bhCommon and is updated
 * while walking. Otherwise the target is column groundWidth in the current lane. Execute ends on
 * death, when an enemy comes near, when the lock changes, or within POSITION_DIFF_THRES of the
 * target.
 */
using Battle;
using UnityEngine;

/// <summary>
/// 進路転換
/// </summary>
public class bhMoveToPlayer : baseBehavior
{
  Vector3 _target = new Vector3();
  CharaBehavior _lockCh;

  // コンストラクタ
  public bhMoveToPlayer(CharaBehavior chr) : base(chr)
  {
    mode = eBehaviorMode.MoveToPlayer;
    _lockCh = null;
  }

	// エントリチェック
	override public bool CheckEntry() {

    if ( _battleManager._battleTime < _chara._moveInfo.walkTime ) {
      return false;
    }

    if ( _chara._nearEnemyInfo.mostNearChara != null ) {
      return false;
    }

    // リザルトモードに上手く切り替わるんだったらいいのだけど
    if ( BattleDataManager.battle.rule.rule == daBattleRule.HeavenRule.BothSides ) {
      bool isEnemySet = bhCommon.LockNearCharacter( ref _lockCh, ref _chara, ref _target );
      return isEnemySet;
    }

    // ↓拠点コンプでおかしかった
    if ( GroundManager.GetGroundX( _chara.transform.position ) < GroundManager.groundWidth ) {
      _target = GroundManager.GetPos( GroundManager.groundWidth, GroundManager.GetGroundZ( _chara.transform.position.z ) );
      _chara._moveInfo.moveTarget = _target;
      _chara._moveInfo.returnTarget = _target;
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

    if ( !_chara.IsAlive() ) {
      return true;
    }
    
    if( _chara._nearEnemyInfo.mostNearChara != null ) {
      return true;
    }

    if ( BattleDataManager.battle.rule.rule == daBattleRule.HeavenRule.BothSides ) {
      bool isChanged = bhCommon.MoveLockCharacter( ref _lockCh, ref _target );
      if ( isChanged ) {
        return true;
      }
    }

		float len = _chara._moveInfo.MoveTo( _target );

		if ( len < Constants.POSITION_DIFF_THRES ) {
			return true;
		}

		return false;
	}
}
