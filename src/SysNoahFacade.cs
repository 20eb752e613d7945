/*
 * Wraps the Noah plugin singleton in an abstract MonoBehaviour singleton. Subclasses supply keys,
 * action ID, GUID and display settings, while this class issues requests, records each request's
 * result state and relays results to public callback fields. OnSingletonAwake finds the
 * SysNoahHandler, and Start resets statuses, subscribes to the handler's completion events,
 * resumes the plugin and connects. A successful connect triggers Commit, and a finished commit
 * re-sends the GUID if one was already accepted. Retryable connect failures reschedule Connect
 * through RetryConnect up to connectRetryMax attempts, and a resume resets statuses and the count
 * before reconnecting.
 */
using UnityEngine;
using System.Collections;
using NoahUnity;

/// <summary>
/// NOAHプラグイン・メインクラス
/// </summary>
public abstract class SysNoahFacade : SingletonBase<SysNoahFacade>
{
    /// <summary>
    /// デバッグフラグ
    /// </summary>
    private bool NOAH_DEBUG_FLAG = false;

    /// <summary>
    /// samplerの作るメソッドの引き数の型
    /// </summary>
    public delegate void OnHandlerCompleted(Noah.ResultState result);

    /// <summary>
    /// NOAHコールバック通信プラグイン
    /// </summary>
    private static SysNoahHandler noahHandler = null;
    /// <summary>
    /// デバッグ出力use
    /// </summary>
    private static bool noahDebug = false;
    /// <summary>
    /// Set when a retryable connect failure arrives after connectRetryMax attempts; static, so
    /// IsNoahUnavailable and NoahID can read it without an instance.
    /// </summary>
    private static bool noahUnavailable = false;
    /// <summary>
    /// Counts the Connect calls since start or the last resume, manual ones included; a resume
    /// starts it again. With the default max of 3, three attempts are allowed before a retryable
    /// failure marks Noah unavailable.
    /// </summary>
    private int connectCount = 0;
    /// <summary>
    /// Time.time of the latest Connect call; RetryConnect measures its wait from this, so any newer
    /// Connect pushes a pending retry back.
    /// </summary>
    private float lastConnectTime = 0;

    /// <summary> 接続完了コールバック </summary>
    public OnHandlerCompleted OnConnectCompleted;
    /// <summary> 課金完了コールバック </summary>
    public OnHandlerCompleted OnCommitCompleted;
    /// <summary> バナー表示完了コールバック </summary>
    public OnHandlerCompleted OnBannerViewCompleted;
    /// <summary> レビュー誘導ダイアログ表示判定完了コールバック </summary>
    public OnHandlerCompleted OnReviewCompleted;
    /// <summary> GUID設定完了コールバック </summary>
    public OnHandlerCompleted OnSetGUIDCompleted;
    /// <summary> オファーウォール表示判定完了コールバック </summary>
    public OnHandlerCompleted OnOfferCompleted;
    /// <summary> リアルリワード表示判定コールバック </summary>
    public OnHandlerCompleted OnRewardCompleted;
    /// <summary> Noah削除コールバック </summary>
    public OnHandlerCompleted OnDeleteCompleted;

    /// <summary>
    /// When true, OpenBanner returns without showing a banner.
    /// </summary>
    bool isWebView = false;

    /// <summary> Noah Connect retry max (default:3times) </summary>
    public int connectRetryMax = 3;
    /// <summary> Noah Connect retry interval seconds(default:10sec) </summary>
    public float connectRetryInterval = 10.0f;

    /// <summary>
    /// NOAH_CONSUMER_KEY
    /// </summary>
    public abstract string Consumer_key { get; }

    /// <summary>
    /// NOAH SECRET KEY
    /// </summary>
    public abstract string Secret_key { get; }

    /// <summary>
    /// NOAH ACTION ID
    /// </summary>
    public abstract string Action_id { get; }

    /// <summary>
    /// ユーザーID
    /// </summary>
    public abstract string GUID { get; }

    /// <summary>
    /// 表示画面向き
    /// </summary>
    public virtual Noah.Orientation orientation
    {
        get { return Noah.Orientation.Portrait; }
    }

	public virtual Noah.BannerEffect noahBannerEffect
	{
		get
		{
			return Noah.BannerEffect.TopCenter;
		}
	}

	public virtual Noah.RewardEffect noahRewardEffect
	{
		get
		{
			return Noah.RewardEffect.UpTop;
		}
	}

    /// <summary>
    /// 現在の画面向きを取得する
    /// </summary>
    private Noah.Orientation screenOrientation
    {
        get
        {
            // Reduces the configured orientation to Portrait or Landscape; under AutoRotation the
            // physical device orientation decides.
            switch (orientation)
            {
                case Noah.Orientation.Portrait:
                case Noah.Orientation.ReversePortrait:
                case Noah.Orientation.AutoRotationPortrait:
                    return Noah.Orientation.Portrait;

                case Noah.Orientation.Landscape:
                case Noah.Orientation.ReverseLandscape:
                case Noah.Orientation.AutoRotationLandscape:
                    return Noah.Orientation.Landscape;

                case Noah.Orientation.AutoRotation:
                    switch (Input.deviceOrientation)
                    {
                        case DeviceOrientation.Portrait:
                        case DeviceOrientation.PortraitUpsideDown:
                            return Noah.Orientation.Portrait;
                        case DeviceOrientation.LandscapeLeft:
                        case DeviceOrientation.LandscapeRight:
                            return Noah.Orientation.Landscape;
                    }
                    break;
            }
            // Reached for face-up, face-down or unknown device orientation and any unlisted
            // setting; isHDScreen treats it as false and BannerSize gives the 320x50 size for it.
            return Noah.Orientation.AutoRotation;
        }
    }

    /// <summary>
    /// 希望する縦横それぞれの画素数を満たしているかを判定する
    /// </summary>
    private bool isHDScreen
    {
        get
        {
            // Only the render width is used, compared against the x component of the plugin's
            // banner size in both orientations.
            int screenResolutionInPortrait = ScreenInfo.GetRenderScreenWidth();

            switch (screenOrientation)
            {
                case Noah.Orientation.Portrait:
                    // Example: with render width 720 and a reported banner width of 640 for
                    // ADVIEW_320x180, 720 >= 640 is true and BannerSize picks ADVIEW_320x180 over
                    // the g variant.
                    return (screenResolutionInPortrait >= Noah.Instance.GetBannerSize(Noah.BannerSize.ADVIEW_320x180).x);

                case Noah.Orientation.Landscape:
                    return (screenResolutionInPortrait >= Noah.Instance.GetBannerSize(Noah.BannerSize.ADVIEW_320x100).x);

            }
            return false;
        }
    }

    /// <summary>
    /// バナーサイズ
    /// </summary>
    private Noah.BannerSize BannerSize
    {
        get
        {
            // Each check re-evaluates screenOrientation, so under AutoRotation the result follows
            // the device at the moment of the call.
            if (screenOrientation == Noah.Orientation.Landscape)
            {
                if (isHDScreen)
                {
                    return Noah.BannerSize.ADVIEW_320x100;
                }
                return Noah.BannerSize.ADVIEW_g320x100;
            }
            else if (screenOrientation == Noah.Orientation.Portrait)
            {
                if (isHDScreen)
                {
                    return Noah.BannerSize.ADVIEW_320x180;
                }
                return Noah.BannerSize.ADVIEW_g320x180;
            }
            return Noah.BannerSize.ADVIEW_320x50;
        }
    }

    /// <summary>
    /// バナー表示位置(取得された値に対して，表示する座標を返す)
    /// </summary>
    private Vector2 BannerPosition
    {
        get
        {
            // Measured for the size BannerSize selects now, so the centering uses the banner that
            // OpenBanner requests.
            Vector2 bannerSize = Noah.Instance.GetBannerSize(BannerSize);
            int screenWidth = ScreenInfo.GetRenderScreenWidth();
            int screenHeight = ScreenInfo.GetRenderScreenHeight();

            switch (noahBannerEffect)
            {
                case Noah.BannerEffect.TopCenter:
                    // Example: screen width 1080 and banner width 640 give x = (1080 - 640) * 0.5
                    // = 220, with y = 0.
                    return new Vector2((screenWidth - bannerSize.x) * 0.5f, 0);      // トップ中央

                case Noah.BannerEffect.BottomCenter:
                    // y puts the banner's bottom edge on the screen's bottom edge; height 1920 and
                    // banner height 360 give y = 1560.
                    return new Vector2((screenWidth - bannerSize.x) * 0.5f, screenHeight - bannerSize.y);        // ボトム中央
            }
            // Any other effect places the banner at the origin.
            return Vector2.zero;
        }
    }

    /// <summary>
    /// ユーザーID取得
    /// </summary>
    public static string NoahID
    {
        get
        {
            // Once connecting has been given up, returns an empty string without calling the
            // plugin.
            return IsNoahUnavailable ? string.Empty : Noah.Instance.GetNoahID();
        }
    }

    /// <summary>
    /// 連続で接続に失敗し、利用できなくなったか
    /// </summary>
    public static bool IsNoahUnavailable
    {
        get { return noahUnavailable; }
    }

    /// <summary>
    /// サーバー接続 結果ステータス
    /// </summary>
    public Noah.ResultState ConnectResultState { get; private set; }

    /// <summary>
    /// 課金 結果ステータス
    /// </summary>
    public Noah.ResultState CommitResultState { get; private set; }

    /// <summary>
    /// バナー表示 結果ステータス
    /// </summary>
    public Noah.ResultState BannerResultState { get; private set; }

    /// <summary>
    /// 評価促進ダイアログ 結果ステータス
    /// </summary>
    public Noah.ResultState ReviewResultState { get; private set; }

    /// <summary>
    /// GUID設定 結果ステータス
    /// </summary>
    public Noah.ResultState SetGUIDResultState { get; private set; }

    /// <summary>
    /// オファーウォール表示判定 結果ステータス
    /// </summary>
    public Noah.ResultState OfferResultState { get; private set; }

    /// <summary>
    /// リアルリワード表示判定 結果ステータス
    /// </summary>
    public Noah.ResultState RewardViewResultState { get; private set; }

    /// <summary>
    /// Noah Delete 結果ステータス
    /// </summary>
    public Noah.ResultState DeleteReustState { get; private set; }

    #region 状態取得
    /// <summary>
    /// プラグインの初期化に成功し、プラグインの機能を使用できるか
    /// </summary>
    public static bool Enabled
    {
        get
        {
            // Always true; no plugin state is checked.
            return true;
        }
    }

    /// <summary>
    /// サーバーに接続済みか
    /// </summary>
    public bool Connected
    {
        get
        {
            // Only Success counts; Unfinished, set at start and on resume, and every failure state
            // read as not connected.
            return ConnectResultState == Noah.ResultState.Success;
        }
    }

    /// <summary>
    /// バナー広告が表示中か
    /// </summary>
    public bool IsBannerDisplayed
    {
        get
        {
            // BannerAlreadyExist counts too, so CloseBanner still closes a banner the plugin
            // reported as already shown.
            return (BannerResultState == Noah.ResultState.Success)
                    || (BannerResultState == Noah.ResultState.BannerAlreadyExist);
        }
    }

    /// <summary>
    /// GUIDが設定済みか
    /// </summary>
    public bool HasSetGUID
    {
        get
        {
            // Needs both a non-empty GUID and a successful SetGUID result; the result is reset to
            // Unfinished on resume, so this is false until SetGUID succeeds again.
            return (string.IsNullOrEmpty(GUID) == false)
                    && (SetGUIDResultState == Noah.ResultState.Success);
        }
    }

    /// <summary>
    /// オファーウォールを利用できる状態か
    /// </summary>
    public bool IsOfferEnable
    {
        get
        {
            // Offer does nothing unless all three conditions hold.
            return (Connected
                    && HasSetGUID
                    && Noah.Instance.GetOfferFlag());
        }
    }

    /// <summary>
    /// Reads the static noahDebug, so it reflects the latest SetDebugMode call.
    /// </summary>
    public bool IsDebugMode { get { return noahDebug; } }


    #endregion

    protected override void OnSingletonAwake()
    {
        // Prefers a handler on this object, else looks up the object named Noah; GameObject.Find
        // returns null when no such object is active, and the GetComponent call then throws.
        noahHandler = gameObject.GetComponent<SysNoahHandler>();
        if (noahHandler == null)
        {
            noahHandler = GameObject.Find("Noah").GetComponent<SysNoahHandler>();
        }
        noahDebug = NOAH_DEBUG_FLAG;
    }

    protected virtual void Start()
    {
        // Statuses are reset and the handler events subscribed before Connect, so the first
        // connect result starts from Unfinished and has a listener.
        InitResultStatus();
        InitDelegateOnComplete();
        Noah.Instance.Resume();

        // Applies the flag from awake, or from an earlier SetDebugMode, to the plugin before
        // connecting.
        Noah.Instance.SetDebugMode(noahDebug);

        Connect();
    }


    //ゲームが開始 or 中断
    public void OnApplicationPause(bool flag)
    {
        //flag = true...ゲームが中断する場合に呼ばれます。
        //flag = false...ゲームを開始する場合に呼ばれます。
        if (flag)
        {
            // The banner is closed before suspending; BannerResultState is reset on resume, so
            // IsBannerDisplayed reads false again afterwards.
            Noah.Instance.CloseBanner();
            Noah.Instance.Suspend();
        }
        else
        {
            // Resume order: clear stale statuses, resume the plugin, restart the attempt count,
            // then connect.
            InitResultStatus();
            Noah.Instance.Resume();
            connectCount = 0;
            Instance.Connect();
        }
    }

    /// <summary>
    ///  OnDestoryでの実行処理
    /// </summary>
    protected override void OnSingletonDestroy()
    {
        // Stops any pending RetryConnect first, so no retry calls Connect after the plugin is
        // suspended and closed.
        StopAllCoroutines();
        Noah.Instance.Suspend();
        Noah.Instance.Close();
        base.OnSingletonDestroy();
    }

    #region 通信系メソッド
    /// <summary>
    /// サーバーへの接続
    /// </summary>
    public void Connect()
    {
        // A manual or resume Connect lifts the unavailable flag. connectCount keeps counting from
        // earlier attempts; only a resume sets it back to 0 first.
        noahUnavailable = false;
        connectCount++;
        // The connect callback drives the connect handler set up in InitDelegateOnComplete; the
        // commit callback goes along with it.
        Noah.Instance.Connect(Consumer_key, Secret_key, Action_id,
                              new NoahPlugin.ConnectCallback(SysNoahHandler.Instance.Callback_Connect),
                              new NoahPlugin.CommitCallback(SysNoahHandler.Instance.Callback_Commit));
        // Set after the request is issued; RetryConnect waits connectRetryInterval from this time.
        lastConnectTime = Time.time;
    }

    /// <summary>
    /// 課金 (アクションID指定なし)
    /// </summary>
    public void Commit()
    {
        // Unlike the overload below, sends without checking Connected; the connect handler calls
        // it only after Success.
        Noah.Instance.Commit(Action_id, new NoahPlugin.CommitCallback(SysNoahHandler.Instance.Callback_Commit));
    }

    /// <summary>
    /// 課金 (アクションIDを指定)
    /// </summary>
    /// <param name="action_id">アクションID</param>
    public void Commit(string action_id)
    {
        // While not connected nothing is sent and no status changes.
        if (Connected)
        {
            Noah.Instance.Commit(action_id, new NoahPlugin.CommitCallback(SysNoahHandler.Instance.Callback_Commit));
        }
    }

    /// <summary>
    /// バナーを表示
    /// </summary>
    public void OpenBanner()
    {
        if (isWebView)
        {
            return;
        }

        if (Connected)
        {
            Noah.Instance.SetBannerEffect(noahBannerEffect);
            // BannerPosition is evaluated twice, once per coordinate, and its floats are truncated
            // to int.
            Noah.Instance.ShowBannerView(BannerSize, (int)BannerPosition.x, (int)BannerPosition.y,
            new NoahPlugin.ShowBannerViewCallback(SysNoahHandler.Instance.Callback_BannerView));
        }
    }

    /// <summary>
    /// バナーを閉じる
    /// </summary>
    public void CloseBanner()
    {
        // Asks the plugin to close only when the last banner result was Success or
        // BannerAlreadyExist.
        if (IsBannerDisplayed)
        {
            Noah.Instance.CloseBanner();
        }
    }

    /// <summary>
    /// オファーウォール
    /// </summary>
    public void Offer()
    {
        if (IsOfferEnable)
        {
            // Passes the configured orientation, not the reduced screenOrientation.
            Noah.Instance.Offer(GUID, orientation,
            new NoahPlugin.OfferCallback(SysNoahHandler.Instance.Callback_Offer));
        }
    }

    /// <summary>
    /// RealReward
    /// </summary>
    public void ShowRewardView()
    {
        if (Connected)
        {
            Noah.Instance.SetRewardEffect(noahRewardEffect);
            // The reward view is requested at position 0, 0 after the reward effect is applied.
            Noah.Instance.GetRewardView(0, 0,
                                        new NoahPlugin.GetRewardViewCallback(SysNoahHandler.Instance.Callback_RewardView));
        }
    }
    #endregion

    #region データベース系メソッド
    /// <summary>
    /// GUIDの設定
    /// </summary>
    public void SetGUID()
    {
        if (Connected)
        {
            // An empty GUID is still sent here, but HasSetGUID stays false for it.
            Noah.Instance.SetGUID(GUID, new NoahPlugin.GUIDCallback(SysNoahHandler.Instance.Callback_GUID));
        }
    }
    #endregion

    #region お手軽プロモーション系メソッド
    /// <summary>
    /// レビュー誘導ダイアログ
    /// </summary>
    public void LeadReview()
    {
        if (Connected)
        {
            // The result arrives through the handler's review event, which also fires the public
            // OnReviewCompleted.
            Noah.Instance.Review(new NoahPlugin.ReviewCallback(SysNoahHandler.Instance.Callback_Review));
        }
    }
    #endregion

    #region その他メソッド
    /// <summary>
    /// デバック用メソッド
    /// </summary>
    /// <param name="isDebug">デバック真理値</param>
    public void SetDebugMode(bool isDebug)
    {
        // Stored statically first, so IsDebugMode and the Start call use the same value.
        noahDebug = isDebug;
        Noah.Instance.SetDebugMode(isDebug);
    }


    public void ShowAdIDDialog()
    {
        Noah.Instance.AdAlert();
    }

    #endregion

    #region 初期化(プラグイン提供システム部で必要のため、private宣言で)


    /// <summary>
    /// 通信ステータス初期化
    /// </summary>
    private void InitResultStatus()
    {
        // 未通信状態で初期化
        ConnectResultState = Noah.ResultState.Unfinished;
        // Resetting to Unfinished makes Connected, IsBannerDisplayed, HasSetGUID and IsOfferEnable
        // false until new results arrive.
        CommitResultState = Noah.ResultState.Unfinished;
        BannerResultState = Noah.ResultState.Unfinished;
        ReviewResultState = Noah.ResultState.Unfinished;
        SetGUIDResultState = Noah.ResultState.Unfinished;
        OfferResultState = Noah.ResultState.Unfinished;
        RewardViewResultState = Noah.ResultState.Unfinished;
        DeleteReustState = Noah.ResultState.Unfinished;
    }

    /// <summary>
    /// 通信完了をチェックするデリゲート変数制御
    /// </summary>
    private void InitDelegateOnComplete()
    {
        /// <summary> 
        /// 接続完了チェック
        /// </summary>
        noahHandler.OnConnectCompleted += delegate(Noah.ResultState resultState, string msg)
        {
            // Each handler stores the result first and fires the public callback last, so a
            // subscriber already sees the new status property.
            ConnectResultState = resultState;
            if (ConnectResultState == Noah.ResultState.Success)
            {
                // A successful connect triggers a commit of the subclass Action_id.
                Commit();
            }
            else if (ConnectResultState == Noah.ResultState.Unfinished
                || ConnectResultState == Noah.ResultState.HoursError)
            {
                // Worked case with connectRetryMax 3: Start connects (count 1), an Unfinished
                // result schedules a retry, that connect makes count 2, another failure schedules
                // a third, and a failure at count 3 sets noahUnavailable without retrying. Other
                // failure states neither retry nor mark unavailable.
                if (connectCount >= connectRetryMax)
                {
                    noahUnavailable = true;
                }
                else
                {
                    // Runs as a coroutine on this object, so StopAllCoroutines in
                    // OnSingletonDestroy cancels it.
                    StartCoroutine(RetryConnect(connectRetryInterval));
                }
            }
            // 外部から呼べるようにする
            if (OnConnectCompleted != null) { OnConnectCompleted(resultState); }
        };


        /// <summary>
        /// 課金送信完了チェック
        /// </summary>
        noahHandler.OnCommitCompleted += delegate(Noah.ResultState resultState, string msg)
        {
            CommitResultState = resultState;
            // On the first commit after start or resume, SetGUIDResultState is still Unfinished,
            // so the GUID is re-sent only when an earlier SetGUID has already succeeded.
            if (HasSetGUID)
            {
                SetGUID();
            }
            // 外部から呼べるようにする
            if (OnCommitCompleted != null) { OnCommitCompleted(resultState); }
        };

        /// <summary>
        /// バナー広告表示完了チェック
        /// </summary>
        noahHandler.OnBannerViewCompleted += delegate(Noah.ResultState resultState, string msg)
        {
            BannerResultState = resultState;
            // 外部から呼べるようにする
            if (OnBannerViewCompleted != null) { OnBannerViewCompleted(resultState); }
        };

        /// <summary>
        /// 評価促進ダイアログ完了チェック
        /// </summary>
        noahHandler.OnReviewCompleted += delegate(Noah.ResultState resultState, string msg)
        {
            ReviewResultState = resultState;
            // 外部から呼べるようにする
            if (OnReviewCompleted != null) { OnReviewCompleted(resultState); }
        };

        /// <summary>
        /// GUID入力完了チェック
        /// </summary>
        noahHandler.OnSetGUIDCompleted += delegate(Noah.ResultState resultState, string msg)
        {
            SetGUIDResultState = resultState;
            // 外部から呼べるようにする
            if (OnSetGUIDCompleted != null) { OnSetGUIDCompleted(resultState); }
        };

        /// <summary>
        /// オファーウォール表示判定完了チェック
        /// </summary>
        noahHandler.OnOfferCompleted += delegate(Noah.ResultState resultState, string msg)
        {
            OfferResultState = resultState;
            // 外部から呼べるようにする
            if (OnOfferCompleted != null) { OnOfferCompleted(resultState); }
        };

        /// <summary>
        /// リアルリワード表示判定完了チェック
        /// </summary>
        noahHandler.OnRewardCompleted += delegate(Noah.ResultState resultState, string msg)
        {
            RewardViewResultState = resultState;
            // 外部から呼べるようにする
            if (OnRewardCompleted != null) { OnRewardCompleted(resultState); }
        };

        /// <summary>
        /// delete完了チェック
        /// </summary>
        noahHandler.OnDeleteCompleted += delegate(Noah.ResultState resultState, string msg)
        {
            DeleteReustState = resultState;
            // 外部から呼べるようにする
            if (OnDeleteCompleted != null) { OnDeleteCompleted(resultState); }
        };
    }
    #endregion

    #region private枠
    /// <summary>
    /// 指定秒数後に再接続
    /// </summary>
    /// <param name="interval"></param>
    private IEnumerator RetryConnect(float interval)
    {
        // Polls once per frame and re-reads lastConnectTime, so the wait ends interval seconds
        // after the newest Connect; with the default 10 seconds and a connect at time 5, Connect
        // runs on the first frame at or after time 15.
        while (Time.time < lastConnectTime + interval)
        {
            yield return null;
        }
        // This Connect increments connectCount, which the next failure compares with
        // connectRetryMax.
        Connect();
    }
    #endregion
}
