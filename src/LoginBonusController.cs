/*
 * Shows the login bonus screen for the continuous, total, special and awakening stamp cards,
 * reading all data from LoginContext.m_stamp. InitWindowInfo must run first: it fills each
 * LoginBonusPanelView, sets the m_is_valid_* flags and collects character and voice names. In
 * login mode the voices are downloaded and loaded, and then each tap on the full-screen listener
 * advances GotoNextStatus through a fixed sequence of dialog and stamp-press steps that ends by
 * returning to MyPage. In menu mode no sequence runs. Instead a scrolling tab list is built from
 * TabState entries, and tab clicks switch the visible view through the Show*Info methods, which
 * share m_currentTabGroup and m_currentSpecialIdx.
 */
#define RECORD_ACTION_LOG

using UnityEngine;
using System.Collections.Generic;
using System;

// ログインボーナスコントローラー
public class LoginBonusController : MonoBehaviour
{
    // トップのメニューバーのメニューアイコンを親(Prefab部分を作る）
    [SerializeField]
    private Transform m_topMenuParent;

    // ボトムのメニューバーのメニューアイコンを親(Prefab部分を作る）
    [SerializeField]
    private Transform m_bottomMenuParent;

    // 連続ログインボーナスのビュー
    [SerializeField]
    private LoginBonusPanelView m_view_continue_bonus;

    // 累計ログインボーナスのビュー
    [SerializeField]
    private LoginBonusPanelView m_view_total_bonus;

    // カムバックマークを表示するスプライト
    [SerializeField]
    private GameObject m_obj_comeback_mark;

    // スペシャルログインボーナスのビュー
    [SerializeField]
    private LoginBonusPanelView m_view_special_bonus;

    // 覚醒ログインボーナスのビュー
    [SerializeField]
    private LoginBonusPanelView m_view_awaken_bonus;

    // 画面全体の受け付けに設定しているオブジェクト
    [SerializeField]
    private UIEventListener m_btn_screen;

    // 表示しているオブジェクトが一つも無い状態の時に見せておくもの
    [SerializeField]
    private GameObject m_null_tab_parent;

    // 連続ログインボーナスのタブ
    [SerializeField]
    private UIEventListener m_btn_tab_continue;

    // スペシャルログインボーナスのタブ
    [SerializeField]
    private UIEventListener m_btn_tab_special;

    // 覚醒ログインボーナスのタブ
    [SerializeField]
    private UIEventListener m_btn_tab_awaken;

    // ログインボーナス中にコメントを出す時のお題
    [SerializeField]
    private GameObject m_obj_title;

    // ログインログアウトログイン時にコメントダイアログを見せるウインドウ
    [SerializeField]
    private GameObject m_obj_dialog_login;

    // 覚醒時に見せる覚醒シリアルが書かれたスプライトオブジェクト
    [SerializeField]
    private GameObject m_obj_awake_sprite;

    // タブのスクロールビューさん
    [SerializeField]
    private NGUIScrollPanel m_scrollTabPanel;

    // カムバックのボーナス関連の有効性を表すフラグ
    private bool m_is_valid_comeback_bonus = false;

    // 連続ログインボーナス関連の有効性を表すフラグ
    private bool m_is_valid_continuous_bonus = false;

    // 累計ログインボーナス関連の有効性を表すフラグ
    private bool m_is_valid_total_bonus = false;

    // スペシャルログインボーナス関連の有効性を表すフラグ
    private bool m_is_valid_special_bonus = false;

    // 覚醒ログインボーナス関連の有効性を表すフラグ
    private bool m_is_valid_awaken_bonus = false;

    // ログインボーナス系のシーケンス状態
    public enum LOGIN_BONUS_SEQUENCE_STATE
    {
        /// <summary>
        /// The declared order is the order of the login sequence: each case in GotoNextStatus moves
        /// the state one step forward, and StartLoginBonus loops from the current value up to MAX.
        /// </summary>
        WAIT_INIT = 0,          // 初期化待ち
        INITED,                 // 初期化完了
        COMBACK_BONUS_SP_DIALOG,// カムバックボーナス特別ダイアログ
        CONTINUOUS_BONUS_DIALOG,// 連続ボーナスダイアログ
        CONTINUOUS_BONUS_PRESSED,// 連続ボーナス押下完了
        TOTAL_BONUS_DIALOG,     // 累計ボーナスダイアログ
        TOTAL_BONUS_PRESSED,    // 累計ボーナス押下完了
        SPECIAL_BONUS_DIALOG,   // スペシャルボーナスダイアログ
        SPECIAL_BONUS_PRESSED,  // スペシャルボーナス押下完了
        AWAKEN_BONUS_DIALOG,    // 継続覚醒ボーナスダイアログ
        AWAKEN_BONUS_PRESSED,   // 継続覚醒ボーナス押下完了
        EXIT,                   // 終了
        /// <summary>
        /// MAX is only a loop bound in StartLoginBonus; GotoNextStatus has no case for it.
        /// </summary>
        MAX,                    // MAX
    };

    // 現在のシーケンスの状態
    private LOGIN_BONUS_SEQUENCE_STATE m_status = LOGIN_BONUS_SEQUENCE_STATE.WAIT_INIT;

    // 現在表示しているビュー
    private LoginBonusPanelView m_current_window = null;

    // タブの状態リスト
    private List<TabState> m_tabStateList;

    /// <summary>
    /// One row of the menu-mode tab list; ShowWindowMenuMode creates the entries in display order
    /// and ReplaceContainerDelegate binds them to the scrolled row objects.
    /// </summary>
    private class TabState
    {
        /// <summary>
        /// Decides which Show*Info method the row's click handler calls.
        /// </summary>
        public TabGroup group;
        public string title;
        /// <summary>
        /// For special tabs this is groupIdx plus one; the list position, not this value, is what
        /// the scroll panel passes to ReplaceContainerDelegate.
        /// </summary>
        public int tabIdx;
        /// <summary>
        /// Index into LoginContext.m_stamp.special_stamp for special tabs; 0 for the single
        /// continue tab and the single awaken tab.
        /// </summary>
        public int groupIdx;
        /// <summary>
        /// ShowWindowMenuMode sets this on at most one entry, the starting tab; it is copied to the
        /// row's UIToggle when the row is bound.
        /// </summary>
        public bool toggleValue;

        /// <summary>
        /// Filled in when the scroll panel binds this entry to a row object, and null until then.
        /// </summary>
        public LoginBonusTabContainer view;
    }

    // ダウンロードマネージャ
    private CommonAssetManager m_downloadManager = null;
    // ヴォイスのキューリスト
    private List<string> m_voice_list_chara_name = new List<string>();

    // 連続ログインボーナスのキャラ名
    private string m_chara_continuous_bonus = string.Empty;
    // 連続ログインボーナスのボイスID
    private string m_voice_continuous_bonus = string.Empty;
    // 累計ログインボーナスのキャラ名
    private string m_chara_total_bonus = string.Empty;
    // 累計ログインボーナスのボイスID
    private string m_voice_total_bonus = string.Empty;
    // スペシャルログインボーナスのキャラ名
    private string m_chara_special_bonus = string.Empty;
    // スペシャルログインボーナスのボイスID
    private string m_voice_special_bonus = string.Empty;
    // 覚醒ログインボーナスのキャラ名
    private string m_chara_awake_bonus = string.Empty;
    // 覚醒ログインボーナスのボイスID
    private string m_voice_awake_bonus = string.Empty;

    // 次にもらえる蟲姫コンティニュー系
    private int m_next_medama_continuous;

    // 次にもらえる蟲姫イベント系
    private int m_next_medama_event;

    // 次にもらえる蟲姫覚醒系
    private int m_next_medama_awake;

    // 現在のタブグループ
    private TabGroup m_currentTabGroup;

    // 現在のスペシャルボーナスのインデックス
    private int m_currentSpecialIdx;

    // ボイス再生などの再生リストを作成するかどうか
    private bool m_isCreateVoiceList; 

    /// <summary>
    /// Which of the three tabbed panel views a tab opens; the total bonus card has no group of its
    /// own.
    /// </summary>
    enum TabGroup
    {
        CONTINUE,
        SPECIAL,
        AWAKE,
    }

    /// <summary>
    /// Unloads every non-empty character voice that InitWindowInfo collected; in menu mode no names
    /// are added, so nothing is unloaded.
    /// </summary>
    void OnDestroy()
    {
        // ボイスのアンロードを行う
        if (m_voice_list_chara_name != null)
        {
            for ( int i = 0; i < m_voice_list_chara_name.Count; ++i)
            {
                // Empty entries are skipped here and in DownloadLoadVoiceCue, so loading and
                // unloading walk the same names.
                if (m_voice_list_chara_name[i] != string.Empty)
                {
                    VoiceManager.UnloadStoryVoice(m_voice_list_chara_name[i]);
                }
            }
        }
    }

    // ウインドウ情報を初期化します
    public void InitWindowInfo( bool is_create_voice_list)
    {
        // 再生リストフラグ
        m_isCreateVoiceList = is_create_voice_list;

        // ストアの情報がない時は、この処理は行わない
        if ( LoginContext.m_stamp == null)
        {
            // With no stamp data the method ends here, leaving every flag false and m_status at
            // WAIT_INIT, so GotoNextStatus matches no case and each tap returns true without
            // change.
            return;
        }
        // ヴォイス用のキュー名を入れておくリストを作成する
        m_voice_list_chara_name = new List<string>();

        // 連続ログインのボーナス情報を設定する
        if ( m_view_continue_bonus != null && LoginContext.m_stamp.continue_stamp_day > 0)
        {
            // カムバックマークを見せるかフラグを見る
            m_obj_comeback_mark.gameObject.SetActive(LoginContext.m_stamp.is_comeback == 1);

            // 継続タブのボタンは隠しておく
            m_btn_tab_continue.gameObject.SetActive(false);

            // 連続のログインボーナスの情報を取ってくる
            string image_path = string.Empty;
            // These locals receive the ref outputs of the LoginContext getter and are reused for
            // the total bonus below.
            string start_date_str = string.Empty;
            string chara_name = string.Empty;
            string voice_id = string.Empty;

            // 次にもらえる蟲姫ItemListIDを取得する
            List<SSvLoginStampDetail> lst_continuous_bonus = LoginContext.GetContinuousLoginStampDetail(ref image_path, ref start_date_str, ref chara_name, ref voice_id, ref m_next_medama_continuous);

            // デイリー配布が有るか無いかを調べる
            SSvPrizepack prizePack = null;
            // Only the first daily prize pack is passed to the view; with a null or empty array
            // prizePack stays null.
            if (LoginContext.m_stamp.daily_pp != null && LoginContext.m_stamp.daily_pp.Length > 0)
            {
                prizePack = LoginContext.m_stamp.daily_pp[0];
            }

            // 連続ボーナスの情報を設定する
            m_is_valid_comeback_bonus = (LoginContext.m_stamp.is_comeback == 1);

            // Fills the continuous card with the comeback flag, both day counts, the title from
            // LoginContext and the detail list fetched above.
            m_view_continue_bonus.InitContinuousBonus(
                m_is_valid_comeback_bonus,
                LoginContext.m_stamp.day_continue,
                LoginContext.m_stamp.continue_stamp_day,
                image_path,
                start_date_str,
                LoginContext.GetContinueLoginTitleName(),
                lst_continuous_bonus,
                prizePack,
                Localization.Get("LOGIN_LABEL_COUNT_LATEST"));

            // Voices are only recorded in login mode, and only when both a character and a voice
            // id came back; the name goes to the load list and the pair is kept for playback in
            // GotoNextStatus.
            if (is_create_voice_list == true && chara_name != string.Empty && voice_id != string.Empty)
            {
                m_voice_list_chara_name.AddSafely(chara_name);
                m_chara_continuous_bonus = chara_name;
                m_voice_continuous_bonus = voice_id;
            }

            // Set whenever continue_stamp_day is positive, whether or not a voice or a daily pack
            // exists; the total bonus below is only read inside this branch.
            m_is_valid_continuous_bonus = true;

            // 累積ログインボーナスの情報を取ってくる
            chara_name = string.Empty;
            // Reset so the voice check below only sees values written by the total getter, not
            // those left from the continuous one.
            voice_id = string.Empty;

            // Starts at -1, so unless the getter sets it to 0 the total bonus counts as finished
            // and the sequence skips it.
            int is_finish_total = -1;
            List<SSvLoginStampTotal> lst_total_bonus = LoginContext.GetTotalLoginStampDetail(ref is_finish_total, ref start_date_str, ref chara_name, ref voice_id);

            if (lst_total_bonus != null && lst_total_bonus.Count > 0)
            {
                // The total card is filled even when finished; only m_is_valid_total_bonus decides
                // whether the sequence shows its dialog and stamp.
                m_view_total_bonus.InitTotalBonus(LoginContext.m_stamp.day_total, is_finish_total, lst_total_bonus);

                if (is_create_voice_list == true && chara_name != string.Empty && voice_id != string.Empty)
                {
                    m_voice_list_chara_name.AddSafely(chara_name);
                    m_chara_total_bonus = chara_name;
                    m_voice_total_bonus = voice_id;
                }

                // Valid only when is_finish_total is exactly 0; the -1 default or any other value
                // keeps it false.
                m_is_valid_total_bonus = (is_finish_total == 0);
            }
        }

        // スペシャルログインのボーナス情報を設定する
        m_currentSpecialIdx = 0;
        // Only the first special entry is checked here, and the Length test keeps index 0 in range
        // for an empty array; later entries are reached one at a time by GotoNextStatus through
        // m_currentSpecialIdx.
        if (m_view_special_bonus != null && LoginContext.m_stamp.special_stamp.Length > m_currentSpecialIdx && LoginContext.m_stamp.special_stamp[m_currentSpecialIdx].special_stamp_day > 0)
        {
            SetViewSpecialBonus(m_currentSpecialIdx, m_isCreateVoiceList);
        }

        // 覚醒ログインのボーナス情報を設定する
        if (m_view_awaken_bonus != null && LoginContext.m_stamp.awake_stamp_day > 0)
        {

            m_btn_tab_awaken.gameObject.SetActive(false);


            // With no detail rows the awaken view is left unfilled and m_is_valid_awaken_bonus
            // stays false, even though awake_stamp_day is positive.
            if (LoginContext.m_stamp.awake_stamp_detail != null && LoginContext.m_stamp.awake_stamp_detail.Length > 0)
            {
                // 次にもらえる蟲姫ItemListIDを取得する
                string start_date_str = string.Empty;

                // 覚醒ログインボーナスの情報を取ってくる
                string image_path = string.Empty;
                string chara_name = string.Empty;
                string voice_id = string.Empty;
                // Also writes m_next_medama_awake, which ShowWindowMenuMode compares with the
                // other two next values to choose the starting tab.
                List<SSvLoginStampDetail> lst_awake_bonus = LoginContext.GetAwakeLoginStampDetail(ref image_path, ref start_date_str, ref chara_name, ref voice_id, ref m_next_medama_awake);
                m_view_awaken_bonus.InitSpecialBonus(LoginContext.m_stamp.awake_stamp_day, image_path, start_date_str, LoginContext.GetAwakeLoginTitleName(), lst_awake_bonus, Localization.Get("LOGIN_LABEL_AWAKE_COUNT_LATEST"));

                if (is_create_voice_list == true && chara_name != string.Empty && voice_id != string.Empty)
                {
                    m_voice_list_chara_name.AddSafely(chara_name);
                    m_chara_awake_bonus = chara_name;
                    m_voice_awake_bonus = voice_id;
                }

                m_is_valid_awaken_bonus = true;
            }
        }
        // Marks the data as ready so StartLoginBonus can begin from this state; it is reached even
        // when no bonus is valid, and then the steps return false and the first tap's loop skips
        // forward over them.
        m_status = LOGIN_BONUS_SEQUENCE_STATE.INITED;
    }

    // スペシャルボーナスのビューを設定します
    private void SetViewSpecialBonus(int specialIdx_, bool isCreateVoiceList_)
    {
        // 継続タブを見せないようにする
        m_btn_tab_continue.gameObject.SetActive(false);

        // スペシャルログインのボーナス情報を設定する
        SSvLoginStampSpecial special_data = LoginContext.m_stamp.special_stamp[specialIdx_];
        // Fills the one special view with entry specialIdx_. It is called for index 0 at init, for
        // each later index during the sequence, and by ShowSpecialInfo when a tab picks an entry,
        // so the view holds one entry at a time. Entries without detail rows leave the view and
        // the flag as they were.
        if (special_data.special_stamp_detail != null && special_data.special_stamp_detail.Length > 0)
        {
            string image_path = string.Empty;
            string start_date_str = string.Empty;
            string chara_name = string.Empty;
            string voice_id = string.Empty;
            List<SSvLoginStampDetail> lst_special_bonus = LoginContext.GetSpecialLoginStampDetail(ref image_path, ref start_date_str, ref chara_name, ref voice_id, ref m_next_medama_event, specialIdx_);
            m_view_special_bonus.InitSpecialBonus(special_data.special_stamp_day, image_path, start_date_str, LoginContext.GetSpecialLoginTitleName(specialIdx_), lst_special_bonus, Localization.Get("LOGIN_LABEL_EVENT_COUNT_LATEST"));

            // The holding period is only shown when both the start and the end are positive.
            if (special_data.sp_stamp_st > 0 && special_data.sp_stamp_en > 0)
            {
                //開催期間表示
                m_view_special_bonus.SetEndtime(special_data.sp_stamp_st, special_data.sp_stamp_en);
            }
            // The timer object's active state doubles as the condition for starting the countdown,
            // so a zero or negative sp_stamp_next hides it and starts no timer.
            m_view_special_bonus.m_obj_timer.SetActive(special_data.sp_stamp_next > 0);
            if (m_view_special_bonus.m_obj_timer.activeSelf)
            {
                // リセット時刻表示
                 CountdownTimer.SetTimer(m_view_special_bonus.gameObject, TimeManager.CurrentTime, special_data.sp_stamp_next,
                     CountdownTimer.TIMETYPE.SEC, (remainingSec) =>
                    {
                        long lngDwnSec = remainingSec;
                        // Receives the remaining seconds; the label gets the hour, minute and
                        // second parts as two-digit fields, all computed from lngDwnSec, which is
                        // passed by ref to each CalcTime call in that order.
                        m_view_special_bonus.m_txt_timer.text = string.Format("{0:D2}:{1:D2}:{2:D2}", CountdownTimer.CalcTime(CountdownTimer.TIMETYPE.HOUR, ref lngDwnSec), CountdownTimer.CalcTime(CountdownTimer.TIMETYPE.MIN, ref lngDwnSec), CountdownTimer.CalcTime(CountdownTimer.TIMETYPE.SEC, ref lngDwnSec));    
                     });
            }

            // A later entry with a voice replaces the pair kept from an earlier one, so playback
            // in GotoNextStatus uses the entry just set up; ShowSpecialInfo passes false, so tab
            // switches record no voices.
            if (isCreateVoiceList_ == true && chara_name != string.Empty && voice_id != string.Empty)
            {
                m_voice_list_chara_name.AddSafely(chara_name);
                m_chara_special_bonus = chara_name;
                m_voice_special_bonus = voice_id;
            }

            // Set once any entry has detail rows, and not cleared when a later entry has none.
            m_is_valid_special_bonus = true;
        }
    }

    // ログイン完了時のメニューから呼ばれた場合に
    // ウインドウを設定（初回ログインを除く）
    public void ShowWindowMenuMode()
    {
        // ウインドウ情報を設定する
        InitWindowInfo(false);

        // ログイン時のダイアログを閉じ、上部中央のタイトルを表示させる
        m_obj_dialog_login.SetActive( false );
        // In menu mode InitWindowInfo ran without voices, the login dialog is hidden, the
        // awakening sprite is shown, and no tap sequence starts.
        m_obj_awake_sprite.SetActive(true);
        m_obj_title.SetActive( false );

        // メニューバー生成
        MenuBarManager.CreateMenuBar(m_topMenuParent, m_bottomMenuParent,
            Localization.Get("LOGIN_BONUS_CONFIRM_TITLE"),
            Localization.Get("LOGIN_BONUS_CONFIRM_SUB_TITLE"),
            () => {
                // 前のシーンに戻る
                SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
                SceneManager.BackScene();
            },
            () => {
                // 蟲の巣に戻るパターンはこっち
                SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object,
                    true,   // hasSEList
                    0.3f,   // fadeTime
                    true,   // useLoading
                    true,   // canBgmTrasition
                    false,  // anyway
                    true    // wipe  
                );
            },
            0);


        // 最初は見せるもの隠しておく
        m_null_tab_parent.SetActive(true);
        // All three tab buttons are hidden; tabs here are rows of m_scrollTabPanel built from
        // m_tabStateList.
        m_btn_tab_continue.gameObject.SetActive(false);
        m_btn_tab_special.gameObject.SetActive(false);
        m_btn_tab_awaken.gameObject.SetActive(false);


        // Rebuilt on each call, with entries added in the order continue, special entries, awaken,
        // which is the row order handed to the scroll panel.
        m_tabStateList = new List<TabState>();

        if (m_is_valid_continuous_bonus)
        {
            var state = new TabState();

            state.group = TabGroup.CONTINUE;
            state.title = "ログインボーナス";
            state.tabIdx = 0;
            state.groupIdx = 0;       // 継続ログインボーナスの場合、1つしかないので0で固定する
            state.toggleValue = false;
            m_tabStateList.Add(state);
            // Each valid card gets PressStamp_Continuous(false), the opposite of the true call the
            // login sequence makes; the total card follows the continuous one because it has no
            // tab.
            m_view_continue_bonus.PressStamp_Continuous(false);

            if (m_is_valid_total_bonus)
            {
                m_view_total_bonus.PressStamp_Continuous(false);
            }
        }

        // Position of the first special row: 1 when a continue tab was added, 0 otherwise.
        int firstSpecialTabIdx = m_tabStateList.Count;
        if (m_is_valid_special_bonus)
        {
            // One tab per special entry, even though only the first entry's day count was checked;
            // all of these tabs share m_view_special_bonus.
            for(int i = 0; i < LoginContext.m_stamp.special_stamp.Length; ++i)   // スペシャルが配列で来るので。
            {
                var state = new TabState();
                state.group = TabGroup.SPECIAL;
                state.title = LoginContext.m_stamp.special_stamp[i].title;
                state.tabIdx = 1 + i;
                state.groupIdx = i;
                state.toggleValue = false;
                m_tabStateList.Add(state);
            }
            m_view_special_bonus.PressStamp_Continuous(false);
        }

        if (m_is_valid_awaken_bonus)
        {
            var state = new TabState();

            state.group = TabGroup.AWAKE;
            state.title = "覚醒ボーナス";
            // Awaken always takes the last position, which is why later code reaches it with Count
            // - 1.
            state.tabIdx = m_tabStateList.Count;
            state.groupIdx = 0;       // 覚醒ログインボーナスの場合、1つしかないので0で固定する
            state.toggleValue = false;
            m_tabStateList.Add(state);
            m_view_awaken_bonus.PressStamp_Continuous(false);
        }



        // Chooses the starting view from the three next values, favouring the smallest positive
        // one. Example: awake 5, event 3 and continuous 2 give event < awake and then continuous <
        // event, so the continue tab opens; with awake 3 and event 3 the first test fails and
        // continuous is compared with awake instead.
        if (m_next_medama_awake > 0)
        {
            // 次にもらえるのが、一つ以上あるので、さらにしぼこみ
            if (m_next_medama_event > 0 && m_next_medama_event < m_next_medama_awake)
            {
                // 次にもらえる継続とイベントがあるので、しぼりこみ
                if (m_next_medama_continuous > 0 && m_next_medama_continuous < m_next_medama_event)
                {
                    // 次にもらえるのが継続ログインボーナス
                    ShowContinueInfo();
                    m_tabStateList[0].toggleValue = true;
                }
                else
                {
                    // 次にもらえるのがイベントログインボーナス
                    ShowSpecialInfo();
                    // When continuous and event are equal, the strict < above sends the tie here,
                    // so the special view opens.
                    if (m_is_valid_special_bonus)
                    {
                        // The first special tab comes right after the continue tab, when there is
                        // one.
                        m_tabStateList[firstSpecialTabIdx].toggleValue = true;
                    }
                }
            }
            else if (m_next_medama_continuous > 0 && m_next_medama_continuous < m_next_medama_awake)
            {
                // 次にもらえる継続とイベントがあるので、しぼりこみ
                if (m_next_medama_event > 0 && m_next_medama_event <= m_next_medama_continuous)
                {
                    // 次にもらえるのがイベントログインボーナス
                    ShowSpecialInfo();
                    if (m_is_valid_special_bonus)
                    {
                        m_tabStateList[firstSpecialTabIdx].toggleValue = true;
                    }
                }
                else
                {
                    // 次にもらえるのが継続ログインボーナス
                    ShowContinueInfo();
                    m_tabStateList[0].toggleValue = true;
                }
            }
            // 覚醒ログインタブはそのまま
            else
            {
                // 次にもらえるのが覚醒ログインボーナス
                ShowAwakeInfo();
                if (m_is_valid_awaken_bonus)
                {
                    m_tabStateList[m_tabStateList.Count - 1].toggleValue = true;
                }
            }
        }
        else if (m_next_medama_event > 0)
        {
            // 継続タブが最初のタブか、イベントタブが最初のタブなので、その二つで調べればいい
            if (m_next_medama_continuous > 0 && m_next_medama_continuous < m_next_medama_event)
            {
                // 次にもらえるのが継続ログインボーナス
                ShowContinueInfo();
                m_tabStateList[0].toggleValue = true;
            }
            else
            {
                // 次にもらえるのがイベントログインボーナス
                ShowSpecialInfo();
                if (m_is_valid_special_bonus)
                {
                    m_tabStateList[firstSpecialTabIdx].toggleValue = true;
                }
            }
        }
        else if (m_next_medama_continuous > 0)
        {
            // 次にもらえるのが継続ログインボーナス
            ShowContinueInfo();
            m_tabStateList[0].toggleValue = true;
        }
        else
        {
            // No next value is positive, so the code falls back to the first valid bonus in the
            // order awaken, special, continue.
            if (m_is_valid_awaken_bonus)
            {
                ShowAwakeInfo();
                if (m_is_valid_awaken_bonus)
                {
                    m_tabStateList[m_tabStateList.Count - 1].toggleValue = true;
                }
            }
            else if (m_is_valid_special_bonus)
            {
                ShowSpecialInfo();
                if (m_is_valid_special_bonus)
                {
                    m_tabStateList[firstSpecialTabIdx].toggleValue = true;
                }
            }
            else if (m_is_valid_continuous_bonus)
            {
                ShowContinueInfo();
                m_tabStateList[0].toggleValue = true;
            }
        }

        // Runs after the starting view was chosen above; the Show*Info call there has already set
        // which view objects are active.
        m_view_continue_bonus.WindowIn();
        m_view_special_bonus.WindowIn();
        m_view_awaken_bonus.WindowIn();

        // The delegate is assigned before StartLoad, which receives the row count, so it is in
        // place when the panel starts binding rows.
        m_scrollTabPanel.ReplaceDelegate = ReplaceContainerDelegate;
        m_scrollTabPanel.StartLoad(m_tabStateList.Count);
    }

    private void ReplaceContainerDelegate(int prevIdx_, int nextIdx_, GameObject go_)
    {
       // Binds row object go_ to entry nextIdx_ of m_tabStateList by giving it a title, a click
       // handler for its group and its toggle state; rows without a LoginBonusTabContainer are
       // left untouched.
       var cont = go_.GetComponent<LoginBonusTabContainer>();
       if (cont != null)
       {
           // Stored so the entry knows which row object currently shows it.
           m_tabStateList[nextIdx_].view = cont;

           cont.TitleText.text = m_tabStateList[nextIdx_].title;
           switch (m_tabStateList[nextIdx_].group)
           {
               case TabGroup.CONTINUE:
                   cont.EventListener.onClick = (btn) =>
                       {
                           // A tap on the tab already shown plays no sound and does nothing.
                           if (m_currentTabGroup != TabGroup.CONTINUE)
                           {
                               SeManager.PlaySE(SECommonDef.BUTTON_TAP, false);
                               ShowContinueInfo();
                           }
                       };
                   break;

               case TabGroup.SPECIAL:
                   cont.EventListener.onClick = (btn) =>
                   {
                       // Special tabs share one group, so a tap is ignored only when the same
                       // entry is already shown; picking another entry stores its groupIdx before
                       // ShowSpecialInfo refills the view.
                       if (m_currentTabGroup != TabGroup.SPECIAL || m_currentSpecialIdx != m_tabStateList[nextIdx_].groupIdx)
                       {
                           SeManager.PlaySE(SECommonDef.BUTTON_TAP, false);
                           m_currentSpecialIdx = m_tabStateList[nextIdx_].groupIdx;
                           ShowSpecialInfo();
                       }
                   };
                   break;

               case TabGroup.AWAKE:
                   cont.EventListener.onClick = (btn) =>
                       {
                           if (m_currentTabGroup != TabGroup.AWAKE)
                           {
                               SeManager.PlaySE(SECommonDef.BUTTON_TAP, false);
                               ShowAwakeInfo();
                           }
                       };
                   break;
           }

           // The toggle lives on the listener's own object; only the starting tab chosen in
           // ShowWindowMenuMode gets true.
           cont.EventListener.gameObject.GetComponent<UIToggle>().value = m_tabStateList[nextIdx_].toggleValue;
       }
    }

    public void ShowContinueInfo()
    {
        // Switches menu mode to the continuous card: the view becomes active only if it is valid,
        // the other two are hidden, and m_currentTabGroup is updated for the tab handlers.
        m_view_continue_bonus.ShowCharacterTexture();
        m_view_continue_bonus.gameObject.SetActive(m_is_valid_continuous_bonus);
        m_view_special_bonus.gameObject.SetActive(false);
        m_view_awaken_bonus.gameObject.SetActive(false);

        m_currentTabGroup = TabGroup.CONTINUE;
    }

    public void ShowSpecialInfo()
    {
        // Refills the special view for m_currentSpecialIdx without recording voices, then shows it
        // only if a special entry was valid and hides the other views.
        SetViewSpecialBonus(m_currentSpecialIdx, false);

        m_view_special_bonus.PressStamp_Continuous(false);
        m_view_special_bonus.ShowCharacterTexture();

        m_view_continue_bonus.gameObject.SetActive(false);
        m_view_special_bonus.gameObject.SetActive(false);
        m_view_special_bonus.gameObject.SetActive(m_is_valid_special_bonus);
        m_view_awaken_bonus.gameObject.SetActive(false);

        m_currentTabGroup = TabGroup.SPECIAL;
    }

    public void ShowAwakeInfo()
    {
        // Shows only the awaken view, and only if it is valid, and records AWAKE so a repeated tap
        // on its tab is ignored.
        m_view_awaken_bonus.ShowCharacterTexture();

        m_view_continue_bonus.gameObject.SetActive(false);
        m_view_special_bonus.gameObject.SetActive(false);
        m_view_awaken_bonus.gameObject.SetActive(m_is_valid_awaken_bonus);

        m_currentTabGroup = TabGroup.AWAKE;
    }

        

    // ログイン・ログアウト再ログイン時に呼ばれた場合に
    // ウインドウを設定（初回ログインを除く）
    public void ShowWindowLoginMode()
    {
        // ウインドウ情報を設定する
        InitWindowInfo( true );

        // ログイン時のダイアログ表示、上部中央のタイトルを非表示にする
        m_obj_awake_sprite.SetActive( false );

        // ボイスのロードを行う
        DownloadLoadVoiceCue();
    }


    // キューデータをダウンロードします
    private void DownloadLoadVoiceCue()
    {
        // 設定しているキューすべて取ってくる
        List<string> pathList = new List<string>();
        // Maps each non-empty character name to its cue sheet path for the download; the names
        // stay in m_voice_list_chara_name for loading afterwards.
        if (m_voice_list_chara_name != null)
        {
            for (int i = 0; i < m_voice_list_chara_name.Count; i++)
            {
                if (m_voice_list_chara_name[i] != string.Empty)
                {
                    pathList.AddSafely(AssetPathUtil.StoryVoiceToCueSheetPath(m_voice_list_chara_name[i]));
                }
            }
        }

        // ダウンロードするものがあるか？
        if (pathList.Count > 0)
        {
            // ダウンロードマネージャにダウンロードを通知する
            m_downloadManager = new CommonAssetManager(pathList, true);
            // Loading and the start of the sequence both happen inside the completion callback, so
            // the voices are loaded after the download and before the first dialog.
            m_downloadManager.DownloadStart(() =>
            {
                // ダウンロード完了時

                // ここでキューのロードを行う
                for (int i = 0; i < m_voice_list_chara_name.Count; i++)
                {
                    if (m_voice_list_chara_name[i] != string.Empty)
                    {
                        VoiceManager.LoadStoryVoice(m_voice_list_chara_name[i]);
                    }
                }

                // ログインボーナスの開始
                StartLoginBonus();
            });
        }
        else
        {
            // ログインボーナスの開始
            StartLoginBonus();
        }
    }

    private void StartLoginBonus()
    {
        // ログイン時のダイアログ表示、上部中央のタイトルを表示
        m_obj_title.SetActive(true);

        // Each tap calls GotoNextStatus until a step returns true, so steps for invalid bonuses
        // are skipped within the same tap. Example: from INITED with no comeback but a valid
        // continuous bonus, INITED returns false, then COMBACK_BONUS_SP_DIALOG shows the
        // continuous dialog and returns true, which ends the loop.
        m_btn_screen.onClick = (btn) =>
        {
            // Runs at most MAX minus the starting status times; from INITED that is 12 - 1 = 11
            // calls.
            for (int i = (int)m_status, status_num = (int)LOGIN_BONUS_SEQUENCE_STATE.MAX; i < status_num; ++i)
            {
                if (GotoNextStatus())
                {
                    break;
                }
            }
        };
        // Runs the first step at once without a tap, so the first dialog appears as soon as the
        // sequence starts.
        m_btn_screen.onClick.Invoke(null);

        m_btn_screen.gameObject.SetActive(true);
        // The collider is enabled after the first step has run; the final step disables it and
        // hides the object again.
        m_btn_screen.GetComponent<BoxCollider>().enabled = true;
    }

    // ボタンプッシュ時の状態遷移及び処理を実行する関数
    private bool GotoNextStatus()
    {
        // Each case first advances m_status and then returns true when it showed something and the
        // tap should stop there, or false so the caller's loop moves straight on to the next
        // state. States without a case, such as WAIT_INIT and EXIT, fall through to return true.
        if( null==m_view_continue_bonus ||
            null==m_view_continue_bonus ||
            null==m_view_continue_bonus)
        {
            // With no continuous view nothing advances, and the tap ends with the state unchanged.
            return true;
        }

        // Switches the full-size view. The first view comes in with WindowIn; later ones slide the
        // current view out and the target in. m_current_window remembers which view is shown, and
        // a null target changes nothing.
        Action<LoginBonusPanelView> MoveWindow = (tgt_window) =>
        {
            if (tgt_window != null)
            {
                if (m_current_window == null)
                {
                    tgt_window.WindowIn();
                }
                else
                {
                    m_current_window.MoveWindowOut(false, null);
                    tgt_window.MoveWindowIn(false, null);
                }
                m_current_window = tgt_window;
            }
        };

        switch ( m_status)
        {
        case LOGIN_BONUS_SEQUENCE_STATE.INITED:
            // ログイン時のダイアログ初期化が終わったので、カムバックボーナスのダイアログに移行
            m_status = LOGIN_BONUS_SEQUENCE_STATE.COMBACK_BONUS_SP_DIALOG;
            // カムバックボーナスの特別ダイアログが有効かどうかのチェック
            if( m_is_valid_continuous_bonus && m_is_valid_comeback_bonus)
            {
                // A comeback brings in the continuous view with the welcome-back dialog first; the
                // next state then skips MoveWindow because this view is already current.
                MoveWindow(m_view_continue_bonus);
                m_view_continue_bonus.ShowDialogWelcomeBack();
                m_view_continue_bonus.ShowTitle();
                return true;
            }
            return false;

        case LOGIN_BONUS_SEQUENCE_STATE.COMBACK_BONUS_SP_DIALOG:
            // カムバックボーナスの特別ダイアログの処理が終わったので次は、連続ボーナスダイアログ
            m_status = LOGIN_BONUS_SEQUENCE_STATE.CONTINUOUS_BONUS_DIALOG;
            // 連続ボーナスが有効かどうかのチェック
            if (m_is_valid_continuous_bonus)
            {
                if (!m_is_valid_comeback_bonus)
                {
                    MoveWindow(m_view_continue_bonus);
                    m_view_continue_bonus.ShowTitle();
                }
                
                // ダイアログを見せる
                m_view_continue_bonus.ShowCharacterTexture();
                // Shows today's message, and plays the voice only if one was recorded in login
                // mode.
                m_view_continue_bonus.ShowDialogMsgToday();

                // ボイスが有ればボイスを再生させる
                if (m_chara_continuous_bonus != string.Empty && m_voice_continuous_bonus != string.Empty)
                {
                    VoiceManager.PlayStoryVoice(m_chara_continuous_bonus, m_voice_continuous_bonus);
                }

                return true;
            }
            return false;

        case LOGIN_BONUS_SEQUENCE_STATE.CONTINUOUS_BONUS_DIALOG:
            // 連続ボーナスダイアログの処理が終わったので、次は、連続ボーナスダイアログで押す方の処理
            m_status = LOGIN_BONUS_SEQUENCE_STATE.CONTINUOUS_BONUS_PRESSED;

            // 連続ボーナスが有効な場合
            if (m_is_valid_continuous_bonus)
            {
                // ダイアログで押した扱いにしてあげる
                m_view_continue_bonus.PressStamp_Continuous(true);
                // Pressing the stamp is a separate step from the dialog, so the stamp only appears
                // on the tap after the message.
                return true;
            }
            return false;

        case LOGIN_BONUS_SEQUENCE_STATE.CONTINUOUS_BONUS_PRESSED:
            // 連続ログインボーナスの処理が終わったので次は、累計ログインボーナス
            m_status = LOGIN_BONUS_SEQUENCE_STATE.TOTAL_BONUS_DIALOG;

            // 累計ログインボーナスが有効かどうかの表示
            if (m_is_valid_continuous_bonus && m_is_valid_total_bonus)
            {
                // ダイアログを見せる
                m_view_total_bonus.ShowCharacterTexture();
                // The total card is not moved in with MoveWindow; it is used while the continuous
                // view is current, which is why it also requires the continuous flag.
                m_view_total_bonus.ShowDialogMsgToday();
                
                // ボイスが有ればボイスを再生させる
                if (m_chara_total_bonus != string.Empty && m_voice_total_bonus != string.Empty)
                {
                    VoiceManager.PlayStoryVoice(m_chara_total_bonus, m_voice_total_bonus);
                }

                return true;
            }
            return false;

        case LOGIN_BONUS_SEQUENCE_STATE.TOTAL_BONUS_DIALOG:
            // TOTAL_BONUS_DIALOGの処理が終わったので、次はTOTAL_BONUS_PRESSEDの処理
            m_status = LOGIN_BONUS_SEQUENCE_STATE.TOTAL_BONUS_PRESSED;
            
            // 累計ログインボーナスが継続中かを判定する
            if (m_is_valid_continuous_bonus && m_is_valid_total_bonus)
            {
                // ダイアログで押した扱いにしてあげる
                m_view_total_bonus.PressStamp_Continuous(true);
                return true;
            }
            return false;

        case LOGIN_BONUS_SEQUENCE_STATE.TOTAL_BONUS_PRESSED:
            // 累計ログインボーナスの処理が終わったので、次は、スペシャルログインボーナスを処理する
            m_status = LOGIN_BONUS_SEQUENCE_STATE.SPECIAL_BONUS_DIALOG;

            // スペシャルログインボーナスが継続中かを判定する
            if (m_is_valid_special_bonus)
            {
                // MoveWindow slides out whichever view was shown last, or brings the special view
                // straight in if none was shown.
                MoveWindow(m_view_special_bonus);
                // ダイアログを見せる
                m_view_special_bonus.ShowCharacterTexture();
                m_view_special_bonus.ShowDialogMsgToday();
                m_view_special_bonus.ShowTitle();

                // ボイスが有ればボイスを再生させる
                if (m_chara_special_bonus != string.Empty && m_voice_special_bonus != string.Empty)
                {
                    VoiceManager.PlayStoryVoice(m_chara_special_bonus, m_voice_special_bonus);
                }

                return true;
            }
            return false;

        case LOGIN_BONUS_SEQUENCE_STATE.SPECIAL_BONUS_DIALOG:
            // SPECIAL_BONUS_DIALOGの処理が終わったので、次はSPECIAL_BONUS_PRESSEDの処理
            m_status = LOGIN_BONUS_SEQUENCE_STATE.SPECIAL_BONUS_PRESSED;

            // スペシャルログインボーナスが継続中かを判定する
            if (m_is_valid_special_bonus)
            {
                // ダイアログで押した扱いにしてあげる
                m_view_special_bonus.PressStamp_Continuous(true);
                return true;
            }
            return false;

        case LOGIN_BONUS_SEQUENCE_STATE.SPECIAL_BONUS_PRESSED:
            // スペシャルログインボーナスの処理が終わったので、次は、覚醒ログインボーナスを処理する
            // 複数のスペシャルログインボーナスがある場合、次のスペシャルログインボーナスに遷移する

            m_currentSpecialIdx++;

            // While more special entries remain, the state goes back to SPECIAL_BONUS_DIALOG, so
            // the dialog and press steps repeat for each entry. Example: with two entries, entry 0
            // is shown and pressed, the increment gives 1 and 2 > 1, so entry 1 is loaded into the
            // same view; after its press the index becomes 2, 2 > 2 fails, and the sequence moves
            // on to awakening.
            if (LoginContext.m_stamp.special_stamp.Length > m_currentSpecialIdx)
            {
                // 次のスペシャルログインボーナス
                m_status = LOGIN_BONUS_SEQUENCE_STATE.SPECIAL_BONUS_DIALOG;

                // スペシャルログインボーナスが継続中かを判定する
                if (m_is_valid_special_bonus)
                {
                    SetViewSpecialBonus(m_currentSpecialIdx, m_isCreateVoiceList);
                    // The same view is reused, so MoveWindowIn is called directly instead of
                    // MoveWindow, and m_current_window stays the special view.
                    m_view_special_bonus.MoveWindowIn(true, null);

                    // ダイアログを見せる
                    m_view_special_bonus.ShowCharacterTexture();
                    m_view_special_bonus.ShowDialogMsgToday();
                    m_view_special_bonus.ShowTitle();

                    // ボイスが有ればボイスを再生させる
                    if (m_chara_special_bonus != string.Empty && m_voice_special_bonus != string.Empty)
                    {
                        VoiceManager.PlayStoryVoice(m_chara_special_bonus, m_voice_special_bonus);
                    }

                    return true;
                }
            }
            else
            {
                m_status = LOGIN_BONUS_SEQUENCE_STATE.AWAKEN_BONUS_DIALOG;


                // 覚醒ログインボーナスが継続中かを判定する
                if (m_is_valid_awaken_bonus)
                {
                    MoveWindow(m_view_awaken_bonus);
                    // ダイアログを見せる
                    m_view_awaken_bonus.ShowCharacterTexture();
                    m_view_awaken_bonus.ShowDialogMsgToday();
                    m_view_awaken_bonus.ShowTitle();

                    // ボイスが有ればボイスを再生させる
                    if (m_chara_awake_bonus != string.Empty && m_voice_awake_bonus != string.Empty)
                    {
                        VoiceManager.PlayStoryVoice(m_chara_awake_bonus, m_voice_awake_bonus);
                    }

                    return true;
                }
            }
            // Reached when this step showed nothing, including a later special entry while
            // m_is_valid_special_bonus is false, so the loop carries on.
            return false;


        case LOGIN_BONUS_SEQUENCE_STATE.AWAKEN_BONUS_DIALOG:
            // AWAKEN_BONUS_DIALOGの処理が終わったので、次はAWAKEN_BONUS_PRESSEDの処理    
            m_status = LOGIN_BONUS_SEQUENCE_STATE.AWAKEN_BONUS_PRESSED;

            // 覚醒ログインボーナスが継続中かを判定する
            if (m_is_valid_awaken_bonus)
            {
                // ダイアログで押した扱いにしてあげる
                m_view_awaken_bonus.PressStamp_Continuous(true);
                return true;
            }
            return false;

        case LOGIN_BONUS_SEQUENCE_STATE.AWAKEN_BONUS_PRESSED:
            // 覚醒ログインボーナスの処理が終わったので、コントローラーを終了させる
            m_status = LOGIN_BONUS_SEQUENCE_STATE.EXIT;

            // The tap target is disabled first so that no further taps reach the finished sequence
            // during the scene change.
            m_btn_screen.GetComponent<BoxCollider>().enabled = false;
            m_btn_screen.gameObject.SetActive(false);

            // ログインボーナスが終わったので、ログを送信する
            // ログ調査用にログインボーナスコンプリート処理を行ったタイミングでログを送る
            Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_MYPAGE);
             

            // 蟲の巣に帰る
            SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object,
                true,   // hasSEList
                0.3f,   // fadeTime
                true,   // useLoading
                true,   // canBgmTrasition
                false,  // anyway
                true    // wipe  
            );

            // Returns false, so the loop calls once more with EXIT, which has no case and returns
            // true.
            return false;
        }

        return true;
    }
}
