/*
 * A Unity component that runs a damage barrier on a character. Initialize (or PVPInitialize, which
 * also stores a start turn) snaps the barrier to its parent and hides chosen parent meshes; the
 * public PlayEffect() then starts the looping base animation and marks the barrier active. While
 * active, other code asks IsExecBarrier and passes damage through ExecBarrier, which reduces it
 * and plays a hit or break clip. Update follows the parent and calls EndBarrier once the time,
 * turn or hit limit is passed. It then destroys the object through ReleaseSelf after the effect
 * animation stops, which restores the parent's meshes and skill flag.
 */
using System;
using UnityEngine;
using Battle.Effect;

/// <summary>
/// バリア用ビヘイビア
/// </summary>
[Serializable]
public class BarrierBehavior : MonoBehaviour
{
    /// <summary>
    /// Effect object whose Animation is waited on before the barrier is destroyed.
    /// </summary>
    [SerializeField]
    private GameObject _effectBarrierData;
    [SerializeField]
    private GameObject _animationBaseBarrierData;
    /// <summary>
    /// Parent meshes hidden from Initialize until ReleaseSelf shows them again.
    /// </summary>
    [SerializeField]
    private string[] _hideMeshNames;
    /// <summary>
    /// Combined with the state in ToMotionName to choose the clip to play.
    /// </summary>
    [SerializeField]
    private BarrierMotionName _motionName;

    /// <summary>
    /// Cached in Awake, so Initialize and Update depend on Awake having run first.
    /// </summary>
    private Transform _myTransform;
    // 親情報
    private Transform _parentTransform;
    private CharaBehavior _parentChara;
    private eBarrierState _barrierState;
    // バリア状態
    private eBarrierActiveType _activeType;
    private eBarrierType _barrierType;
    /// <summary>
    /// Fraction used by CUT when above zero; otherwise CUT uses _damageVal as a flat reduction.
    /// </summary>
    private float _damagePer;
    /// <summary>
    /// Flat reduction for CUT, or the pass-through threshold for PENETRATE.
    /// </summary>
    private int _damageVal;
    // 開始時間
    private float _startTime;
    // バリアチェック時間
    private float _activeTime;
    // 終了フラグ
    private bool _endRequest;
    // アクティブ化フラグ
    private bool _isActive;

    #region 使用ターン処理に必要なもの
    /// <summary>
    /// Hit limit; with 0 or the default -1 the barrier ends only by time or turns.
    /// </summary>
    private int _activeCount;
    private int _execCount;
    /// <summary>
    /// Set only by PVPInitialize; Initialize leaves it untouched.
    /// </summary>
    private int useTurn;
    #endregion

    private bool _isInitialized = false;

    /// <summary>
    /// PVP用初期化
    /// </summary>
    /// <param name="useTurn">バリア使用ターン</param>
    public void PVPInitialize(CharaBehavior parentChara, Transform parentTransform, float damagePer, int damageVal, float activeTime, 
        eBarrierType type, eBarrierActiveType activeType, int useTurn, int activeCount = -1)
    {
        this.useTurn = useTurn;
        Initialize(parentChara, parentTransform, damagePer, damageVal, activeTime, type, activeType, activeCount);
    }

    public void Initialize(CharaBehavior parentChara, Transform parentTransform, float damagePer, int damageVal, float activeTime,
        eBarrierType type, eBarrierActiveType activeType, int activeCount = -1)
    {
        _parentChara = parentChara;
        // Cleared again in ReleaseSelf.
        _parentChara._charaParamInfo.isSkillBehaviorActive = true;
        _parentTransform = parentTransform;
        // Position is copied in world space, while rotation and scale are copied as local values.
        _myTransform.ResetLocalTransform();
        _myTransform.position = _parentTransform.position;
        _myTransform.localRotation = _parentTransform.localRotation;
        _myTransform.localScale = _parentTransform.localScale;

        // パラータの設定
        if ( _effectBarrierData != null )
        {
            var effect = _effectBarrierData.AddComponentOnce<EffectMotionEvent>();
            effect.SetCharaBehavior(parentChara);
        }
        if ( _animationBaseBarrierData != null )
        {
            // Kept hidden until PlayEffect(Base) turns it on.
            _animationBaseBarrierData.SetActive(false);
        }
        // 開始時間取得
        if (BattleDataManager.battle.rule.isPVP)
        {
            // Only the non-PVP branch of Update reads _startTime; PVP measures turns instead.
            _startTime = PVPBattleManager.Inst.BattleTime;
        }
        else 
        {
            _startTime = BattleManager.Get()._battleTime;
        }
        _activeTime = activeTime;
        // バリア発動までに非表示にする部位設定
        if ( _hideMeshNames != null )
        {
            _parentChara._meshInfo.SetMeshVisible(_hideMeshNames, false);
            _parentChara._meshInfo.SetSkillHideEquips(_hideMeshNames);
        }
        // 変数初期化
        _endRequest = false;
        _isActive = false;
        // Registers this barrier on the character.
        _parentChara._barrierSkillData = this;
        _damagePer = damagePer;
        _damageVal = damageVal;
        _barrierType = type;
        _activeType = activeType;
        _activeCount = activeCount;
        _execCount = 0;
        // Starting in Base keeps Update from replaying the base clip right away.
        _barrierState = eBarrierState.Base;
        _isInitialized = true;
    }
    
    /// <summary>
    /// バリア効果実行
    /// 呼び出しごとにバリアの回数はカウントされる
    /// ダメージ係数はバリアの種類による
    /// </summary>
    /// <param name="damage">ダメージ</param>
    /// <returns>計算後のダメージ</returns>
    public float ExecBarrier(float damage)
    {
        // ダメージの計算
        float calcDamage = damage;
        // CUT by rate: _damagePer 0.3 and 100 damage gives 70. In PVP with 0.1 of added rate, 100
        // * (1 - 0.4) gives 60.
        if (_barrierType == eBarrierType.CUT)
        {
            if (_damagePer > 0f)
            {
                if (BattleDataManager.battle.rule.isPVP)
                {
                    float add = _parentChara.pvpCharaAction.Param.AddAbilityParam.GetBarrierRatePer();
                    add += _parentChara.pvpCharaAction.Param.AddFormationParam.GetBarrierRatePer();
                    calcDamage = damage * (1 - (_damagePer + add));
                }
                else 
                {
                    calcDamage = damage * (1 - _damagePer);
                }
            }
            else 
            {
                // Flat CUT: _damageVal 30 turns 100 damage into 70, and 20 damage into 0 because
                // of the clamp.
                if (BattleDataManager.battle.rule.isPVP)
                {
                    float add = _parentChara.pvpCharaAction.Param.AddFormationParam.GetBarrierRateVal();
                    add += _parentChara.pvpCharaAction.Param.AddAbilityParam.GetBarrierRateVal();

                    calcDamage -= (_damageVal + add);
                    if (calcDamage < 0)
                    {
                        calcDamage = 0;
                    }
                }
                else
                {
                    calcDamage -= _damageVal;
                    if (calcDamage < 0)
                    {
                        calcDamage = 0;
                    }
                }
            }
            // The hit clip plays on every CUT call, even when damage is only partly removed.
            PlayHitEffect();
        }
        else if (_barrierType == eBarrierType.PENETRATE)
        {
            // PENETRATE blocks a hit fully when it is below the threshold and lets it through
            // unchanged otherwise. With a threshold of 50, 40 becomes 0 and 60 stays 60 with the
            // break clip.
            float barrierRatio = _damageVal;
            if (BattleDataManager.battle.rule.isPVP)
            {
                barrierRatio += _parentChara.pvpCharaAction.Param.AddAbilityParam.GetBarrierRatePer();
                barrierRatio += _parentChara.pvpCharaAction.Param.AddFormationParam.GetBarrierRatePer();
            }

            if (calcDamage < barrierRatio)
            {
                calcDamage = 0;
                PlayHitEffect();
            }
            else
            {
                PlayBreakEffect();
            }
        }
        // Every call counts, whatever the type or result; Update compares this with _activeCount.
        _execCount++;

        return calcDamage;
    }

    /// <summary>
    /// ダメージ処理に関わるバリア効果の適用処理
    /// </summary>
    /// <param name="type">武器タイプ</param>
    /// <returns>処理する場合はTrue</returns>
    public bool IsExecBarrier(eWeaponType type)
    {
        // Stays false until PlayEffect() runs, and again after EndBarrier.
        if (!_isActive) return false;

        // Constants decides whether this weapon type is covered by the barrier's active type.
        return Constants.IsExecBarrier(type, _activeType);
    }

    /// <summary>
    /// バリアのアクティブ化
    /// </summary>
    /// <param name="bActive">true:表示する false:非表示</param>
    public void SetActive(bool bActive)
    {
        // Re-enabling the object after an end request makes OnEnable destroy it.
        _myTransform.gameObject.SetActive(bActive);
    }

    /// <summary>
    /// 強制的にバリアを終了する
    /// </summary>
    public void ForceEnd()
    {
        // Destroys at once, without waiting for the effect animation as Update does.
        _endRequest = false;
        _isInitialized = false;
        ReleaseSelf();
    }

    /// <summary>
    /// バリアの非表示切り替え
    /// </summary>
    public void HideBarrier(bool active)
    {
        // Changes only the visuals; _isActive and the damage handling are unaffected.
        _effectBarrierData.SetActive(active);
        _animationBaseBarrierData.SetActive(active);
    }


    // #################################################################################
    #region システムコールバック
    /// <summary>
    /// 初期化処理
    /// </summary>
    void Awake()
    {
        //必要なコンポーネントを参照しておく
        _myTransform = transform;
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    void Update()
    {
        // システム上の処理
        if(_parentChara == null)
        {
            // With no parent there is nothing to restore, so the object is released directly
            // instead of through ReleaseSelf.
            EffectManager.Release(gameObject);
            return;
        }

        // アニメーション停止中は処理を更新しない
        if (_parentChara._animInfo.isStopping)
        {
        	// While the parent's animation is stopped, everything pauses, including the end
        	// checks.
        	return;
        }

        // Base以外のアニメーション終了時にBaseのアニメを再生
        if (_barrierState != eBarrierState.Base)
        {
            // Hit and Break clips play once. When they finish, the looping Base clip is restored.
            Animation anim = _animationBaseBarrierData.GetComponent<Animation>();
            if (anim != null)
            {
                if (!anim.isPlaying)
                {
                    PlayEffect(eBarrierState.Base);
                }
            }
        }

        // Only position follows the parent after Initialize; rotation is not updated.
        _myTransform.position = _parentTransform.position;

        // 開始から経過時間を調べ、終了ならばフラグを立てる
        if(_endRequest)
        {
            // Destruction waits while the effect's Animation is still playing, so the closing part
            // of the effect can finish.
            bool destroyReserveFlag = true;

            EffectMotionEvent effect = _effectBarrierData != null ? _effectBarrierData.GetComponent<EffectMotionEvent>() : null;
            if (effect != null)
            {
                if (effect.GetComponent<Animation>().isPlaying)
                {
                    destroyReserveFlag = false;
                }
            }
            if(destroyReserveFlag) 
            {
                ReleaseSelf();
            }
            return;
        }

        // 経過時間でバリアを切るかの判定
        if (BattleDataManager.battle.rule.isPVP)
        {
            // スキルを使用したターンから経過した時間をターン数で計算
            // ターン数が引数のバリアアクティブ時間を越したらバリアを終了
            float diff = _parentChara.pvpCharaAction.Param.Turn - useTurn;
            // PVP by turns: useTurn 3 and _activeTime 2 end the barrier at turn 6, where the
            // difference 3 exceeds 2. With _activeCount 3, the third ExecBarrier ends it on the
            // next Update.
            if (diff > _activeTime ||  // 経過時間判定
                (_activeCount > 0 && _activeCount - _execCount <= 0))// バリア回数判定
            {
                EndBarrier();
            }
        }
        else 
        {
            // Outside PVP, _activeTime is compared with battle time elapsed since Initialize.
            if ((BattleManager.Get()._battleTime - _startTime) > _activeTime ||  // 経過時間判定
                (_activeCount > 0 && _activeCount - _execCount <= 0))// バリア回数判定
            {
                EndBarrier();
            }
        }
    }

    /// <summary>
    /// バリアの終了処理
    /// </summary>
    private void EndBarrier()
    {
        // ループ終了
        EffectMotionEvent effect = _effectBarrierData != null ? _effectBarrierData.GetComponent<EffectMotionEvent>() : null;
        if(effect != null)
        {
            // Stops the effect's loop so its animation can run out, which Update then waits for.
            effect.OnForceLoopEnd();
        }
        // ハンドメイドアニメーション停止
        if ( _animationBaseBarrierData != null )
        {
            _animationBaseBarrierData.SetActive(false);
        }
        // バリア終了
        _endRequest = true;
        _isActive = false;

        // In PVP the character's motion event flag is cleared as well.
        if (BattleDataManager.battle.rule.isPVP)
        {
            // フラグの切り替え
            _parentChara.pvpCharaAction.MotionEvent.BarrierActive = false;
        }
    }
    #endregion

    /// <summary>
    /// バリア削減エフェクト再生
    /// </summary>
    private void PlayHitEffect()
    {
        PlayEffect(eBarrierState.Hit);
    }

    /// <summary>
    /// バリア破壊エフェクト再生
    /// </summary>
    private void PlayBreakEffect()
    {
        PlayEffect(eBarrierState.Break);
    }
    /// <summary>
    /// Effect再生
    /// </summary>
    public void PlayEffect()
    {
        // Activation point: IsExecBarrier can return true only after this.
        PlayEffect(eBarrierState.Base);
        _isActive = true;
    }
    private void PlayEffect(eBarrierState barrierState)
    {
        // Without an animation object, nothing plays and _barrierState is unchanged.
        if (_animationBaseBarrierData == null)
        {
            return;
        }

        if (barrierState == eBarrierState.Base)
        {
            // Only Base turns the object on; Hit and Break expect it to be active already.
            _animationBaseBarrierData.SetActive(true);
        }

        Animation anim = _animationBaseBarrierData.GetComponent<Animation>();
        if (anim != null)
        {
            string motion = barrierState.ToMotionName(_motionName);
            anim.Play(motion);
            // The state changes only when an Animation component exists.
            _barrierState = barrierState;

            // 状態遷移系以外はループで設定
            if (_barrierState == eBarrierState.Base)
            {
                AnimationState state = anim[motion];
                // Base loops; other states play once so Update can see them end.
                state.wrapMode = WrapMode.Loop;
            }
        }
    }

    /// <summary>
    /// 強制遷移時に念のために終了
    /// </summary>
    void OnEnable()
    {
        // Covers re-enabling after an end request, which would otherwise leave the barrier alive.
        if (_endRequest)
        {
            ReleaseSelf();
        }
    }

    /// <summary>
    /// エフェクト自身だけを破棄
    /// </summary>
    private void ReleaseSelf()
    {
        // パラータの設定
        if (_parentChara != null)
        {
            // Undoes what Initialize set on the parent before the object goes away.
            _parentChara._charaParamInfo.isSkillBehaviorActive = false;
            _parentChara._meshInfo.ResetSkillHideEquips();
            _parentChara._meshInfo.SetMeshVisible(_hideMeshNames, true);
        }
        // Destroys only this barrier object, not the parent character.
        Destroy(gameObject);
    }

}
