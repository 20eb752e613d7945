using System.Linq;
using System.Text.Json;
using Xunit;

// The guild scenes from the launcher's guild button: the intro of a player without a guild, the
// create scene (name typed, settings from the drum rolls) and its confirmation, the guild menu; the
// search, a join request from another device (game3, while game2 makes a second guild) and the master accepting it in the request list;
// the members' list, the profile edit and a member's leaving; the guild battle menu's opponents.
public class GuildTests
{
	const string R = GameRun.Root;
	// the README's first start, with more time for the first download on a busy machine
	static readonly string MyPage = GameRun.MyPage.Replace("wait 15;", "wait 40;");
	const string Guild = "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;tap " + R + "/panel_launcher/m_btnForce;wait 15;";
	const string Create = R + "/panel_guild_intro_formation/";
	const string Search = R + "/panel_guild_intro_search/";
	const string Requests = R + "/panel_guild_intro_search_member/";
	const string Bottom = R + "/panel_guild_top/bottomMenuParent/panel_guild_frame_bottom(Clone)/";
	const string Profile = R + "/panel_guild_profile_edit/";
	const string Ok = "tap " + R + "/dialog_panel/common_dialog_normal/buttonCenterLocator/common_button_green(Clone);wait 2;";
	const string Yes = "tap " + R + "/dialog_panel/common_dialog_normal/buttonRightLocator/common_button_green(Clone);wait 5;";

	// creates the guild `name` from the intro: the favourite title (the drum roll's first entry) and,
	// with manual, the approval set to the master's (the approval drum roll's first entry)
	static string CreateGuild(string name, bool manual)
	{
		return "tap " + R + "/panel_guild_introduction/createActionBtn;wait 10;type " + Create + "labelGuildName " + name + ";"
			+ "tap " + Create + "favoriteActionBtn;wait 3;tap " + R + "/panel_num_select_guild_large/okBtn;wait 3;"
			+ (manual ? "tap " + Create + "approvalActionBtn;wait 3;tap " + R + "/panel_num_select_guild/scrollList/centerChild/000;wait 2;tap " + R + "/panel_num_select_guild/okBtn;wait 3;" : "")
			+ "tap " + Create + "decisionActionBtn;wait 10;tap " + R + "/panel_guild_intro_formation_confirmation/decisionActionBtn;wait 20;";
	}

	static JsonElement Saved(GameRun run, string key)
	{
		return JsonDocument.Parse(run.Saved).RootElement.GetProperty(key);
	}

	static JsonElement Player(GameRun run, string name)
	{
		return JsonDocument.Parse(run.Saved).RootElement.EnumerateObject().Where(p => p.Name != "guilds").Select(p => p.Value).First(p => p.GetProperty("name").GetString() == name);
	}

	[Fact]
	public void CreatingAGuildFromTheIntroMakesThePlayerItsMaster()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(MyPage + Guild + "show;tap " + R + "/panel_guild_introduction/createActionBtn;wait 10;tap " + Create + "decisionActionBtn;wait 2;show;" + Ok + CreateGuild("Blue Wolves", false) + "show");
			Assert.Contains("panel_guild_introduction", s);
			Assert.Contains("title label=\"GUILD_INTRO_TOP_BAR_TITLE\"", s);
			// an empty name: the game's own caution
			Assert.Contains("m_message label=\"GUILD_CREATE_NAME_ENTRY_CAUTION_MESSAGE\"", s);
			// the guild menu with what the stand-in made
			Assert.Contains("labelGuildName label=\"Blue Wolves\"", s);
			Assert.Contains("labelMasterName label=\"Player1\"", s);
			Assert.Contains("labelBelong label=\"1/10\"", s);
			// the mascot scene loaded beside the menu
			Assert.Contains("panel_guild_charactor_olive", s);
			JsonElement guild = Saved(run, "guilds")[0];
			Assert.Equal("Blue Wolves", guild.GetProperty("name").GetString());
			Assert.Equal(1, guild.GetProperty("title").GetInt32());
			Assert.Equal(1, guild.GetProperty("members").GetProperty("1").GetInt32());
			Assert.Equal(guild.GetProperty("id").GetInt32(), Player(run, "Player1").GetProperty("guild_id").GetInt32());
		}
	}

	[Fact]
	public void AJoinRequestFromTheSearchIsAcceptedByTheMaster()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(MyPage + Guild + CreateGuild("Blue Wolves", true));
			run.Play(MyPage + Guild + CreateGuild("Red Wolves", false), "game2");
			string asked = run.Play(MyPage + Guild + "tap " + R + "/panel_guild_introduction/searchActionBtn;wait 10;type " + Search + "labelGuildName Wolves;tap " + Search + "decisionActionBtn;wait 8;show;"
				+ "tap " + R + "/panel_guild_intro_search_result/listRoot/000/guildJoinBtnRoot/guildJoinActionBtn;wait 2;" + Yes + "show", "game3");
			Assert.Contains("labelGuildName label=\"Blue Wolves\"", asked);
			Assert.Contains("labelGuildName label=\"Red Wolves\"", asked);
			Assert.Contains("labelApproval label=\"GUILD_INFO_APPROVAL_MANUAL\"", asked);
			Assert.Contains("guildJoiningInfoRoot", asked);
			Assert.True(Saved(run, "guilds")[0].GetProperty("requests").TryGetProperty("3", out _));
			Assert.Equal(0, Player(run, "Player3").GetProperty("guild_id").GetInt32());

			string accepted = run.Play(GameRun.Login + Guild + "tap " + R + "/panel_guild_top/applyingListBtnRoot/applyingListActionBtn;wait 3;show;tap " + Requests + "listRoot/000/guildAdmissionActionBtn;wait 5;show;" + Ok + "wait 3;show");
			Assert.Contains("labelTitle label=\"GUILD_REQUEST_LIST_WIN_REQUEST_TITLE\"", accepted);
			Assert.Contains("labelName1 label=\"Player3\"", accepted);
			Assert.Contains("m_caption label=\"GUILD_REQUEST_ADMISSION_SUCCESS_TITLE\"", accepted);
			Assert.Contains("labelApplyingListActionBat label=\"0\"", accepted);
			JsonElement guild = Saved(run, "guilds")[0];
			Assert.Equal(3, guild.GetProperty("members").GetProperty("3").GetInt32());
			Assert.False(guild.GetProperty("requests").TryGetProperty("3", out _));
			Assert.Equal(guild.GetProperty("id").GetInt32(), Player(run, "Player3").GetProperty("guild_id").GetInt32());
		}
	}

	[Fact]
	public void TheMenuListsTheMembersSavesItsProfileAndAMemberLeaves()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(MyPage + Guild + CreateGuild("Blue Wolves", false));
			// a guild that approves by itself takes the searching player at once, into its menu
			string joined = run.Play(MyPage + Guild + "tap " + R + "/panel_guild_introduction/searchActionBtn;wait 10;type " + Search + "labelGuildName blue;tap " + Search + "decisionActionBtn;wait 8;"
				+ "tap " + R + "/panel_guild_intro_search_result/listRoot/000/guildJoinBtnRoot/guildJoinActionBtn;wait 2;" + Yes + "wait 15;show", "game2");
			Assert.Contains("labelBelong label=\"2/10\"", joined);
			Assert.Contains("labelMasterName label=\"Player1\"", joined);
			Assert.Equal(3, Saved(run, "guilds")[0].GetProperty("members").GetProperty("2").GetInt32());

			string edited = run.Play(GameRun.Login + Guild + "tap " + Bottom + "memberListBtnRoot/memberListBtn;wait 3;show;tap " + Requests + "closeBtn;wait 3;"
				+ "tap " + Bottom + "profileBtnRoot/profileBtn;wait 10;type " + Profile + "inputComment We fly at dusk;tap " + Profile + "policyActionBtn;wait 3;"
				+ "tap " + R + "/panel_num_select_guild/scrollList/centerChild/002;wait 2;tap " + R + "/panel_num_select_guild/okBtn;wait 3;tap " + Profile + "decisionActionBtn;wait 10;show");
			Assert.Contains("labelTitle label=\"GUILD_REQUEST_LIST_WIN_MEMBER_TITLE\"", edited);
			Assert.Contains("labelName1 label=\"Player1\"", edited);
			Assert.Contains("labelName1 label=\"Player2\"", edited);
			Assert.Contains("labelComment label=\"We fly at dusk\"", edited);
			Assert.Contains("labelPolicy label=\"GUILD_INFO_POLICY_CONQUEST\"", edited);
			JsonElement guild = Saved(run, "guilds")[0];
			Assert.Equal("We fly at dusk", guild.GetProperty("comment").GetString());
			Assert.Equal(2, guild.GetProperty("policy").GetInt32());

			// the member's menu hides the profile edit, the master's row its leave button (the roots the
			// game hides take their buttons away); the member leaves from its own row's detail window,
			// back to my page
			string leave = R + "/panel_guild_intro_base/guildWithdrawalActionRoot/guildWithdrawalActionBtn";
			string left = run.Play(GameRun.Login + Guild + "tap " + Bottom + "profileBtnRoot/profileBtn;wait 3;tap " + Bottom + "memberListBtnRoot/memberListBtn;wait 3;"
				+ "tap " + Requests + "listRoot/000/guildDetailActionBtn;wait 5;tap " + leave + ";wait 2;tap " + R + "/panel_guild_intro_base/closeBtn;wait 5;"
				+ "tap " + Requests + "listRoot/001/guildDetailActionBtn;wait 5;tap " + leave + ";wait 2;show;" + Yes + "wait 15;show", "game2");
			Assert.Contains("tap: nothing at " + Bottom + "profileBtnRoot/profileBtn", left);
			Assert.Contains("tap: nothing at " + leave, left);
			Assert.Contains("m_caption label=\"GUILD_REQUEST_LEAVE_DIALOG_TITLE\"", left);
			Assert.Contains("panel_my_page", left);
			Assert.Equal(0, Player(run, "Player2").GetProperty("guild_id").GetInt32());
			Assert.False(Saved(run, "guilds")[0].GetProperty("members").TryGetProperty("2", out _));
		}
	}

	// The player's own row in the member list: its detail's profile button opens the friend screen
	// with the player's profile (the login's user id tells the game which row is its own).
	[Fact]
	public void TheOwnRowsProfileButtonOpensTheProfile()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(MyPage + Guild + CreateGuild("Blue Wolves", false) + "tap " + Bottom + "memberListBtnRoot/memberListBtn;wait 3;"
				+ "tap " + Requests + "listRoot/000/guildDetailActionBtn;wait 5;tap " + R + "/panel_guild_intro_base/guildProfileActionRoot/guildProfileActionBtn;wait 15;show");
			string after = s.Substring(s.LastIndexOf("waited 15"));
			Assert.Contains("panel_friend", after);
			Assert.Contains("labelProfileMessage", after);
			Assert.DoesNotContain("NullReferenceException", run.Errors);
		}
	}

	// Player2 joins and saves its guild defense led by its second unit, the Guard (the leader
	// selection, its intro skipped); Player1's battle menu lists Player2 with that leader, which
	// carries no pilot chip (the Striker, its main party's leader, does).
	[Fact]
	public void TheGuildBattleMenuListsTheOtherMembers()
	{
		using (GameRun run = new GameRun())
		{
			const string Formation = R + "/panel_pvp_formation/";
			run.Play(MyPage + Guild + CreateGuild("Blue Wolves", false));
			run.Play(MyPage + Guild + "tap " + R + "/panel_guild_introduction/searchActionBtn;wait 10;type " + Search + "labelGuildName blue;tap " + Search + "decisionActionBtn;wait 8;"
				+ "tap " + R + "/panel_guild_intro_search_result/listRoot/000/guildJoinBtnRoot/guildJoinActionBtn;wait 2;" + Yes + "wait 15;"
				+ "tap " + Bottom + "hangerBtnRoot/hangerBtn;wait 15;tap " + R + "/panel_simulated_game/defSettingBtn;wait 20;tap " + R + "/panel_story/_btnSkip;wait 3;"
				+ "tap " + Formation + "m_btn_leader_sel;wait 2;tap " + Formation + "m_formation_right_1/m_BtnIcon;wait 2;tap " + Formation + "m_btn_leader_decide;wait 2;tap " + Formation + "btnSaveFormation;wait 5;"
				+ "tap " + R + "/dialog_panel/common_dialog_normal/buttonRightLocator/common_button_blue(Clone);wait 5;" + Ok + "wait 15", "game2");
			string s = run.Play(GameRun.Login + Guild + "tap " + Bottom + "hangerBtnRoot/hangerBtn;wait 15;show");
			Assert.Contains("title label=\"GUILD_PVP_TOP_BAR_TITLE\"", s);
			Assert.Contains("name label=\"Player2\"", s);
			Assert.DoesNotContain("name label=\"Player1\"", s);
			Assert.Contains(Player(run, "Player2").GetProperty("arena_parties").EnumerateArray(), p => p.GetProperty("type").GetInt32() == 4 && p.GetProperty("l_pos").GetInt32() == 1);
			Assert.DoesNotMatch("name label=\"Player2\"((?!clickBtn)[\\s\\S])*pilotElementTex", s);
		}
	}

	[Fact]
	public void TheGuildBattleFormationSavesTheDefenseAndTheBattleButtonStartsTheMatch()
	{
		using (GameRun run = new GameRun())
		{
			const string Menu = R + "/panel_simulated_game/";
			const string Formation = R + "/panel_pvp_formation/";
			run.Play(MyPage + Guild + CreateGuild("Blue Wolves", false));
			run.Play(MyPage + Guild + "tap " + R + "/panel_guild_introduction/searchActionBtn;wait 10;type " + Search + "labelGuildName blue;tap " + Search + "decisionActionBtn;wait 8;"
				+ "tap " + R + "/panel_guild_intro_search_result/listRoot/000/guildJoinBtnRoot/guildJoinActionBtn;wait 2;" + Yes + "wait 15", "game2");
			// the defense formation, saved without a guardian after the game's question, back to the
			// battle menu; then an opponent's formation and its battle button
			string s = run.Play(GameRun.Login + Guild + "tap " + Bottom + "hangerBtnRoot/hangerBtn;wait 15;tap " + Menu + "defSettingBtn;wait 20;show;tap " + Formation + "btnSaveFormation;wait 5;"
				+ "tap " + R + "/dialog_panel/common_dialog_normal/buttonRightLocator/common_button_blue(Clone);wait 5;show;" + Ok + "wait 15;"
				+ "tap " + Menu + "panel/m_Grid/0000/clickBtn;wait 20;show;tap " + Formation + "m_btn_battle_arena;wait 20;show");
			string[] shows = s.Split("static_manager");
			Assert.Contains("title label=\"PVP_FORMATION_VS_GUILD_DEF_TITLE\"", shows[1]);
			Assert.Contains("m_caption label=\"PVP_FORMATION_DEF_POP_WINDOW_FORMATION_SAVED_TITLE\"", shows[2]);
			// the attack on Player2: both parties, Player2's from its guild defense (its main party)
			Assert.Contains("title label=\"PVP_FORMATION_ATK_TITLE\"", shows[3]);
			Assert.Contains("m_formation_left_0", shows[3]);
			Assert.Contains("pvp_battle_manager", shows[4]);
			JsonElement parties = Player(run, "Player1").GetProperty("arena_parties");
			Assert.Contains(parties.EnumerateArray(), p => p.GetProperty("type").GetInt32() == 4 && p.GetProperty("u")[0].GetInt64() != 0);
			Assert.Contains(parties.EnumerateArray(), p => p.GetProperty("type").GetInt32() == 1);
		}
	}

	[Fact]
	public void TheMasterPromotesAndExpelsAMemberWhoThenFollowsTheGuild()
	{
		using (GameRun run = new GameRun())
		{
			const string Dialog = R + "/dialog_panel/common_dialog_normal";
			const string Detail = R + "/panel_guild_intro_base/";
			run.Play(MyPage + Guild + CreateGuild("Blue Wolves", false));
			run.Play(MyPage + Guild + "tap " + R + "/panel_guild_introduction/searchActionBtn;wait 10;type " + Search + "labelGuildName blue;tap " + Search + "decisionActionBtn;wait 8;"
				+ "tap " + R + "/panel_guild_intro_search_result/listRoot/000/guildJoinBtnRoot/guildJoinActionBtn;wait 2;" + Yes + "wait 15", "game2");
			// the master makes Player2 a sub master (the role dialog's right button), then expels it
			string s = run.Play(GameRun.Login + Guild + "tap " + Bottom + "memberListBtnRoot/memberListBtn;wait 3;tap " + Requests + "listRoot/001/guildDetailActionBtn;wait 5;"
				+ "tap " + Detail + "guildRoleActionRoot/guildRoleActionBtn;wait 3;tap " + Dialog + "/buttonRightLocator/common_button_blue(Clone);wait 5;show;"
				+ "tap " + Dialog + "/buttonCenterLocator/common_button_green(Clone);wait 3;show;"
				+ "tap " + Requests + "listRoot/001/guildDetailActionBtn;wait 5;tap " + Detail + "guildWithdrawalActionRoot/guildWithdrawalActionBtn;wait 3;" + Yes + "wait 5;show");
			string[] shows = s.Split("static_manager");
			Assert.Contains("m_message label=\"GUILD_REQUEST_ROLE_CHANGE_SUCCESS_SUB_MASTER_MESSAGE\"", shows[1]);
			Assert.Contains("labelAuthority label=\"GUILD_MEMBER_AUTHORITY_SUB_MASTER\"", shows[2]);
			Assert.DoesNotContain("labelName1 label=\"Player2\"", shows[3]);
			Assert.Equal(0, Player(run, "Player2").GetProperty("guild_id").GetInt32());
			Assert.False(Saved(run, "guilds")[0].GetProperty("members").TryGetProperty("2", out _));

			// Player2 is without a guild again: the intro; it opens the guild from the search and follows it
			s = run.Play(GameRun.Login + Guild + "show;tap " + R + "/panel_guild_introduction/searchActionBtn;wait 10;type " + Search + "labelGuildName blue;tap " + Search + "decisionActionBtn;wait 8;"
				+ "tap " + R + "/panel_guild_intro_search_result/listRoot/000/guildDetailActionBtn;wait 15;tap " + R + "/panel_guild_top/followBtnRoot/followActionBtn;wait 2;" + Yes + "show", "game2");
			Assert.Contains("panel_guild_introduction", s);
			Assert.Contains("m_caption label=\"GUILD_FOLLOW_SUCCESS_DIALOG_TITLE\"", s);
			Assert.Equal(2, Saved(run, "guilds")[0].GetProperty("followers")[0].GetInt32());
		}
	}

	[Fact]
	public void AGuildBattlesEndIsLoggedForBothMembersAndItsDetailShown()
	{
		using (GameRun run = new GameRun())
		{
			const string Menu = R + "/panel_simulated_game/";
			const string Result = "tap " + R + "/panel_pvp_result";
			run.Play(MyPage + Guild + CreateGuild("Blue Wolves", false));
			run.Play(MyPage + Guild + "tap " + R + "/panel_guild_introduction/searchActionBtn;wait 10;type " + Search + "labelGuildName blue;tap " + Search + "decisionActionBtn;wait 8;"
				+ "tap " + R + "/panel_guild_intro_search_result/listRoot/000/guildJoinBtnRoot/guildJoinActionBtn;wait 2;" + Yes + "wait 15", "game2");
			const string Skip = "tap " + R + "/panel_story/_btnSkip;wait 3;";
			// the battle against Player2 (the formation's and the battle's intros skipped) to its end (the
			// result call), back in the battle menu its log tab, the match's formation (GuildArenaDetailLog)
			// and its detail
			string s = run.Play(GameRun.Login + Guild + "tap " + Bottom + "hangerBtnRoot/hangerBtn;wait 15;tap " + Menu + "panel/m_Grid/0000/clickBtn;wait 20;" + Skip + Skip + "tap " + R + "/panel_pvp_formation/m_btn_battle_arena;wait 60;"
				+ Skip + Skip + "tap " + R + "/panel_pvp_battle_ui/autoBtn;wait 900;" + Result + "/resultObj_0;" + Result + "/resultObj_1;wait 5;" + Result + "/resultObj_2;wait 60;"
				+ "tap " + Menu + "tglLog;wait 5;show;tap " + Menu + "panelLog/m_Grid/0000/clickBtn;wait 20;show;tap " + R + "/panel_pvp_formation/btnLogDetail;wait 5;show");
			// (a tap that finds nothing names static_manager too: the shows are split at their first line)
			string[] shows = s.Split("adjust_heaven_app");
			Assert.Contains("name label=\"Player2\"", shows[1].Substring(shows[1].IndexOf("panelLog")));
			Assert.Contains("title label=\"PVP_LOG_TITLE\"", shows[2]);
			Assert.Contains("textTeamName_0 label=\"Player1\"", shows[3]);
			Assert.Contains("textTeamName_1 label=\"Player2\"", shows[3]);
			JsonElement mine = Player(run, "Player1").GetProperty("guild_log")[0], theirs = Player(run, "Player2").GetProperty("guild_log")[0];
			Assert.Equal(mine.GetProperty("logid").GetInt64(), theirs.GetProperty("logid").GetInt64());
			Assert.Equal(3, mine.GetProperty("rslt").GetInt32() + theirs.GetProperty("rslt").GetInt32());
			// each side's log holds its own defeats: not the other's, and the winner's units not all defeated
			Assert.NotEqual(mine.GetProperty("own_defeat").GetRawText(), mine.GetProperty("tgt_defeat").GetRawText());
			JsonElement won = mine.GetProperty("rslt").GetInt32() == 1 ? mine : theirs;
			Assert.True(won.GetProperty("own_defeat").EnumerateArray().Count(d => d.GetString() != "") < won.GetProperty("own").EnumerateArray().Count(u => u.GetInt64() != 0));
			Assert.Equal(0, Player(run, "Player1").GetProperty("guild_match").GetInt64());
		}
	}

	[Fact]
	public void TheFriendScreensGuildTabListsTheGuildsFollowed()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(MyPage + Guild + CreateGuild("Blue Wolves", false));
			run.Play(MyPage + Guild + "tap " + R + "/panel_guild_introduction/searchActionBtn;wait 10;type " + Search + "labelGuildName blue;tap " + Search + "decisionActionBtn;wait 8;"
				+ "tap " + R + "/panel_guild_intro_search_result/listRoot/000/guildDetailActionBtn;wait 15;tap " + R + "/panel_guild_top/followBtnRoot/followActionBtn;wait 2;" + Yes, "game2");
			string s = run.Play(GameRun.Login + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;tap " + R + "/panel_launcher/m_btnFriend;wait 15;tap " + R + "/panel_friend/tglGuildFollowList;wait 5;show", "game2");
			Assert.Contains("labelGuildName label=\"Blue Wolves\"", s.Substring(s.IndexOf("FollowListPanel")));
			Assert.Contains("labelFollowNum label=\"1\"", s);
			Assert.Contains("labelFollowMax label=\"10\"", s);
		}
	}
	// A followed guild: the follow list's row offers its unfollow, its menu (opened from the row) the
	// unfollow in place of the follow, and the unfollow is saved.
	[Fact]
	public void AFollowedGuildIsUnfollowedFromItsMenu()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(MyPage + Guild + CreateGuild("Blue Wolves", false));
			run.Play(MyPage + Guild + "tap " + R + "/panel_guild_introduction/searchActionBtn;wait 10;type " + Search + "labelGuildName blue;tap " + Search + "decisionActionBtn;wait 8;"
				+ "tap " + R + "/panel_guild_intro_search_result/listRoot/000/guildDetailActionBtn;wait 15;tap " + R + "/panel_guild_top/followBtnRoot/followActionBtn;wait 2;" + Yes, "game2");
			string s = run.Play(GameRun.Login + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;tap " + R + "/panel_launcher/m_btnFriend;wait 15;tap " + R + "/panel_friend/tglGuildFollowList;wait 5;show;"
				+ "tap " + R + "/panel_friend/FollowListPanel/m_Grid/0000/guildDetailActionBtn;wait 15;show;tap " + R + "/panel_guild_top/unfollowBtnRoot/unfollowActionBtn;wait 2;" + Yes + "show", "game2");
			string[] shows = s.Split("adjust_heaven_app");
			string list = shows[1].Substring(shows[1].IndexOf("FollowListPanel"));
			Assert.Contains("guildUnfollowBtnRoot", list.Substring(0, list.IndexOf("m_ScrollBar")));
			Assert.Contains(" unfollowActionBtn", shows[2]);
			Assert.DoesNotContain(" followActionBtn", shows[2]);
			Assert.Contains(" followActionBtn", shows[3]);
			Assert.Equal(0, Saved(run, "guilds")[0].GetProperty("followers").GetArrayLength());
		}
	}
}
