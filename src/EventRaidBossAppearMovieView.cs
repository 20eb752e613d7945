/*
 * Plays a raid boss movie in an instantiated panel, stepping through a per-frame state held in
 * proc. SetUp queues the movie asset and starts Loading, which waits for the asset load to finish,
 * fires the loaded callback and then idles in ReadyWait. PlayMovie then switches to PlayStart,
 * which hands the movie to CriMovieManager. The movie manager's ready callback shows the texture
 * and arms CheckPlayMovie, and taps reach the clicked callback only once playback is seen running.
 */
using System;
using UnityEngine;

/// <summary>
/// レイド演出動画再生View
/// </summary>
public class EventRaidBossAppearMovieView : MonoBehaviour
{
	private const string GroupName = "eventRaidBossMovie";
	private const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Map/Event/Prefab/panel_event_raid_movie.prefab";

	[SerializeField] private UITexture renderTexture;
	[SerializeField] private UIEventListener touch = null;
	[SerializeField] private UIEventListener back = null;

	private Action onFinished;
	private Action onLoaded;
	private Action onReadied;
	private Action onClicked;
	/// <summary>
	/// Per-frame step run by Update; null stops the stepping.
	/// </summary>
	Action proc;
	private string movieName = string.Empty;
	private bool load_end = false;

	public UITexture RenderTexture { get { return renderTexture; } }

	void Update()
	{
		if (proc != null)
		{
			proc();
		}
	}

	void OnDestroy()
	{
		CriMovieManager.StopRequest();

		UIManager.ClearGroup(GroupName);
	}

	/// <summary>
	/// 生成＆セットアップ。
	/// </summary>
	/// <returns>生成したクラスのインスタンス</returns>
	public static EventRaidBossAppearMovieView Create(string movieName,
		Action loaded, Action readied, Action finished,
		Action clicked)
	{
		GameObject movieObj = UIManager.InstantiatePanel(PrefabPath, GroupName);
		EventRaidBossAppearMovieView ms = movieObj.GetComponent<EventRaidBossAppearMovieView>();
		if (ms != null)
		{
			ms.SetUp(movieName, loaded, readied, finished, clicked);
			return ms;
		}
		// Returns null when the prefab has no such component, and SetUp is then never run.
		return null;
	}

	//開始指示からStartを呼んでもらうため
	public void PlayMovie()
	{
		back.gameObject.SetActive(true);

		proc = PlayStart;
	}

	/// <summary>
	/// Startのかわり
	/// </summary>
	/// <param name="movieName"></param>
	/// <param name="finished"></param>
	void SetUp(string movieName, Action loaded, Action readied, Action finished, Action clicked)
	{
		this.movieName = movieName;
		this.onFinished = finished;
		this.onReadied = readied;
		this.onLoaded = loaded;
		this.onClicked = clicked;

		touch.onClick = onClick;

		load_end = false;

		this.AddDownloadList(BattleData.AssetInfo.File(AssetPathUtil.RaidBossMovieNameToFullPath(movieName)));

		renderTexture.gameObject.SetActive(false);
		back.gameObject.SetActive(false);
		proc = Loading;
	}

	void AddDownloadList(BattleData.AssetInfo info)
	{
		DownloadData data = ABD.GetDataFullPath(info.DataName);
		if (data != null)
		{
			// When AddDownload returns false, the data is queued on AssetBundleLoad and loading
			// starts at once; a null lookup result queues nothing.
			if (!AssetBundleDownload.Instance.AddDownload(data))
			{
				AssetBundleLoad.Instance.AddLoad(data);
				AssetBundleLoad.Instance.LoadStart();
			}
		}
	}

	void Loading()
	{
		if (AssetBundleLoad.Instance.IsLoad)
		{
			return;
		}
		if (onLoaded != null)
		{
			onLoaded();
			// Cleared after the call so that Loading and PlayStart, which both check it, fire the
			// loaded callback only once.
			onLoaded = null;
		}

		this.back.gameObject.SetActive(true);

		proc = ReadyWait;
	}
	void ReadyWait()
	{
	}

	void CheckPlayMovie()
	{
		if( CriMovieManager.IsPlaying )
		{
			// Marks playback as running, which unlocks onClick, and stops the per-frame polling.
			this.load_end = true;
			proc = null;
		}
	}

	void PlayStart()
	{
		// Checks the load state again because PlayMovie may be called before Loading has finished.
		if (AssetBundleLoad.Instance.IsLoad)
		{
			return;
		}
		if (onLoaded != null)
		{
			onLoaded();
			onLoaded = null;
		}

		this.back.gameObject.SetActive(true);

		CriMovieManager.LoadMovieRequest(AssetPathUtil.RaidBossMovieNameToFullPath(movieName), renderTexture, true, false, OnMoviePlayReady, OnMovieEnd);
		// The volume is the voice level as a fraction of VOLUME_MAX, so 5 of 10 gives 0.5; it is 0
		// when voice is disabled.
		float vol = OptionContext.enableVoice ? (float)OptionContext.volumeVoice / (float)OptionContext.VOLUME_MAX : 0.0f;
		CriMovieManager.SetVolume(vol);

        if ( SafeArea.CheckUseSafeArea() )
        {
            Cover.Manager.SetActiveMovieCover(true);
        }

        proc = null;
	}

	//-------------------------------------
	// CriMovieManager
	//-------------------------------------
	void OnMoviePlayReady()
	{
		if (onReadied != null)
		{
			onReadied();
		}

		this.back.gameObject.SetActive(true);
		this.renderTexture.gameObject.SetActive(true);
		proc = CheckPlayMovie;
	}

	void OnMovieEnd()
	{
		if (SafeArea.CheckUseSafeArea())
		{
			Cover.Manager.SetActiveMovieCover(false);
		}

		if (onFinished != null)
		{
			onFinished();
		}
	}

	//-------------------------------------
	// ボタン
	//-------------------------------------
	void onClick(GameObject btn)
	{
		if (onClicked != null && load_end)
		{
			onClicked();
		}
	}
}
