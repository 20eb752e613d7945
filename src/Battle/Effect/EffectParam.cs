/*
 * A reusable visual effect component. Awake records the local transform, the particle systems,
 * animations and trail renderers beneath it, each trail's time, and which descendants start
 * active. OnReleaseInstance puts the object back into that recorded state so it can be taken
 * again. OnTakeInstance marks it in use and activates it. Initialize can attach an
 * EffectPositionFollower and, when told to destroy itself, arms a countdown from MaxLength; Update
 * decrements that countdown with the battle delta time and finally hands the object to
 * EffectManager.Release. Pause and Play freeze and resume the particles and animations, and Update
 * stretches trail lifetimes while the effect is paused.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Battle.Effect
{
    public class EffectParam : MonoBehaviour
    {
        private Transform cachedTransform;
        private GameObject cachedGameObject;
        [SerializeField]
        private bool isTransformChildren;
        [SerializeField]
        private bool isTransformRotationOnly;
        [SerializeField]
        private bool isTransformPositionOnly;
        [SerializeField]
        private bool isTransformScaleOnly;

        [SerializeField]
        private bool isRotationOnly;
        [SerializeField]
        private bool isPositionOnly;
        [SerializeField]
        private bool isScaleOnly;

        /// <summary>
        /// Set by OnTakeInstance and cleared at the end of OnReleaseInstance.
        /// </summary>
        private bool isInUse;
		private GameObject basePrefab;

        private Vector3 awakePosition;
        private Quaternion awakeRotation;
        private Vector3 awakeScale;

        private ParticleSystem[] myParticles;
        private Animation[] myAnimations;
        private TrailRenderer[] myTrails;
        private bool isPausing;
        /// <summary>
        /// A value of -1 means the length has not been computed yet. Awake and MaxLength both store
        /// a result clamped to at least 0, so it is computed only once.
        /// </summary>
        private float effectMaxLength = -1f;

        private EffectPositionFollower follower;
        private List<GameObject> objectList;
        private List<GameObject> activeObjectList;
        /// <summary>
        /// Holds each trail's time as captured in Awake. Release restores these values because
        /// Update lengthens trail.time while the effect is paused.
        /// </summary>
        private Dictionary<TrailRenderer, float> trailFadeoutDict = new Dictionary<TrailRenderer, float>();

        /// <summary>
        /// Seconds remaining before the effect releases itself. Update only counts this down when
        /// isDestroy is set.
        /// </summary>
        private float setTime;
        private bool isDestroy;

        private CharaBehavior cb;

        public bool IsTransformChildren
        {
            get{return this.isTransformChildren;}
        }

        public bool IsTransformRotationOnly
        {
            get { return isTransformRotationOnly; }
        }

        public bool IsTransformPositionOnly
        {
            get { return isTransformPositionOnly; }
        }

        public bool IsTransformScaleOnly
        {
            get { return isTransformScaleOnly; }
        }

        public bool IsRotationOnly
        {
            get{return this.isRotationOnly;}
        }

        public bool IsPositionOnly
        {
            get{return this.isPositionOnly;}
        }

        public bool IsScaleOnly
        {
            get{return this.isScaleOnly;}
        }

        public CharaBehavior Cb
        {
            get { return cb; }
        }

        /// <summary>
        /// エフェクトの継続時間
        /// </summary>
        public float MaxLength
        {
            get
            {
                // Computes the length only while the cached value is still negative. The stored
                // result is clamped to 0 or more, so the computation never repeats.
                if(effectMaxLength < 0f)
                {
                    effectMaxLength = Mathf.Max(0f,GetEffectLength(this.gameObject));
                }
                return effectMaxLength;
            }
        }

        /// <summary>
        /// ループエフェクトか判定
        /// </summary>
        public bool IsLoop
        {
            get
            {
                return IsLoopEffect(this.gameObject);
            }
        }
        public Transform myTransform
        {
            get
            {
                if(cachedTransform == null) cachedTransform = transform;
                return cachedTransform;
            }
        }

        public GameObject myGameObject
        {
            get
            {
                if (cachedGameObject == null)
                {
                    cachedGameObject = this.gameObject;
                }
                return cachedGameObject;
            }
        }

		public GameObject BasePrefab{get{return this.basePrefab;}}
        public bool IsInUse{get{return this.isInUse;}}

        /// <summary>
        /// エフェクトの継続時間を取得
        /// </summary>
        public static float GetEffectLength(GameObject effectObject)
        {
            // Starts at -1, so an object with no particle systems and no animation clip yields -1;
            // the callers in this class clamp that to 0. Example: a system with startDelay 0.5 and
            // duration 2 plus a clip of 1.5 gives max(2.5, 1.5) = 2.5.
            var effectDuration = -1f;

            var particleSystemArray = effectObject.GetComponentsInChildren<ParticleSystem>(true);

            if (particleSystemArray != null)
            {
                foreach (var particle in particleSystemArray)
                {
                    effectDuration = Mathf.Max(effectDuration, particle.startDelay + particle.duration);
                }
            }

            // Reads only the first Animation found. Without includeInactive, this lookup skips
            // inactive GameObjects, unlike the particle lookup above.
            var animation = effectObject.GetComponentInChildren<Animation>();

            if (animation != null && animation.clip != null)
            {
                effectDuration = Mathf.Max(effectDuration, animation.clip.length);
            }

            return effectDuration;
        }

        /// <summary>
        /// ループエフェクトか判定
        /// </summary>
        public static bool IsLoopEffect(GameObject effectObject)
        {
            var particleSystemArray = effectObject.GetComponentsInChildren<ParticleSystem>(true);

            // A particle system counts as looping only if it has an enabled Renderer with both a
            // material and a shared material and has loop set. Systems without a visible renderer
            // never make the effect a loop.
            var isParticleLoop = particleSystemArray.Any(ps =>
            {
                if (ps.GetComponent<Renderer>() == null)
                {
                    return false;
                }

                if (!ps.GetComponent<Renderer>().enabled)
                {
                    return false;
                }

                if (ps.GetComponent<Renderer>().material == null)
                {
                    return false;
                }

                if (ps.GetComponent<Renderer>().sharedMaterial == null)
                {
                    return false;
                }

                if (!ps.loop)
                {
                    return false;
                }

                return true;
            });

            var animation = effectObject.GetComponentInChildren<Animation>();

            // Any wrap mode other than Once or Default, such as Loop or PingPong, counts as
            // looping.
            var isAnimationLoop = (animation != null) && (animation.clip != null)
                && ((animation.clip.wrapMode != WrapMode.Once) && (animation.clip.wrapMode != WrapMode.Default));

            return isParticleLoop || isAnimationLoop;
        }

        /// <summary>
        /// The stored character is atker, not ch; ch only decides whether follower setup happens.
        /// isPositionOnly takes precedence over isTransformPositionOnly. In the transform mode, a
        /// null parentTransform leaves the follower's previous target in place while still applying
        /// the vertical offset. Every call resets the countdown to MaxLength.
        /// </summary>
        public void Initialize(CharaBehavior ch, bool destory, Transform parentTransform = null, float offset = 0f, CharaBehavior atker = null)
        {
            cb = atker;
            if (ch != null)
            {
                if (isPositionOnly)
                {
                    if (follower == null)
                    {
                        follower = myGameObject.AddComponentOnce<EffectPositionFollower>();
                    }
                    follower.Target = ch.transform;
                }
                else if (isTransformPositionOnly)
                {
                    if (follower == null)
                    {
                        follower = myGameObject.AddComponentOnce<EffectPositionFollower>();
                    }
                    if (parentTransform != null)
                    {
                        follower.Target = parentTransform;
                    }
                    var _MOffset = new Vector3(0, offset, 0);
                    follower.Offset = _MOffset;
                }
            }
            isDestroy = destory;
            setTime = MaxLength;
        }

        // Update is called once per frame
        void Update ()
        {
            // While paused, each trail's lifetime grows by the frame time so that its existing
            // points stay visible. OnReleaseInstance restores the original times from
            // trailFadeoutDict.
            if(myTrails != null && isPausing)
            {
                foreach(var trail in myTrails)
                {
                    trail.time += Time.deltaTime;
                }
            }
            if(isDestroy)
            {
                // A paused effect does not count down. Example: with MaxLength 2.5, the release
                // happens on the first frame that takes setTime below 0.
                var dt = isPausing ? 0 : BattleManagerCommon.GetDeltaTime(false,null);
                setTime -= dt;
                if(setTime < 0f)
                {
                    ReleaseSelf();
                }
            }
        }

        public void SetBasePrefab(GameObject prefab)
        {
            this.basePrefab = prefab;
        }

        public void OnTakeInstance()
        {
            isInUse = true;
            SetObjectActive(true);
        }

        public void OnReleaseInstance()
        {
            // The object is deactivated first, then everything recorded in Awake is restored.
            SetObjectActive(false);
            // リリース時に座標追従しているターゲットを消しとく
            if(follower != null)
            {
                follower.Target = null;
            }
            myTransform.localPosition = awakePosition;
            myTransform.localRotation = awakeRotation;
            myTransform.localScale = awakeScale;

            if(myParticles != null)
            {
                foreach(var particle in myParticles)
                {
                    // Passing true stops and clears the child particle systems as well.
                    particle.Stop(true);
                    particle.Clear(true);
                }
            }
            if(myAnimations != null)
            {
                foreach(var anim in myAnimations)
                {
                    anim.Stop();
                    anim.Rewind();
                }
            }
            // アクティブ設定を復元
            if(objectList != null && activeObjectList != null)
            {
                // Restores each descendant's active flag as it was at Awake. Contains is a list
                // scan, so the cost grows with the square of the descendant count.
                objectList.ForEach(go =>
                {
                    go.SetActive(activeObjectList.Contains(go));
                });
            }

            if(myTrails != null)
            {
                foreach(var trail in myTrails)
                {
                    // A trail with no recorded entry falls back to a time of 1.
                    trail.time = trailFadeoutDict.GetSafely(trail, 1f);
                }
            }
            isPausing = false;
            isInUse = false;
            // Pause sets the animation speed to 0, so the speed must be reset here or the next use
            // would start frozen.
            SetAnimationSpeed(1f);
            // Puts the whole hierarchy back on the "Effect" layer.
            myGameObject.SetLayerRecrusively(LayerMask.NameToLayer("Effect"));
        }

        public void SetObjectActive(bool active)
        {
            myGameObject.SetActive(active);
        }

        public void Pause()
        {
            if(myParticles != null)
            {
                foreach(var particle in myParticles)
                {
                    // Only systems that are currently playing get paused, and Play resumes only
                    // systems that report isPaused.
                    if(particle.isPlaying)
                    {
                        particle.Pause();
                    }
                }
            }
            SetAnimationSpeed(0f);
            isPausing = true;
        }

        public void Play()
        {
            if(myParticles != null)
            {
                foreach(var particle in myParticles)
                {
                    if(particle.isPaused)
                    {
                        particle.Play();
                    }
                }
            }
            SetAnimationSpeed(1f);
            isPausing = false;
        }

        /// <summary>
        /// Only animations are considered; particles and trails are ignored, so an effect with no
        /// Animation always reports false.
        /// </summary>
        public bool IsPlaying()
        {
            if(myAnimations != null)
            {
                foreach(Animation anim in myAnimations)
                {
                    if(anim.isPlaying)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        
        public bool IsTrail()
        {
            return myTrails != null && myTrails.Length > 0;
        }

        private void SetAnimationSpeed(float speed)
        {
            if(myAnimations != null)
            {
                foreach(var anim in myAnimations)
                {
                    // Iterating an Animation yields its AnimationState entries. A speed of 0
                    // freezes every clip without stopping it.
                    foreach(AnimationState state in anim)
                    {
                        state.speed = speed;
                    }
                }
            }
        }

        private void ReleaseSelf()
        {
            EffectManager.Release(this);
        }

        void Awake()
        {
            // Computed eagerly here, so MaxLength normally returns this cached value.
            effectMaxLength = Mathf.Max(0f,GetEffectLength(this.gameObject));

            awakePosition = myTransform.localPosition;
            awakeRotation = myTransform.localRotation;
            awakeScale = myTransform.localScale;

            myParticles = this.gameObject.GetComponentsInChildren<ParticleSystem> (true);
            myAnimations = this.gameObject.GetComponentsInChildren<Animation> (true);
            myTrails = this.gameObject.GetComponentsInChildren<TrailRenderer>(true);

            if(myTrails != null)
            {
                foreach(var trail in myTrails)
                {
                    trailFadeoutDict.AddSafely(trail, trail.time);
                }
            }

            // objectList captures every descendant, and activeObjectList keeps only those active
            // at this moment; OnReleaseInstance restores from this snapshot.
            objectList = myGameObject.GetChildListRecursively();
            activeObjectList = objectList.Where(node => node.activeSelf).ToList();
        }
    }
}
