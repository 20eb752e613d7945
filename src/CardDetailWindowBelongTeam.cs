/*
 * Shows a dialog listing the team categories a unit belongs to and lets the user release the unit
 * from every team of one category. OpenWindow opens the dialog and asks the connector for the
 * unit's party info. Initialize then fills each matching BelongList and wires its release button
 * to ConfirmDialog. Confirming closes this window, posts the release, updates the cached card
 * list, the party window and the PvP formation panel, and shows a completion dialog. Declining or
 * finishing reopens a fresh window through OpenWindow with the same connector and callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CardDetailWindowBelongTeam : CommonDialog
{
    private const string Group = "belong_team";
    private const string WinPrefabPath = "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_team_organize.prefab";

    private Dictionary<CardDetailManager.OrganizeType, int[]> belongingTeams;

    [SerializeField]
    private UIScrollView scrollPanel;
    [SerializeField]
    private BelongList[] belongLists;
    [SerializeField]
    private GameObject buttonObject;


    private CardDetailManager.UnitDetailConnector connector;
    private Action onFinishedAction;
    private bool isAllClear;
    /// <summary>
    /// Called with (true, unitId) once the loaded info shows the unit in no team; it is passed
    /// along unchanged every time the window is reopened.
    /// </summary>
    private Action<bool,long> belong_team_change_delegate;

    public static void OpenWindow(long unitId, CardDetailManager.UnitDetailConnector connector, Action onFinished, Action<bool,long> _belong_team_change_delegate)
    {
        var win =
            ShowOKDialogBase(WinPrefabPath, Localization.Get("USER_PARTY_WINDOW_BELONG_TEAM_WINDOW_TITLE"), string.Empty,
                onClosed: onFinished).GetComponent<CardDetailWindowBelongTeam>();

        // The Unity bool conversion is false when the component is missing or destroyed, so
        // nothing is wired or fetched in that case.
        if ((bool)win)
        {
            win.belong_team_change_delegate = _belong_team_change_delegate;
            win.connector = connector;
            win.onFinishedAction = onFinished;
            // The fetch is asynchronous; on failure the callback returns early, leaving the dialog
            // open but unfilled and the delegate uncalled.
            win.connector.GetUserCardDetailPartyInfo(unitId, (success, belongingList) =>
            {
                if (!success)
                {
                    return;
                }

                win.Initialize(belongingList,unitId);
                // Runs after Initialize so the scrollbars reflect the buttons just created.
                win.scrollPanel.UpdateScrollbars();

                if(win.isAllClear && win.belong_team_change_delegate != null)
                {
                    win.belong_team_change_delegate(true, unitId);
                }
            });
        }
    }

    private void Initialize(
            Dictionary<CardDetailManager.OrganizeType, int[]> belongingList, long unitUid
        )
    {
        // Starts true and becomes false on the first category with a non-empty array, e.g.
        // {Normal: [], Vs: [3]} ends false; if belongLists is null the early return leaves it
        // true.
        isAllClear = true;

        if (belongLists == null)
        {
            return;
        }

        using (var p = belongingList.GetEnumerator())
        {
            while (p.MoveNext())
            {
                var belongs = p.Current;
                // A category with no matching BelongList gets no button, but its array still
                // counts toward isAllClear below.
                var button = belongLists.FirstOrDefault(s => s.BelongType == belongs.Key);

                if (button != null)
                {
                    button.CreateButton(buttonObject,belongs.Value);

                    // belongs is declared inside the loop body, so each closure keeps its own
                    // category key.
                    button.OnClickAllRelease = () =>
                    {
                        ConfirmDialog(unitUid, belongs.Key);
                    };
                }

                if(belongs.Value !=null && belongs.Value.Length > 0)
                {
                    isAllClear = false;
                }
            }
        }
    }

    private void ConfirmDialog(long unitUid, CardDetailManager.OrganizeType organizeType)
    {
        // This window is closed before the yes/no dialog appears; afterwards a new window is
        // opened via OpenWindow instead of reusing this one.
        Close(false);

        // Arena defence and guild defence teams get the defence wording; every other category uses
        // the general text.
        bool isDefence = organizeType == CardDetailManager.OrganizeType.ArenaDef
               || organizeType == CardDetailManager.OrganizeType.GuildDef ;

        string message = isDefence ? Localization.Get("USER_PARTY_WINDOW_PARTY_RELEASE_ALL_TEAM_CONFIRM_INFO_DEFENCE")
                                                                    : Localization.Get("USER_PARTY_WINDOW_PARTY_RELEASE_ALL_TEAM_CONFIRM_INFO");

        CommonDialog.ShowYesNo(
            Localization.Get("USER_PARTY_WINDOW_PARTY_RELEASE_ALL_TEAM_CONFIRM_TITLE"),
            string.Format(message, GetTeamName(organizeType)),
            ButtonColor.Green, Localization.Get("USER_PARTY_WINDOW_PARTY_RELEASE_ALL_TEAM_CONFIRM_BTN_YES"),
            () =>
            {
                CommonDialog.ClosePeekDialog(false);
                OnClickAllRelease(unitUid, organizeType);
            },
            ButtonColor.Red, Localization.Get("USER_PARTY_WINDOW_PARTY_RELEASE_ALL_TEAM_CONFIRM_BTN_NO"),
            () =>
            {
                CommonDialog.ClosePeekDialog(false);
                // Choosing No rebuilds the window from scratch, which fetches the party info
                // again.
                OpenWindow(unitUid, connector, onFinishedAction, belong_team_change_delegate);
            },
            null,
            new CommonDialogSE
            {
                left = SECommonDef.BUTTON_OK,
                right = SECommonDef.WINDOW_CLOSE,
                open = SECommonDef.NONE,
                close = SECommonDef.WINDOW_CLOSE
            },
            false,
            false
        );
    }

    private void OnClickAllRelease(long unitUid, CardDetailManager.OrganizeType organizeType)
    {
        // The category is sent as its int value; a failed or null response stops here, so no cache
        // is changed and no completion dialog is shown.
        connector.PostAllReleaseTeam(unitUid, (int) organizeType, (b, resonse) =>
        {
            if (!b)
            {
                return;
            }

            if (resonse == null)
            {
                return;
            }

            // Cards whose uniq_id appears in remove_sup_list get team reset to 0 in the local card
            // list, e.g. a list of [12, 40] clears those two cards only.
            var removeSupportIds = new List<long>();
            if (resonse.remove_sup_list != null && resonse.remove_sup_list.Length > 0)
            {
                removeSupportIds.AddRange(resonse.remove_sup_list);
            }

            if (UserInfo.Inst != null && UserInfo.Inst.CardList != null)
            {
                foreach (var userCard in UserInfo.Inst.CardList)
                {
                    if (removeSupportIds.Contains(userCard.uniq_id))
                    {
                        userCard.team = 0x00;
                    }
                }
            }

            var partyWindowPanel = UserPartyWindowCaller.GetInstance(false, -1);
            if (partyWindowPanel != null)
            {
                var units = partyWindowPanel.GetCurrentFocusPartyDetail().unit;
                for (var i = 0; i < units.Length; i++)
                {
                    // Slot 0 is never cleared; any other slot holding this unit loses both its
                    // support and unit card, and unit select mode is entered only when
                    // BelongingsListManager exists.
                    if (units[i].uid == unitUid && i != 0)
                    {
                        partyWindowPanel.SetSupportCard(null, i);
                        partyWindowPanel.SetUnitCard(null, i);

                        if (BelongingsListManager.Instance != null)
                        {
                            partyWindowPanel.GotoUnitSelectMode(i);
                        }
                    }
                }

                // Refreshes the current team after slots were cleared so the list shows the
                // emptied slots.
                partyWindowPanel.RefreshPartyList(partyWindowPanel.GetCurrentTeamNo());
            }


            var pvpFormationPanel = PvpFormationCaller.GetInstance();

            if (pvpFormationPanel != null)
            {
                // The PvP panel drops the unit and refreshes its party cache; the unit list
                // window, if open, also unselects the unit's icon.
                pvpFormationPanel.RemoveUnit(unitUid);
                pvpFormationPanel.UpdatePartyCache(true);

                var pvpUnitListWindow = PvPUnitListWindow.Instance;
                if (pvpUnitListWindow != null)
                {
                    pvpUnitListWindow.UnSelectIcon(unitUid);
                }
            }

            CompleteDialog(unitUid,organizeType);
        });
    }

    private void CompleteDialog(long unitUid, CardDetailManager.OrganizeType organizeType)
    {
        bool isDefence = organizeType == CardDetailManager.OrganizeType.ArenaDef
                   || organizeType == CardDetailManager.OrganizeType.GuildDef;

        string message = isDefence ? Localization.Get("USER_PARTY_WINDOW_PARTY_RELEASE_ALL_TEAM_CONFIRM_FINISHED_INFO_DEFENCE")
                                                            : Localization.Get("USER_PARTY_WINDOW_PARTY_RELEASE_ALL_TEAM_CONFIRM_FINISHED_INFO");

        var dialog = CommonDialog.ShowOK(Localization.Get("USER_PARTY_WINDOW_PARTY_RELEASE_ALL_TEAM_CONFIRM_TITLE"),
                    string.Format(message, GetTeamName(organizeType)), ButtonColor.Green,
                    Localization.Get("USER_PARTY_WINDOW_PARTY_RELEASE_ALL_TEAM_CONFIRM_BTN_YES"), () =>
                    {
                        CommonDialog.ClosePeekDialog(false);
                        OpenWindow(unitUid, connector, onFinishedAction, belong_team_change_delegate);
                    }
                );

        // Escape reopens the window just like the OK button, so every way of closing the
        // completion dialog returns to the team list.
        dialog.GetComponent<CommonDialog>().OnAction_OnEscape = () =>
        {
            OpenWindow(unitUid, connector, onFinishedAction, belong_team_change_delegate);
        };
    }

    /// <summary>
    /// GuildDef maps to the training name key; any value without a case throws
    /// ArgumentOutOfRangeException, which also reaches ConfirmDialog and CompleteDialog through
    /// their message formatting.
    /// </summary>
    private string GetTeamName(CardDetailManager.OrganizeType organizeType)
    {
        switch (organizeType)
        {
            case CardDetailManager.OrganizeType.Normal:
                return Localization.Get("USER_PARTY_WINDOW_PARTY_RELEASE_ALL_TEAM_NORMAL_NAME");
            case CardDetailManager.OrganizeType.Vs:
                return Localization.Get("USER_PARTY_WINDOW_PARTY_RELEASE_ALL_TEAM_VS_NAME");
            case CardDetailManager.OrganizeType.ArenaAtk:
                return Localization.Get("USER_PARTY_WINDOW_PARTY_RELEASE_ALL_TEAM_ARENA_ATTACK_NAME");
            case CardDetailManager.OrganizeType.ArenaDef:
                return Localization.Get("USER_PARTY_WINDOW_PARTY_RELEASE_ALL_TEAM_ARENA_DEFENCE_NAME");
            case CardDetailManager.OrganizeType.Multi:
                return Localization.Get("USER_PARTY_WINDOW_PARTY_RELEASE_ALL_TEAM_MULTI_NAME");
            case CardDetailManager.OrganizeType.GuildDef:
                return Localization.Get("USER_PARTY_WINDOW_PARTY_RELEASE_ALL_TEAM_TRAINING_NAME");
            default:
                throw new ArgumentOutOfRangeException("organizeType", organizeType, null);
        }
    }
}
