/*
 * Loads a Live2D model, its textures and one motion, plays the motion every frame and draws the
 * model into a temporary render texture on a dedicated camera, exposed through Live2DTexture. Init
 * must run first: it loads the data, starts the motion and calls SetCamera to size the texture.
 * SetAction then arms a timer on unscaled time that Update advances, calling onFinish once after
 * the motion length, capped at 1.5 seconds.
 */
using UnityEngine;

/// <summary>
/// カットイン用Live2d表示クラス.
/// </summary>
public class CutinLive2DView : MonoBehaviour
{
	public System.Action onFinish;						// 終わった時のアクション

	bool                                isStart = false;
	float                               timer = 0.0f;
	float                               maxTime = 0.0f;

	live2d.Live2DModelUnity             live2DModel;
	Matrix4x4                           live2DCanvasPos;
	live2d.Live2DMotion                 motion = null;
	live2d.MotionQueueManager           motionMgr = null;

	int                                 texture_cnt = 0;
	bool                                is_update = false;
	
	[SerializeField]
	Camera                              renderCamera;
	
	public RenderTexture Live2DTexture
	{
		get{ return renderCamera != null ? renderCamera.targetTexture : null; }
	}

	/// <summary>
	/// MonoBehaviourコールバック.
	/// </summary>
	void Start()
	{

	}
	
	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="modelFile">モデルファイル.</param>
	/// <param name="textureFiles">テクスチャファイル.</param>
	/// <param name="motionFile">Motionファイル.</param>
	public void Init( TextAsset modelFile, Texture2D[] textureFiles, TextAsset motionFile )
	{
		live2DModel = live2d.Live2DModelUnity.loadModel( modelFile.bytes );
		
		texture_cnt = textureFiles.Length;
		for (int i = 0; i < textureFiles.Length; i++)
		{
			live2DModel.setTexture( i, textureFiles[ i ] );
		}

		// The manager and motion are built only on the first Init or after ClearCache; otherwise
		// the cached motion restarts and motionFile is ignored.
		if (motionMgr == null)
		{
			motionMgr = new live2d.MotionQueueManager();
			motion = live2d.Live2DMotion.loadMotion (motionFile.bytes);
		}
		motion.setFadeIn (0);
		motion.setFadeOut (0);
		motionMgr.startMotion( motion, false );

		// Init disarms the finish timer, so SetAction must follow Init.
		isStart = false;
		timer = 0.0f;
		SetCamera();
	}

	/// <summary>
	/// MonoBehaviourコールバック.
	/// </summary>
	void OnDestroy()
	{
		if (renderCamera.targetTexture != null)
		{
			RenderTexture.ReleaseTemporary( renderCamera.targetTexture );
			renderCamera.targetTexture = null;
		}
		if (live2DModel != null)
		{
			live2DModel.releaseModel();
			for (int i = 0; i < texture_cnt; i++)
			{
				live2DModel.releaseModelTextureNo (i);
			}
			texture_cnt = 0;
			live2DModel.setMatrix (Matrix4x4.zero);
		}
	}
	
	/// <summary>
	/// MonoBehaviourコールバック.
	/// </summary>
	void Update()
	{
		if( live2DModel == null ) { return; }
		
		// パラメータ更新
		motionMgr.updateParam( live2DModel );
		
		// モデル更新
		live2DModel.update();
		
		// レンダリング
		is_update = true;

		// 待ち時間計算
		CallFinishAction();
	}

	/// <summary>
	/// MonoBehaviourコールバック.
	/// </summary>
	void OnPostRender()
	{
		// Drawing waits until Update has applied parameters at least once.
		if( live2DModel == null || !is_update ) { return; }

		live2DModel.draw();
	}

	/// <summary>
	/// カメラセットアップ.
	/// </summary>
	void SetCamera()
	{
		float width = live2DModel.getCanvasWidth();
		float height = live2DModel.getCanvasHeight();
		
		live2d.framework.L2DModelMatrix posMatrix = new live2d.framework.L2DModelMatrix(width, height);
		// Height 2 centered at 0,0 maps the canvas to -1..1 vertically, matching orthographicSize
		// 1, so the model fills the texture height.
		posMatrix.setHeight(2f);
		posMatrix.setCenterPosition(0, 0);
		float[] _live2DCanvasPos = posMatrix.getArray();
		
		for( int i = 0; i < 16; i++ )
		{
			live2DCanvasPos[ i ] = _live2DCanvasPos[ i ];
		}
		
		if (renderCamera.targetTexture != null)
		{
			RenderTexture.ReleaseTemporary( renderCamera.targetTexture );
		}
		// Sizes truncate, e.g. a 1024.7 canvas gives 1024 pixels.
		renderCamera.targetTexture = RenderTexture.GetTemporary( (int) width, (int) height, 24, RenderTextureFormat.ARGB32 );
		
		// モデルの座標
		live2DModel.setMatrix( this.transform.localToWorldMatrix * live2DCanvasPos );
		
		// カメラレンダリング設定
		renderCamera.orthographic = true;
		renderCamera.orthographicSize = 1f;
		// With mask 0 no scene objects render; only the model drawn in OnPostRender appears.
		renderCamera.cullingMask = 0;
		renderCamera.nearClipPlane = 0f;
	}

	/// <summary>
	/// アニメーションキャッシュをクリアする
	/// </summary>
	public void ClearCache()
	{
		motionMgr = null;
		motion = null;
	}


	/// <summary>
	/// Motionが終わった時のActionを設定
	/// </summary>
	public void SetAction(System.Action onFinishAction)
	{
		// Without a cached motion, nothing is armed and onFinish stays unchanged.
		if (motion == null) { return; }

		// 値を初期化する
		timer = 0.0f;
		isStart = true;

		// 必要な待ち時間計算(最大1.5秒)
		maxTime = Mathf.Min(1.5f, (float)(motion.getDurationMSec() * 0.001));

		// アクションを追加
		onFinish = onFinishAction;
	}
	
	/// <summary>
	/// 終わった時のActionが必要であれば、再生しきる後にコールバック
	/// </summary>
	void CallFinishAction()
	{
		if (!isStart) { return; }

		timer += Time.unscaledDeltaTime;

		if (timer <= maxTime) { return; }

		// 初期化
		timer = 0.0f;
		// Clearing first makes the callback fire once and lets it re-arm via SetAction.
		isStart = false;

		// コールバック
		if (onFinish != null) { onFinish(); }
	}
}
