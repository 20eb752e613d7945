/*
 * Represents one grid-overlay chip of the field map. Create instantiates the prefab, parents it
 * under CharaTrans and calls Init with the MAP_CHIP depth. Init adds a BoxCollider and places the
 * chip at the field's centre. Static helpers convert between 64-unit chip cells, world positions
 * and NGUI UI-camera positions. Overrides supply the atlas, a 64x64 scale and one sprite name for
 * every cell.
 */
using UnityEngine;
public class FieldMapChip : FieldMapChipBase {
    private const string MapChipPrefab =
        "Assets/Design/FieldMap/Map/Prefab/field_mapchip.prefab";
    public FieldMapChip() { }
    protected override void Awake() { }
    protected override void Start() { }
    protected override void Update() {
        // Runs the grid-option update before the base class's per-frame update.
        DelayUpdateWinthOption(MultiOptionContex.EnabelGrid);
        base.Update();
    }
    protected override void OnDestroy() { }
    public static FieldMapChip Create(int x, int y) {
        GameObject resource =
            Instantiate(ResourceLoader.Load(MapChipPrefab)) as GameObject;
        // Returns null when the loaded prefab does not instantiate as a GameObject, so callers
        // must check.
        if (resource == null) {
            return null;
        }
        resource.transform.parent =
            FieldMapManager.Inst.CharaTrans;
        FieldMapChip chip =
            resource.GetComponent<FieldMapChip>();
        chip.Init(x, y, FieldMapResource.Inst.ResourceDepth
            [FieldMapResource.ATLAS_TYPE.MAP_CHIP]);
        return chip;
    }

    public void Init(int x, int y, float depth) {
        InitBase(x, y, depth);
        // AddComponent adds a new BoxCollider on each Init call.
        gameObject.AddComponent<BoxCollider>();
        float halfSizeX = FieldMapManager.Inst.FieldSizeX * 0.5f;
        float halfSizeY = FieldMapManager.Inst.FieldSizeY * 0.5f;
        // For a 1280x960 field this is (640, 480).
        SetWorldPositon(new Vector3(halfSizeX, halfSizeY, 0f));
        SetCreateEnd();
    }

    public void ActiveMeshRender(bool active) {
        meshRenderer.enabled = active;
    }

    public static Vector3 ChipPosToWorldPos(float x, float y) {
        // The casts truncate toward zero: 2.9 becomes 2, and -0.5 becomes 0.
        return ChipPosToWorldPos((int) x, (int) y);
    }
    public static Vector3 ChipPosToWorldPos(int x, int y) {
        // Gives the cell centre: cell 3 maps to 3*64+32 = 224.
        float posX = x * 64f + 32f;
        float posY = y * 64f + 32f;
        return new Vector3(posX, posY);
    }

    public static Vector2 WorldPosToChipPos(Vector3 wPos) {
        int chipX = WorldXToChipX(wPos.x);
        int chipY = WorldYToChipY(wPos.y);
        return new Vector2(chipX, chipY);
    }
    public static int WorldXToChipX(float x) {
        // Floor sends negative positions to negative cells: -10 gives -1, and 224 gives back 3.
        return Mathf.FloorToInt(x / 64f);
    }
    public static int WorldYToChipY(float y) {
        return Mathf.FloorToInt(y / 64f);
    }
    public static Vector3 FieldPosToNguiPos(Vector3 fieldPos) {
        // Falls back to zero when no field manager exists.
        if (FieldMapManager.Inst == null) {
            return Vector3.zero;
        }
        Camera fieldCamera =
            FieldMapManager.Inst.FieldCamera.FieldCamera;
        // Goes from world to screen through the field camera, then from screen to world through
        // the current NGUI camera, and flattens z onto the UI plane.
        var screenPos = fieldCamera.WorldToScreenPoint(fieldPos);
        var nguiPos =
            UICamera.currentCamera.ScreenToWorldPoint(screenPos);
        nguiPos.z = 0f;
        return nguiPos;
    }
    protected override UIAtlas GetAtlas() {
        return FieldMapResource.Inst.
            GetAtlas(FieldMapResource.ATLAS_TYPE.MAP_CHIP);
    }
    protected override void SetScale() {
        scaleX = 64f;
        scaleY = 64f;
    }
    protected override string GetSpriteName(int x, int y) {
        // Every cell shares one sprite; x and y are unused.
        return "multi_mapgrid_basecolor_wh";
    }
}
