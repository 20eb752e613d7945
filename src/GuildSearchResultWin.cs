/*
 * Shows a guild search result as a window with one row per guild. The player can switch the rows'
 * display type, open a guild's details, or ask to join or unfollow a guild. Open builds the
 * window, and Init creates the rows and wires the buttons; a coroutine then waits for Is_Opening
 * before it restores the scroll position that was passed in. The detail button and a completed
 * join both leave through SceneManager.ReturnToScene to the guild menu, and the detail path also
 * hands back the search data and scroll offset. Join and unfollow keep the row being acted on in
 * selectedGuildListContainer from the dialog's confirm callback until the result callback clears
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuildSearchResultWin : MonoBehaviour
{
	private const string Group = "guild_search_result_win";
	private const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/Guild/Prefabs/panel_guild_intro_search_result.prefab";

	/// <summary>
	/// Row count formerly used when the search result was empty; an empty result now builds no
	/// rows.
	/// </summary>
	private const int MaxContainerNum = 50;

	/// <summary>
	/// With fewer rows than this, each row's UIDragScrollView is disabled and scrollRange is
	/// hidden. For example, 4 results give a fixed list, while 5 or more can be dragged.
	/// </summary>
	private const int ScrollStartContainerNum = 5;

	public UIEventListener decisionBtn;
	public UIEventListener changeTypeBtn;
	public UIEventListener closeBtn;

	[SerializeField]
	private WindowBase winBase;

	[SerializeField]
	private UILabel labelTitle;

	[SerializeField]
	private GameObject guildListContainerPrefab;
	[SerializeField]
	private UIPanel scrollList;
	[SerializeField]
	private Transform scrollListPos;
	[SerializeField]
	private Transform scrollRange;
	[SerializeField]
	private Transform listRoot;
	[SerializeField]
	private UIGrid grid;
	[SerializeField]
	private UIScrollView scrollView;
	[SerializeField]
	UIScrollBar scrollBar;

	[SerializeField]
	private Transform sortBtnRoot;

	private List<GuildListContainer> guildContainerList = new List<GuildListContainer>();

	/// <summary>
	/// Display type given to each row at setup and flipped by changeTypeBtn; only Default and Sub1
	/// alternate, and any other value makes that button do nothing.
	/// </summary>
	private GuildListContainer.InfoType infoType = GuildListContainer.InfoType.Default;

	private GuildListContainer topConView;

	/// <summary>
	/// Set when a join or unfollow is confirmed, and cleared by the result callback or straight
	/// away when the request is not sent.
	/// </summary>
	private bool is_Joining = false;

	private bool is_Unfollowing = false;

	public bool Is_Opening
	{
		get;
		set;
	}

	/// <summary>
	/// Set by OnDetailBtn so that later detail taps return early; this class only ever sets it to
	/// true.
	/// </summary>
	public bool Is_GuildTopOpening
	{
		get;
		set;
	}


	/// <summary>
	/// Init runs before winBase.Open, so the rows exist when the window shows. Is_Opening is set
	/// last, which releases the UpdateVerValue coroutine started in Init. Closing the window clears
	/// the whole UI group the panel was created under.
	/// </summary>
	public static void Open(int _guild_id, float _verValue, GuildSearchMain.GuildSearchParam _searchParam, GameGuildSearchResultResponse _searchResult, Action<WindowBase, int> _okAction)
	{
		GuildSearchResultWin _winBase = UIManager.InstantiatePanel(WinPrefabPath, Group).GetComponent<GuildSearchResultWin>();
		_winBase.Init(_guild_id, _verValue, _searchParam, _searchResult, _okAction);
		_winBase.winBase.ClosedDelegate = (winBase) =>
		{
			UIManager.ClearGroup(Group);
		};
		_winBase.winBase.Open(SECommonDef.NONE);
		_winBase.Is_Opening = true;
	}

	/// <summary>
	/// Kept only to pass back to the guild menu from OnDetailBtn.
	/// </summary>
	private int selected_guild_id;
	private GuildSearchMain.GuildSearchParam searchParam_before;
	private GameGuildSearchResultResponse searchResult_before;

	private void Init(
		int _guild_id, 
		float _verValue, 
		GuildSearchMain.GuildSearchParam _searchParam, 
		GameGuildSearchResultResponse _searchResult, 
		Action<WindowBase, int> _okAction)
	{
		selected_guild_id = _guild_id;
		searchParam_before = _searchParam;
		searchResult_before = _searchResult;

		sortBtnRoot.gameObject.SetActive(false);

		int num = _searchResult.guild_list.Length;
		labelTitle.text = string.Format(Localization.Get("GUILD_SEARCH_RESULT_WIN_TITLE"), num);

		// One row per result; with zero results no rows are built.
		for (int j = 0; j < num; j++)
		{
			GuildListContainer _container = SystemFunction.Instantiate(guildListContainerPrefab, listRoot, string.Format("{0:D3}", j)).GetComponent<GuildListContainer>();

			// With a positive guild id, topConView is the row whose guild matches it, or stays
			// null if none does; otherwise it is the first row.
			if(selected_guild_id > 0)
			{
				if(selected_guild_id == _searchResult.guild_list[j].guild_id)
				{
					topConView = _container;
				}
			}
			else
			{
				if (j == 0)
				{
					topConView = _container;
				}
			}

			_container.Setup(
				j,
				GuildListContainer.UseButtonType.GuildSearchResultList,
				infoType,
				_searchResult.guild_list[j],
				OnDetailBtn,
				OnJoinBtn,
				OnUnfollowBtn
			);

			if(num < ScrollStartContainerNum)
			{
				UIDragScrollView ds = _container.gameObject.GetComponent<UIDragScrollView>();
				ds.enabled = false;
			}

			guildContainerList.Add(_container);
		}
		if (num < ScrollStartContainerNum)
		{
			scrollRange.gameObject.SetActive(false);
		}
		grid.Reposition();
		scrollView.UpdateScrollbars();

		// Both closing buttons check IsClosing so that repeated taps cannot close the window
		// twice; only closeBtn plays the close sound.
		decisionBtn.onClick = self =>
		{
			if (winBase.IsClosing) return;
			winBase.Close();
		};

		changeTypeBtn.onClick = self =>
		{
			if (winBase.IsClosing) return;
            switch (infoType)
            {
                case GuildListContainer.InfoType.Default:
                    ChangeType(GuildListContainer.InfoType.Sub1);
                    break;

                case GuildListContainer.InfoType.Sub1:
                    ChangeType(GuildListContainer.InfoType.Default);
                    break;

                default:
                    break;
            }
		};

		closeBtn.onClick = self =>
		{
			if (winBase.IsClosing) return;
			SeManager.PlaySE(SECommonDef.WINDOW_CLOSE);
			winBase.Close();
		};
		winBase.CloseButtonDelegate = _ =>
		{
		};

		StartCoroutine(UpdateVerValue(_verValue));
	}

	/// <summary>
	/// Waits until Open has set Is_Opening and one more fixed update has passed. It then moves the
	/// scroll view by scrollListPos's local position with its y replaced by the saved value, which
	/// is the scrollListPos y that OnDetailBtn recorded.
	/// </summary>
	private IEnumerator UpdateVerValue(float _verValue)
	{
		while (!Is_Opening)
		{
			yield return null;
		}
		yield return new WaitForFixedUpdate();

		Vector3 pos = scrollListPos.localPosition;
		pos.y = _verValue;
		scrollView.MoveRelative(pos);

		scrollView.UpdateScrollbars();

		yield break;
	}

	/// <summary>
	/// Updates the stored type, which decides what changeTypeBtn switches to next, then switches
	/// every existing row.
	/// </summary>
	void ChangeType(GuildListContainer.InfoType _type)
	{
		infoType = _type;

		foreach (GuildListContainer container in guildContainerList)
		{
			container.ChangeDispType(_type);
		}
	}

	/// <summary>
	/// Ignored while closing or once a detail has been opened. The scene switch carries the guild
	/// id, the current scroll y, and the search parameters and result given to Init, and the window
	/// closes afterwards.
	/// </summary>
	private void OnDetailBtn(GuildListContainer conView)
	{
		if (winBase.IsClosing)
		{
			return;
		}

		if (Is_GuildTopOpening)
		{
			return;
		}
		Is_GuildTopOpening = true;

		SeManager.PlaySE(SECommonDef.SELECT);

		SSvGuildList m = conView.GuildListInfo;

		SceneManager.ReturnToScene(
            SceneManager.SceneList.GuildMenu,
            SceneManager.Type.Object,
            true,
            0.3f,
			true,
			true,
			false,
			true,
            new KeyValuePair<string, object>("guild_id", m.guild_id),
            new KeyValuePair<string, object>("ver_value", scrollListPos.localPosition.y),
            new KeyValuePair<string, object>("search_param", searchParam_before),
            new KeyValuePair<string, object>("search_result", searchResult_before)
        );

		winBase.Close();
	}

	/// <summary>
	/// The callback that sets isClickRight starts the join. The last callback closes the top dialog
	/// only when that flag is still false, because JoinStart closes it itself after sending the
	/// request.
	/// </summary>
	private void OnJoinBtn(GuildListContainer _conView)
	{
		if (winBase.IsClosing)
		{
			return;
		}

		SSvGuildList m = _conView.GuildListInfo;
		string conTitle = string.Format(Localization.Get("GUILD_JOIN_DIALOG_TITLE"), m.name);
		string message = Localization.Get("GUILD_JOIN_DIALOG_MESSAGE");

		bool isClickRight = false;
		CommonDialog.ShowYesNoDialog(conTitle, message,
			Localization.Get("GUILD_JOIN_DIALOG_NO"),
			Localization.Get("GUILD_JOIN_DIALOG_YES"),
				null,
				() => {
					isClickRight = true;

					is_Joining = true;
					selectedGuildListContainer = _conView;
					StartCoroutine(JoinStart());
				},
				() => {
					if (!isClickRight)
					{
						CommonDialog.ClosePeekDialog(false);
					}
				}
			);
	}

	GuildListContainer selectedGuildListContainer;

	/// <summary>
	/// Sends the join for the row stored by OnJoinBtn. If ConnectManager refuses the request, the
	/// stored row and is_Joining are cleared at once. The confirm dialog is closed either way.
	/// </summary>
	IEnumerator JoinStart()
	{
		var m = selectedGuildListContainer.GuildListInfo;

		Dictionary<string, object> args = new Dictionary<string, object>();
		args["guild_id"] = m.guild_id;

		if (ConnectManager.RequestGuildJoin(ResultGuildJoin, args))
		{
			Debug.Log("RequestGuildJoin : リクエスト成功");
		}
		else
		{
			selectedGuildListContainer = null;
            is_Joining = false;
		}


		CommonDialog.ClosePeekDialog(false);

		while (!is_Joining)
        {
            yield return null;
        }
	}

	/// <summary>
	/// On success with is_join 1, the player goes to that guild's menu, the scene stack is cleared
	/// and this window closes. Any other is_join redraws the row's buttons from its en_flw value.
	/// The stored row and flag are cleared in every case, including failure.
	/// </summary>
	private void ResultGuildJoin(bool _success)
	{
		if (_success)
		{
			GameGuildJoinRequestResponse _res = ConnectManager.Response<GameGuildJoinRequestResponse>();

			if (_res.is_join == 1)
			{
				var m = selectedGuildListContainer.GuildListInfo;

				SceneManager.ReturnToScene(
                    SceneManager.SceneList.GuildMenu,
                    SceneManager.Type.Object,
                    true,
                    0.3f,
					true,
					true,
					false,
					true,
					new KeyValuePair<string, object>("guild_id", m.guild_id)
				);
				SceneManager.ClearStackScene();

				winBase.Close();
			}
			else
			{
				int id = selectedGuildListContainer.GuildListInfo.en_flw;
				selectedGuildListContainer.ChangeButtonDisp(2, id);
			}
		}
		selectedGuildListContainer = null;
        is_Joining = false;
    }

	/// <summary>
	/// Unlike the join dialog, the last callback here closes the top dialog whether or not the
	/// request was confirmed.
	/// </summary>
	private void OnUnfollowBtn(GuildListContainer _conView)
	{
		if (winBase.IsClosing)
		{
			return;
		}

		SSvGuildList m = _conView.GuildListInfo;
		string conTitle = string.Format(Localization.Get("GUILD_UNFOLLOW_DIALOG_TITLE"), m.name);
		string message = Localization.Get("GUILD_UNFOLLOW_DIALOG_MESSAGE");

		bool isClickRight = false;
		CommonDialog.ShowYesNoDialog(conTitle, message,
				Localization.Get("GUILD_UNFOLLOW_DIALOG_NO"),
				Localization.Get("GUILD_UNFOLLOW_DIALOG_YES"),
				null,
				() => {
					isClickRight = true;

					is_Unfollowing = true;
					selectedGuildListContainer = _conView;
					StartCoroutine(UnfollowStart());
				},
				() => {
					CommonDialog.ClosePeekDialog(false);
				}
			);
	}

	IEnumerator UnfollowStart()
	{
		var m = selectedGuildListContainer.GuildListInfo;

		Dictionary<string, object> args = new Dictionary<string, object>();
		args["guild_id"] = m.guild_id;

		if (ConnectManager.RequestGuildUnfollow(ResultGuildUnfollow, args))
		{
			Debug.Log("RequestGuildUnfollow : リクエスト成功");
		}
		else
		{
			selectedGuildListContainer = null;
            is_Unfollowing = false;
		}

		CommonDialog.ClosePeekDialog(false);

		while (!is_Unfollowing)
        {
            yield return null;
        }
    }

	/// <summary>
	/// On success the row's buttons are redrawn from its en_join_req value; the stored row and flag
	/// are cleared whether or not the request succeeded.
	/// </summary>
	private void ResultGuildUnfollow(bool _success)
	{
		if (_success)
		{
			int id = selectedGuildListContainer.GuildListInfo.en_join_req;
			selectedGuildListContainer.ChangeButtonDisp(id, 1);
		}
		selectedGuildListContainer = null;
        is_Unfollowing = false;
    }
}
