/*
 * Base for MonoBehaviours that draw a grid of xNum by yNum sprite chips as one mesh, with UVs
 * taken from an NGUI atlas. A subclass supplies the atlas and a sprite name per cell, then calls
 * InitBase, which builds the vertices and triangles, then fills the UVs. Show or hide requests
 * made before SetCreateEnd are held in a private state and applied by DelayUpdate. DelayLoadData
 * downloads and then loads asset data through coroutines, and records each loaded path so
 * OnDestroy can queue it for unloading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class FieldMapChipBase : MonoBehaviour
{
    public const float FieldChipXScale = 64.0f;
    public const float FieldChipYScale = 64.0f;
    public const float FieldChipBG_Scale = 8.0f;

    public enum DISP_STATUS
    {
        SHOW = 0,
        HIDE,
    }
    private enum INNER_DISP_STATUS
    {
        SHOW = 0,
        HIDE,

        SHOW_WAIT,
        HIDE_WAIT,
    }

    /// <summary>
    /// Last requested visibility. The private inner_disp_status tracks whether that request has
    /// been applied yet.
    /// </summary>
    public DISP_STATUS disp_status = DISP_STATUS.SHOW;

    protected MeshFilter meshFilter = null;
    protected Mesh mesh = null;
    protected MeshRenderer meshRenderer = null;

    protected UIAtlas atlas = null;

    protected int xNum;
    protected int yNum;
    protected float scaleX;
    protected float scaleY;
    protected float depth;

    /// <summary>
    /// Set only by SetCreateEnd. Until then Disp and DelayUpdate do not touch the renderers.
    /// </summary>
    protected bool createEnd = false;
    private INNER_DISP_STATUS inner_disp_status = INNER_DISP_STATUS.SHOW;

    /// <summary>
    /// Maps sprite names to atlas sprite data. It is rebuilt in InitBase, and SetupMeshUV uses it
    /// to look up each cell's sprite.
    /// </summary>
    protected Dictionary<string, UISpriteData> spriteDir = new Dictionary<string, UISpriteData>();
    /// <summary>
    /// Paths added by LoadDataWaiting after a successful AddLoad. OnDestroy passes each one to
    /// UnLoadData.
    /// </summary>
    protected List<string> loaded_list = new List<string>();

    protected abstract UIAtlas GetAtlas();
    protected abstract string GetSpriteName(int x, int y);

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
    }

    protected virtual void OnDestroy()
    {
        // Coroutines are stopped before unloading, so that a pending LoadDataWaiting cannot add to
        // loaded_list or call back after the list is cleared.
        StopAllCoroutines();

        if(loaded_list != null)
        {
            foreach(string v in loaded_list)
            {
                UnLoadData(v);
            }
            loaded_list.Clear();
        }
    }

    public virtual void SetChipPoison(Vector2 cPos)
    {
        SetChipPoison(cPos.x, cPos.y);
    }
    /// <summary>
    /// The int cast truncates toward zero, so (2.7, -0.5) becomes chip (2, 0).
    /// </summary>
    public virtual void SetChipPoison(float x, float y)
    {
        SetChipPoison((int)x, (int)y);
    }

    public virtual void SetChipPoison(int x, int y)
    {
        Vector3 cPosWorld = FieldMapChip.ChipPosToWorldPos(x, y);
        SetWorldPositon(cPosWorld);
    }

    public virtual void SetWorldPositon(Vector3 pos)
    {
        this.transform.position = pos;
    }
    public bool IsCreate { get { return createEnd; } }

    public virtual void Disp(DISP_STATUS status)
    {
        this.disp_status = status;
        // DISP_STATUS values match the first two INNER_DISP_STATUS values, so SHOW maps to SHOW
        // and HIDE maps to HIDE.
        this.inner_disp_status = (INNER_DISP_STATUS)status;

        if(this.IsCreate == true)
        {
            SetDisp(status == DISP_STATUS.SHOW);
            // Adding 2 moves SHOW to SHOW_WAIT and HIDE to HIDE_WAIT. This marks the request as
            // applied, so DelayUpdate will not apply it again.
            this.inner_disp_status = (INNER_DISP_STATUS)(status + 2);
        }
    }

    /// <summary>
    /// The order of steps matters: the mesh components must exist before CreateFieldMesh, and
    /// spriteDir and the mesh's UV array must exist before SetupMeshUV.
    /// </summary>
    protected virtual void InitBase(int x, int y, float depth)
    {
        meshFilter = gameObject.AddComponent<MeshFilter>();
        meshRenderer = gameObject.AddComponent<MeshRenderer>();
        mesh = meshFilter.mesh;

        this.xNum = x;
        this.yNum = y;
        this.depth = depth;

        atlas = GetAtlas();
        atlas.transform.parent = FieldMapManager.Inst.ResourceTrans;
        spriteDir.Clear();
        // If the atlas has duplicate sprite names, the first entry is kept.
        foreach(var spriteData in atlas.spriteList) {
            if(spriteDir.ContainsKey(spriteData.name) == false) {
                spriteDir.Add(spriteData.name, spriteData);
            }
        }

        SetScale();
        CreateFieldMesh();

        SetupMeshUV();

        gameObject.layer = FieldMapResource.Layer;
    }

    /// <summary>
    /// Updates the grid size, depth, scale and layer without touching the mesh or the atlas.
    /// </summary>
    protected virtual void SetParametor(int x, int y, float depth)
    {
        this.xNum = x;
        this.yNum = y;
        this.depth = depth;

        SetScale();

        gameObject.layer = FieldMapResource.Layer;
    }

    protected virtual void SetScale()
    {
        scaleX = FieldChipXScale;
        scaleY = FieldChipYScale;
    }

    protected virtual void CreateFieldMesh()
    {
        Vector3[] vertices;
        Vector2[] uvs;
        int[] triangles;

        CreateMeshContents(out vertices, out uvs, out triangles);

        mesh.vertices = vertices;
        mesh.uv = uvs;
        mesh.triangles = triangles;
        mesh.normals = null;    // don't need normals as no lighting

        meshFilter.mesh = mesh;

        // マテリアル設置
        meshRenderer.material = atlas.spriteMaterial;
    }

    /// <summary>
    /// Each cell gets four vertices (top-right, bottom-right, bottom-left, top-left) and two
    /// triangles (0,1,2) and (0,2,3). A mesh_sep above 1 splits each chip into mesh_sep by mesh_sep
    /// quads.
    /// </summary>
    protected void CreateMeshContents(out Vector3[] vertices, out Vector2[] uvs, out int[] triangles, int mesh_sep = 1)
    {
        int xyNum = xNum * yNum;
        int p = 0;

        if(mesh_sep <= 1)
        {
            vertices = new Vector3[xyNum * 4];
            uvs = new Vector2[xyNum * 4];
            triangles = new int[xyNum * 2 * 3];

            // Offset that centres the grid on the origin. With xNum=3 and a scale of 64, xx=64, so
            // the chip centres fall at -64, 0 and 64.
            float xx = (-1.0f + xNum) * FieldChipXScale * 0.5f;
            float yy = (-1.0f + yNum) * FieldChipYScale * 0.5f;

            for(int y = 0; y < yNum; ++y)
            {
                for(int x = 0; x < xNum; ++x)
                {
                    vertices[p++] = new Vector3((0.5f + x) * scaleX - xx, (0.5f + y) * scaleY - yy, depth);
                    vertices[p++] = new Vector3((0.5f + x) * scaleX - xx, (-0.5f + y) * scaleY - yy, depth);
                    vertices[p++] = new Vector3((-0.5f + x) * scaleX - xx, (-0.5f + y) * scaleY - yy, depth);
                    vertices[p++] = new Vector3((-0.5f + x) * scaleX - xx, (0.5f + y) * scaleY - yy, depth);
                }
            }

        }
        else
        {
            int xNum_new = xNum * mesh_sep;
            int yNum_new = yNum * mesh_sep;
            float n = (float)mesh_sep;

            xyNum = xNum_new * yNum_new;
            vertices = new Vector3[xyNum * 4];
            uvs = new Vector2[xyNum * 4];
            triangles = new int[xyNum * 2 * 3];

            float xScale = scaleX / n;
            float yScale = scaleY / n;
            float xx = (-1.0f + xNum_new) * xScale * 0.5f;      // mapが8の倍数でない場合は未調整
            float yy = (-1.0f + yNum_new) * xScale * 0.5f;

            for(int y = 0; y < yNum_new; ++y)
            {
                for(int x = 0; x < xNum_new; ++x)
                {
                    float xx1 = x;
                    float yy1 = y;

                    float x1 = (0.5f + xx1) * xScale;
                    float x2 = (-0.5f + xx1) * xScale;
                    float y1 = (0.5f + yy1) * yScale;
                    float y2 = (-0.5f + yy1) * yScale;

                    x1 -= xx;
                    x2 -= xx;
                    y1 -= yy;
                    y2 -= yy;

                    vertices[p++] = new Vector3(x1, y1, depth);
                    vertices[p++] = new Vector3(x1, y2, depth);
                    vertices[p++] = new Vector3(x2, y2, depth);
                    vertices[p++] = new Vector3(x2, y1, depth);
                }
            }
        }

        p = 0;
        // xyNum holds the quad count of whichever branch ran, giving 6 indices per quad.
        for(int n = 0; n < xyNum; ++n)
        {
            triangles[p++] = 4 * n;
            triangles[p++] = 1 + 4 * n;
            triangles[p++] = 2 + 4 * n;
            triangles[p++] = 4 * n;
            triangles[p++] = 2 + 4 * n;
            triangles[p++] = 3 + 4 * n;
        }
    }

    /// <summary>
    /// Each cell's UV block starts at (x + y*xNum)*4, which matches the one-quad-per-chip layout.
    /// Cells with an empty sprite name, or a name not in spriteDir, keep their existing UVs.
    /// </summary>
    protected void SetupMeshUV()
    {
        Vector2[] uvs = mesh.uv;

        for(int y = 0; y < yNum; ++y)
        {
            for(int x = 0; x < xNum; ++x)
            {
                int sub = x + y * xNum;
                string spritename = GetSpriteName(x, y);
                if(string.IsNullOrEmpty(spritename) == true)
                {
                    continue;
                }

                if(spriteDir.ContainsKey(spritename) == true)
                {
                    UISpriteData spriteData = spriteDir[spritename];
                    Rect uv = TexCoords(spriteData);

                    SetUV(ref uvs, sub * 4, uv);
                }
            }
        }

        mesh.uv = uvs;
        meshFilter.mesh = mesh;
    }

    /// <summary>
    /// Turns the sprite's pixel rectangle into 0..1 texture coordinates. For example, x=64 with
    /// width 64 on a 256-wide texture gives 0.25 to 0.5.
    /// </summary>
    protected virtual Rect TexCoords(UISpriteData spriteData)
    {
        return NGUIMath.ConvertToTexCoords(
            new Rect(spriteData.x, spriteData.y, spriteData.width, spriteData.height),
                atlas.texture.width, atlas.texture.height);
    }

    /// <summary>
    /// Writes corners in the same order as the vertices in CreateMeshContents, so xMax/yMax goes on
    /// the top-right vertex.
    /// </summary>
    private void SetUV(ref Vector2[] uvs, int offset, Rect rect)
    {
        int p = 0;

        uvs[offset + p].x = rect.xMax;
        uvs[offset + p].y = rect.yMax;
        ++p;

        uvs[offset + p].x = rect.xMax;
        uvs[offset + p].y = rect.yMin;
        ++p;

        uvs[offset + p].x = rect.xMin;
        uvs[offset + p].y = rect.yMin;
        ++p;

        uvs[offset + p].x = rect.xMin;
        uvs[offset + p].y = rect.yMax;
    }

    /// <summary>
    /// If the data needs downloading, end_ runs after the download; otherwise end_ runs at once
    /// with null. A download error, or data that ABD cannot find, goes straight to load_end.
    /// Otherwise loading continues in LoadDataWaiting.
    /// </summary>
    protected void DelayLoadData(string asset_path, Action<Exception> load_end)
    {
        DownloadData dd = ABD.GetDataFullPath(asset_path);

        Action<Exception> end_ = (ee) =>
        {
            if(dd != null)
            {
                if(ee == null)
                {
                    StartCoroutine(LoadDataWaiting(dd, load_end));
                }
                else
                {
                    load_end(ee);
                }
            }
            else
            {
                load_end(ee);
            }
        };

        if(dd != null && dd.NeedDownload == true)
        {
            AssetBundleDownload.Instance.AddDownload(dd);
            AssetBundleDownload.Instance.DownloadStart(end_);
        }
        else
        {
            end_(null);
        }
    }

    private IEnumerator LoadDataWaiting(DownloadData data, Action<Exception> load_end)
    {
        //AssetBundleLoadに登録数が増えないうちにロードを開始したいので少し待つ
        while(true)
        {
            // Polls every 0.6 s until the loader is idle, then tries to register.
            while(AssetBundleLoad.Instance.IsLoadData == true)
            {
                yield return new WaitForSeconds(0.6f);
            }

            //基本、1回目のヒットで終わるハズ
            //ただ、ロードリストに数が増えなかった場合はリトライ
            int refcount = data.refcount;
            bool load_start = true;
            bool loaded = false;
            // When AddLoad returns false, the outer loop waits and tries again. The error callback
            // clears load_start, so LoadStart is skipped if that callback already ran during
            // AddLoad.
            bool retsult = AssetBundleLoad.Instance.AddLoad(data, 
            //load_sucess
            (sucess) =>
            {
                loaded = true;
            },
            //loaded_error
            (success) =>
            {
                loaded = true;
                load_start = false;
            });
            if(retsult == true)
            {
                loaded_list.Add(data.loadPath);

                if(load_start == true)
                {
                    AssetBundleLoad.Instance.LoadStart();
                }

                while(loaded == false)
                {
                    yield return new WaitForSeconds(0.6f);
                }

                break;
            }
        }

        //ロードされたデータを使用可能になるまで待つ
        while(data.IsReadyToUse == false)
        {
            yield return new WaitForSeconds(0.6f);
        }

        load_end(null);
    }

    protected void UnLoadData(string asset_path)
    {
        DownloadData dd = ABD.GetDataFullPath(asset_path);
        if(dd != null)
        {
            // Data that is not ready to use is not queued for unloading.
            if(dd.IsReadyToUse == true)
            {
                AssetBundleData.AddUnload(dd);
            }
        }
    }

    protected void SetCreateEnd()
    {
        createEnd = true;
    }
    protected void SetDisp(bool show)
    {
        var renderers1_ = gameObject.GetComponents<MeshRenderer>();
        // GetComponentsInChildren also returns the object's own renderers, so those are set twice,
        // with the same value.
        var renderers2_ = gameObject.GetComponentsInChildren<MeshRenderer>();

        if(renderers1_ != null)
        {
            foreach(var v in renderers1_)
            {
                v.enabled = show;
            }
        }

        if(renderers2_ != null)
        {
            foreach(var v in renderers2_)
            {
                v.enabled = show;
            }
        }
    }

    /// <summary>
    /// Applies a pending Disp request once creation has finished. The WAIT states fall through the
    /// switch and do nothing.
    /// </summary>
    protected void DelayUpdate()
    {
        switch(inner_disp_status)
        {
        case INNER_DISP_STATUS.SHOW:
            if(this.IsCreate == true)
            {
                SetDisp(true);
                inner_disp_status = INNER_DISP_STATUS.SHOW_WAIT;
            }
            break;
        case INNER_DISP_STATUS.HIDE:
            if(this.IsCreate == true)
            {
                SetDisp(false);
                inner_disp_status = INNER_DISP_STATUS.HIDE_WAIT;
            }
            break;
        }
    }

    protected void DelayUpdateWinthOption(bool option_flg)
    {
    }

}
