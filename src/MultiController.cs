/*
 * Drives the multiplayer field-map screen. Setup instantiates the field manager, wires the view's
 * buttons to handlers, seeds the displayed points, and starts the periodic sync and the
 * action-point countdown. The field manager is given CallSynchronizeRegularly, which restarts the
 * point count-up run from Update and refreshes the boss icons from the datamodel. Button handlers
 * check the field manager's locks, then either move the camera and select the target once it
 * settles, or open dialogs whose close callbacks set CurrentStatus back to NONE. Awake publishes
 * the singleton, and OnDestroy tears down the field manager and the option window group.
 */
#define RECORD_ACTION_LOG

using FieldCapData;
using Heaven;
using Battle.Sound;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class MultiController : MonoBehaviour
{
    public const string FieldMapPrefabPath = "Assets/Design/FieldMap/Map/Prefab/field_manager.prefab";


    /// <summary>
    /// Per-frame point count-up set by UpdatePoint. Update runs it until it clears itself once both
    /// displays reach the datamodel values.
    /// </summary>
    private System.Action PointCountAction;

    //シングルトン
    private static MultiController inst;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null outside this component's lifetime.
    /// </summary>
    public static MultiController Inst {
        get { return inst; }
    }

    // フィールド管理ダミー
    private FieldMapManager fieldManager;

    public MultiView View { get { return view; }}
    private MultiView view;

    public long currentUserPoint { get; private set; }

    public long currentMapPoint { get; private set; }

    MultiDatamodel datamodel;
    private long startTime;
    private long endTime;

    /// <summary>
    /// Pool of overlap icons. UpdateOverlapIcon only adds to it and hides unused entries instead of
    /// destroying them.
    /// </summary>
    private List<MultiCaptainOverlapIcon> overlapIconBuffer = new List<MultiCaptainOverlapIcon> ();

    #region MonoBehaviour
    /** 
     * 初期化.
     */
    void Awake() {
        inst = this;
    }

    /** 
    * Use this for initialization.
    */
    void Start(){
    }

    // Update is called once per frame
    void Update () {
        if (this.PointCountAction != null)
        {
            this.PointCountAction();
        }
    }

    /**
    *  破棄処理
    */
    void OnDestroy(){
        // フィールド管理ダミー破棄
        if (fieldManager != null && !ReferenceEquals(fieldManager.gameObject, null)) {
            // The manager was instantiated by Setup, so it is destroyed together with this
            // controller.
            Destroy(fieldManager.gameObject);
            fieldManager = null;
        }

        UIManager.ClearGroup("multi_option_win");
        inst = null;
    }

    #endregion

    /// <summary>
    /// view and datamodel are stored first because OptionSetting, the button handlers and the sync
    /// below all read them.
    /// </summary>
    public void Setup(  MultiView view, MultiDatamodel datamodel, System.Action _FirstLoadEndAction     )
    {
        this.view = view;
        this.datamodel = datamodel;

        // フィールド生成
        GameObject objectFieldManager = Instantiate(ResourceLoader.Load(FieldMapPrefabPath)) as GameObject;
        if (objectFieldManager != null)
        {
            fieldManager = objectFieldManager.GetComponent<FieldMapManager>();
            // The map is sized before the minimap setup, which reads fieldManager.MapSizeX,
            // MapSizeY and FieldCamera.
            fieldManager.SetupFieldMap(datamodel.MapSizeX, datamodel.MapSizeY);
            view.MiniMap.Setup(fieldManager.MapSizeX, fieldManager.MapSizeY, fieldManager.FieldCamera, datamodel.FacilityData);
            fieldManager.Init(datamodel, view.CloseMenu, _FirstLoadEndAction);
            // Hands the point and boss-icon refresh to the field manager so it can trigger it on
            // its own schedule.
            fieldManager.CallSynchronizeRegularly = this.CallSynchronizeRegularly;
        }

        // 設定
        OptionSetting();

        // ボタンイベント登録
        view.MyPageBtn.onClick = this.OnClickMyPage;
        view.HelpBtn.onClick = this.OnClickHelp;
        view.selectCaptain.onClick = this.OnClickSelectCaptain;

        // 表示値を初期化
        currentUserPoint = datamodel.UserPoint;
        // Seeding both values from the datamodel makes the first UpdatePoint see a difference of
        // 0, so that count-up ends on its first frame without animating.
        currentMapPoint = datamodel.MapPoint;

        // A positive icon id shows the player's icon and makes clicking it act like the
        // select-captain button; its event sound is turned off.
        if (datamodel.UserIcon > 0 )
        {
            view.PlayerIconRoot.SetActive(true);
            var iconBase = view.PlayerIconRoot.GetComponentInChildren<IconBaseMixedUnit>(true);
            if (iconBase != null)
            {
                iconBase.Init(datamodel.UserIcon, -1);
                var uiEvent = iconBase.GetComponentInChildren<UIEventListener>();
                if (uiEvent != null )
                {
                    uiEvent.onClick = this.OnClickSelectCaptain;
                    var collider = uiEvent.GetComponent<BoxCollider>();
                    if( collider != null )
                    {
                        collider.enabled = true;
                    }
                }
                
                var se = iconBase.GetComponentInChildren<EventSound.EventSound>();
                if (se != null)
                {
                    se.enabled = false;
                }
            }
        }


        view.UserPoint = currentUserPoint.ToString();
        view.MapPoint = currentMapPoint.ToString();

        if (view.RoomInfoBtn != null)
        {
            view.RoomInfoBtn.onClick = this.RoomInfoBtnEvent;
        }

        if (view.RewardCheckBtn != null)
        {
            view.RewardCheckBtn.onClick = this.RewardCheckBtnEvent;
        }

        if (view.CharaListBtn != null)
        {
            view.CharaListBtn.onClick = this.CharaListBtnEvent;
        }

        if (view.Option != null)
        {
            view.Option.onClick = this.OptionBtnEvent;
        }

        // All boss icons start hidden; the sync below shows only the ones that have data.
        foreach (MultiView.BossStatusIcon icon in view.BossIcon)
        {
            icon.Hide(this);
        }

        foreach (MultiView.MiddleBossStatusIcon icon in view.MiddleBossIcon)
        {
            icon.Hide(this);
        }

        // 定期更新
        CallSynchronizeRegularly();

        StartTimeCount();
    }

    public void StartTimeCount()
    {
        // Stopping first keeps only one countdown running. StopCoroutine with a string only stops
        // coroutines started with the same string, so both calls must use the name form.
        StopCoroutine("UpdateManaPointTime");
        StartCoroutine("UpdateManaPointTime");
    }


    /**
     * 重なっているキャラの数表示
     */
    public void UpdateOverlapIcon()
    {
        var infos = FieldMapManager.Inst.GetOverlapInfo();

        // The pool grows to the number of overlapping chips but never shrinks. With 3 chips and 5
        // pooled icons nothing is added; with 7 chips, 2 are added.
        var diff = Mathf.Max(infos.Count - this.overlapIconBuffer.Count, 0);
        for (var i = 0; i < diff; i++)
        {
            var create = MultiCaptainOverlapIcon.Create(Vector3.zero, this.view.OverlapTrans);
            create.gameObject.SetActive(false);
            this.overlapIconBuffer.Add(create);
        }
        var chipList = new List<UnityEngine.Vector2> (infos.Keys);

        for (var i=0; i<this.overlapIconBuffer.Count; i++)
        {
            // Every icon is hidden first, and icons past the chip count stay hidden.
            this.overlapIconBuffer[i].gameObject.SetActive(false);

            if (i >= chipList.Count) continue;

            // A set, so several captains of one type on a chip count as one type, while the count
            // passed to SetInfo is still the number of captains.
            var typeSet = new HashSet<FieldCapData.CaptainType>();
            for (var j=0; j<infos[chipList[i]].Count; j++)
            {
                typeSet.Add(infos[chipList[i]][j].capType);
            }
            var pos = FieldMapChip.ChipPosToWorldPos(chipList[i].x, chipList[i].y);
            this.overlapIconBuffer[i].SetInfo(pos, infos[chipList[i]].Count, typeSet);
        }
    }

    /**
     * マイページに戻るボタン
     */
    private void OnClickMyPage( GameObject btnObj )
    {
        // While controls are locked, leaving is allowed only from the MENU state with
        // ConnectManager done; otherwise the click is ignored.
        if(FieldMapManager.Inst != null && FieldMapManager.Inst.ControlLock())
        {
            if(FieldMapManager.Inst.CurrentStatus == FieldMapManager.Status.MENU &&
                ConnectManager.IsDone)
            {
                FieldMapManager.Inst.SetBackMypage();

                SceneManager.ReturnToScene(SceneManager.SceneList.MyPage
                                            , SceneManager.Type.Object
                                            , true
                                            , 0.3f
                                            , true
                                            , true
                                            , false
                                            , true
                );
            }
            
            return;
        }
        
        // ダイアログから
        if(ConnectManager.IsDone)
        {
            // With controls free, the only condition for leaving is that ConnectManager reports
            // done.
            SceneManager.ReturnToScene(SceneManager.SceneList.MyPage
                                        , SceneManager.Type.Object
                                        , true
                                        , 0.3f
                                        , true
                                        , true
                                        , false
                                        , true
            );
        }
    }

    /**
     * ヘルプボタンのクリックイベント
     */
    private void OnClickHelp( GameObject btnObj )
    {
        if (FieldMapManager.Inst != null) {
            if (FieldMapManager.Inst.ControlLock()) return;
            if (FieldMapManager.Inst.MenuLock()) return;
            // Setting MENU makes later clicks hit the menu lock; the help window's close callback
            // resets the status to NONE.
            FieldMapManager.Inst.CurrentStatus = FieldMapManager.Status.MENU;
        }
        SeManager.PlaySE(SECommonDef.BUTTON_OK, false );
        HelpWindow.OpenHelpWindow_HelpType(HelpWindow.HelpType.MULTI_MAP, () => { FieldMapManager.Inst.CurrentStatus = FieldMapManager.Status.NONE; });
    }
    
    private void OnClickSelectCaptain(GameObject btnObj)
    {
        if (FieldMapManager.Inst == null) { return; }

        // 演出中だったらスキップ
        if (FieldMapManager.Inst.ControlLockConnectSafe()) { return; }

        FieldMapCaptain player = FieldMapCharaManager.Inst.PlayerChara;

        if (null == player)
        {
            return;
        }

        // The camera is sent to the player first, and the selection waits for the camera's
        // finished callback.
        FieldMapManager.Inst.FieldCamera.MoveToTargetPosition(player.CurrentPos, 1.0f);

        System.Action moveFinish = () => 
        {
            // If the camera still reports moving beyond 0.1, the callback returns and stays
            // installed. Once the camera has settled, the player's chip is selected and the
            // callback is cleared so it runs only once.
            if (FieldMapManager.Inst.FieldCamera.IsMovingDistance(0.1f))
            {
                return;
            }

            FieldMapManager.Inst.OnUISelectPlayer((int)player.CurrentChipPos.x, (int)player.CurrentChipPos.y);
            FieldMapManager.Inst.FieldCamera.onFinished = null;
        };

        FieldMapManager.Inst.FieldCamera.onFinished = moveFinish;
    }

    /**
     * おもな敵ボタンのクリックイベント
     */
    private void OnClickBigBoss(GameObject btnObj)
    {
        if (FieldMapManager.Inst == null) { return; }

        if (FieldMapManager.Inst.ControlLock()) { return; }

        // Looks for the field boss whose id matches the big boss shown in the GUI, stopping at the
        // first match.
        var bossData = datamodel.GetGuiActiveBigBossData();

        foreach (var boss in FieldMapCharaManager.Inst.BossList)
        {
            if (bossData.id == boss.BossData.id)
            {
                FieldMapManager.Inst.FieldCamera.MoveToTargetPosition(boss.transform.position, 1.0f);

                System.Action moveFinish = () => 
                {
                    if (FieldMapManager.Inst.FieldCamera.IsMovingDistance(0.1f))
                    {
                        return;
                    }

                    FieldMapManager.Inst.OnSelectField(boss.BossData.x, boss.BossData.y);
                    FieldMapManager.Inst.FieldCamera.onFinished = null;
                };

                FieldMapManager.Inst.FieldCamera.onFinished = moveFinish;

                break;
            }
        }
    }

    /**
    * 中ボス戦ボタンのクリックイベント
    */
    private void OnClickMiddleBoss(GameObject btnObj)
    {
        if (FieldMapManager.Inst == null) { return; }

        if (FieldMapManager.Inst.ControlLock()) { return; }

        foreach (MultiView.MiddleBossStatusIcon icon in view.MiddleBossIcon)
        {
            // Finds the icon that was clicked, then the field boss with that icon's id; both loops
            // stop at the first match.
            if (icon.EqualClickObj(btnObj))
            {
                foreach (var boss in FieldMapCharaManager.Inst.BossList)
                {
                    if (icon.EqualId(boss.BossData.id))
                    {
                        FieldMapManager.Inst.FieldCamera.MoveToTargetPosition(boss.transform.position, 1.0f);

                        System.Action moveFinish = () => 
                        {
                            if (FieldMapManager.Inst.FieldCamera.IsMovingDistance(0.1f))
                            {
                                return;
                            }

                            FieldMapManager.Inst.OnSelectField(boss.BossData.x, boss.BossData.y);
                            FieldMapManager.Inst.FieldCamera.onFinished = null;
                        };

                        FieldMapManager.Inst.FieldCamera.onFinished = moveFinish;

                        break;
                    }
                }
                break;
            }
        }
    }

    /**
    * チーム編成ボタンのクリックイベント
    */
    private void TeamFormationBtnEvent(GameObject btnObj)
    {
    }

    /**
    * ルーム情報ボタンのクリックイベント
    */
    private void RoomInfoBtnEvent(GameObject btnObj)
    {
        View.OpenDialog();
        SeManager.PlaySE(SECommonDef.BUTTON_TAP, false);

        // The option window reports back whether escape was chosen and the escape count that is
        // inserted into the warning message.
        MultiRoomOptionWin.Show(datamodel, EscapeWarning);
    }

    /**
    * 脱出警告
    */
    private void EscapeWarning(bool escape, int escape_num)
    {
        // Every path that stays on this scene sets CurrentStatus back to NONE.
        if (!escape) { FieldMapManager.Inst.CurrentStatus = FieldMapManager.Status.NONE; return; }

        ToolLog.SetLogAction(HeavenLogDefinition.HeavenLogActions.EV_2_9);

        MultiRoomOptionWin.MultiRoomOptionConnect connecter = new MultiRoomOptionWin.MultiRoomOptionConnect();
        MultiDefaultDialogWin.ShowOKCancel(Localization.Get("MULTI_MAP_ESCAPE_TITLE"),
                                           string.Format(Localization.Get("MULTI_MAP_ESCAPE_MESSAGE"), escape_num.ToString()),
                                           Localization.Get("MULTI_MAP_ESCAPE_CANCEL_BUTTON"),
                                           Localization.Get("MULTI_MAP_ESCAPE_BUTTON"),
                                           true,
                                           (escape_result) =>
                                           {
                                                // The escape request is sent only when the dialog
                                                // result is false; true keeps the player on the map.
                                                if (!escape_result)
                                                {
                                                    connecter.Escape(
                                                   (success, respose) =>
                                                   {
                                                        if (success)
                                                        {
                                                            // A successful escape returns to the lobby; a failed
                                                            // one leaves the player on the map.
                                                            SceneManager.ReturnToScene(SceneManager.SceneList.MultiLobby
                                                                , SceneManager.Type.Object
                                                                , true
                                                                , 0.3f
                                                                , true
                                                                , true
                                                                , false
                                                                , true
                                                            );
                                                        }
                                                        else
                                                        {
                                                            FieldMapManager.Inst.CurrentStatus = FieldMapManager.Status.NONE;
                                                        }
                                                   });
                                                }
                                                else
                                                {
                                                    FieldMapManager.Inst.CurrentStatus = FieldMapManager.Status.NONE;
                                                }
                                           }
                                           , null
                                            , () =>
                                            {
                                                SeManager.PlaySE(SEBattleDef.RESULT_LOSE, false);
                                            });
    }

    /**
    * 報酬チェックボタンのクリックイベント
    */
    private void RewardCheckBtnEvent(GameObject btnObj)
    {
        View.OpenDialog();
        SeManager.PlaySE(SECommonDef.BUTTON_TAP, false);

        MultiRewardCheckWin.Open(() => { FieldMapManager.Inst.CurrentStatus = FieldMapManager.Status.NONE;});
    }

    /**
    * キャラ一覧ボタンのクリックイベント
    */
    private void CharaListBtnEvent(GameObject btnObj)
    {
        View.OpenDialog();
        SeManager.PlaySE(SECommonDef.BUTTON_TAP, false);

        MultiCharaListWin.Open(() => { FieldMapManager.Inst.CurrentStatus = FieldMapManager.Status.NONE; });
    }


    /**
    * オプションボタンのクリックイベント
    */
    private void OptionBtnEvent(GameObject btnObj)
    {
        View.OpenDialog();
        SeManager.PlaySE(SECommonDef.BUTTON_TAP, false );

        MultiOptionWin.Open(OptionSettingDialogEnd );
    }
    /**
    * 設定
    */
    private void OptionSetting()
    {
        // Each target is null-checked, so the settings can be applied during Setup and again when
        // the option dialog closes, whichever managers exist at that time.
        if (view != null) {
            view.MiniMap.gameObject.SetActive(MultiOptionContex.EnableMiniMap);
        }

        if (fieldManager != null) {
            fieldManager.DispGrid(MultiOptionContex.EnabelGrid);
        }

        if (FieldMapCharaManager.Inst != null)
            FieldMapCharaManager.Inst.DispCaptainName(MultiOptionContex.EnabelCaptainLabel);

        if( FieldMapManager.Inst != null )
            FieldMapManager.Inst.IsDispOtherInfoBossAttack = MultiOptionContex.EnabelOtherInfo;
    }
    /**
    * 設定ダイアログ終了時呼び出し
    */
    private void OptionSettingDialogEnd()
    {
        FieldMapManager.Inst.CurrentStatus = FieldMapManager.Status.NONE;
        OptionSetting();
    }

    /**
    * 行動力ゲージの制御
    */
    private IEnumerator UpdateManaPointTime()
    {
        startTime = datamodel.StartTime;
        endTime = datamodel.MpTimeMax;

        if (startTime != endTime)
        {
            // 横幅が1秒間に動く量
            float increase = (datamodel.max_mp - datamodel.mp) * 1000 / datamodel.mp_time_max * 0.001f;
            // increaseBar expresses the per-second increase as a fraction of max_mp, because the
            // bar runs from 0 to 1.
            float increaseBar = increase / datamodel.max_mp;

            // 行動力の初期値をセット
            float startBarValue = (float)datamodel.mp / (float)datamodel.max_mp;
            // The bar starts at the current ratio (30 of 60 MP gives 0.5) and then grows by
            // lapseTime * increaseBar.
            view.MovePointBar = startBarValue;

            // Refreshes once a second until endTime, then shows the full state. If the start and
            // end times are equal, it goes straight to the full state.
            while (TimeManager.CurrentTime < endTime)
            {
                // 開始から経過した時間
                long lapseTime = TimeManager.CurrentTime - startTime;

                // 現在のマナ
                int current_mp = datamodel.CurrentMp;
                
                // マナ表示
                view.MovePoint = string.Format("{0}/{1}", current_mp, datamodel.max_mp);
                view.MovePointBar = startBarValue + (lapseTime * increaseBar);

                // 残り時間を算出し表示
                long remainTime = endTime - TimeManager.CurrentTime;
                view.WaitTime.text = TimeUtil.Time2String(remainTime, TimeUtil.TIME_TYPE.MMSS);

                yield return new WaitForSeconds(1.0f);
            }

            ManaPointFull();
        }
        else
        {
            ManaPointFull();
        }
    }

    private void ManaPointFull()
    {
        int maxValue = datamodel.CurrentMp;
        view.MovePointBar = 1;
        // MP above the maximum is wrapped in an NGUI yellow color tag, so 65 of 60 shows as
        // "[ffff00]65[-]/60".
        view.MovePoint = string.Format(maxValue > datamodel.max_mp ? "[ffff00]{0}[-]/{1}" : "{0}/{1}", maxValue, datamodel.max_mp);
        view.WaitTime.text = TimeUtil.Time2String(0, TimeUtil.TIME_TYPE.MMSS);
    }

    /// <summary>
    /// 同期処理のデリゲート
    /// </summary>
    private void CallSynchronizeRegularly()
    {
        UpdatePoint();
        UpdateBossDataGuifromDB();
    }

    /// <summary>
    /// 取得経験値の現在値を更新
    /// </summary>
    private void UpdatePoint()
    {
        float userPointDiff = datamodel.UserPoint - currentUserPoint;
        float mapPointDiff = datamodel.MapPoint - currentMapPoint;
        float timer = 0f;

        this.PointCountAction = () =>
        {
            // Lerp clamps timer to 0..1, so ratio reaches 1 after five seconds. Each frame adds
            // diff * ratio, so steps start small and grow, and the totals are capped at the
            // datamodel values. A difference of 1000 at 60 frames per second gives a ratio of
            // about 0.0033 and adds 3 on the first frame.
            timer += Time.deltaTime * 0.2f;
            float ratio = Mathf.Lerp(0f, 1f, timer);
            currentUserPoint += (long)(userPointDiff * ratio);
            currentUserPoint = (long)Mathf.Min(currentUserPoint, datamodel.UserPoint);
            view.UserPoint = currentUserPoint.ToString();

            currentMapPoint += (long)(mapPointDiff * ratio);
            currentMapPoint = (long)Mathf.Min(currentMapPoint, datamodel.MapPoint);
            view.MapPoint = currentMapPoint.ToString();

            // Once both values reach their targets, the exact datamodel values are shown and the
            // action removes itself.
            if (currentUserPoint >= datamodel.UserPoint && currentMapPoint >= datamodel.MapPoint)
            {
                view.MapPoint = datamodel.MapPoint.ToString();
                view.UserPoint = datamodel.UserPoint.ToString();
                this.PointCountAction = null;
            }
        };
    }

    /// <summary>
    /// ボスデータ更新
    /// </summary>
    private void UpdateBossDataGuifromDB()
    {
        // おもな敵更新
        if (datamodel.BossData != null)
        {
            // A dead big boss takes precedence over the active one.
            SSvMultiBoss bossData = null;
            SSvMultiBoss deadBossData = datamodel.GetGuiDeadBigBossData();
            if (null != deadBossData)
            {
                bossData = deadBossData;
            }
            else
            {
                bossData = datamodel.GetGuiActiveBigBossData();
            }

            if (null != bossData)
            {
                foreach (var itempair in 
                    view.BossIcon.Select ((v, i) => new {id = i, icon = v }) ) {
                    // Only the first big-boss slot is used; every other slot is hidden.
                    if (itempair.id == 0 ) {
                        itempair.icon.Update( this, bossData );
                        itempair.icon.SetClickDelegate(OnClickBigBoss);
                    } else {
                        itempair.icon.Hide( this);
                    }
                }
            }
            else
            {
                foreach (var itempair in view.BossIcon.Select((v, i) => new { id = i, icon = v })) {
                    itempair.icon.Hide(this);
                }
            }
        }

        // 中ボス更新
        List<SSvMultiBoss> middleBossDataList = datamodel.GetGuiActiveMiddleBossData();
        foreach (var itempair in view.MiddleBossIcon.Select ((v, i) => new { id = i, icon = v })) {
            // Icon i shows middle boss i, so 2 bosses and 3 icons update icons 0 and 1 and hide
            // icon 2.
            if (itempair.id < middleBossDataList.Count) {
                itempair.icon.Update( this, middleBossDataList[itempair.id]);
                itempair.icon.SetClickDelegate(OnClickMiddleBoss);
            } else {
                itempair.icon.Hide(this);
            }
        }
    }
}
