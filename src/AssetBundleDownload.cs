/*
 * Queues asset bundle entries for download and spreads them over up to four
 * AssetBundleDownloadRoutine components added to the same GameObject. Callers first fill the
 * shared list through the AddDownload family, which accepts single entries, file names, dependency
 * sets, directories, tags or everything. They then call DownloadStart, which deals the queued
 * entries to the routines and starts them. Once AssetBundleData reports complete, Update polls the
 * routines each frame. When none is downloading, or one reports an exception, it resets state
 * through EndProcess and calls the stored callback with that exception or null. Encrypted entries
 * are queued only when encryption mode is on and their id has a registered root.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class AssetBundleDownload : MonoBehaviour
{
    // ダウンロード用のルーチンの数
    public const int DOWNLOAD_ROUTINE_NUM = 4;

    /// <summary>
    /// Set by the first Awake only; a later component does not replace it.
    /// </summary>
    private static AssetBundleDownload m_Instance;

    /// <summary>
    /// Entries queued since the last EndProcess; m_Index marks how far DownloadStart has already
    /// handed them out, so entries added later are dealt on the next call and earlier ones are not
    /// dealt twice.
    /// </summary>
    private List<DownloadData> m_List = new List<DownloadData>();

    /// <summary>
    /// Routines are created on first use and then reused; EndProcess clears them but never removes
    /// them.
    /// </summary>
    private AssetBundleDownloadRoutine[] m_Routine = new AssetBundleDownloadRoutine[DOWNLOAD_ROUTINE_NUM];
    /// <summary>
    /// Next routine slot for round-robin dealing; it keeps its value across DownloadStart calls
    /// until EndProcess sets it back to zero.
    /// </summary>
    private int m_RoutineIndex = 0;
    private bool m_Downloading = false;
    /// <summary>
    /// Holds the routine exception seen by Update; it is passed to the callback and reset at each
    /// DownloadStart.
    /// </summary>
    private Exception m_Exception = null;
    private int m_Index = 0;
    /// <summary>
    /// True while this component has shown the indicator, so it is shown and hidden once per run.
    /// </summary>
    private bool m_Indicator = false;

    /// <summary>
    /// May hold several callbacks combined with +=, since each DownloadStart call adds its own.
    /// </summary>
    private Action<Exception> m_DownloadDelegate = null;

    /// <summary>
    /// 生成時の処理.
    /// </summary>
    private void Awake()
    {
        // Keeps the first instance; later components still run but are not reachable through
        // Instance.
        if (m_Instance != null) return;
        m_Instance = this;
    }

    private void Start()
    {
    }

    /// <summary>
    /// 更新処理.
    /// </summary>
    private void Update()
    {
        // Nothing is checked until AssetBundleData has finished, and nothing while no run is
        // active.
        if (!AssetBundleData.Instance.IsComplete) return;
        if (!m_Downloading) return;

        int complete = 0;
        int processing = 0;
        bool isdownload = false;

        // Any routine still downloading keeps the run alive, but the first routine with an
        // exception stops the scan and ends the run even if others are still busy.
        for (int i = 0; i < m_Routine.Length; ++i)
        {
            if (m_Routine[i] == null) continue;

            complete += m_Routine[i].DownloadCompleteCount;
            processing += m_Routine[i].DownloadRequestCount;

            if (m_Routine[i].Exception != null)
            {
                m_Exception = m_Routine[i].Exception;
                isdownload = false;
                break;
            }
            else if (m_Routine[i].IsDownload) isdownload = true;
        }

        // ダウンロード終了
        if (!isdownload)
        {
            // EndProcess runs before the callback so the list, indices and indicator are already
            // reset when the callback queues and starts a new run.
            EndProcess();

            // コールバック呼び出し
            if (m_DownloadDelegate != null)
            {
                // The field is cleared before the call so that a callback which calls
                // DownloadStart again keeps the new delegate it registers.
                Action<Exception> dlgt = m_DownloadDelegate;
                m_DownloadDelegate = null;
                dlgt(m_Exception);
            }
        }
    }

    /// <summary>
    /// Called when [download start].
    /// </summary>
    public bool DownloadStart(Action<Exception> dlgt)
    {
        return DownloadStart(dlgt, false);
    }

    /// <summary>
    /// Called when [download start].
    /// </summary>
    public bool DownloadStart(Action<Exception> dlgt, bool indicator)
    {
        return DownloadStart(dlgt, indicator, false);
    }

    /// <summary>
    /// Called when [download start].
    /// </summary>
    public bool DownloadStart(Action<Exception> dlgt, bool indicator, bool single)
    {
        return DownloadStart(dlgt, indicator, single, false);
    }

    /// <summary>
    /// Called when [download start with retry].
    /// </summary>
    public bool DownloadStart(Action<Exception> dlgt, bool indicator, bool single, bool enableRetry)
    {
        // Returns false when nothing is queued or every queued entry was already dealt; callers
        // treat false as nothing to download.
        if (m_List.Count <= 0 || m_Index >= m_List.Count)
            return false;

        m_Downloading = true;
        m_Exception = null;

        // The indicator is shown on request only once per run; EndProcess hides it.
        if (indicator && !m_Indicator)
        {
            m_Indicator = true;
            SystemFunction.ShowIndicator(true, true);
        }

        // ダウンロードの順番を設定する
        while (m_Index < m_List.Count)
        {
            // Each entry goes to exactly one routine. With single they all go to routine 0;
            // otherwise they rotate, e.g. six entries from slot 0 go to routines 0,1,2,3,0,1 and
            // the next call starts at slot 2.
            DownloadData data = m_List[m_Index++];

            if (single)
            {
                if (m_Routine[0] == null)
                    m_Routine[0] = gameObject.AddComponent<AssetBundleDownloadRoutine>();
                m_Routine[0].AddDownload(data);
            }
            else
            {
                // The modulo runs before use because m_RoutineIndex is left one past the last slot
                // used, e.g. 4 wraps to 0.
                m_RoutineIndex = (m_RoutineIndex % m_Routine.Length);
                if (m_Routine[m_RoutineIndex] == null)
                    m_Routine[m_RoutineIndex] = gameObject.AddComponent<AssetBundleDownloadRoutine>();
                m_Routine[m_RoutineIndex].AddDownload(data);
                m_RoutineIndex++;
            }
        }

        // ダウンロード開始
        for (int i = 0; i < m_Routine.Length; ++i)
        {
            // Every created routine is started, including ones that received nothing in this call.
            if (m_Routine[i] == null) continue;
            m_Routine[i].DownloadStart(enableRetry);
        }

        // コールバック保持
        if (dlgt != null)
            m_DownloadDelegate += dlgt;

        return true;
    }

    /// <summary>
    /// 進行中のダウンロード処理を終了.
    /// </summary>
    public void Abort()
    {
        // Resets state as a finished run does, but drops the callbacks without calling them.
        EndProcess();

        m_DownloadDelegate = null;
    }

    /// <summary>
    /// Shared by Update and Abort: clears the queue and indices, hides the indicator if it was
    /// shown, and clears every created routine so the next run starts from empty.
    /// </summary>
    private void EndProcess()
    {
        m_Downloading = false;
        m_List.Clear();
        m_Index = 0;
        m_RoutineIndex = 0;
        if (m_Indicator)
        {
            SystemFunction.ShowIndicator(false, true);
            m_Indicator = false;
        }

        for (int i = 0; i < m_Routine.Length; ++i)
        {
            if (m_Routine[i] == null) continue;
            m_Routine[i].Clear();
        }
    }

    public static AssetBundleDownload Instance { get { return m_Instance; } }
    /// <summary>
    /// True while any entry is queued; only EndProcess empties the list.
    /// </summary>
    public bool IsDownloadData { get { return (0 < m_List.Count); } }
    public bool IsDownload { get { return m_Downloading; } }
    public int TotalCount { get { return m_List.Count; } }

    /// <summary>
    /// 進行中注意
    /// 現在の進捗率を取得
    /// </summary>
    /// <returns></returns>
    public int GetCurrentCount()
    {
        // Done count is the queued total minus what the routines still have left, e.g. 10 queued
        // with Rest 2,1,0,0 gives 7.
        if (!IsDownloadData) return 0;

        int num = 0;
        for (int i = 0; i < m_Routine.Length; ++i)
        {
            if (m_Routine[i] == null) continue;
            num += m_Routine[i].Rest;
        }
        return m_List.Count - num;
    }

    /// <summary>
    /// 進行中注意
    /// 現在の進捗率を取得(早めに取得出来る)。
    /// </summary>
    /// <returns>割合</returns>
    public float GetProgress()
    {
        // Sums the routines' Progress values without dividing by the routine count.
        if (!IsDownloadData) return 0;
        float progress = 0;
        for (int i = 0; i < m_Routine.Length; ++i)
        {
            if (m_Routine[i] == null) continue;
            progress += m_Routine[i].Progress;
        }
        return progress;
    }

    /// <summary>
    /// ダウンロードデータの追加.
    /// </summary>
    /// <param name="data">DownloadData</param>
    /// <param name="immediate">即時実行するか</param>
    /// <param name="dlgt">DLコールバック</param>
    /// <returns>成功したか</returns>
    public bool AddDownload( DownloadData data, bool immediate = false, Action<DownloadData> dlgt = null )
    {
        // Fails when downloads are off or data is null; an entry with a pack is replaced by that
        // pack, so only the pack is queued.
        if (!ResourceLoader.NeedDownloadData || data == null) return false;

        if (data.pack != null) return AddDownload(data.pack, immediate, dlgt);

        // The not-loaded flag is reset on each call and is set again only by the encryption branch
        // below.
        data.encryptTargetNotLoaded = false;

        if (data.NeedDownload)
        {
            //暗号化ダウンロードに使用するパスを決める
            data.encryptPath = string.Empty;

            // With encryption mode off the id is ignored. With it on, an entry without an id uses
            // the plain path, and an id with a registered root gets that root plus a slash, e.g.
            // root x/y gives x/y/. An unregistered id marks the entry as not loaded and rejects
            // it.
            if (m_useEncryptDwonLoad)
            {

                if (string.IsNullOrEmpty(data.encryptId))
                {
                    //暗号化IDがない場合は今までのダウンロード形式にする
                }
                else if (m_encryptDwonLoadPathRoot.ContainsKey(data.encryptId))
                {
                    var path = m_encryptDwonLoadPathRoot[data.encryptId];
                    data.encryptPath = path + "/";
                }
                else
                {
                    // 暗号化のパスが見つからない設定の場合は未読み込み扱にする
                    data.encryptTargetNotLoaded = true;
                    return false;
                }
            }

            // immediate is overwritten by the latest call, while callbacks are combined.
            data.immediate = immediate;
            data.dlgt += dlgt;

            // List.Contains keeps each entry queued once, however often it is added.
            if (!m_List.Contains(data))
                m_List.Add(data);

            return true;
        }
        else if (data.Downloading)
        {
            // An entry already downloading is not queued again; the caller's callback is attached
            // to it and the call counts as success.
            data.immediate = immediate;
            data.dlgt += dlgt;
            return true;
        }
        else return false;
    }

    /// <summary>
    /// ダウンロードデータの追加.
    /// </summary>
    /// <param name="data">DownloadDataのコレクション</param>
    /// <param name="immediate">即時実行するか</param>
    public void AddDownload(IEnumerable<DownloadData> data, bool immediate = false)
    {
        if (!ResourceLoader.NeedDownloadData) return;

        if (data == null) return;

        // Expands the entries' file names to their manifest dependencies and queues those by name
        // through the string overload.
        AddDownload(ABD.Manifest.GetDependencies(data.Select(dat => dat.FileName)), immediate);

    }

    /// <summary>
    /// ダウンロードデータの追加.
    /// </summary>
    /// <param name="file">パス</param>
    /// <param name="immediate">即時実行するか</param>
    /// <returns></returns>
    public bool AddDownload(string file, bool immediate = false, Action<DownloadData> dlgt = null)
    {
        if (!ResourceLoader.NeedDownloadData) return false;

        // Looks up the entry for the path; the DownloadData overload returns false when the lookup
        // gives null.
        return AddDownload(ABD.GetDataFullPath(file), immediate, dlgt);
    }

    /// <summary>
    /// ダウンロードデータの追加.
    /// </summary>
    /// <param name="file">ファイル名</param>
    /// <param name="immediate">即時実行するか</param>
    public void AddDownload(IEnumerable<string> files, bool immediate = false)
    {
        if (!ResourceLoader.NeedDownloadData) return;

        if (files == null) return;

        // Return values are ignored, so names that fail are skipped.
        foreach (string file in files)
            AddDownload(file, immediate);
    }

    /// <summary>
    /// ダウンロードリストの追加.
    /// </summary>
    /// <param name="path">パス</param>
    /// <param name="immediate">即時実行するか</param>
    public void AddDownloadDirectory(string path, bool immediate = false)
    {
        if (!ResourceLoader.NeedDownloadData) return;

        // パスで検索
        AddDownload(ABD.DirectoryDictionary[path], immediate);
    }

    /// <summary>
    /// ダウンロードリストの追加.
    /// </summary>
    /// <param name="paths">パス</param>
    /// <param name="immediate">即時実行するか</param>
    public void AddDownloadDirectory(string[] paths, bool immediate = false)
    {
        if (!ResourceLoader.NeedDownloadData) return;

        if (paths == null) return;

        // パスで検索
        for (int i = 0; i < paths.Length; ++i)
            AddDownloadDirectory(paths[i], immediate);
    }

    /// <summary>
    /// ダウンロードリストの追加.
    /// </summary>
    /// <param name="tag">タグ</param>
    /// <param name="immediate">即時実行するか</param>
    public void AddDownloadTag(string tag, bool immediate = false)
    {
        if (!ResourceLoader.NeedDownloadData) return;

        // Unknown tags are ignored rather than looked up.
        if (!ABD.TagDictionary.ContainsKey(tag)) return;

        // パスで検索
        AddDownload(ABD.TagDictionary[tag], immediate);
    }

    /// <summary>
    /// ダウンロードリストの追加.
    /// </summary>
    public void AddDownloadAll()
    {
        if (!ResourceLoader.NeedDownloadData) return;

        if (ABD.Data == null) return;

        // パスで検索
        foreach (DownloadData data in ABD.Data)
            AddDownload(data);
    }
    /// <summary>
    /// すべてのアセット情報にダウンロードデータを追加.
    /// </summary>
	/// <param name="ignoreDownLoadDirectoryList">ダウンロードさせないディレクトリのリスト</param>
    public void PackeageDownloadAll( List<string> ignoreDownLoadDirectoryList )
    {
        if( !ResourceLoader.NeedDownloadData ) return;

        if( ABD.Data == null ) return;

		// Skips an entry when its savePath contains any ignore string anywhere, not only as a
		// prefix; e.g. sound also skips data/sound/bgm.
		foreach( DownloadData data in ABD.Data )
		{
			var flag = false;
			foreach( string ignoreDownLoadDirectory in ignoreDownLoadDirectoryList )
			{
				if( data.savePath.Contains( ignoreDownLoadDirectory ) )
				{
					flag = true;
					break;
				}
			}
			if( flag == true )
			{
				continue;
			}

			AddDownload( data );
		}
    }



    
    /// <summary>
    /// When false, AddDownload ignores encryptId and uses the plain path for every entry.
    /// </summary>
    private bool m_useEncryptDwonLoad;
    
    /// <summary>
    /// 暗号化されたアセットバンドルをダウンロードする時、これをtrueにしないとダウンロード出来ない
    /// </summary>
    public void UseEncryptDwonLoad(bool use)
    {
        m_useEncryptDwonLoad = use;
    }

    /// <summary>
    /// Maps an encryption id to the root directory placed in front of encrypted entries' download
    /// path.
    /// </summary>
    private Dictionary<string, string> m_encryptDwonLoadPathRoot = new Dictionary<string, string>();
    
    /// <summary>
    /// 展開場所を登録しておく
    /// </summary>
    /// <param name="id">id</param>
    /// <param name="dir">展開場所「パッケージからのパス」で渡してください</param>
    public void AddEncryptPathRoot(string id, string dir)
    {
        // Adds or overwrites, so the last directory registered for an id wins.
        if (!m_encryptDwonLoadPathRoot.ContainsKey(id))
            m_encryptDwonLoadPathRoot.Add(id, dir);
        else
            m_encryptDwonLoadPathRoot[id] = dir;

    }

    /// <summary>
    /// パス指定をオプションで変更したらクリア必須
    /// </summary>
    public void ClearEncryptPathRoot()
    {
        // Entries already queued keep the path that was chosen when they were added.
        m_encryptDwonLoadPathRoot.Clear();
    }

    public string GetNowEncryptPrefixString()
    {
        // Registered ids joined by commas, e.g. a,b; the order follows dictionary enumeration.
        return string.Join(",", m_encryptDwonLoadPathRoot.Keys.ToArray());
    }

}
