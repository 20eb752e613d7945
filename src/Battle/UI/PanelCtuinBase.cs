/*
 * Plays a panel cut-in made of an optional Animation clip on this object plus every UITweener
 * beneath it, and hides the panel once both have finished. Start records the clip name, gathers
 * the tweeners and hooks the longest-running one. Play, or a subclass, then calls PlayInternal,
 * which rewinds and starts both, shows the object and raises isPlaying. Update polls the clip
 * while OnTweenEnd clears the tween flag, and once both flags are down OnPlayEnd fires the stored
 * callback, stops the clip, destroys any attached Live2D view and hides the panel. StopForced
 * takes the same exit early.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle.UI
{
    /// <summary>
	/// パネルカットイン演出の親クラス.
	/// </summary>
    public class PanelCtuinBase : MonoBehaviour
    {
        /// <summary>自身のTransformのキャッシュ.</summary>
        private Transform cachedTransform;

        /// <summary>自身のゲームオブジェクトのキャッシュ.</summary>
        private GameObject cachedGameObject;

        // メンバ変数

        /// <summary>自身のAnimation情報.</summary>
        private Animation animationComponent;

        /// <summary>再生中フラグ.</summary>
        private bool isPlaying;

        /// <summary>アニメーション再生中フラグ.</summary>
        private bool isAnimationPlaying;

        /// <summary>トゥイーン再生中フラグ.</summary>
        private bool isTweenPlaying;

        /// <summary> トゥイーンして使用する用.</summary>
        private List<UITweener> tweenerList = new List<UITweener>();

        /// <summary>アニメーション名.</summary>
        private string animationName = string.Empty;

        /// <summary>Animation再生完了デリゲート.</summary>
        private PlayEndCallback playEndCallback;

        /// <summary>再生停止コールバック.</summary>
        public delegate void PlayEndCallback();

        /// <summary>
        /// Looks up transform on first access and returns the cached reference after that;
        /// myGameObject below does the same for gameObject.
        /// </summary>
        protected Transform myTransform {
            get {
                if (cachedTransform == null) {
                    cachedTransform = transform;
                }
                return cachedTransform;
            }
        }
        protected GameObject myGameObject {
            get {
                if(cachedGameObject == null)    {
                    cachedGameObject = gameObject;
                }
                return cachedGameObject;
            }
        }

        #region プロパティ

        /// <summary>再生中かどうか.</summary>
        public bool IsPlaying
        {
            get { return this.isPlaying; }
        }

        /// <summary>現在のアニメ時間.</summary>
        public float CurrentTime
        {
            get
            {
                // Outside playback the time reads 0, so callers need not check IsPlaying first.
                if (this.IsPlaying == false)
                {
                    return 0;
                }

                float result = 0;
                // Only the Animation clip's time counts, never tween progress, so a tween-only
                // panel reads 0 throughout; once Update sees the clip stop, this also reads 0 even
                // while tweens are still running.
                if (isAnimationPlaying && this.animationComponent != null && this.animationComponent.HasClip(this.animationName))
                {
                    result = this.animationComponent[this.animationName].time;
                }
                return result;
            }
        }
        #endregion

        /// <summary>再生開始.</summary>
        /// <param name="callback">終了時に呼ばれるコールバック.</param>
        public void Play(PlayEndCallback callback = null)
        {
            PlayInternal(callback);
        }

        /// <summary>強制的に再生を終了させる.</summary>
        public void StopForced()
        {
            // Idle panels are skipped, so the end callback is not fired for a panel that is not
            // playing.
            if (this.isPlaying)
            {
                this.OnPlayEnd();
            }
        }

        /// <summary>
		/// 再生開始.
		/// </summary>
        /// <param name="callback">終了時に呼ばれるコールバック.</param>
        protected void PlayInternal(PlayEndCallback callback)
        {
            this.isTweenPlaying = false;
            this.isAnimationPlaying = false;
            if (this.animationComponent != null)
            {
                // Rewinding before Play restarts the clip at time 0 even if an earlier run left it
                // partway through.
                this.animationComponent.Rewind(this.animationName);
                this.animationComponent.Play(this.animationName);
                // The flag goes up whenever an Animation component exists; Update lowers it once
                // the clip stops.
                this.isAnimationPlaying = true;
            }

            if ((this.tweenerList != null) && (this.tweenerList.Count > 0))
            {
                foreach (var tween in this.tweenerList)
                {
                    if (tween == null) { continue; }
                    // ResetToBeginning before PlayForward makes a replay start from each tween's
                    // start value rather than where it last stopped.
                    tween.ResetToBeginning();
                    tween.PlayForward();
                }
                // Only the longest tween, picked in Start, reports completion through OnTweenEnd,
                // so this one flag stands for the whole set.
                this.isTweenPlaying = true;
            }

            this.playEndCallback = callback;
            // Activation lets Update run; on the first activation Unity calls Start before the
            // first Update, and Start is where the clip and tweeners are first collected.
            this.gameObject.SetActive(true);

            this.isPlaying = true;
        }

        protected CutinLive2DView live2dCutin;
        protected void setLive2DObject(CutinLive2DView live2dView)
        {
            live2dCutin = live2dView;
        }

        /// <summary>
		/// このコンポーネントが有効になった瞬間に呼び出されます。
		/// </summary>
        protected virtual void Start()
        {
            // アニメーション情報を取得.
            this.animationComponent = this.GetComponent<Animation>();
            // animationName comes from the default clip; Rewind, Play, IsPlaying and CurrentTime
            // all use this one name.
            if (this.animationComponent != null)
            {
                this.animationName = this.animationComponent.clip.name;
            }

            // 子オブジェクトのトゥイーンを取得しておく.
            float maxEndTime = 0f;
            UITweener longestTime = null;
            // Passing true includes tweeners on inactive children; the list is filled once, since
            // Start runs once per component.
            this.tweenerList.AddRange(this.GetComponentsInChildren<UITweener>(true));
            foreach (var t in this.tweenerList)
            {
                t.ignoreTimeScale = true;
                // Example: a tween with duration 0.5 and delay 0.2 ends at 0.7 and beats one with
                // duration 0.6 and no delay; on a tie the strict comparison keeps the earlier
                // tween.
                float endTime = t.duration + t.delay;
                if (maxEndTime < endTime)
                {
                    longestTime = t;
                    maxEndTime = endTime;
                }
            }

            if (longestTime != null)
            {
                longestTime.AddOnFinished(this.OnTweenEnd);
            }

            // The panel starts hidden until PlayInternal activates it; if Play already ran, playback starts here.
            if (this.isPlaying)
            {
                // Until Start runs, PlayInternal finds neither clip nor tweeners, so it is
                // repeated here with the stored callback; because Start precedes the first Update,
                // Update never acts on the empty first attempt.
                this.PlayInternal(this.playEndCallback);
            }
            else
            {
                myGameObject.SetActive(false);
            }
        }

        /// <summary>更新時処理.</summary>
        private void Update()
        {
            if (this.isPlaying == false)
            {
                return;
            }

            // The clip's end is detected by polling each frame; with no Animation component the
            // flag was never raised.
            if ((this.animationComponent != null) && (this.animationComponent.IsPlaying(this.animationName) == false))
            {
                this.isAnimationPlaying = false;
            }

            // Example: with no Animation and no tweeners both flags stay false after PlayInternal,
            // so the first Update after Play ends the cut-in at once.
            if ((this.isAnimationPlaying == false) && (this.isTweenPlaying == false))
            {
                this.OnPlayEnd();
            }
        }

        /// <summary>トゥイーンが終了した時に呼ぶ.</summary>
        private void OnTweenEnd()
        {
            this.isTweenPlaying = false;
        }

        /// <summary>
		/// アニメーションの再生が終了したときに呼ばれます.
		/// </summary>
        private void OnPlayEnd()
        {
            if (this.playEndCallback != null)
            {
                // The callback runs before the clip is stopped, the panel hidden and the flags
                // cleared, so IsPlaying still reads true inside it.
                this.playEndCallback();
            }
            if(this.animationComponent != null)
            {
                this.animationComponent.Stop();
            }

            if(live2dCutin != null)
            {
                // The Live2D view lasts for one playback only; after it is destroyed here, a later
                // playback needs a new view attached.
                Destroy(live2dCutin.gameObject);
                live2dCutin = null;
            }

            // Deactivation also stops Update until the next PlayInternal shows the panel again.
            myGameObject.SetActive(false);
            
            this.isAnimationPlaying = false;
            this.isTweenPlaying = false;
            this.isPlaying = false;
        }
    }
}
