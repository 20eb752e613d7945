/*
 * Wires the guild-creation form's buttons to handlers and moves on to the confirmation scene.
 * Setup keeps the search response and the view, then gives each of six view buttons a click
 * handler. Five handlers open a drum-roll picker filled from recommended titles, the response's
 * condition list, or fixed id ranges. Each picker preselects the row matching the view's current
 * value and writes the picked id back through a view Change method. The decision button reads the
 * typed text into the view's parameter object and checks that a name and a favorite are set. It
 * then either opens the confirmation scene with that object under "create_param" or shows a
 * caution dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Heaven;

public class GuildCreateController : MonoBehaviour {
    private GuildCreateView createView;
    private GameGuildSearchResponse guildSearchResponse;

    public bool BackLock { get; private set; }

    private void Update()
    {
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// Setup must run before any click, since every handler reads createView and the limit handler
    /// also reads guildSearchResponse.
    /// </summary>
    public void Setup(GameGuildSearchResponse _guildSearchResponse,GuildCreateView _createView)
    {
        guildSearchResponse = _guildSearchResponse;

        createView = _createView;
        createView.favoriteActionBtn.onClick = OnSelectFavoriteBtn;
        createView.limitActionBtn.onClick = OnSelectLimitBtn;
        createView.policyActionBtn.onClick = OnSelectPolicyBtn;
        createView.approvalActionBtn.onClick = OnSelectApprovalBtn;
        createView.chatLimitActionBtn.onClick = OnSelectChatLimitBtn;
        createView.decisionActionBtn.onClick = OnDecisiontBtn;
    }

    private void OnDecisiontBtn(GameObject go)
    {
        // Called first so the comment and name are pulled from their labels into the parameter
        // object before it is checked or passed on.
        createView.MakeCreateParam();

        // Both entries must be present to proceed. When both are missing, only the name caution
        // appears, because that branch is tested first.
        if (createView.CreateParam.IsGuildNameEntry() && createView.CreateParam.IsFavoriteEntry()) {
            ToolLog.SetLogAction(LogActionDef.SCENE_GUILD_CREATE_CONFIRMATION);

			// The confirmation scene's BuildScene reads this same object back from its args under
			// the "create_param" key.
			SceneManager.ReturnToScene(SceneManager.SceneList.GuildCreateConfirmation, SceneManager.Type.Object, true, 0.3f, true, true, false, true, new KeyValuePair<string, object>("create_param", createView.CreateParam));
        } else if (!createView.CreateParam.IsGuildNameEntry()) {
            CommonDialog.ShowOKDialog(Localization.Get("GUILD_CREATE_NAME_ENTRY_CAUTION_TITLE"), Localization.Get("GUILD_CREATE_NAME_ENTRY_CAUTION_MESSAGE"),Localization.Get("GUILD_CREATE_NAME_ENTRY_CAUTION_DECISION"), null, () => {
                // The dialog's button only closes the topmost dialog and leaves the form as it
                // was.
                CommonDialog.ClosePeekDialog(true);
            }, null, false);
        } else if (!createView.CreateParam.IsFavoriteEntry()) {
            CommonDialog.ShowOKDialog(Localization.Get("GUILD_CREATE_FAVORITE_ENTRY_CAUTION_TITLE"), Localization.Get("GUILD_CREATE_FAVORITE_ENTRY_CAUTION_MESSAGE"), Localization.Get("GUILD_CREATE_FAVORITE_ENTRY_CAUTION_DECISION"), null, () => {
                CommonDialog.ClosePeekDialog(true);
            }, null, false);
        }
    }

    void OnSelectFavoriteBtn(GameObject go)
    {
        List<GuildDrumrollContainer.InitParam> drumRollInfoList = new List<GuildDrumrollContainer.InitParam>();
        var recommend_title_list = DataContext.recommend_title;
        // An empty recommended-title list opens no picker at all.
        if (recommend_title_list.Length > 0) {
            // first_index stays 0 when no title matches the view's FavoriteId, so the picker then
            // starts on the first row.
            int first_index = 0;
            int indexCount = 0;
            foreach (var recommend_title in recommend_title_list) {
                GuildDrumrollContainer.InitParam setupParam = new GuildDrumrollContainer.InitParam();
                setupParam.id = recommend_title.title;
                // Example: titles [4, 9, 12] with FavoriteId 9 give rows with index 0, 1 and 2 and
                // ids 4, 9 and 12, and first_index becomes 1.
                if (createView.FavoriteId == recommend_title.title) {
                    first_index = indexCount;
                }
                setupParam.name = DataContext.GetTitleBaseData(recommend_title.title).title;
                // Post-increment assigns the current position and leaves indexCount equal to the
                // row count after the loop. That count is passed to Open as the number of rows.
                setupParam.index = indexCount++;
                drumRollInfoList.Add(setupParam);
            }
            GuildDrumrollWin.Open(Localization.Get("GUILD_CREATE_DIALOG_TITLE_FAVORITE"), Localization.Get("GUILD_CREATE_DIALOG_FAVORITE"), first_index, indexCount, drumRollInfoList, (_winBase, _index, _id, _name) => {
                // The callback receives the picked row's id, here a title. ChangeFavorite stores
                // it in the parameter object and redraws the logo.
                createView.ChangeFavorite(_id);
                _winBase.Close(SECommonDef.NONE, true);
            }, true);
        }
    }

    void OnSelectLimitBtn(GameObject go)
    {
        List<GuildDrumrollContainer.InitParam> drumRollInfoList = new List<GuildDrumrollContainer.InitParam>();
        // Same pattern as the favorite picker, with ids from the response's condition list and
        // names from GuildUtil.GetConditionText. An empty list opens nothing.
        if (guildSearchResponse.condition_list.Length > 0) {
            int first_index = 0;
            int indexCount = 0;
            foreach (var condition_id in guildSearchResponse.condition_list) {
                GuildDrumrollContainer.InitParam setupParam = new GuildDrumrollContainer.InitParam();
                setupParam.id = condition_id;
                if (createView.Condition == condition_id) {
                    first_index = indexCount;
                }
                setupParam.name = GuildUtil.GetConditionText(condition_id);
                setupParam.index = indexCount++;
                drumRollInfoList.Add(setupParam);
            }
            // The trailing argument is false here and for the policy, approval and chat-limit
            // pickers, and true only for the favorite picker.
            GuildDrumrollWin.Open(Localization.Get("GUILD_CREATE_DIALOG_TITLE_LIMIT"), Localization.Get("GUILD_CREATE_DIALOG_LIMIT"), first_index, indexCount, drumRollInfoList, (_winBase, _index, _id, _name) => {
                createView.ChangeCondition(_id);
                _winBase.Close(SECommonDef.NONE, true);
            },false);
        }
    }

    void OnSelectPolicyBtn(GameObject go)
    {
        List<GuildDrumrollContainer.InitParam> drumRollInfoList = new List<GuildDrumrollContainer.InitParam>();
        // Policy ids are the fixed range 0 to 5, so each row's index and id hold the same value
        // and policyMax is the row count.
        var policyMax = 6;
        if (policyMax > 0) {
            int first_index = 0;
            for(int i = 0; i < policyMax; i++) {
                GuildDrumrollContainer.InitParam setupParam = new GuildDrumrollContainer.InitParam();
                setupParam.id = i;
                // Example: Policy 3 gives first_index 3. A Policy outside 0 to 5 leaves
                // first_index at 0.
                if (createView.Policy == i) {
                    first_index = i;
                }
                setupParam.name = GuildUtil.GetPolicyText(i);
                setupParam.index = i;
                drumRollInfoList.Add(setupParam);
            }
            GuildDrumrollWin.Open(Localization.Get("GUILD_CREATE_DIALOG_TITLE_POLICY"), Localization.Get("GUILD_CREATE_DIALOG_POLICY"), first_index, policyMax, drumRollInfoList, (_winBase, _index, _id, _name) => {
                createView.ChangePolicy(_id);
                _winBase.Close(SECommonDef.NONE, true);
            },false);
        }
    }

    void OnSelectApprovalBtn(GameObject go)
    {
        List<GuildDrumrollContainer.InitParam> drumRollInfoList = new List<GuildDrumrollContainer.InitParam>();
        // Approval ids are only 0 and 1. first_index follows the view's Approve value and stays 0
        // for anything else.
        var approvalMax = 2;
        if (approvalMax > 0) {
            int first_index = 0;
            for (int i = 0; i < approvalMax; i++) {
                GuildDrumrollContainer.InitParam setupParam = new GuildDrumrollContainer.InitParam();
                setupParam.id = i;
                if (createView.Approve == i) {
                    first_index = i;
                }
                setupParam.name = GuildUtil.GetApproveText(i);
                setupParam.index = i;
                drumRollInfoList.Add(setupParam);
            }
            GuildDrumrollWin.Open(Localization.Get("GUILD_CREATE_DIALOG_TITLE_APPROVAL"), Localization.Get("GUILD_CREATE_DIALOG_APPROVAL"), first_index, approvalMax, drumRollInfoList, (_winBase, _index, _id, _name) => {
                createView.ChangeApprove(_id);
                _winBase.Close(SECommonDef.NONE, true);
            },false);
        }
    }

    void OnSelectChatLimitBtn(GameObject go)
    {
        List<GuildDrumrollContainer.InitParam> drumRollInfoList = new List<GuildDrumrollContainer.InitParam>();
        // Chat-limit ids are likewise only 0 and 1, with first_index taken from the view's
        // ChatLimit.
        var chatLimitMax = 2;
        if (chatLimitMax > 0) {
            int first_index = 0;
            for (int i = 0; i < chatLimitMax; i++) {
                GuildDrumrollContainer.InitParam setupParam = new GuildDrumrollContainer.InitParam();
                setupParam.id = i;
                if (createView.ChatLimit == i) {
                    first_index = i;
                }
                setupParam.name = GuildUtil.GetChatLimitText(i);
                setupParam.index = i;
                drumRollInfoList.Add(setupParam);
            }
            GuildDrumrollWin.Open(Localization.Get("GUILD_CREATE_DIALOG_TITLE_CHAT_LIMIT"), Localization.Get("GUILD_CREATE_DIALOG_CHAT_LIMIT"), first_index, chatLimitMax, drumRollInfoList, (_winBase, _index, _id, _name) => {
                // Writes the picked id into the parameter object and refreshes the chat-limit
                // label.
                createView.ChangeChatLimit(_id);
                _winBase.Close(SECommonDef.NONE, true);
            },false);
        }
    }
}
