/*
 * Shows a queue of server popup notices one window at a time and reports which ones the player
 * asked not to see again. PushNoticeIds fills a static stack; OpenWin opens a window whose Init
 * pops the next notice, and each window's close handler records a checked notice and calls OpenWin
 * again. When the stack is empty, OpenWin runs the caller's callback and sends the recorded popup
 * IDs to the server.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class TopNoticeBanner : MonoBehaviour {

	[Serializable]
	class ContentTypeTxt {
		public GameObject contentObj;
		public UILabel description;
		public UIScrollView scrollView;
	}

	[Serializable]
	class ContentTypeBanner : ContentTypeTxt {
		public UITexture bannerTex;
	}


	const string Group = "top_notice_banner";
	const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/MyPage/Prefab/panel_my_page_info_gasha.prefab";

	[SerializeField]
	WindowBase winBase;

	[SerializeField]
	ContentTypeTxt conTxt;

	[SerializeField]
	ContentTypeBanner conBanner;

	[SerializeField]
	UIEventListener checkBox;

	[SerializeField]
	GameObject checkObj;

	/// <summary>
	/// Shared by every window, so the queue and the no-show IDs persist across the chain of OpenWin
	/// calls.
	/// </summary>
	static Stack<SSvPopupBanner> NoticeIdList = new Stack<SSvPopupBanner>();
	static List<int> NoShowfollowingList = new List<int>();

	int popupID;
	bool checkType;

	static Connecter connecter = new Connecter();

	class Connecter : ConnectBase {
		public bool Request(int[] ids, System.Action onFinished) {
			return Request(GameBannerPopupCheckDisplayRequest.Create(ids),
				(bool success, ServerWebResponse response) => {
					// onFinished runs only on success, so a failed request leaves the no-show IDs
					// in place for a later OpenWin.
					if (success && onFinished != null) {
						onFinished();
					}
				});
		}
	}

	void Awake() {
		conTxt.contentObj.SetActive(false);
		conBanner.contentObj.SetActive(false);
		checkObj.SetActive(false);
		checkType = false;
	}

	public static void PushNoticeIds(SSvPopupBanner[] list) {
		NoticeIdList.Clear();

		if (list == null || list.Length == 0) { return; }
		// Sorted by index descending and then pushed, so the lowest index ends on top and is shown
		// first. Example: indices 1, 3, 2 push 3, 2, 1, and 1 pops first. An empty input returns
		// before NoShowfollowingList is cleared.
		Array.Sort(list, (x,y) => x.index > y.index ? -1 : 1);

		foreach (var id in list) {
			NoticeIdList.Push(id);
		}
		NoShowfollowingList.Clear();
	}

	public static void OpenWin(long timeStamp, System.Action onCloseAction = null) {
		if (NoticeIdList.Count <= 0) {
			if (onCloseAction != null) {
				onCloseAction();
			}
			if (NoShowfollowingList.Count == 0) {
				return;
			}
			connecter.Request(NoShowfollowingList.ToArray(), () => {
				NoShowfollowingList.Clear();
			});
			return;
		}

		var win = UIManager.InstantiatePanel(PrefabPath, Group).GetComponent<TopNoticeBanner>();

		if (win != null) {
			win.winBase.ShowCloseAnim = false;
			// Stays locked until opened, when Init has popped the notice to show.
			win.winBase.Locked = true;

			win.winBase.OpenedDelegate = (self) => {
				win.Init();
				win.winBase.Locked = false;
			};

			win.winBase.ClosedDelegate = (self) => {
				if (win.checkType) {
					NoShowfollowingList.Add(win.popupID);
				}
				SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
				UIManager.ClearGroup(Group);
				// Reopens for the next notice; the chain stops once the stack is empty.
				OpenWin(timeStamp, onCloseAction);
			};

			win.winBase.Open(SECommonDef.WINDOW_OPEN, true);
		}
	}

	void Init() {
		var id = NoticeIdList.Pop();

		string imagePath = id.image;
		string description = id.message;

		switch ((PopupTypeDef.Banner)id.type) {
			case PopupTypeDef.Banner.Top:
			case PopupTypeDef.Banner.Center:
				winBase.CloseStart = () => { conBanner.contentObj.SetActive(false); };
				conBanner.contentObj.SetActive(true);
				// Type 0 loads from the topBanner path; any other banner type loads from
				// mypoageBanner.
				TextureLoader.SetBasename(conBanner.bannerTex, id.type == 0 ? TextureUtil.Path.topBanner : TextureUtil.Path.mypoageBanner, imagePath);
				conBanner.description.text = description;
				conBanner.scrollView.UpdateScrollbars();
				break;
			case PopupTypeDef.Banner.TextArea:
				winBase.CloseStart = () => { conTxt.contentObj.SetActive(false); };
				conTxt.contentObj.SetActive(true);
				conTxt.description.text = description;
				conTxt.scrollView.UpdateScrollbars();
				break;
		}

		popupID = id.popup_id;

		// onPress follows the press state, while onClick marks the notice checked and closes at
		// once, so ClosedDelegate records popupID.
		checkBox.onPress = (go, bl) => {
			checkType = bl;
			checkObj.SetActive(bl);
		};

		checkBox.onClick = (self) => {
			checkType = true;
			winBase.Close(SECommonDef.NONE, true);
		};
	}

}
