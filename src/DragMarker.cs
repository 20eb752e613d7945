/*
 * Turns touch input during non-PvP battles into orders for the selected player unit. A press picks
 * a unit. A drag draws a line from it and shows a ground field or a character cursor. The release
 * issues a move, an enemy target or a swap with another player unit. FingerGestures callbacks
 * drive three handlers that share the drag mode, the movement judgment and the current and target
 * characters, while Update replays a held move each frame and runs per-frame check delegates that
 * hide markers once an order is done. Three lists keyed by character index remember each unit's
 * last order so SelectCharacter can restore its marker on reselection.
 */
using Battle;
using Battle.Sound;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class DragMarker : MonoBehaviour
{
    /// <summary>
    /// Bit mask built in Start with one bit per layer index for Default, Player and Enemy; every
    /// touch raycast goes through it except the horizontal enemy-direction casts, which use their
    /// own Enemy and Enemy_Ship mask.
    /// </summary>
    private int RayHitLayer;
    /// <summary>
    /// Collider tags decide how the CharaBehavior is found: for TAG_CHARA it sits on the collider's
    /// parent, for TAG_SHIP on the grandparent, and TAG_GROUND hits are resolved through a
    /// grid-cell lookup.
    /// </summary>
    public const string TAG_CHARA = "Character";
    public const string TAG_GROUND = "Ground";
    public const string TAG_SHIP  = "Ship";
    /// <summary>
    /// Point indices on the two-point line: the start tracks the selected unit's center every
    /// frame, and the end follows the finger or the hit point.
    /// </summary>
    private const int LineStart = 0;
    private const int LineEnd = 1;
    /// <summary>
    /// Subtracted from the target's y in UpdateCharaMakerPos before the direction to the camera is
    /// taken.
    /// </summary>
    private const float currentMarkOffsetY = 0.5f;
    /// <summary>
    /// Set in Start only if still empty, so the first instance to start keeps it; OnDestroy clears
    /// it.
    /// </summary>
    public static DragMarker Instance = null;


    /// <summary>
    /// Distance the target cursor is pushed from its parent's origin toward the camera; at 0 the
    /// cursor sits exactly on the target's local origin.
    /// </summary>
    public float MarkerOfffsetY = 0.0f;
    
    /// <summary>
    /// Decided on the first finger move of a gesture and kept until release: Player when the drag
    /// began on a controllable player unit, Map for anything else, which lets the map scroll
    /// instead.
    /// </summary>
    public enum MovementJudgment
    {
        None,     // 判定なし
        Player,   // プレイヤーキャラ
        Map       // マップ
    }
    public MovementJudgment MoveJud { get { return moveJud; } }
    /// <summary>
    /// When set, the next finger release is swallowed and the flag clears itself, so exactly one
    /// release is skipped.
    /// </summary>
    public bool IsTapIgnoreOnce{ get; set; }

    /// <summary>
    /// Last ground destination per character index; the two save methods keep a unit's entry here
    /// and in charaMakerInfoList mutually exclusive.
    /// </summary>
    List<Tuple<int, Vector3>> groundMakerInfoList = new List<Tuple<int, Vector3>>();
    /// <summary>
    /// Per character index: target index, target type, and the target's position when the entry was
    /// first added; later saves update only the index and type.
    /// </summary>
    List<Tuple<int, int, eCharaType, Vector3>> charaMakerInfoList = new List<Tuple<int, int, eCharaType, Vector3>>();
    /// <summary>
    /// Which kind of order, Field or Chara, each character index last received; GetSaveType reads
    /// it and reports None when there is no entry.
    /// </summary>
    List<Tuple<int, MakerSaveType>> makerSaveInfoList = new List<Tuple<int, MakerSaveType>>();

    /// <summary>
    /// None when idle, Dragging once a finger move is processed, and SkillRange while a range
    /// display is requested, which makes finger moves return early.
    /// </summary>
    private enum DragMode {
        None,
        Dragging,
        SkillRange,
    }

    private enum MakerSaveType
    {
        None,
        Field,
        Chara,
    }

    #region serialize
    [SerializeField]
    private LineRenderer _lineRendererPrefab;
    [SerializeField]
    private GameObject _objTargetCursor;
    [SerializeField]
    private GameObject _objTargetTilt;
    [SerializeField]
    private GameObject _objTargetTriangle;
    #endregion
    #region Action
    /// <summary>
    /// Per-frame callbacks run by Update; each is a closure that may null itself when its condition
    /// is met, and assigning a new closure replaces the pending one.
    /// </summary>
    private Action CharaStateCheck;
    private Action CharaRotAction;
    private Action CharaSkillRangeStateCheck;
    private Action CharaMindRangeStateCheck;
    #endregion
    private DragMode _dragMode = DragMode.None;
    private Camera _BattleCamera = null;
    private LineRenderer _lineRenderer = null;
    private GameObject _TargetField = null;
    private GameObject _TargetCursor = null;
    private CharaBehavior currentChara = null;
    private CharaBehavior targetChara = null;
    private MovementJudgment moveJud;
    /// <summary>
    /// Last finger seen by DragMarker_OnFingerMove; while isKeepActive is set, Update replays that
    /// move each frame so the line and markers follow units that move under a still finger.
    /// </summary>
    private int keepFingerIndex;
    private Vector2 keepFingerPos;
    private bool isKeepActive;
    /// <summary>
    /// Whether the target field was visible when SetTargetFieldActive(false) last ran; a later
    /// SetTargetFieldActive(true) only shows the field again if this is true.
    /// </summary>
    private bool isTargetFieldActive;
    /// <summary>
    /// FieldColor is applied only when the field is first instantiated, while cursor colors are
    /// reapplied on every GetTargetCursor call.
    /// </summary>
    readonly Color FieldColor  = Color.white;
    readonly Color EnemyColor  = Color.red;
    readonly Color PlayerColor = Color.blue;
    readonly Color OtherColor  = Color.gray;

    // 船上キャラのアクションボタンが押されているかどうか
    private bool battleShipActionBtnExec;

    private void Awake()
    {
        // In PvP the component disables itself and subscribes to nothing; the removals in
        // OnDestroy then do nothing, since removing a handler that was never added has no effect.
        enabled = !BattleDataManager.battle.rule.isPVP;
        if (!enabled)
            return;

        _lineRenderer = null;
        _TargetField = null;
        _TargetCursor = null;
        currentChara = null;
        _dragMode = DragMode.None;
        CharaManager.OnCharaSelectionChange += SelectCharacter;
        EnemyManager.OnWaveModeChange += OnWaveModeChange;
        BattleManager.OnGamePauseModeChange += OnBattlePauseModeChange;
        BattleManager.OnBattleSequenceChange += OnBattleSequenceChange;
        // Ends disabled even outside PvP; OnWaveModeChange enables it when a battle wave begins,
        // and enabling attaches the finger handlers through OnEnable.
        enabled = false;
        isKeepActive = false;
        keepFingerIndex = -1;
        keepFingerPos = new Vector2();
        isTargetFieldActive = false;
        battleShipActionBtnExec = false;
    }

    void OnDestroy()
    {
        CharaManager.OnCharaSelectionChange -= SelectCharacter;
        EnemyManager.OnWaveModeChange -= OnWaveModeChange;
        BattleManager.OnGamePauseModeChange -= OnBattlePauseModeChange;
        BattleManager.OnBattleSequenceChange -= OnBattleSequenceChange;
        Instance = null;
    }


    // Use this for initialization
    void Start()
    {
        if( Instance == null)
        {
            Instance = this;
        }
        // NameToLayer indices become single bits, so a layer at index 3 would contribute 1 << 3 =
        // 8, and the three bits are OR-ed into one mask.
        RayHitLayer = (1 << LayerMask.NameToLayer("Default")) |
                      (1 << LayerMask.NameToLayer("Player")) |
                      (1 << LayerMask.NameToLayer("Enemy"));
        IsTapIgnoreOnce = false;
        _BattleCamera = CameraManager.Get().GetCamera();
        // Re-applies the PvP rule that Awake used.
        enabled = !BattleDataManager.battle.rule.isPVP;
    }

    void OnEnable()
    {
        // Finger handlers are attached only while the component is enabled, so toggling enabled is
        // what starts and stops touch handling.
        if (!BattleDataManager.battle.rule.isPVP)
        {
            FingerGestures.OnFingerDown += DragMarker_OnFingerDown;
            FingerGestures.OnFingerUp += DragMarker_OnFingerUp;
            FingerGestures.OnFingerMove += DragMarker_OnFingerMove;
        }
    }

    private void OnDisable()
    {
        if (!BattleDataManager.battle.rule.isPVP)
        {
            FingerGestures.OnFingerDown -= DragMarker_OnFingerDown;
            FingerGestures.OnFingerUp -= DragMarker_OnFingerUp;
            FingerGestures.OnFingerMove -= DragMarker_OnFingerMove;
        }
    }

    void Update()
    {
        // Each delegate may set itself to null while it runs, which is why every one is tested
        // again right before its call.
        if( CharaStateCheck != null)
        {
            CharaStateCheck();
        }

        if (CharaRotAction != null)
        {
            CharaRotAction();
        }
        if ( CharaSkillRangeStateCheck != null)
        {
            CharaSkillRangeStateCheck();
        }
        if (CharaMindRangeStateCheck != null)
        {
            CharaMindRangeStateCheck();
        }


        // Keeps the line start on the moving selected unit; once the unit is dead the start stays
        // where it was.
        if (currentChara != null && currentChara.IsAlive() && _lineRenderer != null)
        {
            _lineRenderer.SetPosition(LineStart, currentChara.CenterPos);
        }
        // Replays the held drag each frame; the replay clears and resets isKeepActive itself.
        if( isKeepActive)
        {
            DragMarker_OnFingerMove(keepFingerIndex, keepFingerPos);
        }
    }


    /// <summary>
    /// Turns off the selected unit's range displays, forgets every saved order, and destroys the
    /// field and cursor objects so the next Get call recreates them. It also clears the target and
    /// removes the line.
    /// </summary>
    public void ResetAll()
    {
        if (currentChara != null)
        {
            currentChara._marker.RangeStage = CharaMarker.DispRangeState.Off;
            currentChara._marker.MindRangeState = CharaMarker.DispMindRangeState.Off;
        }
        _dragMode = DragMode.None;
        moveJud = MovementJudgment.None;
        makerSaveInfoList.Clear();
        groundMakerInfoList.Clear();
        charaMakerInfoList.Clear();

        Destroy(_TargetCursor);
        _TargetCursor = null;
        Destroy(_TargetField);
        _TargetField = null;
        CharaStateCheck = null;
        CharaSkillRangeStateCheck = null;
        targetChara = null;
        LineLineOff();
    }

    public bool IsDragModeNone()
    {
        if(_dragMode == DragMode.None)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// True only during a drag that did not start on a controllable player unit, which is when
    /// callers may scroll the map.
    /// </summary>
    public bool MapScrollEnable()
    {
        if ( moveJud == MovementJudgment.Map )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Leaving SkillRange also calls GroundManager.ResetBGColor; from any other mode only the mode
    /// is reset.
    /// </summary>
    public void ResetDrag()
    {
        if( _dragMode == DragMode.SkillRange)
        {
            GroundManager.Get().ResetBGColor();
        }
        _dragMode = DragMode.None;
    }

    /// <summary>
    /// Turning the range on is refused mid-drag; turning it off hides the range but leaves
    /// _dragMode at SkillRange until ResetDrag, ResetAll or a finger release resets it.
    /// </summary>
    public void DispSkillRange( bool flag ) {
        if ( currentChara != null) {
            if ( flag) {
                if ( _dragMode != DragMode.Dragging) {
                    _dragMode = DragMode.SkillRange;
                    currentChara._marker.RangeStage = CharaMarker.DispRangeState.On;
                }
            }
            else {
                currentChara._marker.RangeStage = CharaMarker.DispRangeState.Off;
            }
        }
    }

    /// <summary>
    /// Mind-range counterpart of DispSkillRange with the same drag-mode rules.
    /// </summary>
    public void DispMindRange(bool flag)
    {
        if (currentChara != null)
        {
            if (flag)
            {
                if (_dragMode != DragMode.Dragging)
                {
                    _dragMode = DragMode.SkillRange;
                    currentChara._marker.MindRangeState = CharaMarker.DispMindRangeState.On;
                }
            }
            else
            {
                currentChara._marker.MindRangeState = CharaMarker.DispMindRangeState.Off;
            }
        }
    }

    /// <summary>
    /// Installs a self-removing per-frame check. It stops once there is no selected unit or its
    /// range is Off, switches the range Off when the unit dies, and otherwise refreshes the display
    /// each frame through DispSkillRange_Update.
    /// </summary>
    public void SkillRangeCheck()
    {
        CharaSkillRangeStateCheck = () =>
        {
            if ( currentChara == null || currentChara._marker.RangeStage == CharaMarker.DispRangeState.Off ) {
                CharaSkillRangeStateCheck = null;
                return;
            }

            if( currentChara._moveInfo.directionType != currentChara._moveInfo.directionType )
            {
                currentChara._marker.RangeStage = CharaMarker.DispRangeState.Reset;
            }

            if( !currentChara.IsAlive() )
            {
                currentChara._marker.RangeStage = CharaMarker.DispRangeState.Off;
            }
            currentChara._marker.DispSkillRange_Update();
        };
    }

    /// <summary>
    /// Installs a per-frame check that removes itself once there is no selected unit or that unit's
    /// mind range is Off.
    /// </summary>
    public void MindskillRangeCheck()
    {
        CharaMindRangeStateCheck = () =>
        {
            if (currentChara == null || currentChara._marker.MindRangeState == CharaMarker.DispMindRangeState.Off)
            {
                CharaMindRangeStateCheck = null;
                return;
            }

            if (!currentChara.IsAlive())
            {
                currentChara._marker.RangeStage = CharaMarker.DispRangeState.Off;
            }
        };
    }


    /// <summary>
    /// A press selects a living, active, controllable player unit that is neither a ship nor a map
    /// chip and is not already selected; CharaManager.SelectChara raises the change event that
    /// calls SelectCharacter.
    /// </summary>
    void DragMarker_OnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        // Every finger handler returns early during a skill pause, a continue-skill stop, or while
        // a ship unit's action button is held.
        if (BattleManager.Get().IsSkillPause)
            return;

        if (InterfaceManager.Get() && InterfaceManager.Get().ContinueSkillStop())
            return;

        // アクションボタンが押されているなら早期リターン
        if (this.battleShipActionBtnExec)
            return;

        eCharaType chara_type = eCharaType.PLAYER;
        CharaBehavior clicked_chara = GetFingerPosChara(fingerPos, chara_type);
        if (clicked_chara != null &&
            clicked_chara._charaParamInfo.isActive &&
            clicked_chara._battleParamInfo.moveType != MOVE_TYPE.SHIP &&
            clicked_chara._battleParamInfo.moveType != MOVE_TYPE.MAP_CHIP &&
            clicked_chara._charaStatus.unControl == false &&
            currentChara != clicked_chara)
        {
            SeManager.PlaySE(Battle.Sound.SEBattleDef.SELECT_UNIT);
            CharaManager.SelectChara(clicked_chara);
        }
    }

    void DragMarker_OnFingerMove(int fingerIndex, Vector2 fingerPos)
    {
        if (BattleManager.Get().IsSkillPause)
            return;

        if (InterfaceManager.Get() && InterfaceManager.Get().ContinueSkillStop())
            return;

        // アクションボタンが押されているなら早期リターン
        if (this.battleShipActionBtnExec)
            return;

        // Cleared first and set again only after a living selected unit has been processed, so any
        // early return below stops the per-frame replay.
        isKeepActive = false;
        if (_dragMode == DragMode.SkillRange)
        {
            return;
        }
        _dragMode = DragMode.Dragging;
        // The judgment is made once per gesture: starting on an eligible living player unit
        // selects it and makes the drag an order, while anything else turns the gesture into a map
        // drag.
        if( moveJud == MovementJudgment.None)
        {
            var res = GetFingerPosChara(fingerPos, eCharaType.PLAYER);
            if(res != null && res.IsAlive() && res._battleParamInfo.moveType != MOVE_TYPE.SHIP && res._battleParamInfo.moveType != MOVE_TYPE.MAP_CHIP && res._charaStatus.unControl == false )
            {
                moveJud = MovementJudgment.Player;
                CharaManager.SelectChara(res);
            }
            else
            {
                moveJud = MovementJudgment.Map;
            }
        }
        // A map drag leaves _dragMode at None, so IsDragModeNone stays true while the map scrolls.
        if (moveJud == MovementJudgment.Map)
        {
            _dragMode = DragMode.None;
            return;
        }
        if ( currentChara == null)
            return;

        if ( currentChara.IsAlive())
        {
            // Creates the line on first use with its start on the unit; later calls return the
            // existing line unchanged.
            LineRenderer lineRenderer = GetLineRenderer(currentChara.CenterPos);

            Ray ray = _BattleCamera.ScreenPointToRay(fingerPos);

            RaycastHit hit;
            bool rayHit = phisicsRaycast(ray, out hit, float.MaxValue, RayHitLayer);
            if ( rayHit)
            {
                if (hit.collider.tag == TAG_CHARA)
                {
                    lineRenderer.SetPosition(LineEnd, hit.point);
                    CharaBehavior targetChara = hit.collider.transform.parent.GetComponent<CharaBehavior>();
                    if (targetChara != null)
                    {
                        FingerMoveingCastedChara(targetChara, Vector3.zero);
                    }
                }
                else if (hit.collider.tag == TAG_SHIP)
                {
                    lineRenderer.SetPosition(LineEnd, hit.point);
                    // A ship's CharaBehavior is two levels above its collider; outOfRange makes
                    // UpdateFieldMaker show the tilted field at the hit point even below moveLine.
                    CharaBehavior targetChara = hit.collider.transform.parent.parent.GetComponent<CharaBehavior>();
                    if (targetChara != null)
                    {
                        UpdateFieldMaker(hit.point, true);
                    }
                }
                else if (hit.collider.tag == TAG_GROUND)
                {
                    // The hit's row is compared to moveLine: rows at or beyond it are move
                    // destinations, and lower rows are read as aiming along a direction toward
                    // enemies.
                    int y = GroundManager.GetGroundX(hit.point);
                    if (y >= GroundManager.moveLine)
                    {
                        // The line end is placed 50 units in front of the camera under the finger,
                        // not on the ground hit.
                        lineRenderer.SetPosition(LineEnd, _BattleCamera.ScreenToWorldPoint(new Vector3(fingerPos.x, fingerPos.y, 50)));
                        UpdateFieldMaker(hit.point);
                        GetTargetCursor(OtherColor, false);
                    } else {

                        Vector3 player_pos = currentChara.CenterPos;
                        Vector3 screen_pos_to_world_pos;
                        // Enemyが壁で見えないと終わるので、Rayキャストを前提とします
                        screen_pos_to_world_pos = new Vector3();
                        // Intersects the camera ray with the horizontal plane at the unit's center
                        // height; for example, an origin y of 10, a direction y of -0.5 and a unit
                        // y of 1 give a distance of (1 - 10) / -0.5 = 18 along the ray.
                        var distance_to_plane = (player_pos.y - ray.origin.y) / ray.direction.y;
                        screen_pos_to_world_pos.x = ray.origin.x + (ray.direction.x * distance_to_plane);
                        screen_pos_to_world_pos.y = player_pos.y;
                        screen_pos_to_world_pos.z = ray.origin.z + (ray.direction.z * distance_to_plane);


                        RaycastHit rungHit;
                        // Casts from the unit toward that plane point against enemy layers only,
                        // and accepts a hit only after battle setup has finished; the line then
                        // ends on the enemy hit.
                        if (Physics.Raycast(player_pos, Vector3.Normalize(screen_pos_to_world_pos - player_pos), out rungHit, float.MaxValue, ( 1 << LayerMask.NameToLayer("Enemy") ) | (1 << LayerMask.NameToLayer("Enemy_Ship"))) && BattleManager.Get()._isSetupFinish)
                        {
                            lineRenderer.SetPosition(LineEnd, rungHit.point);

                            if( rungHit.collider.gameObject.layer == LayerMask.NameToLayer("Enemy" ) )
                            {
                                CharaBehavior enemy = rungHit.collider.transform.parent.GetComponent<CharaBehavior>();
                                if (enemy != null)
                                {
                                    UpdateCharaMaker(enemy);
                                    GetTargetField( FieldColor, false );
                                }
                            }
                            else if (rungHit.collider.gameObject.layer == LayerMask.NameToLayer("Enemy_Ship"))
                            {
                                // Enemy ship colliders are also two levels below their
                                // CharaBehavior.
                                CharaBehavior enemy = rungHit.collider.transform.parent.parent.GetComponent<CharaBehavior>();
                                if (enemy != null)
                                {
                                    UpdateCharaMaker(enemy);
                                    GetTargetField(FieldColor, false);
                                }
                            }
                        }
                        else
                        {
                            // No enemy lies in that direction. Because the row is below moveLine,
                            // UpdateFieldMaker leaves the field hidden and drops the target
                            // character.
                            lineRenderer.SetPosition(LineEnd, _BattleCamera.ScreenToWorldPoint(new Vector3(fingerPos.x, fingerPos.y, 50)));
                            UpdateFieldMaker(hit.point);
                            GetTargetField(FieldColor, false);
                        }
                    }
                }
            }
            else
            {
                // A miss removes the line and hides both markers.
                LineLineOff();
                GetTargetField(FieldColor, false);
                GetTargetCursor(OtherColor, false);
            }
            isKeepActive = true;
            keepFingerIndex = fingerIndex;
            keepFingerPos = fingerPos;
        }
        else
        {
            // 死亡しているなら、Updateしない
            Tuple<int, Vector3 > gmi = Array.Find(groundMakerInfoList.ToArray(), (t) => t.Item1 == currentChara._charaParamInfo.index);
            // Drops the dead unit's saved ground and character orders. Its makerSaveInfoList entry
            // stays, so SelectCharacter later finds no matching entry and restores nothing.
            if( gmi != null )
            {
                groundMakerInfoList.Remove( gmi );
            }
            Tuple<int, int, eCharaType, Vector3 > cmi = Array.Find(charaMakerInfoList.ToArray(), (t) => t.Item1 == currentChara._charaParamInfo.index);
            if (cmi != null)
            {
                charaMakerInfoList.Remove(cmi);
            }
            GetTargetField(FieldColor, false);
            GetTargetCursor(OtherColor, false);
            LineLineOff();
            TargetClear();
            _dragMode = DragMode.None;
        }
    }

    void DragMarker_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        if (BattleManager.Get().IsSkillPause)
            return;

        if (InterfaceManager.Get() && InterfaceManager.Get().ContinueSkillStop())
            return;

        // アクションボタンが押されているなら早期リターン
        if (this.battleShipActionBtnExec)
            return;

        // A swallowed release leaves _dragMode and moveJud untouched.
        if (IsTapIgnoreOnce)
        {
            IsTapIgnoreOnce = false;
            return;
        }

        isKeepActive = false;
        // A map drag only needs its judgment cleared, since _dragMode was already kept at None
        // during the drag.
        if( moveJud == MovementJudgment.Map)
        {
            moveJud = MovementJudgment.None;
            return;
        }
        if (currentChara != null)
        {
            if(_BattleCamera == null )
                return;

            var ray = _BattleCamera.ScreenPointToRay(fingerPos);
            RaycastHit hit;
            bool rayHit = phisicsRaycast(ray, out hit, float.MaxValue, RayHitLayer);
            // A dead selected unit or a missed ray issues no order, but the line is still removed
            // below.
            if ( currentChara.IsAlive() && rayHit)
            {
                if (hit.collider.tag == TAG_CHARA)
                {
                    CharaBehavior targetChara = hit.collider.transform.parent.GetComponent<CharaBehavior>();
                    if (!targetChara._charaStatus.unControl)
                    {
                        FingerUpCastedChara(targetChara, Vector3.zero);
                    }
                }
                else if (hit.collider.tag == TAG_SHIP)
                {
                    // Targets the ship with the hit point passed as the ship target, then shows
                    // the tilted field there.
                    CharaBehavior targetChara = hit.collider.transform.parent.parent.GetComponent<CharaBehavior>();
                    FingerUpCastedChara(targetChara, hit.point);

                    UpdateFieldMaker(hit.point, true);
                }
                else if (hit.collider.tag == TAG_GROUND)
                {
                    // The hit is snapped to a grid position first, so the row test, the occupant
                    // lookup and the destination all use the snapped point.
                    Vector3 moveTargetPos = GroundManager.GetPosFromCharaPos(hit.point);
                    int y = GroundManager.GetGroundX(moveTargetPos);
                    if(y >= GroundManager.moveLine )
                    { 
                        CharaBehavior targetChara = GetCharaInGrid(moveTargetPos);
                        // Releasing on the unit's own cell issues nothing; a cell held by another
                        // unit is still accepted as a destination.
                        if (targetChara != currentChara)
                        {
                            UpdateFieldMaker(moveTargetPos);
                            saveGroundTargetInfo(moveTargetPos);
                            currentChara._moveInfo.RequestMoveTarget(moveTargetPos, true);
                            // Hides the field and removes itself once the unit is within 0.1 of
                            // the destination, or once another unit stands within 0.1 of that cell
                            // and is not in Wait.
                            CharaStateCheck = () =>
                            {
                                CharaBehavior chara = GetCharaInGrid(moveTargetPos);
                                if (chara != null && chara != currentChara)
                                {
                                    if (Vector3.Distance(chara.transform.position, moveTargetPos) < 0.1f && chara._animInfo.state != eCharaState.Wait)
                                    {
                                        _TargetField.gameObject.SetActive(false);
                                        CharaStateCheck = null;
                                    }
                                }
                                if (Vector3.Distance(currentChara.transform.position, moveTargetPos) < 0.1f)
                                {
                                    _TargetField.gameObject.SetActive(false);
                                    CharaStateCheck = null;
                                }
                            };
                        }
                    }
                    else
                    {
                        // Same plane intersection as the drag path; here the first enemy along
                        // that direction becomes the attack target.
                        Vector3 player_pos = currentChara.CenterPos;
                        Vector3 screen_pos_to_world_pos;
                        // Enemyが壁で見えないと終わるので、Rayキャストを前提とします
                        screen_pos_to_world_pos = new Vector3();
                        var distance_to_plane = (player_pos.y - ray.origin.y) / ray.direction.y;
                        screen_pos_to_world_pos.x = ray.origin.x + (ray.direction.x * distance_to_plane);
                        screen_pos_to_world_pos.y = player_pos.y;
                        screen_pos_to_world_pos.z = ray.origin.z + (ray.direction.z * distance_to_plane);
                        RaycastHit rungHit;
                        if (Physics.Raycast(player_pos, Vector3.Normalize(screen_pos_to_world_pos - player_pos), out rungHit, float.MaxValue, (1 << LayerMask.NameToLayer("Enemy")) | (1 << LayerMask.NameToLayer("Enemy_Ship"))))
                        {
                            if (BattleManager.Get()._isSetupFinish)
                            {
                                if (rungHit.collider.gameObject.layer == LayerMask.NameToLayer("Enemy"))
                                {
                                    CharaBehavior target_chara = rungHit.collider.transform.parent.GetComponent<CharaBehavior>();
                                    if (target_chara != null)
                                    {
                                        FingerUpCastedChara(target_chara, Vector3.zero);
                                    }
                                }
                                else if (rungHit.collider.gameObject.layer == LayerMask.NameToLayer("Enemy_Ship"))
                                {
                                    CharaBehavior target_chara = rungHit.collider.transform.parent.parent.GetComponent<CharaBehavior>();
                                    if (target_chara != null)
                                    {
                                        FingerUpCastedChara(target_chara, Vector3.zero);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The line is removed on every release that had a selected unit, whether or not an
            // order was given.
            LineLineOff();
        }
        else
        {
            // With no selected unit, a release only hides whichever markers exist.
            if(_TargetField != null)
            {
                _TargetField.gameObject.SetActive(false);
            }
            if( _TargetCursor != null)
            {
                _TargetCursor.gameObject.SetActive(false);
            }
        }
        // Every release that gets this far ends the gesture and clears both the mode and the
        // judgment.
        _dragMode = DragMode.None;
        moveJud = MovementJudgment.None;
    }

    /// <summary>
    /// Records that the selected unit's last order targets a character: it marks the kind as Chara,
    /// adds or updates the target index and type, and removes any ground order. It requires
    /// currentChara to be set.
    /// </summary>
    void saveCharaTargetInfo(CharaBehavior target)
    {
        Tuple<int, MakerSaveType> info1 = Array.Find(makerSaveInfoList.ToArray(), (t) => t.Item1 == currentChara._charaParamInfo.index);
        if( info1 != null)
        {
            info1.Item2 = MakerSaveType.Chara;
        }
        else
        {
            makerSaveInfoList.Add( new Tuple<int, MakerSaveType>(currentChara._charaParamInfo.index, MakerSaveType.Chara));
        }
        Tuple<int, int, eCharaType, Vector3> info2 = Array.Find(charaMakerInfoList.ToArray(), (t) => t.Item1 == currentChara._charaParamInfo.index);
        if ( info2 != null)
        {
            info2.Item2 = target._charaParamInfo.index;
            info2.Item3 = target._charaParamInfo.type;
        }
        else
        {
            charaMakerInfoList.Add( new Tuple<int, int, eCharaType, Vector3>(currentChara._charaParamInfo.index, target._charaParamInfo.index, target._charaParamInfo.type, target.transform.position));
        }
        Tuple<int, Vector3> info3 = Array.Find(groundMakerInfoList.ToArray(), (t) => t.Item1 == currentChara._charaParamInfo.index);
        if (info3 != null)
        {
            groundMakerInfoList.Remove(info3);
        }
    }

    /// <summary>
    /// Ground counterpart: marks the kind as Field, adds or updates the destination, and removes
    /// any character order for the selected unit.
    /// </summary>
    void saveGroundTargetInfo(Vector3 savePos )
    {
        Tuple<int, MakerSaveType> info1 = Array.Find(makerSaveInfoList.ToArray(), (t) => t.Item1 == currentChara._charaParamInfo.index);
        if (info1 != null)
        {
            info1.Item2 = MakerSaveType.Field;
        }
        else
        {
            makerSaveInfoList.Add(new Tuple<int, MakerSaveType>(currentChara._charaParamInfo.index, MakerSaveType.Field));
        }
        Tuple<int, Vector3> info2 = Array.Find(groundMakerInfoList.ToArray(), (t) => t.Item1 == currentChara._charaParamInfo.index);
        if (info2 != null)
        {
            info2.Item2 = savePos;
        }
        else
        {
            groundMakerInfoList.Add(new Tuple<int, Vector3>(currentChara._charaParamInfo.index, savePos));
        }
        Tuple<int, int, eCharaType, Vector3> info3 = Array.Find(charaMakerInfoList.ToArray(), (t) => t.Item1 == currentChara._charaParamInfo.index);
        if (info3 != null)
        {
            charaMakerInfoList.Remove(info3);
        }
    }

    /// <summary>
    /// Returns the living unit of the requested type under the finger, found through a character
    /// collider, a ship's grandparent or the occupant of the touched grid cell. It returns null
    /// without a camera, on a miss, or for the wrong type.
    /// </summary>
    private CharaBehavior GetFingerPosChara(Vector2 fingerPos, eCharaType chara_type)
    {
        if (_BattleCamera == null )
            return null;

        var ray = _BattleCamera.ScreenPointToRay(fingerPos);
        RaycastHit hit;
        if (phisicsRaycast(ray, out hit, float.MaxValue, RayHitLayer))
        {
            if (hit.collider.tag == TAG_CHARA)
            {
                var targetChara = hit.collider.transform.parent.GetComponent<CharaBehavior>();
                if (targetChara != null && targetChara.IsAlive() && targetChara._charaParamInfo.type == chara_type)
                {
                    return targetChara;
                }
            }
            else if (hit.collider.tag == TAG_SHIP)
            {
                var targetChara = hit.collider.transform.parent.parent.GetComponent<CharaBehavior>();
                if (targetChara != null && targetChara.IsAlive() && targetChara._charaParamInfo.type == chara_type)
                {
                    return targetChara;
                }
            }
            else if (hit.collider.tag == TAG_GROUND)
            {
                CharaBehavior targetChara = GetCharaInGrid(hit.point);
                if (targetChara != null && targetChara.IsAlive() && targetChara._charaParamInfo.type == chara_type)
                {
                    return targetChara;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The field is shown tilted when the row is at or beyond moveLine or outOfRange is set, and is
    /// otherwise hidden though still moved. Its position is assigned after GetTargetField because
    /// that call resets the local transform.
    /// </summary>
    private void UpdateFieldMaker( Vector3 pos, bool outOfRange = false )
    {
        var isTilt = false;
        var y = GroundManager.GetGroundX(pos);
        if (y >= GroundManager.moveLine || outOfRange)
        {
            isTilt = true;
        }
        var targetField = GetTargetField(FieldColor, isTilt);
        targetField.transform.position = GroundManager.GetPosFromCharaPos(pos);
        if( _TargetCursor != null)
            _TargetCursor.SetActive(false);
        targetChara = null;
    }

    /// <summary>
    /// A controllable target gets a cursor colored by side, parented to its transform and offset
    /// toward the camera. An uncontrollable one only hides the cursor, and the same target again
    /// changes nothing. The field is hidden in every case.
    /// </summary>
    private void UpdateCharaMaker(CharaBehavior chara)
    {
        if (chara == null)
            return;

        if (chara._charaStatus.unControl)
        {
            GetTargetCursor(PlayerColor, false);
        }
        else if (targetChara != chara)
        {
            targetChara = chara;
            GameObject cursor = GetTargetCursor(targetChara._charaParamInfo.IsPlayerChara? PlayerColor : EnemyColor, true );
            cursor.transform.parent = targetChara._transform;
            UpdateCharaMakerPos(targetChara.transform.position);
        }
        if ( _TargetField != null)
            _TargetField.SetActive(false);
    }

    /// <summary>
    /// The cursor is a child of the target, so it gets a local offset. For a target at (0,1,0) and
    /// a camera at (0,10.5,-10), the direction is (0,10,-10), its normalized form is about
    /// (0,0.707,-0.707), and with MarkerOfffsetY 2 the cursor lands at about (0,1.41,-1.41). It
    /// needs _TargetCursor to exist.
    /// </summary>
    private void UpdateCharaMakerPos(Vector3 targetPos)
    {
        targetPos -= Vector3.up * currentMarkOffsetY;
        var cameraTransform = RotPosUtility.GetCameraTransform();
        if ( cameraTransform != null) {
            var pos = cameraTransform.position - targetPos;
            _TargetCursor.transform.localPosition = pos.normalized * MarkerOfffsetY;
        }
    }
    /// <summary>
    /// Drops the pending checks, turns off the previous unit's range displays and highlight, and
    /// hides both markers. It then switches to the new unit and rebuilds the check that matches its
    /// saved order.
    /// </summary>
    private void SelectCharacter(CharaBehavior previous, CharaBehavior current)
    {
        if(CharaStateCheck != null)
            CharaStateCheck = null;
        if( CharaSkillRangeStateCheck != null)
            CharaSkillRangeStateCheck = null;
        if (currentChara != null)
        {
            currentChara._marker.MindRangeState = CharaMarker.DispMindRangeState.Off;
            currentChara._marker.RangeStage = CharaMarker.DispRangeState.Off;
            currentChara._marker.JobRangeState = CharaMarker.DispJobRangeState.Off;
            SelectCharaInfo(false);
        }
        if( _TargetField != null)
            _TargetField.SetActive(false);
        if (_TargetCursor != null)
            _TargetCursor.SetActive(false);
        TargetClear();

        currentChara = current;

        if ( current != null)
        {
            // The selection range display is shown only in battle mode and is forced Off in PvP.
            if (EnemyManager.Get().IsBattleMode)
            {
                if ( BattleDataManager.battle.rule.isPVP ) {
                    currentChara._marker.RangeStage = CharaMarker.DispRangeState.Off;
                }
                else {
                    currentChara._marker.RangeStage = CharaMarker.DispRangeState.SelectCharaON;
                }
            }
            switch(GetSaveType(currentChara))
            {
                case MakerSaveType.Field:
                    Tuple<int, Vector3> makerInfo = Array.Find(groundMakerInfoList.ToArray(), (t) => t.Item1 == current._charaParamInfo.index);
                    if ( makerInfo != null)
                    {
                        // Keeps the field on the saved destination until the unit is within 0.1 of
                        // it or is in Wait, then forgets the order; an inactive unit only has the
                        // field hidden.
                        CharaStateCheck = () =>
                        {
                            if (currentChara != null && currentChara._charaParamInfo.isActive)
                            {
                                if (Vector3.Distance(currentChara.transform.position, makerInfo.Item2) < 0.1f  || currentChara._animInfo.state == eCharaState.Wait)
                                {
                                    groundMakerInfoList.Remove(makerInfo);
                                    GetTargetField(FieldColor, false);
                                    CharaStateCheck = null;
                                }
                                else
                                {
                                    var target = GetTargetField(FieldColor, true);
                                    target.transform.position = makerInfo.Item2;
                                }
                            }
                            else
                            {
                                GetTargetField(FieldColor, false);
                            }
                        };
                    }
                    break;
                case MakerSaveType.Chara:
                    Tuple<int, int, eCharaType, Vector3> charaMakerInfo = Array.Find(charaMakerInfoList.ToArray(), (t) => t.Item1 == currentChara._charaParamInfo.index);
                    if ( charaMakerInfo != null)
                    {
                        // A player target keeps the cursor following it until the selected unit is
                        // within 0.1 of the target's recorded position or is in Wait. If the
                        // target is missing or inactive, the entry is dropped and the cursor
                        // hidden.
                        if( charaMakerInfo.Item3 == eCharaType.PLAYER)
                        {
                            var players = FindChara.GetMemberList(eCharaType.PLAYER, false, false, false);
                            CharaBehavior player = Array.Find(players.ToArray(), (t) => t._charaParamInfo.index == charaMakerInfo.Item2);
                            UpdateCharaMaker(player);
                            CharaStateCheck = () =>
                            {
                                if(player != null && player._charaParamInfo.isActive)
                                {
                                    if (Vector3.Distance(currentChara.transform.position, charaMakerInfo.Item4) < 0.1f || currentChara._animInfo.state == eCharaState.Wait)
                                    {
                                        charaMakerInfoList.Remove(charaMakerInfo);
                                        GetTargetCursor(PlayerColor, false);
                                        CharaStateCheck = null;
                                    }
                                    else
                                    {
                                        UpdateCharaMakerPos(player.transform.position);
                                    }
                                }
                                else
                                {
                                    charaMakerInfoList.Remove(charaMakerInfo);
                                    GetTargetCursor(PlayerColor, false);
                                }
                            };
                        }
                        else
                        {
                            // An enemy target keeps the cursor following it until it is missing or
                            // inactive, then the entry is dropped, the cursor hidden and the check
                            // removed.
                            var enemys = FindChara.GetMemberList(eCharaType.ENEMY, false, false, false);
                            CharaBehavior enemy = Array.Find(enemys.ToArray(), (t) => t._charaParamInfo.index == charaMakerInfo.Item2);
                            UpdateCharaMaker(enemy);
                            CharaStateCheck = () =>
                            {
                                if (enemy != null && enemy._charaParamInfo.isActive)
                                {
                                    UpdateCharaMakerPos(enemy.transform.position);
                                }
                                else
                                {
                                    charaMakerInfoList.Remove(charaMakerInfo);
                                    GetTargetCursor(EnemyColor, false);
                                    CharaStateCheck = null;
                                }
                            };
                        }
                    }
                    break;
            }
            SelectCharaInfo(true);
        }
    }


    /// <summary>
    /// On false, remembers whether the field was visible and hides it; on true, shows it only if it
    /// was visible then. A field already hidden at the false call therefore stays hidden, and since
    /// the flag starts false, a true call before any false call does nothing.
    /// </summary>
    public void SetTargetFieldActive(bool active)
    {
        if (_TargetField == null)
        {
            return;
        }
        if( active == false)
        {
            isTargetFieldActive = _TargetField.activeSelf;
        }
        if (isTargetFieldActive == false)
            return;
        _TargetField.SetActive(active);
    }

    #region GetObject
    /// <summary>
    /// Creates the field lazily and colors it only at creation, so later color arguments are
    /// ignored. The entry animation plays on creation and whenever a hidden field is asked to show.
    /// </summary>
    private GameObject GetTargetField(Color color, bool active)
    {
        if (_TargetField == null)
        {
            _TargetField = Instantiate(_objTargetTilt);
            _TargetField.SetActive(true);
            MeshRenderer[] mrs = _TargetField.GetComponentsInChildren<MeshRenderer>();
            foreach (var mr in mrs)
            {
                mr.material.color = color;
            }
            PlayTargetFieldAnim();
        }

        if (_TargetField.activeSelf == false && active == true)
        {
            PlayTargetFieldAnim();
        }

        // The local transform is reset on every call, so callers must set the position afterwards.
        _TargetField.transform.ResetLocalTransform();
        _TargetField.SetActive(active);

        return _TargetField;
    }

    /// <summary>
    /// Adds an AnimationController if none is present, plays ENTRY, and in its completion callback
    /// switches to a looping STAND.
    /// </summary>
    private void PlayTargetFieldAnim()
    {
        var animCtrl = _TargetField.GetComponent<AnimationController>();
        if (animCtrl == null)
        {
            animCtrl = _TargetField.AddComponent<AnimationController>();
        }
        animCtrl.PlayAnim(ANIM_NO.ENTRY, 0.0f, null, delegate (GameObject go)
        {
            animCtrl.SetMode(ANIM_NO.STAND, WrapMode.Loop);
            animCtrl.PlayAnim(ANIM_NO.STAND);
        });
    }

    /// <summary>
    /// Creates the cursor lazily, then recolors it and restarts its entry animation on every call,
    /// even when the cursor is being hidden.
    /// </summary>
    private GameObject GetTargetCursor(Color color, bool active )
    {
        if (_TargetCursor == null)
        {
            _TargetCursor = Instantiate(_objTargetCursor);
        }
        _TargetCursor.transform.ResetLocalTransform();
        _TargetCursor.gameObject.SetActive(true);
        MeshRenderer[] mrs = _TargetCursor.GetComponentsInChildren<MeshRenderer>();
        foreach (var mr in mrs)
        {
            mr.material.color = color;
        }

        var animCtrl = _TargetCursor.AddComponentOnce<AnimationController>();
        animCtrl.PlayAnim(ANIM_NO.ENTRY, 0.0f, null, delegate (GameObject go)
        {
            animCtrl.SetMode(ANIM_NO.STAND, WrapMode.Loop);
            animCtrl.PlayAnim(ANIM_NO.STAND);
        });

        _TargetCursor.SetActive(active);

        return _TargetCursor;
    }

    /// <summary>
    /// The position is used only when the line is created; afterwards Update moves the start each
    /// frame.
    /// </summary>
    private LineRenderer GetLineRenderer(Vector3 pos)
    {
        if (_lineRenderer == null)
        {
            _lineRenderer = Instantiate(_lineRendererPrefab);
            _lineRenderer.SetPosition(LineStart, pos);
        }
        return _lineRenderer;
    }
    #endregion

    /// <summary>
    /// Showing swaps the unit's normal marker for its current-selection object and starts blinking;
    /// hiding reverses that. It requires currentChara to be set.
    /// </summary>
    private void SelectCharaInfo(bool disp)
    {
        if (currentChara._marker == null) return;
        if (disp)
        {
            if (currentChara._marker.CurrentObject != null)
            {
                currentChara._marker.CurrentObject.SetActive(true);
            }
            currentChara._marker.MarkerObject.SetActive(false);
        }
        else
        {
            if (currentChara._marker.CurrentObject != null)
            {
                currentChara._marker.CurrentObject.SetActive(false);
            }
            currentChara._marker.MarkerObject.SetActive(true);
        }
        currentChara.SetMarkerBlink(disp);
    }

    /// <summary>
    /// Destroys the whole line object, so the next GetLineRenderer call instantiates a fresh one.
    /// </summary>
    private void LineLineOff()
    {
        if (_lineRenderer != null)
        {
            Destroy(_lineRenderer.gameObject);
            _lineRenderer = null;
        }
    }

    private void TargetClear()
    {
        if (targetChara != null)
        {
            targetChara = null;
        }
    }

    /// <summary>
    /// Returns None when the unit has never been given an order here.
    /// </summary>
    private MakerSaveType GetSaveType(CharaBehavior chara)
    {
        Tuple<int, MakerSaveType> makerInfo = Array.Find(makerSaveInfoList.ToArray(), (t) => t.Item1 == chara._charaParamInfo.index);
        if (makerInfo != null)
        {
            return makerInfo.Item2;
        }
        return MakerSaveType.None;
    }

    /// <summary>
    /// Snaps both the given point and each living unit's position to the grid and returns the first
    /// match; Unity's Vector3 equality tolerates tiny float differences.
    /// </summary>
    private CharaBehavior GetCharaInGrid(Vector3 pos)
    {
        Vector3 gridPos = GroundManager.GetPosFromCharaPos(pos);
        return CharaManager.Search(TagChara.All, TagMove.All, TagStatus.Alive).FirstOrNull(chara =>
        {
            Vector3 referPos = GroundManager.GetPosFromCharaPos(chara.transform.position);
            return gridPos == referPos;
        });
    }

    /// <summary>
    /// Called while dragging over a unit; it first cancels the pending per-frame check.
    /// </summary>
    private void FingerMoveingCastedChara(CharaBehavior chara, Vector3 shipTarget)
    {
        if (CharaStateCheck != null)
            CharaStateCheck = null;
        if (!chara.IsAlive())
        {
            GetTargetCursor(OtherColor, false);
        }
        else if (currentChara == chara)
        {
            // Pointing back at the selected unit moves the field to it and then hides it.
            UpdateFieldMaker(chara._transform.position, false);
            GetTargetField(FieldColor, false);
        }
        else if (( chara._charaParamInfo.IsPlayerChara && chara._moveInfo.isMoveReq == false ) || (BattleManager.Get()._isSetupFinish && chara._charaParamInfo.IsEnemyChara))
        {
            // Idle player units, and enemies once battle setup has finished, get the cursor.
            UpdateCharaMaker(chara);
        }
        else if (chara._battleParamInfo.moveType == MOVE_TYPE.MAP_CHIP)
        {
            UpdateCharaMaker(chara);
        }
    }

    /// <summary>
    /// Turns a release over a unit into an order; dead or uncontrollable units are ignored.
    /// </summary>
    void FingerUpCastedChara(CharaBehavior chara, Vector3 shipTarget)
    {
        if (!chara.IsAlive())
            return;

        if (chara._charaStatus.unControl)
            return;

        if (chara._charaParamInfo.IsEnemyChara && BattleManager.Get()._isSetupFinish)
        {
            if (chara._moveInfo.isMoveReq)
            {
                GetTargetField(FieldColor, false);
            }
            SeManager.PlaySE(SEBattleDef.SELECT_TARGET);
            // Issues the attack order, shows the cursor, saves the order, and installs a check
            // that keeps the cursor on the enemy until it becomes inactive.
            currentChara._moveInfo.RequestEnemyTarget(chara, shipTarget, true);
            UpdateCharaMaker(chara);
            TargetClear();
            saveCharaTargetInfo(chara);
            CharaStateCheck = () =>
            {
                if (chara == null || !chara._charaParamInfo.isActive )
                {
                    GetTargetCursor(EnemyColor, false);
                    CharaStateCheck = null;
                }
                else
                {
                    UpdateCharaMakerPos(chara.transform.position);
                }
            };
        }
        else if (chara._charaParamInfo.IsPlayerChara && currentChara != chara)
        {
            // Releasing on a map-chip unit only hides both markers.
            if( chara._battleParamInfo.moveType == MOVE_TYPE.MAP_CHIP )
            {
                GetTargetCursor(OtherColor, false);
                GetTargetField(OtherColor, false);
                return;
            }
            // A player unit that is already moving is not swapped, and only the field is hidden.
            if (chara._moveInfo.isMoveReq)
            {
                GetTargetField(FieldColor, false);
            }
            else if (_dragMode == DragMode.Dragging || chara._battleParamInfo.moveType == MOVE_TYPE.SHIP)
            {
                // 重なり時の抑止（swap)
                Vector3 current_cp = currentChara.transform.position;
                // Swap: the selected unit moves to the other's snapped cell, and the other unit
                // moves to the selected unit's original snapped cell unless it is a ship. The
                // cursor is hidden when the selected unit comes within 0.1 of the new cell.
                Vector3 moveTargetPos = GroundManager.GetPosFromCharaPos(chara.transform.position);
                currentChara._moveInfo.RequestMoveTarget(moveTargetPos, true);
                if ( chara._battleParamInfo.moveType != MOVE_TYPE.SHIP)
                    chara._moveInfo.RequestMoveTarget( GroundManager.GetPosFromCharaPos(current_cp), true);

                UpdateCharaMaker(chara);
                TargetClear();
                saveCharaTargetInfo(chara);
                CharaStateCheck = () =>
                {
                    if (Vector3.Distance(currentChara.transform.position, moveTargetPos) < 0.1f)
                    {
                        GetTargetCursor(PlayerColor, false);
                        CharaStateCheck = null;
                    }
                    else
                    {
                        UpdateCharaMakerPos(chara.transform.position);
                    }
                };
            }
        }
    }

	/// <summary>
	/// Thin wrapper over Physics.Raycast that returns whether anything was hit and fills the hit on
	/// success.
	/// </summary>
	private bool phisicsRaycast( Ray ray, out RaycastHit hit, float distance, int mask ) {
		bool rayHit = Physics.Raycast(ray, out hit, distance, mask);
		return rayHit;
	}

    /// <summary>
    /// Both branches clear the drag; a battle wave enables input and any other wave mode disables
    /// it.
    /// </summary>
    void OnWaveModeChange(WaveMode current)
    {
        if (current.IsBattle())
        {
            ResetDrag();
            enabled = true;
        }
        else
        {
            ResetDrag();
            enabled = false;
        }
    }

    /// <summary>
    /// Pausing toggles input only during battle mode and the battle sequence; outside them the
    /// enabled state is left alone.
    /// </summary>
    void OnBattlePauseModeChange(bool isGamePausing)
    {
        if ( BattleDataManager.battle.rule.isPVP )
            return;

        if (EnemyManager.Get().IsBattleMode && BattleManager.Get().IsBattleSequence)
        {
            enabled = !isGamePausing;
        }
    }

    /// <summary>
    /// Any sequence other than Battle clears the drag and disables input; the win and lose wait
    /// sequences additionally reset every marker and saved order.
    /// </summary>
    void OnBattleSequenceChange(BattleManager.eBattleSeq current)
    {
        if (current != BattleManager.eBattleSeq.Battle)
        {
            ResetDrag();
            enabled = false;
            if(current == BattleManager.eBattleSeq.WinWait || current == BattleManager.eBattleSeq.ResultLoseWait )
            {
                ResetAll();
            }
        }
    }

    /// <summary>
    /// 船上ユニットのアクションボタン押下状態のセット
    /// </summary>
    /// <param name="enable"></param>
    public void SetBattleShipActionBtnFlag(bool enable)
    {
        // While true, all three finger handlers return at once; only this setter and Awake's
        // initial false change the flag.
        this.battleShipActionBtnExec = enable;
    }
}
