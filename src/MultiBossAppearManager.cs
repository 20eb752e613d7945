/*
 * Plays a one-time boss entrance sequence as a state machine that advances one step per frame in
 * Update. Play clears the skip flag, registers a tap handler that sets it, stores the finish
 * callback and sets CREATE_OBJ. Update then creates the UI and effect, centres the camera, waits
 * for the animation, tears it down, and pauses briefly before calling onFinish. The boss found in
 * CREATE_OBJ is kept in a field, and every later state reads it. A tap during the sequence ends
 * the animation early and shortens the final pause.
 */
using UnityEngine;
using System;

public class MultiBossAppearManager : MonoBehaviour
{

    /// <summary>
    /// States run in declaration order from CREATE_OBJ to FORCUS_FIELD_BOSS and then go back to
    /// NONE. Update does nothing in NONE.
    /// </summary>
    public enum Status
    {
        NONE,
        CREATE_OBJ,
        PLAY,
        WAIT,
        CLEAR_OBJ,
        FORCUS_FIELD_BOSS,
    }

    public Status CurrentStatus
    {
        get { return currentStatus; }
    }

    public System.Action onFinish;

    Status currentStatus = Status.NONE;

    //UI
    MultiBossAppear ui;

    //アニメーション
    FieldMapAppearEffect model;

    //ボス
    FieldMapBoss boss;

    /// <summary>
    /// Any tap sets this to true while SkipClick is registered. Only Play resets it.
    /// </summary>
    bool skip = false;

    /// <summary>
    /// The TimeManager.CurrentTime value at which FORCUS_FIELD_BOSS may finish. It uses the same
    /// units as TimeManager.
    /// </summary>
    long rec_time = 0;

    void Awake()
    {
    }
    //======================================================
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        switch (currentStatus)
        {
            case Status.CREATE_OBJ:
                // Only a boss of base type 1 with status 2 plays the effect; otherwise the
                // sequence ends at once, removing the tap handler and calling onFinish.
                this.boss = FieldMapCharaManager.Inst.BossList.Find(t => t.BossBaseData.type == 1);
                if (this.boss == null || this.boss.BossData.status != 2)
                {
                    FingerGestures.OnTap -= this.SkipClick;
                    currentStatus = Status.NONE;
                    if (this.onFinish != null)
                    {
                        this.onFinish();
                    }
                    return;
                }
                ui = MultiBossAppear.Create();
                model = FieldMapAppearEffect.Create(boss.BossData.model, null);
                // Both textures are made at the pixel size of the UI texture widgets that display
                // them.
                ui.BossTex.mainTexture = model.GetBossTexture(ui.BossTex.width, ui.BossTex.height);
                ui.CrackTex.mainTexture = model.GetCrackTexture(ui.CrackTex.width, ui.CrackTex.height);
                // The boss's own effect is hidden while the entrance plays. CLEAR_OBJ shows it
                // again.
                this.boss.EffectBossActive(false);
                currentStatus = Status.PLAY;
                break;
            case Status.PLAY:
                // The camera moves to the boss once. The state then switches to WAIT, so the
                // camera is not set again on later frames.
                FieldMapManager.Inst.FieldCamera.SetCameraPos(this.boss.transform.position);
                currentStatus = Status.WAIT;
                break;
            case Status.WAIT:
                // Nothing else in WAIT runs until the effect has started and the boss has loaded.
                // A tap made earlier is still held in skip and applies on the first frame both are
                // ready.
                if (!this.model.AnimStart || !this.boss.IsLoadEnd)
                {
                    return;
                }


                // ui.IsAttack and ui.isDelete are checked every frame. The matching effect call
                // repeats on each frame the flag stays true.
                if (ui.IsAttack)
                {
                    model.EffectAttack();
                }
                if (ui.isDelete)
                {
                    model.DeleteBoss();
                }
                if (model.AnimEnd || skip)
                {
                    currentStatus = Status.CLEAR_OBJ;
                    return;
                }
                break;
            case Status.CLEAR_OBJ:

                //アニメーション
                if (model != null)
                {
                    this.model.Destory();
                    this.model = null;
                }
                MultiBossAppear.Clear();
                this.boss.EffectBossActive(true);
                this.boss.PlayAnim(FieldMapBoss.AnimState.LAND_WAIT);
                // Sets the final pause. Without a skip, rec_time is now + 2; with a skip it is now
                // + 1. FORCUS_FIELD_BOSS waits until TimeManager reaches that value.
                var rec_msec = 2L;
                if (skip)
                {
                    rec_msec = 1L;
                }

                rec_time = TimeManager.CurrentTime + rec_msec;

                currentStatus = Status.FORCUS_FIELD_BOSS;
                break;
            //案内ボスにフォーカス
            case Status.FORCUS_FIELD_BOSS:
                // The check is strict, so the sequence finishes on the first frame where the
                // current time equals or passes rec_time.
                if (rec_time > TimeManager.CurrentTime)
                {
                    return;
                }
                if (this.onFinish != null)
                {
                    this.onFinish();
                }
                // The tap handler added in Play is removed here, at the normal end of the
                // sequence.
                FingerGestures.OnTap -= this.SkipClick;
                currentStatus = Status.NONE;
                break;
        }
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// Update does nothing until Play moves the state out of NONE. onFinish may be null, and both
    /// finishing paths check for that before calling it.
    /// </summary>
    public void Play(System.Action onFinish = null)
    {
        skip = false;
        FingerGestures.OnTap += this.SkipClick;
        this.onFinish = onFinish;
        currentStatus = Status.CREATE_OBJ;
    }

    private void SkipClick(Vector2 fingerPos)
    {
        skip = true;
    }

}
