/*
 * Runs a re-download sequence. On awake it replaces the loaded scenes with the bootstrap scene,
 * then additively loads the URL, optional download, base data and waiting scenes, and polls them
 * each frame through m_Proc. Each scene is removed once it reports completion. When none is
 * pending, FirstDownloadWaitMain loading starts, and when that finishes, control returns to the
 * Title scene.
 */
using SceneList = SceneManager.SceneList;

public class ReDownloadMain : SingletonBase<ReDownloadMain>
{
	private GetUrlMain m_GetUrl;
	private DownloadMain m_Downloader;
	private BaseDataConnectMain m_BaseData;
	private Procedure m_Proc = new Procedure();

	private void Update()
	{
		m_Proc.Execute();
	}

	protected override void OnSingletonAwake()
	{
		// Unity's single-mode load replaces the current scenes. The other SceneManager calls use
		// the game's own SceneManager type, not Unity's.
		UnityEngine.SceneManagement.SceneManager.LoadScene("bootstrap");
		m_GetUrl = SceneManager.LoadAdditive(SceneList.GetUrl).GetComponent<GetUrlMain>();
		// When no data needs downloading, m_Downloader stays null, and Wait treats that as
		// finished.
		if (ResourceLoader.NeedDownloadData)
		{
			m_Downloader = SceneManager.LoadAdditive(SceneList.DownLoad).GetComponent<DownloadMain>();
		}
		m_BaseData = SceneManager.LoadAdditive(SceneList.BaseData).GetComponent<BaseDataConnectMain>();
		UnityEngine.GameObject gameObject = SceneManager.LoadAdditive(SceneList.Waiting);
		if (gameObject != null)
		{
			AssetBundleWaitMain component = gameObject.GetComponent<AssetBundleWaitMain>();
			component.SetTelopType(AssetBundleWaitMain.TelopType.ALL_DOWNLOAD);
		}
		m_Proc.Func = Wait;
	}

	protected override void OnSingletonDestroy()
	{
		SceneManager.RemoveScene(SceneList.GetUrl);
		SceneManager.RemoveScene(SceneList.DownLoad);
		SceneManager.RemoveScene(SceneList.BaseData);
		SceneManager.RemoveScene(SceneList.Waiting);
		m_Downloader = null;
		m_Proc = null;
	}

	private void Wait()
	{
		if (m_GetUrl != null && m_GetUrl.isSuccess)
		{
			SceneManager.RemoveScene(SceneList.GetUrl);
			m_GetUrl = null;
		}
		if (m_Downloader != null && m_Downloader.isDone)
		{
			SceneManager.RemoveScene(SceneList.DownLoad);
			m_Downloader = null;
		}
		if (m_BaseData != null && m_BaseData.IsCompleted)
		{
			SceneManager.RemoveScene(SceneList.BaseData);
			m_BaseData = null;
		}
		// After the removals above, any non-null reference is still pending, so this waits until
		// all three are null.
		if ((m_GetUrl != null && !m_GetUrl.isSuccess) || (m_BaseData != null && !m_BaseData.IsCompleted) || (m_Downloader != null && !m_Downloader.isDone))
		{
			return;
		}
		FirstDownloadWaitMain.LoadStart();
		m_Proc.Func = SetupWait;
	}

	private void SetupWait()
	{
		if (FirstDownloadWaitMain.IsLoadDone)
		{
			SceneManager.ReturnToScene(SceneList.Title, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			// Clearing Func means no further step is scheduled after the return to the title.
			m_Proc.Func = null;
		}
	}
}
