/*
 * Persists player settings and flags through SystemFunction's string and int storage, each under a
 * fixed key. Flags are stored as ints, where 1 means true. Some setters raise a static callback
 * after saving. The UUID getter fetches and saves a value from BundleInfo on first read, and
 * IsSecondDownloadFinished can write from its getter.
 */
using System;
using UnityEngine;

public class SaveContext
{
    #region キー

    //! UUID
    private static readonly string keyUUID = "__uuid__";

    //! ログインしているユーザーのアカウント名
    private static readonly string keyLoginAccount = "login_account";

    /// ログインしているワールド
    private static readonly string keyLoginWorld = "login_world";

    //! 言語
    private static readonly string keyLanguage = "use_language";

    //! BankDeviceID
    private static readonly string keyBankDeviceID = "__bank_platform_user_id__";

    //! チュートリアルステップ
    private static readonly string keyTutorialStep = "tutorial_step";

    //! 評価依頼用の前回確認アプリバージョン
    private static readonly string keyReviewPopup = "review_popup";

    //! 生年月日
    private static readonly string keyBirthDay = "birthday";

    //! 新規ダウンロード確認フラグ
    private static readonly string keyFirstDownLoadConfirm = "first_download_confirm";

    //! 2回目のダウンロード完了フラグ
    private static readonly string keySecondDownloadFinished = "second_download_finished";
    #endregion

    /// <summary>
    /// These callbacks fire only from their setters, after the value is saved; the UUID getter's
    /// first-read save does not raise onUUIDUpdated.
    /// </summary>
    static public Action<string> onUUIDUpdated;
    static public Action<string> onLoginAccountUpdated;
    static public Action<bool> onTutorialStepUpdated;

    public static string UUID
    {
        get
        {
            string uuid = SystemFunction.LoadString(keyUUID, string.Empty);

            // When nothing is saved, the plugin UUID is fetched and stored, so later reads return
            // the stored value rather than asking the plugin again.
            if (string.IsNullOrEmpty(uuid))
            {
                uuid = BundleInfo.GetUUID();
                SystemFunction.SaveString(keyUUID, uuid);
            }

            return uuid;
        }

        set
        {
            SystemFunction.SaveString(keyUUID, value);

            if (onUUIDUpdated != null)
            {
                onUUIDUpdated(value);
            }
        }
    }

    public static string loginAccount
    {
        get {
            return SystemFunction.LoadString(keyLoginAccount, string.Empty);
        }

        set {
            SystemFunction.SaveString(keyLoginAccount, value);

            if (onLoginAccountUpdated != null) {
                onLoginAccountUpdated(value);
            }
        }
    }

    /// ログインしているワールド
    public static int loginWorld
    {
        // Returns -1 when no world has been saved.
        get { return SystemFunction.LoadInt(keyLoginWorld, -1); }
        set { SystemFunction.SaveInt(keyLoginWorld, value); }
    }

    public static int language
    {
        get { 
            int  defaultValue = 0;
            // Japanese, English and every other language all leave the default at 0, so the result
            // is the saved value or 0.
            switch (Application.systemLanguage) {
                case SystemLanguage.Japanese:
                    defaultValue = 0;
                    break;
                case SystemLanguage.English:
                    defaultValue = 0;
                    break;
                default:
                    break;
            }
            return SystemFunction.LoadInt(keyLanguage, defaultValue); 
        }

        set { SystemFunction.SaveInt(keyLanguage, value); }
    }

    public static string BankDeviceID
    {
        get { return SystemFunction.LoadString(keyBankDeviceID, string.Empty); }
        set { SystemFunction.SaveString(keyBankDeviceID, value); }
    }

    //! チュートリアルをクリアしたか
    public static bool IsTutorialClear
    {
        // Only a stored 1 counts as cleared; 0 or any other value reads as false.
        get { return SystemFunction.LoadInt(keyTutorialStep, 0) == 1 ? true : false; }

        set {
            SystemFunction.SaveInt(keyTutorialStep, value ? 1 : 0);

            if (onTutorialStepUpdated != null) {
                onTutorialStepUpdated(value);
            }
        }
    }

    //! 評価依頼用の前回確認アプリバージョン取得
    public static string ReviewPopupVersion
    {
        get { return SystemFunction.LoadString(keyReviewPopup, string.Empty); }

        set
        {
            SystemFunction.SaveString(keyReviewPopup, value);
        }
    }

    //! 生年月日取得
    public static string StrBirthday
    {
        get { return SystemFunction.LoadString(keyBirthDay, string.Empty); }

        set
        {
            SystemFunction.SaveString(keyBirthDay, value);
        }

    }

    /// インストール後の確認、DL前の確認でネットワーク未接続の場合に2回メッセージを表示するための
    public static bool FirstDownLoadConfirm
    {
        get 
        {
            // Reads as false until true has been saved.
            int wFirstFlag = SystemFunction.LoadInt(keyFirstDownLoadConfirm, 0);
            return (wFirstFlag == 1);
        }

        set
        {
            SystemFunction.SaveInt(keyFirstDownLoadConfirm, value ? 1 : 0);
        }
    }

    /// 2回目のダウンロード完了フラグ
    public static bool IsSecondDownloadFinished
    {
        get
        {
            // Once the tutorial is cleared, the getter stores 1 if it is not set yet and returns
            // true, so the stored flag stays 1 even if the tutorial flag is later set back to
            // false.
            if (IsTutorialClear)
            {
                if (SystemFunction.LoadInt(keySecondDownloadFinished, 0) == 0)
                {
                    SystemFunction.SaveInt(keySecondDownloadFinished, 1);
                }

                return true;
            }
            else 
            {
                int wFlag = SystemFunction.LoadInt(keySecondDownloadFinished, 0);
                return (wFlag == 1);
            }
        }

        set
        {
            // Saving false writes 0, but the getter still returns true while the tutorial is
            // cleared.
            SystemFunction.SaveInt(keySecondDownloadFinished, value ? 1 : 0);
        }
    }
}
