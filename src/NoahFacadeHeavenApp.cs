/*
 * Supplies the app-specific settings for the Noah facade and adds review-dialog flows on top of
 * it. The key and action ID getters return the Android or iOS values for the platform recorded in
 * Start, which runs before base.Start connects; GUID comes from the saved login account. The
 * review methods set a completion delegate in OnReviewEnd, open AppReviewDialog, and rely on
 * OnAppReviewComplete being called with the pressed button. Comparing the saved ReviewPopupVersion
 * with the build version keeps the version-based dialog to at most one showing per build.
 */
using UnityEngine;
using NoahUnity;
using System;

/// <summary>
/// プラグイン管理クラス
/// </summary>
public class NoahFacadeHeavenApp : SysNoahFacade
{
    // NOAH_IOS認証コード
    private readonly string NOAH_IOS_CONSUMER_KEY = "YOUR_IOS_CONSUMER_KEY";
    private readonly string NOAH_IOS_SECRET_KEY   = "YOUR_IOS_SECRET_KEY";
    private readonly string NOAH_IOS_ACTION_ID    = "YOUR_IOS_ACTION_ID";
    // NOAH_AND認証コード
	private readonly string NOAH_ANDROID_CONSUMER_KEY = "YOUR_ANDROID_CONSUMER_KEY";
	private readonly string NOAH_ANDROID_SECRET_KEY   = "YOUR_ANDROID_SECRET_KEY";
	private readonly string NOAH_ANDROID_ACTION_ID    = "YOUR_ANDROID_ACTION_ID";
    // 現在のプラットフォーム
    private RuntimePlatform m_platform;

    // 遅延レビュー用
    private int reviewTargetQuest = 0;  // クエスト完了をフック
    /// <summary>
    /// Set by the two dialog methods and invoked by OnAppReviewComplete; each new dialog replaces
    /// the previous delegate.
    /// </summary>
    private VoidHandle OnReviewEnd;

    private int dayweek = 1;

    private delegate void VoidHandle(string btn_index);

    #region プロパティ値
    /// <summary>
    /// NOAH_CONSUMER_KEY
    /// </summary>
	public override string Consumer_key
	{
        get
        {
            // Platforms other than Android and iPhone, the editor included, get an empty string.
            switch (m_platform)
            {
                case RuntimePlatform.Android:
                    return NOAH_ANDROID_CONSUMER_KEY;
                case RuntimePlatform.IPhonePlayer:
                    return NOAH_IOS_CONSUMER_KEY;
                default:
                    return string.Empty;
            }
        }
	}

    /// <summary>
    /// NOAH SECRET KEY
    /// </summary>
    public override string Secret_key
	{
        get
        {
            // Same platform rule as Consumer_key.
            switch (m_platform)
            {
                case RuntimePlatform.Android:
                    return NOAH_ANDROID_SECRET_KEY;
                case RuntimePlatform.IPhonePlayer:
                    return NOAH_IOS_SECRET_KEY;
                default:
                    return string.Empty;
            }
        }
	}

    /// <summary>
    /// NOAH ACTION ID
    /// </summary>
    public override string Action_id
	{
        get
        {
            // Same platform rule as Consumer_key.
            switch (m_platform)
            {
                case RuntimePlatform.Android:
                    return NOAH_ANDROID_ACTION_ID;
                case RuntimePlatform.IPhonePlayer:
                    return NOAH_IOS_ACTION_ID;
                default:
                    return string.Empty;
            }
        }
	}

    /// <summary>
    /// ユーザーID
    /// </summary>
    public override string GUID
    {
        // Read on every access, so a changed login account is picked up by the next SetGUID or
        // Offer call.
        get { return SaveContext.loginAccount; }
    }

    /// <summary>
    /// 表示画面向き
    /// </summary>
    public override Noah.Orientation orientation
    {
        get { return Noah.Orientation.Portrait; }
    }

	public override Noah.BannerEffect noahBannerEffect
	{
		get
		{
			return Noah.BannerEffect.TopCenter;
		}
	}

	public override Noah.RewardEffect noahRewardEffect
	{
		get
		{
			return Noah.RewardEffect.UpTop;
		}
	}

    #endregion

    /// <summary>
    /// クエストクリアしたタイミングでレビューを表示
    /// </summary>
    public void ShowReview_AtClearQuest(System.Action okDlgt)
    {
        // コールバックを登録
        OnReviewCompleted = delegate(Noah.ResultState result)
        {
            // OK
            if (result == Noah.ResultState.ReviewOK)
            {
                // Clearing the base class's OnReviewCompleted field removes this delegate, so a
                // later ReviewOK does not record the mission or call okDlgt again; results other
                // than ReviewOK leave it registered.
                OnReviewCompleted = null; // 処理を一度だけ行うため

                // ミッション 『レビューに回答』
                MissionDataManager.Inst.VariousMission(102, null);

                if (okDlgt != null) 
                    okDlgt();
            }
        };

        // 丸3日起動してない人のチケット配布で使うので、すぐ表示するようにする
        SaveContext.ReviewPopupVersion = BundleVersion.GetBuildVersion();

        // 表示
        NewReviewDialogMission(okDlgt);
    }

    /// <summary>
    /// ゲームバージョンが上がって初回起動時にレビュー表示
    /// </summary>
    /// <param name="isShowReviewDialog">レビュー表示判定</param>
    public void ShowReview_OnceCurrentVersion(bool isShowReviewDialog)
    {
        // Worked case: saved version A and build version B differ, so B is stored before anything
        // is shown, and a later call on build B does nothing. The version is stored even when
        // isShowReviewDialog is false, so that build never shows this dialog.
        if (SaveContext.ReviewPopupVersion != BundleVersion.GetBuildVersion())
        {
            SaveContext.ReviewPopupVersion = BundleVersion.GetBuildVersion();
            if (isShowReviewDialog)
            {
                NewReviewDialog(null);
            }
            else
            {
				UnityEngine.Debug.Log("review flg is none");
			}
        }
    }

    /// <summary>
    /// シーン終了後のコールバック
    /// </summary>
    /// <param name="button_status">画面のボタン名</param>
    public void OnAppReviewComplete(string button_status)
    {
        // Does nothing if no dialog method has set OnReviewEnd yet.
        if (OnReviewEnd != null)
        {
            OnReviewEnd(button_status);
        }
    }

    #region private枠

    /// <summary>
    /// ミッション『レビューに回答』用のダイアログ表示関数
    /// </summary>
    /// <param name="okDlgt">OKボタン押下時の処理</param>
    private void NewReviewDialogMission(System.Action okDlgt)
    {
        // Runs okDlgt for whichever button was pressed; btn_index is not examined.
        OnReviewEnd = delegate(string btn_index)
        {
            Debug.Log("review end");
            if (okDlgt != null) okDlgt();
        };

        // The dialog opens inside the mission callback, so it appears only when VariousMission
        // invokes that callback.
        MissionDataManager.Inst.VariousMission(102, () =>
        {
            // The object name Noah and the method name passed here match OnAppReviewComplete,
            // which relays the pressed button to OnReviewEnd.
            AppReviewDialog.Init("Noah", "OnAppReviewComplete");
            AppReviewDialog.Open(Localization.Get("MISSION_REVIEW_DIALOG_TITLE"),
                    Localization.Get("MISSION_REVIEW_DIALOG_MESSAGE"),
                    Localization.Get("MISSION_REVIEW_DIALOG_OK"),
                    Localization.Get("MISSION_REVIEW_DIALOG_CANCEL"),
                    Localization.Get("MISSION_REVIEW_DIALOG_ANDROID_URL"));
        });
    }

    /// <summary>
    /// レビュー誘導ダイアログ画面の表示
    /// </summary>
    /// <param name="okDlgt">OKボタン押下時の処理</param>
    private void NewReviewDialog(System.Action okDlgt)
    {
        // Same flow as NewReviewDialogMission but opens at once with the general review texts;
        // ShowReview_OnceCurrentVersion passes null, so OnReviewEnd then only logs.
        OnReviewEnd = delegate(string btn_index)
        {
            Debug.Log("review end");
            if (okDlgt != null) okDlgt();
        };

        AppReviewDialog.Init("Noah", "OnAppReviewComplete");
        AppReviewDialog.Open(Localization.Get("REVIEW_DIALOG_TITLE"),
                Localization.Get("REVIEW_DIALOG_MESSAGE"),
                Localization.Get("REVIEW_DIALOG_OK"),
                Localization.Get("REVIEW_DIALOG_CANCEL"),
                Localization.Get("REVIEW_DIALOG_ANDROID_URL"));
    }

    #endregion

    #region MonoBehaviour override
    protected override void Start()
    {
        // Must precede base.Start, whose Connect reads Consumer_key, Secret_key and Action_id
        // through m_platform.
        m_platform = Application.platform;

        base.Start();
    }
    #endregion
}
