/*
 * Loads one character model into a prefab that holds its own camera, and renders that model into a
 * texture for UI display. The static Create methods first make sure the base prefab exists. Load
 * then downloads the unit's assets and looks up its prefab ID, while LoadDebug takes a prefab ID
 * directly. Both end in MakeInstance, which parents the model under modelTrans and starts its
 * animation. GetRenderTexture makes the camera draw the model into a shared temporary texture,
 * which OnSingletonDestroy releases along with the downloaded character assets.
 */
using UnityEngine;

public class EnhancedModelController : SingletonBase<EnhancedModelController>
{
	public const string EnhancedModelBasePath = "Assets/Design/MenuUI/MenuFlow/Unit/UnitSynthesize/SynAnimation/Prefab/3d_model_enhanced.prefab";
	private const string modelLayerName = "Player";

	[SerializeField]
	private Transform modelTrans;
	[SerializeField]
	private	Camera modelCamera;

	private GameObject modelObj;

	protected override void OnSingletonAwake()
	{
		// The camera stays off until GetRenderTexture gives it a target, so it does not draw to
		// the screen before then.
		modelCamera.enabled = false;
	}

	protected override void OnSingletonDestroy()
	{
		if (m_model_tex != null)
		{
			RenderTexture.ReleaseTemporary(m_model_tex);
			m_model_tex = null;
		}

		CharaDownloader.UnLoad(true);
	}

	public static void CreateModelBase(int unitBaseID, System.Action loaded)
	{
		if (EnhancedModelController.Instance == null)
		{
			// Instance is read again on the next line, so the controller on the instantiated
			// prefab must have registered itself by then.
			UnityEngine.Object.Instantiate (ResourceLoader.Load(EnhancedModelBasePath));
		}

		EnhancedModelController.Instance.Load(unitBaseID, loaded);
	}

	public static void CreateModelBaseDebug(int prefabID, System.Action loaded)
	{
		if (EnhancedModelController.Instance == null)
		{
			UnityEngine.Object.Instantiate (ResourceLoader.Load(EnhancedModelBasePath));
		}

		EnhancedModelController.Instance.LoadDebug(prefabID, loaded);
	}

	public void DestoryModelBase()
	{
		if (EnhancedModelController.Instance != null)
		{
			GameObject.Destroy(EnhancedModelController.Instance.gameObject);
		}
	}

    RenderTexture m_model_tex = null;
	public RenderTexture GetRenderTexture(int width, int height)
	{
		// The texture is created once with the first width and height; later calls reuse it
		// whatever size they pass.
		if (m_model_tex == null)
			m_model_tex = RenderTexture.GetTemporary(width, height, 24, RenderTextureFormat.ARGB32);
		modelCamera.targetTexture = m_model_tex;
		// Render draws a frame right away so the texture is filled on return; the camera also
		// stays enabled afterwards and keeps updating the texture each frame.
		modelCamera.enabled = true;
		modelCamera.Render();
        return m_model_tex;
	}

	private void Load(int unitBaseID, System.Action loaded)
	{
		CharaDownloader.DownLoad (new int[]{ unitBaseID }, ()=> {

			SSvUnitBaseData unitData = DataContext.GetUnitBaseData(unitBaseID);

			string modelPath = CharaPrefabUtility.PrefabIDToFullPathMini(unitData.pfb_id1);

			MakeInstance(modelPath, loaded);
		});
	}

	private void LoadDebug(int prefabID, System.Action loaded)
	{
		string modelPath = CharaPrefabUtility.PrefabIDToFullPathMini(prefabID);

		MakeInstance(modelPath, loaded);
	}

	private void MakeInstance(string modelPath, System.Action loaded)
	{
		// When a model already exists, nothing is created and loaded is not called, so only the
		// first model loaded into this controller is kept.
		if (modelObj == null)
		{
			modelObj = UnityEngine.Object.Instantiate (ResourceLoader.Load (modelPath)) as GameObject;

			// Local position, rotation and scale are saved before reparenting and restored after,
			// so the prefab's own offsets apply relative to modelTrans.
			Vector3 localPos = modelObj.transform.localPosition;
			Vector3 localAngle = modelObj.transform.localEulerAngles;
			Vector3 localScale = modelObj.transform.localScale;
			modelObj.transform.parent = modelTrans;
			modelObj.gameObject.SetActive(true);
			modelObj.transform.localPosition = localPos;
			modelObj.transform.localEulerAngles = localAngle;
			modelObj.transform.localScale = localScale;

			modelObj.SetLayerRecrusively(LayerMask.NameToLayer(modelLayerName));

            var targetTransform = modelObj.GetComponent<CharaMinimumBehavior>().bodyTransform;
            var control = targetTransform.gameObject.AddComponent<AnimationController>();
            control.PlayAnim(0);

			if (loaded != null)
			{
				loaded();
			}
		}
	}
}
