/*
 * One row in a guild PvP list, filled either from a match opponent or from a battle log. Each
 * SetInfo overload stores the user id, name and log id. It wires the click button, and for logs
 * the detail button, to callbacks with those values. It then turns the dark plate off and lets the
 * nested EnemyCommon fill the labels and icons.
 */
using UnityEngine;
using System;

public class GuildPvPContainerView : MonoBehaviour
{
    /// <summary>
    /// The last argument is passed as 0 by every call in this class.
    /// </summary>
    public delegate void VoidDelegate(int id, string name, long log_id, int reve);

    [SerializeField]
    private EnemyCommon commonInfo;
    [SerializeField]
    private UIEventListener clickBtn;
    [SerializeField]
    private UIEventListener detailBtn;
    [SerializeField]
    private UISprite darkPlate;

    private int id;
    private long log_id;
    private string name;

    #region Public
    public void SetInfo(SSvGuildArenaMatchData enemy, VoidDelegate clickAction = null)
    {
        id = enemy.user_id;
        name = enemy.name;
        // Match rows have no log, so their callback receives 0 as log_id.
        log_id = 0;
        bool plate = true;

        // The handler reads the id, name and log_id fields when clicked, so it reports the values
        // from the latest SetInfo call; a null clickAction makes clicks do nothing.
        clickBtn.onClick = (GameObject self) =>
        {
            if (clickAction != null)
                clickAction(id, name, log_id, 0);
        };
        // plate is set false before use, so both overloads show the row undimmed and clickable.
        plate = false;


        SetDarkPlate(plate);
        commonInfo.SetInfo(enemy);
    }

    public void SetInfo(SSvArenaLogList log, VoidDelegate clickAction = null, VoidDelegate detailAction = null)
    {
        id = log.user_id;
        name = log.name;
        log_id = log.logid;
        bool plate = true;

        clickBtn.onClick = (GameObject self) =>
        {
            if (clickAction != null)
                clickAction(id, name, log_id, 0);
        };
        plate = false;

        // The detail button is optional in the prefab; without it detailAction is never called.
        if (detailBtn != null)
        {
            detailBtn.onClick = (GameObject self) =>
            {
                if (detailAction != null)
                    detailAction(id, name, log_id, 0);
            };
        }

        SetDarkPlate(plate);
        commonInfo.SetInfo(log);
    }
    #endregion

    #region Private
    /// <summary>
    /// Dimming shows the dark plate and disables the click listener, its UIButtonScale and its
    /// EventSound; the click button must carry both of those components.
    /// </summary>
    private void SetDarkPlate(bool isDark)
    {
        if (darkPlate != null)
            darkPlate.gameObject.SetActive(isDark);

        if (clickBtn != null)
        {
            clickBtn.enabled = !isDark;
            clickBtn.GetComponent<UIButtonScale>().enabled = !isDark;
            clickBtn.GetComponent<EventSound.EventSound>().enabled = !isDark;
        }
    }
    #endregion

    /// <summary>
    /// Every reference is checked for null, so a prefab can leave out any of these widgets.
    /// </summary>
    [Serializable]
    public class EnemyCommon
    {
        #region Inner
        [SerializeField]
        private UILabel name;
        [SerializeField]
        private UILabel rank;
        [SerializeField]
        private UILabel profile;
        [SerializeField]
        private UILabel time;
        [SerializeField]
        private LimitTimeCounter timeCounter;

        [SerializeField]
        private IconBaseManager iconManager;
        [SerializeField]
        private UITexture unitIcon;

        [SerializeField]
        private UISprite sucessIcon;
        [SerializeField]
        private UISprite failureIcon;
        [SerializeField]
        private UISprite deteilIcon;
        #endregion

        public void SetInfo(SSvGuildArenaMatchData enemy)
        {
            if (name != null)
                name.text = enemy.name;
            if (rank != null)
                rank.text = string.Format(Localization.Get("PVP_MAIN_LIST_RANK"), enemy.rank);
            // Opponents show their comment as profile text; log rows hide the profile and show the
            // detail icon and time instead.
            if (profile != null) {
                profile.gameObject.SetActive(true);
                profile.text = enemy.comment;
            }

            if (sucessIcon != null)
                sucessIcon.gameObject.SetActive(false);
            if (failureIcon != null)
                failureIcon.gameObject.SetActive(false);
            if (deteilIcon != null)
                deteilIcon.gameObject.SetActive(false);

            if (iconManager != null)
                iconManager.Setup(0, enemy.leader_bid, -1, (byte)enemy.lb, enemy.pc_bid, -1, null, 0, false, enemy.fcb == 1, null, false, true, false, false, enemy.skl_omega != 0, enemy.skl_xomega != 0, enemy.pc_personalize_id == enemy.leader_bid);
        }

        public void SetInfo(SSvArenaLogList log)
        {
            if (name != null)
                name.text = log.name;
            if (rank != null)
                rank.text = string.Format(Localization.Get("PVP_MAIN_LIST_RANK"), log.rank);
            if (profile != null)
                profile.gameObject.SetActive(false);

            if (sucessIcon != null)
                sucessIcon.gameObject.SetActive(false);
            if (failureIcon != null)
                failureIcon.gameObject.SetActive(false);
            if (deteilIcon != null)
                deteilIcon.gameObject.SetActive(true);

            if (iconManager != null)
                iconManager.Setup(0, log.uid, -1, (byte)log.lb, log.pc_bid, -1, null, 0, false, log.fcb == 1, null, false, true, false, false, log.skl_omega != 0, log.skl_xomega != 0, log.pc_personalize_id == log.uid);

            // rslt 1 shows the success icon, 2 the failure icon, and any other value neither.
            if (sucessIcon != null)
                sucessIcon.gameObject.SetActive(log.rslt == 1);
            if (failureIcon != null)
                failureIcon.gameObject.SetActive(log.rslt == 2);

            if (time != null) {
                time.text = log.ts;
                time.gameObject.SetActive(true);
            }
        }
    }
}
