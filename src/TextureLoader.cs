// ======================================================================== //
/*!
 *  texture loader
 */
// ======================================================================== //
using UnityEngine;
using System;


// ======================================================================== //
/*!
 *  texture loader
 */
// ======================================================================== //
public class TextureLoader
{
    // ======================================================================== //
    /*!
     *  骨抜き関数
     */
    // ======================================================================== //
    public TextureLoader()
    {
    }

    /*!
     *  basename末尾の#は枚数指定
     */
    public static void SetBasename(UITexture tex, TextureUtil.Path path, string basename, System.Action dlgt = null, bool fix_position = false)
    {
        // Resolves basename to a file name through TextureUtil.GetFilename with an empty extension
        // postfix, then hands off to the Set overload that takes the path enum.
        Set(tex, path, TextureUtil.GetFilename(path, basename, string.Empty), dlgt, fix_position);
    }

    /*!
     *  intをベースにした生成関数
     */
    public static void SetID(UITexture tex, TextureUtil.Path path, int id, System.Action dlgt = null, bool fix_position = false)
    {
        // Same route as SetBasename, but the file name is built from a numeric id.
        Set(tex, path, TextureUtil.GetFilename(path, id, string.Empty), dlgt, fix_position);
    }

    /*!
     *  intをベースにした生成関数 ハードコードの「.png」を外すようにした
     */
    public static void SetIDExtPostfix(UITexture tex, TextureUtil.Path path, int id, string extPostfix, System.Action dlgt = null, bool fix_position = false)
    {
        // Same as SetID, except the caller's extPostfix goes to TextureUtil.GetFilename instead of
        // an empty string.
        Set(tex, path, TextureUtil.GetFilename(path, id, extPostfix), dlgt, fix_position);
    }

    /*!
     *  他の元に集約
     */
    public static void Set(UITexture tex, TextureUtil.Path path, string filename, System.Action dlgt = null, bool fix_position = false)
    {
        // Turns the path enum into its string prefix with TextureUtil.GetPath, so every entry
        // point ends in the string overload below.
        Set(tex, TextureUtil.GetPath(path), filename, dlgt, fix_position);
    }

    /*!
     *  他の元に集約
     */
    public static void Set(UITexture tex, string path, string filename, System.Action dlgt, bool fix_position = false)
    {
        // Clears the shown texture first, so the previous image is not displayed while the load is
        // pending and the callback has not yet assigned the new one.
        tex.mainTexture = null;

        // Reuses an AssetProxy already on the object and adds one only when absent. Because dlgt
        // is assigned, not added to, a second call on the same UITexture replaces the earlier
        // callback.
        AssetProxy proxy = tex.gameObject.GetComponent<AssetProxy>();
        if (proxy == null)
        {
            proxy = tex.gameObject.AddComponent<AssetProxy>();
        }

        proxy.dlgt = (UnityEngine.Object _object, AssetProxy _proxy) =>
        {
            if (fix_position)
            {
                // The as cast gives null when the loaded object is not a Texture2D, leaving the
                // widget with no texture.
                tex.mainTexture = (_object as Texture2D);
            }
            else
            {
                // Without fix_position, the widget is disabled around the assignment and then
                // enabled again, so it goes through its enable handling with the new texture
                // already set.
                tex.enabled = false;
                tex.mainTexture = (_object as Texture2D);
                tex.enabled = true;
            }

            // The caller's callback runs only after the texture has been assigned.
            if (dlgt != null) dlgt();
        };

        // Path and file name are joined with no separator added, so path must already end with
        // one. The texture arrives later through proxy.dlgt.
        AssetManager.Load(path + filename, proxy);
    }
}
