/*
 * Exposes device identifiers from Android Java plugins and build metadata from BuildTime. The two
 * UUID calls share one plugin object that is created lazily, and every identifier returned is
 * upper-cased.
 */
using System;

using UnityEngine;

public class BundleInfo
{
    //! 日付出力フォーマット
    public enum DateStyle
    {
        FULL,   //!< フル("%F%T%Z")
        LONG,   //!< 年月日+時刻("%Y年%m月%d日 %H:%M:%S")
        MEDIUM, //!< 年月日("%Y年%m月%d日")
        SHORT   //!< 年/月/日("%Y/%m/%d")
    }

    /// Androidプラグイン
    private static AndroidJavaObject AndroidPlugin
    {
        get
        {
            // The plugin is built on first use and cached in the static field, so later calls
            // reuse the same Java object.
            if (sm_AndroidPlugin == null)
            {
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaClass pluginClass = new AndroidJavaClass("com.dorbetor.lanvania.heaven.UUIDGen");
                // The current Unity activity is passed to the plugin class's static instance
                // factory.
                sm_AndroidPlugin = pluginClass.CallStatic<AndroidJavaObject>("instance", (object)currentActivity);
            }

            return sm_AndroidPlugin;
        }
    }
    /// Androidプラグイン(インスタンス)
    private static AndroidJavaObject sm_AndroidPlugin = null;

    //! UUID取得
    public static string GetUUID()
    {
        string sUUID = AndroidPlugin.Call<string>("getUUID");
        return sUUID.ToUpper();
    }

    //! 別の方法でUUIDを取得
    public static string GetAnotherUUID()
    {
        string sUUID = AndroidPlugin.Call<string>("getRandomUUID");
        return sUUID.ToUpper();
    }

    //! UUID削除
    public static void DeleteUUID()
    {
    }

    ///! そこで共通の固有番号として使用できる端末IDを返すようにしました。名前は「xxxDeviceID」という統一された名前のメソッド します。
    /// Androidは値としてANDROID_IDを返します。
    public static string GetBankDeviceID()
    {
        // Unlike the UUID calls, this looks up its Java class and Instance object on every call,
        // with no caching.
        AndroidJavaClass classUtil = new AndroidJavaClass("com.dorbetor.lanvania.dev.plugin.application.BundleVersion");
        AndroidJavaObject objectUtil = classUtil.CallStatic<AndroidJavaObject>("Instance");
        return objectUtil.Call<string>("getAndroidID").ToUpper();
    }

    /// ビルドのリビジョン
    public static string GetBuildRevision()
    {
        // Both build getters return BuildTime constants, so the values are fixed for a given
        // build.
        return BuildTime.BUILD_REVISION;
    }

    /// ビルドのブランチ
    public static string GetBuildBranch()
    {
        return BuildTime.BUILD_BRANCH;
    }
}
