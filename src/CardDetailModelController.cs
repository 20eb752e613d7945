/*
 * Shows a unit's or ship's 3D model in a card detail screen by rendering it with a dedicated
 * camera into a texture. Create3DBase instantiates one shared prefab and keeps it as the static
 * instance. Init downloads the character's assets through CharaDownloader and then calls
 * MakeInstance, which places the model under the machine or ship root and raises the loaded
 * callback. After that callback, GetRenderTexture renders the model into a temporary texture.
 * OnDestroy releases the texture, clears the instance and unloads the downloaded assets.
 */
using UnityEngine;

/// <summary>
/// カードの詳細画面にモデル表示を行うコントローラ
/// </summary>
public class CardDetailModelController : MonoBehaviour
{
    /// <summary>
    /// The same layer is used for the camera's culling mask and is applied to every instantiated
    /// model, so the camera draws only the models.
    /// </summary>
    private const string modelLayerName = "CardDetail";

    /// <summary> 機体・艦船ルートの入れ物 </summary>
    [SerializeField] Transform			machineTrans;
    [SerializeField] Transform			shipTrans;

    /// <summary> モデル表示用のカメラ </summary>
    [SerializeField] private Camera			modelCamera;

    /// <summary>
    /// Created on the first GetRenderTexture call and reused after that, so later width and height
    /// arguments are ignored; released in OnDestroy.
    /// </summary>
    private RenderTexture renderTex;

    /// <summary>
    /// Set only for type 0 models; ship models get no animation controller.
    /// </summary>
    private AnimationController animCtrl;
    /// <summary>
    /// Holds the most recently instantiated model; each MakeInstance call overwrites it.
    /// </summary>
    private GameObject machineObj;
	
    /// <summary>
    /// Set only by Create3DBase and cleared in OnDestroy, so it is null until the prefab exists and
    /// again after it is destroyed.
    /// </summary>
    public static CardDetailModelController Inst {
        get {
            return inst;
        }
    }
    private static CardDetailModelController inst;

    /// <summary>
    /// 初期化処理
    /// </summary>
    private void Start()
    {
        // とりあえずモデル用のレイヤー
        modelCamera.cullingMask = 1 << LayerMask.NameToLayer( modelLayerName );
        // The camera stays off until GetRenderTexture enables it, so nothing is drawn before a
        // model is ready.
        modelCamera.enabled = false;
    }

    void OnDestroy()
    {
        if (renderTex != null)
        {
            // Pairs with the GetTemporary call in GetRenderTexture.
            RenderTexture.ReleaseTemporary(renderTex);
        }

        // Clearing the instance lets the next Create3DBase call instantiate a fresh prefab.
        inst = null;

        
        // Passing false leaves any running download alone. Assets are unloaded only if the
        // download has finished, and the downloader object is destroyed.
        CharaDownloader.UnLoad (false);
        Resources.UnloadUnusedAssets ();
    }

    /// <summary>
    /// 共通のベースを作成する
    /// </summary>
    public static CardDetailModelController Create3DBase()
    {
        // The prefab is loaded only when no instance exists; otherwise the existing one is
        // returned. If the prefab has no CardDetailModelController, inst stays null and null is
        // returned.
        if (inst == null)
        {
            GameObject basePrefab = ResourceLoader.Load("Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/3d_model_card_detail.prefab") as GameObject;

            var prefab = Object.Instantiate(basePrefab) as GameObject;
            if (prefab != null)
            {
                inst = prefab.GetComponent<CardDetailModelController>();
            }
        }


        return inst;
    }

    public void Destory3DBase()
    {
        // The model is destroyed separately through its own reference, in addition to this object.
        Destroy(gameObject);
        
        if (machineObj != null)
        {
            Destroy(machineObj);
        }
    }

    public void DestoryModelOnly()
    {
        // カードのモデルを全て削除する
        if (machineTrans != null)
        {
            int machineObjCount = machineTrans.transform.childCount;
            Transform machineChild = null;
            // Children are removed from last to first. DestroyImmediate removes each one at once
            // and childCount shrinks, so the lower indices stay valid.
            for (int i = machineObjCount - 1; i >= 0; i--)
            {
                machineChild = machineTrans.GetChild(i);
                DestroyImmediate(machineChild.gameObject);
            }
        }

        if (shipTrans != null)
        {
            int shipObjCount = shipTrans.transform.childCount;
            Transform shipChild = null;
            for (int i = shipObjCount - 1; i >= 0; i--)
            {
                shipChild = shipTrans.GetChild(i);
                DestroyImmediate(shipChild.gameObject);
            }
        }
    }

    /// <summary>
    /// 作成して登録するだけ
    /// 他はやらない
    /// DC用の呼ばれ方
    /// </summary>
    public void Init(SSvUnitBaseData unitBase, System.Action loaded)
    {
        // ここでミニマムキャラのダウンロード
        CharaDownloader.DownLoad
        (
            new int[]{ unitBase.id },
            () =>	// ダウンロードが終わったらモデルを実体化する
            {
                // The download is keyed by the unit id, but the model path comes from pfb_id1.
                string modelPath = CharaPrefabUtility.PrefabIDToFullPathMini(unitBase.pfb_id1);

                 // プレハブから登録作業を呼び出して、ダウンロード終了の通知を投げる
                MakeInstance( modelPath, type: 0, loaded: loaded );

            }
        );
    }

    #region オーバーロード
    /// <summary>
    /// 作成して登録するだけ
    /// 他はやらない
    /// SC用の呼ばれ方
    /// </summary>
    public void Init(SSvCaptainBaseData shipBase, System.Action loaded)
    {
        // ミニマムキャラのダウンロード
        CharaDownloader.DownLoad
            (
                new int[] { shipBase.id},
                () =>	// ダウンロードが終わったらモデルを実体化する
                {
                    // For ships, both the download and the prefab path use the same id.
                    string modelPath = CharacterFactory.GetShipPrefabFullPath(shipBase.id);

                    // プレハブから登録作業を呼び出して、ダウンロード終了の通知を投げる
                    MakeInstance(modelPath, type: 1, loaded: loaded);
                }
            );
    }
    #endregion

    /// <summary>
    /// Live2Dとは別の
    /// 2.5Dモデルのインスタンスを作る
    /// </summary>
    private void MakeInstance(string modelPath, int type, System.Action loaded)
    {

        machineObj = Object.Instantiate(ResourceLoader.Load(modelPath)) as GameObject;


        // Setting transform.parent keeps the world pose and rewrites the local values. These
        // copies let the prefab's own local offsets be restored relative to the new parent.
        var posBk = machineObj.transform.localPosition;
        var angleBk = machineObj.transform.localEulerAngles;
        var scaleBk = machineObj.transform.localScale;

        // Any type other than 0 or 1 leaves the model unparented and both roots unchanged.
        switch (type)
        {
            case 0:
                machineObj.transform.parent = machineTrans;
                machineTrans.gameObject.SetActive(true);
                shipTrans.gameObject.SetActive(false);
                break;

            case 1:
                machineObj.transform.parent = shipTrans;
                machineTrans.gameObject.SetActive(false);
                shipTrans.gameObject.SetActive(true);
                break;
        }

        machineObj.transform.localPosition = posBk;
        machineObj.transform.localEulerAngles = angleBk;
        machineObj.transform.localScale = scaleBk;
        // Applied recursively so every child renderer falls inside the camera's culling mask.
        machineObj.SetLayerRecrusively(LayerMask.NameToLayer(modelLayerName));

        // カードのアクションへ移行
        switch (type)
        {
            case 0:
                // Type 0 prefabs must carry CharaMinimumBehavior. AddComponentOnce reuses an
                // existing AnimationController on the body object before the animation is started
                // with fixed arguments.
                var bodyTrans = machineObj.GetComponent<CharaMinimumBehavior>().bodyTransform;
                animCtrl = bodyTrans.gameObject.AddComponentOnce<AnimationController>();
                animCtrl.PlayAnim(0, 0, null, null, true);
                break;
        }

        //モデル表示準備が完了したのでイベントを飛ばす
        if (loaded != null)
        {
            // Called synchronously once parenting, layer and animation setup are done.
            loaded();
        }
    }

    /// <summary>
    /// render.Render()を行って、
    /// renderTextureを取得して返す
    /// </summary>
    public RenderTexture GetRenderTexture( int width, int height, bool cardDetailMode = false )
    {
        // Allocated once with a 24-bit depth buffer in ARGB32 format.
        if ( renderTex == null )
        {
            renderTex			= RenderTexture.GetTemporary( width, height, 24, RenderTextureFormat.ARGB32 );
        }

        if (cardDetailMode)
        {
            // Raises the camera to local Y 2.2. Nothing here sets it back, so later calls without
            // the flag keep that position.
            modelCamera.transform.SetLocalPositionY(2.2f);
        }

        modelCamera.targetTexture = renderTex;
        modelCamera.enabled       = true;

        // Render draws one frame into the texture at once. The camera stays enabled after that and
        // keeps rendering into the same texture.
        modelCamera.Render();

        return renderTex;
    }
}
