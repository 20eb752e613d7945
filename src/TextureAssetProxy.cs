/*
 * A component on a UITexture widget that links into the proxy chain of a TextureAssetBank cache
 * entry, whose proxy field points at the head. Insert pushes a proxy at the head, and
 * UpdateTexture walks from a proxy to the tail, assigning the texture to each Target. OnDestroy
 * unlinks the proxy, so its entry can be purged once no proxy remains.
 */
using UnityEngine;

/// <summary>
/// テクスチャプロキシ
/// </summary>
public class TextureAssetProxy : MonoBehaviour
{
    /// <summary>
    /// キャッシュ
    /// </summary>
    public class AssetInfo
    {
        /// <summary>テクスチャ</summary>
        public Texture texture;
        /// <summary>プロキシ</summary>
        public TextureAssetProxy proxy;
        /// <summary>読込先種別</summary>
        public ResType resType;
    }

    /// <summary>
    /// 読込先種別
    /// </summary>
    public enum ResType
    {
        /// <summary>
        /// NONE means no texture is held, and a later LoadTexture will start a new load.
        /// </summary>
        NONE,
        ASSETBUNDLE,
        RESOURCES
    }

    /// <summary>アセット情報</summary>
    AssetInfo root;
    /// <summary>ひとつ前のプロキシ</summary>
    TextureAssetProxy prev;
    /// <summary>ひとつ後のプロキシ</summary>
    TextureAssetProxy next;

    /// <summary>
    /// テクスチャアセット管理を得る
    /// </summary>
    public AssetInfo Info
    {
        get
        {
            return root;
        }
    }

    /// <summary>
    /// 対象のアサインを得る|設定する
    /// </summary>
    public UITexture Target { get; set; }

    /// <summary>ダミータグを得る|設定する</summary>
    public GameObject Dummy { get; set; }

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
    /// <param name="texture">テクスチャ</param>
    public void UpdateTexture(Texture texture)
    {
        if ((Target != null) && (texture != null))
        {
            Target.mainTexture = texture;
            // Dummy is hidden only when a texture was actually assigned to a Target.
            if (Dummy != null)
            {
                Dummy.SetActive(false);
            }
        }
        if (next != null)
        {
            // Null textures are still passed along the chain; each proxy then skips the assignment
            // for itself.
            next.UpdateTexture(texture);
        }
    }

    /// <summary>
    /// ルートを追加する
    /// </summary>
    /// <param name="root">アセット情報</param>
    public void Insert(AssetInfo root)
    {
        Remove();
        if (root.proxy != null)
        {
            next = root.proxy;
            if (next != null)
            {
                next.prev = this;
            }
        }
        root.proxy = this;
        this.root = root;
    }

    /// <summary>
    /// ツリーから削除する
    /// </summary>
    void Remove()
    {
        if (prev != null)
        {
            prev.next = next;
        }
        else
        {
            // Only the head proxy updates the entry, handing the head to its successor. A non-head
            // proxy just bridges its neighbours.
            if (root != null)
            {
                root.proxy = next;
                root = null;
            }
        }
        if (next != null)
        {
            next.prev = prev;
        }
        // Cleared so that a later Insert or Remove sees this proxy as unlinked.
        prev = null;
        next = null;
    }
}
