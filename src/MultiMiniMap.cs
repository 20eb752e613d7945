/*
 * Draws the multiplayer minimap: a background scaled to fit the field, icons for the player,
 * facilities and bosses, and a rectangle showing the camera's view. Setup must run first; it fixes
 * the magnification, sizes the background and creates the player and facility icons. Each frame
 * Update resizes and moves the view rectangle and the player icon, and while the rectangle is
 * pressed, or after a tap on the background, moves the field camera to the touched spot.
 * MiniMapPos and WorldMapPos convert between field and minimap coordinates and undo each other.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiMiniMap : MonoBehaviour
{
    private const string PrefabPath = "Assets/Design/FieldMap/UI/Prefab/MiniMap/";
    // ミニマップ最大サイズ
    private const float MAX_MINI_MAP_SIZE_X = 226f;
    private const float MAX_MINI_MAP_SIZE_Y = 226f;

    private readonly Color PlayerHintColor        = new Color(0f, 1f, 1f);
    private readonly Color FacilityHintColor      = Color.gray;
    private readonly Color AllyCaptainsHintColor  = Color.green;
    private readonly Color EnemyHintColor         = Color.red;

	/// <summary>
	/// The facility entry is a format string taking the facility's img number with three digits,
	/// e.g. 5 becomes spr_minimap_fort_005.
	/// </summary>
	private readonly Dictionary<MultiMiniMapData.IconType, string> PrefabNameDir = new Dictionary<MultiMiniMapData.IconType, string>() {
        {MultiMiniMapData.IconType.PLAYER,      "spr_minimap_player"},
        {MultiMiniMapData.IconType.BIG_BOSS,    "spr_minimap_boss"},
        {MultiMiniMapData.IconType.MIDDLE_BOSS, "spr_minimap_boss_m"},
        {MultiMiniMapData.IconType.FACILITY,    "spr_minimap_fort_{0:D3}"},
    };

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Inst is null while no minimap exists.
    /// </summary>
    private static MultiMiniMap inst;

    // 背景
    [SerializeField]
    private Transform bgTrans;
    // 背景
    [SerializeField]
    private UISprite bgSprite;
    // 枠スプライト
    [SerializeField]
    private UISprite rangeSprite;
    // 背景の当たり判定
    [SerializeField]
    private UIEventListener bgSprite_col;
    // 枠スプライトの当たり判定
    [SerializeField]
    private UIEventListener rangeSprite_col;

    // カメラ
    private FieldMapCamera fieldCamera;
    // プレイヤー座標
    private GameObject playerHint;

    // 倍率
    private float magnification;

    // ドラッグ判定
    private bool mbPress;
    /// <summary>
    /// Set by a tap on the background and cleared after the next Update acts on it, so a tap moves
    /// the camera once; mbPress instead stays true for as long as the rectangle is held.
    /// </summary>
    private bool mbClick;

    // 枠寄せ判定
    private bool checkOutside;

    public static MultiMiniMap Inst {
        get {
            return MultiMiniMap.inst;
        }
    }

    public bool IsPressed {
        get {
            return this.mbPress;
        }
    }

    public bool CheckOutside {
        get {
            return this.checkOutside;
        }
    }

	// ------------------------------------
	// Unity routine
	// ------------------------------------
    void Awake() {
        MultiMiniMap.inst = this;
    }
    void Start() {
        // onPress passes true on press and false on release, which sets and clears mbPress and
        // checkOutside together.
        this.bgSprite_col.onClick = OnClickCheckArea;
        this.rangeSprite_col.onPress = OnClickCheckCamera;
    }

    void Update() {
        this.UpdateRangeScale();
        this.UpdatePlayerPoison();

        this.UpdateRangePosion();

        if (this.mbPress || this.mbClick) {
            this.MovedCamera();
            this.mbClick = false;
        }

    }

    void OnDestroy() {
        MultiMiniMap.inst = null;
    }

    public void Setup(float fieldSizeX, float fieldSizeY, FieldMapCamera fieldCamera, SSvMultiFacility[] facilityData)
    {
        this.fieldCamera = fieldCamera;
        // The smaller ratio fits both axes within 226×226; a 2048×1024 field gives min(0.1104,
        // 0.2207) = 0.1104 and a background of 226×113.
        this.magnification = Mathf.Min(
            MultiMiniMap.MAX_MINI_MAP_SIZE_X / fieldSizeX,
            MultiMiniMap.MAX_MINI_MAP_SIZE_Y / fieldSizeY);

        this.bgSprite.width = Mathf.RoundToInt(fieldSizeX * this.magnification);
        this.bgSprite.height = Mathf.RoundToInt(fieldSizeY * this.magnification);

        // プレイヤー
        this.CreatePlayerIcon();

        // 要塞
        this.CreateFacilityIcon(facilityData);

        //　プレイヤー座標の更新
        this.UpdatePlayerPoison();

        // 表示範囲の更新
        this.UpdateRangeScale();

        // 表示位置
        this.UpdateRangePosion();
    }

    public GameObject CreateBossIcon(FieldMapBoss boss) {
        // Boss type 0 gets the big boss icon and any other value the middle boss icon; the
        // position is set once here.
        var icon = this.CreateIcon(boss.BossBaseData.type == 0 ? MultiMiniMapData.IconType.BIG_BOSS : MultiMiniMapData.IconType.MIDDLE_BOSS); 
        var worldPos = boss.transform.position;
        MiniMapPos(ref worldPos);
        icon.transform.localPosition = worldPos;

        return icon;
    }

    public void TouchEnable(bool active) {
        // Switches both colliders together, so tap and press input on the minimap are enabled or
        // disabled as a pair.
        this.bgSprite_col.GetComponent<BoxCollider>().enabled = active;
        this.rangeSprite_col.GetComponent<BoxCollider>().enabled = active;
    }

    ///　関数

    // プレイヤーアイコン生成
    private void CreatePlayerIcon() {
        this.playerHint = this.CreateIcon(MultiMiniMapData.IconType.PLAYER);
        this.UpdatePlayerPoison();
    }

    // 要塞情報の生成
    private void CreateFacilityIcon(SSvMultiFacility[] facilityData) {
        // Null or empty data creates no facility icons.
        if (facilityData == null)
        {
            return;
        }
        if (facilityData.Length <= 0)
        {
            return;
        }

        for (var i=0; i<facilityData.Length; ++i) {
            // Each facility's img selects its prefab, and its chip x, y go to world space and then
            // to minimap space.
            var go = GameObject.Instantiate(ResourceLoader.Load(PrefabPath + string.Format(this.PrefabNameDir[MultiMiniMapData.IconType.FACILITY], facilityData[i].img) + ".prefab")) as GameObject;
            go.transform.parent = this.bgTrans;
            go.transform.localScale = Vector3.one;

            var worldPos = FieldMapChip.ChipPosToWorldPos(facilityData[i].x, facilityData[i].y);
            MiniMapPos(ref worldPos);

            go.transform.localPosition = worldPos;
        }
    }

    private GameObject CreateIcon(MultiMiniMapData.IconType iconType) {
        var go = GameObject.Instantiate(ResourceLoader.Load(PrefabPath +  this.PrefabNameDir[iconType] + ".prefab")) as GameObject;
        go.transform.parent = this.bgTrans;
        go.transform.localScale = Vector3.one;

        return go;
    }

    // ミニマップ内の四角を縮小
    private void UpdateRangeScale() {
        if (this.fieldCamera == null)
        {
            return;
        }

        // Doubles the rounded scaled camera size; a camera width of 600 at 0.1104 gives
        // round(66.2) = 66, so the rectangle is 132 wide.
        this.rangeSprite.width = Mathf.RoundToInt(this.fieldCamera.CameraWidth * this.magnification) * 2;
        this.rangeSprite.height = Mathf.RoundToInt(this.fieldCamera.CameraHeight * this.magnification) * 2;
    }

    private void UpdateRangePosion() {
        if (this.fieldCamera == null)
        {
            return;
        }

        var pos = this.fieldCamera.transform.position;
        this.MiniMapPos(ref pos);

        this.rangeSprite.transform.localPosition = pos;
    }

    // キャラの現在位置送る
    private void UpdatePlayerPoison() {
        // Returns quietly until the character manager, the player character and the player icon
        // all exist, so calling it from Update before Setup does nothing.
        if (FieldMapCharaManager.Inst == null)
        {
            return;
        }
        if (FieldMapCharaManager.Inst.PlayerChara == null)
        {
            return;
        }
        if (this.playerHint == null)
        {
            return;
        }
        var pos = FieldMapCharaManager.Inst.PlayerChara.transform.position;
        this.MiniMapPos(ref pos);

        this.playerHint.transform.localPosition = pos;
    }

    // スプライトのタップ位置
    private void MiniMapPos(ref Vector3 pos) {
        // Shifts by 256 on x and y, scales by magnification, then centres on the background
        // sprite; with 0.1104 and a 226×113 background, field point (0, 0) becomes (28.25 - 113,
        // 28.25 - 56.5) = (-84.75, -28.25). z is left as is.
        pos.x += 256;
        pos.y += 256;
        pos.x *= this.magnification;
        pos.y *= this.magnification;
        pos.x -= this.bgSprite.width * 0.5f;
        pos.y -= this.bgSprite.height * 0.5f;
    }

    private void OnClickCheckArea(GameObject btnObj) {
        this.mbClick = true;
    }
    private void OnClickCheckCamera(GameObject btnObj, bool state) {
        this.mbPress = state;
        this.checkOutside = state;
    }

    private void MovedCamera() {

        // Does nothing while FieldMapManager.Inst is null, control is locked, IsMoveNGDisp is set,
        // or the last UI raycast hit no collider; otherwise the hit point is taken into the
        // background sprite's local space and converted back to field coordinates.
        if (FieldMapManager.Inst == null) return;
        if (FieldMapManager.Inst.ControlLock()) return;
        if (FieldMapManager.Inst.IsMoveNGDisp) return;
        if (UICamera.lastHit.collider == null) return;

        // カメラ座標系
        var pos = this.bgSprite.transform.InverseTransformPoint(UICamera.lastHit.point);
        // 世界座標系
        this.WorldMapPos(ref pos);

        // When the condition holds the camera is sent to the point through MoveToTargetPosition
        // with 1f; otherwise it is set there directly.
        if ((this.mbClick == true) || (this.rangeSprite != null)) {
            // 指定した座標へ移動させる
            FieldMapManager.Inst.FieldCamera.MoveToTargetPosition(pos, 1f);
        } else {
            // カメラ移動
            FieldMapManager.Inst.FieldCamera.SetCameraPos(pos);
        }
    }

    /// <summary>
    /// Inverse of MiniMapPos with the steps in reverse order; magnification must already be set by
    /// Setup, or the division yields infinity.
    /// </summary>
    private void WorldMapPos(ref Vector3 pos) {
        pos.x += this.bgSprite.width * 0.5f;
        pos.y += this.bgSprite.height * 0.5f;
        pos.x /= this.magnification;
        pos.y /= this.magnification;
        pos.x -= 256;
        pos.y -= 256;
    }
}
