/*
 * Puts a unit or ship prefab under its mount, points an off-screen camera at it, and routes the
 * camera's output through a temporary RenderTexture into a UITexture. It keeps one model at a time
 * and destroys the old one before loading a new one. The texture is allocated once and released in
 * OnDestroy.
 */
using UnityEngine;

public class CardObtainModelController : MonoBehaviour {
	
	[SerializeField]
	private Transform robotTrans = null;
	
	[SerializeField]
	private Transform shipTrans = null;
	
	[SerializeField]
	private Camera robotCamera = null;

	private GameObject defaultObj = null;

	private AnimationController defaultObjAnimCtrl = null;

	private RenderTexture m_model_tex = null;

	public AnimationController DefaultObjAnimCtrl
	{
		get { return defaultObjAnimCtrl; }
	}

	private void Awake()
	{
		// The camera stays off until Instance gives it a target texture.
		robotCamera.enabled = false;
	}

	private void OnDestroy()
	{
		if (m_model_tex != null) {
			RenderTexture.ReleaseTemporary(m_model_tex);
			m_model_tex = null;
		}
		if (defaultObj != null) {
			GameObject.Destroy(defaultObj);
		}
	}

	public void InstanceUnit (SSvUnitBaseData unitBaseData, UITexture robotTex)
	{
		if (unitBaseData == null) {
			return;
		}

		// if already char obj.
		if (defaultObj != null){
			GameObject.Destroy(defaultObj);	
		}

		string path = CharaPrefabUtility.PrefabIDToFullPathMini(unitBaseData.pfb_id1);		
		Instance(path, robotTex, (int)CharaAnimType.LAND_WAIT);
	}
	
	public void InstanceShip (SSvCaptainBaseData unitBaseData, UITexture shipTex)
	{
		if (unitBaseData == null) { 
			return;
		}
		
		// if already char obj.
		if (defaultObj != null){
			GameObject.Destroy(defaultObj);	
		}
		
		// Ships load by base-data id, while units use the prefab id from their base data.
		string tmpPath = CharacterFactory.GetShipPrefabFullPath(unitBaseData.id);
		Instance(tmpPath, shipTex, (int)CharaAnimType.ATTACK);
	}

	private void Instance(string path, UITexture tex, int type)
	{
		// make asset.
		defaultObj = GameObject.Instantiate(ResourceLoader.Load(path)) as GameObject;
		NGUITools.SetLayer(defaultObj, LayerMask.NameToLayer("Player"));
		
		// attach char to chara model.
		if (type == (int)CharaAnimType.LAND_WAIT) {

			// Only the robot path sets up the animation controller; after a ship is shown,
			// DefaultObjAnimCtrl still holds the value from the last unit.
			AddChile(robotTrans, ref defaultObj);
			defaultObjAnimCtrl = GetAnimCtrl(defaultObj);
            defaultObjAnimCtrl.PlayAnim(0,0,null,null,true,1);
			
		} else if (type == (int)CharaAnimType.ATTACK) {
			
			AddChile(shipTrans, ref defaultObj);
			
		}
		
		// The texture is sized from the first UITexture passed in and reused for every later
		// model, whatever the later texture's size.
		if (m_model_tex == null) {
			m_model_tex = RenderTexture.GetTemporary(tex.width, tex.height, 24 , RenderTextureFormat.Default);
		}
		
		robotCamera.enabled = true;
		robotCamera.targetTexture = m_model_tex;
		// The camera is switched on and also rendered immediately, so the texture already holds
		// the new model when it is assigned below.
		robotCamera.Render();
		
		tex.mainTexture = m_model_tex;		
		tex.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Assigning the parent keeps the world position, so the saved local values are put back
	/// afterwards. This places the prefab's own offsets relative to the new parent.
	/// </summary>
	private void AddChile(Transform parent, ref GameObject childObj)
	{
		Vector3 pos = childObj.transform.localPosition;
		Vector3 rot = childObj.transform.localEulerAngles;
		Vector3 local = childObj.transform.localScale;
		
		childObj.transform.parent = parent;
		childObj.transform.localPosition = pos;
		childObj.transform.localEulerAngles = rot;
		childObj.transform.localScale = local;
		
	}

	private AnimationController GetAnimCtrl(GameObject go) 
	{
        return go.GetComponent<CharaMinimumBehavior>().bodyTransform.gameObject.AddComponentOnce<AnimationController>();
	}

	public enum CharaAnimType
	{
		LAND_WAIT	= 0,
		ATTACK	= 1
	}
}
