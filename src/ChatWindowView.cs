/*
 * A chat window that slides between a hidden and a shown position through an ObjectTransformer.
 * SetWindowState records the new state at once and starts the MoveWindow coroutine. MoveWindow
 * waits for the slide to finish and then calls SetWindowStateImmidiate to settle background, swipe
 * lock, back-stack and input. SetEnable lets the room button, message list and colliders work only
 * while the window is enabled and fully shown. Button presses and message taps go out through the
 * OnClickButton and OnClickMessage delegates.
 */
using System;
using System.Collections;
using UnityEngine;

public class ChatWindowView : MonoBehaviour
{
	public const string PrefabName = "Assets/Design/MenuUI/MenuFlow/Chat/Prefab/panel_chat_main.prefab";
	[SerializeField] private UIEventListener btnChat;
	[SerializeField] private UIEventListener btnClose;
	[SerializeField] private UIEventListener btnSelectRoom;
	[SerializeField] private UILabel textRoom;
	[SerializeField] private GameObject objBg;
	[SerializeField] private ObjectTransformer windowBase;
	[SerializeField] private UILabel textWindowTitle;
	/// <summary>
	/// Null-checked so a prefab without a title label simply ignores the value.
	/// </summary>
	public string WindowName { set { if (textWindowTitle) textWindowTitle.text = value; } }
	[SerializeField] private NGUIScrollPanel scrollMessage;
	[SerializeField] private Transform rootMessage;
	[SerializeField] private UIEventListener btnSendMessage;
	[SerializeField] private UIInput inputMessage;
	[SerializeField] private UIPanel panelMain;
	private UIPanel panelMessage;
	public string RoomChannel { set { if (textRoom) textRoom.text = value; } }
	public string GetMessage { get { return inputMessage.value; } set { inputMessage.value = value; } }
	private WINDOW_STATE windowState;
	public WINDOW_STATE WindowState { get { return windowState; } }
	private bool disableSendChat;
	public bool DisableSendChat { get { return disableSendChat; } set { disableSendChat = value; } }
	private bool isEnable = true;
	/// <summary>
	/// Tracks whether this object is currently pushed on StaticManager, so pushes and pops stay
	/// paired.
	/// </summary>
	private bool isStackSendBack;
	/// <summary>
	/// Keeps the message panel one depth above the main panel; panelMessage is only set in Awake,
	/// so this must not be used before then.
	/// </summary>
	public int ChangePanelDepth { set { panelMain.depth = value; panelMessage.depth = value + 1; } }
	public enum BUTTON
	{
		INVALID = 0,
		CHAT,
		CLOSE,
		SELECT_ROOM,
		SEND_MESSAGE,
	}
	public enum WINDOW_STATE
	{
		HIDE = 0,
		SHOW,
	}

	public delegate void DelegateClickButton(BUTTON btn);
	public DelegateClickButton OnClickButton;
	public delegate void DelegateClickMessage(int index);
	public DelegateClickMessage OnClickMessage;
	public void SetEnable(bool enable)
	{
		bool isTargetPos = false;
		if (windowBase != null)
		{
			// Fully shown means the window is at its target position and the state is SHOW; a
			// window still sliding or hidden counts as not shown.
			isTargetPos = windowBase.IsInTargetPosition(false) && windowState == WINDOW_STATE.SHOW;
		}
		isEnable = enable;
		NGUIWidgetSwitch ngSwitch;
		ngSwitch = btnChat.GetComponent<NGUIWidgetSwitch>();
		if (ngSwitch) ngSwitch.SetActive(isEnable);
		ngSwitch = btnClose.GetComponent<NGUIWidgetSwitch>();
		if (ngSwitch) ngSwitch.SetActive(isEnable);
		ngSwitch = btnSelectRoom.GetComponent<NGUIWidgetSwitch>();
		// Room selection and the message list need the window fully shown, while chat and close
		// only need isEnable.
		if (ngSwitch) ngSwitch.SetActive(isEnable && isTargetPos);
		ngSwitch = rootMessage.GetComponent<NGUIWidgetSwitch>();
		if (ngSwitch) ngSwitch.SetActive(isEnable && isTargetPos);
		Array.ForEach(windowBase.GetComponentsInChildren<BoxCollider>(), a => a.enabled = (isEnable && isTargetPos));
		if (inputMessage)
		{
			// Write restriction turns the input field off whatever the window state is.
			if (SingletonBase<ChatManager>.Instance.WriteRestricted)
			{
				inputMessage.enabled = false;
				inputMessage.GetComponent<BoxCollider>().enabled = false;
			}
			else
			{
				inputMessage.enabled = isEnable && isTargetPos;
				BoxCollider collider = inputMessage.GetComponent<BoxCollider>();
				if (collider) collider.enabled = (isEnable && isTargetPos);
			}
		}
	}

	private void Awake()
	{
		inputMessage.defaultText = Localization.Get("CHAT_WINDOWVIUEW_INPUT_DEFAULT");
		// The message panel is the UIPanel on the scroll view's object, used for depth changes.
		panelMessage = scrollMessage.gameObject.GetComponent<UIPanel>();
	}
	private void Start()
	{
		if (btnChat)
		{
			btnChat.onClick = (go) =>
			{
				if (windowState == WINDOW_STATE.HIDE)
				{
					SetWindowState(WINDOW_STATE.SHOW);
				}
				else if (windowState == WINDOW_STATE.SHOW)
				{
					SetWindowState(WINDOW_STATE.HIDE);
				}
				if (OnClickButton != null)
				{
					OnClickButton(BUTTON.CHAT);
				}
			};
		}
		if (btnClose)
		{
			btnClose.onClick = (go) =>
			{
				if (windowState == WINDOW_STATE.SHOW)
				{
					// While the beginner mission banner is active on MyPage, closing first reloads
					// the mission list and hides only when that request returns.
					if (BeginnerMission.Controller.Instance != null && BeginnerMission.Controller.Instance.gameObject.activeSelf && SingletonBase<MyPageMain>.Instance != null)
					{
						RequestWaitRenewMissionList();
					}
					else
					{
						SetWindowState(WINDOW_STATE.HIDE);
					}
					SeManager.PlaySE(SECommonDef.BUTTON_OK);
				}
				if (OnClickButton != null)
				{
					OnClickButton(BUTTON.CLOSE);
				}
			};
		}
		if (btnSelectRoom)
		{
			btnSelectRoom.onClick = (go) =>
			{
				// Room selection and send are ignored while the window is sliding.
				if (OnClickButton != null && !windowBase.IsTransforming())
				{
					OnClickButton(BUTTON.SELECT_ROOM);
				}
			};
		}
		if (btnSendMessage)
		{
			btnSendMessage.onClick = (go) =>
			{
				if (OnClickButton != null && !windowBase.IsTransforming())
				{
					OnClickButton(BUTTON.SEND_MESSAGE);
				}
			};
		}
		// The window always starts hidden without animation, which also releases swipe lock and
		// the back-stack entry.
		SetWindowStateImmidiate(WINDOW_STATE.HIDE);
		// Outside MyPage, write-restricted players lose the send button, and players viewing
		// another guild lose room selection.
		if (!SceneManager.IsExistScene(SceneManager.SceneList.MyPage))
		{
			if (btnSendMessage && SingletonBase<ChatManager>.Instance.WriteRestricted)
			{
				inputMessage.defaultText = Localization.Get("CHAT_WINDOWVIUEW_INPUT_DISABLED");
				btnSendMessage.gameObject.SetActive(false);
			}
			if (btnSelectRoom && SingletonBase<ChatManager>.Instance.IsOtherGuild())
			{
				btnSelectRoom.gameObject.SetActive(false);
			}
		}
	}

	private void RequestWaitRenewMissionList()
	{
		BeginnerMission.Controller.Instance.RenewMissionData(
		(isSuccess_) =>
		{
			// Hides whether or not the reload succeeded, so the window cannot get stuck open.
			SetWindowState(WINDOW_STATE.HIDE);
		}
		);
	}

	private void OnDestroy()
	{
		StopAllCoroutines();
	}
	public void SetChatRoom(SSvChatRoomList room)
	{
		if (room == null)
		{
			textRoom.text = Localization.Get("CHAT_WINDOWVIUEW_SELECT_ROOM_BTN_NONE");
			textWindowTitle.text = Localization.Get("CHAT_WINDOWVIUEW_WINDOW_TITLE_NONE");
		}
		else
		{
			// Channel 99 shows the guild label instead of a formatted channel number.
			textRoom.text = (room.chan == 99) ? Localization.Get("CHAT_GUILD_CH_TEXT") : string.Format(Localization.Get("CHAT_WINDOWVIUEW_SELECT_ROOM_BTN"), room.chan);
			textWindowTitle.text = room.title;
		}
	}
	public void SetChatMessage(SSvChatList[] chatMessage, bool forceScrollDown = false)
	{
		// The position is saved before clearing so the list can return to where the reader was.
		var scrollPosi = scrollMessage.GetScrollPosi();
		scrollMessage.ClearItem();
		scrollMessage.ReplaceDelegate = (int prev, int next, GameObject go) =>
		{
			var view = go.GetComponent<ChatMessageItemView>();
			// The view is refilled from the array given to this call, and a tap reports that
			// array's index.
			view.Draw(chatMessage[next]);
			view.OnClick = () =>
			{
				if (OnClickMessage != null)
				{
					OnClickMessage(next);
				}
			};
		};
		// A visible scrollbar at 0.99 or more is treated as already at the bottom, so new messages
		// keep the view pinned there.
		if(scrollMessage.ScrollBar && scrollMessage.ScrollBar.gameObject.activeSelf && scrollMessage.ScrollBar.value >= 0.99f)
		{
			forceScrollDown = true;
		}
		if (!forceScrollDown)
		{
			scrollMessage.StartLoad(chatMessage.Length);
			scrollMessage.MoveRelative(scrollPosi);
		}
		else
		{
			scrollMessage.StartLoad(chatMessage.Length, chatMessage.Length - 1);
		}
		// Newly loaded message colliders follow isEnable only, not the shown-position check in
		// SetEnable.
		Array.ForEach(scrollMessage.GetComponentsInChildren<BoxCollider>(), a => a.enabled = isEnable);
	}
	private void SetWindowState(WINDOW_STATE state)
	{
		windowState = state;
		if (state == WINDOW_STATE.SHOW)
		{
			// Opening locks swipe, shows the background and pushes the back-stack entry before the
			// slide, so input behind the window is blocked at once.
			SetSwipeLock(true);
			objBg.SetActive(true);
			StackSendMessage(true);
		}
		else
		{
			// Closing instead refreshes input right away; since the state is already HIDE, the
			// room button and message controls turn off during the slide.
			SetEnable(isEnable);
		}
		// Coroutines started by name can only be stopped by name, so the previous slide is
		// cancelled before a new one starts.
		StopCoroutine("MoveWindow");
		StartCoroutine("MoveWindow", state);
	}
	private void SetWindowStateImmidiate(WINDOW_STATE state)
	{
		if (state == WINDOW_STATE.SHOW)
		{
			windowBase.SetPosToTarget_cb();
			objBg.SetActive(true);
			SetSwipeLock(true);
			StackSendMessage(true);
		}
		else if (state == WINDOW_STATE.HIDE)
		{
			windowBase.SetPosToDefault_cb();
			objBg.SetActive(false);
			SetSwipeLock(false);
			StackSendMessage(false);
		}
		windowState = state;
		SetEnable(isEnable);
	}
	private IEnumerator MoveWindow(WINDOW_STATE state)
	{
		if (state == WINDOW_STATE.SHOW)
		{
			SetSwipeLock(true);
			objBg.SetActive(true);
			windowBase.TransformToTarget_cb(false);
			StackSendMessage(true);
		}
		else if (state == WINDOW_STATE.HIDE)
		{
			windowBase.TransformToDefault_cb(false);
		}
		// One frame is skipped so the transform has started before IsTransforming is polled.
		yield return null;
		while (windowBase.IsTransforming())
		{
			yield return null;
		}
		SetWindowStateImmidiate(state);
	}

	private void StackSendMessage(bool isStack)
	{
		// Repeated calls with the same value do nothing, so the object is never pushed twice or
		// popped without a push.
		if (isStack == isStackSendBack)
		{
			return;
		}
		isStackSendBack = isStack;
		if (isStackSendBack)
		{
			StaticManager.Push(gameObject);
		}
		else
		{
			StaticManager.Pop(gameObject);
		}
	}

	private void SendMessageBack()
	{
		// Does nothing while sliding or disabled; otherwise hides a shown window and always
		// reports CHAT.
		if (windowBase != null && !windowBase.IsTransforming() && isEnable)
		{
			if (windowState == WINDOW_STATE.SHOW)
			{
				SetWindowState(WINDOW_STATE.HIDE);
				SeManager.PlaySE(SECommonDef.BUTTON_OK);
			}
			if (OnClickButton != null)
			{
				OnClickButton(BUTTON.CHAT);
			}
		}
	}

	private void SetSwipeLock(bool flg)
	{
		if(SingletonBase<MyPageController>.Instance != null)
		{
			SingletonBase<MyPageController>.Instance.SwipeLock = flg;
		}
	}
}
