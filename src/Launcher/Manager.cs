/*
 * Drives the launcher panel as one shared instance: it loads its prefab, fetches main-menu info
 * from the server, and shows a pop-up menu whose buttons either change scene or toggle one of
 * three sub-menus. Setup creates the instance and wires the buttons. When Connect.enable_cache is
 * off, the info is fetched at once and the panel stays hidden until it arrives; when it is on, the
 * info is fetched again on each press of the open button. Opening waits on a server-time request
 * behind a guard mask, then fills badges, banner and pilot image from the stored response and
 * DataModel. Countdown widgets re-arm themselves on expiry, and most scene-changing buttons first
 * ask the replaceable CheckMoveScene delegate.
 */
#define RECORD_ACTION_LOG

using UnityEngine;
using System;
using System.Collections.Generic;

namespace Launcher
{
    /// <summary>
    /// Every public entry point is static and acts on m_instance, so there is at most one launcher
    /// at a time; Setup creates it and Clear forgets it.
    /// </summary>
    public class Manager : MonoBehaviour
    {
        //==============================================================================
        // define
        //==============================================================================
        const string path = "Assets/Design/MenuUI/MenuFlow/Launcher/Prefab/panel_launcher.prefab";
        /// <summary>
        /// UI group the panel is instantiated under; Clear passes the same name to
        /// UIManager.ClearGroup so that the group's panels are released together.
        /// </summary>
        const string group = "Launcher";
        /// <summary>
        /// Layer name applied to the whole panel hierarchy right after instantiation.
        /// </summary>
        const string layer = "ui_object";
        /// <summary>
        /// Guard-mask depth while the menu is open and idle; DispGuardMask uses it when no depth is
        /// given.
        /// </summary>
        const int GUARD_DEPTH_DEFAULT = 0;
        /// <summary>
        /// Higher guard-mask depth used only while the server-time request runs, so that the mask
        /// sits above the menu and blocks every touch until the reply comes.
        /// </summary>
        const int GUARD_DEPTH_CONNECT = 200;

        // SUBMENU列挙
        enum SUBMENU
        {
            NONE,      // なし
            EXCHANGE,  // チップ引き換え
            UNIT,      // ユニット
        }

        /// <summary>
        /// Gate called with a target scene name before a button changes scene; a false return
        /// cancels that transition.
        /// </summary>
        public delegate bool CheckMoveSceneDelegate(string sceneName_);

        //==============================================================================
        // serialize field
        //==============================================================================
        // パイロット
        [SerializeField] UITexture m_texPilot = null;

        // ランチャーボタン
        [SerializeField] UIEventListener m_btnOpenMenu = null;
        /// <summary>
        /// Small open button, used in every scene except "my_page", where the large m_btnOpenMenu
        /// is used instead.
        /// </summary>
        [SerializeField] UIEventListener m_btnOpenMenuSmall = null;
        /// <summary>
        /// Full-screen blocker toggled by DispGuardMask; its depth decides which widgets it covers.
        /// </summary>
        [SerializeField] UISprite m_guardMask = null;
        // 閉じるボタン
        [SerializeField] UIEventListener m_closeBtn = null;
        // メニュー一式
        [SerializeField] GameObject m_menuBase = null;
        // バナー
        [SerializeField] UITexture m_bannerTex = null;
        [SerializeField] UITexture m_charaTex = null;

        // メニューリスト
        /// <summary>
        /// オプションボタン
        /// </summary>
        [SerializeField] UIEventListener m_btnOption = null;

        /// <summary>
        /// 編成ボタン
        /// </summary>
        [SerializeField] UIEventListener m_btnPrepare = null;

        /// <summary>
        /// チップトレーダーボタン
        /// </summary>
        [SerializeField] UIEventListener m_btnChipTrade = null;

        /// <summary>
        /// ショップボタン
        /// </summary>
        [SerializeField] UIEventListener m_btnShop = null;

        /// <summary>
        /// フレンドボタン
        /// </summary>
        [SerializeField] UIEventListener m_btnFriend = null;

        /// <summary>
        /// フォースボタン
        /// </summary>
        [SerializeField] UIEventListener m_btnForce = null;

        /// <summary>
        /// 保有ボタン
        /// </summary>
        [SerializeField] UIEventListener m_btnUnit = null;

        /// <summary>
        /// プレゼントボタン
        /// </summary>
        [SerializeField] UIEventListener m_btnPresent = null;

        /// <summary>
        /// 割引スペシャルショップボタン
        /// </summary>
        [SerializeField] UIEventListener m_btnSpecialStore = null;

        /// <summary>
        /// 限定ガチャボタン
        /// </summary>
        [SerializeField] UIEventListener m_btnSpecialGasha = null;
        /// <summary>
        /// Group id of the time-limited gacha whose countdown is currently shown; set by
        /// SetLimitGashaTimeCountDown, 0 when none is left, and passed to the gasha menu on click.
        /// </summary>
        public int specialGashaGGID;

        /// <summary>
        /// プレミアムパックボタン
        /// </summary>
        [SerializeField] UIEventListener m_btnPremium = null;

        /// <summary>
        /// スペシャルショップ 限定ボタン
        /// </summary>
        [SerializeField] LimitTimeCounter m_specialStoreLimit = null;

        /// <summary>
        /// スペシャルガチャ 限定ボタン
        /// </summary>
        [SerializeField] LimitTimeCounter m_specialGashaLimit = null;

        /// <summary>
        /// プレミアムパック購入ボタンオブジェクト
        /// </summary>
        [SerializeField] GameObject m_rootPremiumPackButtons = null;
        
        /// <summary>
        /// プレミアムパック残り時間表示オブジェクト
        /// </summary>
        [SerializeField] GameObject m_rootPremiumPackRemain = null;
        
        /// <summary>
        /// プレミアムパック演出用オブジェクト
        /// </summary>
        [SerializeField] GameObject m_rootPremiumPackAnim = null;
        
        /// <summary>
        /// プレミアムパック残り時間
        /// </summary>
        [SerializeField] LimitTimeCounter m_limitPremiumPackRemain = null;
        
        /// <summary>
        /// ランチャー通知
        /// </summary>
        [SerializeField] NotificationContext.BadgeInfo m_launcherNotificationInfo;
        /// <summary>
        /// オプション通知
        /// </summary>
        [SerializeField] NotificationContext.BadgeInfo m_optionNotificationInfo;
        /// <summary>
        /// リスト通知
        /// </summary>
        [SerializeField] NotificationContext.BadgeInfo m_listNotificationInfo;
        /// <summary>
        /// ショップ通知
        /// </summary>
        [SerializeField] NotificationContext.BadgeInfo m_shopNotificationInfo;
        /// <summary>
        /// フレンド通知
        /// </summary>
        [SerializeField] NotificationContext.BadgeInfo m_friendNotificationInfo;
        /// <summary>
        /// チップトレーダー通知
        /// </summary>
        [SerializeField] NotificationContext.BadgeInfo m_chipTradeNotificationInfo;
        /// <summary>
        /// 他のチップトレーダー通知
        /// </summary>
        [SerializeField] NotificationContext.BadgeInfo m_chipTradeOtherNotificationInfo;
        /// <summary>
        /// ギルド通知
        /// </summary>
        [SerializeField] NotificationContext.BadgeInfo m_guildNotificationInfo;
        /// <summary>
        /// ユニット通知
        /// </summary>
        [SerializeField] NotificationContext.BadgeInfo m_unitNotificationInfo;
        /// <summary>
        /// プレゼント通知
        /// </summary>
        [SerializeField] NotificationContext.BadgeInfo m_presentNotificationInfo;
        /// <summary>
        /// スペシャルストア通知
        /// </summary>
        [SerializeField] NotificationContext.BadgeInfo m_spStoreNotificationInfo;
        /// <summary>
        /// スペシャルガチャ通知
        /// </summary>
        [SerializeField] NotificationContext.BadgeInfo m_spGashaNotificationInfo;

        /// <summary>
        /// ユニットボタン解放演出用オブジェクト
        /// </summary>
        [SerializeField] GameObject m_openAllowUnit = null;

        /// <summary>
        /// チップトレーダーボタン解放演出用オブジェクト
        /// </summary>
        [SerializeField] GameObject m_openAllowExchange = null;

        /// <summary>
        /// 編成ボタン解放演出用オブジェクト
        /// </summary>
        [SerializeField] GameObject m_openAllowPrepare = null;

        /// <summary>
        /// ランチャーボタン解放演出用オブジェクト
        /// </summary>
        [SerializeField] UISprite m_sprOpenMenuAllow = null;

        //==============================================================================
        // variable
        //==============================================================================
        static Manager m_instance = null;
        /// <summary>
        /// Built from m_response once the main-menu info arrives; while it is null,
        /// OnPressBtnOpenMenuCore does nothing, so the menu cannot open before data exists.
        /// </summary>
        DataModel m_dataModel = null;
        /// <summary>
        /// Last main-menu response; Setting and the sub-menu Setup calls read it each time the menu
        /// opens.
        /// </summary>
        GameCommonMainMenuInfoResponse m_response = null;
        /// <summary>
        /// Optional replacement click handler for the premium button; ButtonSettings resets it to
        /// null, so it only takes effect when set after Setup and before the info response is
        /// handled.
        /// </summary>
        UIEventListener.VoidDelegate m_premiumPackDelegate = null;
        /// <summary>
        /// Owns every server request this launcher makes; OnDestroy aborts one still in flight.
        /// </summary>
        private Connect m_connect = new Connect();
        /// <summary>
        /// One-shot Setup callback, set to null right after it is invoked so that later info
        /// responses do not call it again.
        /// </summary>
        Action<bool> m_onFinishedSetup = null;
        /// <summary>
        /// Sub-menu currently shown, or null; SubMenuSwitch keeps this as the only sub-menu open at
        /// a time.
        /// </summary>
        SubMenuBase m_openCurrentSubMenu = null;  // 現在開いているサブメニュー
        /// <summary>
        /// Opaque key/value payload stored and read through the static SetKeyValuePair /
        /// TmpKeyValuePair pair; Setup resets it to null.
        /// </summary>
        KeyValuePair<string, object>[] m_tmpKeyValuePair = null;
        long m_suspend_time = 0;

	
        /// <summary>
        /// Starts as the always-true default; Clear restores it, so a gate set by one scene does
        /// not outlive the launcher.
        /// </summary>
        CheckMoveSceneDelegate m_checkMoveSceneDelegate = DefaultCheckMoveScene;
        /// <summary>
        /// Mirror of the enabled state of both open-button colliders; SetOpenEnable compares
        /// against it to skip redundant changes.
        /// </summary>
        bool m_isOpenEnable = true;

        //==============================================================================
        // accessor
        //==============================================================================
        public static bool IsInstance
        {
            // True while a launcher exists, that is between Setup and Clear.
            get { return (m_instance != null) ? true : false; }
        }

        /// <summary>
        /// Open state is read from whether m_menuBase is active, which DispMenuAll sets.
        /// </summary>
        public static bool IsOpen
        {
            get
            {
                if (m_instance == null)
                {
                    return false;
                }

                return m_instance.m_menuBase.activeSelf;
            }
        }

        /// <summary>
        /// Reports false when no launcher exists, otherwise the last value passed to SetOpenEnable,
        /// starting at true.
        /// </summary>
        public static bool IsOpenEnable
        {
            get
            {
                if( m_instance == null )
                {
                    return false;
                }
                return m_instance.m_isOpenEnable;
            }
        }

        public static CheckMoveSceneDelegate CheckMoveScene
        {
            get
            {
                // A null gate is replaced by the default here, so callers always get a delegate
                // they can invoke.
                if (m_instance.m_checkMoveSceneDelegate == null)
                {
                    m_instance.m_checkMoveSceneDelegate = DefaultCheckMoveScene;
                }

                return m_instance.m_checkMoveSceneDelegate;
            }
        }

        /// <summary>
        /// KeyValuePair 取得
        /// </summary>
        public static KeyValuePair<string, object>[] TmpKeyValuePair
        {
            // Returns null when no launcher exists, the same value a fresh Setup leaves.
            get
            {
                if (m_instance == null)
                { return null; }

                return m_instance.m_tmpKeyValuePair;
            }
        }

        // Use this for initialization
        void Awake()
        {
            // Hides the whole menu as soon as the prefab wakes, before Setup decides the button
            // layout and wiring.
            DispMenuAll(false);
            m_guardMask.gameObject.SetActive(false);
        }

        /// <summary>
        /// Aborting an in-flight request keeps its completion callback from running against a
        /// destroyed panel.
        /// </summary>
        void OnDestroy()
        {
            if (m_connect != null)
            {
                if ( m_connect.IsConnecting )
                {
                    m_connect.Abort();
                }
            }
        }

        /// <summary>
        /// ランチャー生成
        /// </summary>
        public static void Setup( Action<bool> onFinished_ = null )
        {
            // A second Setup while an instance exists is ignored, including its onFinished_
            // callback.
            if (m_instance != null)
            {
                return;
            }

            // パネル読み込み
            var panel = UIManager.InstantiatePanel(path, group);
            // Then the layer is pushed to every child so that the whole panel draws in the UI
            // layer.
            panel.name = panel.name;
            panel.SetLayerRecrusively(LayerMask.NameToLayer(layer));

            // パネルコンポーネント取得
            m_instance = panel.GetComponent<Manager>();

            // The steps below run only when the prefab root carries this component.
            if (m_instance != null)
            {

                // KeyValuePair
                m_instance.m_tmpKeyValuePair = null;

                // 開放演出用
                Tutorial.TutorialSealedManager.SealedEnforce();
                // Sealing calls run before the buttons are configured so that each feature's
                // sealed state is settled first.
                Tutorial.TutorialSealedManager.SealedTrader();
                Tutorial.TutorialSealedManager.SealedArenaPrepare();
                Tutorial.TutorialSealedManager.SealedArenaDefPrepare();
                Tutorial.TutorialSealedManager.SealedMultiPrepare();
                Tutorial.TutorialSealedManager.SealedVsQuestPrepare();

                // オブジェクト設定
                m_instance.ObjectSettings();
                
                // The previous callback is dropped first, so only this call's callback can fire.
                m_instance.m_onFinishedSetup = null;
                if ( onFinished_ != null )
                {
                    m_instance.m_onFinishedSetup = onFinished_;
                }
                
                // With caching on, Setup finishes synchronously and reports success; the info
                // request is left until the open button is pressed.
                if (Connect.enable_cache)
                {
                    m_instance.ButtonSettings();

                    if (m_instance.m_onFinishedSetup != null)
                    {
                        m_instance.m_onFinishedSetup(true);
                        m_instance.m_onFinishedSetup = null;
                    }
                }
                else
                {
                    // Without caching, the panel is deactivated until the info response arrives,
                    // and OnFinishedRequestGameCommonMainMenuInfo then reports the result and
                    // activates it again.
                    m_instance.ButtonSettings();
                    m_instance.gameObject.SetActive(false);
                    m_instance.m_connect.RequestGameCommonMainMenuInfo(m_instance.OnFinishedRequestGameCommonMainMenuInfo);
                }
                
            }
        }

        /// <summary>
        /// プレミアムパックのデリゲート登録
        /// </summary>
        public static void SetPremiumPackEventListener(UIEventListener.VoidDelegate delegate_)
        {
            // Calling this before Setup only logs an error; the delegate is not stored.
            if (m_instance == null)
            {
                Debug.LogError("Managerがインスタンス化されていない");
                return;
            }
            m_instance.m_premiumPackDelegate = delegate_;
        }

        /// <summary>
        /// Routes an outside button's press to the launcher's open handler and hides the built-in
        /// large button; it expects Setup to have run.
        /// </summary>
        public static void SetOpenBtnOnClick(UIEventListener btnListener_)
        {
            btnListener_.onPress = m_instance.OnPressBtnOpenMenu;
            m_instance.m_btnOpenMenu.gameObject.SetActive(false);
        }

        /// <summary>
        /// Resizes only the collider of the button this scene uses, the large one on "my_page" and
        /// the small one elsewhere.
        /// </summary>
        public static void SetOpenBtnColliderSize(Vector3 size_, Vector3 center_) 
        {
            if( m_instance == null )
            { 
                return;
            }

            BoxCollider collider = null;

            // マイページの場合は大きいボタン、それ以外は小さいボタン
            if( SceneManager.CurrentScene.name == "my_page" )
            {
                collider = m_instance.m_btnOpenMenu.gameObject.GetComponent<BoxCollider>();
            }
            else
            {
                collider = m_instance.m_btnOpenMenuSmall.gameObject.GetComponent<BoxCollider>();
            }
            // Size and center are in the collider's local space.
            collider.size = size_;
            collider.center = center_;
        }

        /// <summary>
        /// ランチャー開閉ボタンをOn/Off
        /// </summary>
        public static void SetDisp(bool isDisp_)
        {
            // Shows or hides only the open button that matches the current scene; the menu itself
            // is untouched.
            if (m_instance == null)
            { return; }

            // マイページの場合は大きいボタン、それ以外は小さいボタン
            if (SceneManager.CurrentScene.name == "my_page")
            {
                m_instance.m_btnOpenMenu.gameObject.SetActive(isDisp_); 
            }
            else
            {
                m_instance.m_btnOpenMenuSmall.gameObject.SetActive(isDisp_); 
            }
        }

        /// <summary>
        /// ランチャーオブジェクトのdepth変更
        /// </summary>
        public static void SetDepth(int depth_)
        {
            // The depth is set on the UIPanel of the launcher root, which orders the whole panel
            // against other panels.
            if (m_instance == null)
            { return; }

            // パネルコンポーネント取得
            m_instance.transform.GetComponent<UIPanel>().depth = depth_;
        }

        /// <summary>
        /// キーバリューペア 格納
        /// </summary>
        public static void SetKeyValuePair(KeyValuePair<string, object>[] keyValuePair_)
        {
            if (m_instance == null)
            { return; }

            // The array is kept as given, and TmpKeyValuePair returns the same reference.
            m_instance.m_tmpKeyValuePair = keyValuePair_;
        }

        /// <summary>
        /// Clears the group's panels, restores the default gate, and forgets the instance, so a
        /// later Setup builds a fresh panel. It also removes the StatusMission scene, which the
        /// premium-pack flow opens through StatusMissionWindow.
        /// </summary>
        public static void Clear()
        {
            if (m_instance == null)
            { return; }
            
            // 外部に持つデータをClearする
            UIManager.ClearGroup(group);

            // ダイアログを閉じる時にデリゲートを初期化しておく
            m_instance.m_checkMoveSceneDelegate = DefaultCheckMoveScene;

            // From here every static accessor treats the launcher as absent, for example IsOpen
            // returns false.
            m_instance = null;

            // Runs even when the StatusMission window was never opened.
            SceneManager.RemoveScene(SceneManager.SceneList.StatusMission);
        }

        /// <summary>
        /// メニュー遷移チェックデリゲートをセットする
        /// </summary>
        public static void SetCheckMoveSceneDelegate(CheckMoveSceneDelegate dlgt_)
        {
            // Passing null here is allowed, because the CheckMoveScene getter puts back the
            // default.
            m_instance.m_checkMoveSceneDelegate = dlgt_;
        }

        /// <summary>
        /// ランチャー開閉ボタンの有効/無効設定
        /// </summary>
        public static void SetOpenEnable(bool isEnable_)
        {
            // Does nothing without a launcher, and does nothing when the requested state already
            // holds.
            if( m_instance == null )
            {
                return;
            }
            
            // Both colliders are switched together, so the large and small buttons always share
            // one enabled state.
            if (isEnable_ == m_instance.m_isOpenEnable)
            {
                return;
            }

            // ボタンの有効/無効設定
            m_instance.m_btnOpenMenu.gameObject.GetComponent<BoxCollider>().enabled = isEnable_;
            m_instance.m_btnOpenMenuSmall.gameObject.GetComponent<BoxCollider>().enabled = isEnable_;
            m_instance.m_isOpenEnable = isEnable_;
        }

        /// <summary>
        /// デフォルトのシーン遷移チェックメソッド（常に真で返す
        /// </summary>
        static bool DefaultCheckMoveScene(string sceneName_)
        {
            return true;
        }

        /// <summary>
        /// Completion handler for the main-menu info request, whether Setup or the open button
        /// issued it. It reports to the Setup callback first, then either clears the launcher on
        /// failure or rebuilds the data model and the time-limited buttons.
        /// </summary>
        void OnFinishedRequestGameCommonMainMenuInfo(bool isSuccess_)
        {
            // The callback is invoked before the failure check, so a caller of Setup sees false
            // before Clear runs.
            if (m_onFinishedSetup != null)
            {
                m_onFinishedSetup(isSuccess_);
                m_onFinishedSetup = null;
            }

            // 失敗ならクリア
            if (isSuccess_ == false || m_connect.ResponseGameCommonMainMenuInfo == null)
            {
                // A failed or empty response tears the launcher down completely; the caller must
                // Setup again.
                Clear();
                return;
            }

            // Reactivates the panel that Setup hid in the non-cached path.
            gameObject.SetActive(true);
            // responseを控えておく
            m_response = m_connect.ResponseGameCommonMainMenuInfo;
            // Each response gets a new DataModel, so any state held by the old model is replaced
            // by the server's.
            m_dataModel = new DataModel(m_response);

			// 各ステータス設定
			m_btnSpecialGasha.onClick = OnClickBtnSpecialGasha;
			// Gacha countdowns are rebuilt from the response list; InitLimitTimeSpecialGasha
			// writes absolute deadlines back into those entries.
			if( m_response != null ){ InitLimitTimeSpecialGasha(m_response.p_list); }
			
            // 割引ストア設定
            var specialOffer = m_dataModel.GetSpecialStoreOffer();
            // Resets the special-store badge and countdown from the offers the data model
            // currently holds.
            InitLimitTimeSpecialStore(specialOffer);
			m_btnSpecialStore.onClick = OnClickBtnSpecialStore;
			
            // プレミアムパック設定
            m_rootPremiumPackButtons.SetActive(m_dataModel.PremiumPackState != CommonDefine.PremiumPackState.DEACTIVE);
            // A delegate registered through SetPremiumPackEventListener replaces the default
            // premium handler; without one, OnClickBtnPremium is used.
            if (m_premiumPackDelegate != null)
            {
                m_btnPremium.onClick = m_premiumPackDelegate;
            }
            else
            {
                m_btnPremium.onClick = OnClickBtnPremium;
            }
            // When the countdown ends, the model's state is marked EXPIRED, but
            // m_rootPremiumPackButtons stays as it was set above until the next response.
            InitLimitTimePremiumPack(m_dataModel.PremiumPackEnd, () => m_dataModel.PremiumPackState = CommonDefine.PremiumPackState.EXPIRED);

            // With caching on, ends by running the open/close step, so a successful fetch started
            // by the open button opens the menu if it is closed.
            if (Connect.enable_cache)
            {
                // OnPressBtnOpenMenuCore also closes an open menu, so this call toggles the open
                // state rather than forcing it open.
                OnPressBtnOpenMenuCore();
            }
        }

        // 指定のボタンを非活性に
        void DisableBtn(UIEventListener tgt_ )
        {
            // Disabling the collider blocks taps, while the button's look stays as it is apart
            // from the child named below.
            tgt_.GetComponent<BoxCollider>().enabled = false;
            // Assumes each target button has a child named "spr_message_selecting"; it is shown to
            // mark the current screen.
            tgt_.transform.Find("spr_message_selecting").gameObject.SetActive(true);
        }

        // シーンを判断して、シーン中に押されないように制御
        void CheckDisableBtn()
        {
            // Matches the current scene name against the scene names the buttons pass to the gate;
            // the guild button covers both guild scenes, and scenes not listed leave every button
            // enabled.
            switch(SceneManager.CurrentScene.name)
            {
                case "system_options":
                    DisableBtn(m_instance.m_btnOption);
                    break;
                case "goods_list":
                    DisableBtn(m_instance.m_btnShop);
                    break;
                case "friend_list":
                    DisableBtn(m_instance.m_btnFriend);
                    break;
                case "guild_intro":
                case "guild_menu":
                    DisableBtn(m_instance.m_btnForce);
                    break;
                case "present_box":
                    DisableBtn(m_instance.m_btnPresent);
                    break;
            }
        }

        // オブジェクト設定
        void ObjectSettings()
        {
            // 開いてるメニューをクリアしておく
            m_openCurrentSubMenu = null;

            // メニュー通知を非表示に
            NotificationContext.SetBadgeTxt(m_launcherNotificationInfo, string.Empty);
            // Badges start empty; the present badge is numeric, so it is cleared with 0 instead of
            // an empty string.
            NotificationContext.SetBadgeTxt(m_optionNotificationInfo, string.Empty);
            NotificationContext.SetBadgeTxt(m_listNotificationInfo, string.Empty);
            NotificationContext.SetBadgeTxt(m_friendNotificationInfo, string.Empty);
            NotificationContext.SetBadgeTxt(m_shopNotificationInfo, string.Empty);
            NotificationContext.SetBadgeTxt(m_chipTradeNotificationInfo, string.Empty);
            NotificationContext.SetBadgeTxt(m_chipTradeOtherNotificationInfo, string.Empty);
            NotificationContext.SetBadgeTxt(m_guildNotificationInfo, string.Empty);
            NotificationContext.SetBadgeTxt(m_unitNotificationInfo, string.Empty);
            NotificationContext.SetBadgeNum(m_presentNotificationInfo, 0);

            // マイページの場合は大きいボタン、それ以外は小さいボタン
            if (SceneManager.CurrentScene.name == "my_page" )
            {
                // On "my_page" only the small button is hidden here, and the large button's
                // visibility is left to DispMenuAll and SetDisp.
                m_btnOpenMenuSmall.gameObject.SetActive( false ); 
            }
            else
            {
                m_btnOpenMenu.gameObject.SetActive( false ); 
                m_btnOpenMenuSmall.gameObject.SetActive( true ); 
            }

            // チュートリアル中はランチャー系のタッチ操作を無効に
            if (Tutorial.TutorialManager.IsTutorial == true )
            {
                // During a tutorial most launcher colliders are disabled, so no tap can open the
                // menu or leave the tutorial's scene; nothing in this method turns them back on.
                m_btnOpenMenu.GetComponent<BoxCollider>().enabled = false;
                m_instance.m_btnOpenMenuSmall.GetComponent<BoxCollider>().enabled = false;
                m_instance.m_btnOption.GetComponent<BoxCollider>().enabled = false;
                m_instance.m_btnShop.GetComponent<BoxCollider>().enabled = false;
                m_instance.m_btnChipTrade.GetComponent<BoxCollider>().enabled = false;
                m_instance.m_btnFriend.GetComponent<BoxCollider>().enabled = false;
                m_instance.m_btnForce.GetComponent<BoxCollider>().enabled = false;
                m_instance.m_btnUnit.GetComponent<BoxCollider>().enabled = false;
                m_instance.m_btnPresent.GetComponent<BoxCollider>().enabled = false;
                m_instance.m_closeBtn.GetComponent<BoxCollider>().enabled = false;
                m_instance.m_bannerTex.GetComponent<BoxCollider>().enabled = false;
                m_instance.m_btnSpecialStore.GetComponent<BoxCollider>().enabled = false;
                m_instance.m_btnSpecialGasha.GetComponent<BoxCollider>().enabled = false;
                m_instance.m_btnPremium.GetComponent<BoxCollider>().enabled = false;
            }   
        }

        /// <summary>
        /// Wires every button that exists from Setup on; the time-limited buttons (special gasha,
        /// special store, premium) are wired only when the info response arrives.
        /// </summary>
        void ButtonSettings()
        {
            // Both open buttons use onPress rather than onClick, so the handler can act on
            // release.
            m_btnOpenMenu.onPress = OnPressBtnOpenMenu;
            m_btnOpenMenuSmall.onPress = OnPressBtnOpenMenu;

            m_btnOption.onClick = OnClickBtnOption;
            m_btnPrepare.onClick = OnClickBtnPrepare;
            m_btnShop.onClick = OnClickBtnShop;
            m_btnChipTrade.onClick = OnClickBtnChipTrade;
            m_btnFriend.onClick = OnClickBtnFriend;
            m_btnForce.onClick = OnClickBtnForce;
            m_btnUnit.onClick = OnClickBtnUnit;
            m_btnPresent.onClick = OnClickBtnPresent;
            // Clears any premium override left from earlier, so SetPremiumPackEventListener must
            // be called after Setup.
            m_premiumPackDelegate = null;
            m_closeBtn.onClick = OnClickBtnClose;
        }

        /// <summary>
        /// The depth is applied before activation, so the mask never shows at the old depth.
        /// </summary>
        void DispGuardMask(bool isDisp_, int depth_ = GUARD_DEPTH_DEFAULT)
        {
            m_guardMask.depth = depth_;
            m_guardMask.gameObject.SetActive(isDisp_);
        }

        /// <summary>
        /// Shows or hides every menu element together; IsOpen follows m_menuBase, so this method
        /// alone decides the open state.
        /// </summary>
        void DispMenuAll(bool isDisp_)
        {
            m_menuBase.SetActive( isDisp_ );
            m_closeBtn.gameObject.SetActive( isDisp_ );
            m_bannerTex.gameObject.SetActive( isDisp_ );
            m_charaTex.gameObject.SetActive( isDisp_ );
            m_btnOption.gameObject.SetActive( isDisp_ );
            m_btnShop.gameObject.SetActive( isDisp_ );
            m_btnChipTrade.gameObject.SetActive( isDisp_ );
            m_btnFriend.gameObject.SetActive( isDisp_ );
            m_btnForce.gameObject.SetActive( isDisp_ );
            m_btnUnit.gameObject.SetActive( isDisp_ );
            m_btnPresent.gameObject.SetActive( isDisp_ );
            m_btnPrepare.gameObject.SetActive( isDisp_ );

            // マイページの場合は大きいボタン、それ以外は小さいボタン
            if (SceneManager.CurrentScene.name == "my_page")
            {
                // On "my_page" the large open button follows the menu state, so DispMenuAll(false)
                // also hides it.
                m_btnOpenMenu.gameObject.SetActive(isDisp_);
            }
            else
            {
                // フリップするだけで、動く
                if (isDisp_)
                {
                    // Outside "my_page" the small button stays visible and only its arrow sprite
                    // is mirrored, so the arrow points the other way while the menu is open.
                    m_sprOpenMenuAllow.flip = UISprite.Flip.Horizontally;
                }
                else
                {
                    m_sprOpenMenuAllow.flip = UISprite.Flip.Nothing;
                }
            }
        }
        
        /// <summary>
        /// Only the first banner is used; an empty list leaves the banner texture as it was.
        /// </summary>
        void LoadBanner(List<SSvBannerBaseData> datas)
        {
            if (datas.Count > 0)
            {
                // バナー設定
                BannerAction.Settup(m_bannerTex.gameObject, datas[0], true, "large");
            }
        }

        /// <summary>
        /// Shows the special-store button only while an unexpired offer exists, counting down to
        /// the nearest one. Sorting happens in place on the array that is passed in. When the
        /// countdown ends, it runs again on the same array, so the next offer takes over.
        /// </summary>
        void InitLimitTimeSpecialStore(SSvCpProductDataOffer[] offers)
        {
            SSvCpProductDataOffer res = null;
            // The badge is cleared first, so it stays at 0 when offers is null or every offer has
            // expired.
            NotificationContext.SetBadgeNum(m_spStoreNotificationInfo, 0);

            // 日付が現在の日付より、未来のものがあるか
            if (offers != null)
            {
                // 時間の比較
                Array.Sort(offers, (a, b) =>
                {
                    // Ascending by time, so the first future entry found below is the soonest
                    // deadline.
                    if (a.time < b.time)
                    {
                        return -1;
                    }
                    if (a.time > b.time)
                    {
                        return +1;
                    }

                    return 0;
                });

                // Picks the first offer whose time is later than the current time; earlier ones
                // count as expired.
                for (int i = 0; i < offers.Length; i++)
                {
                    if (TimeManager.CurrentTime < offers[i].time)
                    {
                        res = offers[i];
                        // The badge counts the offers still open, this one included, but shows
                        // only when more than one is left. With times past, future, future, i is 1
                        // and the badge shows 2; with a single future offer it shows 0.
                        NotificationContext.SetBadgeNum(m_spStoreNotificationInfo, offers.Length - i > 1 ? offers.Length - i : 0);
                        break;
                    }
                }
            }

            // With no future offer the button is hidden and no countdown is armed.
            m_btnSpecialStore.gameObject.SetActive(res != null);
            if (res != null)
            {
                // ボタン残り時間表示の設定
                m_specialStoreLimit.SetTimeFormatter(string.Empty, "00", "00", "00");
                // Uses the same day, hour and minute display formats as the gacha countdown.
                m_specialStoreLimit.SetTimeDisplayFormat(
                    Localization.Get("LIMIT_TIME_COUNTER_MYPAGE_DISPLAY_FORMAT_MORE_THAN_A_DAY"),
                    Localization.Get("LIMIT_TIME_COUNTER_MYPAGE_DISPLAY_FORMAT_MORE_THAN_AN_HOUR"),
                    Localization.Get("LIMIT_TIME_COUNTER_MYPAGE_DISPLAY_FORMAT_LESS_THAN_AN_HOUR"));

                // ボタンの終了時刻の設定
                m_specialStoreLimit.SetTimeByDeadend(res.time * 1000, () => InitLimitTimeSpecialStore(offers));
            }
        }

        /// <summary>
        /// Shows the premium-pack remaining-time widget only while the current time is before
        /// limitTime. When the deadline passes, the widget is hidden and endTime, if given, is
        /// invoked.
        /// </summary>
        public void InitLimitTimePremiumPack(long limitTime, Action endTime)
        {
            // プレミアムパック購入有効期限の残り時間表示
            m_rootPremiumPackRemain.SetActive(TimeManager.CurrentTime < limitTime);
            // Formatter and display formats are set before the deadline, so the first tick already
            // shows the pack-specific text.
            m_limitPremiumPackRemain.SetTimeFormatter(string.Empty, "00", "00", "00");
            m_limitPremiumPackRemain.SetTimeDisplayFormat(
                Localization.Get("LIMIT_TIME_COUNTER_PP_MYPAGE_DISPLAY_FORMAT_MORE_THAN_A_DAY"),
                Localization.Get("LIMIT_TIME_COUNTER_PP_MYPAGE_DISPLAY_FORMAT_MORE_THAN_AN_HOUR"),
                Localization.Get("LIMIT_TIME_COUNTER_PP_MYPAGE_DISPLAY_FORMAT_LESS_THAN_AN_HOUR"));
            // limitTime is scaled by 1000 in the same way as the store deadline; if it has already
            // passed, the root is hidden above and the countdown still gets a past deadline.
            m_limitPremiumPackRemain.SetTimeByDeadend(limitTime * 1000, () =>
            {
                m_rootPremiumPackRemain.SetActive(false);
                if (endTime != null)
                {
                    endTime();
                }
            });
        }

        /// <summary>
        /// Groups the time-limited gachas by rg_time, counts how many share each time, and keeps
        /// the groups sorted with the latest first and the soonest last. It then starts the
        /// countdown chain on the soonest group. A null list leaves the button and badge untouched.
        /// </summary>
        public void InitLimitTimeSpecialGasha(SSvTimeLimitGacha[] res_list)
        {
            if (res_list != null)
            {
                // Each entry is a representative gacha plus the number of gachas sharing its
                // rg_time.
                List<Tuple<SSvTimeLimitGacha, int>> limit_time_list = new List<Tuple<SSvTimeLimitGacha, int>>();
                int i, same_time_position;
                // Scaled by 1000 to match the deadlines built below.
                long current_time = TimeManager.CurrentTime * 1000;
                if (res_list.Length > 0)
                {
                    // The first loop seeds the list with the first valid entry, skipping nulls and
                    // non-positive rg_time. If none is valid, the second loop starts at index 1
                    // and also finds nothing, so the list stays empty.
                    int start_position = 0;
                    for (i = 0; i < res_list.Length; i++)
                    {
                        // Entries with rg_time of 0 or less are ignored, so they get no countdown
                        // and no badge count.
                        if (res_list[i] != null && res_list[i].rg_time > 0)
                        {
                            limit_time_list.Add(new Tuple<SSvTimeLimitGacha, int>(res_list[i], 1));
                            start_position = i;
                            break;
                        }
                    }
                    // These defaults are reset for each candidate inside the loop.
                    int time_position = limit_time_list.Count;
                    int same_time_index = -1;
                    // Insertion pass: each later valid entry is compared against the groups in
                    // order, and the first group with a smaller time or an equal time decides the
                    // outcome.
                    for (i = start_position + 1; i < res_list.Length; i++)
                    {
                        if (res_list[i] != null && res_list[i].rg_time > 0)
                        {
                            time_position = limit_time_list.Count;
                            same_time_index = -1;

                            // time_position defaults to the end of the list, so a candidate
                            // smaller than every group is appended.
                            for (same_time_position = 0; same_time_position < limit_time_list.Count; same_time_position++)
                            {
                                if (limit_time_list[same_time_position] != null)
                                {
                                    // Inserting before the first smaller time keeps the list
                                    // descending. For rg_time 300, 100, 300, 200 the result is
                                    // [(300,2),(200,1),(100,1)].
                                    if (limit_time_list[same_time_position].Item1.rg_time < res_list[i].rg_time)
                                    {
                                        time_position = same_time_position;
                                        break;
                                    }
                                    else if (limit_time_list[same_time_position].Item1.rg_time == res_list[i].rg_time)
                                    {
                                        same_time_index = same_time_position;
                                        break;
                                    }
                                }
                            }
                            // A matching time only raises that group's count, and the first gacha
                            // seen with that time stays the representative.
                            if (same_time_index > -1)
                            {
                                // This count feeds the badge total in SetLimitGashaTimeCountDown.
                                limit_time_list[same_time_index].Item2++;
                            }
                            else if (time_position > -1)
                            {
                                // A new group enters at the position found above.
                                limit_time_list.Insert(time_position, new Tuple<SSvTimeLimitGacha, int>(res_list[i], 1));
                            }
                        }
                    }
                }
                // rg_time is taken as an offset from now and overwritten in place with an absolute
                // deadline: offset*1000 + current time*1000.
                if (limit_time_list.Count > 0)
                {
                    for (i = limit_time_list.Count - 1; i > -1; i--)
                    {
                        // Because the write goes into the response's objects, they hold absolute
                        // values afterwards.
                        limit_time_list[i].Item1.rg_time = (limit_time_list[i].Item1.rg_time * 1000) + current_time;
                    }
                }

                // Formats are set before the first countdown is armed in
                // SetLimitGashaTimeCountDown.
                m_specialGashaLimit.SetTimeFormatter(string.Empty, "00", "00", "00");
                m_specialGashaLimit.SetTimeDisplayFormat(
                    Localization.Get("LIMIT_TIME_COUNTER_MYPAGE_DISPLAY_FORMAT_MORE_THAN_A_DAY"),
                    Localization.Get("LIMIT_TIME_COUNTER_MYPAGE_DISPLAY_FORMAT_MORE_THAN_AN_HOUR"),
                    Localization.Get("LIMIT_TIME_COUNTER_MYPAGE_DISPLAY_FORMAT_LESS_THAN_AN_HOUR"));

                // Hands over the list, which the countdown chain then consumes from its end.
                SetLimitGashaTimeCountDown(limit_time_list);
            }
        }

        /// <summary>
        /// Arms one countdown for the soonest group (the last item) and removes it from the list.
        /// On expiry it calls itself with what remains, so the groups are shown one after another
        /// until the list is empty and the button hides.
        /// </summary>
        private void SetLimitGashaTimeCountDown(List<Tuple<SSvTimeLimitGacha, int>> limit_time_list)
        {
            bool setFlag = false;
            // An empty or null list, or a missing counter, goes to the hide branch below.
            if (limit_time_list != null && m_specialGashaLimit != null && limit_time_list.Count > 0)
            {
                int i;
                int total = 0;
                for (i = 0; i < limit_time_list.Count; i++)
                {
                    if(limit_time_list[i]!=null)
                    {
                        total += limit_time_list[i].Item2;
                    }
                }
                // The badge counts every gacha still pending, the group about to be shown
                // included. With [(300,2),(200,1),(100,1)] it shows 4, and 3 after the first
                // deadline.
                NotificationContext.SetBadgeNum(m_spGashaNotificationInfo, total);
                // The button opens the gasha menu on the group that expires next.
                specialGashaGGID = limit_time_list[limit_time_list.Count - 1].Item1.gg_id;

                // The deadline is read before RemoveAt, and the callback closes over the shortened
                // list.
                long time = limit_time_list[limit_time_list.Count - 1].Item1.rg_time;
                // Removing from the end keeps the remaining groups in descending order.
                limit_time_list.RemoveAt(limit_time_list.Count - 1);

                m_btnSpecialGasha.gameObject.SetActive(true);
                // Each expiry re-enters this method, so the chain advances one group per deadline.
                m_specialGashaLimit.SetTimeByDeadend(time, () => SetLimitGashaTimeCountDown(limit_time_list));
                setFlag = true;
            }

            // With nothing left, the id is reset and the button hidden, so a click cannot open a
            // gacha that has ended.
            if (!setFlag)
            {
                specialGashaGGID=0;
                m_btnSpecialGasha.gameObject.SetActive(false);
            }
        }

        // サブメニュー作成
        void SubMenuSwitch(SubMenuBase.MENU_TYPE subMenuType_)
        {
            // 開いてるサブメニューを閉じるだけ
            if (subMenuType_ == SubMenuBase.MENU_TYPE.CLOSE)
            {
                // CLOSE is the only type allowed with nothing open; it closes whatever is open and
                // leaves nothing open.
                if (m_openCurrentSubMenu != null)
                {
                    m_openCurrentSubMenu.Close();
                }
                // Also runs when nothing was open, which keeps CLOSE idempotent.
                m_openCurrentSubMenu = null;
                return;
            }
              
            // サブメニューがまだひとつも開いてない
            if (m_openCurrentSubMenu == null)
            {
                // 開いてるメニューを解析
                switch (subMenuType_)
                {
                    // Only EXCHANGE, UNIT and PREPARE map to a sub-menu instance; each is a shared
                    // Instance.
                    case SubMenuBase.MENU_TYPE.EXCHANGE:  // チップ引き換えメニュー
                        m_openCurrentSubMenu = ExchangeSubMenu.Instance;
                        break;
                    case SubMenuBase.MENU_TYPE.UNIT: // ユニットメニュー
                        m_openCurrentSubMenu = UnitSubMenu.Instance;
                        break;
					case SubMenuBase.MENU_TYPE.PREPARE:	// 編成メニュー
						m_openCurrentSubMenu = PrepareSubMenu.Instance;
						break;
                }

                m_openCurrentSubMenu.Open();
            }
            // サブメニューを閉じて開く
            else
            {
                // 開いているメニューを閉じる
                m_openCurrentSubMenu.Close();

                // 同じサブメニューを開いてるならクリアするだけで終了
                if (m_openCurrentSubMenu.MenuType == subMenuType_)
                {
                    // Pressing the button of the sub-menu already open closes it, so these buttons
                    // toggle.
                    m_openCurrentSubMenu = null;
                    return;
                }

                // 次のメニューを解析
                if (m_openCurrentSubMenu.MenuType != subMenuType_)
                {
                     // 開いてるメニューを解析
                    switch (subMenuType_)
                    {
                        case SubMenuBase.MENU_TYPE.EXCHANGE:  // チップ引き換えメニュー
                            m_openCurrentSubMenu =ExchangeSubMenu.Instance;
                            break;
                        case SubMenuBase.MENU_TYPE.UNIT: // ユニットメニュー
                            m_openCurrentSubMenu = UnitSubMenu.Instance;
                            break;
						case SubMenuBase.MENU_TYPE.PREPARE:	// 編成メニュー
							m_openCurrentSubMenu = PrepareSubMenu.Instance;
							break;
                    }

                    // A different type closes the current sub-menu first, so two sub-menus never
                    // show at once.
                    m_openCurrentSubMenu.Open();
                }
            }
        }

        // 閉じるボタン押した時
        void OnClickBtnClose(GameObject go_)
        {
            // Ignored when the menu is already closed, so the close sound does not play twice.
            if (IsOpen == false)
            { return; }

            // SE 「閉じる」
            SeManager.PlaySE( SECommonDef.WINDOW_CLOSE, false );

            // 表示消す
            DispMenuAll( false );

            // 全部消す
            DispGuardMask(false);

            // サブメニューも消す
            SubMenuSwitch(SubMenuBase.MENU_TYPE.CLOSE);
        }

        #region メニュー開閉ボタン
        // ランチャー開閉ボタン押した時
        void OnPressBtnOpenMenu(GameObject obj_, bool isPress_)
        {
            // 離した時呼ばれて欲しくない
            if (isPress_ == true)
            { return; }
            // With caching on, every release re-fetches the main-menu info, and
            // OnFinishedRequestGameCommonMainMenuInfo then toggles the menu. Without caching, the
            // info from Setup is reused and the toggle runs at once.
            if (Connect.enable_cache)
            {
                m_connect.RequestGameCommonMainMenuInfo(OnFinishedRequestGameCommonMainMenuInfo);
            }
            else
            {
                OnPressBtnOpenMenuCore();
            }
        }
        /// <summary>
        /// Toggles the menu. Opening plays the sound, disables the button of the current scene,
        /// raises the guard mask at connect depth and asks for server time; the menu appears only
        /// in OnFinishedRequestGetServerTime. Closing hides the menu, the mask and any sub-menu at
        /// once.
        /// </summary>
        void OnPressBtnOpenMenuCore()
        {
            // No data model means no info response has succeeded yet, so the press is ignored.
            if (m_dataModel == null)
            {
                return;
            }
            // The guard mask goes up before the request, so no second press can start another one
            // while it runs.
            if (IsOpen == false)
            {
                // SE 「開く」
                SeManager.PlaySE( SECommonDef.BUTTON_OK, false );

                // Runs before the menu is shown, so the button for the current screen is already
                // disabled when it appears.
                CheckDisableBtn();

                // 触れないように
                DispGuardMask( true, GUARD_DEPTH_CONNECT);

                // 通信して、サーバ時間取って、その後に表示を変更する
                m_connect.RequestGameGetServerTm( OnFinishedRequestGetServerTime );
            }
            else
            {
                // SE 「閉じる」
                SeManager.PlaySE( SECommonDef.WINDOW_CLOSE, false );

                // 表示消す
                DispMenuAll( false );

                // 全部消す
                DispGuardMask(false);

                // サブメニューも消す
                SubMenuSwitch(SubMenuBase.MENU_TYPE.CLOSE);
            }
        }
        // ランチャー開閉ボタン通信終了
        void OnFinishedRequestGetServerTime( bool isSuccess_ )
        {
            // 通信できた
            if(isSuccess_)
            {
                // 表示に必要なものを取得
                TimeManager.ServerTime = m_connect.ResponseGameGetServerTm.server_tm;

                // 表示ON
                DispMenuAll( IsOpen == false );

                // 情報設定
                Setting();

                // サブメニュー初期設定
                UnitSubMenu.Setup( m_response );
                // Each sub-menu is rebuilt from the latest response each time the menu opens.
                ExchangeSubMenu.Setup(m_response);
                PrepareSubMenu.Setup(m_response);
                
                // チュートリアル中はDefaultを開かない
                if( Tutorial.TutorialManager.IsTutorial == false )
                {
                    // Outside a tutorial the unit sub-menu opens by default; since nothing is open
                    // at this point, SubMenuSwitch simply opens it.
                    SubMenuSwitch( SubMenuBase.MENU_TYPE.UNIT );
                }

                // もう一度ガードマスクを出す
                DispGuardMask(true, GUARD_DEPTH_DEFAULT);
            }
            else
            {
                // ガードマスク解除
                DispGuardMask(false, GUARD_DEPTH_DEFAULT);
            }
        }
        // 情報設定
        void Setting()
        {
            // パイロット
            string image_path = string.Empty;
            // An empty image path skips loading, and the pilot texture keeps its previous
            // contents.
            if( m_response.image != string.Empty)
            {
                image_path =  m_response.image;
                // Loading is asynchronous, so pixel-perfect sizing waits for
                // OnFinishedLoadPilotTex.
                TextureLoader.SetBasename(m_texPilot, TextureUtil.Path.PILOT_M,image_path, OnFinishedLoadPilotTex );
            }
            

            // バナー
            LoadBanner(m_dataModel.BannerList);

            // フレンド
            NotificationContext.SetBadgeTxt(m_friendNotificationInfo, (m_dataModel.FriendNotificationNum + m_dataModel.EmblemNotificationNum) > 0 ? "!" : string.Empty);
			
            // ショップ
            NotificationContext.SetBadgeTxt(m_shopNotificationInfo, m_dataModel.ShopcCampaign ? "!" : string.Empty);

            // チップトレーダー
            NotificationContext.SetBadgeTxt(m_chipTradeNotificationInfo, m_dataModel.IsNewTraderBadge ? "!" : string.Empty);

            // 他のチップトレーダー
            NotificationContext.SetBadgeTxt(m_chipTradeOtherNotificationInfo, m_dataModel.IsNewTraderOtherBadge ? "!" : string.Empty);

            // ユニット
            NotificationContext.SetBadgeTxt(m_unitNotificationInfo, m_dataModel.UnitNew ? "!" : string.Empty) ;

            // プレゼント
            NotificationContext.SetBadgeNum(m_presentNotificationInfo, m_dataModel.PresentNum);
        }
        /// <summary>
        /// Resizes the widget to the loaded texture's native size.
        /// </summary>
        void OnFinishedLoadPilotTex()
        {
            m_texPilot.MakePixelPerfect();
        }
        #endregion

        #region ボタン押した時

        // オプションボタン押下
        void OnClickBtnOption(GameObject go_)
        {
            // 遷移できなかったら終了
            if( m_checkMoveSceneDelegate("system_options") == false )
            { return; }


            // The log action is recorded only after the gate allows the move, so cancelled taps
            // are not logged.
            Heaven.ToolLog.SetLogAction(LogActionDef.MYPAGE_OPTION_MENU);
            // The scene name passed to the gate above matches the one CheckDisableBtn uses for
            // this button.
            SceneManager.ReturnToScene(SceneManager.SceneList.SystemOptions, SceneManager.Type.Object);
        }
        // 編成ボタン押下
        void OnClickBtnPrepare(GameObject go_)
        {
			// Toggles the prepare sub-menu and does not change scene, so the gate is not asked.
			SubMenuSwitch( SubMenuBase.MENU_TYPE.PREPARE );
        }
        // ショップボタン押下
        void OnClickBtnShop(GameObject go_)
        {
            // 遷移できなかったら終了
            if( m_checkMoveSceneDelegate("goods_list") == false )
            { return; }


            // Same gate, log and transition sequence as the option button, for the shop scene.
            Heaven.ToolLog.SetLogAction(LogActionDef.MYPAGE_SHOP);
            SceneManager.ReturnToScene(SceneManager.SceneList.Goods, SceneManager.Type.Object);
        }
        // チップトレードボタン押下
        void OnClickBtnChipTrade(GameObject go_)
        {
            // Toggles the exchange sub-menu; no scene change and no gate.
            SubMenuSwitch(SubMenuBase.MENU_TYPE.EXCHANGE);
        }
        // フレンドボタン押下
        void OnClickBtnFriend(GameObject go_)
        {
            // 遷移できなかったら終了
            if (m_checkMoveSceneDelegate("friend_list") == false)
            { return; }

            // Logged only once the gate allows the move.
            Heaven.ToolLog.SetLogAction(LogActionDef.MYPAGE_FRIEND);
            // The friend and emblem counts come from the data model, so the friend scene receives
            // the counts that drive this launcher's badge; from_guild_top is passed as 0.
            SceneManager.ReturnToScene(SceneManager.SceneList.FriendList, SceneManager.Type.Object, true, 0.3f, true, true, false, true,
                        new KeyValuePair<string, object>("friend_notification", m_dataModel.FriendNotificationNum),
                        new KeyValuePair<string, object>("emblem_notification", m_dataModel.EmblemNotificationNum),
                        new KeyValuePair<string, object>("from_guild_top", 0));
        }
        // フォースボタン押下
        void OnClickBtnForce(GameObject go_)
        {
            // 遷移できなかったら終了
            if (m_checkMoveSceneDelegate("guild_intro") == false)
            { return; }


            // The gate is asked with "guild_intro"; CheckDisableBtn disables this button in both
            // guild scenes.
            Heaven.ToolLog.SetLogAction(LogActionDef.SCENE_GUILD_INTRO);
            SceneManager.ReturnToScene(SceneManager.SceneList.GuildIntro, SceneManager.Type.Object);
        }
        // ユニットボタン押下
        void OnClickBtnUnit(GameObject go_)
        {
            // Toggles the unit sub-menu, which also opens by default when the menu opens.
            SubMenuSwitch(SubMenuBase.MENU_TYPE.UNIT);
        }
        // プレゼントボタン押下
        void OnClickBtnPresent(GameObject go_)
        {
            // 遷移できなかったら終了
            if (m_checkMoveSceneDelegate("present_box") == false)
            { return; }


            // Same gate, log and transition sequence as the other scene buttons, for the present
            // box.
            Heaven.ToolLog.SetLogAction(LogActionDef.MYPAGE_PRESENT_BOX);
            SceneManager.ReturnToScene(SceneManager.SceneList.PresentBox, SceneManager.Type.Object);
        }

        // 限定ガシャボタン押下
        void OnClickBtnSpecialGasha(GameObject go_)
        {
            // 遷移できなかったら終了
            if (m_checkMoveSceneDelegate(string.Empty) == false)
            { return; }

            // The gate is asked with an empty scene name here, not a gasha scene name.
            Heaven.ToolLog.SetLogAction(LogActionDef.MYPAGE_SPECIAL_GASHA);
            
            // Opens the gasha menu on the pickup tab with the group of the soonest-expiring gacha,
            // the value SetLimitGashaTimeCountDown last stored.
            SceneManager.ReturnToScene(SceneManager.SceneList.GashaMenu, SceneManager.Type.Object, true, 0.3f, true, true, false, true,
                        new KeyValuePair<string,object>("gasha_tab",GashaMenuPanel.INIT_COMMAND.PICKUP),  
                        new KeyValuePair<string, object>("gasha_default_group",specialGashaGGID));
        }

        // 割引限定ボタン押下
        void OnClickBtnSpecialStore(GameObject go_)
        {
            // No gate is asked; the purchase screen opens as an additive scene over the current
            // one.
            Heaven.ToolLog.SetLogAction(LogActionDef.MYPAGE_SPECIAL_STORE);
            
            // Offers are read fresh from the data model, so purchases recorded earlier are
            // reflected.
            var offers = m_dataModel.GetSpecialStoreOffer();

            // 課金画面へ遷移
            PurchaseCpMain.CreateAdditiveSceneSpecialOffer(
                offers,
                (cp) =>
                {
                    // When the purchase screen closes, the store countdown and badge are rebuilt
                    // from the model's current offers.
                    InitLimitTimeSpecialStore(m_dataModel.GetSpecialStoreOffer());
                },
                (offerID) =>
                {
                    // Each purchased offer id is recorded in the model before the close callback
                    // rebuilds the countdown.
                    m_dataModel.PurchasedSpecialStoreOffer(offerID);
                });
        }

        /// <summary>
        /// Default premium-button handler, used when no delegate was registered. It opens the
        /// premium-pack purchase scene with three callbacks: return to "my_page" after a successful
        /// purchase, open the mission window on the premium tab, or go to the chip trader; the last
        /// two are gated by CheckMoveScene.
        /// </summary>
        void OnClickBtnPremium(GameObject obj)
        {
            Heaven.ToolLog.SetLogAction(LogActionDef.MYPAGE_PREMIUM_PACK);

            // pp購入or更新（pp_state：0なら新規購入、それ以外なら更新）画面
            Action<StatusMissionView.TabType> jumpStatusMission = (startTab) =>
                {
                    // 報酬受け取り画面へ
                    StatusMissionWindow.Open(m_dataModel.PremiumPackState, m_dataModel.PremiumPackEnd, 
                        () =>
                        {
                        },
                        (count) =>
                        {
                        } , startTab);
                };
            // Opened as an additive scene, so the launcher stays loaded while it shows.
            PurchasePremiumPackMain.CreateAdditiveScene(
                (success) =>
                {
                    // A failed or cancelled purchase does nothing here.
                    if (success)
                    {
                        // After a purchase the gate is asked for "my_page" before returning there.
                        if (m_checkMoveSceneDelegate("my_page"))
                        {
                            SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object);
                        }
                    }
                }, 
                () =>
                {
                    // Opens the mission window on the premium tab, with state and end time taken
                    // from the current data model.
                    jumpStatusMission(StatusMissionView.TabType.Premium_Mission);
                }, 
                () =>
                {
                    // チップ交換へ遷移
                    if (m_checkMoveSceneDelegate("chip_trader"))
                    {
                        Heaven.ToolLog.SetLogAction(9007);
                        // Opens the chip trader on the SSChip trader type through the gate-checked
                        // transition.
                        SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true, new KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.SSChip));
                    }
                });
        }

        #endregion
    }
}
