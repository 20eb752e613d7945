/*
 * Runs the multiplayer hex field map as a per-scene singleton MonoBehaviour. It builds the
 * background, facilities, captains, bosses and boss points from a MultiDatamodel, turns taps into
 * selection, movement and sortie commands, and replays what happened in the battle just finished.
 * Init builds everything once and starts two coroutines: Production plays queued explosions,
 * result dialogs, boss disappear and appear sequences and tutorials in a fixed order before
 * handing control back, and SynchronizeRegularly calls UpdateMap on a timer. UpdateMap fetches
 * fresh state, reconciles the objects on the map against it, queues other players' boss attacks
 * for Update to display, and reruns Production. The Status assigned through CurrentStatus is the
 * state everything shares: it gates input through ControlLock, switches camera limits, UI
 * visibility and boss point backgrounds, and decides whether a sync may run.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System.Collections;

public class FieldMapManager : MonoBehaviour
{
    // ページ内に一つしか存在しないのでシングルトン扱いでおく
    private static FieldMapManager inst = null;
    //カメラ制限用の拡大率
    public const float CameraZoomRateMin = 0.75f;
    public const float CameraZoomRateMax = 1.3f;

    //マップオフセット文
    public const int MapOffset = 4;

    /// <summary>
    /// Optional callback invoked at the end of each successful UpdateMap response, again by
    /// Production after each middle boss disappear sequence, after a big boss one when no new boss
    /// appears, and before a boss appearance plays.
    /// </summary>
    public System.Action CallSynchronizeRegularly = null;

    //キャラの親trans
    [SerializeField]
    private Transform charaTrans;
    //リソースの親trans
    [SerializeField]
    private Transform resourceTrans;
    //エフェクトの親trans
    [SerializeField]
    private Transform effectTrans;
    //アイテムの親trans
    [SerializeField]
    private Transform itemTrans;
    //マップ背景の親trans
    [SerializeField]
    private Transform mapTrans;
    //施設の親trans
    [SerializeField]
    private Transform facilityTrans;
    //タブのマネージャ
    [SerializeField]
    private FieldMapTap tabManager = null;
    //表示位置等
    [SerializeField]
    private FieldMapCamera fieldMapCamera = null;

    //キャラクターのマネージャ
    private FieldMapCharaManager charaManager = null;
    private FieldMapParticleManager particleManager = null;
    private FieldMapDispOrderManager dispOrderManager = null;

    /// <summary>
    /// Assigned in Init and read by most steps afterwards, so members that reach it before Init see
    /// null.
    /// </summary>
    public MultiDatamodel DataModel { get; private set; }

    private FieldMapConnector connector = null;
    private FieldMapResource resource = null;
    private FieldMapChip mapChip = null;
    private FieldMapBg bg = null;
    private FieldMapBgEx bg2 = null;
    private FieldMapEnemyInfos enemyInfos = null;
    private FieldMapCursor cursor = null;
    /// <summary>
    /// Added as a component in Awake and played by Production when DataModel.BossAppear is set;
    /// Production waits until its status returns to NONE.
    /// </summary>
    private MultiBossAppearManager appearManager = null;
    //フィールドのチップ数
    private int fieldChipXNum = 0;
    private int fieldChipYNum = 0;

    /// <summary>
    /// Start camera position chosen during Init. It is first the player captain's position, then
    /// the remembered tap chip when returning from formation, then a destroyed captain or facility
    /// from the returned battle; the last value written is passed to SetCameraPos.
    /// </summary>
    private Vector3 startCameraPos;
    //戦闘開始フェーズもしくは戦闘終了フェーズ
    private MonoBehaviour battle_result_dialog = null;
    /// <summary>
    /// These dialog fields double as completion flags: Production shows a dialog and then waits
    /// until its close callback sets the field back to null.
    /// </summary>
    private MonoBehaviour boss_battle_result_dialog = null;
    private MultiMapBossBattleResult boss_result_dialog = null;
    private MultiMapBossBattleRecoverResult boss_recover_result_dialog = null;
    /// <summary>
    /// Point result kept back from the battle response so its reward dialog shows after the boss
    /// and recovery dialogs; it is cleared once shown.
    /// </summary>
    private SSvMultiPointResult battle_result_pt_reward_list = null;

    /// <summary>
    /// Called on every field tap before the control lock check, so the caller hears about taps even
    /// while input is locked.
    /// </summary>
    private System.Action OnSelectFieldDelegate = null;
    //ボス戦開始時のボスダメージ中フラグ
    private bool DamagedBoss = false;
    /// <summary>
    /// Damage figure shown by Production's own-attack sequence; written only when DamagedBoss
    /// becomes true.
    /// </summary>
    private int DamageBossNum = 0;

    //行動不可の文字が表示されているかどうか
    public bool IsMoveNGDisp { get; set; }

    /// <summary>
    /// Y offsets from an ally captain: the member info window opens 150 units below the captain's
    /// transform and the camera target sits 180 units below its CurrentPos.
    /// </summary>
    private const float SELECT_ARRY_WIN_OFFSET_Y = -150f; //毎回調整必要かもしれません//
    private const float SELECT_ARRY_CAMERA_OFFSET_Y = -180f; //毎回調整必要かもしれません//
    public FieldMapCamera FieldCamera
    {
        get { return fieldMapCamera; }
    }

    /// <summary>
    /// Objects built by CreateBreakObject for Production to play: captains and facilities to
    /// explode, then disappear effects popped one at a time, so the most recently pushed effect
    /// plays first.
    /// </summary>
    private List<FieldMapCaptain> expCaptainList = new List<FieldMapCaptain>();
    private List<FieldMapFacility> expFacilityList = new List<FieldMapFacility>();
    private Stack<FieldMapDisappearEffect> expMiddleBossList = new Stack<FieldMapDisappearEffect>();
    private Stack<FieldMapDisappearEffect> expBigBossList = new Stack<FieldMapDisappearEffect>();
    /// <summary>
    /// Last tapped chip, handed to the formation scene by ChangeStartBattle and read back by
    /// CheckReturnScene to start the camera there.
    /// </summary>
    private FieldPosition lastSelectPos = new FieldPosition();

    // 他プレイヤーがボスに攻撃した履歴
    private Stack<MultiOtherBossAttackData> otherBossAttackStack = new Stack<MultiOtherBossAttackData>();
    // 他プレイヤーがボスに攻撃した時の矢印表示用
    private Stack<MultiOtherBossAttackData> otherBossAttackArrowStack = new Stack<MultiOtherBossAttackData>();
    // 他プレイヤーの行動表示フラグ
    private bool isDispOtherInfoBossAttack = true;
    /// <summary>
    /// Seeded from the saved option in Awake; when false, Update shows no arrows or effects, though
    /// UpdateMap still queues the records.
    /// </summary>
    public bool IsDispOtherInfoBossAttack
    {
        get { return isDispOtherInfoBossAttack; }
        set { isDispOtherInfoBossAttack = value; }
    }

    /// <summary>
    /// Record that BossOtherAttackEffect is playing; while it is non-null no further record is
    /// popped.
    /// </summary>
    private MultiOtherBossAttackData otherBossAttackCurrent = null;
    /// <summary>
    /// Guard so one BossOtherAttackEffect coroutine runs at a time; reset at the end of the
    /// coroutine, in UpdateMap and in DestroyField.
    /// </summary>
    private bool isOtherBossAttack = false;

    /// <summary>
    /// True while Production plays this player's own boss damage sequence, during which Update
    /// suppresses other players' attack displays.
    /// </summary>
    private bool isOwnBossAttack = false;

    // 矢印表示時間
    private const float MULTI_BOSS_OTHER_ATTACK_ARROW_DISP_TIME = 30f;

    /// <summary>
    /// Assigned in Awake and set to null at the end of DestroyField; the UpdateMap response uses
    /// the null value to notice that the map is gone.
    /// </summary>
    public static FieldMapManager Inst
    {
        get { return inst; }
    }
    /// <summary>
    /// Chip counts along each axis, written by SetupFieldMap; the size properties below derive from
    /// them.
    /// </summary>
    public int XNum
    {
        get { return fieldChipXNum; }
        set { fieldChipXNum = value; }
    }
    public int YNum
    {
        get { return fieldChipYNum; }
        set { fieldChipYNum = value; }
    }
    /// <summary>
    /// Each chip spans 64 units, so a field 20 chips wide is 1280 units.
    /// </summary>
    public float FieldSizeX
    {
        get
        {
            return fieldChipXNum * 64f;
        }
    }
    public float FieldSizeY
    {
        get
        {
            return fieldChipYNum * 64f;
        }
    }
    /// <summary>
    /// Adds a fixed 512-unit margin: 20 chips give 1280 + 512 = 1792.
    /// </summary>
    public float MapSizeX
    {
        get
        {
            return (FieldSizeX + 512f);
        }
    }
    public float MapSizeY
    {
        get
        {
            return (FieldSizeY + 512f);
        }
    }
    /// <summary>
    /// Mathf.Max(MapOffset, 16) gives 16 while MapOffset is 4, so the background adds 16 chips of
    /// 64 units on both sides: 20 chips give 1280 + 2048 = 3328.
    /// </summary>
    public float MapBGSizeX
    {
        get
        {
            return FieldSizeX + 64f * Mathf.Max(MapOffset, 16) * 2.0f;
        }
    }
    public float MapBGSizeY
    {
        get
        {
            return FieldSizeY + 64f * Mathf.Max(MapOffset, 16) * 2.0f;
        }
    }
    /// <summary>
    /// False until CreateBG has made the background and it reports IsCreate; Production waits on
    /// this before any of its steps.
    /// </summary>
    public bool IsBGCreated
    {
        get
        {
            return bg == null ? false : bg.IsCreate;
        }
    }
    public Transform CharaTrans
    {
        get { return charaTrans; }
    }
    public Transform EffectTrans
    {
        get { return effectTrans; }
    }
    public Transform ResourceTrans
    {
        get { return resourceTrans; }
    }
    public Transform ItemTrans
    {
        get { return itemTrans; }
    }
    public Transform MapTrans
    {
        get { return mapTrans; }
    }
    public Transform FacilityTrans
    {
        get { return facilityTrans; }
    }

    public FieldMapConnector Connector
    {
        get { return connector; }
    }

    public FieldMapDispOrderManager OrderManager
    {
        get { return dispOrderManager; }
    }

    public FieldMapCursor Cursor
    {
        get { return cursor; }
    }

    //フィールドマップでの処理状態
    public enum Status
    {
        NONE,           //なんもしてない(移動受付中)
        INIT,           //初期化中
        PREPARE_TO_MOVE,//移動準備完了
        SEARCH_COMMAND, //探索準備完了
        SORTIE_COMMAND, //出撃準備完了
        SEARCH,         //探索中
        EXPLOSION,      //艦隊消滅中
        BOSS_PRODUCTION,//ボス演出中
        UPDATE_MAP,     //マップ更新中
        MENU,           //メニュー表示中
    }

    /// <summary>
    /// Every assignment, even of the current value, reapplies the effects below; INIT and
    /// UPDATE_MAP reach the default cases of the first two switches and leave camera limit and UI
    /// as they were.
    /// </summary>
    public Status CurrentStatus
    {
        get
        {
            return currentStatus;
        }
        set
        {
            currentStatus = value;

            // The camera limit is on while idle, moving or playing effects and off while a search
            // or sortie command is open; MENU leaves the limit alone and cancels any captain
            // selection.
            switch (currentStatus)
            {
                case Status.NONE:
                case Status.PREPARE_TO_MOVE:
                case Status.SEARCH:
                case Status.EXPLOSION:
                case Status.BOSS_PRODUCTION:
                    FieldCamera.movementLimit = true;   // カメラの移動範囲制限を有効にする
                    break;
                case Status.MENU:
                    charaManager.CancleSelect();
                    break;
                case Status.SEARCH_COMMAND:
                case Status.SORTIE_COMMAND:
                    FieldCamera.movementLimit = false;  // カメラの移動範囲制限を無効にする
                    break;
                default:
                    break;
            }

            // Skipped without a MultiController; otherwise both UIs hide while moving or choosing
            // a sortie, both show in the idle, effect and menu states, and SEARCH_COMMAND keeps
            // only the player UI.
            if (MultiController.Inst != null)
            {
                switch (currentStatus)
                {
                    case Status.PREPARE_TO_MOVE:
                    case Status.SORTIE_COMMAND:
                        MultiController.Inst.View.CurrentPlayerUIStatus = MultiView.UIStatus.HIDE;
                        MultiController.Inst.View.CurrentUIStatus = MultiView.UIStatus.HIDE;
                        break;
                    case Status.NONE:
                    case Status.SEARCH:
                    case Status.EXPLOSION:
                    case Status.BOSS_PRODUCTION:
                    case Status.MENU:
                        MultiController.Inst.View.CurrentPlayerUIStatus = MultiView.UIStatus.DISP;
                        MultiController.Inst.View.CurrentUIStatus = MultiView.UIStatus.DISP;
                        break;
                    case Status.SEARCH_COMMAND:
                        MultiController.Inst.View.CurrentPlayerUIStatus = MultiView.UIStatus.DISP;
                        MultiController.Inst.View.CurrentUIStatus = MultiView.UIStatus.HIDE;
                        break;
                    default:
                        break;
                }
            }

            // Boss appear point backgrounds show only in PREPARE_TO_MOVE and SEARCH_COMMAND and
            // are hidden in every other status.
            if (FieldMapCharaManager.Inst != null && FieldMapCharaManager.Inst.BossPointList != null)
            {
                foreach (FieldMapBossAppreaPoint point2 in FieldMapCharaManager.Inst.BossPointList)
                {
                    switch (currentStatus)
                    {
                        case Status.PREPARE_TO_MOVE:
                        case Status.SEARCH_COMMAND:
                            point2.ActiveBG(true);
                            break;
                        default:
                            point2.ActiveBG(false);
                            break;
                    }
                }
            }
        }
    }
    private Status currentStatus = Status.NONE;

    /// <summary>
    /// Once SetBackMypage sets it nothing here clears it, and MoveScene reports it so
    /// ShowEnemyCommand stops opening sortie commands.
    /// </summary>
    private bool backMypage = false;

    public void SetBackMypage()
    {
        backMypage = true;
    }

    public bool MoveScene() { return backMypage; }

    /// <summary>
    /// Creates the helper managers before Start or Init run; enemyInfos is given the same connector
    /// instance, and inst is published here so other objects reach the manager through Inst.
    /// </summary>
    private void Awake()
    {
        charaManager = new FieldMapCharaManager();
        particleManager = new FieldMapParticleManager();
        resource = new FieldMapResource();
        connector = new FieldMapConnector();
        enemyInfos = new FieldMapEnemyInfos(connector);
        dispOrderManager = new FieldMapDispOrderManager();
        appearManager = gameObject.AddComponent<MultiBossAppearManager>(); ;
        inst = this;

        IsDispOtherInfoBossAttack = MultiOptionContex.EnabelOtherInfo;
    }
    // Use this for initialization
    private void Start()
    {
        // Tap routing is wired in Start, after Awake has created the charaManager that the
        // handlers use.
        tabManager.OnSelectField = OnSelectField;
        tabManager.OnSelectOutField = OnSelectOutField;
    }

    /// <summary>
    /// Each frame hides the cursor while idle or in the menu, and in NONE drains other players'
    /// boss attack queues unless the option is off or this player's own attack sequence is running.
    /// </summary>
    private void Update()
    {
        if (CurrentStatus == Status.NONE || CurrentStatus == Status.MENU)
        {
            if (cursor != null) { cursor.Hide(); }
        }

        switch (CurrentStatus)
        {
            case Status.NONE:
                {
                    if (IsDispOtherInfoBossAttack)
                    {
                        //ボスが他プレイヤーに攻撃した時の矢印表示
                        //自分が攻撃したら出さない
                        if (isOwnBossAttack == false)
                        {
                            //ボス画像の表示開始タイミング矢印表示
                            UpdateBossOtherAttackStarttDisp();
                            //画面中央付近に行った時のエフェクト時間表示
                            UpdateBossOtherAttackEffectDisp();
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// ボスが他プレイヤーに攻撃した時の矢印表示
    /// </summary>
    private void UpdateBossOtherAttackStarttDisp()
    {
        // Pops every queued arrow record in a single frame, showing a plate and an arrow from the
        // other player's position to the boss; records whose boss is no longer on the map are
        // dropped.
        while (otherBossAttackArrowStack.Count > 0)
        {
            MultiOtherBossAttackData arrow = otherBossAttackArrowStack.Pop();
            FieldMapBoss boss = FieldMapCharaManager.Inst.FindBoss(arrow.bossUniqId);
            if (boss)
            {
                // Display time is the smaller of the sync interval and the record's time: with
                // SynchronizeTime 10 and a 30-second record the arrow lasts 10 seconds.
                float disp_time = DataModel.SynchronizeTime;
                if (disp_time > arrow.dispTime)
                {
                    disp_time = arrow.dispTime;
                }
                MultiOtherBossAttackStartPlate.Show(arrow.posPlayer, disp_time);
                MultiOtherBossAttackStartArrow.Show(arrow.posPlayer, boss.transform.position, disp_time);
            }
        }
    }

    /// <summary>
    /// 画面中央付近に行った時のエフェクト時間表示
    /// </summary>
    private void UpdateBossOtherAttackEffectDisp()
    {
        // Takes at most one record per frame and only when none is current, so records play one
        // after another; the stack was filled in response order, so the last record of the
        // response plays first.
        if (otherBossAttackCurrent == null)
        {
            if (otherBossAttackStack.Count > 0)
            {
                otherBossAttackCurrent = otherBossAttackStack.Pop();
            }
        }
        if (isOtherBossAttack == false && otherBossAttackCurrent != null)
        {
            isOtherBossAttack = true;
            // Started by name so DestroyField and UpdateMap can stop it with
            // StopCoroutine(string), which only stops coroutines started by name.
            StartCoroutine("BossOtherAttackEffect");
        }
    }

    //画面中央付近に行った時のエフェクト時間表示
    private IEnumerator BossOtherAttackEffect()
    {
        // Per record: the attack effect at the other player's position, one second later the
        // shared boss damage animation, then the damage number on the boss, with the damage and
        // end animations only for a big boss.
        MultiAttackBossEffect.Show(otherBossAttackCurrent.posPlayer, otherBossAttackCurrent.dispTime);
        yield return new WaitForSeconds(1f);

        if (MultiController.Inst != null)
        {
            MultiController.Inst.View.BossDamageAnim.Play();
        }

        // When the boss is gone the record ends here, without the damage number or the final
        // one-second pause.
        FieldMapBoss boss = FieldMapCharaManager.Inst.FindBoss(otherBossAttackCurrent.bossUniqId);
        if (boss != null)
        {
            //ボスの定位置移動のアニメがあるので空中にいるとしたい
            while (boss.IsLoadEnd == false)
            {
                yield return null;
            }
            if (otherBossAttackCurrent.isBigBoss)
            {
                // 大ボスのみダメージアニメ発動
                boss.AttackDamage();
            }
            MultiDamageBossEffect.Show(boss.transform.position, otherBossAttackCurrent.dispTime, otherBossAttackCurrent.damagePoint);
            if (otherBossAttackCurrent.isBigBoss)
            {
                // 大ボスのみ攻撃終了アニメ再生
                while (boss.IsPlayingAnim)
                {
                    yield return null;
                }
                boss.AttackDamageEnd();
            }
            // Keeps the guard set one more second before the next record may start.
            yield return new WaitForSeconds(1f);
        }
        // Clearing both fields lets UpdateBossOtherAttackEffectDisp pick the next record on a
        // later frame.
        otherBossAttackCurrent = null;
        isOtherBossAttack = false;
    }

    /// <summary>
    /// Destroying the object also tears the field down; when DestroyField itself destroyed the
    /// object, Unity runs OnDestroy after inst is already null, so the early return there prevents
    /// a second cleanup.
    /// </summary>
    private void OnDestroy()
    {
        DestroyField();
    }

    //フィールドの初期化
    public void Init(MultiDatamodel datamodel, System.Action _OnSelectFieldDelegate, System.Action _FirstLoadEndAction)
    {
        // XNum and YNum come from SetupFieldMap, so it should run before Init for the cloud
        // placement and field sizes to be right.
        firstLoadEndAction = _FirstLoadEndAction;
        OnSelectFieldDelegate = _OnSelectFieldDelegate;
        DataModel = datamodel;
        // The cursor exists only from here on, which is why Update checks it for null.
        cursor = FieldMapCursor.Create("hex_cursor");
        cursor.Hide();
        // NONE applies its camera and UI effects before objects are built; the status moves to
        // INIT afterwards so ControlLock rejects taps until Production finishes.
        CurrentStatus = Status.NONE;
        IsMoveNGDisp = false;
        CreateBG(DataModel.MapId, DataModel.MapUV);
        CreateGlitter();

        CreateFacility();
        CreateAllChara();
        // Runs after CreateAllChara so a remembered tap chip overrides the player position as
        // camera start, and before CreateBreakObject, which may override it again with a destroyed
        // target.
        CheckReturnScene();

        CreateBreakObject();
        CreateBossAppearPoint();

        CreateRecoverDialog();

        // Display order is recomputed once every object exists, and again after each UpdateMap
        // rebuild.
        OrderManager.UpdateDispOrder();

        CurrentStatus = Status.INIT;
        // Passing true makes this Production pan to the player at its end; the sync loop starts
        // alongside and first fires after one SynchronizeTime.
        StartCoroutine("Production", true);
        StartCoroutine("SynchronizeRegularly");

        // The camera is placed now, before Production has run its first step.
        FieldCamera.SetCameraPos(startCameraPos);
    }

    //フィールドマップの初期化
    public void SetupFieldMap(int xNum, int yNum)
    {
        // Stores the chip counts and builds the chip grid from them; DestroyField destroys the
        // grid again.
        XNum = xNum;
        YNum = yNum;
        mapChip = FieldMapChip.Create(XNum, YNum);
    }

    //フィールドの削除
    public void DestroyField()
    {
        // Later calls return here because the first call ends by clearing inst.
        if (inst == null)
        {
            return;
        }
        expMiddleBossList.Clear();
        expBigBossList.Clear();

        isOtherBossAttack = false;
        isOwnBossAttack = false;
        // Queues and flags are reset, and coroutines are stopped by the names they were started
        // with.
        StopCoroutine("BossOtherAttackEffect");
        otherBossAttackStack.Clear();
        otherBossAttackArrowStack.Clear();
        otherBossAttackCurrent = null;

        StopCoroutine("Production");
        StopCoroutine("SynchronizeRegularly");

        // フィールドマップにレイヤーを残さないように一掃しておく
        UIManager.ClearGroup("multi_sortie_command");
        UIManager.ClearGroup("captain_command");
        UIManager.ClearGroup("multi_user_captain_info");
        UIManager.ClearGroup("multi_treasure_not_found");
        UIManager.ClearGroup("multi_boss_appear");
        UIManager.ClearGroup("search_result");
        UIManager.ClearGroup("multi_boss_battle_result");
        UIManager.ClearGroup("multi_battle_result");
        UIManager.ClearGroup("multi_boss_battle_recover_result");
        UIManager.ClearGroup(MultiAttackBossEffect.GetGroup());
        UIManager.ClearGroup("MultiOtherBossAttackStartArrow");
        UIManager.ClearGroup("MultiOtherBossAttackStartPlate");

        // resource, mapChip, bg and bg2 may not exist yet, so they are null-checked; charaManager
        // and particleManager are created in Awake and never reassigned.
        if (resource != null)
        {
            resource.Destory();
        }
        charaManager.Destory();
        particleManager.Destory();

        if (mapChip != null)
        {
            Destroy(mapChip.gameObject);
        }
        if (bg != null)
        {
            Destroy(bg.gameObject);
        }
        if (bg2 != null)
        {
            Destroy(bg2.gameObject);
        }

        Destroy(this.gameObject);
        inst = null;
    }

    //フィールド外が選択された
    public void OnSelectOutField()
    {
        // While locked, taps outside the field are ignored; in PREPARE_TO_MOVE they only close the
        // cannot-move caution and cancel the selection once MultiCautionMoveNG allows closing.
        if (ControlLock())
        {
            return;
        }

        switch (CurrentStatus)
        {
            case Status.PREPARE_TO_MOVE:
                {
                    if (IsMoveNGDisp && MultiCautionMoveNG.IsCloseEnable())
                    {
                        IsMoveNGDisp = false;
                        charaManager.CancleSelect();
                        CurrentStatus = Status.NONE;
                    }
                }
                break;
            default:
                break;
        }
    }

    //フィールドが選択された
    public void OnSelectField(int row, int col)
    {
        if (OnSelectFieldDelegate != null)
        {
            OnSelectFieldDelegate();
        }

        // ControlLock lets only NONE and PREPARE_TO_MOVE through, so the rest of this method runs
        // in those two statuses.
        if (ControlLock())
        {
            return;
        }

        switch (CurrentStatus)
        {
            case Status.PREPARE_TO_MOVE:
                {
                    if (IsMoveNGDisp)
                    {
                        //動けないダイアログを表示している状態
                        if (MultiCautionMoveNG.IsCloseEnable())
                        {
                            IsMoveNGDisp = false;
                            charaManager.CancleSelect();
                            CurrentStatus = Status.NONE;
                        }
                    }
                    else
                    {
                        // A valid target chip starts the move, plays the tap sound, calls MoveSe
                        // after 0.2 seconds and frames the target with a one-chip cursor; an
                        // invalid chip drops the selection and returns to NONE.
                        if (charaManager.CurrentChara.MoveCheck(row, col))
                        {
                            SeManager.PlaySE(SECommonDef.BUTTON_TAP, false);
                            Invoke("MoveSe", 0.2f);
                            charaManager.CurrentChara.MoveTo(row, col);
                            cursor.Disp(row, col, 1);
                            SetLastSelectPosion(row, col);
                        }
                        else
                        {
                            charaManager.CancleSelect();
                            CurrentStatus = Status.NONE;
                        }
                    }
                }
                break;

            default:
                {
                    // The tapped chip is checked in priority order: a boss first, then a facility,
                    // then captains; only the first boss or facility found is used.
                    var enemyBoss = charaManager.GetOnFieldBossList(row, col);
                    if (enemyBoss != null && enemyBoss.Count > 0)
                    {
                        SelectBoss(enemyBoss[0], row, col);
                        // The boss cursor is centred on the boss's own chip coordinates and sized
                        // by its range, while lastSelectPos records the tapped chip.
                        cursor.Disp(enemyBoss[0].BossData.x, enemyBoss[0].BossData.y, enemyBoss[0].BossBaseData.range);
                        SetLastSelectPosion(row, col);
                    }
                    else
                    {
                        var facility = charaManager.GetOnFieldFacility(row, col);
                        if (facility != null && facility.Count > 0)
                        {
                            SelectFacility(facility[0], row, col);
                            cursor.Disp(row, col, 1);
                            SetLastSelectPosion(row, col);
                        }
                        else
                        {
                            var capList = charaManager.GetOnFieldCharaList(row, col);
                            if (capList != null && capList.Count > 0)
                            {
                                if (CurrentStatus == Status.PREPARE_TO_MOVE)
                                {
                                    charaManager.CancleSelect();
                                    CurrentStatus = Status.NONE;
                                }
                                else
                                {
                                    // Several captains on one chip are sorted by CapType ascending
                                    // and offered in a selection window; the chosen index refers
                                    // to the sorted list, and a negative index only returns to
                                    // NONE.
                                    if (capList.Count > 1)
                                    {
                                        SeManager.PlaySE(Battle.Sound.SEBattleDef.SELECT_UNIT, false);
                                        //キャプテンを全て取得
                                        capList.Sort((x, y) =>
                                        {
                                            //敵キャラの方を小さな値にする
                                            //capTypeが大きいものは後に描画するので数値を大きく
                                            return (x.CapType < y.CapType) ? -1 : 1;
                                        });
                                        //複数選択
                                        CurrentStatus = Status.SEARCH_COMMAND;
                                        MultiSelectCaptainWin.Open(capList, (index) =>
                                        {
                                            CurrentStatus = Status.NONE;
                                            if (index >= 0)
                                            {
                                                SelectCaptain(capList[index], row, col);
                                            }
                                        }
                                        );

                                        // Pans the camera three chips of 64 units (192) to the
                                        // right of the first sorted captain.
                                        var pos = capList[0].CurrentPos + Vector3.right * 64f * 3;
                                        FieldCamera.MoveToTargetPosition(pos, 1.0f);
                                    }
                                    else
                                    {
                                        SelectCaptain(capList[0], row, col);
                                    }
                                    cursor.Disp(row, col, 1);
                                    SetLastSelectPosion(row, col);
                                }
                            }
                        }
                    }
                }
                break;
        }
    }

    // ボス、キャラ選択ＵＩからフィールドマップで選択されたときに呼ぶ
    public void OnUISelectPlayer(int row, int col)
    {
        // Installs a one-shot interrupt handler that removes itself and returns false on its first
        // call, then feeds the coordinates through the normal tap path.
        tabManager.OnInterruptSelectField = (r, c) =>
        {
            tabManager.OnInterruptSelectField = null;
            return false;
        };

        OnSelectField(row, col);
    }

    //ステータス周り

    //グリッドを表示するか指定します
    public void DispGrid(bool active)
    {
        // mapChip exists only after SetupFieldMap.
        mapChip.ActiveMeshRender(active);
    }

    public Dictionary<Vector2, List<FieldCapData.FieldMapCaptainData>> GetOverlapInfo()
    {
        // Each list from DataModel.OtherOverlapInfo is copied so adding the player below leaves
        // the model's lists unchanged. Example: others at (3,5) holding [A] and the player at
        // (3,5) give (3,5) → [A, player]; a player at (7,2) adds a new key holding only the
        // player.
        Dictionary<Vector2, List<FieldCapData.FieldMapCaptainData>> ret = new Dictionary<Vector2, List<FieldCapData.FieldMapCaptainData>>();

        foreach (KeyValuePair<Vector2, List<FieldCapData.FieldMapCaptainData>> res in DataModel.OtherOverlapInfo)
        {
            List<FieldCapData.FieldMapCaptainData> capList = new List<FieldCapData.FieldMapCaptainData>();
            capList.AddRange(res.Value);
            ret.Add(res.Key, capList);
        }
        //自分の航海士
        FieldMapCaptain player = charaManager.PlayerChara;
        if (ret.ContainsKey(player.CurrentChipPos) == false)
        {
            ret.Add(player.CurrentChipPos, new List<FieldCapData.FieldMapCaptainData>());
        }
        ret[player.CurrentChipPos].Add(player.CapData);
        return ret;
    }

    public bool ControlLock()
    {
        // True in every status except NONE and PREPARE_TO_MOVE.
        return (CurrentStatus == Status.INIT ||
            CurrentStatus == Status.SEARCH_COMMAND ||
            CurrentStatus == Status.SORTIE_COMMAND ||
            CurrentStatus == Status.SEARCH ||
            CurrentStatus == Status.EXPLOSION ||
            CurrentStatus == Status.BOSS_PRODUCTION ||
            CurrentStatus == Status.UPDATE_MAP ||
            CurrentStatus == Status.MENU);
    }
    //networkからの操作を反映する前にチェックするのはこちら
    public bool ControlLockConnectSafe()
    {
        // Differs from ControlLock by letting UPDATE_MAP and MENU through.
        return (CurrentStatus == Status.INIT ||
            CurrentStatus == Status.SEARCH_COMMAND ||
            CurrentStatus == Status.SORTIE_COMMAND ||
            CurrentStatus == Status.SEARCH ||
            CurrentStatus == Status.EXPLOSION ||
            CurrentStatus == Status.BOSS_PRODUCTION);
    }
    public bool MenuLock()
    {
        // Menus may open only from NONE.
        return (CurrentStatus != Status.NONE);
    }
    /// <summary>
    /// フィールド情報を送ったのでフィールドの状態を取得します
    /// </summary>
    public void UpdateMap()
    {
        // UPDATE_MAP locks taps while the request is in flight; on success the restarted
        // Production later sets the status, and the error handler returns to NONE.
        CurrentStatus = Status.UPDATE_MAP;
        ResourceLoader.CleanupMemory();
        connector.UpdateFieldStart((res) =>
        {
            // Server time and the push timer are updated even when the map has been torn down
            // meanwhile; only the map work below is skipped then.
            TimeManager.ServerTime = res.server_tm;
            LocalPushManager.UpdateTimeMax(LocalPushManager.PUSH_KEY.PUSH_MP_FULL_RECOVER, res.mp_time_max);

            //マップに戻った場合は演出をやめます
            if (inst == null)
            {
                return;
            }
            // The rebuild reconciles: objects missing from the new data are destroyed, known ones
            // updated and new ones created; the player captain and facilities are not rebuilt
            // here.
            DataModel.UpdateCacheData(res, false);
            if (MultiController.Inst != null)
            {
                MultiController.Inst.StartTimeCount();
            }

            CreateAllyCaptains();
            CreateEnemyCaptains();
            CreateBoss();
            CreateBossAppearPoint();

            CreateBreakObject();
            CreateRecoverDialog();
            OrderManager.UpdateDispOrder();
            // Cached enemy and boss info is trimmed to the IDs still on the map after the rebuild.
            enemyInfos.DeleteUnnecessaryData(charaManager.GetEnemyUIdList(), charaManager.GetbossUIdList());
            // Any running Production is stopped and restarted without the final pan to the player,
            // so the effects queued from this response play from the start.
            StopCoroutine("Production");
            StartCoroutine("Production", false);

            // 他プレイヤーが攻撃した後処理
            isOtherBossAttack = false;
            isOwnBossAttack = false;
            StopCoroutine("BossOtherAttackEffect");
            otherBossAttackStack.Clear();
            otherBossAttackArrowStack.Clear();
            otherBossAttackCurrent = null;
            // Records are pushed in response order: act_kind 22 becomes a damage effect lasting 2
            // seconds, act_kind 21 with enemy_type 6 becomes a start arrow with
            // MULTI_BOSS_OTHER_ATTACK_ARROW_DISP_TIME, and other records, or any whose SetData
            // returns false, are ignored.
            if (res.behavior_record != null)
            {
                foreach (SSvMultiBehaviorRecord record in res.behavior_record)
                {
                    switch (record.act_kind)
                    {
                        case 22:
                            {
                                MultiOtherBossAttackData data = new MultiOtherBossAttackData();
                                if (data.SetData(record, DataModel, 2f))
                                {
                                    otherBossAttackStack.Push(data);
                                }
                            }
                            break;
                        case 21:
                            switch (record.enemy_type)
                            {
                                case 6:
                                    {
                                        MultiOtherBossAttackData data = new MultiOtherBossAttackData();
                                        if (data.SetData(record, DataModel, MULTI_BOSS_OTHER_ATTACK_ARROW_DISP_TIME))
                                        {
                                            otherBossAttackArrowStack.Push(data);
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            if (CallSynchronizeRegularly != null)
            {
                CallSynchronizeRegularly();
            }
        },
            UpdateFiledErrorHandlerResponse);
    }

    public void UpdateMp(FieldMapConnector.SearchFieldResult res)
    {
        DataModel.UpdateCacheMp(res);
        if (MultiController.Inst != null)
        {
            MultiController.Inst.StartTimeCount();
        }
    }

    public bool UpdateFiledErrorHandlerResponse(ServerWebResponse res)
    {
        // Returns true after queuing the error dialog; the follow-up below runs when the dialog
        // closes.
        NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL, res.exception, () =>
        {
            // Result 21012 leaves the map for MyPage; otherwise a status still at UPDATE_MAP goes
            // back to NONE, without which SynchronizeRegularly would not call UpdateMap again,
            // since it only syncs in NONE.
            if (res != null && res.res == 21012)
            {
                //フィールドが無い時はマイページに戻していいので戻します
                SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, true);
            }
            else if (CurrentStatus == Status.UPDATE_MAP)
            {
                CurrentStatus = Status.NONE;
            }
        }
        );
        return true;
    }

    /// <summary>
    /// Set by SearchEnd and reset at the top of each sync cycle; when set during a cycle it adds
    /// one extra SynchronizeTime wait.
    /// </summary>
    private bool saerchMapEnd = false;
    public void SearchEnd()
    {
        saerchMapEnd = true;
    }

    //すべてのキャラを作成します
    private void CreateAllChara()
    {
        // The player captain is created only here, during Init; UpdateMap reruns just the ally,
        // enemy and boss steps.
        CreatePlayerCaptain();

        CreateAllyCaptains();
        CreateEnemyCaptains();
        CreateBoss();
    }

    private void CreateGlitter()
    {
        // One glitter particle per event point, at its x and y with its type.
        if (DataModel.EventPointData != null && DataModel.EventPointData.Length > 0)
        {
            for (int cnt = 0; cnt < DataModel.EventPointData.Length; cnt++)
            {
                particleManager.CreateParticle(FieldMapParticleData.ParticleType.GLITTER, DataModel.EventPointData[cnt].x, DataModel.EventPointData[cnt].y, DataModel.EventPointData[cnt].type);
            }
        }
    }

    //プレイヤーキャラを作成します
    private void CreatePlayerCaptain()
    {
        // The player's position becomes the first candidate for the start camera position.
        var player = FieldMapCaptain.Create(DataModel.PlayerCaptainData);
        player.SetChipPoison(DataModel.PlayerCaptainData.chipX, DataModel.PlayerCaptainData.chipY);
        startCameraPos = player.CurrentPos;
    }
    //味方のキャラを作成します
    private void CreateAllyCaptains()
    {
        // A null ally list skips the whole step, leaving existing allies untouched.
        if (DataModel.AllyCaptainData == null)
        {
            return;
        }

        //データにいないキャラは移動してからDestroyを呼ぶ
        Stack<FieldMapCaptain> list = new Stack<FieldMapCaptain>();
        // Removals are collected first and destroyed after the loop, so DestoryChara does not run
        // while AllyCaptainList is still being enumerated.
        foreach (KeyValuePair<long, FieldMapCaptain> ally in FieldMapCharaManager.Inst.AllyCaptainList)
        {
            if (DataModel.AllyCaptainData.Exists(t => { return t.uniqId == ally.Key; }) == false)
            {
                list.Push(ally.Value);
            }
        }
        while (list.Count > 0)
        {
            FieldMapCaptain ally = list.Pop();
            ally.DestoryChara();
        }

        for (int cnt = 0; cnt < DataModel.AllyCaptainData.Count; cnt++)
        {
            FieldCapData.FieldMapCaptainData data = DataModel.AllyCaptainData[cnt];
            FieldMapCaptain fieldMapCaptain = charaManager.FindChara(FieldCapData.CaptainType.ALLY, data.uniqId);
            if (fieldMapCaptain == null)
            {
                fieldMapCaptain = FieldMapCaptain.Create(data);
                fieldMapCaptain.SetChipPoison(data.chipX, data.chipY);
            }
            else
            {
                // Known allies get MoveToAuto to their new chip; new ones are placed directly with
                // SetChipPoison.
                fieldMapCaptain.MoveToAuto(data.chipX, data.chipY);
            }
        }
    }
    //敵キャラを作成します
    private void CreateEnemyCaptains()
    {
        if (DataModel.EnemyCaptainData == null)
        {
            return;
        }

        //データにないキャプテンは消してから移動
        Stack<FieldMapCaptain> list = new Stack<FieldMapCaptain>();
        foreach (KeyValuePair<long, FieldMapCaptain> enemy in FieldMapCharaManager.Inst.EnemyCaptainList)
        {
            if (DataModel.EnemyCaptainData.Exists(t => { return t.uniqId == enemy.Key; }) == false)
            {
                list.Push(enemy.Value);
            }
        }
        while (list.Count > 0)
        {
            FieldMapCaptain enemy = list.Pop();
            enemy.DestoryChara();
        }

        //移動開始　自分と味方の位置を確認して移動先を変更する必要有り
        for (int cnt = 0; cnt < DataModel.EnemyCaptainData.Count; cnt++)
        {
            FieldCapData.FieldMapCaptainData data = DataModel.EnemyCaptainData[cnt];
            FieldMapCaptain fieldMapCaptain = charaManager.FindChara(FieldCapData.CaptainType.ENEMY, data.uniqId);
            if (fieldMapCaptain == null)
            {
                fieldMapCaptain = FieldMapCaptain.Create(DataModel.EnemyCaptainData[cnt]);
                fieldMapCaptain.SetChipPoison(DataModel.EnemyCaptainData[cnt].chipX, DataModel.EnemyCaptainData[cnt].chipY);
            }
            else
            {
                // Unlike allies, enemies already on the map are placed directly on the new chip
                // with SetChipPoison.
                fieldMapCaptain.SetChipPoison(DataModel.EnemyCaptainData[cnt].chipX, DataModel.EnemyCaptainData[cnt].chipY);
            }
        }
    }

    private void CreateBoss()
    {
        // Map bosses are matched to DataModel.BossData by id, and removals are collected before
        // destroying, as for captains.
        if (this.DataModel.BossData == null) { return; }

        var destroy_list = new Stack<FieldMapBoss>();

        foreach (FieldMapBoss boss_info in FieldMapCharaManager.Inst.BossList)
        {
            if (DataModel.BossData.Exists(t => { return t.id == boss_info.BossData.id; }) == false)
            {
                destroy_list.Push(boss_info);
            }
        }
        while (destroy_list.Count > 0)
        {
            var destyoy_object = destroy_list.Pop();
            destyoy_object.DestoryBoss();
        }

        for (var index = 0; index < DataModel.BossData.Count; index++)
        {
            var boss_info = DataModel.BossData[index];
            // Only bosses with status 2 or 3 are kept or created; any other status removes an
            // existing map boss.
            if (boss_info.status == 3 || boss_info.status == 2)
            {
                var mapBoss = charaManager.FindBoss(boss_info.id);
                if (mapBoss == null)
                {
                    // A new boss needs base data from DataContext; without it the entry is skipped
                    // and no boss is created.
                    var base_info = DataContext.GetMultiBossBaseData(boss_info.boss_id);
                    if (base_info == null)
                    {
                        continue;
                    }
                    FieldMapBoss.Create(base_info, boss_info);
                }
                else
                {
                    mapBoss.UpdateBossData(boss_info);
                }
            }
            else
            {
                var mapBoss = charaManager.FindBoss(boss_info.id);
                if (mapBoss != null)
                {
                    mapBoss.DestoryBoss();
                }
            }
        }
    }

    //背景の作成
    private void CreateBG(int mapID, Rect mapUV)
    {
        // bg feeds IsBGCreated, which Production waits on.
        bg = FieldMapBg.Create(mapID, mapUV);

        // Map 1 also gets a cloud particle at XNum and half of YNum, truncated: a 40 by 30 field
        // puts it at (40, 15).
        if (mapID == 1)
        {
            //マットを黒にしてもすべてのマスを見えるようにするための雲
            particleManager.CreateParticle(FieldMapParticleData.ParticleType.CLOUDS, XNum, (int)(YNum * 0.5f));
        }
    }
    private void CreateFacility()
    {
        if (DataModel.FacilityData != null)
        {
            // Facilities are created only during Init; UpdateMap does not rebuild them.
            for (int cnt = 0; cnt < DataModel.FacilityData.Length; cnt++)
            {
                var facility = DataModel.FacilityData[cnt];
                var f = FieldMapFacility.Create(facility);
                f.SetChipPoison(facility.x, facility.y);
            }
        }
    }

    //演出系情報を作成します(中継地点のみ用)
    private void CreateBreakObject()
    {
        //消失リストを作成
        while (DataModel.MiddleBossDisappearData.Count > 0)
        {
            // Disappear data is popped from the model until empty, so each entry produces one
            // effect and a later call does not reuse it.
            SSvMultiBoss boss_data = DataModel.MiddleBossDisappearData.Pop();
            expMiddleBossList.Push(FieldMapDisappearEffect.Create(boss_data));
        }

        // The big boss disappear effect is pushed on each call while BigBossDisappearData is set;
        // Production clears that field when the effect reports back.
        if (DataModel.BigBossDisappearData != null)
        {
            expBigBossList.Push(FieldMapDisappearEffect.Create(DataModel.BigBossDisappearData));
        }

        //戦闘状況取得
        if (SceneManager.CurrentScene.args == null)
        {
            return;
        }

        // Arguments from the battle return carry up to three entries, each removed once read so a
        // later UpdateMap call, which reruns this method, does not replay them.
        object multiData;
        if (SceneManager.CurrentScene.args.TryGetValue("multiData", out multiData))
        {
            MultiBattleInfo.MultiBattleData data = (MultiBattleInfo.MultiBattleData)multiData;
            if (data != null)
            {
                switch (data.enemyType)
                {
                    // Type 4 carries a captain record and type 7 a facility record; a copy is
                    // placed at its chip, queued to explode in Production, and its position
                    // becomes the start camera position.
                    case 4:
                        {
                            FieldCapData.FieldMapCaptainData enemy = (FieldCapData.FieldMapCaptainData)data.param;
                            var capDestroy = FieldMapCaptain.Create(enemy);
                            capDestroy.SetChipPoison(enemy.chipX, enemy.chipY);
                            startCameraPos = capDestroy.CurrentPos;
                            expCaptainList.Add(capDestroy);
                            break;
                        }
                    case 7:
                        {
                            SSvMultiFacility facility = (SSvMultiFacility)data.param;
                            var facilityDestroy = FieldMapFacility.Create(facility);
                            facilityDestroy.SetChipPoison(facility.x, facility.y);
                            startCameraPos = FieldMapChip.ChipPosToWorldPos(facility.x, facility.y);
                            expFacilityList.Add(facilityDestroy);
                            break;
                        }
                }
            }
            //消失データは使ったので敵タイプは削除
            SceneManager.CurrentScene.args.Remove("multiData");
        }
        //戦闘結果の表示
        object enemy_type_value = null;
        long enemy_type = 0;
        if (SceneManager.CurrentScene.args.TryGetValue("enemy_type", out enemy_type_value))
        {
            // The boxed value is unboxed as int and widened to long; it selects which result
            // dialog is prepared below.
            enemy_type = (int)enemy_type_value;
            SceneManager.CurrentScene.args.Remove("enemy_type");
        }
        // These dialog fields are reset on each call, so only a battle response in this call's
        // arguments prepares them.
        battle_result_pt_reward_list = null;
        boss_battle_result_dialog = null;
        battle_result_dialog = null;

        object battle_res;

        if (SceneManager.CurrentScene.args.TryGetValue("battle_res", out battle_res))
        {
            ServerWebResponse response_common = battle_res as ServerWebResponse;
            GameMultiBattleResultResponse response = battle_res as GameMultiBattleResultResponse;
            int response_error_code = 0;
            if (response_common != null && response_common.res != 0)
            {
                response_error_code = response_common.res;
            }
            // Error codes 21012, 21013, 21015 and 21016 suppress the result display; 21014, any
            // other code and no error still show it.
            bool display_result = true;
            switch (response_error_code)
            {
                case 21012:
                case 21013:
                case 21015:
                case 21016:
                    display_result = false;
                    break;
                case 21014:
                default:
                    break;
            }
            // Only a GameMultiBattleResultResponse supplies results; other response types leave
            // these dialog fields null.
            if (response != null && display_result == true)
            {
                if (response.is_show_result != 0)
                {
                    // With is_show_result nonzero, types 4 and 7 prepare the search result and
                    // types 5 and 6 the battle result; other types prepare neither.
                    switch (enemy_type)
                    {
                        case 4:
                        case 7:
                            {
                                MultiSearchTreasureResult.SetData(response.point_result, response.reward_list);
                                battle_result_dialog = MultiSearchTreasureResult.Inst;
                                break;
                            }
                        case 5:
                        case 6:
                            {
                                MultiMapBattleResult.SetData(DataModel.GetBossData(response.uniq_id), response, enemy_type);
                                boss_battle_result_dialog = MultiMapBattleResult.Inst;
                                break;
                            }
                    }
                }
                // Own boss damage is replayed only for type 6 with positive damage: boss_damage
                // 1200 with type 6 sets DamageBossNum to 1200, while type 5 leaves DamagedBoss
                // false.
                DamagedBoss = (response.boss_damage > 0 && enemy_type == 6);
                if (DamagedBoss == true)
                {
                    DamageBossNum = response.boss_damage;
                }
                if (response.point_result != null && response.point_result.pt_reward_list != null)
                {
                    if (response.point_result.pt_reward_list.Length > 0)
                    {
                        // まだ報酬受け取っていないPT報酬がある場合はボスの戦闘の報酬ダイアログの後に表示表示する
                        battle_result_pt_reward_list = response.point_result;
                    }
                }
            }

            SceneManager.CurrentScene.args.Remove("battle_res");
        }
    }

    private void CreateBossAppearPoint()
    {
        // Points are matched by x and y: points no longer in BossPointData are destroyed and new
        // coordinates get a point.
        var destroy_list = new Stack<FieldMapBossAppreaPoint>();

        foreach (FieldMapBossAppreaPoint point in FieldMapCharaManager.Inst.BossPointList)
        {
            if (System.Array.Exists<SSvMultiBossPoint>(DataModel.BossPointData, t => { return t.x == point.PointData.x && t.y == point.PointData.y; }) == false)
            {
                destroy_list.Push(point);
            }
        }
        while (destroy_list.Count > 0)
        {
            var destyoy_object = destroy_list.Pop();
            destyoy_object.DestoryPoint();
        }


        for (var i = 0; i < DataModel.BossPointData.Length; ++i)
        {
            var data = DataModel.BossPointData[i];
            var exist = FieldMapCharaManager.Inst.FindPoint(data.x, data.y);
            if (exist == null)
            {
                FieldMapBossAppreaPoint.Create(data);
            }
        }
    }

    private void CreateRecoverDialog()
    {
        // The recovery result is queued only when assist_num is above zero.
        if (this.DataModel.AssistResult != null)
        {
            if ((this.DataModel.AssistResult.assist_num > 0))
            {
                MultiMapBossBattleRecoverResult.SetData(this.DataModel);
                boss_recover_result_dialog = MultiMapBossBattleRecoverResult.Inst;
            }
        }
    }

    //敵キャラを作成します
    private void UpdateEnemyCaptains()
    {
        if (DataModel.EnemyCaptainData == null)
        {
            return;
        }

        //移動開始　自分と味方の位置を確認して移動先を変更する必要有り
        for (int cnt = 0; cnt < DataModel.EnemyCaptainData.Count; cnt++)
        {
            FieldCapData.FieldMapCaptainData data = DataModel.EnemyCaptainData[cnt];
            FieldMapCaptain fieldMapCaptain = charaManager.FindChara(FieldCapData.CaptainType.ALLY, data.uniqId);
            if (fieldMapCaptain != null)
            {
                fieldMapCaptain.SetChipPoison(data.chipX, data.chipY);
            }
        }
    }

    //定期的に同期を取ります
    private IEnumerator SynchronizeRegularly()
    {
        // The first sync waits one SynchronizeTime after Init; each cycle then syncs only if the
        // status is NONE.
        yield return new WaitForSeconds(DataModel.SynchronizeTime);
        while (true)
        {
            saerchMapEnd = false;
            if (CurrentStatus == Status.NONE)
            {
                UpdateMap();
            }
            yield return new WaitForSeconds(DataModel.SynchronizeTime);
            // After SearchEnd the next sync is delayed: with SynchronizeTime 10, a cycle in which
            // SearchEnd was called waits 20 seconds before the next attempt instead of 10.
            if (saerchMapEnd == true)
            {
                //秒数分余分待つ
                yield return new WaitForSeconds(DataModel.SynchronizeTime);
            }
        }
    }

    //演出を行います
    //forcusPlayer 初期化の際は一瞬映像をプレイヤーにも移します(リザルトから戻る際にカメラを飛ばさないため)
    private IEnumerator Production(bool forcusPlayer)
    {
        // Waits frame by frame until the background exists.
        while (IsBGCreated == false)
        {
            yield return null;
        }

        if (true)
        {
            // The MultiMap tutorial is started on each run; its callback clears end_tutorial, and
            // the loop polls once a second until then.
            bool end_tutorial = true;
            Tutorial.TutorialOpenMain.StartOperator(Tutorial.TutorialOpenMain.OpenType.MultiMap,
                    () =>
                    {
                        end_tutorial = false;
                    });
            while (end_tutorial)
            {
                yield return new WaitForSeconds(1);
            }
        }

        // Own boss damage from the returned battle: finds the first boss whose base type is 1,
        // waits for it to load, shows the attack at the player, pans to the boss, plays damage,
        // then returns it to LAND_WAIT; isOwnBossAttack blocks other players' displays meanwhile.
        if (DamagedBoss)
        {
            isOwnBossAttack = true;
            DamagedBoss = false;
            yield return new WaitForSeconds(1);
            if (FieldMapCharaManager.Inst.BossList != null)
            {
                FieldMapBoss bigBoss = FieldMapCharaManager.Inst.BossList.Find(t => { return t.BossBaseData.type == 1; });

                if (bigBoss != null)
                {
                    while (bigBoss.IsLoadEnd == false)
                    {
                        yield return null;
                    }

                    MultiAttackBossEffect.Show(charaManager.PlayerChara.CurrentPos, 2.0f);
                    yield return new WaitForSeconds(1);

                    FieldCamera.MoveToTargetPosition(bigBoss.transform.position, 1f);
                    while (FieldCamera.IsMoving)
                    {
                        yield return null;
                    }
                    if (MultiController.Inst != null)
                    {
                        MultiController.Inst.View.BossDamageAnim.Play();
                    }

                    MultiDamageBossEffect.Show(bigBoss.transform.position, 2.0f, DamageBossNum);
                    SeManager.PlaySE(Multi.Sound.SEMultiDef.EXPLOSION, false);
                    bigBoss.PlayAnim(FieldMapBoss.AnimState.DAMAGE1);
                    while (bigBoss.IsPlayingAnim)
                    {
                        //ボスの定位置移動のアニメがあるので空中にいるとしたい
                        yield return null;
                    }
                    bigBoss.PlayAnim(FieldMapBoss.AnimState.LAND_WAIT);
                    yield return new WaitForSeconds(1);
                }
            }
            isOwnBossAttack = false;
        }

        // EXPLOSION keeps taps locked; the one-second pause before a result dialog is skipped when
        // explosions have already waited three seconds.
        CurrentStatus = Status.EXPLOSION;
        bool wait = false;
        if (expCaptainList.Count + expFacilityList.Count > 0)
        {
            yield return new WaitForSeconds(1);
            //爆発演出
            foreach (var cap in expCaptainList)
            {
                cap.BeginExplosion();
            }
            expCaptainList.Clear();
            foreach (var fac in expFacilityList)
            {
                fac.BeginExplosion();
            }
            expFacilityList.Clear();
            yield return new WaitForSeconds(3);
            wait = true;
        }
        if (battle_result_dialog is MultiSearchTreasureResult)
        {
            if (!wait)
            {
                yield return new WaitForSeconds(1);
            }
            //あったよ!(見つけた)結果
            MultiSearchTreasureResult.Show(() =>
            {
                battle_result_dialog = null;
            });
        }
        else if (battle_result_dialog is MultiMapBattleResult)
        {
            if (!wait)
            {
                yield return new WaitForSeconds(1);
            }
            MultiMapBattleResult.Show(() =>
            {
                battle_result_dialog = null;
            });
        }

        // Polls once a second until the dialog's close callback sets the field to null.
        while (battle_result_dialog != null)
        {
            yield return new WaitForSeconds(1);
        }

        // The status stays BOSS_PRODUCTION from here until the run ends.
        CurrentStatus = Status.BOSS_PRODUCTION;

        if (boss_battle_result_dialog != null)
        {
            yield return new WaitForSeconds(1);
            MultiMapBattleResult.Show(() =>
            {
                boss_battle_result_dialog = null;
            });
        }

        while (boss_battle_result_dialog != null)
        {
            yield return new WaitForEndOfFrame();
        }

        //消失した中継地点の演出を順に行う
        while (expMiddleBossList.Count > 0)
        {
            // Each middle boss effect reports the boss it removed; its result dialog shows only if
            // DataModel has result data for that id, and the model is refreshed after each one.
            boss_result_dialog = null;
            SSvMultiBoss mBoss = null;
            bool waitAnim = true;
            var expEff = expMiddleBossList.Pop();
            expEff.StartDisappear((boss) =>
            {
                mBoss = boss;
                waitAnim = false;
            });

            while (waitAnim)
            {
                yield return new WaitForSeconds(1);
            }

            var result = DataModel.GetBossResultData(mBoss.id);
            if (result != null)
            {
                MultiMapBossBattleResult.SetData(mBoss, result);
                boss_result_dialog = MultiMapBossBattleResult.Inst;
            }
            if (boss_result_dialog != null)
            {
                MultiMapBossBattleResult.Show(() =>
                {
                    boss_result_dialog = null;
                });
            }
            while (boss_result_dialog != null)
            {
                yield return new WaitForEndOfFrame();
            }

            //演出が始まっている間にデータを最新に
            if (CallSynchronizeRegularly != null)
            {
                CallSynchronizeRegularly();
            }
        }
        while (expBigBossList.Count > 0)
        {
            boss_result_dialog = null;
            bool waitFlag = true;
            var expEff = expBigBossList.Pop();
            // The callback records the id in BossDestryFinishedIdList once, prepares the result
            // dialog when result data exists, and clears BigBossDisappearData so a later
            // CreateBreakObject does not queue the effect again.
            expEff.StartDisappear((boss) =>
            {
                //リストに加えて演出待ちが終わったフラグを立てる
                if (DataModel.BigBossDisappearData != null)
                {
                    if (DataModel.BossDestryFinishedIdList.Contains(DataModel.BigBossDisappearData.id) == false)
                    {
                        DataModel.BossDestryFinishedIdList.Add(DataModel.BigBossDisappearData.id);
                    }
                    var res = DataModel.GetBossResultData(DataModel.BigBossDisappearData.id);
                    if (res != null)
                    {
                        MultiMapBossBattleResult.SetData(DataModel.BigBossDisappearData, res);
                        boss_result_dialog = MultiMapBossBattleResult.Inst;
                    }
                }
                waitFlag = false;

                DataModel.BigBossDisappearData = null;
            });

            while (waitFlag)
            {
                yield return null;
            }

            if (boss_result_dialog != null)
            {
                MultiMapBossBattleResult.Show(() =>
                {
                    boss_result_dialog = null;
                });
            }
            while (boss_result_dialog != null)
            {
                yield return new WaitForEndOfFrame();
            }

            {
                // After each big boss disappears, the MultiBossDestroy tutorial is started and
                // awaited.
                bool end = false;
                Tutorial.TutorialOpenMain.StartOperator(Tutorial.TutorialOpenMain.OpenType.MultiBossDestroy,
                    () =>
                    {
                        end = true;
                    });

                while (!end)
                {
                    yield return new WaitForSeconds(1);
                }
            }
            //BGMはコンソール側で戦闘が終わったら戦いが終わるというのを流しているが、
            //そこから通常のBGMを再生しているのでそれに合わせるようにする

            if (!DataModel.BossAppear)
            {
                if (CallSynchronizeRegularly != null)
                    CallSynchronizeRegularly();
            }
            //演出が始まっている間にデータを最新に

            BgmManager.StartByType(BGMType.BGM_D01);
        }

        // The recovery result from CreateRecoverDialog shows once, and the run waits until it
        // closes.
        if (boss_recover_result_dialog != null)
        {
            MultiMapBossBattleRecoverResult.Show(() =>
            {
                boss_recover_result_dialog = null;
            });
        }
        while (boss_recover_result_dialog != null)
        {
            yield return new WaitForEndOfFrame();
        }

        // 最後に戦闘した後の報酬ダイアログ
        // 一体倒した直後の報酬ダイアログ
        if (battle_result_pt_reward_list != null)
        {
            // Battle point rewards show first, then those from the boss result; each is cleared
            // before waiting so it cannot show twice.
            if (battle_result_pt_reward_list.pt_reward_list != null
                && battle_result_pt_reward_list.pt_reward_list.Length > 0)
            {
                bool dialog_end = false;
                MultiPlayerPointRewardDialog.Show(battle_result_pt_reward_list, () =>
                {
                    dialog_end = true;
                });
                battle_result_pt_reward_list = null;
                while (dialog_end == false)
                {
                    yield return new WaitForSeconds(1);
                }
            }
        }
        // 死後ダメージチェックで受けった報酬ダイアログ
        if (DataModel.BossResultPointDataWithPlayerPointResult != null)
        {
            if (DataModel.BossResultPointDataWithPlayerPointResult.pt_reward_list != null
                && DataModel.BossResultPointDataWithPlayerPointResult.pt_reward_list.Length > 0)
            {
                bool dialog_end = false;
                MultiPlayerPointRewardDialog.Show(DataModel.BossResultPointDataWithPlayerPointResult, () =>
                {
                    dialog_end = true;
                });
                DataModel.BossResultPointDataWithPlayerPointResult = null;
                while (dialog_end == false)
                {
                    yield return new WaitForSeconds(1);
                }
            }
        }

        // Boss appearance refreshes the model, locks input again, plays appearManager and waits
        // for it to return to NONE before starting BGM_D02.
        if (DataModel.BossAppear)
        {
            if (CallSynchronizeRegularly != null)
            {
                CallSynchronizeRegularly();
            }
            CurrentStatus = Status.BOSS_PRODUCTION;

            yield return new WaitForSeconds(1.0f);
            appearManager.Play(null);
            while (appearManager.CurrentStatus != MultiBossAppearManager.Status.NONE)
            {
                yield return null;
            }
            BgmManager.StartByType(BGMType.BGM_D02);
        }

        if (DataModel.BossFirstFlag)
        {
            bool end = false;
            Tutorial.TutorialOpenMain.StartOperator(Tutorial.TutorialOpenMain.OpenType.MultiBoss,
                    () =>
                    {
                        end = true;
                    });

            while (!end)
            {
                yield return new WaitForSeconds(1);
            }
        }

        // BGM follows the boss state: BGM_D03 when BossPinch, else BGM_D02 when BossDuring, each
        // started only if not already playing.
        if (DataModel.BossPinch)
        {
            if (BgmManager.CurrentBGM != BGMType.BGM_D03)
            {
                BgmManager.StartByType(BGMType.BGM_D03);
            }
        }
        else if (DataModel.BossDuring && BgmManager.CurrentBGM != BGMType.BGM_D02)
        {
            BgmManager.StartByType(BGMType.BGM_D02);
        }

        // The first Production to get here calls it and clears it, so runs started by UpdateMap
        // skip it.
        if (firstLoadEndAction != null)
        {
            firstLoadEndAction();
            firstLoadEndAction = null;
        }

        ResourceLoader.CleanupMemory();

        // Unlocks input; only the run started by Init pans to the player.
        CurrentStatus = Status.NONE;
        if (forcusPlayer == true)
        {
            FieldCamera.MoveToTargetPosition(charaManager.PlayerChara.CurrentPos, 1f);
        }
    }

    //キャラが選択された
    private void SelectCaptain(FieldMapCaptain captain, int row, int col)
    {
        // Dispatch by captain type: own captain first except during a sortie command, then enemy,
        // then ally except during a sortie command.
        if (CurrentStatus != Status.SORTIE_COMMAND && SelectPlayer(captain) == true)
        {
            return;
        }
        if (SelectEnemy(captain, row, col) == true)
        {
            return;
        }
        if (CurrentStatus != Status.SORTIE_COMMAND)
        {
            SelectArry(captain, row, col);
        }
    }

    //ボス盤が選択された
    private void SelectBoss(FieldMapBoss boss, int row, int col)
    {
        // While moving, a boss chip is a move target; otherwise it opens the sortie command with
        // the boss's situation.
        if (CurrentStatus == Status.PREPARE_TO_MOVE)
        {
            if (charaManager.CurrentChara.MoveCheck(row, col))
            {
                charaManager.CurrentChara.MoveTo(row, col);
            }
            else
            {
                charaManager.CancleSelect();
                CurrentStatus = Status.NONE;
            }
        }
        else
        {
            CurrentStatus = Status.SORTIE_COMMAND;
            ShowEnemyCommand(boss.transform.position, boss.BossObjectType, boss.BossData.id, boss.BossData.x, boss.BossData.y, 0, boss.BossData, (dlg, multiData) =>
            {
                enemyInfos.GetBossSituation(multiData, dlg);
            });
        }
        SeManager.PlaySE(Battle.Sound.SEBattleDef.SELECT_TARGET, false);
    }

    //プレイヤーのキャラが選択された
    private bool SelectPlayer(FieldMapCaptain captain)
    {
        if (captain.CapType != FieldCapData.CaptainType.SELF)
        {
            return false;
        }
        if (CurrentStatus == Status.PREPARE_TO_MOVE)
        {
            //すでに選択中なので、選択を解除する
            charaManager.CancleSelect();
            CurrentStatus = Status.NONE;
        }
        else
        {
            if (CurrentStatus == Status.NONE)
            {
                SeManager.PlaySE(Battle.Sound.SEBattleDef.SHIP_HANGER, false);
                {
                    // Movement is allowed when SearchMp does not exceed CurrentMp: cost 10 with 8
                    // MP gives false, so if SelectChara accepts the captain the cannot-move
                    // caution flag is set.
                    bool has =
                        Inst.DataModel.SearchMp <= Inst.DataModel.CurrentMp;
                    if (charaManager.SelectChara(captain, has))
                    {
                        IsMoveNGDisp = !has;
                    }
                }
                // The status becomes PREPARE_TO_MOVE whether or not SelectChara accepted the
                // captain.
                CurrentStatus = Status.PREPARE_TO_MOVE;
            }
        }
        // Any own captain counts as handled, so SelectCaptain stops here in every status it checks
        // this for.
        return true;
    }

    //敵のキャラが選択された
    private bool SelectEnemy(FieldMapCaptain captain, int row, int col)
    {
        if (captain.CapType != FieldCapData.CaptainType.ENEMY)
        {
            return false;
        }
        SeManager.PlaySE(Battle.Sound.SEBattleDef.SELECT_UNIT, false);
        if (CurrentStatus == Status.PREPARE_TO_MOVE)
        {
            if (charaManager.CurrentChara.MoveCheck(row, col))
            {
                charaManager.CurrentChara.MoveTo(row, col);
            }
            else
            {
                charaManager.CancleSelect();
                CurrentStatus = Status.NONE;
            }
        }
        else
        {
            CurrentStatus = Status.SORTIE_COMMAND;
            // Enemy captains are sent as object type 4 with their current chip coordinates.
            ShowEnemyCommand(captain.transform.position, 4, captain.CapData.uniqId, (int)captain.CurrentChipPos.x, (int)captain.CurrentChipPos.y, 0, captain.CapData, (dlg, multiData) =>
            {
                enemyInfos.GetEnemySituation(multiData, dlg);
            });
        }

        return true;
    }

    //施設類が選択
    private void SelectFacility(FieldMapFacility facility, int row, int col)
    {
        SeManager.PlaySE(Battle.Sound.SEBattleDef.SELECT_UNIT, false);
        if (CurrentStatus == Status.PREPARE_TO_MOVE)
        {
            if (charaManager.CurrentChara.MoveCheck(row, col))
            {
                charaManager.CurrentChara.MoveTo(row, col);
            }
            else
            {
                charaManager.CancleSelect();
                CurrentStatus = Status.NONE;
            }
        }
        else
        {
            CurrentStatus = Status.SORTIE_COMMAND;

            // Facilities use their chip's world position as the command position and object type
            // 7.
            var pos = FieldMapChip.ChipPosToWorldPos(facility.FacilityData.x, facility.FacilityData.y);
            ShowEnemyCommand(pos, 7, facility.FacilityData.id, facility.FacilityData.x, facility.FacilityData.y, 0, facility.FacilityData, (dlg, multiData) =>
            {
                enemyInfos.GetFacilitySituation(multiData, dlg);
            });
        }
    }

    //味方のキャラが選択された
    private bool SelectArry(FieldMapCaptain captain, int row, int col)
    {
        if (captain.CapType != FieldCapData.CaptainType.ALLY)
        {
            return false;
        }
        SeManager.PlaySE(Battle.Sound.SEBattleDef.SELECT_UNIT, false);
        if (CurrentStatus == Status.PREPARE_TO_MOVE)
        {
            if (charaManager.CurrentChara.MoveCheck(row, col))
            {
                charaManager.CurrentChara.MoveTo(row, col);
            }
            else
            {
                charaManager.CancleSelect();
                CurrentStatus = Status.NONE;
            }
        }
        else
        {
            CurrentStatus = Status.SORTIE_COMMAND;
            // Opens the ally's info window once member data arrives; a failed or empty result, or
            // closing the window, returns to NONE.
            connector.GetMember(captain.CapData.userID, (sucess, list, party_list) =>
            {
                if (sucess && list != null && list.Length > 0)
                {
                    var winPos = new Vector3(0f, SELECT_ARRY_WIN_OFFSET_Y, 0f) + captain.transform.position;

                    MultiUserCaptainInfo.Show(winPos, () =>
                    {
                        CurrentStatus = Status.NONE;
                    }, captain, list[0], party_list[0]);
                }
                else
                {
                    CurrentStatus = Status.NONE;
                }
            }
            );
            var cameraPos = new Vector3(0f, SELECT_ARRY_CAMERA_OFFSET_Y, 0f) + captain.CurrentPos;
            FieldCamera.MoveToTargetPosition(cameraPos, 1f);
        }
        return true;
    }

    //出撃開始
    private void StartBattle(MultiBattleInfo.MultiBattleData multiData, SSvMultiBattleSituation _st)
    {
        //残り時間を取得
        PVPTurnManager.TimerData timeData = new PVPTurnManager.TimerData(_st);
        // TimerData is built from the battle situation; at 1.0 or more the formation screen opens
        // at once, below that a warning dialog asks first.
        if (timeData.DispValue >= 1.0f)
        {
            // 編成画面の開始時間を過ぎている場合
            ChangeStartBattle(multiData);
        }
        else
        {
            SeManager.PlaySE(Multi.Sound.SEMultiDef.BOSS_WARNING, false);
            // Declining hides the battle range and returns to NONE.
            MultiDefaultDialogWin.Show(Localization.Get("MULTI_FORMATION_WARNING_TITLE"), Localization.Get("MULTI_FORMATION_WARNING"), null, null, (select) =>
            {
                if (select)
                {
                    ChangeStartBattle(multiData);
                }
                else
                {
                    DispBattleRange(false);
                    CurrentStatus = Status.NONE;
                }
            }, null, null);

        }
    }

    private void ChangeStartBattle(MultiBattleInfo.MultiBattleData multiData)
    {
        // The battle data, lastSelectPos and the model travel to the formation scene as arguments;
        // lastSelectPos comes back through CheckReturnScene.
        SceneManager.ReturnToScene(SceneManager.SceneList.MultiFormaion, SceneManager.Type.Object, false, 0.1f, true, true, false, true,
                    new KeyValuePair<string, object>("MultiBattleData", multiData),
                    new KeyValuePair<string, object>("LastSelectPosion", lastSelectPos),
                    new KeyValuePair<string, object>("MultiDatamodel", DataModel)
                    );
    }

    private void ShowEnemyCommand(Vector3 pos, int object_type, long uniq_id, int x, int y, int partyId, object param, System.Action<System.Action<MultiBattleInfo.MultiBattleData, SSvMultiBattleSituation>, MultiBattleInfo.MultiBattleData> setAction)
    {
        // Nothing opens once a return to MyPage is pending; the check repeats inside the callback
        // because that runs later.
        if (MoveScene())
        {
            return;
        }

        //敵補足が押されたとき
        System.Action<MultiBattleInfo.MultiBattleData, SSvMultiBattleSituation> moveToFormation = (data, _st) =>
        {
            if (MoveScene())
            {
                return;
            }
            // The battle range shows while the sortie command is open; each cancelling path hides
            // it and returns to NONE.
            DispBattleRange(true);
            MultiSortieCommand.Show(pos, _st, (sortie) =>
            {
                if (sortie)
                {
                    // MP is checked only when UseMPRecoverDialog is on: stamina 5 with 8 MP starts
                    // at once, with 3 MP opens the caution, and the check runs again when it
                    // closes.
                    bool MPDialog = false;
                    if (Inst != null && Inst.DataModel != null)
                    {
                        MPDialog = Inst.DataModel.UseMPRecoverDialog;
                    }
                    if (MPDialog)
                    {
                        bool isEnoughMP = (_st.stamina <= Inst.DataModel.CurrentMp);
                        if (isEnoughMP)
                        {
                            StartBattle(data, _st);
                        }
                        else
                        {
                            MultiCautionMoveNG.PlaySelfClose(MPDialog, _st.stamina, () =>
                            {
                                isEnoughMP = (_st.stamina <= Inst.DataModel.CurrentMp);
                                if (isEnoughMP)
                                {
                                    StartBattle(data, _st);
                                }
                                else
                                {
                                    DispBattleRange(false);
                                    CurrentStatus = Status.NONE;
                                }
                            });
                        }
                    }
                    else
                    {
                        StartBattle(data, _st);
                    }
                }
                else
                {
                    DispBattleRange(false);
                    CurrentStatus = Status.NONE;
                }
            });
            FieldCamera.MoveToTargetPosition(pos, 1f);
        };

        //リストから敵情報を取得する
        MultiBattleInfo.MultiBattleData multiData = new MultiBattleInfo.MultiBattleData(object_type, uniq_id, x, y, partyId, param);
        // setAction receives the start callback and the battle data; callers forward both to
        // enemyInfos.
        setAction(moveToFormation, multiData);
    }

    public void DispBattleRange(bool disp)
    {
        charaManager.PlayerChara.DispBattleRange(disp);
    }

    private void SetLastSelectPosion(int row, int col)
    {
        lastSelectPos.row = row;
        lastSelectPos.col = col;
    }

    private void CheckReturnScene()
    {
        // The key is removed whenever args exist, so the remembered tap position is used only
        // once.
        if (SceneManager.CurrentScene.args != null)
        {
            object returnValue;

            if (SceneManager.CurrentScene.args.TryGetValue("LastSelectPosion", out returnValue))
            {
                lastSelectPos = (FieldPosition)returnValue;
                startCameraPos = FieldMapChip.ChipPosToWorldPos(lastSelectPos.row, lastSelectPos.col);
            }

            SceneManager.CurrentScene.args.Remove("LastSelectPosion");
        }
    }

    /// <summary>
    /// Row and column of a chip, both zero by default, passed between scenes as a scene argument.
    /// </summary>
    public class FieldPosition
    {
        public int col;
        public int row;

        public FieldPosition()
        {
            col = 0;
            row = 0;
        }
    }

    private void MoveSe()
    {
    }

    //デバッグ用
    public bool ToggleAutoModeDebug
    {
        get { return false; }
        set { }
    }

    /// <summary>
    /// Set by Init and cleared after Production first calls it.
    /// </summary>
    private System.Action firstLoadEndAction;
}
