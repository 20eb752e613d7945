using System.Linq;
using System.Text.Json;
using Xunit;

// The friend screen (friend_list) from the launcher's friend button, with players of one server
// stand-in on devices of their own (game, game2, game3): searching a friend code and asking,
// accepting and refusing the requests received, and the friends list and ending a friendship.
public class FriendsTests
{
	const string R = GameRun.Root;
	const string Friend = "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;tap " + R + "/panel_launcher/m_btnFriend;wait 15;";
	const string Player1Code = "100007919";
	const string Confirm = R + "/dialog_panel/panel_friend_confirmation/";
	const string Ok = "tap " + R + "/dialog_panel/common_dialog_normal/buttonCenterLocator/common_button_green(Clone);wait 2;";

	static string Search(string code)
	{
		return "tap " + R + "/panel_friend/searchBtn;wait 3;type " + R + "/panel_friend_search/friendCode " + code + ";tap " + R + "/panel_friend_search/searchBtn;wait 3;";
	}

	const string AskPlayer1 = "tap " + R + "/panel_friend/searchBtn;wait 3;type " + R + "/panel_friend_search/friendCode " + Player1Code + ";tap " + R + "/panel_friend_search/searchBtn;wait 3;tap " + Confirm + "m_buttonRightEvent;wait 3;";

	static JsonElement Player(GameRun run, string name)
	{
		return JsonDocument.Parse(run.Saved).RootElement.EnumerateObject().Select(p => p.Value).First(p => p.GetProperty("name").GetString() == name);
	}

	static int[] Ids(JsonElement player, string list)
	{
		return player.GetProperty(list).EnumerateArray().Select(e => e.GetInt32()).ToArray();
	}

	[Fact]
	public void SearchingAFriendCodeSendsARequest()
	{
		using (GameRun run = new GameRun())
		{
			string first = run.Play(GameRun.MyPage + Friend + "show;" + Search("123456789") + "show;" + Ok + Search("abc") + "show");
			Assert.Contains("MyCode label=\"" + Player1Code + "\"", first);
			Assert.Contains("m_message label=\"No player has the friend ID 123456789.\"", first);
			Assert.Contains("m_message label=\"FRIEND_ADD_ERROR_MESSAGE\"", first);

			string second = run.Play(GameRun.MyPage + Friend + Search(Player1Code) + "show;tap " + Confirm + "m_buttonRightEvent;wait 3;show", "game2");
			Assert.Contains("m_caption label=\"FRIEND_ADD_TITLE\"", second);
			Assert.Contains("name label=\"Player1\"", second);
			Assert.Contains("m_message label=\"FRIEND_ADD_SUCCESS_MESSAGE\"", second);
			Assert.Equal(new[] { 1 }, Ids(Player(run, "Player2"), "offers_sent"));
			Assert.Equal(new[] { 2 }, Ids(Player(run, "Player1"), "offers_new"));
		}
	}

	[Fact]
	public void ReceivedRequestsAreAcceptedAndRefused()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage + "show");
			run.Play(GameRun.MyPage + Friend + AskPlayer1, "game2");
			run.Play(GameRun.MyPage + Friend + AskPlayer1, "game3");

			string s = run.Play(GameRun.Login + Friend + "tap " + R + "/panel_friend/tglNotification;wait 3;show;"
				+ "tap " + R + "/panel_friend/Panel/m_Grid/0000/btn;wait 3;tap " + Confirm + "m_buttonRightEvent;wait 3;show;" + Ok
				+ "tap " + R + "/panel_friend/Panel/m_Grid/0000/btn;wait 3;tap " + Confirm + "m_buttonLeftEvent;wait 3;show");
			Assert.Contains("labelFriendNotificationNum label=\"2\"", s);
			Assert.Contains("name label=\"Player2\"", s);
			Assert.Contains("name label=\"Player3\"", s);
			Assert.Contains("m_message label=\"FRIEND_MESSAGE_APPROVAL\"", s);
			Assert.Contains("m_message label=\"FRIEND_MESSAGE_DENIA\"", s);
			Assert.Contains("labelFriendNum label=\"1\"", s);

			JsonElement player1 = Player(run, "Player1");
			int friend = Assert.Single(Ids(player1, "friends"));
			Assert.Equal(new[] { 1 }, Ids(Player(run, "Player" + friend), "friends"));
			Assert.Empty(Ids(player1, "offers_new"));
			Assert.Empty(Ids(Player(run, "Player2"), "offers_sent"));
			Assert.Empty(Ids(Player(run, "Player3"), "offers_sent"));
		}
	}

	[Fact]
	public void FriendsAreListedAndReleased()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage + "show");
			run.Play(GameRun.MyPage + Friend + AskPlayer1, "game2");
			run.Play(GameRun.MyPage + Friend + AskPlayer1, "game3");
			run.Play(GameRun.Login + Friend + "tap " + R + "/panel_friend/tglNotification;wait 3;tap " + R + "/panel_friend/notifiAll_AgreeBtn;wait 3;"
				+ "tap " + R + "/dialog_panel/common_dialog_normal/buttonRightLocator/common_button_green(Clone);wait 3");
			Assert.Equal(new[] { 2, 3 }, Ids(Player(run, "Player1"), "friends").OrderBy(i => i));

			string s = run.Play(GameRun.Login + Friend + "show;tap " + R + "/panel_friend/Panel/m_Grid/0001/btn;wait 3;show;tap " + Confirm + "m_buttonRightEvent;wait 3;show");
			Assert.Contains("labelFriendNum label=\"2\"", s);
			// each friend's row with the leader unit of its main party (the starting party's first card)
			Assert.Contains("lv label=\"Lv.10\"", s);
			Assert.Contains("total label=\"1555\"", s);
			Assert.Contains("name label=\"Player2\"", s);
			Assert.Contains("name label=\"Player3\"", s);
			Assert.Contains("m_caption label=\"FRIEND_FRIEND_RELEASE_COMFIRMATION_TITLE\"", s);
			Assert.Contains("m_message label=\"FRIEND_MESSAGE_RELEASE\"", s);
			Assert.Contains("labelFriendNum label=\"1\"", s);

			int left = Assert.Single(Ids(Player(run, "Player1"), "friends"));
			int released = left == 2 ? 3 : 2;
			Assert.Empty(Ids(Player(run, "Player" + released), "friends"));
		}
	}

	// The tabs are one toggle group: after the requests tab, one tap on the friends tab lists the friends.
	[Fact]
	public void OneTapOnTheFriendsTabListsTheFriends()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage + "show");
			run.Play(GameRun.MyPage + Friend + AskPlayer1, "game2");
			string s = run.Play(GameRun.Login + Friend + "tap " + R + "/panel_friend/tglNotification;wait 10;tap " + R + "/panel_friend/Panel/m_Grid/0000/btn;wait 10;tap " + Confirm + "m_buttonRightEvent;wait 10;" + Ok
				+ "tap " + R + "/panel_friend/tglFriend;wait 10;show");
			Assert.Contains("labelFriendNum label=\"1\"", s);
			Assert.Contains("name label=\"Player2\"", s);
		}
	}

	// The emblems a new player has won and the emblem list has not yet sent: the launcher's friend
	// mark (CommonMainMenuInfo) and the friend screen's profile badge (FriendList) count them; the
	// profile tab's list (EmblemList) sends them, and a later start shows neither; there the profile
	// tab's Twitter button reaches the sign-in page.
	[Fact]
	public void UnseenEmblemsMarkTheFriendButtonAndTheProfileTab()
	{
		using (GameRun run = new GameRun())
		{
			const string Open = "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;show;tap " + R + "/panel_launcher/m_btnFriend;wait 15;show;";
			string[] first = run.Play(GameRun.MyPage + Open + "tap " + R + "/panel_friend/tglProfile;wait 5").Split("\n.\n");
			Assert.Matches("m_friendNotificationInfo\\s+obj\\s+label label=\"!\"", first[0]);
			Assert.Contains("labelProfileNotificationNum label=\"2\"", first[1]);

			// the profile tab's Twitter button (the friend code's post, the twitter row of disp_type 2)
			// asks the link and opens the sign-in page, the sign-in stand-in linking no one
			string[] later = run.Play(GameRun.Login + Open + "tap " + R + "/panel_friend/tglProfile;wait 5;tap " + R + "/panel_friend/twitterBtn;wait 10;show").Split("\n.\n");
			Assert.Matches("m_friendNotificationInfo\\s+label label=\"\"", later[0]);
			Assert.DoesNotContain("labelProfileNotificationNum", later[1]);
			Assert.Contains("title label=\"TWITTER_TITLE\"", later[2]);
			Assert.Contains("sns/SNSAuthCheck.do", run.Log);
			Assert.Contains("sns/SNSAuth.do", run.Log);
		}
	}

	// The chat on my page (chat_view_controll, opened by ChatManager): the rooms, joining one,
	// posting a line and reading the room's lines, and putting a writer on the blacklist with the
	// report of the line.
	const string Chat = R + "/panel_chat_main/";
	const string JoinBeginners = "tap " + Chat + "btnChat;wait 2;tap " + Chat + "btnSelectRoom;wait 3;show;tap " + R + "/panel_chat_dialog_list/scrollList/m_Grid/0001/btnItem;wait 3;"
		+ "tap " + R + "/dialog_panel/common_dialog_normal/buttonRightLocator/common_button_green(Clone);wait 3;show;tap " + R + "/dialog_panel/common_dialog_normal/buttonCenterLocator/common_button_green(Clone);wait 2;";

	[Fact]
	public void ChatLinesArePostedReadAndReported()
	{
		using (GameRun run = new GameRun())
		{
			string first = run.Play(GameRun.MyPage + JoinBeginners + "type " + Chat + "inputMessage Hi beginners;tap " + Chat + "btnSendMessage;wait 5;show");
			Assert.Contains("textRoomName label=\"Lobby\"", first);
			Assert.Contains("textRoomName label=\"Beginners\"", first);
			Assert.Contains("m_caption label=\"CHAT_SELECT_ROOM_SUCCESS_TITLE\"", first);
			Assert.Contains("textWindowTitle label=\"Beginners\"", first);
			Assert.Contains("txtMessage label=\"Hi beginners\"", first);
			Assert.Equal(1, Player(run, "Player1").GetProperty("chat_room").GetInt32());
			Assert.Equal("Hi beginners", Player(run, "Player1").GetProperty("chat_lines")[0].GetProperty("msg").GetString());

			// the second player's window: two join lines, then Player1's line (row 0002) and its own
			string second = run.Play(GameRun.MyPage + JoinBeginners + "type " + Chat + "inputMessage Hello one;tap " + Chat + "btnSendMessage;wait 5;show;"
				+ "tap " + Chat + "scrollMessage/m_Grid/0002/btnItem;wait 3;show;tap " + R + "/panel_guild_chat_userDateil/btnAddBlackList;wait 2;"
				+ "tap " + R + "/dialog_panel/common_dialog_normal/buttonRightLocator/common_button_green(Clone);wait 5;show", "game2");
			Assert.Contains("txtMessage label=\"Hi beginners\"", second);
			Assert.Contains("txtMessage label=\"Hello one\"", second);
			Assert.Contains("panel_guild_chat_userDateil", second);
			Assert.Equal(new[] { 1 }, Ids(Player(run, "Player2"), "chat_blacklist"));

			// a later start: the blacklisted writer's lines are no longer sent
			string third = run.Play(GameRun.Login + JoinBeginners + "wait 5;show", "game2");
			Assert.Contains("txtMessage label=\"Hello one\"", third);
			Assert.DoesNotContain("Hi beginners", third);
		}
	}
}
