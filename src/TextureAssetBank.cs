/*
 * Caches textures by path for UITexture widgets and frees them under a purge rule. LoadTexture
 * finds or creates a cache entry, attaches a TextureAssetProxy to the widget and links it into the
 * entry's proxy chain. It then either applies a cached or Resources texture immediately, or starts
 * an asset-bundle load or download whose completion pushes the texture down the chain.
 * PurgeTexture destroys or unloads textures that no proxy holds, or all of them when forced, as in
 * OnDestroy. UpdateMetrics and SimplePurgePolicy provide a count-based rule that a caller can
 * install as PurgePolicy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// テクスチャ読込管理
/// </summary>
[AddComponentMenu("Velrenia/Common/TextureAssetBank")]
public class TextureAssetBank : MonoBehaviour
{
    /// <summary>
    /// アセットバンク
    /// </summary>
    Dictionary<string, TextureAssetProxy.AssetInfo> bank = new Dictionary<string, TextureAssetProxy.AssetInfo>();
    /// <summary>
    /// 未使用テクスチャ数
    /// </summary>
    int unusedTextureCount;

    /// <summary>
    /// テクスチャ数
    /// </summary>
    public int TextureCount
    {
        get
        {
            // Counts every path ever requested, since entries are never removed; purged entries
            // still count.
            return bank.Count;
        }
    }

    /// <summary>
    /// 未使用テクスチャ数
    /// </summary>
    public int UnusedTextureCount
    {
        get
        {
            // Only as current as the last UpdateMetrics call.
            return unusedTextureCount;
        }
    }


    /// <summary>条件反映パーセスを返す</summary>
    public System.Func<bool> PurgePolicy { get; set; }
    
    /// <summary>
    /// 終了時に全部クリア
    /// </summary>
    void OnDestroy()
    {
        // Forced, so textures still shown by proxies are freed too.
        PurgeTexture(true);
    }

    /// <summary>
    /// テクスチャ読み込み
    /// </summary>
    /// <param name="path">テクスチャ名</param>
    /// <param name="texture">テクスチャクラス</param>
    /// <returns>テクスチャプロキシ</returns>
    public TextureAssetProxy LoadTexture(string path, UITexture texture)
    {
        TextureAssetProxy.AssetInfo info = null;
        if (bank.TryGetValue(path, out info) == false)
        {
            info = new TextureAssetProxy.AssetInfo();
            bank.Add(path, info);
        }

        // An existing proxy on the widget is reused, and its Target is only set when the component
        // is added here.
        TextureAssetProxy proxy = texture.GetComponent<TextureAssetProxy>();
        if (proxy == null)
        {
            proxy = texture.gameObject.AddComponent<TextureAssetProxy>();
            proxy.Target = texture;
        }
        // Insert unlinks the proxy from any earlier path's chain before making it the head of this
        // one.
        proxy.Insert(info);

        // Only an entry in the NONE state starts a load. Marking it ASSETBUNDLE right after the
        // async call keeps later requests for the same path from starting another load while this
        // one is pending.
        if (info.resType == TextureAssetProxy.ResType.NONE)
        {
            if (ResourceLoader.IsAssetBundle(path))
            {
                this.LoadTextureAsync(path);
                info.resType = TextureAssetProxy.ResType.ASSETBUNDLE;
            }
            else
            {
                info.texture = ResourceLoader.Load(path) as Texture;
                if (info.texture != null)
                {
                    info.resType = TextureAssetProxy.ResType.RESOURCES;
                }
            }
        }
        // Returning null means the texture was applied now; a returned proxy means the widget has
        // no texture yet.
        if (info.texture != null)
        {
            texture.mainTexture = info.texture;
        }
        else
        {
            // The purge policy is only consulted when no texture is available yet. The unforced
            // purge spares entries that still have proxies, including this one.
            if (PurgePolicy != null && PurgePolicy())
            {
                PurgeTexture();
            }
            return (proxy);
        }
        return (null);
    }

    /// <summary>
    /// テクスチャ解放
    /// </summary>
    public void PurgeTexture(bool force = false)
    {
        var keys = bank.Values;
        foreach (var key in keys)
        {
            PurgeTexture(key, force);
        }
    }

    /// <summary>
    /// メトリックスを更新
    /// </summary>
    public void UpdateMetrics()
    {
        unusedTextureCount = 0;
        var keys = bank.Values;
        foreach (var key in keys)
        {
            // An entry counts as unused when no proxy is linked and its state is not NONE.
            if ((key.proxy == null) && (key.resType != TextureAssetProxy.ResType.NONE))
            {
                unusedTextureCount++;
            }
        }
    }

    /// <summary>
    /// 簡易パーセス。テクスチャ数が超過したら半分超えたら次回で解放対象とする。
    /// 20,19(Gc),19=>20(ロードの必要が無い),19(nochange)=>20(バンクで再ロードの必要が無い)
    /// </summary>
    public static bool SimplePurgePolicy(TextureAssetBank bank, int count)
    {
        // Example with count 20: 21 entries with 11 unused gives 11 > 10, so true. 21 entries with
        // 10 unused gives false, and 20 entries never reach the check.
        if (bank.TextureCount > count)
        {
            bank.UpdateMetrics();
            if (bank.UnusedTextureCount > (count >> 1))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// テクスチャ読込完了時処理
    /// </summary>
    /// <param name="path">テクスチャ名</param>
    void LoadTextureComplete(string path)
    {
        if (bank != null)
        {
            // The texture is read by path once the bundle is ready. A null result skips both the
            // proxy update and the bundle unload.
            Texture texture = ResourceLoader.Load(path) as Texture;
            if (texture != null)
            {
                TextureAssetProxy.AssetInfo info = null;
                if (bank.TryGetValue(path, out info) == true)
                {
                    info.texture = texture;
                    if (info.proxy != null)
                    {
                        // Starts at the chain head, so every widget waiting on this path gets the
                        // texture.
                        info.proxy.UpdateTexture(texture);
                    }
                }

                AssetBundleData.Unload(path);

            }
        }
    }

    /// <summary>
    /// テクスチャ読込異常時処理
    /// </summary>
    /// <param name="path">テクスチャ名</param>
    void LoadTextureError(string path)
    {
        if (bank != null)
        {
            TextureAssetProxy.AssetInfo info = null;
            if (bank.TryGetValue(path, out info) == true)
            {
                // Resetting to NONE lets the next LoadTexture call for this path try again.
                info.resType = TextureAssetProxy.ResType.NONE;
            }
        }
    }

    /// <summary>
    /// テクスチャの非同期読込
    /// </summary>
    /// <param name="path">テクスチャ名</param>
    void LoadTextureAsync(string path)
    {
        // With no download data for the path nothing starts, and the entry stays ASSETBUNDLE
        // without a texture.
        DownloadData data = ABD.GetDataFullPath(path);
        if (data != null)
        {
            Action<DownloadData> func = (_data) =>
            {
                if(_data.IsReadyToUse)
                {
                    LoadTextureComplete(path);
                }
                else
                {
                    LoadTextureError(path);
                }
            };

            if (data.NeedDownload == true)
            {
                // When AddDownload returns false, func is chained onto data.dlgt instead.
                if (AssetBundleDownload.Instance.AddDownload(path, true, func) == false)
                {
                    data.dlgt += func;
                }
                AssetBundleDownload.Instance.DownloadStart((exception) =>
                {

                    /*
                     * おそらくストレージ容量不足以外でエラーが発生しない。
                     * 起動時にストレージがダウンロードに十分な容量があるかチェックしている。
                     * chrome等で閲覧している際はおそらくストレージ容量不足エラーは発生しない。
                     * なのでストレージ容量エラーだった場合だけ再試行をできるようにする。
                     */
                    bool isRetry = false;
                    // Only a FILEIO error leads to the dialog. A null exception or any other error
                    // resets the entry through LoadTextureError.
                    if(exception != null)
                    {
                        AssetBundleDownloadException e = exception as AssetBundleDownloadException;
                        if(e != null)
                        {
                            if(e.errorCode == AssetBundleDownloadException.ERRORCODE.FILEIO)
                            {
                                isRetry = true;
                            }
                        }
                    }

                    if(isRetry == true)
                    {
                        // After the dialog calls back, the whole async load is started again for
                        // the same path.
                        NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.TEXASSETBANK_DL, exception ,()=>{
                            //アプリへ戻ったとき。リトライ
                            LoadTextureAsync(path);
                        });
                    }
                    else
                    {
                        LoadTextureError(path);
                    }
                });
            }
            else
            {
                // Data that needs no download is queued for loading; if it is already usable, it
                // completes synchronously here instead.
                AssetBundleLoad.Instance.AddLoad(data, func);
                if (data.IsReadyToUse == false)
                {
                    AssetBundleLoad.Instance.LoadStart();
                }
                else
                {
                    LoadTextureComplete(path);
                }
            }
        }
    }

    /// <summary>
    /// テクスチャ解放
    /// </summary>
    /// <param name="info">破棄対象</param>
    void PurgeTexture(TextureAssetProxy.AssetInfo info, bool force = false)
    {
        if (info.texture != null)
        {
            // Unforced purges keep entries that still have a proxy linked.
            if (force || (info.proxy == null))
            {
                switch (info.resType)
                {
                    case TextureAssetProxy.ResType.ASSETBUNDLE:
                        // Bundle textures are destroyed with asset destruction allowed, whereas
                        // Resources textures go through Resources.UnloadAsset.
                        UnityEngine.Object.DestroyImmediate(info.texture, true);
                        break;
                    case TextureAssetProxy.ResType.RESOURCES:
                        Resources.UnloadAsset(info.texture);
                        break;
                }
                // The entry stays in the bank in the NONE state, so it can be loaded again later.
                info.texture = null;
                info.resType = TextureAssetProxy.ResType.NONE;
            }
        }
    }
}
