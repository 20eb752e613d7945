using UnityEngine;
using Xunit;

[Collection("Engine")]
public class NguiTapTests
{
	[Fact]
	public void TapReachesTheRoomItemsHandlerOnlyWhileNormal()
	{
		Engine.Reset();
		var go = (GameObject)Object.Instantiate(Resources.Load("Tests/chat_room_item"));
		var view = go.AddComponent<ChatRoomItemView>();
		Engine.Step();	// Start wires the button

		int taps = 0;
		view.OnClick = () => { taps++; view.Draw(new SSvChatRoomList { chan = 3, title = "Lobby", user_num = 7 }); };
		GameObject button = go.transform.Find("btnItem").gameObject;
		UICamera.Tap(button);
		Assert.Equal(1, taps);
		Assert.Equal("Lobby", go.transform.Find("textRoomName").GetComponent<UILabel>().text);

		view.SetBtnState(ChatRoomItemView.BTN_STATE.SELECTED);
		UICamera.Tap(button);
		Assert.Equal(1, taps);

		view.SetBtnState(ChatRoomItemView.BTN_STATE.NORMAL);
		UICamera.Tap(button);
		Assert.Equal(2, taps);
	}

	// A tap reaches a part only through a collider of its own that is on: the common button's own
	// collider is off while the game turns the button off.
	[Fact]
	public void TapReachesOnlyAPartWhoseColliderIsOn()
	{
		Engine.Reset();
		int taps = 0;
		CommonButton button = CommonButton.Create(ButtonColor.Green, "OK", go => taps++);
		button.ButtonAccessor.isEnabled = false;
		Assert.False(UICamera.Tap(button.gameObject));
		button.ButtonAccessor.isEnabled = true;
		Assert.True(UICamera.Tap(button.gameObject));
		Assert.Equal(1, taps);

		// a part made by code (no placeholder) has no collider unless the code gives it one
		Assert.False(UICamera.Tap(new GameObject("label")));
	}
}
