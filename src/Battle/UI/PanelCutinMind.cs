/*
 * Fills the mind cut-in's pilot texture and labels, plays the MIND_CUTIN sound effect and starts
 * playback through the inherited PlayInternal. Awake subscribes one pause handler to both
 * BattleManager.OnGamePauseModeChange and PVPBattleManager.OnChangePauseAction, and OnDestroy
 * removes both. The handler toggles the IgnoreTimeScaleAnimation that Start looks up.
 */
using UnityEngine;

namespace Battle.UI
{
    /// <summary>
	/// 心得のカットイン演出パネル.
	/// </summary>
    public class PanelCutinMind : PanelCtuinBase
    {
        #region UnityObject

        /// <summary>試作兵カットインのテクスチャー.</summary>
        [SerializeField]
        private UITexture pilotTexture;

        /// <summary>試作兵の名前ラベル.</summary>
        [SerializeField]
        private UILabel pilotNameLabel;

        /// <summary>心得の名前ラベル.</summary>
        [SerializeField]
        private UILabel mindNameLabel;

        /// <summary>心得の説明ラベル.</summary>
        [SerializeField]
        private UILabel mindTextLabel;

        #endregion

        /// <summary>ポーズ可能にするため.</summary>
        private IgnoreTimeScaleAnimation ignoreTSAnimation;

        /// <summary>
		/// カットインを再生する.
		/// </summary>
        /// <param name="pilotTexture">パイロットテクスチャー.</param>
        /// <param name="pilotName">試作兵の名前.</param>
        /// <param name="mindName">心得の名前.</param>
        /// <param name="onPlayEnd">再生し終わった時のデリゲート.</param>
        public void Play(
            Texture2D pilotTexture,
            string pilotName,
            string mindName,
            string mindText,
            PlayEndCallback onPlayEnd = null)
        {
            // A null pilotTexture argument keeps the image already on the widget instead of
            // clearing it.
            if (this.pilotTexture != null && pilotTexture != null)
            {
                this.pilotTexture.mainTexture = pilotTexture;
                this.pilotTexture.MakePixelPerfect();
            }
            if (pilotNameLabel != null)
            {
                pilotNameLabel.text = pilotName;
            }
            if (mindNameLabel != null)
            {
                mindNameLabel.text = mindName;
            }
            if (mindTextLabel != null)
            {
                mindTextLabel.text = mindText;
            }

            // The sound effect is triggered on every Play, before PlayInternal shows the panel.
            SeManager.PlaySE(Battle.Sound.SEBattleDef.MIND_CUTIN, false);

            PlayInternal(onPlayEnd);
        }

        private void Awake()
        {
            BattleManager.OnGamePauseModeChange += OnBattlePauseModeChange;
            // Whichever manager raises its pause event, the same handler runs.
            PVPBattleManager.OnChangePauseAction += OnBattlePauseModeChange;
        }

        protected override void Start()
        {
            base.Start();
            ignoreTSAnimation = GetComponent<IgnoreTimeScaleAnimation>();
        }

        private void OnDestroy()
        {
            BattleManager.OnGamePauseModeChange -= OnBattlePauseModeChange;
            PVPBattleManager.OnChangePauseAction -= OnBattlePauseModeChange;
        }

        private void OnBattlePauseModeChange(bool isGamePausing)
        {
            if (ignoreTSAnimation != null)
            {
                // Pausing passes false to SetIgnore and resuming passes true; the handler does
                // nothing until Start has found the component.
                ignoreTSAnimation.SetIgnore(!isGamePausing);
            }
        }
    }
}
