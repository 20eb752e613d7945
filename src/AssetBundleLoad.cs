/*
 * Queues downloaded asset bundle entries for loading and spreads them round-robin over up to four
 * AssetBundleLoadRoutine components on the same GameObject. Callers add entries through AddLoad
 * and its file, dependency, directory and tag variants, which also raise each entry's reference
 * count. They then call LoadStart to deal the entries out and start them. Once AssetBundleData is
 * complete, Update polls the routines each frame. When none is loading, or one reports an error,
 * it resets state in EndProcess and calls the stored callback with true for success or false on
 * error.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using unitypipi;
using UnityEngine;

/// <summary>
/// Asset bundle load.
/// </summary>
public class AssetBundleLoad : MonoBehaviour
{
    private const int LOAD_ROUTINE_NUM = 4;

    private static AssetBundleLoad m_Instance;

    private List<DownloadData> m_List = new List<DownloadData>();

    /// <summary>
    /// Created on first use and reused across runs; EndProcess only clears them.
    /// </summary>
    private AssetBundleLoadRoutine[] m_Routine = new AssetBundleLoadRoutine[LOAD_ROUTINE_NUM];

    /// <summary>
    /// Set by Update when a routine reports an error; reset at each LoadStart and still readable
    /// through IsError after the run ends.
    /// </summary>
    private bool m_Error = false;
    private bool m_Loading = false;
    private int m_Index = 0;
    private bool m_Indicator = false;
    /// <summary>
    /// Round-robin slot carried across LoadStart calls until EndProcess resets it.
    /// </summary>
    private int m_RoutineIndex = 0;

    /// <summary>
    /// Callbacks combined from each LoadStart call; they are called once per run and then cleared.
    /// </summary>
    private Action<bool> m_LoadDelegate = null;

    public static AssetBundleLoad Instance { get { return m_Instance; } }

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        if (m_Instance != null) return;
        m_Instance = this;
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()

    {
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update()
    {
        if (!AssetBundleData.Instance.IsComplete) return;
        if (!m_Loading) return;

        bool isload = false;

        for (int i = 0; i < m_Routine.Length; ++i)
        {
            if (m_Routine[i] == null) continue;

            // One routine error ends the run at once, even if other routines are still loading.
            if (m_Routine[i].IsError)
            {
                m_Error = true;
                isload = false;
                break;
            }
            else if (m_Routine[i].IsLoading) isload = true;
        }

        // ロード終了
        if (!isload)
        {
            // State is reset before the callback so the callback can queue and start another load.
            EndProcess();

            // コールバック呼び出し
            if (m_LoadDelegate != null)
            {
                // Cleared before the call so a delegate added by the callback survives.
                Action<bool> callback = m_LoadDelegate;
                m_LoadDelegate = null;
                callback(!m_Error);
            }
        }
    }

    /// <summary>
    /// 進行中のロード処理を終了.
    /// </summary>
    public void Abort()
    {
        // Drops the callbacks without calling them.
        EndProcess();

        m_LoadDelegate = null;
    }

    private void EndProcess()
    {
        m_Loading = false;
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

    /// <summary>
    /// ロードを進める
    /// </summary>
    public bool LoadStart()
    {
        return LoadStart(null);
    }

    /// <summary>
    /// Called when [load start].
    /// </summary>
    public bool LoadStart(Action<bool> dlgt)
    {
        return LoadStart(dlgt, false);
    }

    /// <summary>
    /// Called when [load start].
    /// </summary>
    public bool LoadStart(Action<bool> dlgt, bool indicator)
    {
        return LoadStart(dlgt, indicator, false);
    }

    /// <summary>
    /// Called when [load start].
    /// </summary>
    public bool LoadStart(Action<bool> dlgt, bool indicator, bool single)
    {
        // False when nothing new is queued; AssetManager then reports success itself.
        if (m_List.Count <= 0 || m_Index >= m_List.Count)
            return false;

        m_Loading = true;
        m_Error = false;

        if (indicator && !m_Indicator)
        {
            m_Indicator = true;
            SystemFunction.ShowIndicator(true, true);
        }

        // ロードの順番を設定する
        while (m_Index < m_List.Count)
        {
            // With single every entry goes to routine 0; otherwise entries rotate over the four
            // routines, e.g. five entries from slot 0 go to 0,1,2,3,0.
            DownloadData data = m_List[m_Index++];

            if (single)
            {
                if (m_Routine[0] == null)
                    m_Routine[0] = gameObject.AddComponent<AssetBundleLoadRoutine>();
                m_Routine[0].AddLoad(data);
            }
            else
            {
                m_RoutineIndex = (m_RoutineIndex % m_Routine.Length);
                if (m_Routine[m_RoutineIndex] == null)
                    m_Routine[m_RoutineIndex] = gameObject.AddComponent<AssetBundleLoadRoutine>();
                m_Routine[m_RoutineIndex].AddLoad(data);
                m_RoutineIndex++;
            }
        }

        // ロード開始
        for (int i = 0; i < m_Routine.Length; ++i)
        {
            if (m_Routine[i] == null) continue;
            m_Routine[i].LoadStart();
        }

        // コールバック保持
        if (dlgt != null)
            m_LoadDelegate += dlgt;

        return true;
    }


    /// <summary>
    /// ロードデータがあるか
    /// </summary>
    public bool IsLoadData { get { return (0 < m_List.Count); } }

    /// <summary>
    /// Gets a value indicating whether this <see cref="AssetBundleLoad"/> is load.
    /// </summary>
    public bool IsLoad { get { return m_Loading; } }

    /// <summary>
    /// Gets a value indicating whether this <see cref="AssetBundleLoad"/> is error.
    /// </summary>
    public bool IsError { get { return m_Error; } }

    /// <summary>
    /// Gets the total count.
    /// </summary>
    public int TotalCount { get { return m_List.Count; } }


    public int GetCurrentCount()
    {
        if (!IsLoadData) return 0;

        int num = 0;
        for (int i = 0; i < m_Routine.Length; ++i)
        {
            if (m_Routine[i] == null) continue;
            num += m_Routine[i].Rest;
        }
        // Done count is the queued total minus the routines' remaining work, e.g. 8 queued with a
        // combined Rest of 3 gives 5.
        return m_List.Count - num;
    }

    /// <summary>
    /// ロードデータの追加.
    /// </summary>
    /// <param name="data">DownloadData</param>
    /// <returns>成功したか</returns>
    public bool AddLoad(DownloadData data, Action<DownloadData> dlgt = null, Action<DownloadData> dlgt2 = null)
    {
        if (data == null) return false;

        // An entry rejected for a missing encryption root can be loaded only if its file already
        // exists.
        if (data.encryptTargetNotLoaded && !data.Exists) return false;

        //SEなどのデータ識別
        if (data.type == AssetBundleType.CRI || data.ext.IsMatchAny("acf", "acb", "awb", "bcm"))
            return false;

        // Audio-type entries were already turned away above; an entry with a pack loads the pack
        // instead.
        if (data.pack != null) return AddLoad(data.pack, dlgt, dlgt2);

        // 既にロード済みの場合
        if (data.asset != null)
        {
            // Already loaded: only the count rises and dlgt2 runs at once; dlgt is not used in
            // this case.
            data.refcount++;
            if (dlgt2 != null)
                dlgt2(data);
        }
        else
        {
            // Each accepted call raises refcount by one, even when the entry is already queued,
            // while the list holds the entry only once.
            data.refcount++;
            data.dlgt += dlgt;

            if (!m_List.Contains(data))
                m_List.Add(data);
        }

        return true;
    }

    /// <summary>
    /// ロードデータの追加.
    /// </summary>
    /// <param name="datas">DownloadDataのコレクション</param>
    public void AddLoad(IEnumerable<DownloadData> datas)
    {
        if (!ResourceLoader.NeedDownloadData) return;

        if (datas == null) return;

        // Loads the manifest dependencies of the given entries by file name through the string
        // overload, which looks up each name.
        AddLoad(ABD.Manifest.GetDependencies(datas.Select(data => data.FileName)));
    }

    /// <summary>
    /// ロードデータの追加.
    /// </summary>
    /// <param name="file">ファイル名</param>
    /// <returns>成功したか</returns>
    public bool AddLoad(string file, Action<DownloadData> dlgt = null)
    {
        if (!ResourceLoader.NeedDownloadData) return false;

        // A path with no entry gives null, which the entry overload rejects.
        return AddLoad(ABD.GetDataFullPath(file), dlgt, null);
    }

    /// <summary>
    /// ロードデータの追加.
    /// </summary>
    /// <param name="file">ファイル名</param>
    /// <returns>成功したか</returns>
    public void AddLoad(IEnumerable<string> files)
    {
        if (!ResourceLoader.NeedDownloadData) return;

        if (files == null) return;

        // Results are ignored, so names that fail are skipped.
        foreach (string file in files)
        {
            AddLoad(file);
        }
    }

    /// <summary>
    /// ロードのリスト追加.
    /// </summary>
    /// <param name="path">パス</param>
    public void AddLoadDirectory(string path)
    {
        if (!ResourceLoader.NeedDownloadData) return;

        // パスで検索
        AddLoad(ABD.DirectoryDictionary[path]);
    }

    /// <summary>
    /// ロードのリスト追加.
    /// </summary>
    /// <param name="path">パス</param>
    public void AddLoadDirectory(string[] paths)
    {
        // There is no download check here; each path's own call makes it.
        if (paths == null) return;

        for (int i = 0; i < paths.Length; ++i)
            AddLoadDirectory(paths[i]);
    }

    /// <summary>
    /// ロードのリスト追加.
    /// </summary>
    /// <param name="path">パス</param>
    public void AddLoadTag(string tag)
    {
        if (!ResourceLoader.NeedDownloadData) return;

        // パスで検索
        AddLoad(ABD.TagDictionary[tag]);
    }

}
