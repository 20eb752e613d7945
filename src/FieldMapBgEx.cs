/*
 * Builds the field background: a large textured quad grid centred on the field, a four-line frame
 * around the field bounds, and a scatter of smaller FieldMapBgExParts pieces. Create instantiates
 * the prefab and calls Init, which seeds the "MultiBG" random stream from the map id, centres the
 * object and starts DelayLoadCorutine. That coroutine waits for the material and first texture,
 * builds the mesh, waits for the remaining textures, places the parts and finally calls
 * SetCreateEnd. Mesh UVs and part placement run between RandomManager Push and Pop, so they draw
 * from a sequence seeded by the map id rather than from the global one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FieldMapBgEx : FieldMapChipBase
{
    private const string BGPrefab = "Assets/Design/FieldMap/Map/Prefab/field_map_bg2.prefab";
    private const string BGMaterial = "Assets/Design/FieldMap/Map/Materials/BG/field_bg_base.mat";
    private const string LineRenderObjPath = "Assets/Design/FieldMap/Map/Prefab/field_frame_line_renderer.prefab";
    private const string BG_TEXTURE_PATH = "Assets/Design/FieldMap/Map/Textures/Bg/Bg{0:D2}/bg{0:D2}_{1:D2}.png";

    // マップID
    private int mapId;
    // マップを型抜いた範囲
    private Rect mapRect;

    // テクスチャ
    private int texture_index;

    //　テクスチャ情報
    [SerializeField]
    private float field_scale = 0.75f; // 配置する範囲
    /// <summary>
    /// Fraction of each field dimension added to every part's random position; with a 2048-wide
    /// field this shifts x by 819.2.
    /// </summary>
    [SerializeField]
    private float field_offset_scale = 0.4f; // 配置をずらす割合
    /// <summary>
    /// Number of parts placed; it also sets the retry limit per part at field_max_parts * 5
    /// attempts.
    /// </summary>
    [SerializeField]
    private int field_max_parts = 50; // 配置する数
    /// <summary>
    /// Parsed in Awake; the first entry picks the base texture and the rest are drawn at random for
    /// the parts, so a value listed several times is chosen proportionally more often. Entries such
    /// as " 6" still parse, since int.TryParse accepts surrounding whitespace.
    /// </summary>
    [SerializeField]
    private string field_tex_parts_list = "0,9,9,9,9,9,9,9,9,9,9,9,3,6,6,6,6,6, 6, 6, 6,7,7,7,8";

    //　テクスチャパーツ情報
    private List<int> texture_index_list = new List<int>();


	//-------------------------------------------------
    // Unity routine
	//-------------------------------------------------
    protected override void Awake()
    {
        // Entries that fail to parse are dropped, so texture_index_list can be shorter than the
        // comma count, or empty.
        if (string.IsNullOrEmpty(field_tex_parts_list) == false)
        {
            var list = field_tex_parts_list.Split(new string[]{","}, StringSplitOptions.RemoveEmptyEntries);
            foreach(var s in list) {
                var index = 0;
                if (int.TryParse(s, out index)) {
                    texture_index_list.Add(index);
                }
            }
        }
    }

    protected override void Start()
    {}

    protected override void Update()
    {
        // 遅延描画
        this.DelayUpdate();
        base.Update();
    }

    /// <summary>
    /// Stops the coroutine first so no further load or placement step runs on a destroyed object,
    /// then releases the material and one texture path per list entry, matching the one
    /// DelayLoadData request the coroutine makes per entry.
    /// </summary>
    protected override void OnDestroy() {
        StopAllCoroutines();
        // 大きな紙
        this.UnLoadData(BGMaterial);

        //　小さかみ
        var index_list = GetTextTextureIndex();
        var num = index_list.Length;
        for (int i=00; i<num; ++i) {
            this.UnLoadData(this.GetTexturePath(mapId, index_list[i]));
        }
    }

    /// <summary>
    /// Returns null when the prefab does not instantiate as a GameObject; otherwise parents it
    /// under the map transform, and GetComponent must find a FieldMapBgEx on it for Init to run.
    /// </summary>
    public static FieldMapBgEx Create(int mapId, Rect mapRect) {
        var go = GameObject.Instantiate(ResourceLoader.Load(BGPrefab)) as GameObject;
        if (go == null)
        {
            return null;
        }

        go.transform.parent = FieldMapManager.Inst.MapTrans;

        var comp = go.GetComponent<FieldMapBgEx>();
        comp.Init(mapId, mapRect);

        return comp;
    }
    private void Init(int mapId, Rect mapRect) {

        // ランダム
        var random = SingletonBase<RandomManager>.Instance;
        // Registers a seeded state under "MultiBG"; it has to exist before the coroutine calls
        // Push("MultiBG"), because Push reads the key with the dictionary indexer.
        random.SetSeed("MultiBG", mapId);

        this.mapId = mapId;
        this.mapRect = mapRect;
        this.SetParametor(1, 1, FieldMapResource.Inst.ResourceDepth[FieldMapResource.ATLAS_TYPE.BG]);

        // Centre of the field, e.g. a 2048×1024 field puts the object at (1024, 512, 0).
        var posX = FieldMapManager.Inst.FieldSizeX * 0.5f;
        var posY = FieldMapManager.Inst.FieldSizeY * 0.5f;
        // 中心に配置
        this.SetWorldPositon(new Vector3((posX), (posY), 0));

        // フレーム
        this.CreateFrame();

        // 遅延読み込み
        this.StartCoroutine(this.DelayLoadCorutine());
    }

    /// <summary>
    /// Adds a new MeshFilter and MeshRenderer each time it runs; the coroutine calls it once, after
    /// the material and first texture have loaded, because CreateFieldMesh then loads both
    /// synchronously through ResourceLoader.
    /// </summary>
    protected override void InitBase(int x, int y, float depth)
    {
        meshFilter = this.gameObject.AddComponent<MeshFilter>();
        meshRenderer = this.gameObject.AddComponent<MeshRenderer>();
        mesh = meshFilter.mesh;

        this.xNum = x;
        this.yNum = y;
        this.depth = depth;

        SetScale();
        CreateFieldMesh();

        this.gameObject.layer = FieldMapResource.Layer;
    }

    protected override void CreateFieldMesh() {
        Vector3[] vertices = null;
        Vector2[] uv = null;
        int[] indices = null;

        // With size 8 and a 1×1 grid, uv_num is 1*1*8*8 = 64 quads; four UVs are written per quad,
        // so the uv array is filled up to index 255.
        var size = 8;
        CreateMeshContents(out vertices, out uv, out indices, size);

        var uv_num = xNum * yNum * size * size;
        var cnt = 0;
        for (int i=0; i<uv_num; ++i) {
            var uvLU = 0f;
            var uvRD = 1f;

            var uvLD   = 0f;
            var uvRU = 1f;

            // ランダム
            var random = UnityEngine.Random.Range(0, 100);
            switch(random % 5) {
                case 0: {
                    uv[cnt++] = new Vector2(uvRD, uvLD);
                    uv[cnt++] = new Vector2(uvLU, uvLD);
                    uv[cnt++] = new Vector2(uvLU, uvRU);
                    uv[cnt++] = new Vector2(uvRD, uvRU);
                    break;
                }
                case 1: {
                    uv[cnt++] = new Vector2(uvLU, uvLD);
                    uv[cnt++] = new Vector2(uvLU, uvRU);
                    uv[cnt++] = new Vector2(uvRD, uvRU);
                    uv[cnt++] = new Vector2(uvRD, uvLD);
                    break;
                }
                case 2: {
                    uv[cnt++] = new Vector2(uvLU, uvLD);
                    uv[cnt++] = new Vector2(uvRD, uvLD);
                    uv[cnt++] = new Vector2(uvRD, uvRU);
                    uv[cnt++] = new Vector2(uvLU, uvRU);
                    break;
                }
                default: {
                    uv[cnt++] = new Vector2(uvRD, uvRU);
                    uv[cnt++] = new Vector2(uvRD, uvLD);
                    uv[cnt++] = new Vector2(uvLU, uvLD);
                    uv[cnt++] = new Vector2(uvLU, uvRU);
                    break;
                }
            }
        }

        mesh.vertices = vertices;
        mesh.uv = uv;
        mesh.triangles = indices;

        // ライティング処理のための法線は利用しないので、null にしておく
        mesh.normals = null;

        meshFilter.mesh = mesh;

        // Materialを設定
        meshRenderer.material = ResourceLoader.Load(BGMaterial) as Material;
        // texture_index is the first list entry, set by the coroutine before InitBase runs, and
        // its texture has already been requested through DelayLoadData.
        meshRenderer.material.mainTexture = ResourceLoader.Load(this.GetTexturePath(mapId, texture_index)) as Texture2D;
    }

    protected override void SetScale()
    {
        scaleX = FieldMapManager.Inst.MapBGSizeX;
        scaleY = FieldMapManager.Inst.MapBGSizeY;
    }

    protected override UIAtlas GetAtlas()
    {
        return null;
    }

    protected override string GetSpriteName(int x, int y)
    {
        return null;
    }

    /// <summary>
    /// Ignores the sprite data and returns the rect passed to Create; GetAtlas and GetSpriteName
    /// supply nothing because the texture comes from the material.
    /// </summary>
    protected override Rect TexCoords(UISpriteData spriteData)
    {
        return this.mapRect;
    }

    /// <summary>
    /// Corners run counter-clockwise from the origin to (FieldSizeX, FieldSizeY); the four lines
    /// join consecutive corners, the last closing back to the origin.
    /// </summary>
    private void CreateFrame() {
        // 枠
        var ptList = new Vector3[] {
            Vector3.zero,
            Vector3.right   * FieldMapManager.Inst.FieldSizeX,
            Vector3.right   * FieldMapManager.Inst.FieldSizeX + Vector3.up * FieldMapManager.Inst.FieldSizeY,
            Vector3.up      * FieldMapManager.Inst.FieldSizeY,
        };

        // ライン
        this.CreateLine(ptList[0], ptList[1]);
        this.CreateLine(ptList[1], ptList[2]);
        this.CreateLine(ptList[2], ptList[3]);
        this.CreateLine(ptList[3], ptList[0]);
    }
    private void CreateLine(Vector3 startPos, Vector3 endPos) {
        // Both ends sit at one less than the BG depth on z, off the background plane they outline.
        startPos.z = FieldMapResource.Inst.ResourceDepth[FieldMapResource.ATLAS_TYPE.BG] - 1;
        endPos.z   = FieldMapResource.Inst.ResourceDepth[FieldMapResource.ATLAS_TYPE.BG] - 1;
        var line = GameObject.Instantiate(ResourceLoader.Load(LineRenderObjPath)) as GameObject;
        line.transform.parent = this.transform;
        line.SetLayer(this.transform.gameObject.layer);
        var renderer = line.GetComponent<LineRenderer>();
        renderer.SetPosition(0, startPos);
        renderer.SetPosition(1, endPos);
    }

    private IEnumerator DelayLoadCorutine()
    {
        var load_end1 = false;

        var load_end_list = new List<bool>();
        // Needs at least one parsed index, since indexs[0] and load_end_list[0] are read
        // unconditionally below.
        int[] indexs = this.GetTextTextureIndex();
        var num = indexs.Length;
        for(var i=0; i<num; i++) {
            load_end_list.Add(false);
        }

        // 大きな紙
        this.DelayLoadData(BGMaterial, (ee) => { if (ee == null) load_end1 = true;});

        // A flag is set only when its callback receives null; any other argument leaves it false
        // and the wait below keeps yielding.
        var index = 0;
        this.texture_index = indexs[index];
        this.DelayLoadData(GetTexturePath(this.mapId, this.texture_index), (ee) => { if (ee == null) load_end_list[0] = true;});

        while (load_end1 == false || load_end_list[0] == false)
        {
            yield return new WaitForEndOfFrame();
        }

        // ランダム
        var random = SingletonBase<RandomManager>.Instance;
        // Push swaps in the state SetSeed stored for "MultiBG", so the UV choices made inside
        // InitBase follow the map-seeded sequence; Pop restores the global state afterwards.
        random.Push("MultiBG");

        // メッシュ作成
        this.InitBase((int)this.xNum, (int)this.yNum, this.depth);


        // ランダム
        random.Pop();



        // Remaining textures are requested only after the base mesh exists. load_index copies the
        // loop variable because index is shared by every closure and keeps changing.
        for (index=1; index<num; ++index) {
            var load_index = index;
            this.DelayLoadData(GetTexturePath(this.mapId, indexs[index]), (ee) => { if (ee == null) load_end_list[load_index] = true;});
        }

        while(true)
        {
            // データが全部揃っているか
            var isLoadEnd = true;
            {
                // Checks flags from 1 upward; entry 0 was already confirmed before the mesh was
                // built.
                index = 1;
                while(index < num)
                {
                    if (load_end_list[index] == false) {
                        isLoadEnd = false;
                    }
                    ++index;
                }
            }
            // ロードが終わりました
            if (isLoadEnd) {
                break;
            }

            yield return new WaitForEndOfFrame();
        }

        // ランダム
        random.Push("MultiBG");

        // スプライトのパーツ配置
        var width = FieldMapManager.Inst.FieldSizeX;
        var heght = FieldMapManager.Inst.FieldSizeY;

        // Placement runs under "MultiBG" again; because Push never writes an advanced state back
        // under that key, this sequence restarts from the state SetSeed stored, just as the mesh
        // UVs did.
        var offsetX = FieldMapManager.Inst.FieldSizeX * this.field_offset_scale;
        var offsetY = FieldMapManager.Inst.FieldSizeY * this.field_offset_scale;

        // 配置の範囲
        var maxX =  width * field_scale;
        // The range is ±field_scale times the width on both axes; for a 2048 width that is ±1536,
        // so after the offset x falls in [-716.8, 2355.2].
        var minX = -width * field_scale;
        var maxY =  width * field_scale;
        var minY = -width * field_scale;

        var positions = new List<Vector2>();
        for(var i = 0; i < field_max_parts; ++i)
        {
            // The int overload of Range excludes its upper bound, so index runs from 1 to num-1
            // and entry 0, the base texture, is never used for a part.
            index = UnityEngine.Random.Range(1, num);

            // パーツ
            var comp = FieldMapBgExParts.Create(this.transform, mapId, this.mapRect, indexs[index]);

            // Retries positions for this part until one is accepted or the retry limit forces
            // placement.
            var isSet = false;
            var count = 0;
            do {
                // 配置データ
                var posXZ = comp.transform.position;
                var pos = new Vector2(posXZ.x, posXZ.y);
                // 端から 乱数 +  オフセット
                var x = UnityEngine.Random.Range(minX, maxX);
                var y = UnityEngine.Random.Range(minY, maxY);
                pos.x = x + offsetX;
                pos.y = y + offsetY;

                // A candidate is rejected when the drawn x lies within 512*0.4 = 204.8 of any
                // accepted position's x, or the drawn y within 204.8 of its y; accepted positions
                // are stored with the offset added.
                if (!positions.Any(p => {
                    // 横のチェック
                    var x1 = p.x - 512 * 0.4f;
                    var x2 = p.x + 512 * 0.4f;
                    if (x1 <= x && x2 >= x) return true;

                    // 縦のチェック
                    var y1 = p.y - 512 * 0.4f;
                    var y2 = p.y + 512 * 0.4f;
                    if (y1 <= y && y2 >= y) return true;

                    // 重なっていない
                    return false;
                }))  {
                    // 登録
                    positions.Add(pos);

                    // The turn is Range(-100, 100) / π degrees around z, about ±31.8°.
                    comp.SetWorldPositon(pos);
                    // 回転
                    comp.transform.Rotate(0, 0, UnityEngine.Random.Range(-100f, 100f) / Mathf.PI);

                    // 配置できた
                    isSet = true;
                }

                // Once count exceeds field_max_parts * 5 (251 attempts with the default 50), the
                // last candidate is used as is, without rotation, even if it overlaps.
                ++count;
                // 諦める
                if (count > field_max_parts * 5)
                {
                    // 登録
                    positions.Add(pos);
                    comp.SetWorldPositon(pos);

                    isSet = true;
                }
            }while(isSet == false);
        }

        // ランダム
        random.Pop();

        // 作成終了
        this.SetCreateEnd();
    }

    /// <summary>
    /// Fills the template with two-digit values, e.g. map 3 and index 7 give folder Bg03 and file
    /// bg03_07.png.
    /// </summary>
    private string GetTexturePath(int map_id, int texture_index) {
        return string.Format(BG_TEXTURE_PATH, map_id, texture_index);
    }

    /// <summary>
    /// ToArray returns a new array, so callers can index it without touching texture_index_list.
    /// </summary>
    private int[] GetTextTextureIndex() {
        return this.texture_index_list.ToArray();
    }
}
