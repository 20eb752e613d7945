/*
 * Base battle mode for one character. CheckEntry looks at the character's state and decides
 * whether this mode takes over: death, a requested animation state, stun, the end of the battle,
 * or walking back from outside the ground. Execute then advances whichever state was entered and
 * returns true once the mode may be left. The two share _ctr, which is reset on death and stun,
 * and deadMode, which CheckEntry sets and Execute uses once. The event hooks do nothing here and
 * are left for subclasses; the win-condition and target helpers read the managers cached at
 * construction.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Battle;

public class baseBehavior
{
	protected CharaBehavior _chara;

	/// <summary>
	/// モードの実行中管理.
	/// </summary>
	protected bool _onProcess;

	/// <summary>
	/// モード内の時間管理.
	/// </summary>
	protected float _ctr;

	/// <summary>
	/// These managers are fetched once, when the instance is built, so each behaviour keeps
	/// whatever Get returned at that moment.
	/// </summary>
	protected BattleManager _battleManager = BattleManager.Get();
	protected EnemyManager _enemyManager = EnemyManager.Get();
	protected PlayerManager _playerManager = PlayerManager.Get();

	/// <summary>
	/// Set to 1 in CheckEntry when this enemy's death ends the last wave; Execute reads it once to
	/// slow the death animation and then sets it back to 0.
	/// </summary>
	private int deadMode;

	protected Transform _charaTransform;
	protected BattleParam _charaBattleParam;

	/// <summary>
	/// アニメーション再生中のタイマー.
	/// </summary>
	protected float _animetionTime;

	/// <summary>
	/// 移動の経路カウンタ.
	/// </summary>
	protected int _routeCounter;

	/// <summary>
	/// 移動の経路.
	/// </summary>
	protected List<Point> _route = new List<Point>();

	// ---

	public baseBehavior(CharaBehavior chr)
	{
		mode = eBehaviorMode.Base;
		_chara = chr;

		_onProcess = false;
		_charaTransform = _chara._transform;
		_charaBattleParam = _chara._battleParamInfo;
	}

	// アクセサ
    public eBehaviorMode mode { get; set; }

    /// <summary>
	/// モード実行開始時に呼び出されれる処理.
	/// キャラクタの状態をチェックして、モードに入ることができるかを返す.
	/// </summary>
	/// <returns>モードに入れる場合はtrueが、入れない場合はfalse.</returns>
	public virtual bool CheckEntry()
	{
		// In the tutorial a player character at 0 HP or below is put back to 1 HP, so it never
		// reaches the death branch below.
		if (Tutorial.TutorialManager.IsTutorial && _chara._charaParamInfo.type == eCharaType.PLAYER)
		{
			if( _charaBattleParam.hp <= 0 )
			{
				_charaBattleParam.hp = 1;
			}
		}

		if (_charaBattleParam.hp <= 0)
		{
			// Checking the state makes the death setup run only once; later calls only keep hp at
			// 0 and return true.
			if (_chara._animInfo.state != eCharaState.Dead)
			{
				// ゲームオーバー状態
				_chara._animInfo.SetState( eCharaState.Dead );

				// Every living character on the dead character's side gets ExecActiveBonus, and
				// only those flagged isActive also get the death bonus.
				var list = CharaManager.Search( _chara._charaParamInfo.IsPlayerChara ? TagChara.Player : TagChara.Enemy, TagMove.Chara, TagStatus.Alive ).Copy();

				list.ForEach( chr => {
					if( chr._charaParamInfo.isActive )
					{
						chr._battleParamInfo.AbilityExecDeathBonus();
					}
					chr._battleParamInfo.abilityData.ExecActiveBonus();
				});

				// Delay before the character is released: 6 seconds by default, cut to 4.1 when
				// the boss white-out plays.
				float time = 6f;
				if (_chara._charaParamInfo.IsEnemyChara)
				{
					deadMode = IsLastEnemyDestory() ? 1 : 0;

			        if (deadMode == 1)
					{
						// ボス専用 ホワイトフラッシュ
						if (Constants.IsExecBossDeadFlash( _chara._enemyInfo.type ) )
						{
							InterfaceManager.Get().ShowBossDeadWhiteOut();
							time = 4.1f;
						}
					}
				}
				else if (_chara._charaParamInfo.IsPlayerChara)
				{
					// マナを戻す
					PlayerManager.Get().RefreshManaList();
				}
				// タイマーリセット
				_ctr = 0f;

				// Enemies are always scheduled for release, and players are too unless they move
				// as a ship.
				if( _chara._battleParamInfo.moveType != MOVE_TYPE.SHIP ||
					_chara._charaParamInfo.IsEnemyChara)
				{
					_chara.SetReleaseInvoke( time );
				}				
			}

			_charaBattleParam.hp = 0; // hpが０以下になった時も０になるようにしておく.

			return true;
		}

		// 特定アニメーションに移行する
		if (_chara._charaParamInfo.isStateReq != eCharaState.None)
		{
			// If the requested state is already playing, nothing happens here and CheckEntry
			// returns false; Execute is what clears the request.
			if( _chara._animInfo.state != _chara._charaParamInfo.isStateReq )
			{
				_chara._animInfo.SetState( _chara._charaParamInfo.isStateReq );

				return true;
			}
		}
		// 麻痺状態に移行する
		else if (_chara._charaParamInfo.isDownReq)
		{
			if (_chara._animInfo.state != eCharaState.Stun)
			{
				_chara._animInfo.SetState( eCharaState.Stun );
				_ctr = 0f;

				return true;
			}
		}
		else
		{
			// Win and lose are only checked when neither a state request nor a down request is
			// pending.
			if (_battleManager.Sequence == BattleManager.eBattleSeq.ResultWin)
			{
				// ゲーム終了
				BattleEndSetUp( eCharaState.Win );

				return true;
			}
			// 移行
			else if (_battleManager.Sequence == BattleManager.eBattleSeq.ResultLose ||
					 _battleManager.Sequence == BattleManager.eBattleSeq.ResultLoseWait ||
					 _battleManager.Sequence == BattleManager.eBattleSeq.LoseWait )
			{
				// ゲーム終了
				BattleEndSetUp( eCharaState.Wait );

				return true;
			}
			// ワープゾーン
			else if (!GroundManager.isInboundX( _charaTransform.position, 1f ) && _chara._battleParamInfo.moveType != MOVE_TYPE.SHIP)
			{
				_chara._animInfo.SetState( eCharaState.Walk );

				return true;
			}
		}

		return false;
	}

	private void BattleEndSetUp( eCharaState state )
	{
		// レイヤ情報を初期化する
		_chara._meshInfo.ResetStartupMeshes();
		_chara._animInfo.SetState( state );
		// 攻撃アニメーションの終了時点のマテリアルの部品状態をセット
		_chara._charaMat.SetDirection( _chara._moveInfo.directionType );
		// ゲームオーバーの場合でも、範囲制御キャラだった場合の考慮
		if (_chara._marker != null)
		{
			_chara._marker.RangeStage = CharaMarker.DispRangeState.SkillOff;
		}
	}

	/// <summary>
	/// モードを抜ける処理.
	/// キャラクタの状態をチェックして、モードを抜けることができるかを返す.
	/// </summary>
	/// <returns>モードから抜けられるばあいはtrueが、抜けられない場合はfalse.</returns>
	public virtual bool Execute()
	{
		eCharaState state = _chara._animInfo.state;

		// アニメーションの設定.
		if (state == eCharaState.Dead)
		{
			// The death animation is slowed only on the first Execute after a last-enemy death,
			// because deadMode is cleared straight away.
			if( deadMode == 1 )
			{
				_chara._animInfo.SetAnimationStateSpeed( 0.175f );
				deadMode = 0;
			}
		}
		else if (_chara._charaParamInfo.isStateReq == state)
		{
			// リクエストされたステートがアニメーション可能なステートかどうかを判定する.
	     	if (!_chara._animInfo.IsAnimPlaying || state == eCharaState.Wait || _chara._charaParamInfo.mindRequest)
			{
				// モードのリクエストのキャンセル
				_chara._charaParamInfo.isStateReq = eCharaState.None;

				return true;
			}
		}
		else if (state == eCharaState.Stun)
		{
			// Timed paralysis counts down by the frame delta. For example, 0.5 seconds left with a
			// delta of 0.6 gives -0.1, so recovery happens on this frame.
			if (_chara._charaStatus._paralyzedTime > 0f)
			{
				_chara._charaStatus._paralyzedTime -= BattleManagerCommon.GetDeltaTime();
				if (_chara._charaStatus._paralyzedTime <= 0f)
				{
					_chara._charaStatus.RecoverParalyzed();
					return true;
				}
			}
			else
			{
				// Paralysis without a timer ends only when there is no game pause, no skill pause,
				// and no ongoing skill stop in the interface.
				bool skillStop = false;
				if( InterfaceManager.Get() && InterfaceManager.Get().ContinueSkillStop() )
				{
					skillStop = true;
				}

				if (!BattleManager.Get().IsGamePause && !BattleManager.Get().IsSkillPause && !skillStop)
				{
					_chara._charaStatus.RecoverParalyzed();

					return true;
				}
			}
		}
		else if (state == eCharaState.Wait )
		{
			// 勝利員会時に抜ける
			if( _battleManager.IsBattleSequence )
			{
				return true;
			}
		}
		// ワープゾーンの判定
		else if (!GroundManager.isInboundX( _charaTransform.position, 1f ) && _chara._battleParamInfo.moveType != MOVE_TYPE.SHIP)
		{
			// The character is pushed toward its move target, and the mode is left only once its
			// position is back inside the X range.
			_chara._moveInfo.MoveTo( _chara._moveInfo.moveTarget, false, false, false, -1f, true );
			if (GroundManager.isInboundX( _charaTransform.position, 1f ))
			{
				return true;
			}
		}

		// ゲームオーバー状態にはいったか判定する.
		if (_charaBattleParam.hp <= 0)
		{
			return true;
		}

		// スキルの発動リクエストが出ているならば、スキルを使わせる.
		if (_chara._battleParamInfo.moveType == MOVE_TYPE.SHIP && _chara._charaParamInfo.skillRequest) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// 現在のモードを中断して、次のモードに移る処理.
	/// </summary>
	/// <returns>true to interrupt process. false not to interrupt.</returns>
	public virtual bool Interrupted()
	{
		_onProcess = false;

		return true;
	}

	/// <summary>
	/// モードが終了内のキャラクタの行動を終了させます.
	/// </summary>
	/// <returns>command character to move.</returns>
	public virtual int Terminate()
	{
		_onProcess = false;

		return 0;
	}

	/// <summary>
	/// アクションイベント発行時の処理呼び出し.
	/// </summary>
	public virtual void ExecActionEvent()
	{
	}

	/// <summary>
	/// スキルイベント発行時の処理呼び出し.
	/// </summary>
	public virtual void ExecSkillEvent()
	{
	}

	/// <summary>
	/// エフェクトイベント発行時の処理呼び出し.
	/// </summary>
	public virtual void ExecEffectEvent()
	{
	}

	public virtual void ExecAttackEffect( int attackEffectIndex )
	{
	}

	/// <summary>
	/// カットインイベント発行時の処理呼び出し.
	/// </summary>
	public virtual void ExecCutInEvent()
	{
	}

	/// <summary>
	/// スキル実行時の演出のイベント処理.
	/// </summary>
	/// <param name="effectIndex">Effect index.</param>
	public virtual void ExecSkillNormalEffect(int effectIndex)
	{
	}

	/// <summary>
	/// アニメーション中にスキルの攻撃演出が入った場合に呼ばれる.
	/// </summary>
	/// <param name="effectIndex">Effect index.</param>
	public virtual void ExecSkillAttackEvent(int effectIndex)
	{
	}

	/// <summary>
	/// アニメーション中にスキルの演出が始まったタイミングで呼ばれる.
	/// </summary>
	public virtual void ExecSkillStartEvent(int effectIndex)
	{
	}

	/// <summary>
	/// アニメーション中にスキルの演出が終わったときに呼ばれる.
	/// </summary>
	public virtual void ExecSkillEndEvent(int effectIndex)
	{
	}

	/// <summary>
	/// アニメーション中にスキルのダメージイベントが入ったときに呼ばれる.
	/// </summary>
	/// <param name="type">Damage type.</param>
	public virtual void ExecSkillDamageEvent(SKILL_DAMAGE_TYPE type)
	{
	}

	public virtual void OnAnimationPause()
	{
		
	}

	public virtual void OnChangeMotionSpeed(int ratio)
	{
		
	}

	public virtual void OnChangeSpBg(int bgId)
	{

	}

	public virtual void OnChangeBackBg()
	{
	}

	public virtual void OnChangeBackBgOnly()
	{
	}

	public virtual void OnChangeSpRot(int rot)
	{
	}

	public virtual void finishTask() {
		
	}

	// 処理を止める
	public virtual void StopValueCount()
	{
	}

	// 処理開始
	public virtual void StartValueCount()
	{
	}

	/// <summary>
	/// 撃破した敵が最後の敵かどうかを返します
	/// </summary>
	/// <returns><c>true</c> if this instance is last enemy destory; otherwise, <c>false</c>.</returns>
	public bool IsLastEnemyDestory()
	{
		// A win can only be decided on the last wave.
		if( !_enemyManager.IsLastWave ){ return false; }

		// Win condition 2 is checked against enemy type 1 first, then condition 1 against type 2.
		// After that, condition 0 needs no living enemy of move tag Chara.
		if( CheckWinCondition( 2 , 1 ) ){ return true; }

		if( CheckWinCondition( 1 , 2 ) ){ return true; }

		if( _enemyManager.IsWinCond( 0 ) && CharaManager.Search( eCharaType.ENEMY , TagMove.Chara , TagStatus.Alive ).Count() == 0 )
		{
			return true;
		}

		return false;
	}

	private bool CheckWinCondition( int win_cond , int enemy_type )
	{
		if( _enemyManager.IsWinCond( win_cond ) == false ) { return false; }

		// When the given type is a boss type, any living boss type counts toward the remaining
		// enemies, not just an exact type match.
		var isBoss = Constants.IsBossType( enemy_type ) ? true : false;

		int enemy_count =
			CharaManager.Search( eCharaType.ENEMY , TagMove.All , TagStatus.Alive ).Count( serchChara =>
			{

				// hp is checked on top of the Alive tag, so an enemy at 0 HP does not count as
				// remaining.
				if( serchChara._battleParamInfo.hp > 0 )
				{
					if( serchChara._enemyInfo.type == enemy_type || ( isBoss && Constants.IsBossType( serchChara._enemyInfo.type ) ) )
					{
						return true;
					}
				}

				return false;
			} );


		// The condition is met only when no matching enemy with hp above 0 remains.
		if( enemy_count == 0 ) { return true; }

		return false;

	}

	public CharaBehavior GetBigBossNearEnemy()
	{
		// Only players whose ground X is at or below this character's ground X plus 2 are
		// candidates. For example, with this character at 5 the cut-off is 7, so a player at 7.5
		// is skipped.
		float checkX = GroundManager.GetGroundFloatX( _chara._transform.position.x, _chara._transform.position.z );
		checkX += 2;
		List<CharaBehavior> targetList = new List<CharaBehavior>();
		targetList.Clear();
		CharaManager.Search( TagChara.Player , TagMove.Chara , TagStatus.AliveActive ).ReadonlyForEach( chr =>
		{
			float charaCheckX = GroundManager.GetGroundFloatX( chr._transform.position.x, chr._transform.position.z );
			if( charaCheckX > checkX) { return; }
			targetList.Add( chr );
		} );

		// The player ship is added only when the cut-off, after the +2, is above 6.
		if( PlayerManager.Get().PlayerShip != null && checkX > 6)
		{
			targetList.Add( PlayerManager.Get().PlayerShip );
		}
		
		if (targetList.Count == 0) { return null; }
		// The integer Random.Range excludes its upper bound, so the index is 0 to Count-1 and
		// every candidate is equally likely.
		int targetIndex = UnityEngine.Random.Range( 0 , targetList.Count );
		return targetList[targetIndex];
	}


    /// <summary> 自動操作中か </summary>
    protected bool IsAutoMove
    {
        get
        {
            // A character counts as auto-controlled when the battle is on auto play or when the
            // character itself cannot be controlled.
            return _battleManager.IsAutoPlay || _chara._charaStatus.unControl;
        }
    }
}
