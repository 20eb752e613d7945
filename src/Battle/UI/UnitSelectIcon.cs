/*
 * Shows one character in a unit selection list. Initialize binds the target character, an index
 * label and an optional callback. Update then polls the target every frame to set the overlays, HP
 * gauge and current-selection frame. A click either selects an active character or marks its
 * recovery icon as pushed. Reset unbinds the icon so it can be reused.
 */
using UnityEngine;
using System.Linq;

namespace Battle.UI
{
    public class UnitSelectIcon : MonoBehaviour
    {
        [SerializeField] UITexture unitIcon;
        [SerializeField] UIEventListener listener;
        [SerializeField] UISprite overlayNoControlSprite;
        [SerializeField] UISprite overlayDead;
        [SerializeField] UISprite overlayStatus;

        [SerializeField] UILabel charaIndexLabel;
        [SerializeField] UISprite currentFrame;

        [SerializeField] UIProgressBar lifeGauge;

        private CharaBehavior target;
        private System.Action onClicked;

        /// <summary>
        /// Assigning onClick replaces any earlier handler, so calling Initialize again does not
        /// stack clicks. The icon texture loads only when both unitIcon and the target exist.
        /// </summary>
        public void Initialize(CharaBehavior targetChara, string indexLabel = "", System.Action onClicked = null)
        {
            target = targetChara;
            this.onClicked = onClicked;

            if (unitIcon != null && target != null)
            {
                TextureLoader.SetID(unitIcon, TextureUtil.Path.UNIT_ICON, target._battleParamInfo.cid);
            }

            UpdateCharaIndexLabel(indexLabel);

            if (listener != null)
            {
                listener.onClick = this.OnIconClicked;
            }
        }

        /// <summary>
        /// After this, Update takes the null-target branch and shows the no-control overlay with an
        /// empty gauge.
        /// </summary>
        public void Reset()
        {
            target = null;
            onClicked = null;
            unitIcon.mainTexture = null;

            UpdateOverlay(false);
            UpdateCurrentFrameVisible(false);
        }

        private void Awake()
        {
            UpdateCharaIndexLabel(string.Empty);
            UpdateOverlay(false);
            UpdateCurrentFrameVisible(false);
        }

        private void OnDestroy()
        {

        }

        private void Update()
        {
            // With arguments (visible, no death, no go-out, no entry), only the no-control overlay
            // shows; the dead and status overlays stay hidden.
            if (null == target)
            {
                UpdateOverlay(true, false, false, true );
                UpdateHPValue(0f);
                return;
            }

            if (target.IsAlive())
            {
                if (target._charaParamInfo.isActive)
                {
                    // アクティブキャラはオーバーレイ表示はなし
                    UpdateOverlay(false, false);
                }
                else if (CharaManager.Search(SearchTag.PlayerCharaAliveActive).Count() >= 5)
                {
                    // 出撃待ちかつ残人数が最大出撃数に達している場合は「指揮キャラ構成により負担オーバー中」
                    UpdateOverlay(true, false, false, false);
                }
                else
                {
                    // 帰還可能表示
                    UpdateOverlay(true, false, true, false);
                }

                // While the character is alive, the gauge updates only when a status gauge exists.
                // Otherwise it keeps its last value.
                if (target._statusGauge != null)
                {
                    UpdateHPValue(target._statusGauge.ProgressHpValue);
                }
            }
            else
            {
                UpdateOverlay(true, true);
                UpdateHPValue(0f);
            }

            // Reached by both the alive and dead branches, so the frame follows
            // CharaManager.IsCurrent either way.
            UpdateCurrentFrameVisible(CharaManager.IsCurrent(target));
        }

        /// <summary>
        /// The overlays combine as follows. No-control shows when visible and not canGoOut, dead
        /// shows when visible and isDead, and status shows when visible, not dead and not noEntry.
        /// For example, (true, false, true, false) shows only the status overlay, using the first
        /// sprite name.
        /// </summary>
        private void UpdateOverlay(bool visible, bool isDead = false, bool canGoOut = false, bool noEntry = false)
        {
            if (overlayNoControlSprite != null)
            {
                // The colour is reset to half-transparent black on every call.
                overlayNoControlSprite.color = new Color(0, 0, 0, 0.5f);
                overlayNoControlSprite.gameObject.SetActive(visible && !canGoOut);
            }
            if (overlayDead != null)
            {
                overlayDead.gameObject.SetActive(visible && isDead);
            }
            if (overlayStatus != null)
            {
                overlayStatus.gameObject.SetActive(visible && !isDead && !noEntry);
                overlayStatus.spriteName = canGoOut ? "repair_gauge_txt_repair_finish" : "panel_change_mes_powerdby";
            }
        }

        private void UpdateCurrentFrameVisible(bool visible)
        {
            if (currentFrame != null)
            {
                currentFrame.gameObject.SetActive(visible);
            }
        }

        private void UpdateHPValue(float value)
        {
            if (lifeGauge != null)
            {
                lifeGauge.value = value;
            }
        }

        private void UpdateCharaIndexLabel(string label)
        {
            if (charaIndexLabel != null)
            {
                charaIndexLabel.text = label;
            }
        }

        /// <summary>
        /// Tells DragMarker to ignore its next tap before anything else runs. A dead character, or
        /// an inactive one when five or more active characters are alive, does nothing and does not
        /// invoke the callback. The count of five here must match the one in Update.
        /// </summary>
        private void OnIconClicked(GameObject go)
        {
            if (DragMarker.Instance != null)
            {
                DragMarker.Instance.IsTapIgnoreOnce = true;
            }

            if (target != null)
            {
                if (target._charaParamInfo.isActive)
                {
                    CharaManager.SelectChara(target);
                    if (onClicked != null) { onClicked(); }
                }
                else if (target.IsAlive() && CharaManager.Search(SearchTag.PlayerCharaAliveActive).Count() < 5)
                {
                    // The callback still runs when there is no recovery status.
                    BattleShip.RecoverStatus recoverState = PlayerManager.Get().GetRecoverStatus(target);
                    if (recoverState != null) { recoverState.Icon.IsPush = true; }
                    if (onClicked != null) { onClicked(); }
                }
            }
        }
    }
}
