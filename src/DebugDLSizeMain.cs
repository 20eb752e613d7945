/*
 * Runs a debug singleton that downloads every registered asset bundle and shows its progress in a
 * centered GUI label. On singleton awake it loads the GetUrl and DownLoad scenes additively and
 * keeps the DownloadMain component. Start creates a Procedure beginning at Init, and Update runs
 * its current step each frame. Each step moves to the next by setting m_Proc.Func, in the order
 * Init, WaitFadeIn, WaitDownloadInit, Downloading, Done. Each step also writes m_Message, which
 * OnGUI draws.
 */
using UnityEngine;
using System.Linq;

public class DebugDLSizeMain : SingletonBase<DebugDLSizeMain>
{
	const float FADE_WAIT = 0.5f;
	const int WINDOW_WIDTH  = 300;
	const int WINDOW_HEIGHT = 200;

	DownloadMain m_Downloader;
	string       m_Message;
	Procedure    m_Proc;

	void Start()
	{
		m_Proc = new Procedure(Init);
	}

	void Update()
	{
		m_Proc.Execute();
	}

	void OnGUI()
	{
		// This centers a 300 by 200 area using integer division; on a 1280 by 720 screen it starts
		// at (490, 260).
		GUILayout.BeginArea(
			new Rect(
				(Screen.width - WINDOW_WIDTH) / 2,
				(Screen.height - WINDOW_HEIGHT)/ 2,
				WINDOW_WIDTH,
				WINDOW_HEIGHT
			)
		);
		GUILayout.Label("Now: " + m_Message);
		GUILayout.EndArea();
	}
	
	protected override void OnSingletonAwake()
	{
		SceneManager.LoadAdditive(SceneManager.SceneList.GetUrl);
		m_Downloader = SceneManager.LoadAdditive(SceneManager.SceneList.DownLoad).GetComponent<DownloadMain>();
	}
	
	protected override void OnSingletonDestroy()
	{
		m_Downloader = null;
	}

	void Init()
	{
		Fade.SetColor(Color.white);
		// The screen is set to white, then faded to transparent white over FADE_WAIT seconds.
		Fade.Start(new Color(1.0f, 1.0f, 1.0f, 0.0f), FADE_WAIT);
		m_Proc.Func = WaitFadeIn;
		m_Message   = "Init";
	}

	void WaitFadeIn()
	{
		if(Fade.IsDone)
		{
			m_Proc.Func = WaitDownloadInit;
		}
		m_Message = "WaitFadeIn";
	}

	void WaitDownloadInit()
	{
		// The step waits for DownloadMain to report isDone, then queues every entry in ABD.Data.
		if(m_Downloader.isDone)
		{
			AssetBundleDownload.Instance.AddDownload(ABD.Data.ToArray());
			AssetBundleDownload.Instance.DownloadStart(
				(System.Exception exception) => 
				{
					if(exception != null)
					{
						// ネットワークエラーダイアログ.
						NetworkExceptionDialog.Request(
							NetworkExceptionDialog.CALLER_ID.DEBUGDLSIZE_DL, 
							exception,
							()=>{},
							null
						);
					}
				}, 
				false,
				false,
				true
			);
			m_Proc.Func = Downloading;
		}
		m_Message = "WaitDownloadInit";
	}

	void Downloading()
	{
		if(!AssetBundleDownload.Instance.IsDownload)
		{
			// The next step is set, but the progress text is still written this frame; Done
			// replaces it on the next frame.
			m_Proc.Func = Done;
		}
		int per   = AssetBundleDownload.Instance.GetCurrentCount();
		int total = AssetBundleDownload.Instance.TotalCount;
		m_Message = "Downloading (" + per + "/" + total + ")";
	}

	void Done()
	{
		m_Message = "Done";
	}

}
