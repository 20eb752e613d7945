/*
 * Runs a frame-driven startup sequence that fetches a gzip-compressed asset list and a bundle
 * manifest from the patch server, fills the shared ABD tables from them, reads locally stored
 * per-file hashes, and then reports success or the first error through callbacks. Update drives
 * m_Proc every frame, and each step passes the next one to m_Proc.Func through CheckNextSequece,
 * which stops the chain and calls the error callback once m_Exception is set. StartSequence must
 * be called to begin, and the steps share m_Request, m_Timer and m_Exception. Static members look
 * up, load, instantiate and reference-count the unloading of the DownloadData entries held in
 * those tables.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using UnityEngine;

public class AssetBundleData : MonoBehaviour
{
    #region Constants
    //====================================
    // 定数定義
    //====================================
    const float CONNECT_TIME_OUT_TIME = 30.0f;
    #endregion
    #region Variables

    /// <summary>
    /// Success callback; Complete invokes it and then nulls it, so it fires at most once per
    /// StartSequence.
    /// </summary>
    private Action m_CompleteDelegate;
    /// <summary>
    /// Failure callback; CheckNextSequece invokes it with m_Exception and then nulls it, so only
    /// the first error is reported.
    /// </summary>
    private Action<System.Exception> m_ErrorDelegate;
    /// <summary>
    /// Seconds spent waiting on the current request, summed from Time.deltaTime; Init and
    /// ManifestInit reset it to zero before their downloads.
    /// </summary>
    private float m_Timer;
    /// <summary>
    /// First error raised by any step; once set, the next CheckNextSequece call ends the sequence
    /// instead of advancing it.
    /// </summary>
    private System.Exception m_Exception = null;
    private Procedure m_Proc = new Procedure();
    private HTTP.Request m_Request;
    /// <summary>
    /// Client build version, compared with the first line of the downloaded asset list.
    /// </summary>
    private string m_Version;
    private static AssetBundleData m_Instance = null;
    /// <summary>
    /// Entries queued by AddUnload; UnloadExec releases them and then empties this list, which is
    /// shared by all instances.
    /// </summary>
    private static List<DownloadData> m_List = new List<DownloadData>();

    //====================================
    // プロパティ
    //====================================
    public static AssetBundleData Instance{
        get{ return m_Instance;}
    }
    /// <summary>
    /// Set to false by Init and to true by Complete; a sequence that ends in an error leaves it
    /// false.
    /// </summary>
    public bool IsComplete { get; set;}
    #endregion
    #region Public Methods
    /// <summary>
    /// Stores both callbacks and makes Init the first step; nothing runs until the next Update
    /// drives m_Proc.
    /// </summary>
    public void StartSequence(Action complete_dlgt,Action<System.Exception> error_dlgt)
    {
        m_CompleteDelegate = complete_dlgt;
        m_ErrorDelegate = error_dlgt;
        m_Proc.Func = Init;
    }
    #endregion
    #region Completion Routine

    //==================================
    // MonoBehavior関数
    //==================================
    void Awake()
    {
        // The first instance to wake up is kept; a later instance leaves m_Instance pointing at
        // the first one.
        if(m_Instance != null) return;
        m_Instance = this;
    }

    void Start()
    {
    }

    void Update()
    {
        // Runs whichever step is currently held in m_Proc.Func; each step decides the next one
        // through CheckNextSequece.
        m_Proc.Execute();
    }

    void OnDestroy()
    {
        // Releases every loaded bundle and its raw bytes when this component goes away.
        UnloadAll();
    }
    #endregion
    #region Private Methods
    //=================================
    // ローカル関数
    //=================================
    private void Init()
    {
        // Aborts any request left from an earlier run, so calling StartSequence again mid-download
        // drops the old transfer.
        ClearRequest();
        IsComplete = false;
        m_Timer = 0;
        m_Exception = null;
        m_Version = BundleVersion.GetBuildVersion();

        // Marks the persistent data folder so device backups skip the downloaded assets.
        FileBackupAttributes.AddSkipBackupAttribute(CachedProperty.persistentDataPath);

        if (!Directory.Exists(ABD.GetAssetDownloadPath()))
        {
            try
            {
                Directory.CreateDirectory(ABD.GetAssetDownloadPath());
            }
            catch (IOException e)
            {
                // A failed folder creation is stored rather than thrown, so the following
                // CheckNextSequece reports it and DownloadInit never runs.
                m_Exception = new AssetBundleDownloadException(e.Message, AssetBundleDownloadException.ERRORCODE.FILEIO);
            }
        }
        CheckNextSequece(DownloadInit);
    }

    private void DownloadInit()
    {
        try
        {
            // The asset list URL is the patch server base joined with the list file name.
            string url = string.Concat(ABD.PATCH_SERVER_URL, ABD.DOWNLOAD_TEXT_FILE);
            m_Request = new HTTP.Request("GET",url);
            m_Request.Send();
        }
        catch (System.Exception e)
        {
            // A failure while building or sending the request is stored, and the sequence ends
            // before DownloadWait.
            m_Exception = e;
        }
        CheckNextSequece(DownloadWait);
    }

    private void DownloadWait()
    {
        // Returns without advancing if no request exists, so the step repeats on later frames.
        if (m_Request == null) return;
        // With the 30-second limit, at 60 frames per second the request gets about 1800 frames
        // before a TimeoutException is stored.
        if (m_Timer < CONNECT_TIME_OUT_TIME)
        {
            m_Timer += Time.deltaTime;
            // Keeps waiting on later frames until the request finishes.
            if (!m_Request.isDone) return;
            // A transport error from the request becomes the sequence error.
            if (m_Request.exception != null) m_Exception = m_Request.exception;
        }
        else
        {
            m_Exception = new System.TimeoutException("Connection time out");
        }
        // Advances after completion, error or timeout; CheckNextSequece ends the chain in the last
        // two cases.
        CheckNextSequece(WriteFile);
    }

    private void WriteFile()
    {
        // While the "logo" scene is current this step returns at once and is retried every frame,
        // so parsing waits until that scene is left.
        if (SceneManager.IsCurrentScene("logo")) return;

        try
        {
            var response = m_Request.response;
            // Only status 200 is accepted; any other status throws StatusCodeException with the
            // server message, which the catch below stores.
            var responsestatus = (HttpStatusCode)response.status;

            if(responsestatus == HttpStatusCode.OK)
            {
                UnityEngine.Profiling.Profiler.BeginSample("Unzip");
                // The response body is gzip data; the unpacked bytes are parsed as text by
                // ReadText.
                byte[] bytes = GZipUtil.Decompress(new MemoryStream(response.Bytes));
                UnityEngine.Profiling.Profiler.EndSample();
                ReadText(new MemoryStream(bytes));
            }
            else
            {
                throw new StatusCodeException(response.message, responsestatus);
            }
        }
        catch (IOException e)
        {
            // IO failures are wrapped with the FILEIO error code; every other exception, including
            // a version mismatch from ReadText, is stored as is.
            m_Exception = new AssetBundleDownloadException(e.Message, AssetBundleDownloadException.ERRORCODE.FILEIO);
        }
        catch (System.Exception e)
        {
            m_Exception = e;
        }
        CheckNextSequece(ManifestInit);
    }

    /// <summary>
    /// Thrown by ReadText when the major or minor part of the list's version differs from the
    /// client's; WriteFile stores it as the sequence error.
    /// </summary>
    public class VersionMismatchException : System.Exception
    {
        public VersionMismatchException(string msg) : base(msg) { }
    }

    /// <summary>
    /// Parses the asset list into the ABD tables: a version line, "rev:" and "loc:" lines, three
    /// count lines, then sections of asset rows. Plain assets go into ABD.Pack and IndexedAsset,
    /// while assets inside a pack go only into that pack's PackData and point back to it through
    /// their pack field.
    /// </summary>
    private void ReadText(MemoryStream buffer)
    {
        string line = null;
        PackData pack = ABD.Pack;
        DownloadData pack_data = null;

        UnityEngine.Profiling.Profiler.BeginSample("ReadText");
        using (StreamReader reader = new StreamReader(buffer))
        {
            var step = ReadTextStep.Header;
            line = reader.ReadLine();

            #region version
            // An empty list returns before anything is read, leaving the tables untouched, and the
            // sequence continues to the manifest.
            if (line == null) return;

            string[] clientver = m_Version.Split('.');
            string[] manifestver = line.Split('.');

            // Only the first two dot-separated parts are compared: client "1.2.5" against list
            // "1.3.0" throws, while "1.2.9" against "1.2.0" passes.
            if (clientver[0] != manifestver[0] || clientver[1] != manifestver[1])
            {
                if (string.Compare(m_Version, "no info") != 0)
                {
                    throw new VersionMismatchException("Version number mismatch");
                }
            }

            try
            {
                // Stores the list's version parts; a non-numeric part is only logged and does not
                // stop parsing.
                ABD.MajorVer = Int32.Parse(manifestver[0]);
                ABD.MinorVer = Int32.Parse(manifestver[1]);
                ABD.RevisionVer = Int32.Parse(manifestver[2]);
            }
            catch (System.FormatException e)
            {
                UnityDebug.Log("Exception e: " + e.ToString());
            }
            #endregion version

            #region revision
            // The revision and location lines are stored with their "rev:" and "loc:" prefixes
            // removed.
            NetworkContext.assetRevision = reader.ReadLine().Replace("rev:", string.Empty);
            NetworkContext.assetLocation = reader.ReadLine().Replace("loc:", string.Empty);
            #endregion revision

            //====================================
            // Capacityを定義
            //====================================
            int raw_num = reader.ReadLine().Replace("raws:", string.Empty).ToInt(0);
            int single_num = reader.ReadLine().Replace("assets:", string.Empty).ToInt(0);
            int pack_num = reader.ReadLine().Replace("packs:", string.Empty).ToInt(0);

            // Capacity is reserved from the header counts: raws:10, assets:5 and packs:2 give 15
            // slots for assets and 3 for packs.
            ABD.IndexedAsset.Capacity = raw_num + single_num;
            ABD.Pack.data_list.Capacity = raw_num + single_num;
            ABD.IndexedPack.Capacity = pack_num + 1;

            // Directory set by the latest "<name>" line; it applies to every following row until
            // the next such line, across section changes.
            var directory = string.Empty;


            //====================================
            // 実データ
            //====================================
            while ((line = reader.ReadLine()) != null)
            {
                try
                {
                    if (string.IsNullOrEmpty(line)) continue;
                    if (line == "[raws]")
                    {
                        // Raw and single sections put their rows back into the top-level ABD.Pack
                        // with no owning pack.
                        step = ReadTextStep.Raw;
                        pack = ABD.Pack;
                        pack_data = null;
                    }
                    else if (line == "[assets]")
                    {
                        step = ReadTextStep.Single;
                        pack = ABD.Pack;
                        pack_data = null;
                    }
                    else if (line == "[packs]")
                    {
                        // Entering the packs section leaves pack and pack_data unchanged until a
                        // "(...)" line opens the first pack.
                        step = ReadTextStep.Pack;
                    }
                    else if (line.StartsWith("<"))
                    {
                        directory = line.Replace("<", string.Empty).Replace(">", string.Empty);
                    }
                    else if (step == ReadTextStep.Pack && line.StartsWith("("))
                    {
                        // A "(...)" line creates the pack entry itself, registers it in the
                        // top-level pack and IndexedAsset, and makes a fresh PackData, keyed by
                        // its load path, the target for the rows that follow.
                        pack_data = GetPackData(line);
                        ABD.Pack.Add(pack_data);
                        ABD.PackDictionary[pack_data.loadPath] = new PackData();
                        ABD.IndexedPack.Add(ABD.PackDictionary[pack_data.loadPath]);
                        ABD.IndexedAsset.Add(pack_data);
                        pack = ABD.PackDictionary[pack_data.loadPath];
                    }
                    else if (step == ReadTextStep.Raw)
                    {
                        DownloadData assetdata = GetAssetData(line, directory, ABType.Raw);
                        pack.Add(assetdata);
                        ABD.IndexedAsset.Add(assetdata);
                        assetdata.pack = pack_data;
                    }
                    else if (step == ReadTextStep.Single)
                    {
                        DownloadData assetdata = GetAssetData(line, directory, ABType.Single);
                        pack.Add(assetdata);
                        ABD.IndexedAsset.Add(assetdata);
                        assetdata.pack = pack_data;
                    }
                    else if (step == ReadTextStep.Pack)
                    {
                        // Rows inside a pack are added only to that pack's PackData, not to
                        // IndexedAsset, and are linked to the pack entry.
                        DownloadData assetdata = GetPackedAssetData(line, directory);
                        pack.Add(assetdata);
                        assetdata.pack = pack_data;
                    }
                }
                catch (Exception e)
                {
                    // A malformed row, for example one with too few "|" fields, stores the error
                    // and stops parsing; rows already read stay in the tables.
                    m_Exception = e;
                    break;
                }
            }
        }
        UnityEngine.Profiling.Profiler.EndSample();
    }

    /// <summary>
    /// Parsing states in ReadText; Header holds only until the first section marker.
    /// </summary>
    public enum ReadTextStep
    {
        Header,
        Raw,
        Single,
        Pack,
    }

    private void ManifestInit()
    {
        try
        {
            // Restarts the timeout clock so the manifest gets its own 30 seconds.
            m_Timer = 0;
            string url = string.Concat(ABD.PATCH_SERVER_URL, ABD.AB_MANIFEST_FILE);
            m_Request = new HTTP.Request("GET", url);
            m_Request.Send();
        }
        catch (System.Exception e)
        {
            m_Exception = e;
        }
        CheckNextSequece(ManifestWait);
    }

    private void ManifestWait()
    {
        if (m_Request == null) return;
        if (m_Timer < CONNECT_TIME_OUT_TIME)
        {
            m_Timer += Time.deltaTime;
            // Same wait as DownloadWait: repeats each frame until done, then records any transport
            // error or a timeout.
            if (!m_Request.isDone) return;
            if (m_Request.exception != null) m_Exception = m_Request.exception;
        }
        else
        {
            m_Exception = new System.TimeoutException("Connection time out");
        }
        CheckNextSequece(ManifestWrite);
    }

    private void ManifestWrite()
    {
        try
        {
            var response = m_Request.response;
            var responseStatus = (HttpStatusCode)response.status;
            if (responseStatus == HttpStatusCode.OK)
            {
                byte[] bytes = GZipUtil.Decompress(new MemoryStream(response.Bytes));
                // The manifest is gzip data like the list and is loaded from the unpacked bytes in
                // memory.
                ABD.Manifest.LoadFromMemory(new MemoryStream(bytes));
            }
            else
            {
                throw new StatusCodeException(response.message, responseStatus);
            }
        }
        catch (IOException e)
        {
            m_Exception = new AssetBundleDownloadException(e.Message, AssetBundleDownloadException.ERRORCODE.FILEIO);
        }
        catch (System.Exception e)
        {
            m_Exception = e;
        }
        // IO errors get the FILEIO code, and any other failure or non-200 status ends the sequence
        // before CheckDataVersion.
        CheckNextSequece(CheckDataVersion);
    }

    private void CheckDataVersion()
    {
        // A missing local hash file is not an error; the step then goes straight to Complete.
        if (System.IO.File.Exists(ABD.GetAssetDownloadPath() + "VersionAssetBundleFiles.txt"))
        {
            UnityEngine.Profiling.Profiler.BeginSample("CheckDataVersion");
            using (System.IO.StreamReader reader = new System.IO.StreamReader(ABD.GetAssetDownloadPath() + "VersionAssetBundleFiles.txt"))
            {
                string line = null;

                while ((line = reader.ReadLine()) != null)
                {
                    try
                    {
                        // Each line has the form "name:hash"; a line without ":" throws when
                        // splitStr[1] is read, which stores the error and stops reading.
                        string[] splitStr = line.Split(new char[] { ':' });
                        // For a duplicated name the first hash read is kept and later ones are
                        // ignored.
                        if (!ABD.FileMD5.ContainsKey(splitStr[0]))
                        {
                            ABD.FileMD5[splitStr[0]] = splitStr[1];
                        }
                    }
                    catch (Exception e)
                    {
                        m_Exception = e;
                        break;
                    }
                }
            }
            UnityEngine.Profiling.Profiler.EndSample();
        }
        CheckNextSequece(Complete);
    }

    /// <summary>
    /// Does not change m_Proc.Func, so if this step runs again the nulled delegate is not called a
    /// second time.
    /// </summary>
    private void Complete()
    {
        if (m_CompleteDelegate != null)
        {
            m_CompleteDelegate();
            m_CompleteDelegate = null;
        }
        IsComplete = true;
        return;
    }

    /// <summary>
    /// Single transition point for every step: with an error it aborts the request, reports once
    /// and clears m_Proc.Func so nothing more runs; without one it installs proc as the next step.
    /// </summary>
    private void CheckNextSequece(Action proc)
    {
        if (m_Exception != null)
        {
            ClearRequest();
            if (m_ErrorDelegate != null)
            {
                m_ErrorDelegate(m_Exception);
                m_ErrorDelegate = null;
            }
            m_Proc.Func = null;
        }
        else
        {
            m_Proc.Func = proc;
        }
        return;
    }

    private void ClearRequest()
    {
        if (m_Request != null)
        {
            m_Request.Abort();
            m_Request = null;
        }
    }
    /// <summary>
    /// Releases all bundles, empties the ABD tables and resets this component's state, so
    /// StartSequence has to run again before the tables are used.
    /// </summary>
    public void Clear()
    {
        UnloadAll();
        ABD.Clear();
        IsComplete = false;
        m_CompleteDelegate = null;
        m_ErrorDelegate = null;
        m_Timer = 0;
        m_Exception = null;
        m_Request = null;
        m_Version = null;

        AssetBundleLog.DownloadLogRecord.Log("AssetBundle Clear.");
    }

    /// <summary>
    /// Deletes the files and subfolders inside the download folder but keeps the folder itself; any
    /// exception stops the deletion quietly and leaves the remaining items in place.
    /// </summary>
    public void ClearCacheData()
    {
        string path = ABD.GetAssetDownloadPath();

        try
        {
            if (System.IO.Directory.Exists(path))
            {
                string[] files = Directory.GetFiles(path, "*", SearchOption.TopDirectoryOnly);
                for (int i = 0; i < files.Length; i++)
                {
                    System.IO.File.Delete(files[i]);
                }

                string[] dirs = Directory.GetDirectories(path, "*", SearchOption.TopDirectoryOnly);
                for (int i = 0; i < dirs.Length; i++)
                {
                    Directory.Delete(dirs[i], true);
                }
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Row format is file|ext|md5|size|tags with an optional sixth encryption id field;
    /// "title|prefab|h|2048|ui,menu" gives size 2048, tags ui and menu, and no encryption id. A
    /// non-numeric size becomes 0.
    /// </summary>
    private static DownloadData GetAssetData(string line,string directory,ABType type)
    {
        string[] split = line.Split('|');

        DownloadData assetdata = new DownloadData();
        assetdata.type = type;
        assetdata.file = split[0];
        assetdata.ext = split[1];
        assetdata.directory = directory;
        assetdata.md5 = split[2];
        assetdata.size = split[3].ToInt(0);
        assetdata.tags = split[4].Split(',');

        if (split.Length > 5)
        {
            assetdata.encryptId = split[5];
        }

        assetdata.Initialize();
        return assetdata;
    }

    /// <summary>
    /// Pack rows are wrapped in parentheses and start with the directory rather than the file name,
    /// and the extension is always "pack".
    /// </summary>
    private static DownloadData GetPackData(string line)
    {
        string[] split = line.Replace("(", string.Empty)
            .Replace(")", string.Empty)
            .Split('|');

        DownloadData assetdata = new DownloadData();
        assetdata.type = ABType.Pack;
        assetdata.directory = split[0];
        assetdata.file = split[1];
        assetdata.ext = "pack";
        assetdata.md5 = split[2];
        assetdata.size = split[3].ToInt(0);
        assetdata.tags = split[4].Split(',');

        if (split.Length > 5)
        {
            assetdata.encryptId = split[5];
        }

        assetdata.Initialize();
        return assetdata;
    }

    /// <summary>
    /// Packed rows supply only the file name and extension, plus the encryption id when a sixth
    /// field is present; hash, size and tags belong to the owning pack entry.
    /// </summary>
    private static DownloadData GetPackedAssetData(string line,string directory)
    {
        string[] split = line.Split('|');

        DownloadData assetdata = new DownloadData();
        assetdata.type = ABType.Single;
        assetdata.file = split[0];
        assetdata.ext = split[1];
        assetdata.directory = directory;
        assetdata.md5 = string.Empty;
        assetdata.size = 0;
        assetdata.tags = new string[0];

        if (split.Length > 5)
        {
            assetdata.encryptId = split[5];
        }

        assetdata.Initialize();
        return assetdata;
    }

    #endregion

    #region Load method
    //==========================================
    // ロード系メソッド
    //==========================================
    public static UnityEngine.Object Load(string file)
    {
        if (file == null || file == string.Empty)
        {
            return null;
        }
        if (ABD.DataDictionary.ContainsKey(file))
        {
            return Load(ABD.DataDictionary[file]);
        }
        else
        {
            foreach(var p in ABD.PackDictionary.Values)
            {
                if(p.data_dic.ContainsKey(file))
                {
                    return Load(p.data_dic[file]);
                }
            }
        }
        return null;
    }
    public static UnityEngine.Object Load(DownloadData data)
    {
        if (data == null)
        {
            return null;
        }

        // Loading is delegated to the entry's own LoadAsset.
        return data.LoadAsset();
    }
    #endregion

    #region Instantiate method
    //==========================================
    // インスタンス化系メソッド
    //==========================================
    public static UnityEngine.Object Instantiate(string file)
    {
        if (file == null || file == string.Empty)
        {
            return null;
        }
        if (ABD.DataDictionary.ContainsKey(file))
        {
            return Instantiate(ABD.DataDictionary[file]);
        }
        else
        {
            foreach (var p in ABD.PackDictionary.Values)
            {
                if (p.data_dic.ContainsKey(file))
                {
                    return Instantiate(p.data_dic[file]);
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Loads the asset the same way as Load and returns a clone made by
    /// UnityEngine.Object.Instantiate, or null if loading gives nothing.
    /// </summary>
    public static UnityEngine.Object Instantiate(DownloadData data)
    {
        if (data == null)
        {
            return null;
        }
        UnityEngine.Object instance = Load(data);
        if (instance == null)
        {
            return null;
        }
        return UnityEngine.Object.Instantiate(instance);
    }
    #endregion
    #region Unload method
    //==========================================
    // アンロード系メソッド
    //==========================================
    public static void UnloadExec(bool unloadAllLoadedObjects = true)
    {
        foreach(var d in m_List)
        {
            if((d.refcount -= 1) > 0) continue;
            if(d.asset != null)
            {
                d.asset.Unload(unloadAllLoadedObjects);
                d.asset = null;
            }
            if(d.bytes != null)
            {
                d.bytes = null;
            }
            if(d.state == DownloadData.STATE.LOADED)
            {
                d.state = DownloadData.STATE.EXISTS;
            }
        }
        m_List.Clear();
    }

    /// <summary>
    /// Packed assets are redirected to their pack entry, so the whole pack is queued. An entry with
    /// no loaded bundle is returned without being queued, so a non-null result does not mean an
    /// unload is pending.
    /// </summary>
    public static DownloadData AddUnload(DownloadData data)
    {
        if(data == null)
        {
            return null;
        }

        if(data.pack != null)
        {
            return AddUnload(data.pack);
        }

        if(data.asset == null)
        {
            return data;
        }

        m_List.Add(data);

        return data;
    }

    public static DownloadData AddUnload(string file)
    {
        // Does nothing and returns null when ResourceLoader reports that no downloaded data is in
        // use.
        if (!ResourceLoader.NeedDownloadData) return null;

        return AddUnload(ABD.GetDataFullPath(file));
    }

    public static DownloadData[] AddUnload(string[] files)
    {
        if(files == null)
        {
            return null;
        }

        // Only non-null results are collected, so the array can be shorter than files.
        List<DownloadData> array_list = new List<DownloadData>();

        for(int i = 0;i < files.Length;i++)
        {
            var data = AddUnload(files[i]);
            if(data != null)
            {
                array_list.Add(data);
            }
        }

        return array_list.ToArray();
    }

    public static DownloadData[] AddUnloadDirectory(string path)
    {
        if (!ResourceLoader.NeedDownloadData) return null;

        List<DownloadData> array_list = new List<DownloadData>();

        // Queues every entry registered under the directory, collecting whatever AddUnload
        // returns.
        foreach (var data in ABD.DirectoryDictionary[path])
        {
            var load_data = AddUnload(data);
            if (load_data != null)
            {
                array_list.Add(load_data);
            }
        }

        return array_list.ToArray();
    }

    public static DownloadData[] AddUnloadDirectory(string[] paths)
    {
        if (paths == null) return null;

        List<DownloadData> array_list = new List<DownloadData>();

        for (int i = 0; i < paths.Length; i++)
        {
            var datas = AddUnloadDirectory(paths[i]);
            if (datas != null)
            {
                array_list.AddRange(datas);
            }
        }

        return array_list.ToArray();
    }

    public static DownloadData[] AddUnloadTag(string tag)
    {
        if (!ResourceLoader.NeedDownloadData) return null;

        List<DownloadData> array_list = new List<DownloadData>();

        // Queues every entry registered under the tag, in the same way as AddUnloadDirectory.
        foreach (var data in ABD.TagDictionary[tag])
        {
            var load_data = AddUnload(data);
            if (load_data != null)
            {
                array_list.Add(load_data);
            }
        }

        return array_list.ToArray();
    }

    /// <summary>
    /// Immediate form of UnloadExec for one entry: packed assets are forwarded to their pack, and
    /// the bundle is released only when the decremented refcount reaches zero or below, so refcount
    /// 1 becomes 0 and unloads.
    /// </summary>
    public static void Unload(DownloadData data,bool unloadAllLoadedObjects)
    {
        if(data == null)
        {
            return;
        }

        if(data.pack != null)
        {
            Unload(data.pack,unloadAllLoadedObjects);
            return;
        }

        if((data.refcount -= 1) > 0) return;

        if(data.asset != null)
        {
            data.asset.Unload(unloadAllLoadedObjects);
            data.asset = null;
        }
        if(data.bytes != null)
        {
            data.bytes = null;
        }
        if(data.state == DownloadData.STATE.LOADED)
        {
            data.state = DownloadData.STATE.EXISTS;
        }
    }

    /// <summary>
    /// Unlike UnloadExec, this overload by default keeps objects already loaded from the bundle.
    /// </summary>
    public static void Unload(string file,bool unloadAllLoadedObjects = false)
    {
        if (!ResourceLoader.NeedDownloadData) return;

        Unload(ABD.GetDataFullPath(file),unloadAllLoadedObjects);
    }

    public static void Unload(string[] files,bool unloadAllLoadedObjects)
    {
        if(files == null)
        {
            return;
        }

        for(int i = 0;i < files.Length;i++)
        {
            Unload(files[i],unloadAllLoadedObjects);
        }
    }

    public static void UnloadDirectory(string path,bool unloadAllLoadedObjects)
    {
        if (!ResourceLoader.NeedDownloadData) return;

        foreach (var data in ABD.DirectoryDictionary[path])
        {
            Unload(data,unloadAllLoadedObjects);
        }
    }

    public static void UnloadDirectory(string[] paths, bool unloadAllLoadedObjects)
    {
        if (paths == null) return;

        for (int i = 0; i < paths.Length; i++)
        {
            UnloadDirectory(paths[i],unloadAllLoadedObjects);
        }
    }

    public static void UnloadTag(string tag,bool unloadAllLoadedObjects)
    {
        if (!ResourceLoader.NeedDownloadData) return;

        foreach (var data in ABD.TagDictionary[tag])
        {
            Unload(data,unloadAllLoadedObjects);
        }
    }

    /// <summary>
    /// Forces every entry in ABD.Data to refcount 0 and unloads its bundle, or its pack's bundle,
    /// with true, which also removes objects already loaded from it; null slots are skipped.
    /// </summary>
    public static void UnloadAll()
    {
        for(int i = 0;i < ABD.Data.Count;i++)
        {
            DownloadData d = ABD.Data[i];
            if(d == null)
            {
                continue;
            }
            d.refcount = 0;
            if(d.pack != null)
            {
                if(d.pack.asset != null)
                {
                    d.pack.asset.Unload(true);
                    d.pack.asset = null;
                }
                if(d.pack.bytes != null)
                {
                    d.pack.bytes = null;
                }
                if(d.pack.state == DownloadData.STATE.LOADED)
                {
                    d.pack.state = DownloadData.STATE.EXISTS;
                }
            }
            else
            {
                if(d.asset != null)
                {
                    d.asset.Unload(true);
                    d.asset = null;
                }
                if(d.bytes != null)
                {
                    d.bytes = null;
                }
                if(d.state == DownloadData.STATE.LOADED)
                {
                    d.state = DownloadData.STATE.EXISTS;
                }
            }
        }
    }
    #endregion
}
