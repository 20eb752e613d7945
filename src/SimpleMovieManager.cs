/// <summary>
/// Plays a downloaded cut-in movie on a shared panel held by a singleton. Initialize builds the
/// panel hidden inside the Cutin UI group. Play stores the file and callback, downloads the file,
/// and asks CriMovieManager to load it, while m_proc runs a watchdog that ends playback if
/// readiness never arrives. Once the movie is ready, the panel is shown and taps stop it. A failed
/// download, a timeout and normal completion all end in OnFinishedPlayMovie, which hides the panel,
/// removes the tap handler, clears the cover and calls back.
/// </summary>
public class SimpleMovieManager : UnityEngine.MonoBehaviour
{
	private const string CutinUIGroupName = "Cutin";  //!< Cutin用のUIグループ名
	private const string BattleMoviePrefabDirectory = "Assets/Design/Prefabs/BattleMovie/";  //!< バトルシーンムービーのプレハブのディレクトリ名
	private const string OmegaCrossMovieDirectory = "Assets/Design/Movies/Cutin/";    //!< オメガクロスムービーのプレハブのディレクトリ名
	private const string PanelCutinMovie = BattleMoviePrefabDirectory + "panel_cutin_movie.prefab";  //!< Cutin再生用パネル

	private static SimpleMovieManager m_instance;  //!< インスタンス
	private UnityEngine.GameObject m_moviePanelObject;  //!<ムービー再生用パネルのインスタンス
	private UITexture m_movieTexture;    //!< 再生対象ムービー
	private string m_fileName;  //!< 読み込むファイルネーム
	private System.Action m_onFinishedMovie;  //!< ムービー再生完了後コールバック
	private float m_movieSkipTime;    //!< ムービーをスキップできるまでの時間

	private Procedure m_proc = new Procedure();

	/// <summary>
	/// 初期化
	/// </summary>
	public static void Initialize()
	{
		// Repeat calls are ignored, so the panel is built only once.
		if (m_instance != null)
		{
			return;
		}

		var obj = new UnityEngine.GameObject("SimpleMovieManager");
		m_instance = obj.AddComponent<SimpleMovieManager>();

		UIManager.BeginGroup(CutinUIGroupName);
		m_instance.m_moviePanelObject = UIManager.InstantiatePanel(PanelCutinMovie);
		m_instance.m_movieTexture = UIManager.GetUIObject("panel_cutin_movie/anc_center/null_movie/tex_movie").GetComponent<UITexture>();
		m_instance.m_moviePanelObject.SetActive(false);
		UIManager.EndGroup();
	}

	/// <summary>
	/// インスタンスの破棄
	/// </summary>
	public static void Terminate()
	{
		if (m_instance == null)
		{
			return;
		}

		// Clearing the group removes the panel that Initialize built inside it.
		UIManager.ClearGroup(CutinUIGroupName);
		UnityEngine.Object.Destroy(m_instance.gameObject);
		m_instance = null;
	}

	public static void Play(string fileName_, System.Action OnFinished_)
	{
		// Initialize must have run first, since m_instance is used here without a check.
		m_instance.m_fileName = fileName_;
		m_instance.m_onFinishedMovie = OnFinished_;

		m_instance.DownloadMovie();
	}

	void Update () 
	{
		if (m_proc != null)
		{
			m_proc.Execute();
		}
	}

	private void DownloadMovie()
	{
		SimpleDownloader.Manager.DownloadFile(OmegaCrossMovieDirectory + m_fileName, OnFinishedDownload, true);
	}

	private void OnFinishedDownload(SimpleDownloader.Control.State result_)
	{
		if (result_ == SimpleDownloader.Control.State.SUCCESS)
		{
			StartMovie();
        }
        else
        {
			// A failed download still goes through the finish path, so the caller's callback is
			// invoked.
			OnFinishedPlayMovie();
		}
	}

	private void StartMovie()
	{
		var lPath = OmegaCrossMovieDirectory + m_fileName;
		CriMovieManager.LoadMovieRequest(lPath, m_movieTexture
			, true, false, OnMoviePlayReady, OnFinishedPlayMovie);
		// Voice volume is scaled to a 0 to 1 range; for example, 5 out of a maximum of 10 gives
		// 0.5. With voice disabled, the movie plays muted.
		var vol = OptionContext.enableVoice ? (float)OptionContext.volumeVoice / OptionContext.VOLUME_MAX : 0;
		CriMovieManager.SetVolume(vol);

		if (SafeArea.CheckUseSafeArea())
		{
			//上下を暗幕してmovieの黒色が見えないようにする
			Cover.Manager.SetActiveMovieCover(true);
		}

		m_movieSkipTime = 0;
		m_proc.Func = () =>
		{
			// 一定時間経ってもムービー準備ができないなら強制終了
			if ((m_movieSkipTime += UnityEngine.Time.fixedDeltaTime) > 50.0f)
			{
				OnFinishedPlayMovie();
				m_movieSkipTime = 0;
				if (SafeArea.CheckUseSafeArea())
				{
					Cover.Manager.SetActiveMovieCover(false);
				}
			}
		};
	}

	/// <summary>
	/// Movieのロード完了時に呼ばれるコールバック
	/// </summary>
	private void OnMoviePlayReady()
	{
		m_moviePanelObject.SetActive(true);
		// The watchdog only guards preparation, so it stops once the movie is ready.
		m_proc.Func = null;
		FingerGestures.OnTap += SkipMovie;
	}

	/// <summary>
	/// Movieを読み飛ばす
	/// </summary>
	private void SkipMovie(UnityEngine.Vector2 fingerPos)
	{
		// 必ず準備ができるとは限らないため
		// Moieが再生中の場合のみスキップ対象とする
		if (CriMovieManager.IsPlaying)
		{
			CriMovieManager.StopRequest();
		}
	}

	private void OnFinishedPlayMovie()
	{
		if (m_moviePanelObject != null)
		{
			// Removing a handler that was never added leaves the event unchanged.
			FingerGestures.OnTap -= SkipMovie;
			m_moviePanelObject.SetActive(false);
		}

		if (m_onFinishedMovie != null)
		{
			m_onFinishedMovie();
		}

		if (SafeArea.CheckUseSafeArea())
		{
			Cover.Manager.SetActiveMovieCover(false);
		}
		m_proc.Func = null;
	}

	public void Finish()
	{
		// The callback is cleared first, so forcing an end does not invoke it. SkipMovie then
		// stops playback if the movie is still running.
		m_onFinishedMovie = null;
		OnFinishedPlayMovie();
		SkipMovie(new UnityEngine.Vector2());
	}
}
