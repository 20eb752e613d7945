/*
 * Runs a funnel skill: after Initialize, several funnels each fire bullets on their own timer
 * until the skill's active time runs out. Initialize places this object under a parent transform
 * and marks the owning character as running a skill behaviour. It also fills each FunnelData with
 * the interval, damage rate, owner and, in PVP, the target, and hides the listed meshes. Update
 * measures elapsed time on the battle clock and waits 0.5 seconds after initialization before
 * ticking each funnel. When the active time is over, it asks every funnel's loop animation to end
 * and releases itself once none are playing. ReleaseSelf restores the character's flag and meshes,
 * then destroys the object. Awake must cache the transform before Initialize runs.
 */
using UnityEngine;
using System.Linq;

[System.Serializable]
public class FunnelBehavior : MonoBehaviour
{
    [SerializeField]
    private FunnelData []_funnels;
    [SerializeField]
    private string[] _hideMeshNames;
    [SerializeField]
    private string _shotSEName;

    private Transform _myTransform;
    private CharaBehavior _parentChara;
    private float _startTime;
    private float _activeTime;
    private float _prevUpdateTime;
    private bool _endRequest;
    private bool _isInitialized;
    private CharaBehavior pvptarget;

    /// <summary>
    /// Holds one funnel's state. The serialized fields come from the inspector; Initialize fills
    /// the NonSerialized ones before the first Update.
    /// </summary>
    [System.Serializable]
    public class FunnelData
    {
        public GameObject _funnelObject;
        public Transform _muzzleTransform;
        public GameObject _bulletPrefab;
        public GameObject _effectPrefab;
   
        [System.NonSerialized]
        public EffectMotionEvent _effectMotionEvent;
        [System.NonSerialized]
        public CharaSEPlayer _sePlayer;
        [System.NonSerialized]
        public CharaBehavior _parentChara;
        [System.NonSerialized]
        public float _shotInterval;
        [System.NonSerialized]
        public float _damageRate;
        [System.NonSerialized]
        public float _waitTime;
        [System.NonSerialized]
        public CharaBehavior _pvpTaret;

        [System.NonSerialized]
        public string _shotSEName = string.Empty;

        /// <summary>
        /// Returns false when there is no motion event or no Animation on it, so such a funnel
        /// never holds up the end of the skill.
        /// </summary>
        public bool IsAnimationPlaying
        {
            get
            {
                if (_effectMotionEvent == null)
                {
                    return false;
                }

                var anim = _effectMotionEvent.GetComponent<Animation>();
                if (anim == null)
                {
                    return false;
                }

                return anim.isPlaying;
            }
        }

        public void ForceLoopEnd()
        {
            if (_effectMotionEvent != null)
            {
                _effectMotionEvent.OnForceLoopEnd();
            }
        }

        /// <summary>
        /// Adds up time and fires once the total exceeds the interval. For example, with an
        /// interval of 1.0 and ticks of 0.3, it fires on the fourth tick (1.2).
        /// </summary>
        public void Update(float deltaTime)
        {
            _waitTime += deltaTime;
            if (_waitTime > _shotInterval)
            {
                // The counter is reset to zero rather than reduced by the interval, so the 0.2
                // overshoot in that example is dropped.
                _waitTime = 0f;
                ShotBullet();
                ExecSubEffect();
                if (_sePlayer != null)
                {
                    _sePlayer.PlayBulletSE(_shotSEName, _parentChara);
                }
            }
        }

        private void ShotBullet()
        {
            var bullet = EffectParamManager.InstantiateObject<BulletBehavior>(_bulletPrefab, _muzzleTransform);
            if (bullet != null)
            {
                Vector3 muzzlePos = _muzzleTransform.position;
                // In PVP the bullet gets the stored PVP target and the Skill damage type.
                // Otherwise the shorter overload passes only the positions and the damage rate.
                if (BattleDataManager.battle.rule.isPVP)
                {
                    bullet.Behavior.Initialize(_parentChara, _parentChara._transform.position, muzzlePos, eDamageType.Skill, _damageRate, _pvpTaret, false);
                }
                else
                {
                    bullet.Behavior.Initialize(_parentChara, _parentChara._transform.position, muzzlePos, _damageRate);
                }
            }
        }

        private void ExecSubEffect()
        {
            if (_muzzleTransform == null)
            {
                return;
            }

            EffectParamManager.InstantiateAndExec(_effectPrefab, _muzzleTransform.position, null, _parentChara, false);
        }
    }

    /// <summary>
    /// All timing in this class reads this property. It uses the PVP manager's clock in PVP and the
    /// battle manager's clock otherwise.
    /// </summary>
    private float BattleTime
    {
        get
        {
            if (BattleDataManager.battle.rule.isPVP)
            {
                return PVPBattleManager.Inst.BattleTime;
            }
            return BattleManager.Get()._battleTime;
        }
    }

    public bool EndRequest
    {
        get { return _endRequest; }
    }

    /// <summary>
    /// Stores the target before delegating. Funnels receive it only when the rule is PVP.
    /// </summary>
    public void Initialize(CharaBehavior parentChara, Transform parentTransform, float damageRate, CharaBehavior target)
    {
        pvptarget = target;
        Initialize(parentChara, parentTransform, damageRate);
    }

    /// <summary>
    /// Uses _myTransform, which Awake sets, so this must not be called before Awake.
    /// ResetLocalTransform comes after re-parenting, so the object sits at the parent's origin.
    /// </summary>
    public void Initialize(CharaBehavior parentChara, Transform parentTransform, float damageRate)
    {
        _myTransform.parent = parentTransform;
        _myTransform.ResetLocalTransform();
        _parentChara = parentChara;
        _parentChara._charaParamInfo.isSkillBehaviorActive = true;
        _parentChara._funnelSkillData = this;

        // Firing starts 0.5 seconds after initialization, and the active time is counted from that
        // start.
        _startTime = BattleTime + 0.5f;
        _activeTime = _parentChara._battleParamInfo.skill.activeTime;
        _prevUpdateTime = BattleTime;

        for (int i = 0; i < _funnels.Length; i++)
        {
            var funnel = _funnels[i];
            funnel._parentChara = parentChara;
            funnel._shotInterval = _parentChara._battleParamInfo.skill.attackInterval;
            funnel._damageRate = damageRate;
            //ファンネルごとに発射タイミングをずらす
            funnel._waitTime = _parentChara._battleParamInfo.skill.attackInterval - 0.4f * i;
            funnel._effectMotionEvent = funnel._funnelObject.AddComponentOnce<EffectMotionEvent>();
            funnel._effectMotionEvent.SetCharaBehavior(parentChara);
            funnel._sePlayer = GetComponent<CharaSEPlayer>();
            funnel._shotSEName = _shotSEName;
            if (BattleDataManager.battle.rule.isPVP)
            {
                funnel._pvpTaret = pvptarget;
            }
        }

        if (_hideMeshNames != null)
        {
            _parentChara._meshInfo.SetMeshVisible(_hideMeshNames, false);
            _parentChara._meshInfo.SetSkillHideEquips(_hideMeshNames);
        }

        _endRequest = false;
        _isInitialized = true;
    }
    
    void Awake()
    {
        _myTransform = transform;
    }
    
    /// <summary>
    /// Clears both flags so OnEnable cannot release a second time. It then restores the character
    /// and destroys the object at once, without waiting for animations.
    /// </summary>
    public void ForceEnd()
    {
        _endRequest = false;
        _isInitialized = false;
        ReleaseSelf();
    }

    /// <summary>
    /// Returns true when no funnel reports a playing animation. This is the same test Update uses
    /// while ending.
    /// </summary>
    public bool FunnelAllEnd()
    {
        return _funnels.Any(funnel => funnel.IsAnimationPlaying) == false;
    }
    
    
    void Update()
    {
        // If the owning character is gone, the object destroys itself. ReleaseSelf skips the
        // restore step in that case.
        if (_parentChara == null)
        {
            ReleaseSelf();
            return;
        }

        if(_parentChara._animInfo.isStopping == true)
        {
            return;
        }

        // The delta is taken and _prevUpdateTime is advanced before the start-time check. Time
        // spent waiting for _startTime is therefore never passed to the funnels.
        float deltaTime = BattleTime - _prevUpdateTime;
        _prevUpdateTime = BattleTime;

        if (_startTime >= BattleTime)
        {
            return;
        }

        // Once ending has begun, funnels no longer tick or fire. The object stays until every loop
        // animation has stopped.
        if (_endRequest)
        {
            //終了リクエストが来たら、アニメーションの再生終了を待ってから終了しなさい
            if(_funnels.Any(funnel => funnel.IsAnimationPlaying) == false)
            {
                ReleaseSelf();
            }
            
            return;
        }

        //スキル有効時間を経過したら、各ファンネルのループアニメーションに終了リクエストを送る
        if (BattleTime - _startTime > _activeTime)
        {
            foreach (var funnel in _funnels)
            {
                funnel.ForceLoopEnd();
            }
            _endRequest = true;
            return;
        }

        foreach (var funnel in _funnels)
        {
            funnel.Update(deltaTime);
        }
    }

    /// <summary>
    /// If the end time passes while the object is disabled, Update never runs the ending steps, so
    /// the object is released as soon as it is enabled again.
    /// </summary>
    void OnEnable()
    {
        //スキル時間を経過
        //シーンのバトル一時停止中（シールド使用時）に経過時間を超えた場合の修正
        if (_isInitialized && BattleTime - _startTime > _activeTime)
        {
            ReleaseSelf();
        }
    }

    /// <summary>
    /// Restores the character's state only if it still exists, but destroys the object in every
    /// case.
    /// </summary>
    private void ReleaseSelf()
    {
        if (_parentChara != null)
        {
            //メンバーを元に戻す
            _parentChara._charaParamInfo.isSkillBehaviorActive = false;
            _parentChara._meshInfo.ResetSkillHideEquips();
            _parentChara._meshInfo.SetMeshVisible(_hideMeshNames, true);
        }
        Destroy(gameObject);
    }
}
