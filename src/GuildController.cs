/*
 * Runs the guild top screen for one guild response. Setup stores the response and binds the top
 * view's buttons and the bottom menu bar's actions to this controller's handlers, so it must run
 * before any of them. Join, follow and unfollow all work the same way: a yes/no dialog's
 * confirming callback records the guild id, raises a busy flag and starts a coroutine that sends
 * the request and waits until the result callback lowers the flag. Results and list windows write
 * into the shared response, then topView.SetupParam redraws the buttons from it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Heaven;

public class GuildController : MonoBehaviour {

	/// <summary>
	/// Used only for the friend-offered-count request that comes before switching to the friend
	/// list scene.
	/// </summary>
	private ConnectBase connecter = new ConnectBase();
	private GuildTopView topView;
	private GuildInfoView infoView;
	public bool BackLock { get; private set; }

	/// <summary>
	/// Captured when a dialog is confirmed, so result callbacks pass this id to GuildMain and to
	/// the guild menu scene.
	/// </summary>
	private int current_guild_id = 0;
	/// <summary>
	/// Each busy flag is set on confirm and cleared when the request cannot be sent or when its
	/// result arrives. The matching coroutine yields once per frame while the flag is true.
	/// </summary>
	private bool is_Joining = false;
	private bool is_Following = false;
	private bool is_Unfollowing = false;

	/// <summary>
	/// Shared state for every handler. Results update its fields in place and the views are redrawn
	/// from it.
	/// </summary>
	private GameGuildResponse gameGuildResponse;

	private void Update () {
	}

	private void OnDestroy () {
	}

	public void Setup (GameGuildResponse _gameGuildResponse, GuildTopView _topView) {

		gameGuildResponse = _gameGuildResponse;
		topView = _topView;
		// The info view comes from the top view, so topView must be non-null here.
		infoView = topView.InfoView;

		topView.SetupParam(_gameGuildResponse);

		// Plain assignment replaces any earlier click handler, so calling Setup again rebinds the
		// buttons instead of stacking handlers.
		topView.entryActionBtn.onClick		= OnJoinBtn;
		topView.followActionBtn.onClick		= OnFollowBtn;
		topView.unfollowActionBtn.onClick	= OnUnfollowBtn;
		topView.applyingListActionBtn.onClick = OnApplyingListBtn;
		topView.gradeActionBtn.onClick	= OnGradeListBtn;

		infoView.SetupParam(_gameGuildResponse);

		// If no bottom bar instance exists, its actions are not wired at all.
		var menu_bar = GuildMenuBarManager.menuBottomViewInstance;
		if( menu_bar != null) {
			menu_bar.profileAction	= OnProfileEditBtn;
			menu_bar.memberListAction = OnMemberListBtn;
			menu_bar.searchAction	= OnGuidSearchBtn;
			menu_bar.hangerAction	= OnGuidPvPMainMenuBtn;
		}

		topView.MoveWindowIn(true, null);
	}


	public void GradeUp() {
		// The grade-acquired window opens only when grade_list is non-empty. Its callback closes
		// the window whatever id it reports.
		if( gameGuildResponse.grade_list.Length > 0) {
			GuildGradeAcquiredWin.Open( gameGuildResponse, (_winBase, _id) => {
				_winBase.Close();
			});
		}
	}

	/// <summary>
	/// プロフィール編集ボタンタップ時.
	/// </summary>
	private void OnProfileEditBtn () {
		// Keeps a second profile edit scene from being loaded while one is already present.
		if( SceneManager.IsExistScene(SceneManager.SceneList.GuildProfileEdit) == false) {
			Debug.Log("OnProfileEditBtn : プロフィール編集開始");

			var profile_scene_object = SceneManager.LoadAdditiveWithAttachCurrentScene( SceneManager.SceneList.GuildProfileEdit );
			// Hands the editor this controller's info view and guild response.
			var profile_edit = profile_scene_object.GetComponent<GuildProfileEditMain>() as GuildProfileEditMain;
			profile_edit.InfoView = infoView;
			profile_edit.GuildResponse = gameGuildResponse;
		}
	}


	/// <summary>
	/// メンバー一覧ボタンタップ時.
	/// </summary>
	private void OnMemberListBtn () {
		// An empty member list opens no window.
		if( gameGuildResponse.mem_list.Length > 0) {
			GuildRequestListWin.Open( gameGuildResponse.authority, gameGuildResponse.max_mem_num, gameGuildResponse.mem_list,
			                         (_winBase, _change, _memberList) => {
				// -1 fetches the friend offer count and moves to the friend list. 1 stores the
				// returned member list and leaves the window open. 2 closes the window and returns
				// to the guild menu. Any other value only closes the window.
				switch( _change) {
				case -1:
					connecter.Request(GameFriendOfferedCntRequest.Create(), (success, response) => {
						var friend_offer_cnt = response as GameFriendOfferedCntResponse;
						// If the request fails or the response has another type, the scene stays
						// put, but the peek dialog and the window still close.
						if( success && (friend_offer_cnt != null)) {
							SceneManager.RemoveLastStack();
							SceneManager.ReturnToScene(SceneManager.SceneList.FriendList, SceneManager.Type.Object, true, 0.3f, true, true, false, true,
								new KeyValuePair<string, object>( "friend_notification", friend_offer_cnt.cnt),
								new KeyValuePair<string, object>( "from_guild_top", 1));
							BgmManager.StartByType(BGMType.BGM_M01);
						}

						CommonDialog.ClosePeekDialog(false);
						_winBase.Close();
					});
					break;
				case 1:
					gameGuildResponse.mem_list = _memberList;
					break;
				case 2:
					_winBase.Close();
					SceneManager.ReturnToScene(SceneManager.SceneList.GuildMenu, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
					break;
				default:
					_winBase.Close();
					break;
				}
			});
		}
	}

	/// <summary>
	/// 検索画面ボタンタップ時.
	/// </summary>
	private void OnGuidSearchBtn () {
		// The action log entry is written before the scene switch.
		ToolLog.SetLogAction(LogActionDef.SCENE_GUILD_SEARCH);
		SceneManager.ReturnToScene(SceneManager.SceneList.GuildSearch, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
	}

	/// <summary>
	/// 参加するボタンタップ時
	/// </summary>
	private void OnJoinBtn (GameObject go) {
		string title = string.Format(Localization.Get("GUILD_JOIN_DIALOG_TITLE"), gameGuildResponse.name);
		string message = Localization.Get("GUILD_JOIN_DIALOG_MESSAGE");
		// Set by the confirming callback so the close callback skips ClosePeekDialog. In that case
		// JoinStart closes the dialog after sending the request.
		bool isClickRight = false;
		CommonDialog.ShowYesNoDialog (
			title,
			message,
			Localization.Get("GUILD_JOIN_DIALOG_NO"),
			Localization.Get("GUILD_JOIN_DIALOG_YES"),
			null,
			() => {
				isClickRight = true;
				is_Joining = true;
				current_guild_id = gameGuildResponse.guild_id;
				StartCoroutine( JoinStart());
			},
			() => {
				if( isClickRight == false)
					CommonDialog.ClosePeekDialog( false);
			}, null, false
		);
	}
	/// <summary>
	/// If RequestGuildJoin returns false, the flag is cleared at once and the loop below ends on
	/// its first check. Otherwise the coroutine lives until ResultGuildJoin clears the flag. The
	/// peek dialog is closed on both paths.
	/// </summary>
	private System.Collections.IEnumerator JoinStart () {
		var args = new Dictionary < string, object >();
		args["guild_id"] = current_guild_id;
		if( ConnectManager.RequestGuildJoin(ResultGuildJoin, args)) {
			Debug.Log("RequestGuildJoin : リクエスト成功");
		} else {
			is_Joining = false;
		}
		CommonDialog.ClosePeekDialog( false);

		while( is_Joining) {
			yield return null;
		}
	}
	/// <summary>
	/// A failed request only clears the busy flag. On success, is_join == 1 means the player joined
	/// directly. Both statuses drop to 0, which hides the entry, entry-wait, follow and unfollow
	/// buttons, and the screen moves to the guild menu. Any other outcome, including a null
	/// response, sets en_join_req to 2. The top view then shows only the entry-wait button.
	/// </summary>
	private void ResultGuildJoin (bool _success) {
		if( _success) {

			var guild_join = ConnectManager.Response<GameGuildJoinRequestResponse>();

			//	承認不要なので、ここでマイギルドに参加する.
			if( guild_join != null && guild_join.is_join == 1) {
				//	参加ステータス、フォローステータス.
				this.gameGuildResponse.en_join_req = 0;
				this.gameGuildResponse.en_flw = 0;

				//	参加ステータス、フォローステータス.
				if( SingletonBase<GuildMain>.Instance != null) {
					// GuildMain's search results get the same values, so the search list agrees
					// with this screen.
					SingletonBase<GuildMain>.Instance.ChangeSearchResultResponse(GuildMain.ChangeSearchResultFlagType.JoinReq, current_guild_id, 0);
					SingletonBase<GuildMain>.Instance.ChangeSearchResultResponse(GuildMain.ChangeSearchResultFlagType.Follow, current_guild_id, 0);
				}

				topView.SetupParam(this.gameGuildResponse);

				// マイギルド.
				SceneManager.ReturnToScene(SceneManager.SceneList.GuildMenu, SceneManager.Type.Object, true, 0.3f, true, true, false, true, 
					new KeyValuePair<string, object>( "guild_id", current_guild_id));

			//	承認必要なので、申請中ステータスにする.
			} else {
				this.gameGuildResponse.en_join_req = 2;

				//	ステータス変更.
				if( SingletonBase<GuildMain>.Instance != null) {
					SingletonBase<GuildMain>.Instance.ChangeSearchResultResponse(GuildMain.ChangeSearchResultFlagType.JoinReq, current_guild_id, 2);
				}

				topView.SetupParam(this.gameGuildResponse);
			}
		}
		// Cleared on every path so JoinStart finishes.
		is_Joining = false;
	}

	/// <summary>
	/// フォローするボタンタップ時
	/// </summary>
	private void OnFollowBtn (GameObject go) {
		string title = string.Format(Localization.Get("GUILD_FOLLOW_DIALOG_TITLE"), gameGuildResponse.name);
		string message = Localization.Get("GUILD_FOLLOW_DIALOG_MESSAGE");
		bool isClickRight = false;
		CommonDialog.ShowYesNoDialog (
			title,
			message,
			Localization.Get("GUILD_FOLLOW_DIALOG_NO"),
			Localization.Get("GUILD_FOLLOW_DIALOG_YES"),
			null,
			() => {
				isClickRight = true;
				is_Following = true;
				current_guild_id = gameGuildResponse.guild_id;
				StartCoroutine( FollowStart());
			},
			() => {
				if( isClickRight == false)
					CommonDialog.ClosePeekDialog( false);
			}, null, false
		);
	}
	/// <summary>
	/// Same flow as JoinStart, but FollowStart waits for ResultGuildFollow.
	/// </summary>
	private System.Collections.IEnumerator FollowStart () {
		var args = new Dictionary < string, object >();
		args["guild_id"] = current_guild_id;
		if( ConnectManager.RequestGuildFollow(ResultGuildFollow, args)) {
			Debug.Log("RequestGuildFollow : リクエスト成功");
		} else {
			is_Following = false;
		}
		CommonDialog.ClosePeekDialog( false);

		while( is_Following) {
			yield return null;
		}
	}
	/// <summary>
	/// On success en_flw becomes 2, so the top view swaps the follow button for the unfollow
	/// button. A second dialog then offers a jump to the follow list. The busy flag is cleared
	/// right away and does not wait for that dialog.
	/// </summary>
	private void ResultGuildFollow (bool _success) {
		if( _success) {
			gameGuildResponse.en_flw = 2;

			//	参加ステータス、フォローステータス.
			if( SingletonBase<GuildMain>.Instance != null) {
				SingletonBase<GuildMain>.Instance.ChangeSearchResultResponse(GuildMain.ChangeSearchResultFlagType.Follow, current_guild_id, 2);
			}

			topView.SetupParam(gameGuildResponse);

			string message = string.Format(Localization.Get("GUILD_FOLLOW_SUCCESS_DIALOG_MESSAGE"), gameGuildResponse.name);
			bool isClickRight = false;
			CommonDialog.ShowYesNoDialog (
				Localization.Get("GUILD_FOLLOW_SUCCESS_DIALOG_TITLE"),
				message,
				Localization.Get("GUILD_FOLLOW_SUCCESS_DIALOG_CLOSE"),
				Localization.Get("GUILD_FOLLOW_SUCCESS_DIALOG_GOTO_FOLLOW_LIST"),
				null,
				() => {
					isClickRight = true;

					// Same friend-count request and scene switch as the member list's -1 case.
					connecter.Request(GameFriendOfferedCntRequest.Create(), (success, response) => {
						var friend_offer_cnt = response as GameFriendOfferedCntResponse;
						if( success && (friend_offer_cnt != null)) {
							SceneManager.RemoveLastStack();
							SceneManager.ReturnToScene(SceneManager.SceneList.FriendList, SceneManager.Type.Object, true, 0.3f, true, true, false, true,
								new KeyValuePair<string, object>( "friend_notification", friend_offer_cnt.cnt),
								new KeyValuePair<string, object>( "from_guild_top", 1));
							BgmManager.StartByType(BGMType.BGM_M01);
						}

						CommonDialog.ClosePeekDialog(false);
					});
				},
				() => {
					if( isClickRight == false)
						CommonDialog.ClosePeekDialog( false);
				}, null, false
			);
		}
		is_Following = false;
	}

	/// <summary>
	/// フォロー解除ボタンタップ時
	/// </summary>
	private void OnUnfollowBtn (GameObject go) {
		string title = string.Format(Localization.Get("GUILD_UNFOLLOW_DIALOG_TITLE"), gameGuildResponse.name);
		string message = Localization.Get("GUILD_UNFOLLOW_DIALOG_MESSAGE");
		bool isClickRight = false;
		CommonDialog.ShowYesNoDialog (
			title,
			message,
			Localization.Get("GUILD_UNFOLLOW_DIALOG_NO"),
			Localization.Get("GUILD_UNFOLLOW_DIALOG_YES"),
			null,
			() => {
				isClickRight = true;
				is_Unfollowing = true;
				current_guild_id = gameGuildResponse.guild_id;
				StartCoroutine( UnfollowStart());
			},
			() => {
				if( isClickRight == false)
					CommonDialog.ClosePeekDialog( false);
			}, null, false
		);
	}
	private System.Collections.IEnumerator UnfollowStart () {
		var args = new Dictionary < string, object >();
		args["guild_id"] = current_guild_id;
		if( ConnectManager.RequestGuildUnfollow(ResultGuildUnfollow, args)) {
			Debug.Log("RequestGuildUnfollow : リクエスト成功");
		} else {
			is_Unfollowing = false;
		}
		CommonDialog.ClosePeekDialog( false);

		while( is_Unfollowing) {
			yield return null;
		}
	}
	/// <summary>
	/// On success en_flw becomes 1, which shows the follow button again. On failure nothing changes
	/// except the busy flag.
	/// </summary>
	private void ResultGuildUnfollow (bool _success) {
		if( _success) {
			gameGuildResponse.en_flw = 1;

			//	参加ステータス、フォローステータス.
			if( SingletonBase<GuildMain>.Instance != null) {
				SingletonBase<GuildMain>.Instance.ChangeSearchResultResponse(GuildMain.ChangeSearchResultFlagType.Follow, current_guild_id, 1);
			}

			topView.SetupParam(gameGuildResponse);
		}
		is_Unfollowing = false;
	}




	/// <summary>
	/// 申請中一覧ボタンタップ時.
	/// </summary>
	private void OnApplyingListBtn (GameObject go) {
		// The applying-list window opens only when req_list is non-empty.
		if( gameGuildResponse.req_list.Length > 0) {
			GuildRequestListWin.Open( gameGuildResponse.authority, gameGuildResponse.req_list, 
			                         (_winBase, _change, _req_list, _memberList) => {
				// In both branches a non-null returned list replaces the stored one and a null
				// list keeps it. The redraw then updates the applying badge. For example, 3
				// remaining requests show "3", and 0 hides the badge.
				if( _change == 1) {
					if( _req_list != null) {
						gameGuildResponse.req_list = _req_list;
					}
					if( _memberList != null) {
						gameGuildResponse.mem_list = _memberList;
					}
					topView.SetupParam(gameGuildResponse);
				} else {
					if( _req_list != null) {
						gameGuildResponse.req_list = _req_list;
					}

					if( _memberList != null) {
						gameGuildResponse.mem_list = _memberList;
					}

					topView.SetupParam(gameGuildResponse);

					_winBase.Close();
				}
				_winBase.Close();
			});
		}
	}

	/// <summary>
	/// 昇格条件を確認するボタンタップ時.
	/// </summary>
	private void OnGradeListBtn(GameObject go) {
		// The grade list window opens only when grade_list is non-empty. Any reported id just
		// closes it.
		if( gameGuildResponse.grade_list.Length > 0) {
			GuildGradeListWin.Open( gameGuildResponse, (_winBase, _id) => {
				_winBase.Close();
			});
		}
	}


	/// <summary>
	/// ギルド対戦メニューボタンタップ時.
	/// </summary>
	private void OnGuidPvPMainMenuBtn () {
		// Logs the action, then switches to the guild PvP menu scene.
		ToolLog.SetLogAction(LogActionDef.SCENE_GUILD_PVP_MENU);
		SceneManager.ReturnToScene(SceneManager.SceneList.GuildPvPMainMenu, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
	}


}
