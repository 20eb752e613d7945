/*
 * Drives the unit-appearance part of a gacha result in stages, each stored as the function of
 * m_proc and polled by Update every frame. PlayAnim plays two robot animations, and
 * WaitRobotAnimEnd then shows the main texture and hides the additive one. StartPilotAnim plays
 * the pilot and rarity animations unless skipping, then waits in WaitPilotAnimEnd, which may show
 * a unit quest unlock notice before OnGachaNext runs the stored finish callback and shows the next
 * button. Callers set the unit id, skip, next-button and new flags beforehand. ClearRobot stops
 * and blanks everything.
 */
using UnityEngine;

public class GashaRobotAdditiveAnimController : MonoBehaviour
{
    public UITexture m_tex_robo;
    public UITexture m_tex_robo_add;
    public Animation m_anim_robo;
    public Animation m_anim_robo_add;
    public UITexture m_tex_pilot;
    public Animation m_anim_pilot;
    public Animation m_anim_get;
    public Animation m_anim_click_next;
    public GameObject m_next_coli;

    public UISprite m_spr_pilot_chip_skin_new_mark;

    /// <summary>
    /// Set by StopAnim and SetSkip and reset by PlayAnim; while true, StartPilotAnim plays nothing
    /// and OnGachaNext does not show the next button.
    /// </summary>
    private bool m_isSkipping = false;
    /// <summary>
    /// Only when this is true (and not skipping) does OnGachaNext show the next button.
    /// </summary>
    private bool m_isShowBtnNext = false;

    /// <summary>
    /// Write-only; the value is read in WaitPilotAnimEnd to decide whether an unlock notice may
    /// appear.
    /// </summary>
    public bool IsNew
    {
        set
        {
            this.m_is_new = value;
        }
    }

    /// <summary>
    /// Defaults to true, so the unlock check runs unless a caller sets IsNew to false.
    /// </summary>
    private bool m_is_new = true;

    #region Procedure

    // 前処理開始.
    protected void Start()
    {

    }


    // 前処理.
    protected void Awake()
    {
        // Hidden at start so the new mark appears only after ActivePilotChipSkinNewMark(true).
        this.ActivePilotChipSkinNewMark(false);
    }

    // 更新処理.
    protected void Update()
    {
        this.m_proc.Execute();
    }

    // 廃棄処理.
    protected void OnDestroy()
    {
        this.m_proc.Func = null;
    }

    // 内部描画.
    private void OnGUI()
    {

    }

    #endregion

    /// <summary>
    /// Stays -1 until SetUnitID; WaitPilotAnimEnd uses it to look up unit quest data and to pass to
    /// the unlock notice.
    /// </summary>
    private int m_bid = -1;

    #region Publicメソッド

    /// <summary>
    /// ユニットのBID登録.
    /// </summary>
	public void SetUnitID(int unit_bid)
    {
        this.m_bid = unit_bid;
    }

    /// <summary>
    /// 演出の開始.
    /// </summary>
    public void PlayAnim()
    {
        this.m_isSkipping = false;
        this.m_anim_robo.Play("gasha_unit_appear_normal");
        this.m_anim_robo_add.Play("gasha_unit_appear_add");
        // Update now polls until both robot animations stop.
        this.m_proc.Func = this.WaitRobotAnimEnd;
    }

    /// <summary>
    /// 演出の即時停止.
    /// </summary>
    public void StopAnim()
    {
        // Only sets the flag; any animation already playing keeps running.
        this.m_isSkipping = true;
    }

    /// <summary>
    /// オブジェクトを停止させて一時的に使えなくする.
    /// </summary>
    public void ClearRobot()
    {
        this.m_anim_robo.Stop();
        this.m_anim_robo_add.Stop();
        // Each texture is replaced with a new empty Texture so the previous unit's images no
        // longer show.
        this.m_tex_robo.mainTexture = new Texture();
        this.m_tex_robo_add.mainTexture = new Texture();
        this.m_tex_pilot.mainTexture = new Texture();
        this.ActivePilotChipSkinNewMark(false);
        this.m_anim_pilot.gameObject.SetActive(false);
        this.m_anim_get.gameObject.SetActive(false);
        this.m_anim_click_next.gameObject.SetActive(false);
        this.m_next_coli.SetActive(false);
        // Dropping the stage means no pending wait finishes and no finish callback runs.
        this.m_proc.Func = null;
    }

    /// <summary>
    /// スキップ値をセットする.
    /// </summary>
    /// <param name="is_skip">スキップか.</param>
    public void SetSkip(bool is_skip)
    {
        this.m_isSkipping = is_skip;
    }

    /// <summary>
    /// 次へボタン表示フラグをセットする.
    /// </summary>
    public void SetShowBtnNext(bool is_show_btn)
    {
        this.m_isShowBtnNext = is_show_btn;
    }

    /// <summary>
    /// パイロットチップスキン新規取得マークのアクティブステートを変更する.
    /// </summary>
    public void ActivePilotChipSkinNewMark(bool active)
    {
        // The new-mark sprite is optional; without it this does nothing.
        if (this.m_spr_pilot_chip_skin_new_mark != null)
        {
            this.m_spr_pilot_chip_skin_new_mark.gameObject.SetActive(active);
        }
    }

    #endregion

    #region local

    /// <summary>
    /// ユニット演出終了待ち.
    /// </summary>
    public void WaitRobotAnimEnd()
    {
        // Both animations must have stopped before the stage ends.
        if (!this.m_anim_robo.isPlaying && !this.m_anim_robo_add.isPlaying)
        {
            this.m_tex_robo.gameObject.SetActive(true);
            this.m_tex_robo_add.gameObject.SetActive(false);
            this.m_proc.Func = null;
        }
    }

    /// <summary>
    /// ユニット演出終了.
    /// </summary>
    public void StartPilotAnim(System.Action on_finish = null)
    {
        // When skipping, the pilot and rarity objects are neither activated nor played, but the
        // wait stage is still installed below.
        if (!this.m_isSkipping)
        {
            this.m_anim_pilot.gameObject.SetActive(true);
            this.m_anim_pilot.Play("gacha_pilot");
            this.m_anim_get.gameObject.SetActive(true);
            this.m_anim_get.Play("gacha_rarity");
        }

        // Stored callback is run later by ExecFinish; passing null replaces any earlier one.
        this.m_on_finish = on_finish;
        this.m_proc.Func = this.WaitPilotAnimEnd;
    }

    /// <summary>
    /// 案内演出待ち.
    /// </summary>
    public void WaitPilotAnimEnd()
    {
        if (!this.m_anim_pilot.isPlaying && !this.m_anim_get.isPlaying)
        {
            // ユニット解放通知
            bool is_show_unlock_notice = true;
            // Notice needs quest data for this unit; none, or a first entry whose open_lv is not
            // 0, suppresses it.
            SSvQuestUnitBaseData[] quest_ary = DataContext.GetUnitQuestBasedata(this.m_bid, true);
            if (quest_ary.Length == 0)
            {
                is_show_unlock_notice = false;
            }
            else if (quest_ary[0].open_lv != 0)
            {
                is_show_unlock_notice = false;
            }

            if (this.m_is_new)
            {
                if (is_show_unlock_notice)
                {
                    // Returning keeps the stage installed, so this check repeats each frame until
                    // the current notice is gone and then shows this unit's notice.
                    if (UnlockNotice.Instance != null)
                    {
                        // 現在表示中なら何もしない.
                        return;
                    }

                    // OnGachaNext is handed to the notice as its callback instead of being called
                    // here.
                    UnlockNotice.ShowUnitQuestUnlock(
                        Localization.Get("NOTICE_UNLOCK_UNIT_QUEST_TITLE"),
                        Localization.Get("NOTICE_UNLOCK_UNIT_QUEST_MESSAGE"),
                        this.m_bid,
                        quest_ary[0].drama_id,
                        this.OnGachaNext
                    );
                }
                else
                {
                    this.OnGachaNext();
                }
            }
            else
            {
                this.OnGachaNext();
            }

            // Reached on every path except the early return, so the stage ends once the notice or
            // next step has been dispatched.
            this.m_proc.Func = null;
        }
    }

    /// <summary>
    /// 次へ.
    /// </summary>
    private void OnGachaNext()
    {
        // The finish callback runs before the next button is shown.
        this.ExecFinish();

        if (!this.m_isSkipping && this.m_isShowBtnNext)
        {
            this.m_anim_click_next.gameObject.SetActive(true);
            this.m_next_coli.SetActive(true);
            this.m_anim_click_next.Play("gacha_next");
        }
    }

    /// <summary>
    /// 終了.
    /// </summary>
    private void ExecFinish()
    {
        if (this.m_on_finish != null)
        {
            m_on_finish();
        }
        // Cleared so each stored callback runs at most once.
        m_on_finish = null;
    }

    #endregion

    /// <summary>
    /// Set by StartPilotAnim and consumed by ExecFinish.
    /// </summary>
    private System.Action m_on_finish = null;

    #region メンバ

    // 内部情報.
    private Procedure m_proc = new Procedure();

    #endregion

}
