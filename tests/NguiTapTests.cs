using UnityEngine;
using Xunit;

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
}
