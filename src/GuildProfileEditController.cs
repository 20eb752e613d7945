/*
 * Wires the guild profile edit view's buttons and drives the edit flow. Setup stores the search
 * response and the view, then assigns a click handler to each option button and to the decision
 * and cancel buttons. Each option button builds a list of drumroll entries, preselects the entry
 * matching the view's current value, and writes the chosen id back into the view. Decision and
 * cancel first rebuild the edit parameters and compare them through GuildProfileEditMain:
 * unchanged edits close directly, and changed ones are either sent to the server or confirmed
 * through a yes/no dialog. The is_connecting and is_closing flags make these handlers ignore
 * clicks while a request or a close is in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuildProfileEditController : MonoBehaviour
{
    public bool BackLock
    {
        get; private set;
    }

    /// <summary>
    /// Set by Setup and dereferenced by every handler below, so Setup must run before any button
    /// can be clicked.
    /// </summary>
    private GuildProfileEditView profileEditView = null;
    /// <summary>
    /// Supplies condition_list for the join-condition picker.
    /// </summary>
    private GameGuildSearchResponse guildSearchResponse = null;
    /// <summary>
    /// Blocks further decision and cancel clicks while a committed close is running;
    /// CloseProfileEditView clears it at its end.
    /// </summary>
    private bool is_closing = false;
    /// <summary>
    /// True while a profile update request is outstanding; cleared by SetProfileResult or when the
    /// request cannot be issued.
    /// </summary>
    private bool is_connecting = false;

    private void Update()
    {
    }

    private void OnDestroy()
    {
    }

	/// <summary>
	/// Call once after the view exists; each onClick is assigned with '=', so calling again rebinds
	/// the handlers rather than stacking them.
	/// </summary>
	public void Setup(GameGuildSearchResponse _guildSearchResponse, GuildProfileEditView _profileEditView)
	{
		guildSearchResponse = _guildSearchResponse;
		profileEditView = _profileEditView;

		//===== ギルド編集ボタンイベント生成 =====
		profileEditView.favoriteActionBtn.onClick = OnSelectFavoriteBtn;
		profileEditView.limitActionBtn.onClick = OnSelectLimitBtn;
		profileEditView.policyActionBtn.onClick = OnSelectPolicyBtn;
		profileEditView.approvalActionBtn.onClick = OnSelectApprovalBtn;
		profileEditView.chatLimitActionBtn.onClick = OnSelectChatLimitBtn;

		//===== 決定/キャンセルボタンイベント生成 =====
		profileEditView.decisionActionBtn.onClick = OnDecisiontBtn;
		profileEditView.cancelActionBtn.onClick = OnCancelBtn;
	}

	// 決定ボタン
	private void OnDecisiontBtn(GameObject go)
	{
		if (is_closing) { return; }
		if (is_connecting) { return; }

		// 更新されているか
		profileEditView.MakeProfileEditParam();

		// The parameters are rebuilt from the view just before this check, so the comparison
		// covers the edits as they stand at the tap.
		if (GuildProfileEditMain.Instance.IsSameProfileEditParam)
		{
			// Nothing changed, so the window animates out and closes without any request.
			profileEditView.WindowAllOut();
			StartCoroutine(CloseProfileEditView());
		}
		else
		{
			// Set before the coroutine starts so a second decision tap during the request returns
			// early.
			is_connecting = true;
			StartCoroutine(SetProfileRequest(profileEditView.ProfileEditParam));
		}
	}

	// 紹介文更新リクエスト
	private IEnumerator SetProfileRequest(GuildProfileEditMain.GuildProfileEditParam param)
	{
		// The whole edit parameter object travels under a single key.
		Dictionary<string, object> args = new Dictionary<string, object>();
		args["guild_profile_edit_param"] = param;

		// If the request cannot be issued, the flag is cleared at once, the wait loop below ends
		// immediately, and the editor stays open.
		if (ConnectManager.RequestGameGuildSetProfile(SetProfileResult, args))
		{
			Debug.Log("RequestGameGuildSetProfile : リクエスト成功");
		}
		else
		{
			is_connecting = false;
		}

		// Keeps the coroutine alive frame by frame until SetProfileResult clears the flag.
		while (is_connecting)
		{
			yield return null;
		}
	}

	// 紹介分更新結果
	private void SetProfileResult(bool _success)
	{
		// Cleared on both outcomes; on failure the editor stays open, so the user can tap decision
		// again.
		is_connecting = false;

		if (_success)
		{
			// The top view is updated with the saved values before the window closes.
			GuildProfileEditMain.Instance.UpdateTopView(profileEditView.ProfileEditParam);
			profileEditView.WindowAllOut();
			StartCoroutine(CloseProfileEditView());
		}
	}

	// キャンセルボタン
	private void OnCancelBtn(GameObject go)
	{
		// Cancel runs the same busy checks; unchanged edits close at once, while changed edits
		// need a Yes in the dialog before closing.
		if (is_connecting) { return; }
		if (is_closing) { return; }

		// 更新されているか
		profileEditView.MakeProfileEditParam();

		if (GuildProfileEditMain.Instance.IsSameProfileEditParam)
		{
			is_closing = true;
			profileEditView.WindowAllOut();
			StartCoroutine(CloseProfileEditView());
		}
		else
		{
			// Captured by both dialog callbacks so the No callback skips closing the dialog once
			// Yes has already run.
			bool isClickRight = false;
			CommonDialog.ShowYesNoDialog(
				 Localization.Get("GUILD_PROFILE_EDIT_DIALOG_TITLE")
				, Localization.Get("GUILD_PROFILE_EDIT_DIALOG_MESSAGE")
				, Localization.Get("GUILD_PROFILE_EDIT_DIALOG_NO")
				, Localization.Get("GUILD_PROFILE_EDIT_DIALOG_YES")
				, null
				, () =>
				{
					// はい
					isClickRight = true;
					is_closing = true;
					CommonDialog.ClosePeekDialog();
					profileEditView.WindowAllOut();
					StartCoroutine(CloseProfileEditView());
				}
				, () =>
				{
					// いいえ
					if (!isClickRight)
					{
						// ※はいをクリックしてentableになるとバグ状態に入り、解除できなくなってしまう為
						CommonDialog.ClosePeekDialog();
					}
				});
		}
	}

	private IEnumerator CloseProfileEditView()
	{
		// Disables every BoxCollider under the view so no button reacts while the window animates
		// out.
		var _colliders = profileEditView.gameObject.GetComponentsInChildren<BoxCollider>();
		foreach (var collider in _colliders)
		{
			collider.enabled = false;
		}

		// Waits one frame at a time until the view stops moving before the scene is removed.
		while (profileEditView.IsMoving())
		{
			yield return null;
		}

		// If the scene still exists right after removal, one extra frame is yielded before the
		// flag is cleared.
		SceneManager.RemoveScene(SceneManager.SceneList.GuildProfileEdit);
		if (SceneManager.IsExistScene(SceneManager.SceneList.GuildProfileEdit))
		{
			yield return null;
		}

		// Reached only after scene removal, so is_closing stays true for the whole close.
		is_closing = false;
	}

	/// <summary>
	/// Lists DataContext.recommend_title as entries and preselects the one equal to the view's
	/// FavoriteId, or entry 0 when none matches; an empty list opens no window. For three titles
	/// where the second matches, init is 1 and idx ends at 3, which is passed as the entry count.
	/// </summary>
	private void OnSelectFavoriteBtn(GameObject go)
	{
		List<GuildDrumrollContainer.InitParam> _paramList = new List<GuildDrumrollContainer.InitParam>();
		var titles = DataContext.recommend_title;
		if (titles.Length > 0)
		{
			int init = 0;
			var idx = 0;

			foreach (var value in titles)
			{
				GuildDrumrollContainer.InitParam _param = new GuildDrumrollContainer.InitParam();
				_param.id = value.title;
				if (profileEditView.FavoriteId == value.title)
				{
					init = idx;
				}
				// The label comes from the title base data, while the id stays the raw title
				// value.
				_param.name = DataContext.GetTitleBaseData(value.title, false).title;
				_param.index = idx++;

				_paramList.Add(_param);
			}

			GuildDrumrollWin.Open(
				Localization.Get("GUILD_CREATE_DIALOG_TITLE_FAVORITE")
				, Localization.Get("GUILD_CREATE_DIALOG_FAVORITE")
				, init
				, idx
				, _paramList
				, (_winBase, _index, _id, _name) =>
				{
					profileEditView.ChangeFavorite(_id);
					_winBase.Close(SECommonDef.NONE);
				}
				, true);
		}
	}

	// 加入条件
	private void OnSelectLimitBtn(GameObject go)
	{
		// Same pattern as the favorite picker, but the entries come from the search response's
		// condition_list and are matched against the view's Condition.
		List<GuildDrumrollContainer.InitParam> _paramList = new List<GuildDrumrollContainer.InitParam>();
		var limits = guildSearchResponse.condition_list;
		if (limits.Length > 0)
		{
			var init = 0;
			var idx = 0;

			foreach (var value in limits)
			{
				GuildDrumrollContainer.InitParam _param = new GuildDrumrollContainer.InitParam();
				_param.id = value;
				if (profileEditView.Condition == value)
				{
					init = idx;
				}
				_param.name = GuildUtil.GetConditionText(value);
				_param.index = idx++;

				_paramList.Add(_param);
			}

			GuildDrumrollWin.Open(
				Localization.Get("GUILD_CREATE_DIALOG_TITLE_LIMIT")
				, Localization.Get("GUILD_CREATE_DIALOG_LIMIT")
				, init
				, idx
				, _paramList
				, (_winBase, _index, _id, _name) =>
				{
					profileEditView.ChangeCondition(_id);
					_winBase.Close(SECommonDef.NONE);
				}
				, false);
		}
	}

	// 運営方針
	private void OnSelectPolicyBtn(GameObject go)
	{
		List<GuildDrumrollContainer.InitParam> _paramList = new List<GuildDrumrollContainer.InitParam>();
		// Policy ids run 0 to 5 and double as indices, so the preselected index equals the view's
		// Policy when it lies in that range, otherwise 0.
		var policies = 6;
		if (policies > 0)
		{
			int init = 0;

			for (var i = 0; i < policies; i++)
			{
				GuildDrumrollContainer.InitParam _param = new GuildDrumrollContainer.InitParam();
				_param.id = i;
				if (profileEditView.Policy == i)
				{
					init = i;
				}
				_param.name = GuildUtil.GetPolicyText(i);
				_param.index = i;

				_paramList.Add(_param);
			}

			GuildDrumrollWin.Open(
				Localization.Get("GUILD_CREATE_DIALOG_TITLE_POLICY")
				, Localization.Get("GUILD_CREATE_DIALOG_POLICY")
				, init
				, policies
				, _paramList
				, (_winBase, _index, _id, _name) =>
				{
					// The chosen id is written back into the view, and then the drumroll window
					// closes.
					profileEditView.ChangePolicy(_id);
					_winBase.Close(SECommonDef.NONE);
				}
				, false);
		}
	}

	// 加入承認
	private void OnSelectApprovalBtn(GameObject go)
	{
		List<GuildDrumrollContainer.InitParam> _paramList = new List<GuildDrumrollContainer.InitParam>();
		// Two approval entries with ids 0 and 1; an Approve value outside that range leaves entry
		// 0 preselected.
		var approvals = 2;
		if (approvals > 0)
		{
			var init = 0;

			for (var i = 0; i < approvals; i++)
			{
				GuildDrumrollContainer.InitParam _param = new GuildDrumrollContainer.InitParam();
				_param.id = i;
				if (profileEditView.Approve == i)
				{
					init = i;
				}
				_param.name = GuildUtil.GetApproveText(i);
				_param.index = i;

				_paramList.Add(_param);
			}

			GuildDrumrollWin.Open(
				Localization.Get("GUILD_CREATE_DIALOG_TITLE_APPROVAL")
				, Localization.Get("GUILD_CREATE_DIALOG_APPROVAL")
				, init
				, approvals
				, _paramList
				, (_winBase, _index, _id, _name) =>
				{
					profileEditView.ChangeApprove(_id);
					_winBase.Close(SECommonDef.NONE);
				}
				, false);
		}
	}

	// チャット制限
	private void OnSelectChatLimitBtn(GameObject go)
	{
		List<GuildDrumrollContainer.InitParam> _paramList = new List<GuildDrumrollContainer.InitParam>();
		// Two chat limit entries with ids 0 and 1, built the same way as the approval picker.
		var chatLimits = 2;
		if (chatLimits > 0)
		{
			var init = 0;

			for (var i = 0; i < chatLimits; i++)
			{
				GuildDrumrollContainer.InitParam _param = new GuildDrumrollContainer.InitParam();
				_param.id = i;
				if (profileEditView.ChatLimit == i)
				{
					init = i;
				}
				_param.name = GuildUtil.GetChatLimitText(i);
				_param.index = i;

				_paramList.Add(_param);
			}

			GuildDrumrollWin.Open(
				Localization.Get("GUILD_CREATE_DIALOG_TITLE_CHAT_LIMIT")
				, Localization.Get("GUILD_CREATE_DIALOG_CHAT_LIMIT")
				, init
				, chatLimits
				, _paramList
				, (_winBase, _index, _id, _name) =>
				{
					profileEditView.ChangeChatLimit(_id);
					_winBase.Close(SECommonDef.NONE);
				}
				, false);
		}
	}
}
