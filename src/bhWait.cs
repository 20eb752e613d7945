/*
 * Idle behaviour. CheckEntry sets the wait animation and always accepts. Each Execute then decides
 * whether to leave waiting: true means stop waiting and false means keep waiting. On the way it
 * drops a dead attack target and sends enemy shooters to the next ground X cell. When no enemy is
 * near, the walk time has passed and the chosen target is beyond Constants.POSITION_DIFF_RETURN,
 * it also requests a walk back toward the move or return target. Otherwise it keeps the character
 * facing its move direction.
 */
using Heaven.Linq;

/// <summary>
/// 待機ビヘイビア
/// </summary>
public class bhWait : baseBehavior
{
    //コンストラクタ
    public bhWait(CharaBehavior chr) : base(chr)
    {
        mode = eBehaviorMode.Wait;
    }

    public override bool CheckEntry()
    {
        _chara._animInfo.SetState(eCharaState.Wait);
        return true;
    }
    
    public override bool Execute()
    {
        // While the animation is stopped nothing below runs, and the behaviour keeps waiting.
        if (_chara._animInfo.isStopping  == true)
        {
            return false;
        }

        if (_chara.IsAlive() == false)
        {
            return true;
        }

        // Clearing a dead target also resets the return time.
        if (_chara._charaParamInfo.attackTarget != null && _chara._charaParamInfo.attackTarget.IsAlive() == false)
        {
            _chara._charaParamInfo.attackTarget = null;
            _chara._moveInfo.ResetReturnTime();
        }

        //NormalMode以外は敵陣ラインを行ったり来たりする
        if (_battleManager.IsMoveEnemyShooter(_chara))
        {
            // The target is the ground cell at X+1 in the same Z row. This returns true on every
            // tick while the shooter condition holds.
            _chara._moveInfo.RequestMoveTarget(GroundManager.GetPos(GroundManager.GetGroundX(_chara._transform.position) + 1, GroundManager.GetGroundZ(_chara.transform.position.z), false), true);
            return true;
        }

        // On the last wave with no alive targets left, the character stays in wait.
        bool isClearStage = _enemyManager.IsLastWave && Battle.CharaManager.Search(_chara._charaParamInfo.TargetCharaType, Battle.TagMove.All, Battle.TagStatus.Alive).Count() == 0;

        if (isClearStage)
            return false;

        // The rest runs only when no enemy is near and no move is pending. Otherwise the method
        // returns false without changing facing.
        if (_chara._nearEnemyInfo.mostNearChara == null && _chara._moveInfo.isMoveReq == false)
        {
            if (_chara._moveInfo.enemyTarget != null && _chara._moveInfo.enemyTarget.IsAlive() == true)
            {
                return true;
            }

            // Until battle time passes walkTime, the return-move logic is skipped and only facing
            // is set.
            if (_battleManager._battleTime > _chara._moveInfo.walkTime)
            {
                //近くに対象がいなくて、自動進行ON

                if(_chara._charaParamInfo.IsPlayerChara == true && 
                IsAutoMove == true && _enemyManager.IsBattleMode)
                {
                    bool isFind = false;
                    // Any alive, active enemy that is a ship, inside the X bound with a -0.25
                    // margin, or marked isSearchAdd makes a player on auto-move leave wait without
                    // a return move.
                    Battle.CharaManager.Search(Battle.TagChara.Enemy, Battle.TagMove.All, Battle.TagStatus.AliveActive).ReadonlyForEach(chr =>
                    {
                        //戦艦　か　左端にいる　か　途中から追加された
                        if (chr._battleParamInfo.moveType == MOVE_TYPE.SHIP ||
                            GroundManager.isInboundX(chr._transform.position, -0.25f) ||
                            chr._charaParamInfo.isSearchAdd == true)
                        {
                            isFind = true;
                        }
                    });
                    if(isFind == true)
                    {
                        return true;
                    }
                }

                var targetPos = _chara._moveInfo.moveTarget;
                float diff = (_chara._moveInfo.moveTarget - _chara._transform.position).magnitude;
                // Switches to the return target when the rule keeps players in their own area. It
                // also switches when the two targets differ and the move target is farther than
                // the threshold; for example, a move target twice the threshold away triggers the
                // switch.
                if ( (_chara._charaParamInfo.IsPlayerChara == true && 
                  BattleDataManager.battle.rule.IsPlayerAreaOnlyMove()) || //奥から進行するルールdefenseをプレイヤーはうごかさない。
                    (_chara._moveInfo.returnTarget != _chara._moveInfo.moveTarget &&
                    diff > Constants.POSITION_DIFF_RETURN))
                {
                    diff = (_chara._moveInfo.returnTarget - _chara._transform.position).magnitude;
                    targetPos = _chara._moveInfo.returnTarget;
                }

                // A move is requested only when the chosen target is beyond the threshold.
                // Otherwise the method falls through to set facing and keeps waiting.
                if (diff > Constants.POSITION_DIFF_RETURN)
                {
                    _chara._moveInfo.RequestMoveTarget(targetPos, false);
                    return true;
                }
            }

            //近づかず、待機（進行オフ、目標にたどり着いておりし）
            _chara._charaMat.SetDirection(_chara._moveInfo.directionType);
        }
        return false;
    }
}
