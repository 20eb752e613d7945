/*
 * Runs a friend menu screen with friend, notification, main helper unit, profile and followed
 * guild tabs. Setup wires every button and tab delegate of a FriendView and fills its scroll
 * panels from a FriendDatamodel. Tab delegates fetch data from the server, then LoadFriendList,
 * LoadNotificationList or LoadGuildFollowList sort the cached lists and give the panel a
 * ReplaceDelegate that builds one row per index. While most requests run, BackLock is set and the
 * view's events are disabled, and the callback releases both. Helper unit, support and profile
 * icon choices open one BelongingsListManager window held in m_listManager, which is closed before
 * another opens and whose selection sends an update through m_UpdateConnector.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Emblem;


public class FriendController : MonoBehaviour
{
    /// <summary>
    /// True while a tab load or a friend or notification action waits for the server. The same
    /// paths disable the view's events, and the callback clears both together.
    /// </summary>
    public bool BackLock { get; private set; }
    /// <summary>
    /// Local storage key for the friend tab's sort list, read by LoadSortType and written by
    /// SaveSortType through UnitSortWin. NOTIFICATION_SOTY_KEY plays the same role for the
    /// notification tab.
    /// </summary>
    private const string FRIEND_SORT_KEY = "friend_sort_key";
    private const string NOTIFICATION_SOTY_KEY = "notification_sort_key";
    /// <summary>
    /// Local storage key that holds the guild follow sort type as an int. See LoadGuildSortType and
    /// SaveGuildSortType.
    /// </summary>
    private const string GUILD_SORT_KEY = "guild_sort_key";
    private const int FriendCodeLimit = 9;
    /// <summary>
    /// Prefix for the profile icon window's sort keys. The tab name is appended, so the unit tab
    /// stores under "favorite_unit_select_menu_sort_keyUNIT" and the ship tab under
    /// "favorite_unit_select_menu_sort_keySHIP". Saving uses the manager's current tab and loading
    /// uses a fixed tab value, so both must yield the same enum name for a saved order to come
    /// back.
    /// </summary>
    private const string FAVORITE_UNIT_SELECT_MENU_SORT_KEY = "favorite_unit_select_menu_sort_key";
    /// <summary>
    /// Sort key for the main helper unit window opened by GotoUnitSelectMode.
    /// HELPER_SUPPORT_SELECT_MENU_SORT_KEY below serves GotoSupportSelectMode the same way.
    /// </summary>
    private const string HELPER_UNIT_SELECT_MENU_SORT_KEY = "helper_unit_select_menu_sort_key";
    private const string HELPER_SUPPORT_SELECT_MENU_SORT_KEY = "helper_support_select_menu_sort_key";
    private const string HELPER_PROFILE_UNIT_SELECT_MENU_SORT_KEY = "helper_profile_unit_select_menu_sort_key";
    private const string HELPER_PROFILE_SHIP_SELECT_MENU_SORT_KEY = "helper_profile_ship_select_menu_sort_key";
    private const string HELPER_PROFILE_SUPPORT_SELECT_MENU_SORT_KEY = "helper_profile_support_select_menu_sort_key";
    private const string HELPER_PROFILE_PILOT_CHIP_SELECT_MENU_SORT_KEY = "helper_profile_pilot_chip_select_menu_sort_key";
    /// <summary>
    /// Character limit that Setup gives the profile message input.
    /// </summary>
    private const int PROFILE_INPUT_MESSAGE_MAX = 42;

    /// <summary>
    /// Holds the cached friend, notification and guild follow data. LoadFriendList and
    /// LoadNotificationList sort its lists in place, and friend and notification actions remove or
    /// add entries directly before redrawing.
    /// </summary>
    private FriendDatamodel datamodel;
    private FriendView view;
    /// <summary>
    /// Sort order for the friend tab. It is loaded from storage in Setup and replaced when the sort
    /// window returns a new choice; currentNotificationSortList does the same for the notification
    /// tab.
    /// </summary>
    private List<SortAndFilterDef.UnitSortType> currentFriendSortList;
    private List<SortAndFilterDef.UnitSortType> currentNotificationSortList;
    /// <summary>
    /// The selection window opened by the Goto*SelectMode methods. Each of them closes the previous
    /// window first, and ForceCloseSelectWindowIfExist destroys its GameObject without resetting
    /// this field.
    /// </summary>
    private BelongingsListManager m_listManager;
    /// <summary>
    /// Guild follow sort choice. LoadGuildSortType restores it, and the follow sort window changes
    /// it.
    /// </summary>
    private SortAndFilterDef.GuildSortType currentGuildSortType;
    /// <summary>
    /// Shared connector for the main unit, sub unit and profile requests. The change buttons and
    /// the window close handlers check IsConnecting, so a new selection or redraw does not start
    /// while one of these requests runs. OnDestroy aborts a request that is still running.
    /// </summary>
    private MainHelperSettingConnector m_UpdateConnector = new MainHelperSettingConnector();
    /// <summary>
    /// Last submitted profile message. It starts empty and is copied into the label in Setup.
    /// OnMessageInputChange compares the input against it to grey out text that has not changed.
    /// </summary>
    private string m_profile_message = string.Empty;
    /// <summary>
    /// Guild rows filled by the follow panel's ReplaceDelegate. They are kept so the info button
    /// can switch their layout without a reload, and LoadGuildFollowList clears the list before
    /// each load.
    /// </summary>
    private List<GuildListContainer> guildConList = new List<GuildListContainer>();
    /// <summary>
    /// Keeps the last emblem list response. The emblem selector callback edits its equipped id and
    /// new flags in place, so later opens of the selector start from what was last chosen.
    /// </summary>
    private Emblem.Selector.Connect m_emblemConnector = new Emblem.Selector.Connect();

    /// <summary>
    /// Runs each frame. On the profile tab it blocks the launcher from opening while the message
    /// input has focus and allows it again once focus leaves. It returns early until Setup has
    /// assigned the view, and also when the input is missing.
    /// </summary>
    private void Update()
    {
        if (view == null) return;

        if (view.CurrentType == FriendView.TabType.Profile)
        {
            if (view.inputProfileMessage == null) return;
            Launcher.Manager.SetOpenEnable(!view.inputProfileMessage.isSelected);
        }
    }

    /// <summary>
    /// Aborts a profile or helper unit request that is still running when this component is
    /// destroyed.
    /// </summary>
    private void OnDestroy()
    {
        if (m_UpdateConnector != null && m_UpdateConnector.IsConnecting) m_UpdateConnector.Abort();
    }

    /// <summary>
    /// Wires every tab, button and input of the view, reads the notification badge counts passed as
    /// scene arguments, and restores the saved sort choices. It must run before any tab is shown,
    /// because the delegates it installs are what load each tab's data.
    /// </summary>
    public void Setup(FriendView view, FriendDatamodel datamodel)
    {
        this.view = view;
        this.datamodel = datamodel;

        object friend_num = 0;
        object emblem_num = 0;

        // Badge counts may come in as scene arguments. Each value must be a boxed int, or the cast
        // throws. The keys are the ones the launcher's friend button passes.
        if (SceneManager.CurrentScene.args != null)
        {
            if (SceneManager.CurrentScene.args.TryGetValue("friend_notification", out friend_num))
            {
                this.view.FriendNotificationNum = (int)friend_num;
            }

            if (SceneManager.CurrentScene.args.TryGetValue("emblem_notification", out emblem_num))
            {
                this.view.ProfileNotificationNum = (int)emblem_num;
            }
        }

        view.MoveWindowIn(true, null);

        view.AddTabEvent();
        // Friend tab: clears the unit and profile change buttons so they do nothing here, resets
        // the row display to Param, empties the panel and locks input until the server returns. On
        // failure the panel stays empty. On success it refreshes the emblem badge, the player's
        // own friend code and the sorted friend rows.
        view.tabFriend = () =>
        {
            view.btnChangeMainUnit = null;
            view.btnChangeSubUnit = null;
            view.btnChangeProfileUnit = null;
            // ソート状況に合わせたラベル表示にする
            view.SortTypeLabel = SortAndFilterDef.SortAndFilterContext.GetUnitSortName(currentFriendSortList);
            view.InfoType = FriendView.ShowInfoType.Param;
            view.Panel.ClearItem();
            BackLock = true;
            SystemFunction.DisableEvents(view.gameObject, true);
            datamodel.GetFriendList((success, list) => {
                BackLock = false;
                SystemFunction.EnableEvents(view.gameObject, true);
                if (success)
                {
                    this.view.ProfileNotificationNum = datamodel.NewEmblemNum;

                    view.MyCode.text = datamodel.MyCode.ToString();
                    LoadFriendList(currentFriendSortList);
                }
            });

        };

        // Notification tab: follows the same sequence as the friend tab but redraws only the
        // request list. The lists passed to the callback go unused, because LoadNotificationList
        // reads NotificationList and NotificationNewFriendList from the datamodel.
        view.tabNotification = () =>
        {
            view.btnChangeMainUnit = null;
            view.btnChangeSubUnit = null;
            view.btnChangeProfileUnit = null;
            //ソート状況に合わせたラベル表示にする
            view.SortTypeLabel = SortAndFilterDef.SortAndFilterContext.GetUnitSortName(currentNotificationSortList);
            view.InfoType = FriendView.ShowInfoType.Param;
            view.Panel.ClearItem();
            BackLock = true;
            SystemFunction.DisableEvents(view.gameObject, true);
            datamodel.GetNotificationList((success, list, new_friend_list) => {
                BackLock = false;
                SystemFunction.EnableEvents(view.gameObject, true);
                if (success)
                {
                    LoadNotificationList(currentNotificationSortList);
                }
            });

        };

        //一括承認ボタン
        view.notifiAll_AgreeBtn.onClick = (go) => {
            // Bulk approval runs only while the notification tab is shown.
            if (view.CurrentType != FriendView.TabType.Notification)
            {
                return;
            }

            CommonDialog.ShowYesNoDialog(
                Localization.Get("FRIEND_NOTIFICATION_COMFIRMATION_ALL_APPROVAL_TITLE"),
                Localization.Get("FRIEND_NOTIFICATION_COMFIRMATION_MESSAGE_APPROVAL_ALL"),
                Localization.Get("FRIEND_NOTIFICATION_COMFIRMATION_BUTTON_NO"),
                Localization.Get("FRIEND_NOTIFICATION_COMFIRMATION_BUTTON_APPROVAL_ALL"),
                null, () =>
                {
                    // The confirmation dialog is closed first, then the request runs with input
                    // locked.
                    CommonDialog.ClosePeekDialog(false);

                    //承認実行
                    BackLock = true;
                    SystemFunction.DisableEvents(view.gameObject, true);
                    // When every request was accepted, the new-request ids are cleared.
                    // NotificationList is not cleared here, so the redraw shows whatever the
                    // datamodel now holds. When AllAccept is false, the list is still redrawn and
                    // an OK dialog then shows FRIEND_ADD_NO_ACCEPT_ALL_MESSAGE.
                    datamodel.NotificationAllAccept((success, AllAccept) =>
                    {
                        BackLock = false;
                        SystemFunction.EnableEvents(view.gameObject, true);
                        if (success)
                        {
                            view.InfoType = FriendView.ShowInfoType.Param;
                            if (AllAccept)
                            {
                                datamodel.NotificationNewFriendList.Clear();
                            }
                            LoadNotificationList(currentNotificationSortList);
                            if (!AllAccept)
                            {
                                CommonDialog.ShowOKDialog(null,
                                    Localization.Get("FRIEND_ADD_NO_ACCEPT_ALL_MESSAGE"),
                                    Localization.Get("FRIEND_ADD_NO_ACCEPT_ALL_BUTTON"), null, null, null, false, null);
                            }
                        }
                    });

                }, null, null, false, null, false);
        };

        //一括拒否ボタン
        view.notifiAll_DisallAgreeBtn.onClick = (go) => {
            // Bulk denial also runs only on the notification tab.
            if (view.CurrentType != FriendView.TabType.Notification)
            {
                return;
            }
            CommonDialog.ShowYesNoDialog(
                Localization.Get("FRIEND_NOTIFICATION_COMFIRMATION_ALL_DENIAL_TITLE"),
                Localization.Get("FRIEND_NOTIFICATION_COMFIRMATION_MESSAGE_DENIAL_ALL"),
                Localization.Get("FRIEND_NOTIFICATION_COMFIRMATION_BUTTON_NO"),
                Localization.Get("FRIEND_NOTIFICATION_COMFIRMATION_BUTTON_DENIAL_ALL"),
                null, () =>
                {
                    CommonDialog.ClosePeekDialog(false);

                    BackLock = true;
                    SystemFunction.DisableEvents(view.gameObject, true);
                    // After a successful bulk denial, both the request list and the new-request
                    // ids are emptied locally. The redraw therefore builds no rows, and its
                    // onLoadedItem hides both bulk buttons because the count is zero.
                    datamodel.NotificationAllRemove((success) =>
                    {
                        BackLock = false;
                        SystemFunction.EnableEvents(view.gameObject, true);
                        if (success)
                        {
                            view.InfoType = FriendView.ShowInfoType.Param;
                            datamodel.NotificationList.Clear();

                            datamodel.NotificationNewFriendList.Clear();
                            LoadNotificationList(currentNotificationSortList);

                        }
                    });

                }, null, null, false, null, false);

        };

        // Copies the code exactly as MyCode shows it. The friend tab fills that label from
        // datamodel.MyCode; before that tab has loaded, whatever text the label holds is copied.
        view.copyBtn.onClick = (go) =>
        {
            Clipboard.SetTextToClipboard(view.MyCode.text);
        };

        // The tab delegates above read these fields only when they run. Loading them here is
        // enough as long as no tab runs before this point in Setup.
        currentFriendSortList = LoadSortType(FriendView.TabType.Friend);
        currentNotificationSortList = LoadSortType(FriendView.TabType.Notification);
        //共通ソートボタン
        view.sortBtn.onClick = (go) =>
        {

            // The sort window is seeded with the friend order on the Friend tab and with the
            // notification order on every other tab. The callback saves and applies the choice
            // only for Friend or Notification, but it updates the label on any tab.
            UnitSortWin.Open(DispInfo.DispMode.FRIEND, DispInfo.ShowTarget.UNIT, (view.CurrentType == FriendView.TabType.Friend) ? currentFriendSortList : currentNotificationSortList, (sortTypeList) =>
            {
                //ソート情報を選んでいるタブに保存させる
                SaveSortType(view.CurrentType, sortTypeList);
                switch (view.CurrentType)
                {
                    case FriendView.TabType.Friend:
                        currentFriendSortList = sortTypeList;
                        LoadFriendList(sortTypeList);
                        break;
                    case FriendView.TabType.Notification:
                        currentNotificationSortList = sortTypeList;
                        LoadNotificationList(sortTypeList);
                        break;
                }
                view.SortTypeLabel = SortAndFilterDef.SortAndFilterContext.GetUnitSortName(sortTypeList);
            });
        };

        //表示切り替えボタン設定
        view.changeInfoBtn.onClick = (self) =>
        {
            // Every tab other than GuildFollowList takes the default branch. It advances the info
            // type, then applies a new show type to each friend row already under the panel
            // instead of reloading the list. For example, after a switch to Skill on the
            // notification tab, a guild member's row becomes GUILD_SKILL and the others become
            // NOTIFICATION_SKILL.
            switch (view.CurrentType)
            {
                default:
                    view.ChangeShowInfoType();

                    FriendContainerView[] fcv_array = view.Panel.ParentTransform.GetComponentsInChildren<FriendContainerView>();
                    if (fcv_array != null)
                    {
                        if (0 < fcv_array.Length)
                        {
                            List<FriendContainerView> fcv_list = new List<FriendContainerView>(fcv_array);
                            foreach (var fcv in fcv_list)
                            {
                                SSvFriendList friend = fcv.Friend;

                                var is_guild_member = false;
                                if (friend.is_g_member != 0)
                                {
                                    is_guild_member = true;
                                }

                                FriendContainerView.ShowType showType = GetViewFriendContainerViewShowType(is_guild_member);
                                fcv.ChangeType(showType);
                            }
                        }
                    }
                    break;
                // The guild tab toggles its own info type and updates the rows recorded in
                // guildConList. Param maps to the Default container layout and Detail maps to
                // Sub1, the same mapping LoadGuildFollowList uses for new rows.
                case FriendView.TabType.GuildFollowList:
                    view.ChangeShowGuildInfoType();

                    switch (view.GuildInfoType)
                    {
                        case FriendView.ShowGuildInfoType.Param:
                            foreach (var g_list in guildConList)
                            {
                                g_list.ChangeDispType(GuildListContainer.InfoType.Default);
                            }
                            break;
                        case FriendView.ShowGuildInfoType.Detail:
                            foreach (var g_list in guildConList)
                            {
                                g_list.ChangeDispType(GuildListContainer.InfoType.Sub1);
                            }
                            break;
                    }
                    break;
            }

        };

        view.searchBtn.onClick = (self) =>
        {
            // Opens friend search with the datamodel and the player's own code.
            FriendSearchWin.Open(datamodel, datamodel.MyCode);
        };


        // Main helper tab: fetches the current main and sub unit ids and only then wires the two
        // change buttons. The callback checks that the view still exists and still shows MainUnit,
        // so a late reply after a tab switch changes nothing. Input is unlocked whatever the
        // result.
        view.tabMainUnit = () =>
        {
            view.btnChangeMainUnit = null;
            view.btnChangeSubUnit = null;
            view.Panel.ClearItem();

            BackLock = true;
            SystemFunction.DisableEvents(view.gameObject, true);
            m_UpdateConnector.RequestGameUnitMain((success) =>
            {
                if (success && view != null && m_UpdateConnector != null && view.CurrentType == FriendView.TabType.MainUnit &&
                     m_UpdateConnector.m_resGameUnitMain != null)
                {
                    view.SetMainUnit(m_UpdateConnector.m_resGameUnitMain.b_uniq_id);
                    view.SetSubUnit(m_UpdateConnector.m_resGameUnitMain.s_uniq_id);
                    view.btnChangeMainUnit = () =>
                    {
                        // A change button opens its selector only when a main unit is set and no
                        // connector request is running, which keeps a new selection from
                        // overlapping a pending update.
                        if (view.MainUnitUid > 0 && !m_UpdateConnector.IsConnecting)
                        {
                            SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
                            GotoUnitSelectMode();
                        }
                    };

                    view.btnChangeSubUnit = () =>
                    {
                        if (view.MainUnitUid > 0 && !m_UpdateConnector.IsConnecting)
                        {
                            SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
                            GotoSupportSelectMode();
                        }
                    };
                }

                BackLock = false;
                SystemFunction.EnableEvents(view.gameObject, true);
            });
        };

        // Profile tab: resets the card to 0, then loads the profile and, once that answers with
        // any result, the emblem list. Input stays locked until the emblem request returns. A
        // profile base id of 0 or less leaves the reset card in place.
        view.tabProfile = () =>
        {
            view.btnChangeMainUnit = null;
            view.btnChangeSubUnit = null;
            view.btnChangeProfileUnit = null;
            view.Panel.ClearItem();

            BackLock = true;
            SystemFunction.DisableEvents(view.gameObject, true);

            view.SetProfileCard(0);

            m_UpdateConnector.RequestGameUserProfile((success) =>
            {
                //マイユニットの取得に失敗したら何も変更しない。
                if (success && view != null && m_UpdateConnector != null && view.CurrentType == FriendView.TabType.Profile &&
                     m_UpdateConnector.m_resGameUserProfile != null)
                {
                    if (m_UpdateConnector.m_resGameUserProfile.i_bid > 0)
                    {
                        view.SetProfileCard(m_UpdateConnector.m_resGameUserProfile.i_bid);
                    }
                    view.ProfileMessage = m_UpdateConnector.m_resGameUserProfile.comment;
                    view.btnChangeProfileUnit = () =>
                    {
                        if (!m_UpdateConnector.IsConnecting)
                        {
                            SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
                            GotoIconSelectMode();
                        }
                    };
                }

                m_emblemConnector.RequestGameEmblemList((success_) =>
                {
                    //エンブレム情報
                    if (success_ && view.CurrentType == FriendView.TabType.Profile && m_emblemConnector.ResponseGameEmblemList != null)
                    {
                        // An equipped id of 0 skips the lookup and leaves the emblem display
                        // unchanged. Otherwise the entry with a matching e_id is shown, and if no
                        // entry matches, the display is left as it was.
                        if (m_emblemConnector.ResponseGameEmblemList.eq_id != 0)
                        {
                            SSvEmblemList temp = Array.Find(m_emblemConnector.ResponseGameEmblemList.e_list, t => t.e_id == m_emblemConnector.ResponseGameEmblemList.eq_id);
                            if (temp != null)
                            {
                                view.EmbremController.Setup(temp.img, temp.e_name);
                            }
                        }

                        // The listener is installed only after a successful emblem response on the
                        // profile tab, and it opens the selector with the cached response. For any
                        // pick, the cached equipped id is updated, every entry's new flag is
                        // cleared and the profile badge drops to 0. A null pick clears the
                        // displayed emblem and sets the id to 0.
                        view.EmblemListener.onClick = (btn) =>
                        {
                            //選択肢でEmblem表示させるシーンへに飛ばす
                            if (view.CurrentType == FriendView.TabType.Profile)
                            {
                                Emblem.Selector.Manager.Setup(m_emblemConnector.ResponseGameEmblemList, (emblem) =>
                                {
                                    if (emblem != null)
                                    {
                                        //nullでなく値がある場合
                                        view.EmbremController.Setup(emblem.texName, emblem.text);
                                        m_emblemConnector.ResponseGameEmblemList.eq_id = emblem.id;
                                    }
                                    else
                                    {
                                        //エンブレム未設定にしてきたので単に装備を変える
                                        view.EmbremController.Clear();
                                        m_emblemConnector.ResponseGameEmblemList.eq_id = 0;
                                    }
                                    for (int i = 0; i < m_emblemConnector.ResponseGameEmblemList.e_list.Length;i++)
                                    {
                                        m_emblemConnector.ResponseGameEmblemList.e_list[i].new_flg = 0;

                                    }
                                    view.ProfileNotificationNum = 0;
                                });
                            }
                        };
                    }
                    BackLock = false;
                    SystemFunction.EnableEvents(view.gameObject, true);
                });
            });
        };

        // Logs the action, then switches to the guild search scene.
        view.guildSearchBtn.onClick = (self) =>
        {
            Heaven.ToolLog.SetLogAction(LogActionDef.SCENE_GUILD_SEARCH);
            SceneManager.ReturnToScene(SceneManager.SceneList.GuildSearch, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
        };

        // The guild sort is restored before the follow sort button and the guild tab read it.
        currentGuildSortType = LoadGuildSortType();

        //共通ソートボタン
        view.followSortBtn.onClick = (go) =>
        {
            // The name the window passes back is not used. The chosen type is saved, kept, applied
            // to the follow list and turned into the label text.
            GuildSortWin.Open(currentGuildSortType,
                (sortType, name) =>
                {
                    SaveGuildSortType(sortType);
                    currentGuildSortType = sortType;
                    LoadGuildFollowList(sortType);
                    view.FollowSortTypeLabel = SortAndFilterDef.SortAndFilterContext.GetGuildSortName(sortType);
                });
        };

        // Guild follow tab: resets the labels and the friend row display, then requests the follow
        // list. The list is drawn only when the request succeeds and ResGuildFollowList is
        // present, because LoadGuildFollowList reads its guild_list without a check.
        view.tabGuildFollowList = () =>
        {
            view.btnChangeMainUnit = null;
            view.btnChangeSubUnit = null;
            view.btnChangeProfileUnit = null;
            view.FollowSortTypeLabel = SortAndFilterDef.SortAndFilterContext.GetGuildSortName(currentGuildSortType);
            view.InfoType = FriendView.ShowInfoType.Param;
            view.Panel.ClearItem();
            BackLock = true;
            SystemFunction.DisableEvents(view.gameObject, true);

            datamodel.RequestGuildFollowList((success) =>
            {
                BackLock = false;
                SystemFunction.EnableEvents(view.gameObject, true);
                if (success && datamodel.ResGuildFollowList != null)
                {
                    LoadGuildFollowList(currentGuildSortType);
                }
            });

        };


        // The label starts with the stored message, which is empty on a fresh Setup, and the input
        // is capped at PROFILE_INPUT_MESSAGE_MAX characters. Its change and submit events feed the
        // two handlers below.
        view.labelProfileMessage.text = m_profile_message;
        view.inputProfileMessage.characterLimit = PROFILE_INPUT_MESSAGE_MAX;

        EventDelegate.Add(view.inputProfileMessage.onChange, new EventDelegate.Callback(OnMessageInputChange));
        EventDelegate.Add(view.inputProfileMessage.onSubmit, new EventDelegate.Callback(OnMessageInputSubmit));
        view.twitterBtn.onClick = (self) =>
        {
            // Posts the player's friend code through TwitterPosts.
            TwitterPosts.PostFriendStart(datamodel.MyCode, null);
        };

        // A null friend list shows "0". The maximum comes from the fri value of the rank table
        // entry for the player's current rank.
        view.FriendNum = (null == datamodel.FriendList) ? "0" : datamodel.FriendList.Count.ToString();
        view.FriendMax = DataContext.GetUserRank(UserInfo.Inst.Rank, false).fri.ToString();

        // Set last, once every delegate, sort choice and label is in place.
        view.CurrentType = FriendView.TabType.Friend;
    }

    /// <summary>
    /// Runs on each edit of the profile message. It tints the input and its label gray while the
    /// text equals the last submitted message and white once the text differs. For example, with
    /// "hello" submitted, typing "hello!" turns them white, and deleting back to "hello" turns them
    /// gray again. The launcher stays blocked until submit.
    /// </summary>
    private void OnMessageInputChange()
    {
        Debug.Log("OnChange in.");
        // 入力欄のタッチを制限している。通常Disableにすればさせるボタンを切れるが，
        // マネージャでボタンが有効化のタイミングがあるためここで行う。
        Launcher.Manager.SetOpenEnable(false);
        UIInput input = view.inputProfileMessage;
        if (input != null)
        {
            bool validString = (view.ProfileMessage != m_profile_message);
            if (view.ProfileMessage.Length > 0)
            {
                if ((view.ProfileMessage[0].ToString() == " ")
                    || (view.ProfileMessage[0].ToString() == "　")
                    || view.ProfileMessage[view.ProfileMessage.Length - 1].ToString() == " "
                    || view.ProfileMessage[view.ProfileMessage.Length - 1].ToString() == "　")
                {
                    validString = false;
                }
            }
            else
            {
                string trimString = view.ProfileMessage.Replace(" ", string.Empty).Replace("　", string.Empty);
                if (trimString == string.Empty)
                {
                    validString = false;
                }
            }
            input.activeTextColor = input.value == m_profile_message ? Color.gray : Color.white;

            view.labelProfileMessage.color = input.activeTextColor;
        }
    }

    // 最初に下部にあるタブを使用できるようにしたら，変更を反映させる。
    private void OnMessageInputSubmit()
    {
        Debug.Log("OnSubmit in.");
        // Submitting reopens the launcher and stores the label text as the new baseline for
        // OnMessageInputChange. It then sends that text with the current profile card base id, so
        // the card stays the same while the message changes.
        Launcher.Manager.SetOpenEnable(true);
        m_profile_message = view.labelProfileMessage.text;
        m_UpdateConnector.RequestUserProfileUpdate(view.ProfileCardBaseId, m_profile_message, (isSuccess_) =>
        {
            if (isSuccess_)
            {
            }
        });
    }

    /// <summary>
    /// Destroys the selection window's GameObject immediately if one is held. Every selection path
    /// calls it before opening a new window, after a choice, and on MyPage or back.
    /// </summary>
    public void ForceCloseSelectWindowIfExist()
    {
        if (null != m_listManager)
        {
            UnityEngine.Object.DestroyImmediate(m_listManager.gameObject);
        }
    }

    /// <summary>
    /// Opens a single-choice unit list for the main helper. It hides this window and the launcher,
    /// builds the manager and sets its actions before LoadStart, so they are in place when loading
    /// begins. When the manager calls ChangeUnitListAction, the list loads with the saved order, or
    /// GET_HIGH when none is saved, marks the current main unit and slides in.
    /// </summary>
    public void GotoUnitSelectMode()
    {
        ForceCloseSelectWindowIfExist();

        if (view != null)
        {
            view.MoveWindowOut(false);
        }
        Launcher.Manager.SetDisp(false);

        m_listManager = BelongingsListManager.CreateInstance(Localization.Get("FRIEND_MENU_TITLE_MAIN_HELPER_UNIT_SELECTION"),
                                                             Localization.Get("FRIEND_MENU_SUB_MSG_MAIN_HELPER_UNIT_SELECTION"),
                                                             false,
                                                             default(int),
                                                             DispInfo.DispMode.MAINBATTLE_UNIT,
                                                             new BelongingsList.DisplayUnitListType(BelongingsList.BelongingsTabType.UNIT, BelongingsList.SelectOption.SingleOption(BelongingsList.SelectShowTop.ON, null, null, true)));
        m_listManager.UnitSortChangedAction = (changeSort) =>
        {
            m_listManager.SaveUnitSortInfo(HELPER_UNIT_SELECT_MENU_SORT_KEY, changeSort);
        };

        m_listManager.ChangeUnitListAction = () =>
        {
            //カード情報送信
            if (null != m_listManager)
            {
                m_listManager.UnitListController.
                    LoadItemStart(
                        m_listManager.LoadUnitSortInfo(HELPER_UNIT_SELECT_MENU_SORT_KEY, SortAndFilterDef.UnitSortType.GET_HIGH),
                        DispInfo.ShowTarget.UNIT,
                        DispInfo.ShowTarget.UNIT,
                        () =>
                        {

                            if (null != view && null != UserInfo.Inst && null != UserInfo.Inst.CardList)
                            {
                                // The card is found by uniq_id, so the exact owned copy set as the
                                // main unit is marked as Selecting.
                                SSvCard card = UserInfo.Inst.CardList.Find(t =>
                                {
                                    return t.uniq_id == view.MainUnitUid;
                                });
                                if (null != card)
                                {
                                    List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>> sendList = new List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>>();
                                    sendList.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.Selecting, false, -1, card));
                                    m_listManager.UnitListController.IconState(sendList);
                                }
                            }

                        },
                        () =>
                        {
                            if (null != m_listManager)
                            {
                                m_listManager.MoveIn();
                                m_listManager.PossessionNum = UserInfo.Inst.CardNum;
                                m_listManager.PossessionMax = UserInfo.Inst.CardMax;
                                m_listManager.SetActivePossessionInfo(false);
                            }
                        },
                        false,
                        StructDefExtentions.SpecificAbilityType.ALL
                    );
                m_listManager.isMyPageActionOverWrite = true;//動的にリスナーを付け替えるので上書き許可にしておく
                // Follows the same steps as OnMyPageAction. DestoryAction is dropped first, so the
                // handler that slides this window back in and shows the launcher is not left on
                // the manager when leaving for MyPage.
                m_listManager.MyPageAction = () =>
                {
                    if (null != m_listManager)
                    {
                        //dockmenuのマイページ遷移時処理を上書き
                        m_listManager.DestoryAction = null;
                    }
                    SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
                    SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
                    ForceCloseSelectWindowIfExist();
                };
                m_listManager.PushBackStack(() =>
                {
                    //戻る処理
                    SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
                    ForceCloseSelectWindowIfExist();

                });

                // A selection counts only if its first entry is a unit card with a positive
                // uniq_id. The new main unit is sent with the current sub unit, so the sub unit
                // stays unchanged. The window closes right away without waiting, and the reply is
                // drawn only if the MainUnit tab is still shown.
                m_listManager.UnitListController.SelectedAction = (cardList) =>
                {
                    //変更実行後マネージャを閉じる
                    Heaven.ToolLog.SetLogAction(LogActionDef.FRIEND_SELECT_BATTLE_UNIT);
                    if (0 < cardList.Count && cardList[0].Item1 != null && cardList[0].Item1.uniq_id > 0 && cardList[0].Item1.type == GameDef.CARD_TYPE_UNIT && null != view)
                    {
                        m_UpdateConnector.RequestGameUnitSetMain(cardList[0].Item1.uniq_id, view.SubUnitUid, (success) =>
                        {
                            if (success && view != null && m_UpdateConnector != null && view.CurrentType == FriendView.TabType.MainUnit &&
                                 m_UpdateConnector.m_resGameUnitSetMain != null)
                            {
                                view.SetMainUnit(m_UpdateConnector.m_resGameUnitSetMain.b_uniq_id);
                                view.SetSubUnit(m_UpdateConnector.m_resGameUnitSetMain.s_uniq_id);
                            }
                        });
                        ForceCloseSelectWindowIfExist();
                    }
                };

            }
        };

        // On close, redraws the main unit when one is set and no update is pending; a pending
        // reply sets the unit itself. It then slides this window back in and shows the launcher.
        m_listManager.DestoryAction = () =>
        {
            //生成した後に抜けてくるとfalseからtrueに戻さないとな処理の呼び出し元を辿って行く
            if (null != view)
            {
                if (!m_UpdateConnector.IsConnecting && 0 < view.MainUnitUid)
                {
                    view.SetMainUnit(view.MainUnitUid);
                }
                view.MoveWindowIn(false, null);
                Launcher.Manager.SetDisp(true);
            }
        };

        m_listManager.LoadStart(BelongingsList.BelongingsTabType.NONE);
    }

    /// <summary>
    /// Follows the same flow as GotoUnitSelectMode for the support slot. The list shows SUPPORT
    /// cards under its own sort key with GET_HIGH as the fallback, and the current sub unit is
    /// marked Selected rather than Selecting. This CreateInstance call passes no display mode.
    /// </summary>
    public void GotoSupportSelectMode()
    {
        ForceCloseSelectWindowIfExist();

        if (view != null)
        {
            view.MoveWindowOut(false);
        }
        Launcher.Manager.SetDisp(false);

        m_listManager = BelongingsListManager.CreateInstance(Localization.Get("FRIEND_MENU_TITLE_MAIN_HELPER_SUPPORT_SELECTION"),
                                                             Localization.Get("FRIEND_MENU_SUB_MSG_MAIN_HELPER_SUPPORT_SELECTION"),
                                                             false,
                                                             default(int),
                                                             new BelongingsList.DisplayUnitListType(BelongingsList.BelongingsTabType.UNIT, BelongingsList.SelectOption.SingleOption(BelongingsList.SelectShowTop.ON, null, null, true)));
        m_listManager.UnitSortChangedAction = (changeSort) =>
        {
            m_listManager.SaveUnitSortInfo(HELPER_SUPPORT_SELECT_MENU_SORT_KEY, changeSort);
        };

        m_listManager.ChangeUnitListAction = () =>
        {
            //カード情報送信
            if (null != m_listManager)
            {
                m_listManager.UnitListController.
                    LoadItemStart(
                        m_listManager.LoadUnitSortInfo(HELPER_SUPPORT_SELECT_MENU_SORT_KEY, SortAndFilterDef.UnitSortType.GET_HIGH),
                        DispInfo.ShowTarget.SUPPORT,
                        DispInfo.ShowTarget.SUPPORT,
                        () =>
                        {

                            if (null != view && null != UserInfo.Inst && null != UserInfo.Inst.CardList)
                            {
                                SSvCard card = UserInfo.Inst.CardList.Find(t =>
                                {
                                    return t.uniq_id == view.SubUnitUid;
                                });
                                if (null != card)
                                {
                                    List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>> sendList = new List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>>();
                                    sendList.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.Selected, false, -1, card));
                                    m_listManager.UnitListController.IconState(sendList);
                                }
                            }
                        },
                        () =>
                        {
                            if (null != m_listManager)
                            {
                                m_listManager.MoveIn();
                                m_listManager.PossessionNum = UserInfo.Inst.CardNum;
                                m_listManager.PossessionMax = UserInfo.Inst.CardMax;
                                m_listManager.SetActivePossessionInfo(false);
                            }
                        },
                        false,
                        StructDefExtentions.SpecificAbilityType.NONE
                    );
                m_listManager.isMyPageActionOverWrite = true;//動的にリスナーを付け替えるので上書き許可にしておく
                m_listManager.MyPageAction = () =>
                {
                    if (null != m_listManager)
                    {
                        //dockmenuのマイページ遷移時処理を上書き
                        m_listManager.DestoryAction = null;
                    }
                    SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
                    SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
                    ForceCloseSelectWindowIfExist();
                };
                m_listManager.PushBackStack(() =>
                {
                    //戻る処理
                    SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
                    ForceCloseSelectWindowIfExist();

                });

                m_listManager.UnitListController.SelectedAction = (cardList) =>
                {
                    //変更実行後マネージャを閉じる
                    Heaven.ToolLog.SetLogAction(LogActionDef.FRIEND_SELECT_SUPPORT_UNIT);
                    if (0 < cardList.Count && cardList[0].Item1 != null && cardList[0].Item1.uniq_id > 0 && cardList[0].Item1.type == GameDef.CARD_TYPE_SUPPORT && null != view)
                    {
                        // Picking the card that is already the sub unit sends 0 as the sub id. For
                        // example, with SubUnitUid 57, picking 57 sends (main, 0) while picking 60
                        // sends (main, 60). The main unit id is passed through unchanged.
                        m_UpdateConnector.RequestGameUnitSetMain(view.MainUnitUid, (cardList[0].Item1.uniq_id == view.SubUnitUid) ? 0 : cardList[0].Item1.uniq_id, (success) =>
                        {
                            if (success && view != null && m_UpdateConnector != null && view.CurrentType == FriendView.TabType.MainUnit &&
                                 m_UpdateConnector.m_resGameUnitSetMain != null)
                            {
                                view.SetMainUnit(m_UpdateConnector.m_resGameUnitSetMain.b_uniq_id);
                                view.SetSubUnit(m_UpdateConnector.m_resGameUnitSetMain.s_uniq_id);
                            }
                        });
                        ForceCloseSelectWindowIfExist();
                    }
                };

            }
        };

        // Unlike the unit window, this one redraws no unit on close. It only slides this window
        // back in and shows the launcher.
        m_listManager.DestoryAction = () =>
        {
            if (null != view)
            {
                view.MoveWindowIn(false, null);
            }
            Launcher.Manager.SetDisp(true);
        };

        m_listManager.LoadStart(BelongingsList.BelongingsTabType.NONE);
    }

    /// <summary>
    /// Opens the profile icon picker with unit, ship, support and pilot chip tabs. Each tab change
    /// calls one of the Load* methods, which loads that tab with its own saved sort and registers
    /// the shared MyPage and back handlers again. On close, the chosen profile card is redrawn if
    /// one is set and no update is pending.
    /// </summary>
    public void GotoIconSelectMode()
    {
        ForceCloseSelectWindowIfExist();

        if (view != null)
        {
            view.MoveWindowOut(false);
        }
        Launcher.Manager.SetDisp(false);

        List<BelongingsList.DisplayUnitListType> dispTypeList = new List<BelongingsList.DisplayUnitListType>()
        {
            //ユニット、艦船、サポートメンバー、ピロットチップ
            new BelongingsList.DisplayUnitListType(BelongingsList.BelongingsTabType.UNIT, BelongingsList.SelectOption.SingleOption(BelongingsList.SelectShowTop.OFF, null, null, false)),
            new BelongingsList.DisplayUnitListType(BelongingsList.BelongingsTabType.SHIP, BelongingsList.SelectOption.SingleOption(BelongingsList.SelectShowTop.OFF, null, null, false)),
            new BelongingsList.DisplayUnitListType(BelongingsList.BelongingsTabType.SUPPORT, BelongingsList.SelectOption.SingleOption(BelongingsList.SelectShowTop.OFF, null, null, false)),
            new BelongingsList.DisplayUnitListType(BelongingsList.BelongingsTabType.PILOT_CHIP, BelongingsList.SelectOption.SingleOption(BelongingsList.SelectShowTop.OFF, null, null, false)),
        };

        m_listManager = BelongingsListManager.CreateInstance(Localization.Get("FRIEND_MENU_TITLE_PROFILE_ICON_SELECTION"),
                                                             Localization.Get("FRIEND_MENU_SUB_MSG_PROFILE_ICON_SELECTION"),
                                                             false,
                                                             default(int),
                                                             DispInfo.DispMode.FAVOLITE,
                                                             dispTypeList.ToArray());
        // Sort changes are saved under the prefix plus the manager's current tab name, so each tab
        // keeps its own order. Pilot chip sort changes use the same key scheme.
        m_listManager.UnitSortChangedAction = (changeSort) =>
        {
            m_listManager.SaveUnitSortInfo(FAVORITE_UNIT_SELECT_MENU_SORT_KEY + m_listManager.CurrentTabType.ToString(), changeSort);
        };

        m_listManager.PilotChipSortChangedAction = (changeSort) =>
        {
            m_listManager.SaveUnitSortInfo(FAVORITE_UNIT_SELECT_MENU_SORT_KEY + m_listManager.CurrentTabType.ToString(), changeSort);
        };

        m_listManager.ChangeUnitListAction = LoadUnitList;
        m_listManager.ChangeShipListAction = LoadShipList;
        m_listManager.ChangeSupportListAtion = LoadSupportList;
        m_listManager.ChangePilotChipListAction = LoadPilotChipList;

        m_listManager.DestoryAction = () =>
        {
            //生成した後に抜けてくるとfalseからtrueに戻さないとな処理の呼び出し元を辿って行く
            if (null != view)
            {
                if (!m_UpdateConnector.IsConnecting && 0 < view.ProfileCardBaseId)
                {
                    view.SetProfileCard(view.ProfileCardBaseId);
                }
                view.MoveWindowIn(false, null);
            }
            Launcher.Manager.SetDisp(true);
        };

        m_listManager.LoadStart(BelongingsList.BelongingsTabType.NONE);
    }

    /// <summary>
    /// Loads the unit tab of the icon picker with units and evolved units. The profile card is
    /// matched by base id, so the first owned card with that bid is marked rather than one specific
    /// copy. The fallback sort, new UnitSortType[1], is a one-entry array that holds the enum's
    /// default value.
    /// </summary>
    private void LoadUnitList()
    {
        if (null == m_listManager) return;
        m_listManager.UnitListController.LoadItemFavoriteSelectStart(
            m_listManager.LoadUnitSortInfo(FAVORITE_UNIT_SELECT_MENU_SORT_KEY + BelongingsList.BelongingsTabType.UNIT.ToString(), new SortAndFilterDef.UnitSortType[1]),
            DispInfo.ShowTarget.UNIT | DispInfo.ShowTarget.EVO_UNIT,
            DispInfo.ShowTarget.UNIT | DispInfo.ShowTarget.EVO_UNIT,
            () =>
            {

                if (null != view && null != UserInfo.Inst && null != UserInfo.Inst.CardList)
                {
                    SSvCard card = UserInfo.Inst.CardList.Find(t =>
                    {
                        return t.bid == view.ProfileCardBaseId;
                    });
                    if (null != card)
                    {
                        List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>> sendList = new List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>>();
                        sendList.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.Selecting, false, -1, card));
                        m_listManager.UnitListController.IconState(sendList);
                    }
                }

            },
            OnLoadedList,
            false,
            StructDefExtentions.SpecificAbilityType.NONE
        );
        m_listManager.isMyPageActionOverWrite = true;//動的にリスナーを付け替えるので上書き許可にしておく
        m_listManager.MyPageAction = OnMyPageAction;
        m_listManager.PushBackStack(OnPushBackStack);

        m_listManager.UnitListController.SelectedAction = (cardList) =>
        {
            //管理共通になったので変更実行後マネージャを閉じる
            Heaven.ToolLog.SetLogAction(LogActionDef.FRIEND_SELECT_BATTLE_UNIT);
            // Accepts the first selection only when its card has a positive uniq_id and a type of
            // 0 or 3. It then sends that card's base id with the message now in the view. The card
            // is redrawn only after the server confirms, and the window closes at once.
            if ((0 < cardList.Count) && (null != cardList[0].Item1) && (0 < cardList[0].Item1.uniq_id) &&
                ((0 == cardList[0].Item1.type) || (3 == cardList[0].Item1.type)))
            {
                if (null != view)
                {
                    m_UpdateConnector.RequestUserProfileUpdate(cardList[0].Item1.bid, view.ProfileMessage, (isSuccess_) =>
                    {
                        if (isSuccess_ && (null != view) && (null != m_UpdateConnector))
                        {
                            view.SetProfileCard(cardList[0].Item1.bid);
                        }
                    });

                    ForceCloseSelectWindowIfExist();
                }
            }
        };

    }

    /// <summary>
    /// Ship tab: loads and marks cards the same way as the unit tab but only SHIP cards, and a pick
    /// must be of CARD_TYPE_CAPTAIN.
    /// </summary>
    private void LoadShipList()
    {
        if (null == m_listManager) return;
        m_listManager.UnitListController.LoadItemFavoriteSelectStart(
            m_listManager.LoadUnitSortInfo(FAVORITE_UNIT_SELECT_MENU_SORT_KEY + BelongingsList.BelongingsTabType.SHIP.ToString(), new SortAndFilterDef.UnitSortType[1]),
            DispInfo.ShowTarget.SHIP,
            DispInfo.ShowTarget.SHIP,
            () =>
            {

                if (null != view && null != UserInfo.Inst && null != UserInfo.Inst.CardList)
                {
                    SSvCard card = UserInfo.Inst.CardList.Find(t =>
                    {
                        return t.bid == view.ProfileCardBaseId;
                    });
                    if (null != card)
                    {
                        List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>> sendList = new List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>>();
                        sendList.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.Selecting, false, -1, card));
                        m_listManager.UnitListController.IconState(sendList);
                    }
                }

            },
            OnLoadedList,
            false,
            StructDefExtentions.SpecificAbilityType.NONE
        );

        m_listManager.isMyPageActionOverWrite = true;//動的にリスナーを付け替えるので上書き許可にしておく
        m_listManager.MyPageAction = OnMyPageAction;
        m_listManager.PushBackStack(OnPushBackStack);

        m_listManager.UnitListController.SelectedAction = (cardList) =>
        {
            //変更実行後マネージャを閉じる
            Heaven.ToolLog.SetLogAction(110006);
            if (0 < cardList.Count && cardList[0].Item1 != null && cardList[0].Item1.uniq_id > 0 && cardList[0].Item1.type == GameDef.CARD_TYPE_CAPTAIN && null != view)
            {
                m_UpdateConnector.RequestUserProfileUpdate(cardList[0].Item1.bid, view.ProfileMessage, (isSuccess_) =>
                {
                    if (isSuccess_ && (null != view) && (null != m_UpdateConnector))
                    {
                        view.SetProfileCard(cardList[0].Item1.bid);
                    }
                });
                ForceCloseSelectWindowIfExist();
            }
        };
    }

    /// <summary>
    /// Support tab: works like the ship tab but for SUPPORT cards, and a pick must be of
    /// CARD_TYPE_SUPPORT.
    /// </summary>
    private void LoadSupportList()
    {
        if (null == m_listManager) return;
        m_listManager.UnitListController.LoadItemFavoriteSelectStart(
            m_listManager.LoadUnitSortInfo(FAVORITE_UNIT_SELECT_MENU_SORT_KEY + BelongingsList.BelongingsTabType.SUPPORT.ToString(), new SortAndFilterDef.UnitSortType[1]),
            DispInfo.ShowTarget.SUPPORT,
            DispInfo.ShowTarget.SUPPORT,
            () =>
            {
                if (null != view && null != UserInfo.Inst && null != UserInfo.Inst.CardList)
                {
                    SSvCard card = UserInfo.Inst.CardList.Find(t =>
                    {
                        return t.bid == view.ProfileCardBaseId;
                    });
                    if (null != card)
                    {
                        List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>> sendList = new List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>>();
                        sendList.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.Selecting, false, -1, card));
                        m_listManager.UnitListController.IconState(sendList);
                    }
                }

            },
            OnLoadedList,
            false,
            StructDefExtentions.SpecificAbilityType.NONE
        );

        m_listManager.isMyPageActionOverWrite = true;
        m_listManager.MyPageAction = OnMyPageAction;
        m_listManager.PushBackStack(OnPushBackStack);

        m_listManager.UnitListController.SelectedAction = (cardList) =>
        {
            Heaven.ToolLog.SetLogAction(110006);
            if (0 < cardList.Count && cardList[0].Item1 != null && cardList[0].Item1.uniq_id > 0 &&
                cardList[0].Item1.type == GameDef.CARD_TYPE_SUPPORT && null != view)
            {
                m_UpdateConnector.RequestUserProfileUpdate(cardList[0].Item1.bid, view.ProfileMessage, (isSuccess_) =>
                {
                    if (isSuccess_ && (null != view) && (null != m_UpdateConnector))
                    {
                        view.SetProfileCard(cardList[0].Item1.bid);
                    }
                });
                ForceCloseSelectWindowIfExist();
            }
        };
    }

    /// <summary>
    /// Pilot chip tab: loads through PilotChipListController with an empty filter list and the
    /// tab's saved sort, falling back to the same one-entry array as the other tabs.
    /// </summary>
    private void LoadPilotChipList()
    {
        if (null == m_listManager) return;
        m_listManager.PilotChipListController.LoadItemFavoriteSelectStart(
            new List<FilterGroup>(),
            m_listManager.LoadUnitSortInfo(FAVORITE_UNIT_SELECT_MENU_SORT_KEY + BelongingsList.BelongingsTabType.PILOT_CHIP.ToString(), new SortAndFilterDef.UnitSortType[1]),
            () =>
            {
                if (null != view && null != UserInfo.Inst && null != UserInfo.Inst.CardList)
                {
                    SSvCard card = UserInfo.Inst.CardList.Find(t =>
                    {
                        return t.bid == view.ProfileCardBaseId;
                    });
                    if (null != card)
                    {
                    }
                }

            },
            OnLoadedList,
            true,
            false,
            false,
            true
        );

        m_listManager.isMyPageActionOverWrite = true;
        m_listManager.MyPageAction = OnMyPageAction;
        m_listManager.PushBackStack(OnPushBackStack);

        // A pilot chip pick carries a u_id rather than a card. The u_id is looked up in
        // FavoriteSelectListDataModel's chip list, and the chip's b_id is sent as the profile
        // card. A u_id not found there leaves the window open.
        m_listManager.PilotChipListController.SelectedAction = (pilotChipList) =>
        {
            Heaven.ToolLog.SetLogAction(110006);
            if (0 < pilotChipList.Count && pilotChipList[0].Item1 > 0)
            {
                SSvInventoryPilotChip pilotChip = FavoriteSelectListDataModel.Instance.GetPilotChipList().Find(t =>
                {
                    return t.u_id == pilotChipList[0].Item1;
                });
                if (null != pilotChip)
                {
                    m_UpdateConnector.RequestUserProfileUpdate(pilotChip.b_id, view.ProfileMessage, (isSuccess_) =>
                    {
                        if (isSuccess_ && (null != view) && (null != m_UpdateConnector))
                        {
                            view.SetProfileCard(pilotChip.b_id);
                        }
                    });
                    ForceCloseSelectWindowIfExist();
                }
            }
        };
    }

    /// <summary>
    /// Shared load-finished step for every icon tab. It slides the list in, copies the player's
    /// card count and limit into the manager, then turns the possession info off.
    /// </summary>
    private void OnLoadedList()
    {
        if (null != m_listManager)
        {
            m_listManager.MoveIn();
            m_listManager.PossessionNum = UserInfo.Inst.CardNum;
            m_listManager.PossessionMax = UserInfo.Inst.CardMax;
            m_listManager.SetActivePossessionInfo(false);
        }
    }

    /// <summary>
    /// Shared MyPage handler of the icon tabs. DestoryAction is dropped before the scene change and
    /// the close, so the handler that slides this window back in and shows the launcher is not left
    /// attached when heading to MyPage.
    /// </summary>
    private void OnMyPageAction()
    {
        if (null != m_listManager)
        {
            //dockmenuのマイページ遷移時処理を上書き
            m_listManager.DestoryAction = null;
        }
        SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
        SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
        ForceCloseSelectWindowIfExist();
    }

    /// <summary>
    /// Shared back handler of the icon tabs: plays the OK sound and closes the picker.
    /// </summary>
    private void OnPushBackStack()
    {
        //戻る処理
        SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
        ForceCloseSelectWindowIfExist();
    }

    /// <summary>
    /// Sorts datamodel.FriendList in place and has the panel build one row per index, so row next
    /// shows weight_list[next]. Removing a friend edits that same list and calls this method again
    /// to redraw.
    /// </summary>
    private void LoadFriendList(List<SortAndFilterDef.UnitSortType> sortTypeList)
    {
        if (null == view.Panel)
        {
            // どこかのタブで戻りボタン等で抜けたとき，ソートしたユニット選択画面で戻るを押すと
            // 警告が出るので対処（しかし出たら不具合なので，ソートは非同期で行いたい）
            return;
        }
        List<SSvFriendList> weight_list = datamodel.FriendList;  // 1フレームに数百件程度毎回ソートしているので直接参照に留める
        SortStart(weight_list, sortTypeList);
        view.Panel.onLoadedItem = () => {
            view.FriendNum = (null == datamodel.FriendList) ? "0" : datamodel.FriendList.Count.ToString();
        };
        view.Panel.ReplaceDelegate = (pref, next, go) => {
            SSvFriendList friend = weight_list[next];

            var is_guild_member = false;
            if (friend.is_g_member != 0)
            {
                is_guild_member = true;
            }

            FriendContainerView.ShowType showType = GetViewFriendContainerViewShowType(is_guild_member);

            // This local name view hides the field inside the delegate, which is why the
            // confirmation code below uses this.view for the screen.
            FriendContainerView view = go.GetComponent<FriendContainerView>();
            view.SetInfo(weight_list[next], showType, false, (fv) => {
                FriendConfirmation.Open(fv.Friend, true,
                    Localization.Get("FRIEND_FRIEND_RELEASE_COMFIRMATION_TITLE"),
                    Localization.Get("FRIEND_FRIEND_RELEASE_COMFIRMATION_MESSAGE"),
                    Localization.Get("FRIEND_FRIEND_RELEASE_COMFIRMATION_NO"),
                    Localization.Get("FRIEND_FRIEND_RELEASE_COMFIRMATION_YES"),
                    null,() =>
                {
                    BackLock = true;
                    SystemFunction.DisableEvents(this.view.gameObject, true);
                    // After a confirmed release, every entry with that user_id is removed from the
                    // cached list. The list is then redrawn with the friend sort and rows reset to
                    // Param.
                    datamodel.RemoveFriendList(fv.Friend.user_id, (success) => {
                        BackLock = false;
                        SystemFunction.EnableEvents(this.view.gameObject, true);
                        if (success) {
                            CommonDialog.ShowOKDialog(null,
                                Localization.Get("FRIEND_MESSAGE_RELEASE"),
                                Localization.Get("FRIEND_MESSAGE_OK_BUTTON"), null, null, null, false, null);
                            this.view.InfoType = FriendView.ShowInfoType.Param;
                            datamodel.FriendList.RemoveAll(t => t.user_id == fv.Friend.user_id);
                            LoadFriendList(currentFriendSortList);
                        }
                    });

                }, true);
            }, true, true, true, false);
        };
        // Clears old rows before StartLoad sizes the panel to the current count. An empty list
        // loads zero rows.
        view.Panel.ClearItem();
        view.Panel.StartLoad(weight_list.Count);
    }

    /// <summary>
    /// Works like LoadFriendList but for NotificationList. Rows whose user id appears in
    /// NotificationNewFriendList are flagged new. After loading, the badge, the friend count and
    /// the bulk buttons are refreshed, and both bulk buttons show only while at least one request
    /// remains.
    /// </summary>
    private void LoadNotificationList(List<SortAndFilterDef.UnitSortType> sortTypeList)
    {
        if (null == view.Panel)
        {
            // どこかのタブで戻りボタン等で抜けたとき，ソートしたユニット選択画面で戻るを押すと
            // 警告が出るので対処（しかし出たら不具合なので，ソートは非同期で行いたい）
            return;
        }
        List<SSvFriendList> weight_list = datamodel.NotificationList;  // 1フレームに数百件程度毎回ソートしているので直接参照に留める
        List<int> weight_new_list = datamodel.NotificationNewFriendList;
        SortStart(weight_list, sortTypeList);
        view.Panel.onLoadedItem = () => {
            // The badge shows how many new request ids are still held; approvals and denials
            // remove ids from that list before the redraw.
            view.FriendNotificationNum = weight_new_list.Count;
            view.FriendNum = (null == datamodel.FriendList) ? "0" : datamodel.FriendList.Count.ToString();
            view.notifiAll_AgreeBtn.gameObject.GetComponent<NGUIWidgetSwitch>().SetActive(datamodel.NotificationList.Count > 0, false);
            view.notifiAll_DisallAgreeBtn.gameObject.GetComponent<NGUIWidgetSwitch>().SetActive(datamodel.NotificationList.Count > 0, false);
        };
        view.Panel.ReplaceDelegate = (pref, next, go) => {
            SSvFriendList friend = weight_list[next];

            var is_guild_member = false;
            if (friend.is_g_member != 0)
            {
                is_guild_member = true;
            }

            FriendContainerView.ShowType showType = GetViewFriendContainerViewShowType(is_guild_member);


            bool isNew = false;
            // A null id list marks no row as new.
            if (null != weight_new_list)
            {
                isNew = weight_new_list.Contains(friend.user_id);
            }

            FriendContainerView fv = go.GetComponent<FriendContainerView>();
            fv.SetInfo(friend, showType, isNew,
                (container_view) =>
                FriendConfirmation.Open(container_view.Friend, false,
                    Localization.Get("FRIEND_NOTIFICATION_COMFIRMATION_TITLE"),
                    Localization.Get("FRIEND_NOTIFICATION_COMFIRMATION_MESSAGE_YES"),
                    Localization.Get("FRIEND_NOTIFICATION_COMFIRMATION_BUTTON_DENIAL"),
                    Localization.Get("FRIEND_NOTIFICATION_COMFIRMATION_BUTTON_APPROVAL"),
                    () => {
                        // The first action denies the request. On success it removes the request
                        // from both cached lists and redraws them.
                        BackLock = true;
                        SystemFunction.DisableEvents(this.view.gameObject, true);
                        datamodel.NotificationRemove(container_view.Friend.user_id, (success) => {
                            BackLock = false;
                            SystemFunction.EnableEvents(this.view.gameObject, true);
                            if (success) {
                                CommonDialog.ShowOKDialog(null,
                                    Localization.Get("FRIEND_MESSAGE_DENIA"),
                                    Localization.Get("FRIEND_MESSAGE_OK_BUTTON"), null, null, null, false, null);
                                this.view.InfoType = FriendView.ShowInfoType.Param;
                                datamodel.NotificationList.RemoveAll(t => t.user_id == container_view.Friend.user_id);
                                datamodel.NotificationNewFriendList.RemoveAll(t => t == container_view.Friend.user_id);

                                LoadNotificationList(currentNotificationSortList);
                            }
                        });
                    },
                    () => {
                        // The second action approves a single id. On success the entry moves from
                        // the request lists to FriendList, so the friend count shown after the
                        // redraw grows by one.
                        BackLock = true;
                        SystemFunction.DisableEvents(this.view.gameObject, true);
                        datamodel.NotificationAccept(new int[] { container_view.Friend.user_id }, (success) => {
                            BackLock = false;
                            SystemFunction.EnableEvents(this.view.gameObject, true);
                            if (success) {
                                CommonDialog.ShowOKDialog(null,
                                    Localization.Get("FRIEND_MESSAGE_APPROVAL"),
                                    Localization.Get("FRIEND_MESSAGE_OK_BUTTON"), null, null, null, false, null);
                                this.view.InfoType = FriendView.ShowInfoType.Param;
                                datamodel.NotificationList.RemoveAll(t => t.user_id == container_view.Friend.user_id);
                                datamodel.NotificationNewFriendList.RemoveAll(t => t == container_view.Friend.user_id);
                                datamodel.FriendList.Add(container_view.Friend);
                                LoadNotificationList(currentNotificationSortList);
                            }
                        });
                    }, true), true, true, true, false);
        };
        view.Panel.ClearItem();
        view.Panel.StartLoad(weight_list.Count);
    }

    /// <summary>
    /// Returns the saved order for Friend or Notification, each falling back to LOGIN_HIGH. Any
    /// other tab gets a new one-item LOGIN_HIGH list that is not read from storage.
    /// </summary>
    private List<SortAndFilterDef.UnitSortType> LoadSortType(FriendView.TabType type)
    {
        switch (type)
        {
            case FriendView.TabType.Friend:
                return UnitSortWin.Load(FRIEND_SORT_KEY, SortAndFilterDef.UnitSortType.LOGIN_HIGH);
            case FriendView.TabType.Notification:
                return UnitSortWin.Load(NOTIFICATION_SOTY_KEY, SortAndFilterDef.UnitSortType.LOGIN_HIGH);
            default:
                return new List<SortAndFilterDef.UnitSortType>() { SortAndFilterDef.UnitSortType.LOGIN_HIGH };
        }
    }

    /// <summary>
    /// Reads the guild sort as an int, with LAST_STAGE_HIGH as the fallback, and casts any stored
    /// int straight back to the enum.
    /// </summary>
    private SortAndFilterDef.GuildSortType LoadGuildSortType()
    {
        return (SortAndFilterDef.GuildSortType)SystemFunction.LoadLocalInt(GUILD_SORT_KEY,
             (int)SortAndFilterDef.GuildSortType.LAST_STAGE_HIGH);
    }


    /// <summary>
    /// Saves only for Friend and Notification; a call for any other tab stores nothing.
    /// </summary>
    private void SaveSortType(FriendView.TabType type, List<SortAndFilterDef.UnitSortType> sortTypeList)
    {
        switch (type)
        {
            case FriendView.TabType.Friend:
                UnitSortWin.Save(FRIEND_SORT_KEY, sortTypeList);
                break;
            case FriendView.TabType.Notification:
                UnitSortWin.Save(NOTIFICATION_SOTY_KEY, sortTypeList);
                break;
        }
    }

    private void SaveGuildSortType(SortAndFilterDef.GuildSortType sortType)
    {
        SystemFunction.SaveLocalInt(GUILD_SORT_KEY, (int)sortType);
    }

    delegate int SortFriend(SSvFriendList X, SSvFriendList Y);
    /// <summary>
    /// Sorts the given list in place through CardListUtil, using SSvFriendListConverter to apply
    /// the sort types to friend entries.
    /// </summary>
    void SortStart(List<SSvFriendList> friendList, List<SortAndFilterDef.UnitSortType> typeList)
    {

        CardListUtil.Sort(friendList, typeList, CardUtilData.SSvFriendListConverter);
    }

    /// <summary>
    /// Comparer that puts the later lasttime first: 500 against 300 returns -1. It never returns 0,
    /// so equal values give 1.
    /// </summary>
    private int PlayTimeLatest(SSvFriendList x, SSvFriendList y)
    {
        return (x.lasttime > y.lasttime) ? -1 : 1;
    }

    /// <summary>
    /// The reverse of PlayTimeLatest: the earlier lasttime comes first, and equal values also give
    /// 1.
    /// </summary>
    private int PlayTimeOldest(SSvFriendList x, SSvFriendList y)
    {
        return (x.lasttime < y.lasttime) ? -1 : 1;
    }

    /// <summary>
    /// Compares the rarity weights of each entry's l_bid base data, with the higher weight first.
    /// Equal weights give 1.
    /// </summary>
    private int RarityHigh(SSvFriendList x, SSvFriendList y)
    {
        SSvUnitBaseData xBase = DataContext.GetUnitBaseData(x.l_bid);
        SSvUnitBaseData yBase = DataContext.GetUnitBaseData(y.l_bid);
        return ((StructDefExtentions.GetRaritySortWeight(xBase) > StructDefExtentions.GetRaritySortWeight(yBase)) ? -1 : 1);
    }

    /// <summary>
    /// Puts the lower rarity weight first; equal weights give 1.
    /// </summary>
    private int RarityLow(SSvFriendList x, SSvFriendList y)
    {
        SSvUnitBaseData xBase = DataContext.GetUnitBaseData(x.l_bid);
        SSvUnitBaseData yBase = DataContext.GetUnitBaseData(y.l_bid);
        return ((StructDefExtentions.GetRaritySortWeight(xBase) < StructDefExtentions.GetRaritySortWeight(yBase)) ? -1 : 1);
    }

    /// <summary>
    /// Puts the higher rank first; RankLow below does the reverse, and both return 1 on a tie.
    /// </summary>
    private int RankHigh(SSvFriendList x, SSvFriendList y)
    {
        return (x.rank > y.rank) ? -1 : 1;
    }

    private int RankLow(SSvFriendList x, SSvFriendList y)
    {
        return (x.rank < y.rank) ? -1 : 1;
    }

    /// <summary>
    /// The level comparers follow the rank pattern on l_lv: LvHigh puts the greater level first and
    /// LvLow the smaller, both returning 1 on a tie.
    /// </summary>
    private int LvHigh(SSvFriendList x, SSvFriendList y)
    {
        return (x.l_lv > y.l_lv) ? -1 : 1;
    }


    private int LvLow(SSvFriendList x, SSvFriendList y)
    {
        return (x.l_lv < y.l_lv) ? -1 : 1;
    }


    /// <summary>
    /// TotalHigh, HpHigh, AtkHigh, DefHigh and AgiHigh each put the larger value of one l_ field
    /// first and return 1 on a tie.
    /// </summary>
    private int TotalHigh(SSvFriendList x, SSvFriendList y)
    {
        return (x.l_total > y.l_total) ? -1 : 1;
    }


    private int HpHigh(SSvFriendList x, SSvFriendList y)
    {
        return (x.l_hp > y.l_hp) ? -1 : 1;
    }


    private int AtkHigh(SSvFriendList x, SSvFriendList y)
    {
        return (x.l_atk > y.l_atk) ? -1 : 1;
    }


    private int DefHigh(SSvFriendList x, SSvFriendList y)
    {
        return (x.l_def > y.l_def) ? -1 : 1;
    }


    private int AgiHigh(SSvFriendList x, SSvFriendList y)
    {
        return (x.l_agi > y.l_agi) ? -1 : 1;
    }

    /// <summary>
    /// Rebuilds the followed guild panel. guild_list is copied and sorted into sortlist, so the
    /// datamodel array keeps its order while row next shows sortlist[next]. guildConList is cleared
    /// first because ReplaceDelegate adds each container it fills.
    /// </summary>
    private void LoadGuildFollowList(SortAndFilterDef.GuildSortType sortType)
    {
        if (null == view.FollowListPanel)
        {
            // どこかのタブで戻りボタン等で抜けたとき，ソートしたユニット選択画面で戻るを押すと
            // 警告が出るので対処（しかし出たら不具合なので，ソートは非同期で行いたい）
            return;
        }

        guildConList.Clear();

        List<SSvGuildList> guildlist = new List<SSvGuildList>();
        guildlist.AddRange(datamodel.ResGuildFollowList.guild_list);
        List<SSvGuildList> sortlist = new List<SSvGuildList>();
        sortlist.AddRange(SortAndFilterDef.SortAndFilterContext.GetSortGuildList(guildlist.ToArray(), sortType));
        guildlist = null;

        view.FollowListPanel.onLoadedItem = () =>
        {
            // The count shown is the length of guild_list, not flw_num, and the maximum comes from
            // max_flw_num. A null response shows "0" for both.
            view.FollowNum = (null == datamodel.ResGuildFollowList) ? "0" : datamodel.ResGuildFollowList.guild_list.Length.ToString();
            view.FollowMax = (null == datamodel.ResGuildFollowList) ? "0" : datamodel.ResGuildFollowList.max_flw_num.ToString();
        };

        view.FollowListPanel.ReplaceDelegate = (pref, next, go) =>
        {
            GuildListContainer.InfoType infoType = GuildListContainer.InfoType.Default;
            // ギルド表示タイプ情報対応情報
            switch (view.GuildInfoType)
            {
                case FriendView.ShowGuildInfoType.Param:
                    infoType = GuildListContainer.InfoType.Default;
                    break;
                case FriendView.ShowGuildInfoType.Detail:
                    infoType = GuildListContainer.InfoType.Sub1;
                    break;
            }

            // In each row, the first callback plays the select sound and opens the guild menu
            // scene with the guild's id as the "guild_id" argument. The last callback asks for
            // confirmation before unfollowing.
            GuildListContainer gl = go.GetComponent<GuildListContainer>();
            gl.Setup(next, GuildListContainer.UseButtonType.GuildFollowList, infoType, sortlist[next],
                (obj_) =>
                {
                    SeManager.PlaySE(SECommonDef.SELECT, false);
                    SceneManager.SceneList scene = SceneManager.SceneList.GuildMenu;
                    var item = new KeyValuePair<string, object>("guild_id", obj_.GuildListInfo.guild_id);

                    SceneManager.ReturnToScene(scene, SceneManager.Type.Object, true, 0.3f, true, true, false, true,
                        new KeyValuePair<string, object>[] { item });
                },
                (obj_) =>
                {
                },
                (obj_) =>
                {
                    string text = string.Format(Localization.Get("GUILD_UNFOLLOW_DIALOG_TITLE"),obj_.GuildListInfo.name);
                    string message = Localization.Get("GUILD_UNFOLLOW_DIALOG_MESSAGE");
                    bool isClickRight = false;
                    CommonDialog.ShowYesNoDialog(
                        text,
                        message,
                        Localization.Get("GUILD_UNFOLLOW_DIALOG_NO"),
                        Localization.Get("GUILD_UNFOLLOW_DIALOG_YES"), null,
                        () => {
                            // After the server confirms, the guild is removed from the cached
                            // array by guild_id, flw_num is set to the new length, and the list is
                            // rebuilt with the current sort. For example, 5 followed guilds become
                            // 4, and the count label then shows 4. The dialog closes when the
                            // reply arrives, whether or not it succeeded.
                            datamodel.RequestGuildUnfollow((success) =>
                            {
                                CommonDialog.ClosePeekDialog(false);
                                if (success)
                                {
                                    List<SSvGuildList> newGuildlist = new List<SSvGuildList>();
                                    newGuildlist.AddRange(datamodel.ResGuildFollowList.guild_list);

                                    var temp = newGuildlist.Find(a => a.guild_id == obj_.GuildListInfo.guild_id);
                                    newGuildlist.RemoveAll(a => a.guild_id == obj_.GuildListInfo.guild_id);
                                    datamodel.ResGuildFollowList.guild_list = newGuildlist.ToArray();
                                    datamodel.ResGuildFollowList.flw_num = newGuildlist.Count;
                                    LoadGuildFollowList(currentGuildSortType);
                                }
                            }, obj_.GuildListInfo.guild_id);
                        },
                        () => {
                            // This second action only closes the dialog.
                            if (!isClickRight)
                            {
                                CommonDialog.ClosePeekDialog(false);
                            }
                        }, null, false, null, false);
                });

            // Each filled row is recorded so the info button can switch its layout later.
            guildConList.Add(gl);
        };

        view.FollowListPanel.ClearItem();
        view.FollowListPanel.StartLoad(sortlist.Count);
    }

    /// <summary>
    /// Maps the current info type and tab to a row layout. Param, Skill and PlayerData each pick
    /// the FRIEND_ variant on the friend tab and the NOTIFICATION_ variant on other tabs, while a
    /// guild member gets the GUILD_ variant instead. For example, PlayerData on the notification
    /// tab gives NOTIFICATION_PLAYERDATA, or GUILD_PLAYERDATA for a guild member. Any other info
    /// type keeps FRIEND_PARAM.
    /// </summary>
    private FriendContainerView.ShowType GetViewFriendContainerViewShowType(bool guild_member)
    {

        FriendContainerView.ShowType showType = FriendContainerView.ShowType.FRIEND_PARAM;
        switch (view.InfoType)
        {
            case FriendView.ShowInfoType.Param:
                showType = (view.CurrentType == FriendView.TabType.Friend) ? FriendContainerView.ShowType.FRIEND_PARAM : FriendContainerView.ShowType.NOTIFICATION_PARAM;
                if (guild_member)
                {
                    showType = FriendContainerView.ShowType.GUILD_PARAM;
                }
                break;
            case FriendView.ShowInfoType.Skill:
                showType = (view.CurrentType == FriendView.TabType.Friend) ? FriendContainerView.ShowType.FRIEND_SKILL : FriendContainerView.ShowType.NOTIFICATION_SKILL;
                if (guild_member)
                {
                    showType = FriendContainerView.ShowType.GUILD_SKILL;
                }
                break;
            case FriendView.ShowInfoType.PlayerData:
                showType = (view.CurrentType == FriendView.TabType.Friend) ? FriendContainerView.ShowType.FRIEND_PLAYERDATA : FriendContainerView.ShowType.NOTIFICATION_PLAYERDATA;
                if (guild_member)
                {
                    showType = FriendContainerView.ShowType.GUILD_PLAYERDATA;
                }
                break;
        }

        return showType;
    }

}
