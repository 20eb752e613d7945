/*
 * Runs an additively loaded scene in which the player asks other users for help against a raid
 * boss. CreateAdditiveScene loads the scene, stores the boss, the request type, the guild flag and
 * the end delegate. Update steps m_proc, which waits until that state is set and then opens the
 * confirm dialog once. From that dialog the player picks open, friend or guild help. The matching
 * list is fetched through the EventRaidRequestHelpData component, filtered in a user-list dialog,
 * and sent as a help offer. Closing the confirm dialog sends an offer with no helpers. Finished
 * paths end in Exit(true), which calls the end delegate and removes the scene; network errors
 * either end the scene or return to the confirm dialog.
 */
using System.Collections.Generic;
using Heaven.Linq;

public class EventRaidRequestHelpMain : SingletonBase<EventRaidRequestHelpMain>
{
    private const int MAX_HELP_COUNT = 2;

    public enum TYPE
    {
        INVALID = 0,
        FAIL_SUBJUGATION,
        NEAR_EXPIRE,
    }

    public delegate void DelegateEndScene(EventRaidRequestHelpData data);

    /// <summary>
    /// Called with the data component when the scene ends, so the caller can read the lists and the
    /// last res code.
    /// </summary>
    private DelegateEndScene OnEndScene;


    private EventRaidRequestHelpData data;

    private EventRaidRequestHelpMain.TYPE eventType;
    private EventRaidRequestHelpViewUserList.TYPE helptype;
    private SSvRaidBossInfo bossInfo;
    private bool isGuildBelong;
    /// <summary>
    /// UI group for this scene's dialogs; it is cleared before each new dialog so only one shows at
    /// a time.
    /// </summary>
    private string m_groupName = string.Empty;

    private static ServerWebAccessManager.ErrorMessageHandler ekr;

    private Procedure m_proc = new Procedure();

    public static EventRaidRequestHelpMain CreateAdditiveScene(
        TYPE type,
        SSvRaidBossInfo bossInfo,
        bool isGuildBelong,
        DelegateEndScene dlgtEnd)
    {
        EventRaidRequestHelpMain script = SceneManager.LoadAdditiveWithAttachCurrentScene(SceneManager.SceneList.EventRaidRqeustHelp).GetComponent<EventRaidRequestHelpMain>();
        // Initialize runs after the scene has loaded; the WaitDialogConfirm polling set in
        // OnSingletonAwake waits for this state before any dialog opens.
        script.Initialize( type, bossInfo, isGuildBelong );
        script.OnEndScene = dlgtEnd;
       
        return script;
    }

    void Update()
    {
        m_proc.Execute();
    }
    
    private void SendMessageBack()
    {
    }

    protected override void OnSingletonAwake()
    {
        m_groupName = "EventRaidRequestHelpMain";
        // The data component lives on the same GameObject, so destroying the scene object also
        // aborts its pending requests.
        data = this.gameObject.AddComponent<EventRaidRequestHelpData>();
        // The touch-reject panel sits in its own group, so clearing the dialog group leaves it up
        // until OnSingletonDestroy.
        UIManager.BeginGroup("touch_reject");
        UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Resources/Prefabs/Common/panel_touch_reject.prefab"));
        UIManager.EndGroup();

        m_proc.Func = WaitDialogConfirm;
    }

    protected override void OnSingletonDestroy()
    {
        base.OnSingletonDestroy();
        UIManager.ClearGroup(m_groupName);
        UIManager.ClearGroup( "touch_reject" );
    }

    private void Initialize(TYPE type, SSvRaidBossInfo bossInfo, bool isGuildBelong)
    {

        eventType = type;
        this.bossInfo = bossInfo;
        this.isGuildBelong = isGuildBelong;
    }

    /// <summary>
    /// Polled every frame until both the type and the boss are set, then runs DialogConfirm and
    /// clears Func so it runs only once.
    /// </summary>
    private void WaitDialogConfirm()
    {
        if (eventType != EventRaidRequestHelpMain.TYPE.INVALID && bossInfo != null)
        {
            DialogConfirm();
            m_proc.Func = null;
        }
    }

    private void DialogConfirm()
    {
        UIManager.ClearGroup(m_groupName);
        UIManager.BeginGroup(m_groupName);

        // Every type other than NEAR_EXPIRE, FAIL_SUBJUGATION included, maps to FAIL_DEFEAT.
        var type = EventRaidRequestHelpViewConfirm.TYPE.FAIL_DEFEAT;
        if (eventType == TYPE.NEAR_EXPIRE)
        {
            type = EventRaidRequestHelpViewConfirm.TYPE.NEAR_EXPIRE;
        }

        var view = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Design/MenuUI/MenuFlow/Map/Event/Prefab/panel_event_help_friend_window.prefab")).GetComponent<EventRaidRequestHelpViewConfirm>();
        // Default close action: dismissing the dialog without a choice ends through Exit(false),
        // which still sends an empty offer.
        view.ClosedDelegate = (WindowBase wb) =>
        {
            Exit(false);
        };

        // The three callbacks lead to the open, friend and guild lists in that order.
        view.Init(type, bossInfo, isGuildBelong, () =>
            {
                // An open list that is already cached is reused without a new request; swapping
                // ClosedDelegate makes the close open the user list instead of exiting.
                if (data.HelpListAny != null && data.HelpListAny.Length > 0)
                {
                    view.ClosedDelegate = (WindowBase wb) =>
                    {
                        DialogUserList(data.HelpListAny, EventRaidRequestHelpViewUserList.TYPE.ANY);
                    };
                    view.Close();
                }
                else
                {
                    // ClosedDelegate is cleared before Close so that closing does not trigger
                    // Exit(false) while the list request is made.
                    view.ClosedDelegate = null;
                    view.Close();
                    RequestGetHelpList(EventRaidRequestHelpViewUserList.TYPE.ANY);
                }
            },
            () =>
            {
                view.ClosedDelegate = null;
                view.Close();
                RequestGetHelpList(EventRaidRequestHelpViewUserList.TYPE.FRIEND);
            },
            () =>
            {
                view.ClosedDelegate = null;
                view.Close();
                RequestGetHelpList(EventRaidRequestHelpViewUserList.TYPE.GUILD);
            });

        UIManager.EndGroup();
    }

    private void DialogUserList(SSvFriendList[] helplist, EventRaidRequestHelpViewUserList.TYPE type)
    {
        // Keeps candidates who are not already attacking this boss and stops after 20 are
        // accepted. For example, with 25 candidates of whom 3 are attackers, the first 20
        // non-attackers are kept.
        var requestList = new List<SSvFriendList>();
        if (helplist != null && helplist.Length > 0)
        {
            for (int i = 0; i < helplist.Length; i++)
            {
                // A FirstIndex result of -1 is treated as no attacker with the candidate's
                // user_id.
                if (bossInfo.attacker.FirstIndex(a => a.uid == helplist[i].user_id) == -1)
                {
                    requestList.Add(helplist[i]);
                }
                if (requestList.Count == 20) break;
            }
        }
        
        UIManager.ClearGroup(m_groupName);
        UIManager.BeginGroup(m_groupName);

        var view = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Design/MenuUI/MenuFlow/Map/Event/Prefab/panel_event_help_window.prefab")).GetComponent<EventRaidRequestHelpViewUserList>();
        // Closing the user list goes back to the confirm dialog.
        view.ClosedDelegate = (WindowBase wb) =>
        {
            DialogConfirm();
        };

        // Confirming sends the offer to every user in the filtered list.
        view.Init(type, requestList.ToArray(), () =>
        {
            view.Close();
            view.ClosedDelegate = null;
            RequestOfferHelp(type, requestList.ToArray());
        });

        UIManager.EndGroup();
    }

    /// <summary>
    /// With isEndHelp true, the scene ends at once. With false, an offer with no helpers is sent
    /// first, and the scene then ends either on success or after the network error dialog is
    /// dismissed.
    /// </summary>
    private void Exit(bool isEndHelp)
    {
        if (isEndHelp)
        {
            if (OnEndScene != null)
            {
                OnEndScene(data);
            }
            SceneManager.RemoveScene(this.name);
        }
        else
        {
            // The count sent is one more than the boss's current help_count; for example,
            // help_count 1 sends 2.
            data.Request_OfferHelp(
                bossInfo.help_count + 1,
                new int[0],
                (success, resp) =>
                {
                    if (success)
                    {
                        Exit(true);
                    }
                    else
                    {
                        NetworkExceptionDialog.Request(
                            NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL,
                            resp.exception,
                            () =>
                            {
                                Exit(true);
                            }
                        );
                    }
                },
                (resp) =>
                {
                    // Returning true marks the error as handled; the failure then reaches the
                    // success callback with success false.
                    return true;
                }
            );
        }
    }


    /// <summary>
    /// helptype is stored so ResponseGetHelpList knows which list to read when the response
    /// arrives.
    /// </summary>
    private void RequestGetHelpList(EventRaidRequestHelpViewUserList.TYPE type)
    {
        helptype = type;
        switch (type)
        {
            case EventRaidRequestHelpViewUserList.TYPE.ANY:
                data.Request_HelpList(ResponseGetHelpList, ErrorHandlerResponseHelp);
                break;
            case EventRaidRequestHelpViewUserList.TYPE.FRIEND:
                data.Request_HelpFriendList(ResponseGetHelpList, ErrorHandlerResponseHelp);
                break;
            case EventRaidRequestHelpViewUserList.TYPE.GUILD:
                data.Request_HelpGuildList(ResponseGetHelpList, ErrorHandlerResponseHelp);
                break;
        }
    }

    /// <summary>
    /// Failures do nothing here, because the error handler shows the network dialog instead.
    /// </summary>
    private void ResponseGetHelpList(bool success, ServerWebResponse resp)
    {
        if (success)
        {
            SSvFriendList[] helpList = null;
            if (helptype == EventRaidRequestHelpViewUserList.TYPE.FRIEND)
            {
                helpList = data.HelpListFriend;
            }
            else if (helptype == EventRaidRequestHelpViewUserList.TYPE.GUILD)
            {
                helpList = data.HelpListGuild;
            }
            else if (helptype == EventRaidRequestHelpViewUserList.TYPE.ANY)
            {
                // The open list can still be null if every response so far was empty;
                // DialogUserList then shows an empty list.
                helpList = data.HelpListAny;
            }
            DialogUserList(helpList, helptype);
        }
    }

    private bool ErrorHandlerResponseGetHelp(ServerWebResponse resp)
    {
        NetworkExceptionDialog.Request(
            NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL,
            resp.exception,
            () =>
            {
                DialogConfirm();
            }
        );
        return true;
    }

    /// <summary>
    /// An empty helper list sends nothing and returns to the confirm dialog.
    /// </summary>
    private void RequestOfferHelp(EventRaidRequestHelpViewUserList.TYPE type, SSvFriendList[] helpers)
    {
        helptype = type;
        if (helpers == null || helpers.Length == 0)
        {
            DialogConfirm();
        }
        else
        {
            var helperIds = new int[helpers.Length];
            for (int i = 0; i < helpers.Length; ++i )
            {
                helperIds[i] = helpers[i].user_id;
            }

            data.Request_OfferHelp(
                bossInfo.help_count + 1,
                helperIds,
                ResponseOfferHelp,
                ErrorHandlerResponseHelp
            );
        }
    }

    
    /// <summary>
    /// On success the dialogs are cleared and a completion message is shown; its OK button ends the
    /// scene.
    /// </summary>
    private void ResponseOfferHelp(bool success, ServerWebResponse resp)
    {
        if (success)
        {
            UIManager.ClearGroup(m_groupName);

            CommonDialog.ShowOK(
                Localization.Get("EVENT_RAID_REQUEST_HELP_COMPLETE_TITLE"),
                Localization.Get("EVENT_RAID_REQUEST_HELP_COMPLETE_MESSAGE"),
                ButtonColor.Green,
                Localization.Get("EVENT_RAID_REQUEST_HELP_COMPLETE_BTN"),
                null,
                () =>
                {
                    Exit(true);
                },
                null,
                false
            );
        }
    }

    /// <summary>
    /// After the network dialog is dismissed, the three listed codes end the scene and any other
    /// code reopens the confirm dialog. Returning true marks the error as handled.
    /// </summary>
    private bool ErrorHandlerResponseHelp(ServerWebResponse resp)
    {
        NetworkExceptionDialog.Request(
            NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL,
            resp.exception,
            () =>
            {
                switch (resp.res)
                {
                    case 11903:
                    case 11906:
                    case 11908:
                        Exit(true);
                        break;
                    default:
                        DialogConfirm();
                        break;
                }
            }
        );
        return true;
    }
}
