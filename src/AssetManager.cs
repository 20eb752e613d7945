/*
 * Keeps one static cache entry per asset path, shared by every proxy that asks for that path. Each
 * entry is filled either synchronously from Resources or through the asset-bundle load and
 * download queues. Load finds or creates the entry, pushes the caller's proxy onto the entry's
 * proxy chain, then starts or skips loading. A completed load stores the object on the entry and
 * notifies the chain through AssetProxy.Complete, while a failure only resets the entry's type to
 * None. Purge drops cached references for entries no proxy holds, Release drops every cached
 * reference, and the entries themselves stay in the dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// データバンク管理
/// </summary>
public class AssetManager
{
    /// <summary>アセットバンク</summary>
    static Dictionary<string, AssetProxy.Info> bank = new Dictionary<string, AssetProxy.Info>();
    /// <summary>
    /// テクスチャ読み込み
    /// </summary>
    /// <param name="path">テクスチャ名</param>
    /// <param name="proxy">プロキシ</param>
    /// <returns>テクスチャプロキシ</returns>
    public static AssetProxy Load(string path, AssetProxy proxy)
    {
        // Same as the three-argument form with dialog false, so download errors other than file
        // I/O errors skip the error dialog.
        return Load(path, proxy, false);
    }

    /// <summary>
    /// テクスチャ読み込み
    /// </summary>
    /// <param name="path">テクスチャ名</param>
    /// <param name="proxy">プロキシ</param>
    /// <returns>テクスチャプロキシ</returns>
    public static AssetProxy Load(string path, AssetProxy proxy, bool dialog)
    {
        // Retry is passed on as false; it is only forwarded as the last argument of
        // AssetBundleDownload.DownloadStart.
        return Load(path, proxy, dialog, false);
    }

    /// <summary>
    /// テクスチャ読み込み
    /// </summary>
    /// <param name="path">テクスチャ名</param>
    /// <param name="proxy">プロキシ</param>
    /// <returns>テクスチャプロキシ</returns>
    public static AssetProxy Load(string path, AssetProxy proxy, bool dialog, bool retry)
    {
        AssetProxy.Info info = null;
        // Entries are created on first request and never removed, so later requests for the same
        // path share the cached object and proxy chain.
        if (bank.TryGetValue(path, out info) == false)
        {
            info = new AssetProxy.Info();
            bank.Add(path, info);
        }

        // Inserting before loading makes the proxy the chain head, so a load that completes
        // synchronously inside LoadAsync already reaches it.
        proxy.Insert(info);
        LoadAsync(info, path, dialog, retry);
        // When an object is available right after LoadAsync (already cached, read from Resources,
        // or a bundle that was ready), the head proxy's delegate is called here and null is
        // returned. The proxy is returned only while no object is available.
        if (info.obj != null)
        {
            //dlgt
            if (info.proxy.dlgt != null)
            {
                info.proxy.dlgt(info.obj, info.proxy);
            }
            return (null);
        }
        return (proxy);
    }

    /// <summary>
    /// テクスチャ解放
    /// </summary>
    public static void Purge()
    {
        // Drops only cached objects whose entry has no proxy left.
        Purge(false);
    }

    /// <summary>
    /// テクスチャ解放
    /// </summary>
    public static void Release()
    {
        // Drops every cached object, even ones that proxies still use.
        Purge(true);
    }

    /// <summary>
    /// テクスチャ読込完了時処理
    /// </summary>
    /// <param name="path">テクスチャ名</param>
    static void LoadComplete(string path)
    {
        AssetBundleLog.DownloadLogRecord.Log("[AssetManager]LoadComplete. path=" + path);
        // Reached once the bundle is ready. The object itself is fetched by path through
        // ResourceLoader, and a null result leaves the entry untouched apart from the warning log.
        UnityEngine.Object obj = ResourceLoader.Load(path);
        if (obj != null)
        {
            AssetProxy.Info info = null;
            if (bank.TryGetValue(path, out info) == true)
            {
                info.obj = obj;
                if (info.proxy != null)
                {
                    // Walks the whole proxy chain from the head, calling each proxy's delegate.
                    info.proxy.Complete(obj);
                }
                info.type = AssetProxy.Type.AssetBundle;
            }
        }
        else
        {
            AssetBundleLog.DownloadLogRecord.Log("[AssetManager]warn, load null in LoadComplete.");
        }
    }

    /// <summary>
    /// テクスチャ読込エラー時処理
    /// </summary>
    /// <param name="path">テクスチャ名</param>
    static void LoadError(string path)
    {
        AssetProxy.Info info = null;
        if (bank.TryGetValue(path, out info) == true)
        {
            // Only the type is reset; any object already stored stays on the entry.
            info.type = AssetProxy.Type.None;
        }
    }

    /// <summary>
    /// 非同期読込み
    /// </summary>
    static void LoadAsync(AssetProxy.Info info, string path, bool dialog, bool retry)
    {
        // Work is skipped only when an object is stored and its type is set; Purge clears both
        // together.
        if ((info.obj != null) && (info.type != AssetProxy.Type.None))
        {
            // already load.
            return;
        }
        if (ResourceLoader.IsAssetBundle(path))
        {
            // When no download data exists for the path, nothing is started and the entry stays
            // without an object.
            DownloadData data = ABD.GetDataFullPath(path);
            if (data != null)
            {
                // Shared completion callback for the load and download queues. On success it
                // stores the object and then calls AssetBundleData.Unload on the path; otherwise
                // it marks the entry failed.
                Action<DownloadData> func = (_data) =>
                {
                    if(_data.IsReadyToUse)
                    {
                        LoadComplete(path);

                        AssetBundleData.Unload(path);
                    }
                    else
                    {
                        LoadError(path);
                    }
                };

                // A bundle that is already usable is completed synchronously, before Load checks
                // for an object.
                if (data.IsReadyToUse == true)
                {
                    LoadComplete(path);
                }
                else
                {
                    // Data already on the device goes to the load queue and data that needs
                    // fetching goes to the download queue; if neither flag is set, nothing is
                    // queued.
                    if(data.Exists == true)
                    {
                        AssetBundleLoad.Instance.AddLoad(path, func);
                        AssetBundleLoad.Instance.LoadStart();
                    }
                    else if (data.NeedDownload == true)
                    {
                        AssetBundleDownload.Instance.AddDownload(data, true, func);
                        AssetBundleDownload.Instance.DownloadStart((exception) =>
                        {
                            // A null exception does nothing here.
                            if(exception != null)
                            {
                                bool isRetry = false;
                                AssetBundleDownloadException e = exception as AssetBundleDownloadException;
                                if(e != null)
                                {
                                    // File I/O errors always show the network error dialog, even
                                    // when dialog was false. In that case the entry is only marked
                                    // failed after the dialog calls back.
                                    if(e.errorCode == AssetBundleDownloadException.ERRORCODE.FILEIO)
                                    {
                                        isRetry = true;
                                    }
                                }
                                if (dialog || isRetry)
                                {
                                    NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.ASSETMGR_DL, exception, () =>
                                    {
                                        LoadError(path);
                                    });
                                }
                                else
                                {
                                    LoadError(path);
                                }
                            }
                        }, false, false, retry);
                    }
                }
            }
        }
        else
        {
            // Non-bundle paths load synchronously; a null result leaves the object null and the
            // type unchanged.
            info.obj = ResourceLoader.Load(path);
            if (info.obj != null)
            {
                info.type = AssetProxy.Type.Resource;
            }
        }
    }

    /// <summary>
    /// テクスチャ解放
    /// </summary>
    /// <param name="force">強制解放フラグ</param>
    static void Purge(bool force)
    {
        // Iterates the values directly; the per-entry purge changes only fields and not the
        // dictionary, so enumeration is unaffected.
        var keys = bank.Values;
        foreach (var key in keys)
        {
            Purge(key, force);
        }
    }

    /// <summary>
    /// テクスチャ解放
    /// </summary>
    /// <param name="info">開放対象</param>
    static void Purge(AssetProxy.Info info, bool force = false)
    {
        if (info.obj != null)
        {
            // Only the reference and type are cleared, and no unload call is made on the object.
            // With force false, an entry whose chain head is non-null is kept.
            if (force || (info.proxy == null))
            {
                info.obj = null;
                info.type = AssetProxy.Type.None;
            }
        }
    }
}
