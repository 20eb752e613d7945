using System.Collections;
using UnityEngine;

/// <summary>
/// Singleton that builds the multi field screen (scene "multi"). BuildScene waits until the
/// field response (GameMultiField, requested by ConnectManager) and the screen's asset bundles have arrived, then makes the data
/// model from it and sets up the controller with the scene's view.
/// </summary>
public class MultiMain : SingletonBase<MultiMain>
{
    private GameMultiFieldResponse response;
    private bool isCompleteAssetBundle = false;

    protected override void OnSingletonAwake()
    {
        AssetBundleLoad.Instance.AddLoad(AssetPathUtil.SE.MultiSEFiles);
        AssetBundleLoad.Instance.LoadStart();
        StartCoroutine("BuildScene");
    }

    protected override void OnSingletonDestroy()
    {
        StopCoroutine("BuildScene");
        SeManager.MultiFinalize();
        AssetBundleData.AddUnload(AssetPathUtil.SE.MultiSEFiles);
    }

    private void SendCompleteFadein()
    {
    }

    private void SendCompleteConnect()
    {
        this.response = ConnectManager.Response<GameMultiFieldResponse>();
    }

    private void SendCompleteAssetBundle()
    {
        this.isCompleteAssetBundle = true;
    }

    private void SendCompleteFadeout()
    {
    }

    private void SendMessageBack()
    {
    }

    private IEnumerator BuildScene()
    {
        while (SceneManager.Instance == null)
        {
            yield return null;
        }
        while (this.response == null || !this.isCompleteAssetBundle)
        {
            yield return null;
        }
        TimeManager.ServerTime = this.response.server_tm;
        SeManager.MultiInitialize();

        MultiView view = GetComponentInChildren<MultiView>(true);
        MultiController controller = gameObject.AddComponent<MultiController>();
        controller.Setup(view, new MultiDatamodel(this.response), null);
    }
}
