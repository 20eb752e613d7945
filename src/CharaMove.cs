/*
 * Moves one battle character on the ground grid and chooses where it walks. Per-frame callers use
 * MoveTo or IsMoveGoal, which scale speed by delta time and walk rate and pass each step to
 * MoveCore, where map chips and the ground bounds may change the position. Destinations come from
 * RequestMoveTarget, RequestEnemyTarget or the route builders; the builders store a CalcRoute path
 * in route and load it point by point through routeCounter, which IsMoveGoal advances. At the end
 * of a path, a player character may be redirected to a free neighbouring cell. walkTime holds a
 * battle-time deadline set by the Reset and Start methods, and AdjustPosition pushes overlapping
 * characters apart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Battle;

/// <summary>
/// キャラクターの移動に関する処理をまとめたクラス
/// </summary>
public class CharaMove
{
    /// <summary>
    /// Owning character; every position, parameter and status read goes through it.
    /// </summary>
    private CharaBehavior myBehavior;

	public Vector3 moveTarget;       // 移動目標位置
    /// <summary>
    /// For enemies it is set to the first route point and then to each reached waypoint; IsMoveGoal
    /// also updates it at the end of a path unless a player's goal lies in the front-line area.
    /// </summary>
    public Vector3 returnTarget;     // 出現位置に戻るまでの目標位置
	public CharaBehavior enemyTarget; // 選択した目標とする敵キャラ
	public eDirectionType directionType; // 向いている方向
	public bool isMoveReq;			 // プレイヤーからの移動指示を受けているか

    /// <summary>
    /// Index of the next route point to load; the route builders set it to 2 after loading point 1
    /// as moveTarget.
    /// </summary>
    protected int routeCounter;             //ルートのカウンタ
    protected List<Point> route = new List<Point>();   //敵の移動経路
	
	#region プロパティ
	
	/// <summary>
	/// 歩き続けた時間
	/// </summary>
    public float walkTime { get; private set; }

	#endregion
	
	#region コンストラクタ
    public CharaMove(CharaBehavior chr)
    {
        myBehavior = chr;

        // 基本値の初期化
        isMoveReq = false;
        enemyTarget = null;
    }
	#endregion
	
    #region 移動処理
    public void MoveCore(Vector3 vec, bool isSkill = false)
    {
        // Tentative destination; map chips and InboundArea may rewrite it.
        Vector3 nextPos = myBehavior._transform.position + vec;
        if (myBehavior._charaStatus._wallContact == false)
        {
            if (GroundManager.Get() != null)
            {
                // Skipped while the character touches a wall or when no GroundManager instance
                // exists.
                GroundManager.Get().MapchipsActionMove(myBehavior, vec, ref nextPos, isSkill);
            }
        }

        bool isInBound = false;
        // InboundArea returns a corrected position and reports through isInBound.
        nextPos = GroundManager.InboundArea(nextPos, myBehavior._charaParamInfo.type, ref isInBound, myBehavior._moveInfo.directionType, isSkill);
        if (isInBound)
        {
            if (isSkill == false)
            {
                // Applies only when an enemy is not stepping in -x and a player is not stepping in
                // +x.
                if (!(myBehavior._charaParamInfo.IsEnemyChara && vec.x < 0) && !(myBehavior._charaParamInfo.IsPlayerChara && vec.x > 0))
                {
                    float minX = GroundManager.groundStartX;
                    float maxX = GroundManager.groundStartX + GroundManager.groundWidth - 1;
                    if (myBehavior._charaParamInfo.IsEnemyChara)
                    {
                        minX -= 1f;
                    }
                    if (myBehavior._charaParamInfo.IsPlayerChara)
                    {
                        maxX += 1f;
                    }
                    // Row used to turn the column bounds into world x.
                    float outboundZ = GroundManager.GetGroundFloatZ(myBehavior._transform.position.z + vec.z);
                    // An enemy keeps the raw step while its new x is below the world x of column
                    // maxX, and a player while its new x is above that of minX. A kept step resets
                    // nextPos to the plain position plus vec, dropping map-chip and InboundArea
                    // corrections.
                    if ((!myBehavior._charaParamInfo.IsEnemyChara || myBehavior._transform.position.x + vec.x < GroundManager.GetPosFloatGrid(maxX, outboundZ, true).x)
                        && (!myBehavior._charaParamInfo.IsPlayerChara || myBehavior._transform.position.x + vec.x > GroundManager.GetPosFloatGrid(minX, outboundZ, true).x))
                    {
                        nextPos = myBehavior._transform.position + vec;
                    }
                }
            }
        }

		myBehavior._transform.position = nextPos;

        if (myBehavior._charaParamInfo.IsEnemyChara)
        {
            // AreaIntrusion is raised from 0 to 1 the first time an enemy's column reaches
            // moveLine; this method only ever sets it to 1.
            if (MissionDataManager.Inst.AreaIntrusion == 0)
            {
                int posX = GroundManager.GetGroundX(myBehavior._transform.position);
                if (posX >= GroundManager.moveLine)
                {
                    MissionDataManager.Inst.AreaIntrusion = 1;
                }
            }
        }
    }
    #endregion
	
	#region 移動目標への移動
	/// <summary>
	/// 指定位置に移動する。
	/// </summary>
	/// <param name="target">移動先位置</param>
	/// <param name="force">目的地に到着していなくても、ここを実行すると移動値移動する</param>
	/// <param name="noCutin">カットイン中もゲージを消費するかどうか</param>
	/// <param name="isSkill">スキルなどの特殊移動かどうか</param>
    /// <param name="checkDir">移動時の向き変更を行うかどうか</param>
    /// <param name="pvpMoveSpeed">振いないの時の移動速度(-1の場合は-デフォルトの処理にする)</param>
	/// <returns>currentPosの残りの移動距離 目的以上移動し終わっていれば 0</returns>
	public float MoveTo( Vector3 target, bool force = false, bool noCutin = false, bool isSkill = false, float pvpMoveSpeed = -1, bool checkDir = true )
	{
		Vector3 vec = target - myBehavior._transform.position;
		bool isCounterTime  = true;
		// isCounterTime is false only when noCutin is set and the game is not paused; the flag is
		// passed to GetDeltaTime.
		if( noCutin && !BattleManager.Get().IsGamePause)
			isCounterTime = false;
        // 基礎値を動的に変更できるようにする
        float limit = (pvpMoveSpeed == -1 ? myBehavior._battleParamInfo.CalcMoveSpeed() : pvpMoveSpeed) * BattleManagerCommon.GetDeltaTime( isCounterTime, myBehavior );
		// 歩行速度の影響を加味する
		limit *= myBehavior._charaStatus.GetWalkRate();

		float restDistance = vec.magnitude;

		// A zero or negative step, for example from a walk rate of 0, leaves the character in
		// place and reports the full distance.
		if( limit <= 0 )
			return restDistance;
        // Facing is updated before moving, so it points toward the target even when the step is
        // cut short.
        if(checkDir)
        {
		    // 方向の更新
            directionType = this.GetMoveDirection(myBehavior._transform.position, target);
		    // 移動先位置に向かせる
		    myBehavior._charaMat.SetDirection( directionType );
        }
		// Example: 3 units from the target with limit 0.5, the character moves 0.5 along the
		// normalized direction and 2.5 is returned; at 0.4 units it moves the full 0.4 and returns
		// 0. force moves the whole vector in one call regardless of speed.
		if( restDistance < limit || force == true )	// 目的地以内 or 強制実行
		{										// 目的地まで移動
			MoveCore( vec, isSkill );
			return 0.0f;
		}
										// 移動しきれないので途中まで移動
		var nvec = vec / restDistance * limit;
		// The partial step passes isSkill on, as the full step does.
		MoveCore( nvec, isSkill );
		// IsMoveGoal compares this remainder with POSITION_DIFF_THRES.
		return restDistance - limit;	// 目的地までの距離
	}

    /// <summary>
    /// BattleRefactorリリース前からあった移動方向から物の向きを求める方法
    /// </summary>
    /// <param name="nowPos"></param>
    /// <param name="targetPos"></param>
    /// <returns></returns>
    private eDirectionType GetMoveDirection(Vector3 nowPos, Vector3 targetPos)
    {
        // X軸だけのほうが安全な気がしたので
        int vX = GroundManager.GetGroundX(targetPos) - GroundManager.GetGroundX(nowPos);
        // Uses grid columns only: a target in the same column keeps the current facing, even when
        // it lies in another row.
        if (vX < 0)
        {
            return eDirectionType.LEFT;
        }

        if (vX > 0)
        {
            return eDirectionType.RIGHT;
        }

        return this.directionType;     // 方向が変わらないのなら元の方向をそのまま渡す
    }
	#endregion
	
	#region 移動先の指示
	/// <summary>
	/// プレイヤーのキャラの移動先を指定をする
	/// </summary>
	/// <param name="pos">移動先位置</param>
	/// <param name="force"></param>
	public void RequestMoveTarget( Vector3 pos, bool force = false )
	{
		// Map-chip and ship movers ignore player move orders.
		if( (myBehavior._battleParamInfo.moveType == MOVE_TYPE.MAP_CHIP) ||
			(myBehavior._battleParamInfo.moveType == MOVE_TYPE.SHIP ))
			return;
		
		isMoveReq = true;
		moveTarget = pos;
		// A manual move clears any enemy target; force also zeroes walkTime.
		enemyTarget = null;
		if( force )
			walkTime = 0;
	}
    /// <summary>
    /// 船の位置と移動先をリセットする
    /// </summary>
    public void ResetShipMoveTarget(Vector3 pos)
    {
        // Written to the transform directly, skipping MoveCore's map-chip and boundary handling.
        myBehavior.transform.position = pos;
        isMoveReq = false;
        moveTarget = pos;
        returnTarget = pos;
        enemyTarget = null;
        myBehavior.ChangeHitStopState(false);
        walkTime = 0;
        myBehavior.SetBehaviorIndex(myBehavior._behaviorArray.Count, false);
    }

    /// <summary>
    /// 敵キャラの移動先を指定をする
    /// </summary>
    /// <param name="shipTarget">攻撃対象が船の場合の位置</param>
    /// <param name="target">攻撃対象</param>
    /// <param name="force"></param>
    public void RequestEnemyTarget(CharaBehavior target, Vector3 shipTarget, bool force)
    {
        if ((myBehavior._battleParamInfo.moveType == MOVE_TYPE.MAP_CHIP) ||
            (myBehavior._battleParamInfo.moveType == MOVE_TYPE.SHIP))
            return;

        // enemyTarget is stored and isMoveReq cleared for every target, but moveTarget changes
        // only when the target is flagged as an enemy character; otherwise the previous
        // destination stays.
        enemyTarget = target;

        isMoveReq = false;
        if (force)
            walkTime = 0;
        if (target._charaParamInfo.IsEnemyChara)
        {
            if (target._battleParamInfo.moveType == MOVE_TYPE.SHIP)
            {
                moveTarget = shipTarget;
            }
            else if (target._battleParamInfo.IsBigBossType)
            {
                // For a big-boss target, aim at the boss's column while staying in the attacker's
                // own row.
                int tempOrder = GroundManager.GetGroundX(target.transform.position);
                int attackerRow = GroundManager.GetGroundZ(myBehavior.transform.position.z);
                moveTarget = GroundManager.GetPos(tempOrder, attackerRow);
            }
            else
            {
                moveTarget = target.transform.position;
            }
        }
    }
	/// <summary>
	/// 隣接した時に行動を強制終了
	/// </summary>
    public bool IsNearEnemyMoveCancel()
    {
        // No nearby enemy means no cancellation.
        if (myBehavior._nearEnemyInfo.mostNearChara == null)
            return false;
		
		// Both the destination and the current position are reduced to (column, row) cells.
		Vector2 to = new Vector2(GroundManager.GetGroundX(moveTarget.x, moveTarget.z), GroundManager.GetGroundZ(moveTarget.z));
		Vector2 my = new Vector2(GroundManager.GetGroundX(myBehavior._transform.position.x, myBehavior._transform.position.z), GroundManager.GetGroundZ(myBehavior._transform.position.z));
		
		bool isXMove = false, isYMove = false, isXYMove = false;
		
		// When the cells differ, exactly one flag is set; when both cells match, all three stay
		// false.
		if (to.x != my.x && to.y == my.y)
			isXMove = true;
		if (to.x == my.x && to.y != my.y)
			isYMove = true;
		if (to.x != my.x && to.y != my.y)
			isXYMove = true;

		// ゴール地点から45度内の敵と接近している場合はゴールへ進む・斜め
		if (isXYMove == true)
		{
			// Diagonal move: stop if any listed nearby enemy lies within 45 degrees of the
			// straight line to the goal.
			var myVec = moveTarget - myBehavior._transform.position;	// ゴール地点へのベクトル
			foreach( var pair in myBehavior._nearEnemyInfo.enemyList )
			{
				var vec = (pair.Chara._transform.position - myBehavior._transform.position);	// 対象と自分
				var ang = Vector3.Angle(myVec, vec);	// 目的地と対象の間の角度
				if(ang < 45)
				{
					isMoveReq = false;
            		myBehavior._charaMat.SetDirection( directionType );
					return true;
				}
			}
		}
		else
		{
			// y+-1の位置の敵から行動が強制終了するように
			foreach (var pair in myBehavior._nearEnemyInfo.enemyList)
			{
				Vector2 target = new Vector2(GroundManager.GetGroundX(pair.Chara._transform.position.x, pair.Chara._transform.position.z), GroundManager.GetGroundZ(pair.Chara._transform.position.z));

				// Straight moves stop only for an enemy in the same column (or row) whose row (or
				// column) lies strictly between start and goal. From row 0 to row 3, an enemy in
				// row 1 or 2 stops the move but one in row 3 does not. With no cell change at all,
				// the first listed enemy stops it.
				if (isYMove == true)
				{
					if (my.x != target.x) continue;
					if ((my.y >= target.y && to.y >= target.y) || (to.y <= target.y && my.y <= target.y)) continue;
				}
				else if (isXMove == true)
				{
					if (my.y != target.y) continue;
					if ((my.x >= target.x && to.x >= target.x) || (to.x <= target.x && my.x <= target.x)) continue;
				}

				// Cancelling clears isMoveReq and re-applies the stored facing.
				isMoveReq = false;
            	myBehavior._charaMat.SetDirection( directionType );
				return true;
			}
		}
		return false;
    }
    /// <summary>
    /// 船が接触する相手エネミーにいる場合は待機を解除する
    /// </summary>
    public bool IsNearShipCancel()
    {
        // Only enemy characters check; the result is true as soon as a nearby one moves as a ship.
        if (!myBehavior._charaParamInfo.IsEnemyChara) return false;

        foreach (var pair in myBehavior._nearEnemyInfo.enemyList)
        {
            if (pair.Chara._battleParamInfo.moveType  == MOVE_TYPE.SHIP)
            {
                return true;
            }
        }
        return false;
    }
	#endregion
	
	#region 歩行制限
	/// <summary>
	/// 歩き続け、行動する時間、待機を伴った歩行の制限時間をリセットする
	/// </summary>
	public void ResetActionTime()
	{
		// actionTime becomes the current battle time (PVP or normal clock) plus CalcAtkSpped, then
		// walkTime is reset.
		float jobAttackTime = myBehavior._battleParamInfo.CalcAtkSpped();
        if (BattleDataManager.battle.rule.isPVP)
        {
            myBehavior._attackInfo.actionTime = PVPBattleManager.Inst.BattleTime + jobAttackTime;
        }
        else
        {
            myBehavior._attackInfo.actionTime = BattleManager.Get()._battleTime + jobAttackTime;
        }
		ResetReturnTime();

		// For enemy shooters the walk deadline is pulled back to actionTime when that comes first:
		// at battle time 10 with an attack value of 2, walkTime ends at 12 whenever WALK_TIME
		// exceeds 2.
		if( myBehavior._battleParamInfo.jobType == JOB_TYPE.SHOOTER &&
			myBehavior._charaParamInfo.IsEnemyChara &&
			myBehavior._attackInfo.actionTime < walkTime)
		{
			walkTime = myBehavior._attackInfo.actionTime;
        }
	}

	/// <summary>
	/// 待機を伴った歩行の制限時間をリセットする
	/// </summary>
	public void ResetReturnTime()
	{
        if (BattleDataManager.battle.rule.isPVP)
        {
            // walkTime is an absolute battle-time deadline, WALK_TIME after now.
            walkTime = PVPBattleManager.Inst.BattleTime + Constants.WALK_TIME;
        }
        else
        {
            walkTime = BattleManager.Get()._battleTime + Constants.WALK_TIME;
        }
	}

	/// <summary>
	/// 待機を伴った歩行の制限時間のカウントを始める
	/// </summary>
	public void StartReturnTime()
	{
        if (BattleDataManager.battle.rule.isPVP)
        {
            // Sets walkTime to the current battle time rather than a future deadline.
            walkTime = PVPBattleManager.Inst.BattleTime;
        }
        else
        {
            walkTime = BattleManager.Get()._battleTime;
        }
	}
	/// <summary>
	/// 中の敵の移動経路を作成する
	/// </summary>
	/// <returns></returns>
	public bool MakeBigBossMoveRoute()
	{
		// Only non-player characters whose moveType is BIG_BOSS get a route.
		if(myBehavior._charaParamInfo.IsPlayerChara == true) return false;
		if(myBehavior._battleParamInfo.moveType 
			!= MOVE_TYPE.BIG_BOSS) return false;

		// The destination is column 4 in the character's current row.
		int tempOrder = 4;
		
		int attackerRow = GroundManager.GetGroundZ(myBehavior.transform.position.z);
		Vector3 targetPos = GroundManager.GetPos(tempOrder, attackerRow);
        var r = BattleManager.Get().CalcRoute(myBehavior.transform.position, targetPos, true);
		// A route needs at least two points. Index 0 is skipped, point 1 becomes moveTarget, and
		// routeCounter moves to 2 for IsMoveGoal. With fewer points, route is left untouched and
		// false is returned.
		if( r.Count >= 2 )
		{
			route = r;
			routeCounter = 1;
			moveTarget = GroundManager.GetPos( route[routeCounter].x, route[routeCounter].y );
			if( this.myBehavior._charaParamInfo.IsEnemyChara == true )
				returnTarget = moveTarget;
				
			routeCounter ++;
		}
		else
		{
			return false;
		}

		// The walk animation starts only once a route is built.
		myBehavior._animInfo.SetState( eCharaState.Walk );
		return true;
	}
	/// <summary>
	/// 指定位置には移動できないので、移動経路を作成する
	/// </summary>
	/// <param name="target">指定位置</param>
	/// <returns>移動できるかどうか</returns>
	public bool MakeMoveRoute(CharaBehavior target)
	{
		if(target == null ) return false;
		
		Vector3 targetPos = new Vector3();
		
		// Near attackers head for the target itself, or, for a ship or big boss, to its column in
		// their own row.
		if (Constants.IsNearAttacker(myBehavior._battleParamInfo.jobType))
		{
			if (target._battleParamInfo.moveType == MOVE_TYPE.SHIP || target._battleParamInfo.IsBigBossType)
			{
				int tempOrder = GroundManager.GetGroundX(target.transform.position);
				int attackerRow = GroundManager.GetGroundZ(myBehavior.transform.position.z);
                targetPos = GroundManager.GetPos(tempOrder, attackerRow);
			}
			else
			{
				targetPos = target.transform.position;
			}
		}
		else if (Constants.IsLongAttacker(myBehavior._battleParamInfo.jobType))
		{
            // Long attackers aim to stop at attack range.
            int range = myBehavior._battleParamInfo.CalcAtkLength();
			if (target._battleParamInfo.moveType == MOVE_TYPE.SHIP)
			{
				int thisOrder = GroundManager.GetGroundX(myBehavior.transform.position);
                int tagetLimitOder = target._charaParamInfo.IsPlayerChara ? 6 : GroundManager.enemyShipLine;
				int tempOrder = tagetLimitOder;
                if (Mathf.Abs(tagetLimitOder - thisOrder) > range)
				{
                    if (tagetLimitOder > thisOrder) { tempOrder -= range; }
                    else { tempOrder += range; }
					
					int attackerRow = GroundManager.GetGroundZ(myBehavior.transform.position.z);
					targetPos = GroundManager.GetPos(tempOrder, attackerRow);
				}
				else
				{
					return false;
				}
			}
			else
			{
				float posX = target.transform.position.x;
				float thisX = GroundManager.GetGroundFloatX(myBehavior.transform.position.x, myBehavior.transform.position.z);
				float otherX = GroundManager.GetGroundFloatX(target.transform.position.x, target.transform.position.z);
				// For other targets, when the float column gap reaches range, the world x is
				// offset from the target by range * 1.503 toward the attacker, keeping the
				// target's y and z.
				if (Mathf.Abs(thisX - otherX) >= range)
				{
					if (otherX > thisX) { posX -= (range * 1.503f); }
					else { posX += (range * 1.503f); }
				}
				else
				{
					// Already within range: in the same row nothing is done; otherwise the
					// attacker keeps its column and moves to the target's row.
					if (GroundManager.GetGroundZ(target.transform.position.z) == GroundManager.GetGroundZ(myBehavior.transform.position.z))
					{
						return false;
					}
					
					int tempOrder = GroundManager.GetGroundX(myBehavior.transform.position);
					int otherZ = GroundManager.GetGroundZ(target.transform.position.z);
					posX = GroundManager.GetPos(tempOrder, otherZ).x;
				}
				
				targetPos = new Vector3(posX, target.transform.position.y, target.transform.position.z);
			}
		}
		else
		{
			return false;
		}

        // The route search is told whether the mover is an enemy; the result is consumed as in
        // MakeBigBossMoveRoute.
        var r = BattleManager.Get().CalcRoute(myBehavior.transform.position, targetPos, myBehavior._charaParamInfo.IsEnemyChara);
		if( r.Count >= 2 )
		{
			route = r;
			routeCounter = 1;
			moveTarget = GroundManager.GetPos( route[routeCounter].x, route[routeCounter].y );
			if( this.myBehavior._charaParamInfo.IsEnemyChara == true )
				returnTarget = moveTarget;
				
			routeCounter ++;
		}
		else
		{
			return false;
		}

		myBehavior._animInfo.SetState( eCharaState.Walk );
		return true;
	}

	/// <summary>
	/// 指定位置まで進んだかどうかチェックする
	/// </summary>
	/// <returns>移動終了ならばtrue</returns>
	public bool IsMoveGoal()
	{
		// Advances one step toward moveTarget on each call.
		float diff = this.MoveTo( moveTarget, false );
		if( diff < Constants.POSITION_DIFF_THRES )
		{					// 目的地についた
			// An intermediate waypoint is reached: the next one is loaded, and enemies record
			// their current position as returnTarget.
			if( route.Count > routeCounter )
			{
				if(this.myBehavior._charaParamInfo.IsEnemyChara == true)
					returnTarget = this.myBehavior._transform.position;
				
				moveTarget = GroundManager.GetPos( route[routeCounter].x, route[routeCounter].y );
				routeCounter ++;
			}
			else
			{
				bool isReturnPosResetTarget = true;
				if (myBehavior._charaParamInfo.IsPlayerChara)
				{
					// At the final point a player first gets a chance to divert to a free cell; a
					// diversion returns false so walking continues.
					if (IsMoveAnotherPos(diff))
					{
						return false;
					}
					if (GroundManager.IsFrontLineArea(moveTarget))
					{
						isReturnPosResetTarget = false;
					}
				}
				// moveTarget is snapped to the actual position; returnTarget follows unless a
				// player's goal lay in the front-line area.
				moveTarget = this.myBehavior._transform.position;
				if (isReturnPosResetTarget)
				{
					returnTarget = this.myBehavior._transform.position;
				}
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// 目的地に他のキャラがいた場合に、
	/// 近くの位置に目的地を再設定する。
	/// しなかった場合、そのまま目的地に行く
	/// </summary>
	/// <param name="len"></param>
	/// <returns></returns>
	public bool IsMoveAnotherPos( float len )
	{
		// When called from IsMoveGoal, len is MoveTo's remainder, which is 0 when the last step
		// reached the target, making lenSqr 0.
		float lenSqr = len * len;
		if( len >= Constants.CHECK_GOAL_NEAR ) return false;
		
		// A copy of the same-type characters that are alive and active.
		List<CharaBehavior> attackers = Battle.CharaManager.Search(myBehavior._charaParamInfo.type, Battle.TagMove.All, Battle.TagStatus.AliveActive).Copy();
		foreach( CharaBehavior chara in attackers )
		{
            if (chara == myBehavior) continue;
            if (chara._animInfo.state == eCharaState.BattleStart) continue;
			
			float charaLenSqr = (moveTarget - chara._transform.position).sqrMagnitude;
			// The goal counts as taken when another character not in BattleStart is closer than
			// len, or closer than POSITION_DIFF_THRES in squared distance.
			if( charaLenSqr < lenSqr || charaLenSqr < Constants.POSITION_DIFF_THRES)
			{
				int nowRow = GroundManager.GetGroundX(moveTarget.x, moveTarget.z);
				int nowLine = GroundManager.GetGroundZ(moveTarget.z);

				float minDist = 999.0f;
                int tRow = nowRow;
                int tLine = nowLine;
				
				// Candidate cells are the 3x3 block around the goal cell. For a player under a
				// player-area-only rule, they are every cell from column frontLine to the last
				// column.
				int minX = nowRow - 1;
				int maxX = nowRow + 1;
				int minZ = nowLine - 1;
				int maxZ = nowLine + 1;

                if (myBehavior._charaParamInfo.IsPlayerChara && BattleDataManager.battle.rule.IsPlayerAreaOnlyMove())
                {
                    minX = GroundManager.frontLine;
                    maxX = GroundManager.groundWidth - 1;
                    minZ = 0;
                    maxZ = GroundManager.groundDepth - 1;
                }

				for( int counterX = minX; counterX <= maxX; counterX ++ )
				{
					for( int counterZ = minZ; counterZ <= maxZ; counterZ ++ )
					{
						if( counterX == nowRow && counterZ == nowLine ) continue;
						// Cells outside the ground, and the goal cell itself, are skipped.
						if( counterX < GroundManager.groundStartX || GroundManager.groundStartX + GroundManager.groundWidth <= counterX ) continue;
						if( counterZ < 0 || GroundManager.groundDepth <= counterZ ) continue;

						Vector3 calc = GroundManager.GetPos(counterX, counterZ);
						// Cells are ranked by squared distance from the mover, not from the goal.
						float dist = (calc - myBehavior._transform.position).sqrMagnitude;

                        // A player shooter adds 200 for a cell with no enemy in line within attack
                        // length, ranking it behind cells with a line of fire unless it is much
                        // closer.
                        if (myBehavior._charaParamInfo.IsPlayerChara && myBehavior._battleParamInfo.jobType == JOB_TYPE.SHOOTER && !FindChara.IsLineTargetFind(eCharaType.ENEMY, myBehavior._battleParamInfo.CalcAtkLength(), calc))
                            dist += 200f;

						// minDist starts at 999, so cells 999 or more squared units away are never
						// picked.
						if( dist < minDist )
						{
							bool isTargetAreaPosOpen = true;
							foreach( CharaBehavior other in attackers )
							{
								if (other == myBehavior) continue;
                                if (other._animInfo.state == eCharaState.BattleStart) continue;
								int charaX = GroundManager.GetGroundX(other.transform.position.x, other.transform.position.z);
								int charaZ = GroundManager.GetGroundZ(other.transform.position.z);
								if( counterX == charaX && counterZ == charaZ)
								{
									// 現在位置が変わらないために、近いキャラを区別する。
									float otherDist = (calc - other._transform.position).sqrMagnitude;
									// A cell is refused only when a character in it stands within
									// 0.3 squared units of its centre.
									if( otherDist < 0.3f )	// ほぼ移動位置です
									{		// 誰か他のキャラが移動してくる。
										isTargetAreaPosOpen = false;
										break;
									}
								}
							}

							if( isTargetAreaPosOpen )
							{
								tRow = counterX;
								tLine = counterZ;
								minDist = dist;
							}
						}
					}
				}

                // If no cell qualifies, tRow and tLine keep the goal cell and moveTarget is just
                // re-centred on it. Either way the method returns true after the first blocking
                // character.
                moveTarget = GroundManager.GetPos(tRow, tLine);
				// Hides the drag marker's target field.
				DragMarker.Instance.SetTargetFieldActive(false);

				return true;
			}
		}
		return false;
	}
	#endregion

    /// <summary>
    /// 敵陣地に侵入時間が隣接したキャラクターと重ならないように移動する
    /// </summary>
    public void AdjustPosition()
    {
        // A ship, map-chip mover or big boss running this method returns at once.
        if (myBehavior._battleParamInfo.moveType == MOVE_TYPE.SHIP)
            return;

        if (myBehavior._battleParamInfo.moveType == MOVE_TYPE.MAP_CHIP)
            return;

        if (myBehavior._battleParamInfo.IsBigBossType)
            return;

		eCharaState state = myBehavior._animInfo.state;
        // A character in BattleStart or Dead is skipped unless it touches a wall.
        if ((state == eCharaState.BattleStart || state == eCharaState.Dead) && !myBehavior._charaStatus._wallContact)
            return;

        Battle.CharaManager.Search(Battle.TagChara.All, Battle.TagMove.All, Battle.TagStatus.AliveActive).ReadonlyForEach(
            (searchChara) =>
            {
                if (searchChara == myBehavior) return;

                // The other character's state and type filters apply only when it is not touching
                // a wall; another character touching a wall is always considered.
                if (searchChara._charaStatus._wallContact == false)
                {
                    eCharaState stateLoop = searchChara._animInfo.state;
                    if (stateLoop == eCharaState.BattleStart || stateLoop == eCharaState.Dead)
                        return;

                    if (searchChara._battleParamInfo.moveType == MOVE_TYPE.SHIP)
                        return;

                    if (searchChara._battleParamInfo.moveType == MOVE_TYPE.MAP_CHIP)
                        return;

                    if (searchChara._battleParamInfo.IsBigBossType)
                        return;
                }

                Vector3 posDiff = myBehavior._transform.position - searchChara._transform.position;
                // 厳密な半径(prefabで設定している値)ではなく少し大きく取る(接した瞬間からはじかれるのが不自然)
				float minLen = (myBehavior._battleParamInfo.bodyRadius + searchChara._battleParamInfo.bodyRadius) * Constants.NEAR_BODY_RATE; // bodyRadiusが画像サイズから取得されたものしかない
                
                // A cheap per-axis rejection runs before the real distance is computed.
                if (Mathf.Abs(posDiff.x) >= minLen || Mathf.Abs(posDiff.z) >= minLen)
                    return;
                
                float length = posDiff.magnitude;
                if (length < minLen)
                {
                    // The push is at most 0.5 per unit of delta time and never more than the
                    // overlap: with minLen 1, distance 0.8 and delta time 0.1, delta is 0.05.
                    float delta = Mathf.Min(0.5f * BattleManagerCommon.GetDeltaTime(true, myBehavior), (minLen - length));
                    // The default push axis is z; with a move order or enemy target whose offset
                    // is larger in z than in x, the push switches to x.
                    bool isUpDown = true;

                    // 移動指示か通常の移動先設定の時は前後に移動させる
                    if (isMoveReq)
                    {
                        var vecTo = moveTarget - myBehavior._transform.position;
                        if (Mathf.Abs(vecTo.x) < Mathf.Abs(vecTo.z))
                        {
                            isUpDown = false;
                        }
                    }
                    else if (enemyTarget != null)
                    {
                        Vector3 vecTo = enemyTarget.transform.position - myBehavior._transform.position;
                        if (Mathf.Abs(vecTo.x) < Mathf.Abs(vecTo.z))
                        {
                            isUpDown = false;
                        }
                    }

                    if (isUpDown == true)
                    {
                        // The side with the larger z moves +delta and the other -delta, widening
                        // the gap; an exact tie moves self by -delta. Both moves go through
                        // MoveCore, so bounds and map chips apply.
                        float deltaZ = (posDiff.z > 0) ? delta : -delta;
                        MoveCore(new Vector3(0, 0, deltaZ));
                        searchChara._moveInfo.MoveCore(new Vector3(0, 0, -deltaZ));
                    }
                    else
                    {
                        float deltaX = (posDiff.x > 0) ? delta : -delta;
                        MoveCore(new Vector3(deltaX, 0, 0));
                        searchChara._moveInfo.MoveCore(new Vector3(-deltaX, 0, 0));
                    }
                }
            }
        );
    }
}
