/*
 * Fills the captain cut-in's texture and labels, then starts playback through the inherited
 * PlayInternal. Awake subscribes to BattleManager.OnGamePauseModeChange and OnDestroy removes that
 * handler. While subscribed, each pause change toggles the IgnoreTimeScaleAnimation and the child
 * UISpriteAnimations that Start collects, so the cut-in freezes while the battle is paused.
 */
using UnityEngine;

namespace Battle.UI
{
    /// <summary>
	/// 隊長スキルのカットイン演出パネル.
	/// </summary>
    public class PanelCutinCaptain : PanelCtuinBase
    {
        #region UnityObject

        /// <summary>隊長カットインのテクスチャー.</summary>
        [SerializeField]
        private UITexture texCaptain;

        /// <summary>隊長の名前.</summary>
        [SerializeField]
        private UILabel captainNameLabel;

        /// <summary>隊長のコメント.</summary>
        [SerializeField]
        private UILabel captainCommentLabel;

        /// <summary>
        /// Receives captainSkillName in the full Play overload.
        /// </summary>
        [SerializeField]
        private UILabel captainSkillNameLabel;

        /// <summary>タッチイベント</summary>
        public UIEventListener touchEvent;

        #endregion

        /// <summary> ポーズ可能にするため. </summary>
        private IgnoreTimeScaleAnimation ignoreTSAnimation;
        /// <summary> 隊長演出専用のアニメーション. </summary>
        private UISpriteAnimation[] spriteAnimations;

        /// <summary>
		/// カットインを再生する.
		/// </summary>
        /// <param name="texCaptain">隊長テクスチャー.</param>
        /// <param name="captainName">隊長の名前.</param>
        /// <param name="captainComment">隊長のコメント.</param>
        /// <param name="onPlayEnd">再生し終わった時のデリゲート.</param>
        public void Play(Texture2D texCaptain, Texture2D texBattleship, string captainSkillName, string captainName, string captainComment, PlayEndCallback onPlayEnd = null)
        {
            // Each widget is optional; a missing one is skipped and the rest are still filled.
            // MakePixelPerfect resizes the texture widget to the new image.
            if (this.texCaptain != null)
            {
                this.texCaptain.mainTexture = texCaptain;
                this.texCaptain.MakePixelPerfect();
            }
            if (captainCommentLabel != null)
            {
                captainCommentLabel.text = captainComment;
            }
            if (captainSkillNameLabel != null)
            {
                captainSkillNameLabel.text = captainSkillName;
            }
            if (captainNameLabel != null)
            {
                captainNameLabel.text = captainName;
            }

            PlayInternal(onPlayEnd);
        }

        /// <summary>
        /// Swaps only the portrait; the name, comment and skill labels keep whatever text an
        /// earlier Play set.
        /// </summary>
        public void Play(Texture2D texCaptain, PlayEndCallback onPlayEnd = null)
        {
            if (this.texCaptain != null)
            {
                this.texCaptain.mainTexture = texCaptain;
                this.texCaptain.MakePixelPerfect();
            }

            PlayInternal(onPlayEnd);
        }

        private void Awake()
        {
            // Subscribing in Awake means a pause change can arrive before Start has looked up
            // ignoreTSAnimation and spriteAnimations; the handler's null checks allow for that.
            BattleManager.OnGamePauseModeChange += OnBattlePauseModeChange;
        }

        protected override void Start()
        {
            base.Start();
            ignoreTSAnimation = GetComponent<IgnoreTimeScaleAnimation>();
            // Passing true includes inactive children, so sprite animations hidden at Start are
            // still paused and resumed.
            spriteAnimations = GetComponentsInChildren<UISpriteAnimation>(true);
        }

        private void OnDestroy()
        {
            BattleManager.OnGamePauseModeChange -= OnBattlePauseModeChange;
        }

        private void OnBattlePauseModeChange(bool isGamePausing)
        {
            if(ignoreTSAnimation != null)
            {
                // Example: isGamePausing true calls SetIgnore(false) and disables every sprite
                // animation; false reverses both.
                ignoreTSAnimation.SetIgnore(!isGamePausing);
            }
            if(spriteAnimations != null)
            {
                foreach (var anim in spriteAnimations)
                {
                    anim.enabled = !isGamePausing;
                }
            }
        }
    }
}
