/*
 * Fills one PvP list row from one of three server records (a match opponent, a rival team or a
 * battle-log entry) through matching SetInfo overloads. Each overload copies the opponent's
 * identifiers into fields. It wires the row's click button to the caller's delegate only when the
 * record allows a fight, then calls SetDarkPlate to dim and disable the row otherwise. The nested
 * EnemyCommon then writes labels, icons and status sprites for the same record. With IsRookie set,
 * the match and log overloads hide extra objects, and they replace the row's icon or click
 * behaviour.
 */
using System;
using UnityEngine;

public class PvPContainerView : MonoBehaviour
{
    // リストフマークの画像を差し替えます
    public bool IsRookie;

    [SerializeField] private EnemyCommon commonInfo;

    [SerializeField] private UIEventListener clickBtn;

    [SerializeField] private UIEventListener detailBtn;

    [SerializeField] private UISprite darkPlate;

    [SerializeField]
    public UITexture texRookieIcon;

    [SerializeField]
    public GameObject[] objRookieOff;

    /// <summary>
    /// Callback shape shared by every row button. The last argument is 0 for fight clicks and
    /// carries log.reve only for the log detail button.
    /// </summary>
    public delegate void VoidDelegate(int id, int enemy_type, string name, long log_id, int reve);

    /// <summary>
    /// These fields are read by the click lambdas when the click happens, not when SetInfo runs. A
    /// later SetInfo call on the same row therefore changes what an earlier-wired handler reports.
    /// </summary>
    private int id;
    private int enemy_type;
    private long log_id;
    private string name;

    public void SetInfo(SSvArenaMatchList enemy, VoidDelegate clickAction = null)
    {
        id = enemy.user_id;
        enemy_type = enemy.enemy_type;
        name = enemy.name;
        // Match and rival rows carry no log entry, so 0 is reported as the log id.
        log_id = 0;

        // A result of 1 counts as already fought: no click handler is assigned and SetDarkPlate
        // disables the button. Any other result wires the click.
        bool isAlreadyFighting = true;

        if (enemy.result != 1)
        {
            clickBtn.onClick = (go) =>
                {
                    if (clickAction != null)
                        clickAction(id, enemy_type, name, log_id, 0);
                };
            isAlreadyFighting = false;
        }

        SetDarkPlate(isAlreadyFighting);

        commonInfo.SetInfo(enemy);

        // Rookie rows hide the objRookieOff objects and show a rank icon chosen by enemy_type: 0
        // picks the first file name, any other value the _npc file.
        if(IsRookie)
        {
            RookieHideObjects();

            if(texRookieIcon != null)
            {
                texRookieIcon.gameObject.SetActive(true);
                string path = enemy.enemy_type == 0 ? "title_icon_00.png" : "title_icon_00_npc.png";
                TextureLoader.Set(texRookieIcon, TextureUtil.Path.PVP_RANK_ICON, path);
            }
        }
    }

    public void SetInfo(SSvArenaRivalList rival, VoidDelegate clickAction = null, Action needReload = null)
    {
        // Rivals are keyed by team_id rather than user_id. The enemy_type field is not updated
        // here, and the click passes 0 for it.
        id = rival.team_id;
        name = rival.name;
        log_id = 0;

        bool isAlreadyFighting = true;

        // A remaining time of 0 or less means the rival can be fought; a positive time leaves the
        // row dark.
        if (rival.time <= 0)
        {
            clickBtn.onClick = (go) =>
                {
                    if (clickAction != null)
                        clickAction(id, 0, name, log_id, 0);
                };
            isAlreadyFighting = false;
        }

        SetDarkPlate(isAlreadyFighting);

        // EnemyCommon calls this lambda when the rival's countdown ends, letting the caller
        // reload. A null needReload makes it do nothing.
        commonInfo.SetInfo(rival, () => { if (needReload != null) needReload(); });
    }

    public void SetInfo(SSvArenaLogList log, VoidDelegate clickAction = null, VoidDelegate detailAction = null)
    {
        id = log.user_id;
        name = log.name;
        log_id = log.logid;

        bool isAlreadyFighting = true;

        // Only reve 0 allows a fight from this row. The detail button below is wired for every
        // reve value and forwards it as the last argument.
        if (log.reve == 0)
        {
            clickBtn.onClick = (go) =>
                {
                    if (clickAction != null)
                        clickAction(id, 0, name, log_id, 0);
                };
            isAlreadyFighting = false;
        }

        detailBtn.onClick = (go) =>
            {
                if (detailAction != null)
                    detailAction(id, 0, name, log_id, log.reve);
            };

        SetDarkPlate(isAlreadyFighting);

        commonInfo.SetInfo(log, IsRookie);

        // チュートリアル中の場合
        if (IsRookie)
        {
            RookieHideObjects();

            // Replaces any handler set above, so in rookie mode a click only shows an OK dialog
            // whose button closes the top dialog.
            clickBtn.onClick = (go) =>
            {
                CommonDialog.ShowOKDialog(Localization.Get("PVP_MAIN_TOP_POP_WINDOW_ROOKIE_REVENGE_TITLE"),
                    Localization.Get("PVP_MAIN_TOP_POP_WINDOW_ROOKIE_REVENGE_TXT_MSG"),
                    Localization.Get("PVP_MAIN_TOP_POP_WINDOW_ROOKIE_REVENGE_BTN_OK"),
                    null, (()=> 
                    {
                        CommonDialog.ClosePeekDialog();
                    }));
            };
        }
    }

    /// <summary>
    /// Null entries are skipped. objRookieOff itself must be assigned, since foreach over a null
    /// array throws.
    /// </summary>
    private void RookieHideObjects()
    {
        foreach(var obj in objRookieOff)
        {
            if(obj != null) obj.SetActive(false);
        }
    }

    /// <summary>
    /// isDark true shows the dark plate and turns off the button, its scale effect and its sound
    /// together, so a dimmed row gives no feedback. clickBtn must carry UIButtonScale and
    /// EventSound components; a missing one makes GetComponent return null and the enabled
    /// assignment throw.
    /// </summary>
    private void SetDarkPlate(bool isDark)
    {
        if (darkPlate != null) darkPlate.gameObject.SetActive(isDark);

        if (clickBtn != null)
        {
            clickBtn.enabled = !isDark;
            clickBtn.GetComponent<UIButtonScale>().enabled = !isDark;
            clickBtn.GetComponent<EventSound.EventSound>().enabled = !isDark;
        }
    }

    /// <summary>
    /// Serializable holder of the row's widgets. Every widget except emblemCtrl is null-checked, so
    /// a prefab may leave unused ones empty. emblemCtrl must be set whenever the record carries an
    /// emblem.
    /// </summary>
    [Serializable]
    public class EnemyCommon
    {
        [SerializeField] private UILabel name;
        [SerializeField] private UILabel rank;
        [SerializeField] private UILabel winPoint;
        [SerializeField] private UILabel medal;
        [SerializeField] private UILabel crystal;
        [SerializeField] private UILabel time;
        [SerializeField] private LimitTimeCounter timeCounter;

        [SerializeField] private UISprite winIcon;
        [SerializeField] private UISprite battleIcon;
        [SerializeField] private UISprite sucessIcon;
        [SerializeField] private UISprite failureIcon;
        [SerializeField] private UISprite improperIcon;
        [SerializeField] private UISprite finishedIcon;

        [SerializeField] private IconBaseManager iconManager;
        [SerializeField] private UITexture unitIcon;
        [SerializeField] private Emblem.Controller emblemCtrl;

        // リーダー用
        public void SetInfo(SSvArenaMatchList enemy)
        {
            if (name != null) name.text = enemy.name;

            if (rank != null) rank.text = string.Format(Localization.Get("PVP_MAIN_LIST_RANK"), enemy.rank);
            if (winPoint != null) winPoint.text = string.Format("{0}", enemy.win_pt);
            if (medal != null) medal.text = string.Format(Localization.Get("PVP_MAIN_LIST_PLUS"), enemy.pt);

            // skl_omega and skl_xomega become flags for any non-zero value. The final argument is
            // true when pc_personalize_id equals leader_bid.
            if (iconManager != null)
                iconManager.Setup(0, enemy.leader_bid, -1, (byte)enemy.lb, enemy.pc_bid, -1, null, 0, false, (enemy.fcb == 1),
                    null, false, true, false, false, (enemy.skl_omega != 0), (enemy.skl_xomega != 0), enemy.pc_personalize_id == enemy.leader_bid);

            // Only the first emblem is shown; a null or empty array leaves emblemCtrl untouched.
            if (enemy.emblem != null && 0 < enemy.emblem.Length)
            {
                emblemCtrl.Setup(enemy.emblem[0].img, enemy.emblem[0].e_name);
            }


            // A result of 1 shows the win sprite, anything else the battle sprite; the row uses
            // the same test to decide whether its button is live.
            if (enemy.result == 1)
            {
                if (winIcon != null) winIcon.gameObject.SetActive(true);
                if (battleIcon != null) battleIcon.gameObject.SetActive(false);
            }
            else
            {
                if (winIcon != null) winIcon.gameObject.SetActive(false);
                if (battleIcon != null) battleIcon.gameObject.SetActive(true);
            }
        }

        // ライバル用
        public void SetInfo(SSvArenaRivalList rival, Action funcEndCoolTime)
        {
            // A null rival leaves every widget as it was.
            if (rival == null) return;

            if (name != null) name.text = rival.name;
            if (medal != null) medal.text = string.Format(Localization.Get("PVP_MAIN_LIST_PLUS"), rival.pt);
            if (crystal != null) crystal.text = string.Format(Localization.Get("PVP_MAIN_LIST_PLUS"), rival.fr);
            if (rank != null) rank.text = string.Format(Localization.Get("PVP_MAIN_LIST_RANK"), rival.rank);

            if (unitIcon != null) // AbilityCustomized対応
            {
                // A positive img loads a support icon first. The callback checks mainTexture after
                // that load and falls back to the leader unit icon when none arrived, so a missing
                // support image still leaves an icon.
                if (rival.img > 0)
                {
                    TextureLoader.SetID(unitIcon, TextureUtil.Path.SUPPORT_ICON, rival.img, delegate
                    {
                        if (unitIcon.mainTexture == null)
                            TextureLoader.SetID(unitIcon, TextureUtil.Path.UNIT_ICON, rival.leader_bid);
                    });
                }
                else
                {
                    TextureLoader.SetID(unitIcon, TextureUtil.Path.UNIT_ICON, rival.leader_bid);
                }
            }

            // Time 0 or less means a fight is available, so only the battle sprite shows and the
            // countdown label is hidden.
            if (rival.time <= 0)
            {
                if (winIcon != null) winIcon.gameObject.SetActive(false);
                if (battleIcon != null) battleIcon.gameObject.SetActive(true);
                if (finishedIcon != null) finishedIcon.gameObject.SetActive(false);
                if (time != null) time.gameObject.SetActive(false);
            }
            else
            {
                // With time left, result 1 shows the win and finished sprites and a countdown, and
                // result 0 or 2 shows the battle sprite. Any other result leaves the sprites as
                // they were.
                if (rival.result == 1)
                {
                    if (winIcon != null) winIcon.gameObject.SetActive(true);
                    if (battleIcon != null) battleIcon.gameObject.SetActive(false);
                    if (finishedIcon != null) finishedIcon.gameObject.SetActive(true);

                    if (timeCounter != null)
                    {
                        timeCounter.SetTimeDisplayFormat(Localization.Get("PVP_MAIN_LIST_RIVAL_FORMAT_MORE_THAN_A_DAY"), Localization.Get("PVP_MAIN_LIST_RIVAL_FORMAT_MORE_THAN_AN_HOUR"), Localization.Get("PVP_MAIN_LIST_RIVAL_FORMAT_LESS_THAN_AN_HOUR"));
                        timeCounter.SetTimeFormatter(string.Empty, "00", "00", "00");
                        // rival.time is multiplied by 1000 before it is passed, e.g. 90 becomes
                        // 90000. When the counter reaches its end it calls funcEndCoolTime, which
                        // the row routes to needReload.
                        timeCounter.SetTimeByDeadend(rival.time * 1000, () =>
                        {
                            if (funcEndCoolTime != null) funcEndCoolTime();
                        });
                    }

                    if (time != null) time.gameObject.SetActive(true);
                }
                else if (rival.result == 0 || rival.result == 2)
                {
                    if (winIcon != null) winIcon.gameObject.SetActive(false);
                    if (battleIcon != null) battleIcon.gameObject.SetActive(true);
                    if (finishedIcon != null) finishedIcon.gameObject.SetActive(false);
                    if (time != null) time.gameObject.SetActive(false);
                }
            }
        }

        // 履歴用
        public void SetInfo(SSvArenaLogList log, bool rookie)
        {
            if (name != null) name.text = log.name;

            if (rank != null) rank.text = string.Format(Localization.Get("PVP_MAIN_LIST_RANK"), log.rank);
            if (winPoint != null) winPoint.text = string.Format("{0}", log.win_pt);
            if (medal != null)
            {
                // A bonus of 1 tints the medal count blue (0,128,255); any other value gives a
                // dark grey.
                medal.color = log.bonus == 1 ? new Color32(0, 128, 255, 255) : new Color32(49, 49, 49, 255);
                medal.text = string.Format(Localization.Get("PVP_MAIN_LIST_PLUS"), log.medal);
            }

            // Unlike the match overload, uid is passed where leader_bid was, and it is compared
            // with pc_personalize_id for the final flag.
            if (iconManager != null)
                iconManager.Setup(0, log.uid, -1, (byte)log.lb, log.pc_bid, -1, null, 0, false, (log.fcb == 1),
                    null, false, true, false, false, (log.skl_omega != 0), (log.skl_xomega != 0), log.pc_personalize_id == log.uid);

            if (log.emblem != null && 0 < log.emblem.Length)
            {
                emblemCtrl.Setup(log.emblem[0].img, log.emblem[0].e_name);
            }

            // Rookie mode shows the improper sprite whatever reve holds.
            if (rookie)
            {
                if (battleIcon != null) battleIcon.gameObject.SetActive(false);
                if (improperIcon != null) improperIcon.gameObject.SetActive(true);
                if (finishedIcon != null) finishedIcon.gameObject.SetActive(false);
            }
            else
            {
                // Outside rookie mode, reve 0 shows battle, -1 shows improper, and any other value
                // shows finished.
                if (log.reve == 0)
                {
                    if (battleIcon != null) battleIcon.gameObject.SetActive(true);
                    if (improperIcon != null) improperIcon.gameObject.SetActive(false);
                    if (finishedIcon != null) finishedIcon.gameObject.SetActive(false);
                }
                else if (log.reve == -1)
                {
                    if (battleIcon != null) battleIcon.gameObject.SetActive(false);
                    if (improperIcon != null) improperIcon.gameObject.SetActive(true);
                    if (finishedIcon != null) finishedIcon.gameObject.SetActive(false);
                }
                else
                {
                    if (battleIcon != null) battleIcon.gameObject.SetActive(false);
                    if (improperIcon != null) improperIcon.gameObject.SetActive(false);
                    if (finishedIcon != null) finishedIcon.gameObject.SetActive(true);
                }
            }

            // rslt 1 and 2 each show one sprite; any other value hides both.
            if (sucessIcon != null) sucessIcon.gameObject.SetActive(log.rslt == 1);
            if (failureIcon != null) failureIcon.gameObject.SetActive(log.rslt == 2);

            // ts is shown as given, with no formatting.
            if (time != null) { time.text = log.ts; time.gameObject.SetActive(true); }
        }
    }
}
