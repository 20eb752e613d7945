/*
 * Renders one background part, a single 512×512 textured quad that FieldMapBgEx creates and
 * positions. Create instantiates the prefab under the given parent, and Init stores the map id,
 * rect and texture index, centres the object on the field and starts DelayLoadCorutine. The
 * coroutine waits for the material and texture, builds the mesh through InitBase, fades the
 * material alpha in over four frames and then calls SetCreateEnd. OnDestroy releases the same
 * material and texture path the coroutine requested.
 */
using System.Collections;
using UnityEngine;

public class FieldMapBgExParts : FieldMapChipBase {
    private const string BGPrefab = "Assets/Design/FieldMap/Map/Prefab/field_map_bg2_parts.prefab";
    private const string BGMaterial = "Assets/Design/FieldMap/Map/Materials/BG/field_bg_parts.mat";
    private const string BG_TEXTURE_PATH = "Assets/Design/FieldMap/Map/Textures/Bg/Bg{0:D2}/bg{0:D2}_{1:D2}.png";

    // マップID
    private int mapId;
    // マップを型抜いた範囲
    private Rect mapRect;

    // テクスチャ
    private int texture_index;

    /// <summary>
    /// Holds the loaded texture only while InitBase runs so CreateFieldMesh can assign it; the
    /// coroutine clears it right afterwards.
    /// </summary>
    private Texture2D temp_tex;

	//-------------------------------------------------
    // Unity routine
	//-------------------------------------------------
    protected override void Awake()
    {}

    protected override void Start()
    {}

    protected override void Update() {
        // 遅延描画
        this.DelayUpdate();
    }

    /// <summary>
    /// Stops the coroutine so the fade cannot touch the renderer after destruction, then releases
    /// the material and texture requested in DelayLoadCorutine.
    /// </summary>
    protected override void OnDestroy() {
        StopAllCoroutines();
        // 大きな紙
        this.UnLoadData(BGMaterial);
        this.UnLoadData(GetTexturePath(this.mapId, this.texture_index));
    }

    public static FieldMapBgExParts Create(
        Transform parent,
        int mapId,
        Rect mapRect,
        int texture_index
        ) {
        var go = GameObject.Instantiate(ResourceLoader.Load(BGPrefab)) as GameObject;
        if (go == null)
        {
            return null;
        }

        go.transform.parent = parent;

        var comp = go.GetComponent<FieldMapBgExParts>();
        comp.Init(mapId, mapRect, texture_index);

        return comp;
    }
    private void Init(int mapId, Rect mapRect, int texture_index) {

        this.mapId = mapId;
        this.mapRect = mapRect;
        this.texture_index = texture_index;
        // Uses the BGPARTS depth rather than the BG depth of the base background.
        this.SetParametor(1, 1, FieldMapResource.Inst.ResourceDepth[FieldMapResource.ATLAS_TYPE.BGPARTS]);

        // Starts at the field centre; FieldMapBgEx sets its chosen position after Create returns.
        var posX = FieldMapManager.Inst.FieldSizeX * 0.5f;
        var posY = FieldMapManager.Inst.FieldSizeY * 0.5f;
        // 中心に配置
        this.SetWorldPositon(new Vector3((posX), (posY), 0));

        // 遅延読み込み
        this.StartCoroutine(this.DelayLoadCorutine());
    }

    /// <summary>
    /// Adds MeshFilter and MeshRenderer components, so it runs once, from the coroutine after
    /// loading.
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

        // Size 1 gives one quad per grid cell, so uv_num is just xNum * yNum, with four UVs each.
        int size = 1;
        CreateMeshContents(out vertices, out uv, out indices, size);

        var uv_num = xNum * yNum;
        var cnt = 0;
        for (int i=0; i<uv_num; ++i) {
            var uvLU = 0f;
            var uvRD = 1f;

            var uvLD   = 0f;
            var uvRU = 1f;

            // ランダム
            var random = UnityEngine.Random.Range(0, 100);
            // Same orientation choice as the base background: cases 0 to 2 at 20% each and the
            // default at 40%.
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
        // temp_tex is set by the coroutine just before InitBase; at any other time this assigns
        // null.
        meshRenderer.material.mainTexture = this.temp_tex;
    }

    protected override void SetScale()
    {
        // Fixed 512-unit quad; FieldMapBgEx spaces parts using 0.4 of the same 512.
        scaleX = 512;
        scaleY = 512;
    }

    protected override UIAtlas GetAtlas()
    {
        return null;
    }

    protected override string GetSpriteName(int x, int y)
    {
        return null;
    }

    protected override Rect TexCoords(UISpriteData spriteData)
    {
        return this.mapRect;
    }

    private IEnumerator DelayLoadCorutine()
    {
        bool load_end1 = false;
        bool load_end2 = false;

        // 大きな紙
        this.DelayLoadData(BGMaterial, (ee) => { if (ee == null) load_end1 = true;});

        // 大きな紙
        this.DelayLoadData(GetTexturePath(this.mapId, this.texture_index), (ee) => { if (ee == null) load_end2 = true;});


        // Each flag is set only by a callback receiving null, so a failed load keeps the loop
        // yielding.
        while (load_end1 == false || load_end2 == false)
        {
            yield return new WaitForEndOfFrame();
        }
        // Synchronous load of the texture that DelayLoadData has just reported ready.
        this.temp_tex = ResourceLoader.Load(GetTexturePath(this.mapId, this.texture_index)) as Texture2D;

        // メッシュ作成
        this.InitBase((int)this.xNum, (int)this.yNum, this.depth);
        this.temp_tex = null;
        // フェイドインする
        var origin_color = this.meshRenderer.material.color;
        var copy = origin_color;
        // Alpha steps through 0, 0.25, 0.5 and 0.75 of the original, one per frame; the loop ends
        // at 1 and the original colour is then restored exactly.
        var alpha = 0f;
        while (alpha < 1f) {
            copy.a = alpha * origin_color.a;
            this.meshRenderer.material.color = copy;
            alpha += 0.25f;
            alpha = Mathf.Min(alpha, 1f);
            yield return new WaitForEndOfFrame();
        }
        this.meshRenderer.material.color = origin_color;


        // 作成終了
        this.SetCreateEnd();
    }

    /// <summary>
    /// Same template as FieldMapBgEx, so map 3 with index 7 resolves to Bg03/bg03_07.png.
    /// </summary>
    private string GetTexturePath(int map_id, int texture_index) {
        return string.Format(BG_TEXTURE_PATH, map_id, texture_index);
    }
}
