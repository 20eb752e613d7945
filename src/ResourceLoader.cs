/*
 * Resolves project asset paths either to a Resources.Load path or to asset bundle loading. Paths
 * under Assets/Resources/ lose that prefix and their extension; all other paths go to
 * AssetBundleData or ABD, because NeedDownloadData is fixed to true. Instantiate builds on Load,
 * and CleanupMemory frees managed and unused assets.
 */
using UnityEngine;
using System.IO;
using System;

public class ResourceLoader
{
    public static bool NeedDownloadData
    {
        get
        {
            // Always true, so the non-download branches below never run.
            return true;
        }
    }
    
    private const string resourcePath_   = "Assets/Resources/";

    public static bool IsAssetBundle(string assetPath)
    {
        // Any path outside the Resources prefix counts as a bundle asset.
        if (!assetPath.StartsWith(resourcePath_) && NeedDownloadData)
        {
            return true;
        }

        return false;
    }

    public static UnityEngine.Object Load(string assetPath)
    {
        UnityEngine.Object obj = null;

        if (assetPath.StartsWith(resourcePath_))
        {
            string dir_path = Path.GetDirectoryName(assetPath);
            // "Assets/Resources/UI/icon.png" gives directory "Assets/Resources/UI", subDir "UI"
            // and load path "UI/icon"; for "Assets/Resources/icon.png" the directory has 16
            // characters, which is at most the prefix's 17, so the result is just "icon".
            var subDir = (string.IsNullOrEmpty (dir_path) || dir_path.Length <= resourcePath_.Length) ? string.Empty : dir_path.Substring(resourcePath_.Length);
            var fileName = Path.GetFileNameWithoutExtension(assetPath);
            var loadPath = subDir.Length > 0 ? subDir + "/" + fileName : fileName;

            obj = Resources.Load(loadPath, typeof(UnityEngine.Object));
        }
        else
        {
            if (!NeedDownloadData)
            {
                return obj;
            }

            obj = AssetBundleData.Load(assetPath);
        }

        return obj;
    }

    public static UnityEngine.Object Instantiate(string assetPath)
    {
        UnityEngine.Object obj = Load(assetPath);

        // When nothing loads, the method returns null instead of instantiating.
        if (obj == null)
        {
            return null;
        }

        return UnityEngine.Object.Instantiate(obj);
    }

    public static string GetRawFilePath(string assetPath)
    {
        string path = string.Empty;

        if (assetPath.StartsWith(resourcePath_))
        {
            string dir_path = Path.GetDirectoryName(assetPath);
            // Same mapping as Load, so the result here is a Resources path, not a file system
            // path.
            var subDir = (string.IsNullOrEmpty (dir_path) || dir_path.Length <= resourcePath_.Length) ? string.Empty : dir_path.Substring(resourcePath_.Length);
            var fileName = Path.GetFileNameWithoutExtension(assetPath);
            path = subDir.Length > 0 ? subDir + "/" + fileName : fileName;
        }
        else  if (!NeedDownloadData)
        {
            path = Application.dataPath +"/../" + assetPath;
        }
        else
        {
            path = ABD.GetFileLoadPath() + assetPath;
        }

        return path;
    }

    public static AsyncOperation CleanupMemory()
    {
        // Collecting twice around WaitForPendingFinalizers also frees objects released by
        // finalizers before unused assets are unloaded; callers can wait on the returned
        // operation.
        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();

        return Resources.UnloadUnusedAssets();
    }
}
