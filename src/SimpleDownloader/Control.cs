/*
 * Static coordinator that turns asset requests into asset bundle downloads followed by loads, and
 * reports one State to a single stored callback. Reserve collects AssetInfo entries and
 * ReserveDownload starts them; Download replaces any reservations with one entry and starts at
 * once. MakeAllDownList resolves entries to DownloadData, including manifest dependencies.
 * downloadStart queues the data on AssetBundleDownload, and its callback hands off to loadStart
 * and AssetBundleLoad, ending in loadCallback. Every step shares the static list, flags and
 * callback, so only one request can be in flight. When ResourceLoader.NeedDownloadData is false,
 * the done flags are set immediately.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace SimpleDownloader
{
    public class Control
    {

        public enum State
        {
            SUCCESS,
            CANCEL,
            FAILED,

        }

        /// <summary>
        /// Single callback slot: starting a new request overwrites it, and every path that invokes
        /// it clears it, so it fires at most once.
        /// </summary>
        private static System.Action<State> m_onFinished;

        public static List<AssetInfo> AllAssetInfo { get; private set; }

        public static List<DownloadData> AllDownloadList { get; private set; }

        public static bool IsDownloadDone { get; private set; }

        public static bool IsLoadDone { get; private set; }

        /// <summary>
        /// True only after both the download and the load phases report done; Abort uses it to
        /// decide whether there is anything to cancel.
        /// </summary>
        public static bool IsComplete
        {
            get
            {
                return IsDownloadDone && IsLoadDone;
            }
        }

        /// <summary>
        /// Set on a failed load; Cancel does not reset it.
        /// </summary>
        public static bool IsError { get; private set; }

        /// <summary>
        /// Clears the reservations, the resolved list and the done flags, but leaves m_onFinished
        /// and IsError as they are and unloads nothing; Unload does the unloading.
        /// </summary>
        public static void Cancel()
        {
            AllAssetInfo = null;
            AllDownloadList = null;
            IsDownloadDone = false;
            IsLoadDone = false;
        }

        public static void Reserve(AssetType type_, string path_)
        {
            // No download needed: the request is dropped and the phases count as done.
            if (!ResourceLoader.NeedDownloadData)
            {
                IsDownloadDone = true;
                IsLoadDone = true;
                return;
            }

            AssetInfo assetInfo = null;

            switch (type_)
            {
                case AssetType.File:
                    assetInfo = AssetInfo.File(path_);
                    break;
                case AssetType.Directory:
                    assetInfo = AssetInfo.Dir(path_, true);
                    break;
                case AssetType.Tag:
                    assetInfo = AssetInfo.Tag(path_);
                    break;
            }

            // An AssetType outside the three cases adds nothing.
            if (assetInfo == null)
            {
                return;
            }

            if (AllAssetInfo == null)
            {
                AllAssetInfo = new List<AssetInfo>();
            }
            AllAssetInfo.Add(assetInfo);

            AssetBundleLog.DownloadLogRecord.Log(assetInfo.ToString());
        }
        public static void ReserveDownload(System.Action<State> onFinished_ = null, bool isAssetLoad_ = true)
        {
            if (!ResourceLoader.NeedDownloadData)
            {
                IsDownloadDone = true;
                IsLoadDone = true;
                return;
            }

            // With nothing reserved, it returns without storing the callback or starting anything.
            if (AllAssetInfo == null || AllAssetInfo.Count <= 0)
            {
                return;
            }

            m_onFinished = onFinished_;

            // AllAssetInfo is kept after this, so a later Reserve adds to the same list and the
            // next ReserveDownload resolves the old entries again.
            AllDownloadList = MakeAllDownList(AllAssetInfo);

            downloadStart(isAssetLoad_);
        }

        public static void Download(AssetType type_, string path_, System.Action<State> onFinished_ = null, bool isAssetLoad_ = true)
        {
            // Earlier reservations are discarded, so this single request replaces them.
            Cancel();

            if (!ResourceLoader.NeedDownloadData)
            {
                IsDownloadDone = true;
                IsLoadDone = true;
                // The callback runs synchronously with SUCCESS, before Download returns.
                if (onFinished_ != null)
                {
                    onFinished_(State.SUCCESS);
                }
                return;
            }

            m_onFinished = onFinished_;

            AssetInfo assetInfo = null;

            switch (type_)
            {
                case AssetType.File:
                    assetInfo = AssetInfo.File(path_);
                    break;
                case AssetType.Directory:
                    assetInfo = AssetInfo.Dir(path_, true);
                    break;
                case AssetType.Tag:
                    assetInfo = AssetInfo.Tag(path_);
                    break;
            }

            if (assetInfo == null)
            {
                return;
            }
            AllAssetInfo = new List<AssetInfo>();
            AllAssetInfo.Add(assetInfo);

            AssetBundleLog.DownloadLogRecord.Log(assetInfo.ToString());


            AllDownloadList = MakeAllDownList(AllAssetInfo);

            downloadStart(isAssetLoad_);
        }

        public static void Unload()
        {
            if (!ResourceLoader.NeedDownloadData || AllDownloadList == null)
            {
                Cancel();
                return;
            }

            // Unloads every bundle in the resolved list, then resets the state through Cancel.
            foreach (var assetData in AllDownloadList)
            {
                AssetBundleData.Unload(assetData,false);
            }
            Cancel();
        }

        public static void Abort()
        {
            // Aborts the bundle manager and reports CANCEL only while a request is unfinished.
            if (!IsComplete)
            {
                AssetBundleManager.Abort();
                if (m_onFinished != null)
                {
                    m_onFinished(State.CANCEL);
                    m_onFinished = null;
                }
            }

        }

        /// <summary>
        /// Resolves one AssetInfo to bundle data. A File is one lookup. A Directory with StartMatch
        /// takes every key with that prefix, so "ui/" matches "ui/a" and "ui/b"; without it, only
        /// the exact key is read. A Tag is read only if present.
        /// </summary>
        public static DownloadData[] GetDonwloadList(AssetInfo info)
        {

            var list = new List<DownloadData>();

            switch (info.AssetType)
            {
                case AssetType.File:
                    DownloadData path = ABD.GetDataFullPath(info.DataName);
                    if (path != null)
                    {
                        list.Add(path);
                    }
                    break;
                case AssetType.Directory:

                    if (info.StartMatch)
                    {
                        foreach (var key in ABD.DirectoryDictionary.Keys)
                        {
                            if (key.StartsWith(info.DataName))
                            {
                                list.AddRange(ABD.DirectoryDictionary[key]);
                            }
                        }
                    }
                    else {
                        list.AddRange(ABD.DirectoryDictionary[info.DataName]);
                    }
                    break;
                case AssetType.Tag:
                    if (ABD.TagDictionary.ContainsKey(info.DataName))
                    {
                        list.AddRange(ABD.TagDictionary[info.DataName]);
                    }
                    break;              
            }

            // No match: logged and reported as null, which MakeAllDownList skips.
            if (list.Count == 0)
            {
                AssetBundleLog.DownloadLogRecord.Log("Can't Find Download info: " + info.ToString());
                return null;
            }

            // The matched file names are passed to the manifest, and only names found in
            // DataDictionary are kept and returned.
            string[] dependenceList = ABD.Manifest.GetDependencies(
                list.Select(down => down.FileName)
                ).ToArray();

            return (
                from path in dependenceList
                where ABD.DataDictionary.ContainsKey(path)
                select ABD.GetDataFullPath(path)
                ).ToArray();



        }


        private static void downloadStart(bool load)
        {
            // Called both by the start methods and by the error-dialog retry; it reuses whatever
            // AllDownloadList holds.
            if (AllDownloadList == null)
            {
                return;
            }

            // Nothing of the request is in the bundle data: done, as when there is nothing to
            // download, so the caller's callback still runs.
            if (AllDownloadList.Count == 0)
            {
                // loadCallback(true) also sets IsLoadDone, so IsComplete becomes true and the
                // callback gets SUCCESS.
                IsDownloadDone = true;
                loadCallback(true);
                return;
            }

            // On a retry, the same items are queued again after the dialog's Abort calls.
            foreach (var downloadData in AllDownloadList)
            {
                AssetBundleDownload.Instance.AddDownload(downloadData);
            }

            //ロードするか
            bool result = false;

            // The load flag selects the callback, so a download-only request ends with SUCCESS and
            // never loads.
            if (load)
            {
                result = AssetBundleDownload.Instance.DownloadStart(downloadCallback);
            }
            else
            {
                result = AssetBundleDownload.Instance.DownloadStart(downloadOnlyCallback);
            }

            // ダウンロードするものがない場合.
            if (!result)
            {
                IsDownloadDone = true;
                if (load)
                {
                    loadStart(AllDownloadList);
                }
                else
                {
                    // A null exception takes the success path of downloadCallbackInternal.
                    downloadOnlyCallback(null);
                }
            }
        }

        private static void loadStart(List<DownloadData> loadList)
        {
            // These guards check AllDownloadList rather than the loadList argument.
            if (AllDownloadList == null)
            {
                return;
            }

            if (AllDownloadList.Count == 0)
            {
                return;
            }

            foreach (var downloadData in loadList)
            {
                AssetBundleLoad.Instance.AddLoad(downloadData);
            }

            bool result = AssetBundleLoad.Instance.LoadStart(loadCallback);

            // Nothing was queued to load, so success is reported directly.
            if (!result)
            {
                loadCallback(true);
            }

            // AssetBundleWaitMain.Complete(true) is also called from loadCallback, so it can run
            // twice for one request.
            if (SingletonBase<AssetBundleWaitMain>.Instance != null)
            {
                SingletonBase<AssetBundleWaitMain>.Instance.Complete(true);
            }
        }



        private static void downloadCallback(System.Exception exception)
        {
            downloadCallbackInternal(exception, true);
        }

        private static void downloadOnlyCallback(System.Exception exception)
        {
            downloadCallbackInternal(exception, false);
        }

        private static void downloadCallbackInternal(System.Exception exception, bool load)
        {

            // A null exception means every queued download finished.
            if (exception == null)
            {
                IsDownloadDone = true;
                if (load)
                {
                    loadStart(AllDownloadList);
                }
                else if (m_onFinished != null)
                {
                    m_onFinished(State.SUCCESS);
                    m_onFinished = null;
                }
            }
            else
            {

                // Marks a download exception as retryable before the dialog is shown.
                var downException = exception as AssetBundleDownloadException;
                if (downException != null)
                {
                    downException.retry = true;
                }

                NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.ABMGR_DL, exception,
                () =>
                {
                    // The dialog's action clears both queues and restarts the same phase with the
                    // same load flag.
                    AssetBundleDownload.Instance.Abort();
                    AssetBundleLoad.Instance.Abort();
                    downloadStart(load);
                }
                );
            }
        }

        private static void loadCallback(bool success)
        {
            // IsLoadDone mirrors the outcome, so a failed load leaves IsComplete false.
            IsLoadDone = success;
            if (SingletonBase<AssetBundleWaitMain>.Instance != null)
            {
                SingletonBase<AssetBundleWaitMain>.Instance.Complete(true);
            }

            if (!success)
            {
                IsError = true;
                if (m_onFinished != null)
                {
                    m_onFinished(State.FAILED);
                    m_onFinished = null;
                }
            }
            else if (m_onFinished != null)
            {
                m_onFinished(State.SUCCESS);
                m_onFinished = null;
            }
        }

        /// <summary>
        /// Concatenates each entry's resolved data without removing duplicates, so two overlapping
        /// entries queue the same bundle twice. The result can be empty, which downloadStart treats
        /// as immediate success.
        /// </summary>
        public static List<DownloadData> MakeAllDownList(List<AssetInfo> infoList)
        {


            var resultList = new List<DownloadData>();
            foreach (var info in infoList)
            {
                var donwList = GetDonwloadList(info);
                if (donwList != null)
                {
                    resultList.AddRange(donwList);
                }
            }

            return resultList;


        }
    }

}
