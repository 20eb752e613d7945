/*
 * Spawns and tracks one custom boss appearance point on the field map. Create instantiates a fixed
 * prefab and places it under the map transform. Init stores the server point data and moves the
 * object onto its chip. The point then registers with FieldMapCharaManager, so movement checks can
 * skip its area. RangePos expands the point into a square of chips. DestoryPoint unregisters the
 * point before destroying it, while Destory only destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// カスタムBOSSの出現ポイント
/// </summary>
public class FieldMapBossAppreaPoint : MonoBehaviour
{
    const string ModelPath = "Assets/Design/FieldMap/Map/Prefab/Obstacle/field_eff_obstacle_001.prefab";
    /// <summary>出現ポイントのデータ</summary>
    SSvMultiBossPoint pointData;
    /// <summary>出現ポイントのデータ</summary>
    public SSvMultiBossPoint PointData { get { return pointData; } }
    [SerializeField]
    GameObject bg;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// 出現ポイントを生成
    /// </summary>
    /// <param name="pointData"></param>
    /// <returns></returns>
    public static FieldMapBossAppreaPoint Create(SSvMultiBossPoint pointData)
    {
        // The null check catches an instantiated object that is not a GameObject. The prefab must
        // also carry this component, or point.Init below throws a NullReferenceException.
        GameObject go = GameObject.Instantiate(ResourceLoader.Load(ModelPath)) as GameObject;
        if (go == null)
        {
            return null;
        }

        //親を設定
        go.transform.parent = FieldMapManager.Inst.MapTrans;

        //出現ポイントを作成
        FieldMapBossAppreaPoint point = go.GetComponent<FieldMapBossAppreaPoint>();
        point.Init(pointData);

        //フィールド上の出現ポイントを登録
        FieldMapCharaManager.Inst.AddBossPoint(point);

        return point;
    }

    /// <summary>
    /// 出現ポイントの範囲取得
    /// </summary>
    /// <returns></returns>
    public List<Vector2> RangePos()
    {
        List<Vector2> list = new List<Vector2>();
        // Builds a range-by-range square starting (range - 1) / 2 chips before the center. With
        // range 3 and center (5,5), the offset is 1 and cells run 4..6. With range 4 the offset is
        // still 1, so cells run 4..7, one extra on the high side. A range of zero or less gives an
        // empty list.
        for (int i = 0; i < pointData.range; i++)
        {
            for (int j = 0; j < pointData.range; j++)
            {
                int x = (pointData.x - (pointData.range - 1) / 2) + j;
                int y = (pointData.y - (pointData.range - 1) / 2) + i;
                list.Add(new Vector2(x, y));
            }
        }
        return list;
    }


    public void DestoryPoint()
    {
        if (FieldMapCharaManager.Inst != null)
            FieldMapCharaManager.Inst.DeleteBossPoint(this);
        // Unregisters first so the manager's list stops holding a destroyed object. The manager's
        // own teardown calls Destory instead, because removing entries from the list it is looping
        // over would throw.
        Destory();
    }

    /// <summary>
    /// 削除
    /// </summary>
    public void Destory()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// カスタムボスの出現範囲を光らせる
    /// </summary>
    public void ActiveBG(bool active)
    {
        bg.SetActive(active);
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    void Init(SSvMultiBossPoint pointData)
    {
        this.pointData = pointData;

        //表示Zを設定
        this.transform.position = Vector3.forward * (float)FieldMapResource.Inst.ResourceDepth[FieldMapResource.ATLAS_TYPE.BOSS_APP];
        //レイヤを設定
        this.gameObject.layer = FieldMapResource.Layer;

        //positionを設定
        Vector3 pos = FieldMapChip.ChipPosToWorldPos(pointData.x, pointData.y);
        // The earlier assignment only fixes depth on z. This one takes x and y from the chip's
        // world position and keeps that z, so the two steps must stay in this order.
        this.transform.position = new Vector3(pos.x, pos.y, this.transform.position.z);
    }

}
