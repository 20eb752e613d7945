/*
 * Downloads a Live2D cut-in model on demand and shows it on a UI texture. The constructor creates
 * one cut-in prefab and publishes itself through Inst. SetRenderTex fetches the model, texture and
 * motion files for a name, then feeds them to the shared view and points the UITexture at its
 * render texture. Destory removes the prefab and clears Inst, so a later construction can build a
 * new one.
 */
using UnityEngine;


public class CreateLive2DTexture
{
    /// <summary>
    /// Registered instance: set only once the prefab and its view exist, and cleared by Destory.
    /// </summary>
    private static CreateLive2DTexture inst
        ;
    private CutinLive2DView cutinView;
    private GameObject cutinViewObj;
    public CreateLive2DTexture()
    {
        // If an instance is already registered, this object keeps a null view and is not
        // registered, so callers should use Inst.
        if (inst != null)
        {
            return;
        }
        cutinViewObj = GameObject.Instantiate(ResourceLoader.Load("Assets/Design/Live2D/Prefabs/live2d_cutin_skill.prefab")) as GameObject;
        if (cutinViewObj == null)
        {
            return;
        }
        cutinView = cutinViewObj.GetComponent<CutinLive2DView>();
        inst = this;
    }
    public static CreateLive2DTexture Inst
    {
        get
        {
            return inst;
        }
    }

    /// <summary>
    /// Live2Dモデルを取得してテクスチャに設定する
    /// </summary>
    public void SetRenderTex(UITexture uiTex, string fileName, System.Action onStart, System.Action onEnd, System.Action onError, bool dispConnectIndicator = true)
    {
        if (fileName.IsNullOrEmpty()) return;

        if (dispConnectIndicator)
            SystemFunction.ShowIndicator(true, true);

        var pathModel = AssetPathUtil.PilotToLive2dModelPath(fileName);
        var pathTexture = AssetPathUtil.PilotToLive2dTexturePath(fileName);
        var pathMotion = AssetPathUtil.PilotToLive2dMotionPath(fileName);

        SimpleDownloader.Manager.ReserveFile(pathModel);
        SimpleDownloader.Manager.ReserveFile(pathTexture);
        SimpleDownloader.Manager.ReserveFile(pathMotion);

        // The indicator is hidden before any outcome is reported. On failure, onEnd runs before
        // onError. On success, onStart runs after the texture is assigned, and onEnd is handed to
        // the view.
        SimpleDownloader.Manager.ReserveDownload((state) =>
        {
            if (dispConnectIndicator)
                SystemFunction.ShowIndicator(false, true);

            if (state != SimpleDownloader.Control.State.SUCCESS)
            {
                if (onEnd != null)
                    onEnd();

                if (onError != null)
                    onError();
            }
            else
            {

                var model = ResourceLoader.Load(pathModel) as TextAsset;
                var texture = ResourceLoader.Load(pathTexture) as Texture2D;
                var motion = ResourceLoader.Load(pathMotion) as TextAsset;

                cutinView.Init(model, new Texture2D[] { texture }, motion);

                uiTex.mainTexture = cutinView.Live2DTexture;

                onStart();
                cutinView.SetAction(onEnd);

            }

        }, true);
    }
    public void Destory()
    {
        if (inst == null)
        {
            return;
        }
        GameObject.DestroyObject(cutinViewObj);
        inst = null;
    }

    public void ClearMotionCache() { cutinView.ClearCache(); }
}
