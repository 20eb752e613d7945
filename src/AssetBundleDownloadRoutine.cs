/*
 * Downloads a queue of asset bundle entries one at a time through the web installer module. It
 * checks each finished file against its expected size and records the entry's id and md5 in a
 * version text file. A caller fills the queue with AddDownload and then calls DownloadStart. Each
 * frame, Update asks the Procedure to run its current step: Init starts the Download coroutine for
 * the head entry and waits, and the coroutine then schedules Success or Error. Those steps move on
 * to Init again or to Finish. The last failure stays readable through Exception after the run
 * ends.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssetBundleDownloadRoutine : MonoBehaviour
{
	/// <summary>
	/// Name of the id:md5 list that WriteVersion keeps under the asset download path.
	/// </summary>
	const string VersionFileName = "VersionAssetBundleFiles.txt";

    Exception m_Exception = null;
    /// <summary>
    /// Pending entries. Index 0 is the entry being downloaded, and only Success removes it, so a
    /// retry after an error downloads the same entry again.
    /// </summary>
    List<DownloadData> m_List = new List<DownloadData>() ;
    DownloadData m_CurrentDownloadData = null;
    /// <summary>
    /// m_RequestCount is the queue length taken at DownloadStart, and m_CompleteCount rises by one
    /// on each Success. Clear resets both to zero.
    /// </summary>
    int m_RequestCount = 0;
    int m_CompleteCount = 0;

    /// <summary>
    /// Set by DownloadStart. When it is true, an error that is not FILEIO restarts the current
    /// entry instead of ending the run.
    /// </summary>
    bool m_RetryDownload;

    Procedure m_Proc = new Procedure() ;

    void Update()
    {
        m_Proc.Execute();
    }

    void OnDestroy()
    {
        Clear();
    }

    /// <summary>
    /// Stops and drops any install request still held. It is called before each new download and
    /// from Init, Finish and Clear, so at most one request is kept.
    /// </summary>
    void Dispose()
    {
        if (m_installRequest != null)
        {
            m_installRequest.Stop();
            m_installRequest = null;
        }
    }

    /// <summary>
    /// Needs a non-empty list because it reads m_List[0]. DownloadStart and Success only schedule
    /// it while entries remain.
    /// </summary>
    void Init()
    {
        Dispose();

        m_Exception = null;
        m_CurrentDownloadData = m_List[0];
        this.StartCoroutine(Download(m_CurrentDownloadData)) ;
        m_Proc.Func = Wait ;
    }

    void Wait()
    {
    }

	/// <summary>
	/// Removes the finished head entry. For example, with 3 queued, the first success leaves 2, so
	/// Init runs again; after the third, the list is empty and Finish runs.
	/// </summary>
	void Success()
	{
		m_CompleteCount++;
		m_CurrentDownloadData = null;
		m_List.RemoveAt( 0 );
		if( m_List.Count <= 0 ) {
			m_Proc.FuncExec = Finish;
		} else {
			m_Proc.FuncExec = Init;
		}
	}

	/// <summary>
	/// Deletes any partial output of the failed install, then chooses between retrying and
	/// finishing.
	/// </summary>
	void Error()
	{
        if (m_installRequest != null)
        {
            m_installRequest.Stop();
            var file_name = m_installRequest.destinationPath;
            if (File.Exists(file_name))
            {
                try
                {
                    AssetBundleLog.DownloadLogRecord.Log("Delete the incomplete file : " + file_name);
                    File.Delete(file_name);
                }
                catch { }
            }

            // The installer may leave a .tmp file beside the destination. Both files are removed,
            // and failures to delete are ignored.
            var tmp_name = m_installRequest.destinationPath + ".tmp";
            if (File.Exists(tmp_name))
            {
                try
                {
                    AssetBundleLog.DownloadLogRecord.Log("Delete cri temporary file : " + tmp_name);
                    File.Delete(tmp_name);
                }
                catch { }
            }
        }

		m_CurrentDownloadData = null;

        // An IOException is turned into a FILEIO error, and FILEIO errors finish the run whatever
        // m_RetryDownload says.
        if (m_Exception as IOException != null)
        {
            m_Exception = new AssetBundleDownloadException(m_Exception.Message, AssetBundleDownloadException.ERRORCODE.FILEIO) ;
        }

        if (m_Exception as AssetBundleDownloadException != null)
        {
            if ((m_Exception as AssetBundleDownloadException).errorCode == AssetBundleDownloadException.ERRORCODE.FILEIO )
            {
                m_Proc.FuncExec = Finish;
                return;
            }
        }

        // On retry, the failed entry stays at the head of the list, so Init downloads it again.
        // The code sets no limit on the number of attempts.
        if( m_RetryDownload )
        {
            //ユーザーがリトライボタンを押して復帰させる場合は、m_Exceptionをリセットする
            m_Exception = null;
            m_Proc.Func = Init;
        }
        else
        {
            m_Proc.FuncExec = Finish ;
        }
	}

	/// <summary>
	/// Drops the rest of the queue. Setting Func to null makes IsDownload false and lets
	/// DownloadStart be called again.
	/// </summary>
	void Finish()
	{
        Dispose();

        m_List.Clear();
        
        //m_Exception は残す
        m_Proc.Func = null ;
	}

    public Exception Exception
    {
        get
        {
            return m_Exception ;
        }
    }

    public int Rest
    {
        get
        {
            return m_List.Count ;
        }
    }

    public float Progress
    {
        get
        {
            return 0.0f;
        }
    }

    /// <summary>
    /// Returns false if the queue is empty or a run is already active. Otherwise it records the
    /// request count, clears the last exception and schedules Init for the next Update.
    /// </summary>
    public bool DownloadStart(bool enableRetry)
    {
        if (m_List.Count <= 0)
        {
            return false;
        }

        if (m_Proc.Func != null)
        {
            return false;
        }

        m_RequestCount = m_List.Count;
        m_CompleteCount = 0;
        m_Proc.Func = Init;
        m_Exception = null;
        m_RetryDownload = enableRetry;

        return true;
    }

    public bool IsDownloadData
    {
        get
        {
            return m_List.Count > 0 ;
        }
    }

    public bool IsDownload
    {
        get
        {
            return !(m_Proc.Func == null) ;
        }
    }

    public int DownloadRequestCount
    {
        get
        {
            return m_RequestCount;
        }
    }

    public int DownloadCompleteCount
    {
        get
        {
            return m_CompleteCount;
        }
    }

    public void AddDownload(DownloadData data)
    {
        if (data == null)
        {
            return;
        }
        m_List.Add( data ) ;
    }

    /// <summary>
    /// Stops the coroutine first so it cannot schedule a step after the reset. The current entry's
    /// CheckState is called before that reference is dropped. OnDestroy also ends here.
    /// </summary>
    public void Clear()
    {
        StopAllCoroutines();
        if (m_CurrentDownloadData != null)
        {
            m_CurrentDownloadData.CheckState();
        }
        Dispose();
        m_Exception = null;
        m_List.Clear();
        m_RequestCount = 0;
        m_CompleteCount = 0;
        m_CurrentDownloadData = null;
        m_Proc.Func = null;
    }

    CriFsInstallRequest m_installRequest;

    /// <summary>
    /// Shares one web installer module among all instances. The first WebInstallerInitialize sets
    /// it up with a 60-second inactive timeout and 4 installers, and a WebInstallerFinalize that
    /// brings the count back to 0 shuts it down.
    /// </summary>
    static int refCount = 0;

    /// CriFsWebInstaller モジュールの初期化
    static void WebInstallerInitialize()
    {
        if (refCount == 0)
        {
            var config = CriFsWebInstaller.defaultModuleConfig;
            config.inactiveTimeoutSec = 60;
            config.numInstallers = 4;
            CriFsWebInstaller.InitializeModule(config);
        }
        ++refCount;
    }

    /// CriFsWebInstaller モジュールの終了
    static void WebInstallerFinalize()
    {
        --refCount;
        if (refCount == 0)
        {
            CriFsWebInstaller.FinalizeModule();
            refCount = 0;
        }
    }

    /// <summary>
    /// Builds the source URL and destination path, starts the install and waits for it. Single-type
    /// entries get .unity3d appended to both the URL and the file name.
    /// </summary>
    IEnumerator Download( DownloadData data)
    {
        bool isInstallerInitialized = false;

        try
        {
            Dispose();

            // Creates the save directory first so the installer has a folder to write into.
            if (!Directory.Exists(ABD.GetAssetDownloadPath() + data.saveDir))
            {
                Directory.CreateDirectory(ABD.GetAssetDownloadPath() + data.saveDir);
            }

            var url = data.GetDownloadURL();
            var fn = ABD.GetAssetDownloadPath() + data.savePath;
            if( data.type == ABType.Single)
            {
                url = url + ".unity3d";
                fn = fn + ".unity3d";
            }
            AssetBundleLog.DownloadLogRecord.Log("Download Path: " + url);
            AssetBundleLog.DownloadLogRecord.Log("Store Path: " + fn);

            // CRI の WebInstaller でダウンロード
            WebInstallerInitialize();
            isInstallerInitialized = true;
            m_installRequest = CriFsUtility.WebInstall(url, fn, null);
            data.state = DownloadData.STATE.DOWNLOADING;

		} catch( Exception e ) {
            AssetBundleLog.DownloadLogRecord.Log("Install Request Error!: " + data.savePath);
			data.state = DownloadData.STATE.DL_ERROR;
			m_Exception = e;
            m_Proc.FuncExec = Error;
		}

        // A setup failure has already scheduled Error. The module count is released only if this
        // call had taken it.
        if (m_Exception != null)
        {
            if (isInstallerInitialized)
            {
                WebInstallerFinalize();
            }
            yield break;
        }

        // Yields until the install request reports that it is done.
        yield return m_installRequest.WaitForDone(this);

        if (m_installRequest.error != null )
        {
            AssetBundleLog.DownloadLogRecord.Log("Failed installation : " + data.savePath);
            data.state = DownloadData.STATE.DL_ERROR;
            m_Exception = new AssetBundleDownloadException( m_installRequest.error , AssetBundleDownloadException.ERRORCODE.UNKNOWN );
            m_Proc.FuncExec = Error;
        }
        else
        {
            try
            {
                // Checks the written file. A zero length is a FILEIO error, which ends the run; a
                // missing file or a wrong size is UNKNOWN and may be retried. For example, with
                // data.size 2048, a file of length 2048 passes and WriteVersion runs, while a
                // length of 2000 fails.
                FileInfo fi;
                fi = new FileInfo(m_installRequest.destinationPath);
                if (fi.Exists)
                {
                    if (fi.Length == 0)
                    {
                        AssetBundleLog.DownloadLogRecord.Log("Failed installation, file size is zero :" + data.savePath);
                        data.state = DownloadData.STATE.DL_ERROR;
                        m_Exception = new AssetBundleDownloadException("check error", AssetBundleDownloadException.ERRORCODE.FILEIO);
                        m_Proc.FuncExec = Error;
                    }
                    else if (fi.Length == data.size)
                    {
                        AssetBundleLog.DownloadLogRecord.Log("Completetd installation : " + data.savePath);
                        data.state = DownloadData.STATE.EXISTS;
                        try
                        {
                            // A failure to record the version counts as FILEIO, so the run stops
                            // even when retry is enabled.
                            WriteVersion(data);
                        }
                        catch
                        {
                            AssetBundleLog.DownloadLogRecord.Log("Failed installation, can't write version text:" + data.savePath);
                            data.state = DownloadData.STATE.DL_ERROR;
                            m_Exception = new AssetBundleDownloadException("check error", AssetBundleDownloadException.ERRORCODE.FILEIO);
                            m_Proc.FuncExec = Error;
                        }
                    }
                    else
                    {
                        AssetBundleLog.DownloadLogRecord.Log("Failed installation, file size is invalid :" + data.savePath);
                        data.state = DownloadData.STATE.DL_ERROR;
                        m_Exception = new AssetBundleDownloadException("check error", AssetBundleDownloadException.ERRORCODE.UNKNOWN);
                        m_Proc.FuncExec = Error;
                    }
                }
                else
                {
                    AssetBundleLog.DownloadLogRecord.Log("Failed installation, file not found :" + data.savePath);
                    data.state = DownloadData.STATE.DL_ERROR;
                    m_Exception = new AssetBundleDownloadException("check error", AssetBundleDownloadException.ERRORCODE.UNKNOWN);
                    m_Proc.FuncExec = Error;
                }
            }
            catch (Exception e)
            {
                data.state = DownloadData.STATE.DL_ERROR;
                m_Exception = e;
                m_Proc.FuncExec = Error;
            }

            if (m_Exception != null)
            {
                WebInstallerFinalize();
                yield break;
            }

            // Entries flagged immediate are handed to the loader as soon as they are on disk. The
            // flag is then cleared so this happens only once.
            if( data.immediate )
            {
                AssetBundleLoad.Instance.AddLoad(data, null, null);
                AssetBundleLoad.Instance.LoadStart();
                data.immediate = false;
            }

            m_Proc.FuncExec = Success;
            WebInstallerFinalize();
        }
    }

    /// <summary>
    /// Keeps the version file in step with ABD.FileMD5. For a known id, the md5 changes somewhere
    /// inside the file, so the whole file is rewritten from the dictionary as id:md5 lines. A new
    /// id is only appended to the file and then added to the dictionary.
    /// </summary>
    void WriteVersion(DownloadData data)
    {
        if (ABD.FileMD5.ContainsKey(data.id))
        {
            ABD.FileMD5[data.id] = data.md5;
            using (StreamWriter sw = new StreamWriter(ABD.GetAssetDownloadPath() + VersionFileName))
            {
                foreach (string key in ABD.FileMD5.Keys)
                {
                    string strTmp = key + ":" + ABD.FileMD5[key];
                    sw.WriteLine(strTmp);
                }
                sw.Close();
            }
        }
        else
        {
            using (StreamWriter sw = new StreamWriter(ABD.GetAssetDownloadPath() + VersionFileName, true))
            {
                sw.WriteLine(data.id + ":" + data.md5);
                sw.Close();
            }
            ABD.FileMD5[data.id] = data.md5;
        }
    }

}
