/*
 * Drives one character's PvP normal attacks, skills and mind actions from set-up to tear-down.
 * SetupTarget records the target and attack type, builds the target list and runs the matching
 * start routine. Animation events then call the Exec*Event methods, which mostly raise the
 * startEvent flag, and the per-frame Update passes control to the delegate chosen for the normal
 * attack or for the skill id, which hands the work to one of the per-skill motion objects. Update
 * reports true while tracked skill effects still play or a funnel has not finished. End, or
 * EndCombiSkillSub for a combined-skill partner, reverts the camera, background, gauges and target
 * states, ends every motion object and frees the spawned effects before the shared lists are
 * reused.
 */
using UnityEngine;
using System.Collections.Generic;
using Battle;
using Battle.Effect;
using Stage;
using System.Linq;

/// <summary>
/// One instance serves one character; the motion objects are created once and reused for every
/// action, with End resetting them in between.
/// </summary>
public class PVPCharaMotionEvent {

    /// <summary>
    /// Receives the effect object spawned by ExecSkillAttackEvent by reference, so a handler can
    /// adjust or replace it before it is recorded.
    /// </summary>
    public delegate void SkillEffectDelegate(ref GameObject effectRoot, CharaBehavior cb);
	System.Action skillAction;	//技効果計算処理
	System.Action attackAction;	//攻撃計算処理
    System.Action attackBossAction;	//ビッグボス攻撃計算処理
	CharaBehavior cb;
	CharaBehavior target;

	/// <summary>
	/// Characters affected by the current action; SetupTarget may replace this with a new list, so
	/// a reference taken through TargetList can go stale after the next setup.
	/// </summary>
	List<CharaBehavior> targetList = new List<CharaBehavior>();
	/// <summary>
	/// Charge-time effect objects from ExecSkillStartEvent; destroyed and cleared in End and
	/// EndCombiSkillSub.
	/// </summary>
	List<GameObject> startChargeObj = new List<GameObject>();
	/// <summary>
	/// Effects started by ExecSkillAttackEvent; Update keeps returning true while any of them is
	/// playing, and End releases them through EffectManager.
	/// </summary>
	List<EffectParam> skillEffectParam = new List<EffectParam>();

	/// <summary>
	/// One-shot trigger raised by animation events (ExecActionEvent, the FINISH damage event,
	/// ExecEffectEvent) and consumed by the Exec* delegates, which act only while it is true and
	/// then store the motion's result back into it.
	/// </summary>
	bool startEvent = false;
    /// <summary>
    /// Snapshot of the skill's pvpOriginalCutin, refreshed at skill start and stop; while false the
    /// background change and the zoom reset are applied.
    /// </summary>
    bool isOriginalCutin = false;
	/// <summary>
	/// Set in SetupTarget; selects the branch taken in Update and End.
	/// </summary>
	PvPCharaAction.AttackType atkType;

	//モーション管理クラス
	PVPMotionNormalAtk motionAtkNormal;
	PVPMotionShootAtk motionAtkShoot;
	PVPMotionBarrier motionBarrier;
	PVPMotionRanbuAtk motionRanbu;
	PVPMotionDashAtk motionDash;
	PVPMotionDashRanbuAtk motionDashRanbu;
	PVPMotionBlockAreaEffectAtk motionAreaEffect;
	PVPMotionBlockAreaMotionAtk motionAreaMotion;
	PVPMotionFrontAreaAtk motionFrontArea;
	PVPMotionShootRanbu motionShootRanbu;
    PVPMotionStatusUp motionStatusUp;
    PVPMotionNage motionNage;
    PVPMotionNageAround motionNageAround;
	PVPMotionFunnel motionFunnel;
    PVPMotionMind motionMind;
    /// <summary>
    /// One-shot hook set by SetSkillEffectDelegate and cleared after the next skill attack effect
    /// is spawned.
    /// </summary>
    SkillEffectDelegate skillEffectDelegate = null;

    Vector3 m_combiSkillCachePos = Vector3.zero;	//連携時必要な当時の座標を保存する

	public PVPCharaMotionEvent( CharaBehavior cb )
	{
		// Every motion object is bound to this same character for the lifetime of the instance.
		this.cb = cb;
		//モーションクラスの初期化

		motionAtkNormal = new PVPMotionNormalAtk( cb );		//通常攻撃 立ち技
		motionAtkShoot = new PVPMotionShootAtk( cb );		//通常攻撃 射撃
		motionBarrier = new PVPMotionBarrier( cb );			//バリア
		motionRanbu = new PVPMotionRanbuAtk( cb );			//乱舞
		motionDash = new PVPMotionDashAtk( cb );			//突撃技
		motionDashRanbu = new PVPMotionDashRanbuAtk( cb );	//突撃＋乱舞
		motionAreaEffect = new PVPMotionBlockAreaEffectAtk( cb );	//範囲技 エフェクトベース
		motionAreaMotion = new PVPMotionBlockAreaMotionAtk( cb );	//範囲技 モーションベース
		motionFrontArea = new PVPMotionFrontAreaAtk( cb );			//正面範囲技
		motionShootRanbu = new PVPMotionShootRanbu(  cb  );	//斉射技 乱舞
        motionStatusUp = new PVPMotionStatusUp( cb );

		//投げ技
		motionNage = new PVPMotionNage( cb );
		motionNageAround = new PVPMotionNageAround( cb );

		motionFunnel = new PVPMotionFunnel( cb );		//ファンネル
        motionMind = new PVPMotionMind( cb );

		//行動アクションをセットする
		attackAction = ExecAttackNear;
        attackBossAction = ExecBossAttackNear;
        isOriginalCutin = cb._battleParamInfo.skill.pvpOriginalCutin;
		skillEffectDelegate = null;
		// Skill ids without a case leave skillAction null, so Update's skill branch then only
		// ticks the two area motions.
		UpdateSkillAction();
	}

    /// <summary>
    /// 進依存脱却対応の為調整
    /// </summary>
    public CharaBehavior Target
	{
		get { return target; }
	}

    public bool IsOriginalCutin
    {
        // Reads the current skill value directly, unlike the isOriginalCutin field, which changes
        // only when a skill starts or stops.
        get { return cb._battleParamInfo.skill.pvpOriginalCutin; }
    }

    public bool BarrierActive
    {
        get { return motionBarrier.Activated; }
        set { motionBarrier.Activated = value; }
    }

    /// <summary>
    /// Also read by SkillCommonStop: while true, the caster's startup meshes are not reset.
    /// </summary>
    public bool StatusUpActive
    {
        get { return motionStatusUp.Activated; }
        set { motionStatusUp.Activated = value; }
    }

    public List<CharaBehavior> TargetList
    {
        get { return targetList; }
    }


    /// <summary>
    /// Maps the skill id to its Exec* handler; CANNON_BIG_RANBU shares ExecShootRanbu with
    /// SHOOT_RANBU. Update re-runs this every skill frame once a handler is set, so the handler
    /// follows the skill currently held in _battleParamInfo.
    /// </summary>
    private void UpdateSkillAction()
	{
		switch(cb._battleParamInfo.skill.id)
		{
		case (int)SKILL_ID.SINGLE_ATTACK:		//単体攻撃
			skillAction = ExecAttackNormal;
			break;
		case (int)SKILL_ID.FRONT_AREA:			//正面範囲
			skillAction = ExecAttackFrontArea;
			break;
		case (int)SKILL_ID.SHOOT:				//射撃
			skillAction = ExecAttackBullet;
			break;
		case (int)SKILL_ID.ROBI:				//バリア
			skillAction = ExecBarrierAll;
			break;
		case (int)SKILL_ID.NORMAL_RANBU:		//乱舞
			skillAction = ExecAttackRanbu;
			break;
		case (int)SKILL_ID.DASH_RANBU:			//突撃＋乱舞
			skillAction = ExecAttackDashRanbu;
			break;
		case (int)SKILL_ID.DASH:				//単純突撃
			skillAction = ExecAttackDash;
			break;
		case (int)SKILL_ID.SHOOT_RANBU:			//射撃乱舞
			skillAction = ExecShootRanbu;
			break;
        case (int)SKILL_ID.CANNON_BIG_RANBU:    //大型砲撃乱舞
            skillAction = ExecShootRanbu;
			break;
        case (int)SKILL_ID.SINGLE_NAGE:         //投げ技
            skillAction = ExecAttackNage;
			break;
        case (int)SKILL_ID.AROUND_NAGE:         //投げ(全体)
            skillAction = ExecAttackAroundNage;
			break;
		case (int)SKILL_ID.BLC_AREA_EFT:		//ブロック範囲エフェクト
			skillAction = ExecAttackBlockAreaEffect;
			break;
		case (int)SKILL_ID.BLC_AREA_MOTION:		//ブロック範囲モーション
			skillAction = ExecAttackBlockAreaMotion;
			break;
		case (int)SKILL_ID.FUNNEL:				//ファンネル
			skillAction = ExecAttackFunnel;
			break;
		}
	}

	/// <summary>
	/// skillRangeBit is the range mask handed to the target finders and to BigBossInSkillArea. The
	/// target list is complete before the start routines run, because they hide lock icons and
	/// change the background for exactly these characters.
	/// </summary>
	public void SetupTarget( CharaBehavior target, PvPCharaAction.AttackType atkType, int skillRangeBit = 1 )
	{
		this.target = target;
		this.atkType = atkType;

		if( atkType == PvPCharaAction.AttackType.SKILL )
		{
			//スキル攻撃が対象
			int id = cb._battleParamInfo.skill.id;
			// Status-up skills search from the caster rather than from the target.
			if( PVPContext.isStatusUpSkill( id ) )
			{
				//ステータスアップスキル
				targetList = PVPCharaFindTargetMySelf.FindMindTargetBuff( cb , skillRangeBit );
			}
			else
			{
				//それ以外
				targetList = PVPCharaFindTarget.FindSkillTargets( target, skillRangeBit );
			}

			//エフェクトイベント使用スキルをここで設定する
			motionAreaEffect.ExecEffectEvent = ExecEffectEvent;
			motionFrontArea.ExecEffectEvent = ExecEffectEvent;

			// When big bosses exist, the target is an enemy and the finder returned no big boss,
			// bosses are added if any masked position falls inside the big boss area.
			if ((PVPEnemyManager.Inst.CurrentBigBossNum > 0)
				&& (target._charaParamInfo.type == eCharaType.ENEMY))
			{
				if (!(targetList.Exists(t => t.pvpCharaAction.Param.AddUnitParam.IsBigBoss)))
				{
					//ビッグボスがいない場合、ビッグボスがいるかを確認する。
					bool isExist = BigBossInSkillArea(target, skillRangeBit);
					if (isExist)
					{
						//ビッグボスが範囲内にいる場合は、リストにビッグボスを追加する。
						CharaManager.Search(TagChara.Enemy, TagMove.Chara, TagStatus.AliveActive)
							.ReadonlyForEach(t =>
						{
							// Every alive, active enemy flagged as big boss is appended, so with
							// two bosses both are added; none were in the list beforehand, so no
							// entry is duplicated.
							if (t.pvpCharaAction.Param.AddUnitParam.IsBigBoss)
							{
								targetList.Add(t);
							}
						});
					}
				}
			}

			// For a combined skill the main character gets the full start routine in the Combi
			// state, while the partner only turns and animates.
			if( cb._battleParamInfo.IsStartCombiSkill )
			{
				//連携スキルを使用する場合の処理
				if( cb.pvpCharaAction.IsCombiSkillMain )
				{
					//連携スキルメイン
					SkillCommonExecCombiSkillMain();
				}
				else
				{
					//連携スキルサブ
					SkillCommonExecCombiSkillSub();
				}
			}
			else
			{
				//本スキル
				SkillCommonExec();
			}
		}
		else if( atkType == PvPCharaAction.AttackType.NORMAL )
		{
			//通常攻撃
			PVPAdditionUnitParam param = cb.pvpCharaAction.Param.AddUnitParam;
			// The attack animation starts and the attack is counted before the targets are
			// resolved.
			AtkCommonExec();

			if (cb._charaParamInfo.IsEnemyChara && param.IsBigBoss)
			{
				//通常攻撃時のビッグボス攻撃範囲計算
				int range = PVPEnemyManager.Inst.CurrentWaveBigBossAtkRange(cb._battleParamInfo.cid);
				// -1 means the wave gives this boss no range; targetList then stays as it was.
				if (range != -1)
				{
					this.targetList = PVPCharaFindBigBossTarget.FindTarget(range);
				}
			}
			else
			{
				PVPAdditionAbilityParam ability = cb.pvpCharaAction.Param.AddAbilityParam;
				// A non-zero wide-attack range turns the normal attack into a multi-target hit;
				// with 0 the list is untouched and ExecAttackNear falls back to target when the
				// list is empty.
				int wararinf = ability.GetWideAttackRange();
				if (wararinf != 0)
				{
					//値が0以外は１体以上をターゲットに取る
					this.targetList = PVPCharaFindTarget.FindSkillTargets(target, wararinf);
				}
			}
		}
		else if( atkType == PvPCharaAction.AttackType.MIND )
		{
            //他スキル
            MindCommonExec();
		}
	}

	/// <summary>
	/// Called every frame during the action. It runs the delegate for the attack type, which acts
	/// only once an animation event has raised startEvent, then returns true while the action still
	/// needs frames: a tracked skill effect is playing or, for the funnel skill, the funnel motion
	/// has not ended. MIND actions get no per-frame dispatch here.
	/// </summary>
	public bool Update()
	{
		//攻撃コールバック中はtrue, guardの中に入ったものを返す
		switch( atkType )
		{
		case PvPCharaAction.AttackType.NORMAL:
            if (cb.pvpCharaAction.Param.AddUnitParam.IsBigBoss)
            {
                if (attackBossAction != null)
                {
                    attackBossAction();
                }
            }
            else
            {
                if (attackAction != null)
                {
                    attackAction();
                }
            }
			break;
		case PvPCharaAction.AttackType.SKILL:
			//特殊スキルシーケンスを処理する
			motionAreaEffect.Update();
			motionFrontArea.Update();
			if( skillAction != null )
			{
				// Re-selects the handler from the current skill id before calling it; a null
				// handler is not replaced here.
				UpdateSkillAction();
				skillAction();
			}
			break;
		}

		//スキルによって起動中のエフェクトの状態を確認する
		if( skillEffectParam != null && skillEffectParam.Count > 0 )
		{
			// Null entries are skipped; a single playing effect is enough to keep the action
			// alive.
			foreach( EffectParam e in skillEffectParam )
			{
				if( e == null )continue;
				if( e.IsPlaying() )
				{
					return true;
				}
			}
		}

		if( atkType == PvPCharaAction.AttackType.SKILL )
		{
			//ファンネルの場合
			if( cb._battleParamInfo.skill.id == (int)SKILL_ID.FUNNEL )
			{
				if( motionFunnel.IsEnd() == false )
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// The stop routine for the attack type runs first, while target and targetList are still
	/// filled, because it restores the gauges and states of those characters; only then are the
	/// motions ended, the charge objects destroyed, the effects released and the targets cleared.
	/// </summary>
	public void End()
	{
		if( atkType == PvPCharaAction.AttackType.SKILL )
		{
			SkillCommonStop();
		}
		else if( atkType == PvPCharaAction.AttackType.NORMAL )
		{
			AtkCommonStop();
		}
		else if( atkType == PvPCharaAction.AttackType.MIND)
		{
            MindCommonStop();
		}

		startEvent = false;
		motionAtkNormal.End();
		motionAtkShoot.End();
		motionBarrier.End();
		motionRanbu.End();
		motionDash.End();
		motionDashRanbu.End();
		motionAreaEffect.End();
		motionAreaMotion.End();
		motionFrontArea.End();
		motionShootRanbu.End();
        motionStatusUp.End();
        motionNage.End();
        motionNageAround.End();
		motionFunnel.End();
		motionMind.End();

		if( startChargeObj.Count > 0 )
		{
			foreach( GameObject g in startChargeObj )
			{
				if( g == null )continue;
				GameObject.Destroy( g );
			}
			startChargeObj.Clear();
		}

		foreach( EffectParam e in skillEffectParam )
		{
			if( e == null )continue;
			EffectManager.Release( e.gameObject );
		}
		skillEffectParam.Clear();

		target = null;
		targetList.Clear();
	}

	/// <summary>
	/// スキル連携サブ用
	/// </summary>
	public void EndCombiSkillSub()
	{
		// Runs the skill stop whatever atkType holds, then does the same clean-up as End and
		// finally returns the character to the Wait animation.
		SkillCommonStop();


		startEvent = false;
		motionAtkNormal.End();
		motionAtkShoot.End();
		motionBarrier.End();
		motionRanbu.End();
		motionDash.End();
		motionDashRanbu.End();
		motionAreaEffect.End();
		motionAreaMotion.End();
		motionFrontArea.End();
		motionShootRanbu.End();
        motionStatusUp.End();
        motionNage.End();
        motionNageAround.End();
		motionFunnel.End();
		motionMind.End();

		if( startChargeObj.Count > 0 )
		{
			foreach( GameObject g in startChargeObj )
			{
				if( g == null )continue;
				GameObject.Destroy( g );
			}
			startChargeObj.Clear();
		}

		foreach( EffectParam e in skillEffectParam )
		{
			if( e == null )continue;
			EffectManager.Release( e.gameObject );
		}
		skillEffectParam.Clear();

		target = null;
		targetList.Clear();
		cb._animInfo.SetState( eCharaState.Wait );
	}

	public void ExecSkillNormalEffect( int effectIndex )
	{
		// The spawned effect is not recorded here, so End does not release it.
		GameObject obj = cb._skillEffectInfo.InstantiateSkillEffect( effectIndex , false );
	}

	public void ExecActionEvent()
	{
		// Lets the next Update apply the current action's damage or motion step.
		startEvent = true;
	}

	public void ExecSkillStartEvent( int effectIndex )
	{
		// A skill with chargeTime above 0 spawns the effect in charge mode, and only those objects
		// are kept so End can destroy them.
		bool isCharge = (cb._battleParamInfo.skill.chargeTime>0)?true:false;
		GameObject obj = cb._skillEffectInfo.InstantiateSkillEffect( effectIndex , isCharge );
        if (obj != null && isCharge)
		{
			startChargeObj.Add(obj);
		}
	}

	/// <summary>
	/// When the status-up motion accepts the index it records the status-up info and nothing is
	/// spawned here; otherwise the index is spawned as an ordinary skill effect.
	/// </summary>
	public void ExecSkillEndEvent( int effectIndex )
	{
		//ステータスアップ情報を記入する
		if( motionStatusUp.SetStatusUpInfo( effectIndex ) )
		{

		}
		else
		{
            cb._skillEffectInfo.InstantiateSkillEffect(effectIndex, false);
		}
	}

	public void ExecSkillAttackEvent( int effectIndex )
	{
		if( cb._skillEffect == null )
		{
			return;
		}
		if( cb._skillEffect.effects == null )
		{
			return;
		}
		// Indices outside 0..Length-1 are ignored; with 3 effects, index 3 or -1 returns without
		// spawning anything.
		if( (effectIndex < 0) || (effectIndex > cb._skillEffect.effects.Length-1) )
		{
			return;
		}

		EffectData e = cb._skillEffect.effects[effectIndex];

		Vector3 pos = e.locator.position;
		switch( cb._battleParamInfo.skill.id )
		{
		case (int)SKILL_ID.FRONT_AREA:
			//正面範囲なら差分加算
			pos.x += target._transform.position.x - cb._transform.position.x;
			break;
		case (int)SKILL_ID.SHOOT_RANBU:
			//ターゲット位置にエフェクト配置
			pos = target._transform.localPosition;
			break;
		}

		//エフェクトにヒットストップ機能があれば、ターゲット情報をハードコーディング設定する
		GameObject g = EffectParamManager.InstantiateAndExec( e.prefab , pos , e.locator , cb , false );


		if( skillEffectDelegate != null )
		{
			// The hook may replace g through ref; clearing it afterwards limits it to this one
			// spawn.
			skillEffectDelegate( ref g , cb );
			skillEffectDelegate = null;
		}

		//起動したエフェクトをリストに記録
		EffectParam ep = g.GetComponent<EffectParam>();
		// Recording the component keeps Update returning true until it stops playing and lets End
		// release it.
		skillEffectParam.Add( ep );

		//エフェクトのプログラム上の確認が終わるまではハードコードする
		switch( cb._battleParamInfo.skill.id )
		{
		case (int)SKILL_ID.FRONT_AREA:
			// Only these two skill ids pass the spawned effect and the current target list to
			// their motion's hit-stop.
			motionFrontArea.HitStop( targetList , ep );
			break;
		case (int)SKILL_ID.BLC_AREA_EFT:
			motionAreaEffect.HitStop( targetList , ep );
			break;
		}
	}

	public void ExecAttackEffect( int attackEffectIndex )
	{
		cb.InstantiateAttackEffect( attackEffectIndex , false );
	}

	/// <summary>
	/// Ranbu steps 1 to 10 deal their partial hit at once through ExecSmallDamage; FINISH only
	/// raises startEvent so the next Update runs the skill handler; other types do nothing.
	/// </summary>
	public void ExecSkillDamageEvent( SKILL_DAMAGE_TYPE type )
	{
		switch( type )
		{
        case SKILL_DAMAGE_TYPE.RANBU1:
        case SKILL_DAMAGE_TYPE.RANBU2:
        case SKILL_DAMAGE_TYPE.RANBU3:
        case SKILL_DAMAGE_TYPE.RANBU4:
        case SKILL_DAMAGE_TYPE.RANBU5:
        case SKILL_DAMAGE_TYPE.RANBU6:
        case SKILL_DAMAGE_TYPE.RANBU7:
        case SKILL_DAMAGE_TYPE.RANBU8:
        case SKILL_DAMAGE_TYPE.RANBU9:
        case SKILL_DAMAGE_TYPE.RANBU10:
			ExecSmallDamage( type );
			break;
        case SKILL_DAMAGE_TYPE.FINISH:
			startEvent = true;
			break;
		}
	}

    /// <summary>
    /// Movement or throw start points triggered by the animation; other skill ids do nothing here.
    /// </summary>
    public void ExecSkillEvent()
    {
        switch (cb._battleParamInfo.skill.id)
        {
            case (int)SKILL_ID.DASH_RANBU:
                motionDashRanbu.MoveStart();
                break;
            case (int)SKILL_ID.SINGLE_NAGE:         //投げ技
                motionNage.ExexAction();
                break;
            case (int)SKILL_ID.AROUND_NAGE:         //投げ(全体)
                motionNageAround.ExecAroundAction( targetList );
                break;
        }
    }

	public void ExecEffectEvent()
	{
		// Ignored outside a skill action.
		if( atkType != PvPCharaAction.AttackType.SKILL )return;

		startEvent = true;
		if( cb._battleParamInfo.skill.id == (int)SKILL_ID.BLC_AREA_EFT )
		{
			motionAreaEffect.callEffectEvent = true;			
		}
		else if( cb._battleParamInfo.skill.id == (int)SKILL_ID.FRONT_AREA )
		{
			motionFrontArea.callEffectEvent = true;			
		}
		// Called for every skill that gets this far, not only BLC_AREA_EFT.
		motionAreaEffect.CharaMotionEnd();
	}

	public bool ExecMind()
	{
        return motionMind.Support( target );
    }

    public void BarrierDisp( bool active )
    {
        motionBarrier.BarrierDisp( active );
    }

	public void ForcedBarrierEnd()
	{
		motionBarrier.ForcedEnd();
	}

	public void SetSkillEffectDelegate( SkillEffectDelegate call )
	{
		skillEffectDelegate = call;
	}

	//////////////////// ATTACKの処理

	/// <summary>
	/// 近接攻撃時のダメージ処理
	/// </summary>
	void ExecAttackNear()
	{
		if( startEvent == false )return;

		//ダメージ計算
		eDamageType type = eDamageType.Normal;
		// A uniform value below CalcCriticalRate gives a critical, so a rate of 0.25 crits about
		// one attack in four and a rate of 0 never does.
		if( Random.Range( 0.0f , 1.0f ) < cb._battleParamInfo.CalcCriticalRate() )
		{
			type = eDamageType.Critical;
		}

		switch( cb._battleParamInfo.jobType )
		{
		case JOB_TYPE.SHOOTER:
		case JOB_TYPE.CANNON:
		case JOB_TYPE.ALL_SHOOTER:
			{
				ObjectInstance<BulletBehavior> op;
				// Shooter jobs do not hit directly: the bullet spawns at its locator, or at the
				// caster when it has none, and carries the rolled type and the target; a null
				// instance means no shot.
				op = cb.InstantiateAttackObject<BulletBehavior>();	//弾丸生成, エリアの指定は後ほど
				if( op != null )
				{
					Vector3 pos = (op.HasLocator)?op.Locator.position:cb._transform.position;
					op.Behavior.Initialize( cb , pos , type , target );
				}
			}
			break;
		case JOB_TYPE.FIGHTER:
		case JOB_TYPE.TANK:
		case JOB_TYPE.BRAVE:
		case JOB_TYPE.ALL_FIGHTER:
			//あたり判定無し, 即時ダメージ
            if (targetList.Count > 0)
			{
                // The seal-core-drop flag is saved, set to true after each hit and restored at the
                // end; with three targets the first hit sees the saved value and the second and
                // third see true.
                bool isSealCoreDrop = PVPBattleManager.Inst.SealedCoreDropAtk;
				foreach (CharaBehavior cbt in targetList)
				{
                    cb.pvpCharaAction.Param.AtkInfo.Attack(PVPCharaAttack.PVPDamageType.NORMAL, cbt, 0.0f,
                        cb._battleParamInfo.attackFlag, cb.GetAttackHitEffectPrefab());

                    PVPBattleManager.Inst.SealCoreDropAttack(true);
				}
                PVPBattleManager.Inst.SealCoreDropAttack(isSealCoreDrop);
            }
            else if (target != null)
            {
                cb.pvpCharaAction.Param.AtkInfo.Attack(PVPCharaAttack.PVPDamageType.NORMAL, target, 0.0f,
                    cb._battleParamInfo.attackFlag, cb.GetAttackHitEffectPrefab());
            }
            else
            {
                //ターゲットが死亡している等
                cb._moveInfo.ResetReturnTime();
            }
			break;
		}

		// Cleared so the damage is applied once per animation event.
		startEvent = false;
	}

    /// <summary>
    /// Big boss normal attack: bullets are initialised with the boss flag, and fighter jobs hit
    /// every entry of targetList, which SetupTarget filled from the wave's boss range.
    /// </summary>
    void ExecBossAttackNear()
    {
        if (startEvent == false) return;

        switch (cb._battleParamInfo.jobType)
        {
            case JOB_TYPE.SHOOTER:
            case JOB_TYPE.CANNON:
            case JOB_TYPE.ALL_SHOOTER:
                {
                    eDamageType type = eDamageType.Normal;
                    if (Random.Range(0.0f, 1.0f) < cb._battleParamInfo.CalcCriticalRate())
                    {
                        type = eDamageType.Critical;
                    }

                    ObjectInstance<BulletBehavior> op;
                    op = cb.InstantiateAttackObject<BulletBehavior>();	//弾丸生成, エリアの指定は後ほど
                    if (op != null)
                    {
                        Vector3 pos = (op.HasLocator) ? op.Locator.position : cb._transform.position;
                        // Takes z from targetList[0] when the list has a target; otherwise the
                        // z of the spawn position is kept.
                        if (targetList.Count > 0)
                        {
                            pos.z = targetList[0].transform.position.z;
                        }

                        op.Behavior.InitializePVP(cb, pos, type, true);
                    }
                }
                break;
            case JOB_TYPE.FIGHTER:
            case JOB_TYPE.TANK:
            case JOB_TYPE.BRAVE:
            case JOB_TYPE.ALL_FIGHTER:
                //あたり判定無し, 即時ダメージ
                foreach (CharaBehavior tgt in targetList)
                {
                    eDamageType type = eDamageType.Normal;
                    if (Random.Range(0.0f, 1.0f) < cb._battleParamInfo.CalcCriticalRate())
                    {
                        type = eDamageType.Critical;
                    }
                    // Each entry is attacked only while the primary target is still set; otherwise
                    // the return time is reset once per entry, and an empty list does nothing.
                    if (target != null)
                    {
                        cb.pvpCharaAction.Param.AtkInfo.Attack(PVPCharaAttack.PVPDamageType.NORMAL, tgt, 0.0f,
                            cb._battleParamInfo.attackFlag, cb.GetAttackHitEffectPrefab());
                    }
                    else
                    {
                        //ターゲットが死亡している等
                        cb._moveInfo.ResetReturnTime();
                    }
                }
                break;
        }

        startEvent = false;
    }

	/// <summary>
	/// 通常攻撃(格闘・立ち技)
	/// </summary>
	void ExecAttackNormal()
	{
		if( startEvent == false )return;
		// Each motion returns whether it must keep running, and that result becomes the new
		// startEvent, so the handler is called every frame until the motion returns false.
		startEvent = motionAtkNormal.Attack( target );
	}

	/// <summary>
	/// 通常攻撃(射撃)
	/// </summary>
	void ExecAttackBullet()
	{
		if( startEvent == false )return;
		startEvent = motionAtkShoot.Attack( target );
	}

	/// <summary>
	/// バリアを行う
	/// </summary>
	void ExecBarrierAll()
	{
		if( startEvent == false )return;
		startEvent = motionBarrier.Support();
	}

	/// <summary>
	/// 単体突撃を行う。
	/// </summary>
	void ExecAttackDash()
	{
		if( startEvent == false )return;
		// The dash works on the whole target list rather than on the single target.
		startEvent = motionDash.Attack( targetList );
	}

	void ExecAttackRanbu()
	{
		if( startEvent == false )return;
		startEvent = motionRanbu.Attack( target );
	}

    void ExecAttackDashRanbu()
	{
		// The flag goes in as a trigger and is cleared whenever the motion returns true, so after
		// this call startEvent is always false and the motion tracks its own progress.
		startEvent = motionDashRanbu.Attack( target , startEvent );
		if( startEvent )
		{
			startEvent = false;
		}
	}

	void ExecAttackBlockAreaEffect()
	{
		if( startEvent == false )return;
		startEvent = motionAreaEffect.Attack( targetList );
	}

	void ExecAttackBlockAreaMotion()
	{
		if( startEvent == false )return;
		startEvent = motionAreaMotion.Attack( targetList );
	}

	void ExecAttackFunnel()
	{
		if( startEvent == false )return;
		startEvent = motionFunnel.Support( target );
	}

	void ExecAttackFrontArea()
	{
		if( startEvent == false )return;
		startEvent =  motionFrontArea.Attack( targetList );
	}

	/// <summary>
	/// Per-hit damage for multi-hit skills, forwarding the damage step; other skill ids ignore the
	/// event.
	/// </summary>
	void ExecSmallDamage( SKILL_DAMAGE_TYPE type )
	{
		switch( cb._battleParamInfo.skill.id )
		{
        case (int)SKILL_ID.NORMAL_RANBU:
            motionRanbu.Attack( target , type );
			break;
        case (int)SKILL_ID.DASH_RANBU:
            motionDashRanbu.Attack( target, type );
			break;
        case (int)SKILL_ID.SINGLE_NAGE:
            motionNage.Attack( target, type );
			break;
        case (int)SKILL_ID.AROUND_NAGE:
            motionNageAround.Attack(targetList , type);
			break;
		}
	}

	void ExecShootRanbu()
	{
		if( startEvent == false )return;
		startEvent = motionShootRanbu.Attack( target );
	}

    void ExecAttackNage()
	{
        // Unlike the dash-ranbu handler, the throw motion's result is kept, so the flag stays
        // raised while the motion returns true.
        startEvent = motionNage.Attack( target , startEvent );
	}

	void ExecAttackAroundNage()
	{
        // The around-throw result is ignored; the trigger is passed once and then cleared.
        motionNageAround.ExecAroundNage(targetList , startEvent);
		if( startEvent )
		{
			startEvent = false;
		}
	}

	//////////// スキルの処理

	eDirectionType GetSkillDirectionType(CharaBehavior chara)
	{
		// Without a character the skill faces left.
		if (chara == null)
			return eDirectionType.LEFT;

		// A forced skill direction takes precedence; otherwise player characters face left and
		// enemies face right.
		if (chara._skillForceDirection != CharaBehavior.eSkillForceDirection.DEFAULT)
			return (chara._skillForceDirection == CharaBehavior.eSkillForceDirection.LEFT) ? eDirectionType.LEFT : eDirectionType.RIGHT;

		return chara._charaParamInfo.IsPlayerChara ? eDirectionType.LEFT : eDirectionType.RIGHT;
	}


	/// <summary>
	/// Full skill start for the acting character: hides the system button, zooms the camera, counts
	/// the use, turns and animates the caster, spends a core, raises SkillUseNum, changes the
	/// background and hides the lock icons of the caster and every target; SkillCommonStop undoes
	/// the direction, zoom, background and icons.
	/// </summary>
	void SkillCommonExec()
	{
		 //味方がスキル使用時にコア正常化のボタンを非表示する対応
		PVPInterfaceManager.Inst.DispSystemButton(false);

		//ビッグボスをズームする対応
		if( cb.pvpCharaAction.Param.AddUnitParam.IsBigBoss == false && cb._charaParamInfo.isBattleShipAttacker == false )
		{
            // Big bosses and battleship attackers get no zoom. Single-target skills (SkillRangeBit
            // 1) zoom to 31 instead of 47, and the side sign is +1 for players and -1 for enemies.
            const float FULL_RANGE = 47.0f;
            float zoomRange = FULL_RANGE;
            if (cb.pvpCharaAction.Param.SkillRangeBit == 1/* シングルスキル */)
            {
                zoomRange = 31.0f;
            }
            CameraManager.Get().SetZoomChara(this.cb._transform.position, this.cb._charaParamInfo.IsPlayerChara ? +1 : -1 , 4.0f, zoomRange);
        }


		//スキルを使用した時のプレイヤー側の使用数
		if( cb._charaParamInfo.IsPlayerChara )
		{
			PVPDataRecord.GetPlayerRecord.AddUseSkillCount();
		}
		else if( cb._charaParamInfo.IsEnemyChara )
		{
			PVPDataRecord.GetEnemyRecord.AddUseSkillCount();
		}

		//スキル方向の設定
		var dir = GetSkillDirectionType(cb);
		cb._moveInfo.directionType = dir;
		cb._charaMat.InitDirection( dir );
		cb._animInfo.SetState( eCharaState.Skill );

		cb._charaMotionEvent.SkillStartEventReset();

		// Reset so SkillCommonStop can tell whether a cut-in event ran during the skill and reset
		// the ground color only if none did.
		cb._charaParamInfo.isCutinEventCalled = false;

		// Help and battleship attackers on the player side, and guardians and battleship attackers
		// on the enemy side, use the skill without spending a core; the player-side exemption also
		// skips the omega gauge reset.
		if( cb._charaParamInfo.IsPlayerChara )
		{
			//helpはファンネル、バリア専用。コア正常化で起動しない
			if( cb._charaParamInfo.isHelpAttacker == false && cb._charaParamInfo.isBattleShipAttacker == false )
			{
				//クールタイム始動
				PlayerManager.Get().UseCore( cb );
				//オメガスキル用ゲージリセット処理
				PVPInterfaceManager.Inst.ExecOmegaSkill();
			}
		}
		else
		{
			if( cb._charaParamInfo.isGuardian == false && cb._charaParamInfo.isBattleShipAttacker == false )
			{
				PVPEnemyManager.Inst.UseCore( cb );
			}
		}

		cb.pvpCharaAction.Param.SkillUseNum ++;		//スキル後技使用回数

		// Refreshed from the skill so the background change follows the skill being used now.
		isOriginalCutin = cb._battleParamInfo.skill.pvpOriginalCutin;
        if (isOriginalCutin == false)
        {
            //背景変更
            SpStageManager.ChangePVPSpBg(cb, targetList, true, 3530);
        }

        //gauge hide
        if (cb._statusGauge != null)
		{
			cb._statusGauge.TemporarilyHideLockIcon();
		}

		// The same targetList must still be set when SkillCommonStop runs, or these icons stay
		// hidden.
		foreach(CharaBehavior chara in targetList) {
			if (chara._statusGauge != null)
			{
				chara._statusGauge.TemporarilyHideLockIcon();
			}
		}
	}

	/// <summary>
	/// Same as SkillCommonExec, except that the caster enters the Combi state and, on the player
	/// side, the core is spent for the character returned by CharaManager.GetCombiSkillCurrent
	/// instead of cb.
	/// </summary>
	void SkillCommonExecCombiSkillMain()
	{
		 //味方がスキル使用時にコア正常化のボタンを非表示する対応
		PVPInterfaceManager.Inst.DispSystemButton(false);

        //ビッグボスをズームする対応
        if (cb.pvpCharaAction.Param.AddUnitParam.IsBigBoss == false && cb._charaParamInfo.isBattleShipAttacker == false)
        {
            const float FULL_RANGE = 47.0f;
            float zoomRange = FULL_RANGE;
            if (cb.pvpCharaAction.Param.SkillRangeBit == 1/* シングルスキル */)
            {
                zoomRange = 31.0f;
            }
            CameraManager.Get().SetZoomChara(this.cb._transform.position, this.cb._charaParamInfo.IsPlayerChara ? +1 : -1, 4.0f, zoomRange);
        }

		//スキルを使用した時のプレイヤー側の使用数
		if( cb._charaParamInfo.IsPlayerChara )
		{
			PVPDataRecord.GetPlayerRecord.AddUseSkillCount();
		}
		else if( cb._charaParamInfo.IsEnemyChara )
		{
			PVPDataRecord.GetEnemyRecord.AddUseSkillCount();
		}

		//スキル方向の設定
		var dir = GetSkillDirectionType(cb);
		cb._moveInfo.directionType = dir;
		cb._charaMat.InitDirection( dir );
		cb._animInfo.SetState( eCharaState.Combi );

		cb._charaMotionEvent.SkillStartEventReset();

		cb._charaParamInfo.isCutinEventCalled = false;

		if( cb._charaParamInfo.IsPlayerChara )
		{
			//helpはファンネル、バリア専用。コア正常化で起動しない
			if( cb._charaParamInfo.isHelpAttacker == false && cb._charaParamInfo.isBattleShipAttacker == false )
			{
                //クールタイム始動
                PlayerManager.Get().UseCore( Battle.CharaManager.GetCombiSkillCurrent() );
				//オメガスキル用ゲージリセット処理
				PVPInterfaceManager.Inst.ExecOmegaSkill();
			}
		}
		else
		{
			if( cb._charaParamInfo.isGuardian == false && cb._charaParamInfo.isBattleShipAttacker == false )
			{
				PVPEnemyManager.Inst.UseCore( cb );
			}
		}

		cb.pvpCharaAction.Param.SkillUseNum ++;		//スキル後技使用回数

		isOriginalCutin = cb._battleParamInfo.skill.pvpOriginalCutin;
        if (isOriginalCutin == false)
        {
            //背景変更
            SpStageManager.ChangePVPSpBg(cb, targetList, true, 3530);
        }


		//gauge hide
		if( cb._statusGauge != null )
		{
			cb._statusGauge.TemporarilyHideLockIcon();
		}

		foreach(CharaBehavior chara in targetList) {
			if (chara._statusGauge != null)
			{
				chara._statusGauge.TemporarilyHideLockIcon();
			}
		}
	}

	/// <summary>
	/// Partner side of a combined skill: only direction, the Combi animation and the event resets;
	/// no camera, record, core or background work.
	/// </summary>
	void SkillCommonExecCombiSkillSub()
	{
		//スキル方向の設定
		var dir = GetSkillDirectionType(cb);
		cb._moveInfo.directionType = dir;
		cb._charaMat.InitDirection( dir );
		cb._animInfo.SetState( eCharaState.Combi );

		cb._charaMotionEvent.SkillStartEventReset();

		cb._charaParamInfo.isCutinEventCalled = false;
	}

	void SkillCommonStop()
	{
		//スキル方向の設定
		var dir = (cb._charaParamInfo.IsPlayerChara)?eDirectionType.LEFT:eDirectionType.RIGHT;
		cb._moveInfo.directionType = dir;
		cb._charaMat.InitDirection( dir );

		//終了時にエフェクトをまとめて再生する, ノードが残っている可能性あり
		EffectParamManager.PlayEffects();

		// The ground color is reset here only when no cut-in event was flagged during the skill.
		if( cb._charaParamInfo.isCutinEventCalled == false )
		{
			GroundManager.Get().ResetBGColor(false);
		}

        //背景変更を元に戻す
        if (SpStageManager.IsChanging)
        {
            // While the background is still switching, the finish-event reset waits for
            // ChangeBack's callback; otherwise it runs at once.
            SpStageManager.ChangeBack(() => cb._charaMotionEvent.SkillFinishEventReset());
        }
        else
        {
            cb._charaMotionEvent.SkillFinishEventReset();
        }

		//ステータスアップスキルではない
		if( Constants.IsStatusUpID( cb._battleParamInfo.skill.id ) == false )
		{
			// Skill buffs are applied only for skills that are not status-up ids.
			cb.pvpCharaAction.Param.AddSkillParam.SetSkillBuff( cb );
		}
		cb._skillEffectInfo.StopSkillEffectAll();

        //ステータスアップ時はメッシュを戻さない
        if (!StatusUpActive)
        {
            cb._meshInfo.ResetStartupMeshes(); //メッシュの状態を元に戻す
        }
        isOriginalCutin = cb._battleParamInfo.skill.pvpOriginalCutin;
        if (isOriginalCutin == false)
        {
            //ズームをもとに戻す
            CameraManager.Get().ResetZoom();
        }

		//gauge show
		if( cb._statusGauge != null )
		{
			cb._statusGauge.RevertHideLockIcon();
		}

		foreach(CharaBehavior chara in targetList) {
			if (chara._statusGauge != null)
			{
				chara._statusGauge.RevertHideLockIcon();
			}

			//行動状態で停止もせず死亡でなければ通常に戻す
			bool isDead = chara.pvpCharaAction.State.DeadCheck();
			if( !isDead )
			{
				if( chara.pvpCharaAction.StatusEffect.IsParalyzed )
				{
					chara._charaParamInfo.isStateReq = eCharaState.Stun;
				}
				else
				{
					chara._charaParamInfo.isStateReq = eCharaState.Wait;
				}
			}
		}
	}

	void AtkCommonExec()
	{
		cb._animInfo.SetState( eCharaState.Attack );
		cb._moveInfo.ResetActionTime();

		//スキルを使用した時のプレイヤー側の使用数
		if( cb._charaParamInfo.IsPlayerChara )
		{
			PVPDataRecord.GetPlayerRecord.AddAtkCount();
		}
		else if( cb._charaParamInfo.IsEnemyChara )
		{
			PVPDataRecord.GetEnemyRecord.AddAtkCount();
		}
	}

	/// <summary>
	/// Big bosses and multi-target attacks restore every entry of targetList; otherwise only the
	/// single target, which may be null and is then skipped.
	/// </summary>
	void AtkCommonStop()
	{
		//ステータスをもとに戻す
		List<CharaBehavior> list = new List<CharaBehavior>();
        PVPAdditionUnitParam param = cb.pvpCharaAction.Param.AddUnitParam;
        if (param.IsBigBoss || (targetList.Count > 0) )
		{
			list.AddRange( targetList );
		}
		else
		{
			list.Add( target );
		}

		foreach(CharaBehavior chara in list)
		{
			if( chara == null )continue;
			//行動状態で停止もせず死亡でなければ通常に戻す
			bool isDead = chara.pvpCharaAction.State.DeadCheck();
			if( !isDead )
			{
				if( chara.pvpCharaAction.StatusEffect.IsParalyzed )
				{
					chara._charaParamInfo.isStateReq = eCharaState.Stun;
				}
				else
				{
					chara._charaParamInfo.isStateReq = eCharaState.Wait;
				}
			}
		}
	}

	/// <summary>
	/// 他専用処理
	/// </summary>
	void MindCommonExec()
	{
		//パイロット側を優先して再生する
		if( !VoiceManager.PlayPilotVoice( cb._battleParamInfo.mind.voice_id , cb._battleParamInfo.mind.voice_name ) )
		{
			// The unit voice plays only when PlayPilotVoice reports false.
			VoiceManager.PlayUnitVoice( cb._battleParamInfo.cid , cb._battleParamInfo.mind.voice_name );
		}

		// Shows the mind panel for the caster's side; MindCommonStop hides only the player's
		// panel.
		if( cb._charaParamInfo.IsPlayerChara )
		{
			PVPInterfaceManager.Inst.ShowPlayerMindInfo( true );
		}
		else
		{
			PVPInterfaceManager.Inst.ShowEnemyMindInfo( true );
		}

		//スキルを使用した時のプレイヤー側の使用数
		if( cb._charaParamInfo.IsPlayerChara )
		{
			PVPDataRecord.GetPlayerRecord.AddUseMindCount();
		}
		else if( cb._charaParamInfo.IsEnemyChara )
		{
			PVPDataRecord.GetEnemyRecord.AddUseMindCount();
		}
	}

	void MindCommonStop()
	{
		//味方のみ表示する
		if( cb._charaParamInfo.IsPlayerChara )
		{
			PVPInterfaceManager.Inst.ShowPlayerMindInfo( false );
		}
	}

    /// <summary>
    /// Returns whether any position selected by bit, measured from the target's detection point,
    /// lies inside PVPCharaDefine.BigBossArea; a mask of 0 returns false.
    /// </summary>
    public bool BigBossInSkillArea(CharaBehavior target , int bit )
    {
        Vector2 origin = PVPCharaFindBase.GetDetectionPos( target );
        Vector2 pos = origin;
		// Bits 0..8 of the range mask are tested in order and each set bit shifts pos from the
		// detection point. Example: bit = 0b111 tests x+0, x+1 and x+2.
		// Returns true on the first shifted position inside the big boss area.
		for( int i = 0 ; i < 9 ; i++ )
		{
			if( ( bit & ( 1<<i ) ) != 0 )
			{
				// pos restarts from origin for each set bit, so offsets never add up: bits 0 to 2
				// shift x by 0, 1 and 2; bits 3 and 6 shift y by 2; bits 4 and 5 shift y by 1 with
				// x by 1 and 2; bits 7 and 8 shift y by -2 with x by 1 and 2.
				pos = origin;
				switch( i )
				{
				case 0:
					break;			//左
				case 1:
					pos.x += 1;
					break;			//中
				case 2:
					pos.x += 2;
					break;			//右
				case 3:
					pos.x += 0;
					pos.y += 1;
					pos.y += 1;
					break;			//上
				case 4:
					pos.x += 1;
					pos.y += 1;
					break;			//左上
				case 5:
					pos.x += 2;
					pos.y += 1;
					break;			//中上
				case 6:
					pos.x += 0;
					pos.y += 2;
					break;			//右上
				case 7:
					pos.x += 1;
					pos.y += -2;
					break;			//下
				case 8:
					pos.x += 2;
					pos.y += -2;
					break;			//左下
				}

                if (PVPCharaDefine.BigBossArea.Contains( pos ) )
                {
                    return true;
                }
			}
		}

        return false;
    }
}
