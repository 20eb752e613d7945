/*
 * Schedules device local notifications for stamina recovery and gekitai recovery through Pnote.
 * Login creates a PushInfo for each server option entry whose key matches a PUSH_KEY name. The
 * UpdateTime paths stamp each entry with a sync time and remaining seconds, and Home marks login
 * done. On pause every PushInfo reserves its notification, and on resume every reservation is
 * cancelled. Each reservation's id and target ticks live in LocalPushContext and are written out
 * by SystemFunction.Save; static entry points do nothing while the singleton is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalPushManager : SingletonBase<LocalPushManager>
{
    /// <summary>
    /// Values are not contiguous (BP 2, EN 5, MP 6, GEKITAI 7); they pick GetMessageID's id ranges,
    /// and the names must match the keys the server sends to Login.
    /// </summary>
    public enum PUSH_KEY
    {
        PUSH_NONE               = 0,
        PUSH_AP_FULL_RECOVER    = 1,    //スタミナ1
        PUSH_BP_FULL_RECOVER,           //スタミナ2
        PUSH_EN_FULL_RECOVER    = 5,    //スタミナ3
        PUSH_MP_FULL_RECOVER    = 6,    //スタミナ4
        PUSH_GEKITAI_RECOVER,           //撃退
    }
    /// <summary>
    /// Holds one notification's sync stamps and remaining seconds, while the reserved id and time
    /// are kept in LocalPushContext.
    /// </summary>
    public class PushInfo
    {
        private PUSH_KEY key;
        private bool option_status;
        private string message_localization_text_string;
        private int time_max;
        private Int64 sync_server_time;
        private Int64 sync_local_ticks;
        public PushInfo()
        {
        }
        public DateTime PushServerDateTime
        {
            get
            {
                return TimeUtil.ServerTime2DateTime(this.sync_server_time, true).AddSeconds(this.time_max);
            }
        }

        /// <summary>
        /// This is the local clock ticks at the last UpdateTime plus time_max seconds, and
        /// SetUpPush schedules at this time. Before any UpdateTime, both fields are 0, so this
        /// gives 0 ticks.
        /// </summary>
        public DateTime PushLocalDateTime
        {
            get
            {
                return new DateTime(this.sync_local_ticks).AddSeconds(this.time_max);
            }
        }
        public void Initialize(PUSH_KEY _key, bool _option_status, SSvOptionList _status = null)
        {
            // The localization key is LOCAL_ plus the enum name, e.g. LOCAL_PUSH_AP_FULL_RECOVER;
            // the sync stamps and time_max are left unchanged.
            this.message_localization_text_string = LocalPushManager.LOCALIZATION_TEXT_LOCAL_ + _key.ToString();
            this.key = _key;
            this.option_status = _option_status;
        }
        public void UpdateOptionStatus(bool _option_status)
        {
            this.option_status = _option_status;
        }
        public void SetUpPush()
        {
            // With the option off, nothing is scheduled or cancelled here, so an earlier
            // reservation stays until a cancel runs.
            if (!option_status)
            {
                return;
            }
            if (time_max <= 0)
            {
                //同じプッシュを使うものがあるとバッティングする0＝終了としてキャンセルしてみる
                CancelPriviousMessage();
                return;
            }
            DateTime push_time = this.PushLocalDateTime;

            // A reservation with the same target ticks is kept as is; e.g. two SetUpPush calls
            // with no UpdateTime between register only once. A resume cancel clears the stored
            // time, so the next pause registers again.
            int priv_mess_id = LocalPushContext.LoadMessageID(this.key);
            string meta_push_time = LocalPushContext.LoadMessageTime(key);
            if (!string.IsNullOrEmpty(meta_push_time) && priv_mess_id > 0)
            {
                if (meta_push_time == push_time.Ticks.ToString())
                {
                    //前回の時間と同じならリセットはしない
                    return;
                }
            }
            //前回の予約をキャンセルして再登録
            CancelPriviousMessage();
            // A target already past is not registered; the cancel above has already cleared the
            // stored time.
            if (DateTime.Now.Ticks > push_time.Ticks)
            {
                return;  //すでに時間切れと考えられる
            }

            // The id is saved before registering so a later cancel can find it and the next
            // GetMessageID continues from it.
            int unique_id = LocalPushManager.GetMessageID(this.key);
            LocalPushContext.SaveMessageID(key, unique_id);
            LocalPushContext.SaveMessageTime(key, push_time.Ticks.ToString());
            Pnote.Instance.RegisterLocalPush(unique_id, Localization.Get(this.message_localization_text_string), push_time);
        }
        public void UpdateTime(int _time_max)
        {
            // Both clocks are stamped now, so the target is time_max seconds after this call; e.g.
            // 600 gives ten minutes later.
            sync_server_time = TimeManager.CurrentTime;
            sync_local_ticks = DateTime.Now.Ticks;
            time_max = _time_max;
            if (time_max <= 0)
            {
                CancelPriviousMessage();
            }
        }
        /// <summary>
        /// Unregisters the stored id when it is not 0 and always clears the stored time. The id
        /// itself is kept so GetMessageID can increment it, and it is returned.
        /// </summary>
        public int CancelPriviousMessage()
        {
            int priv_mess_id = LocalPushContext.LoadMessageID(this.key);
            if (priv_mess_id != 0)
            {
                Pnote.Instance.UnregisterLocalPush(priv_mess_id);
            }
            //時間もクリアしとく
            LocalPushContext.SaveMessageTime(key, null);
            return priv_mess_id;
        }
    }

    private const Int32 MESS_ID_OFFSET_TICKS = 100000000;
    private const string LOCALIZATION_TEXT_LOCAL_ = "LOCAL_";

    /// <summary>
    /// Set by Home and cleared by ResetStatus. SetUpPush does nothing while it is false, so no
    /// notifications are scheduled before the home screen is reached.
    /// </summary>
    private bool login_done = false;
    private Dictionary<PUSH_KEY, PushInfo> push_info_list = new Dictionary<PUSH_KEY, PushInfo>(); 
    


    protected override void OnSingletonAwake()
    {
        login_done = false;
    }

    protected override void OnSingletonDestroy()
    {
        //とりあえず何もなし
    }

    void OnApplicationPause(bool pauseStatus)
    {
        //login_doneがfalseだと事実上処理されません
        //pauseになったら全部登録
        if (pauseStatus == true)
        {
            SetUpPush();
        }
        else
        {
            //戻ってきたらプッシュ消去
            SetUpCancel();
        }
    }

    //Static
    public static bool IsDone()
    {
        if (SingletonBase<LocalPushManager>.Instance == null)
        {
            return false;
        }
        return SingletonBase<LocalPushManager>.Instance.login_done;
    }
    public static void ResetStatus()
    {
        if (SingletonBase<LocalPushManager>.Instance == null)
        {
            return;
        }

        SingletonBase<LocalPushManager>.Instance.login_done = false;
    }
    public static void GameLogin(SSvOptionList[] push_status_list)
    {
        if (SingletonBase<LocalPushManager>.Instance == null)
        {
            return;
        }
        SingletonBase<LocalPushManager>.Instance.Login(push_status_list);
    }
    public static void Home(SSvUserStatus status)
    {
        // Stamina timers are updated before login_done is set, so the first pause afterwards
        // schedules them with fresh times.
        UpdateUserStatus(status);

        //LoginはPushを登録せずにpauseにはいるとすべてのPushを登録するので＋Homeははいった事実を記録するだけにしようー;
        if (SingletonBase<LocalPushManager>.Instance != null)
        {
            SingletonBase<LocalPushManager>.Instance.login_done = true;
        }
    }
    public static void UpdateUserStatus(SSvUserStatus status)
    {
        // st maps to AP, bp to BP, ep to EN and mp to MP; keys that Login did not register are
        // skipped by the instance UpdateTime.
        UpdateTimeMax(PUSH_KEY.PUSH_AP_FULL_RECOVER, status.st_time_max);
        UpdateTimeMax(PUSH_KEY.PUSH_BP_FULL_RECOVER, status.bp_time_max);
        UpdateTimeMax(PUSH_KEY.PUSH_EN_FULL_RECOVER, status.ep_time_max);
        UpdateTimeMax(PUSH_KEY.PUSH_MP_FULL_RECOVER, status.mp_time_max);
    }
    public static void UpdateUserStamia(SSvUserStamina statmia)
    {
        UpdateTimeMax(PUSH_KEY.PUSH_AP_FULL_RECOVER, statmia.st_time_max);
        UpdateTimeMax(PUSH_KEY.PUSH_BP_FULL_RECOVER, statmia.bp_time_max);
        UpdateTimeMax(PUSH_KEY.PUSH_EN_FULL_RECOVER, statmia.ep_time_max);
        UpdateTimeMax(PUSH_KEY.PUSH_MP_FULL_RECOVER, statmia.mp_time_max);
    }
    public static void UpdateTimeMax(PUSH_KEY key, int time_max)
    {
        if (SingletonBase<LocalPushManager>.Instance == null)
        {
            return;
        }
        SingletonBase<LocalPushManager>.Instance.UpdateTime(key,time_max);
    }
    public static void UpdateGetkitaiTimeMax(int time_max)
    {
        if (SingletonBase<LocalPushManager>.Instance == null)
        {
            return;
        }
        SingletonBase<LocalPushManager>.Instance.UpdateTime(PUSH_KEY.PUSH_GEKITAI_RECOVER,time_max);
    }

    public static long PreviouseGekitaiTime()
    {
        if (SingletonBase<LocalPushManager>.Instance == null)
        {
            return 0;
        }
        return SingletonBase<LocalPushManager>.Instance.PreviouseGekitaiTimeOnMemory();
    }
    public static bool EnableNextGekitaiSetUp()
    {
        // True when no gekitai time is known (0 ticks, also before its first UpdateTime) or when
        // server time has reached the last gekitai target. That target is built from local ticks,
        // while now comes from server time.
        bool ret = false;
        long pre_time = PreviouseGekitaiTime();

        if (pre_time <= 0)
        {
            //べつに問題はありません
            ret = true;
        }
        else
        {
            DateTime now = TimeUtil.ServerTime2DateTime(TimeManager.CurrentTime, true);
            DateTime pre_date_time = new DateTime(pre_time);

            if (now >= pre_date_time)
            {
                //もう前回のPushは完了しているので問題なし
                ret = true;
            }
        }

        return ret;
    }
    public static void GekitaiCansel()
    {
        if (SingletonBase<LocalPushManager>.Instance == null)
        {
            return;
        }
        SingletonBase<LocalPushManager>.Instance.SetUpCancel(PUSH_KEY.PUSH_GEKITAI_RECOVER);
    }

    public static int GetMessageID(PUSH_KEY key)
    {
        //PUSH_KEYごとにIDレンジを100000000ずつずらしてました0は予約使用としておく
        int id = MESS_ID_OFFSET_TICKS * (int)key + 1;
        int priv = LocalPushContext.LoadMessageID(key);
        if (priv > 1)
        {
            id = priv + 1;
        }
        return id;
    }

    public static void OptionOff(PUSH_KEY key)
    {
        if (SingletonBase<LocalPushManager>.Instance == null)
        {
            return;
        }
        SingletonBase<LocalPushManager>.Instance.SetUpCancel(key);
    }
    public static void UpdateOption(PUSH_KEY key, bool _stasus)
    {
        if (SingletonBase<LocalPushManager>.Instance == null)
        {
            return;
        }
        SingletonBase<LocalPushManager>.Instance.UpdateOptionStatus(key, _stasus);
    }

    //private メソッド
    void Login(SSvOptionList[] push_status_list)
    {
        // Server entries are matched by enum name first, so unknown keys are ignored instead of
        // making Enum.Parse throw.
        var enum_values = Enum.GetValues(typeof(PUSH_KEY));
        List<string> enum_names = new List<string>();
        foreach (PUSH_KEY key in enum_values)
        {
            enum_names.Add(key.ToString());
        }

        foreach (var push_status in push_status_list)
        {
            //addされたPUSH_KEYだけ対象
            string name = push_status.key;
            if (enum_names.Contains(name))
            {
                PUSH_KEY key = (PUSH_KEY)System.Enum.Parse(typeof(PUSH_KEY), name);
                PushInfoInitialized(key, push_status);

                //pauseで全部登録するのでLoginでプッシュ登録はしない
            }
        }
    }
    void UpdateTime(PUSH_KEY key, int time_max)
    {
        if (push_info_list.ContainsKey(key))
        {
            this.push_info_list[key].UpdateTime(time_max);
        }
    }
    void PushInfoInitialized(PUSH_KEY key, SSvOptionList push_status)
    {
        PushInfo current_info_ = null;
        if (!push_info_list.ContainsKey(key))
        {
            current_info_ = new PushInfo();
            push_info_list.Add(key,current_info_);
        }
        else
        {
            current_info_ = this.push_info_list[key];
        }
        // An existing PushInfo is reused, so its times survive a repeated login; an option val of
        // 1 means enabled.
        current_info_.Initialize(key, push_status.val==1, push_status);
    }

    //保留中の予約Pushを消去し、設定を踏まえて再度予約し直し
    void SetUpPush(PUSH_KEY target_key = PUSH_KEY.PUSH_NONE)
    {
        // PUSH_NONE means every registered key. Both Pnote and login_done are required, and stored
        // ids and times are written with SystemFunction.Save afterwards.
        if(Pnote.Instance == null)
        {
            return;
        }
        if (!this.login_done)
        {
            return;
        }

        if (target_key != PUSH_KEY.PUSH_NONE)
        {
            //指定のものを消してセット;
            if (push_info_list.ContainsKey(target_key))
            {
                this.push_info_list[target_key].SetUpPush();
            }
        }
        else
        {
            //0のときは全登録 
            foreach (PUSH_KEY key in this.push_info_list.Keys)
            {
                this.push_info_list[key].SetUpPush();
            }
        }
        
        SystemFunction.Save();
    }
    //現在保留中の予約Pushを消去
    //pushは個別CancelPriviousMessageで問題ないのだけど、普通にこの方が便利だから。。
    void SetUpCancel()
    {
        if (Pnote.Instance == null)
        {
            return;
        }

        // Unlike SetUpPush, this does not check login_done, so resuming cancels reservations even
        // before Home.
        foreach (PUSH_KEY key in this.push_info_list.Keys)
        {
            this.push_info_list[key].CancelPriviousMessage();
        }
        SystemFunction.Save();
    }
    /// <summary>
    /// The key must have been registered by Login, since the dictionary indexer throws otherwise;
    /// UpdateOptionStatus has the same precondition.
    /// </summary>
    void SetUpCancel(PUSH_KEY key)
    {
        if (Pnote.Instance == null)
        {
            return;
        }

        this.push_info_list[key].CancelPriviousMessage();
        SystemFunction.Save();
    }
    void UpdateOptionStatus(PUSH_KEY key, bool status)
    {
        if (Pnote.Instance == null)
        {
            return;
        }

        this.push_info_list[key].UpdateOptionStatus(status);
    }

    long PreviouseGekitaiTimeOnMemory()
    {
        //メモリ上のプッシュするかしないか関係なく
        //サーバに保留中か（サーバから返事こないと消えてるかどうか分からないので必要）
        //をみる
        if (this.push_info_list.ContainsKey(PUSH_KEY.PUSH_GEKITAI_RECOVER))
        {
            return push_info_list[PUSH_KEY.PUSH_GEKITAI_RECOVER].PushLocalDateTime.Ticks;
        }
        return 0;
    }
}
