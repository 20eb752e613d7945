/*
 * Drives a character's legacy Animation component from eCharaState changes, tracking the current
 * and previous state and the AnimationState in use. Init needs anim assigned first, since it adds
 * the optional purge and combi clips from the body's CharaAnimAdd. SetState picks each clip
 * through ToMotionName and chooses between crossfade, direct play, queued play or leaving a
 * running wait alone, then records prevState. ChangeStopState freezes every clip through
 * SetAnimationStateSpeed and later restores the saved speed, with playing attack and shot clips
 * set back to the attack motion speed.
 */
using UnityEngine;
using Tutorial;

public class CharaAnimation
{
    /// <summary>
    /// Compared with state by AnimLength to tell whether the last SetState changed the state.
    /// </summary>
    private eCharaState prevState = eCharaState.None;
    public eCharaState state { get; private set; }

    /// <summary>コンボ操作のためにキャラを止める時に使用するフラグ</summary>
    bool m_isStopping;
    public bool isStopping
    {
        get
        {
            return m_isStopping;
        }
        private set
        {
            m_isStopping = value;
        }
    }
    /// <summary>
    /// Speed of animState saved when stopping, restored when unstopping; starts at 1.
    /// </summary>
    public float beforeStopSpeed;

    CharaAnimAdd _charaAnimAdd;
    /// <summary>
    /// When true SetState plays without crossfade, except when leaving Skill or Combi, where skill
    /// success decides.
    /// </summary>
    public bool noCrossFade;

    CharaBehavior myBehavior;
    /// <summary>
    /// anim is not set here; it must be assigned before Init or SetState have any effect.
    /// </summary>
    public CharaAnimation(CharaBehavior chr)
    {
        myBehavior = chr;
        isStopping = false;
        beforeStopSpeed = 1.0F;
    }

    public Animation anim;
    public AnimationState animState;
    public void Init()
    {
        isStopping = false;
        beforeStopSpeed = 1.0F;

        // A found CharaAnimAdd is also required before the Extra state can play anything.
        _charaAnimAdd = myBehavior._bodyTransform.GetComponent<CharaAnimAdd>();
        if( _charaAnimAdd != null )
        {
            if( _charaAnimAdd.addPurgeInfo.newClip != null )
            {   
                anim.AddClip( _charaAnimAdd.addPurgeInfo.newClip, "purge" );
            }

            if( _charaAnimAdd.addCombiInfo.newClip != null )
            {
                anim.AddClip( _charaAnimAdd.addCombiInfo.newClip, "combi" );
            }
        }
    }

    /// <summary>
    /// アニメーションが再生中かどうかを取得
    /// ※エフェクトの始まりから終わりを想定
    /// </summary>
    public bool IsAnimPlaying
    {
        get
        {
            if( anim != null && anim.isPlaying )
            {
                if( animState != null )
                {
                    // Counts as playing only until the fade window before the end; with a length
                    // of 2.0 and a fade time of 0.2, true while time is at most 1.8.
                    return animState.time <= ( animState.length - Constants.MOTION_FADE_TIME );
                }
                else
                {
                    // Without a stored state, the clip currently playing is looked up by name.
                    AnimationState as_ = anim[anim.GetPlayingName()];
                    return as_.time <= ( as_.length - Constants.MOTION_FADE_TIME );
                }
            }
            return false;
        }
    }

    /// <summary>
    /// モーションの再生時間を取得.
    /// CrossFadeが実行された直後は正しい値を返さないので、CrossFade中以外に取得してください.
    /// </summary>
    public float AnimLength
    {
        get
        {
            if( animState != null )
            {
                // An unchanged state returns the full length; after a change the fade time is
                // subtracted, e.g. length 1.0 and fade 0.2 give 0.8, never below 0.
                if( prevState == state )
                {
                    return Mathf.Max( 0F, animState.length );
                }

                return Mathf.Max( 0F, animState.length - Constants.MOTION_FADE_TIME );
            }

            return 0F;
        }
    }

    public void SetState(eCharaState type)
    {
        // Returns before state is recorded, so state stays unchanged without an Animation.
        if( anim == null ) return;

        bool isCrossFade = !noCrossFade;
        // state still holds the previous state here, since it is assigned only at the end.
        if( state == eCharaState.Skill || state == eCharaState.Combi )
        {
            isCrossFade = bhSkill.IsSkillSuccess( myBehavior );
        }
        
        if( type == eCharaState.Extra )
        {
            // Plays the motion named in isStateReqMotionName and then empties it, so a second
            // Extra without a new name plays nothing but is still recorded.
            if( _charaAnimAdd != null  && !string.IsNullOrEmpty(myBehavior._charaParamInfo.isStateReqMotionName) )
            {
                animState = anim[myBehavior._charaParamInfo.isStateReqMotionName];
                animState.time = 0.0F;
                SetAnimCrossFade( myBehavior._charaParamInfo.isStateReqMotionName, isCrossFade );
                myBehavior._charaParamInfo.isStateReqMotionName = string.Empty;
            }
        }
        else
        {
            //アニメーションに応じて値設定
            MotionName cur_motion = myBehavior._motionName;

            animState = anim[type.ToMotionName(cur_motion)];
            anim.animatePhysics = false;

            switch( type )
            {
                case eCharaState.Walk:
                    SetAnimCrossFade( type.ToMotionName(cur_motion), isCrossFade);
                    break;
                case eCharaState.Wait:
                case eCharaState.Win:
                    // Repeating Wait while playing keeps the current playback; Win and a fresh
                    // Wait restart from zero.
                    if( state == type && state == eCharaState.Wait && anim.isPlaying )
                    {
                        break;
                    }

                    animState.time = 0.0F;
                    SetAnimCrossFade( type.ToMotionName(cur_motion), isCrossFade );
                    break;
                case eCharaState.Stun:
                    animState.time = 0.0F;
                    animState.wrapMode = WrapMode.Loop;
                    SetAnimCrossFade( type.ToMotionName(cur_motion), isCrossFade );
                    break;
                case eCharaState.Attack:
                case eCharaState.Shot:
                case eCharaState.Guard:
                case eCharaState.DamageS:
                case eCharaState.DamageL:
                case eCharaState.Dead:
                case eCharaState.Skill:
                case eCharaState.Combi:
                    {
                        bool is_atk = ( type == eCharaState.Attack || type == eCharaState.Shot );
                        if( is_atk )
                        {
                            animState.speed = myBehavior._charaStatus.GetAttackMotionSpeed();
                        }

                        // The same state again queues another play after the current clip
                        // finishes, attacks copying the attack speed and others set to 1; a new
                        // state restarts at once.
                        if( state == type )
                        {
                            AnimationState queuedState = anim.PlayQueued( type.ToMotionName(cur_motion), QueueMode.CompleteOthers );
                            queuedState.speed = animState.speed;
                            if( !is_atk ) queuedState.speed = 1.0F;
                        }
                        else
                        {
                            animState.time = 0.0F;
                            anim.Play( type.ToMotionName(cur_motion) );
                            if( !is_atk ) animState.speed = 1.0F;
                        }

                        // Resets the ship death counter whenever a ship-type character enters
                        // Dead.
                        if( type == eCharaState.Dead && myBehavior._battleParamInfo.moveType == MOVE_TYPE.SHIP )
                        {
                            myBehavior._shipDeadCounter = 0.0F;
                        }
                    }
                    break;
                default:
                    animState.time = 0.0F;
                    anim.Play( type.ToMotionName(cur_motion) );
                    break;
            }
        }

        prevState = state;
        state = type;

        // Runs after state is assigned, since UpdateWalkRate returns unless state is already Walk.
        if( state == eCharaState.Walk ) UpdateWalkRate( myBehavior._charaStatus.GetWalkRate() );
    }

    public void UpdateWalkRate( float rate )
    {
        if( state != eCharaState.Walk ) return;

        // Speeds below 0.5 are raised to 0.5; e.g. 0.3 becomes 0.5, while 1.2 is kept.
        if( 0.5F > rate ) rate = 0.5F;
        anim[eCharaState.Walk.ToMotionName(myBehavior._motionName)].speed = rate;
    }

    private void SetAnimCrossFade(string motionName, bool isExecCrossFade )
    {
        if( isExecCrossFade )
        {
            anim.CrossFade(motionName, Constants.MOTION_FADE_TIME);
        }
        else
        {
            anim.Play(motionName);
        }
    }

    public void SetAnimationStateSpeed(float speed)
    {
        if(anim != null)
        {
            //攻撃系の場合はここでは設定しないように
            bool is_atk = (state == eCharaState.Attack || state == eCharaState.Shot);
            // Every clip gets the same speed; when the speed is not near zero under
            // IsBattleNearZero, a playing attack or shot clip is reset to the attack motion speed.
            foreach (AnimationState aState in anim)
            {
                //キャラクター停止時は一律で止める
                aState.speed = speed;
                if( Constants.IsBattleNearZero(speed) ) continue;

                if( is_atk && anim.IsPlaying(aState.name) == true )
                {
                    aState.speed = myBehavior._charaStatus.GetAttackMotionSpeed();
                }
            }
        }
    }

    /// <summary>
    /// アニメーションステートを設定する.
    /// </summary>
    /// <param name="setAnimState">設定するアニメーションステート</param>
    public void SetAnimationState(AnimationState setAnimState)
    {
        animState = setAnimState;
    }

    /// <summary>
    /// 停止状態へ変更するかどうかを判定する
    /// </summary>
    public void ChangeStopState(bool setStop)
    {
        if( setStop )
        {
            if( !isStopping )
            {
                isStopping = true;

                // Needs animState to be set, since its speed is read before freezing.
                beforeStopSpeed = animState.speed;
                SetAnimationStateSpeed(0F);
            }
        }
        else
        {
            if( isStopping )
            {
                isStopping = false;

                // During hit stop, isStopping is cleared but the clips stay at zero speed.
                if( !myBehavior._isHitStopping ) //キャラクターがヒットストップ中ではない場合
                {
                    // チュートリアル一時対応
                    if( TutorialManager.IsBattleTutorial )
                    {
                        // The battle tutorial always resumes at speed 1, ignoring the saved speed.
                        SetAnimationStateSpeed(1.0F);
                        return;
                    }

                    // A saved speed of 0 is replaced with 1 so unstopping cannot leave the
                    // character frozen.
                    if( beforeStopSpeed == 0 ) beforeStopSpeed = 1.0F;

                    SetAnimationStateSpeed(beforeStopSpeed);
                }
            }
        }
    }

}
