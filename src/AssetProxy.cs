/*
 * A component that registers itself on a shared AssetProxy.Info entry and receives the loaded
 * object through its dlgt callback. Proxies for the same entry form a doubly linked list whose
 * head is stored in Info.proxy. Insert pushes a proxy at the head, Complete walks the list from a
 * proxy toward its tail, and OnDestroy unlinks the proxy so that an entry with no proxies becomes
 * eligible for AssetManager.Purge.
 */
using System;
using UnityEngine;

/// <summary>
/// 読込対象物体の取得プロキシが管理する情報
/// </summary>
public class AssetProxy : MonoBehaviour
{
    /// <summary>
    /// 情報保持用クラス
    /// </summary>
    public class Info
    {
        /// <summary>リソースオブジェクト</summary>
        public UnityEngine.Object obj;
        /// <summary>プロキシ</summary>
        public AssetProxy proxy;
        /// <summary>種別</summary>
        public Type type;
    }

    /// <summary>
    /// 読込先種別
    /// </summary>
    public enum Type
    {
        /// <summary>
        /// None is the initial state and is also set after a failed load or a purge.
        /// </summary>
        None,
        AssetBundle,
        Resource
    }

    /// <summary>情報</summary>
    Info root;
    /// <summary>ひとつ前のプロキシ</summary>
    AssetProxy prev;
    /// <summary>ひとつ後のプロキシ</summary>
    AssetProxy next;

    /// <summary>
    /// テクスチャアセット管理を得る
    /// </summary>
    public Info info
    {
        get
        {
            return root;
        }
    }

    /// <summary>
    /// 読み込み完了時の処理
    /// </summary>
    public Action<UnityEngine.Object, AssetProxy> dlgt { get; set;}

    /// <summary>
    /// 破棄処理
    /// </summary>
    void OnDestroy()
    {
        Remove();
    }

    /// <summary>
    /// テクスチャの更新
    /// </summary>
    /// <param name="obj">読み込んだオブジェクト</param>
    public void Complete(UnityEngine.Object obj)
    {
        // UpdateTextureみたいに、ロード完了時に同じキーを持っているものを一括更新
        if (obj != null)
        {
            if (dlgt != null)
            {
                // The callback receives this proxy, so one callback can serve several proxies.
                dlgt(obj, this);
            }
        }
        if (next != null)
        {
            // Recurses down the chain, so the depth equals the number of proxies after this one.
            // Null objects still propagate but call no delegates.
            next.Complete(obj);
        }
    }

    /// <summary>
    /// ルートを追加する
    /// </summary>
    /// <param name="root">アセット情報</param>
    public void Insert(Info root)
    {
        // Unlinks from any chain it was in before joining the new one.
        Remove();
        if (root.proxy != null)
        {
            next = root.proxy;
            if (next != null)
            {
                next.prev = this;
            }
        }
        // The new proxy becomes the head, ahead of any existing proxies.
        root.proxy = this;
        this.root = root;
    }

    /// <summary>
    /// ツリーから削除する
    /// </summary>
    void Remove()
    {
        // コンポーネント消える=リソースへの参照が切れるなのでアン
        if (prev != null)
            prev.next = next;
        else{
            // Only the head proxy moves the entry's head pointer, handing it to its successor.
            if (root != null)
            {
                root.proxy = next;
                root = null;
            }
        }

        if (next != null) next.prev = prev;
            prev = null;
        next = null;
    }
}
