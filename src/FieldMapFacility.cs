/*
 * Field map facility object. Create loads a prefab whose name is built from the data's img number,
 * attaches it under the facility parent, stores the data and registers the facility with
 * FieldMapCharaManager. BeginExplosion plays a sound and an explosion particle. Three seconds
 * later, DestoryFacility removes the particle, unregisters the facility and destroys its object.
 */
using UnityEngine;

public class FieldMapFacility : MonoBehaviour
{
    const string FacilityPrefabPath = "Assets/Design/FieldMap/Map/Prefab/Facility/";
    /// <summary>
    /// {0:D3} pads img to three digits, so img 12 loads multi_facility_012.prefab.
    /// </summary>
    const string modelName = "multi_facility_{0:D3}.prefab";
	/// <summary>施設データ</summary>
	SSvMultiFacility facilityData;

    public SSvMultiFacility FacilityData
    {
        get {return facilityData;}
    }

    private FieldMapParticle expParticle; //爆発エフェクト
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
    /// 施設を生成
    /// </summary>
    /// <param name="facilityData"></param>
    /// <returns></returns>
    public static FieldMapFacility Create(SSvMultiFacility facilityData)
    {
        GameObject go = GameObject.Instantiate(ResourceLoader.Load(FacilityPrefabPath + string.Format(modelName, facilityData.img))) as GameObject;
        if (go == null)
        {
            return null;
        }

        //親を設定
        go.transform.parent = FieldMapManager.Inst.FacilityTrans;

        //施設を作成
        FieldMapFacility facility = go.GetComponent<FieldMapFacility>();
        facility.Init(facilityData);

        //フィールド上の施設を登録
        FieldMapCharaManager.Inst.AddFacility(facility);
       
        return facility;
    }

    /// <summary>
	/// 施設を移動させる
	/// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void SetChipPoison(int x,int y)
    {     
        Vector3 pos = FieldMapChip.ChipPosToWorldPos(x, y);
        // Places the object 32 units below the chip's world position and keeps the z set by Init.
        float offSet = 32f; //現状（全体的に下げている分補正下におく）
        //施設側のサイズ調整
        this.transform.position = new Vector3(pos.x, pos.y - offSet, this.transform.position.z);
    }

    public void BeginExplosion()
    {
        SeManager.PlaySE(Multi.Sound.SEMultiDef.EXPLOSION, false);
        expParticle = FieldMapParticleManager.Inst.CreateParticle(FieldMapParticleData.ParticleType.EXPLOSION , facilityData.x, facilityData.y,-1);
        // Invoke finds the method by its name string, so renaming DestoryFacility would stop the
        // delayed removal from running.
        Invoke("DestoryFacility", 3);
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    void Init(SSvMultiFacility facilityData)
	{
		this.facilityData = facilityData;
        //表示Zを設定
        this.transform.position = Vector3.forward * (float)FieldMapResource.Inst.ResourceDepth[FieldMapResource.ATLAS_TYPE.FACILITY];
        //レイヤを設定
        this.gameObject.layer = FieldMapResource.Layer;
    }
  

    void DestoryFacility()
    {
        // The particle is removed through the particle manager by its chip coordinates; this step
        // is skipped when either the particle or the manager is missing.
        if (expParticle != null && FieldMapParticleManager.Inst != null)
        {
            FieldMapParticleManager.Inst.RemoveParticle(FieldMapParticleData.ParticleType.EXPLOSION, expParticle.ChipX, expParticle.ChipY);
        }

        if (FieldMapCharaManager.Inst != null)
        {
            // Unregistering before Destroy keeps GetOnFieldFacility and the move-range exclusion
            // from returning this facility afterwards.
            FieldMapCharaManager.Inst.DeleteFacility(this);
        }
        Destroy(this.gameObject);
    }

}
