using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

// The shared helper of the job tests: the server stand-in as a program on a free port with its own
// data folder, and starts of the game (the start program) against it, each reading its commands
// (';' between them) from standard input and giving back what it printed. MyPage is the README's
// first start: the confirm dialog and the terms page, then a new player's tutorial by the game's own
// way to my page (Tutorial: the skips the game offers, the tutorial gasha, my page's team, the
// mission, the team name, the login news and the day's login bonus);
// Login is a later start's way there with the saved player (the day's stamp already pressed).
public sealed class GameRun : IDisposable
{
	public const string Root = "static_manager/ui_manager/ui_root";
	const string Title = "tap " + Root + "/panel_title_frame/anc_center/btn_screen;wait 60;tap " + Root + "/dialog_panel/panel_login_news/closebtn;wait 60;";
	const string Dialog = Root + "/dialog_panel/common_dialog_normal/";
	const string Next = "tap " + Root + "/panel_story/btnNext;";
	const string Main = Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/";
	const string Launcher = Root + "/panel_launcher/menu_base/null_anc/anc_bottom/";
	const string Party = Root + "/panel_user_party_window/script_group_transformer/null_postisions/";
	const string Missions = "tap " + Root + "/panel_status_mission/anc_center/winbase/null_normal_mission/null_scrollview/scr_scroll_view/grid/0000/spr_base;";
	public const string Ok = "tap " + Dialog + "null_window/spr_window_bg/null_button/null_button_center/common_parts_btn_a_green;";
	public const string NameInput = Root + "/panel_name_change/script_group_transformer/null_postisions/anc_center/holder_p_center/";
	public const string Terms = "wait 5;tap " + Dialog + "buttonRightLocator/common_button_green(Clone);wait 150;tap " + Root + "/panel_point_utility_confirm/useStartBtn;wait 2;";
	// A new player from the title's tap to step 10: the skip scene's story skip (step 3), the
	// intermission's story (4), the epilogue (5), and the first story battle's pause, whose left button
	// skips the battles' area (step 10: the last quest select with tutorial_gasha over it).
	public const string ToStep10 = "tap " + Root + "/panel_title_frame/anc_center/btn_screen;wait 60;" + Next + "wait 5;tap " + Root + "/panel_story/_btnSkip;wait 5;tap " + Dialog + "buttonRightLocator/common_button_green(Clone);wait 30;"
		+ Next + "wait 30;tap " + Root + "/panel_tutorial_prologue/anc_bottom_right/btn_ok;wait 12;tap " + Root + "/panel_battle_main/panel_battle_gui/panel_button/anc_top/null_button/btn_pause;wait 1;tap " + Dialog + "buttonLeftLocator/common_button_red(Clone);wait 60;";
	// Step 10 on: the first clear's reward and the unlocked episode, the marks on the mission
	// selection's and my page's buttons, the tutorial draw and its confirm (step 11), back to my page.
	public const string Gasha = "tap " + Root + "/panel_get_reward/anc_center/null_window/null_button_ok;wait 20;tap " + Root + "/panel_unlock_pop/okBtn;wait 30;"
		+ Next + "wait 5;tap " + Root + "/panel_mission_selection/anc_top/move_trans_tab/spr_top_bar/null_button/btn_my_page;wait 30;"
		+ Next + "wait 5;tap " + Main + "btn_gasha;wait 30;"
		+ Next + "wait 5;tap " + Root + "/panel_gasha_menu/anc_center/holder_p_main/null_btn_group/btn_pos_center/gashamenu_btn_2000000;wait 5;"
		+ "tap " + Dialog + "null_window/spr_window_bg/null_button/null_button_right/common_parts_btn_a_green;wait 40;"
		+ Next + "wait 5;tap " + Root + "/panel_gasha_menu/anc_top/holder_p_top/panel_top_bar(Clone)/btn_mypage;wait 30;";
	// My page's team: the launcher, the prepare menu's normal battle, the fourth column's unit, the
	// list's first card and the decision (step 12).
	public const string Team = "wait 10;" + Next + "wait 2;tap " + Main + "btn_launcher;wait 3;tap " + Launcher + "null_main_button/btn_prepare;wait 3;tap " + Launcher + "null_sub_menu_prepare/btn_unit_normal_battle;wait 10;"
		+ Next + "wait 2;tap " + Party + "anc_center/holder_p_center/null_scroll_card_slot/scr_main/item_unit_main_04/null_info_common/btn_robo;wait 10;"
		+ "tap " + Root + "/panel_belongs_list/anc_center/null_move_trans/null_list/unit_card_list/scr_main/UIgrid/0000/card_pool_0/cardPrefab(Clone)/tex_icon;wait 5;"
		+ "tap " + Party + "anc_right/holder_p_right/null_battle_formation_parts/btn_decide;wait 10;";
	// The mission: the reached mission's reward, the follow-up's dialog, the next mission's detail and
	// its button to the quests, where the name input's story starts.
	public const string Mission = Next + "wait 2;tap " + Main + "btn_mission;wait 8;" + Next + "wait 2;" + Missions + "wait 5;" + Next + "wait 2;tap " + Root + "/panel_get_reward/anc_center/null_window/null_button_ok;wait 5;"
		+ Next + "wait 5;" + Ok + "wait 5;" + Missions + "wait 5;" + Next + "wait 2;tap " + Root + "/panel_status_mission_detail/anc_center/null_ditail/btn_battle_start;wait 15;" + Next + "wait 10;";
	// The team name typed and saved (Player1: Play types a later device's own number), the finish
	// (step 13), the login news and the day's bonus.
	public const string Finish = "type " + NameInput + "spr_id_title_bg/txt_id Player1;tap " + NameInput + "btn_chg;wait 3;" + Ok + "wait 30;"
		+ "tap " + Root + "/dialog_panel/panel_login_news/closebtn;wait 60;tap " + Root + "/panel_login_bonus/m_btn_screen;wait 2;tap " + Root + "/panel_login_bonus/m_btn_screen;wait 40;";
	public const string MyPage = Terms + ToStep10 + Gasha + Team + Mission + Finish;
	public const string Login = "wait 20;" + Title;

	static readonly string Repo = FindRepo();
	static readonly string Config = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;

	public readonly string Dir = Directory.CreateTempSubdirectory("gamerun").FullName;
	readonly string port;
	Process server;
	readonly System.Text.StringBuilder errors = new System.Text.StringBuilder();
	readonly System.Text.StringBuilder log = new System.Text.StringBuilder();

	public GameRun()
	{
		port = FreePort().ToString();
		Serve();
	}

	// a port of 127.0.0.1 that nothing listens on
	public static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int free = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return free;
	}

	void Serve()
	{
		Process started = server = Launch("stubs/Server", "Server", "game");
		started.StandardOutput.ReadLine();
		// the stand-in's log of calls (kept) and errors is read on, or a full pipe would stall its answers
		System.Threading.Tasks.Task.Run(() =>
		{
			string line;
			while ((line = started.StandardOutput.ReadLine()) != null)
			{
				lock (log) log.AppendLine(line);
			}
		});
		System.Threading.Tasks.Task.Run(() => started.StandardError.ReadToEnd());
	}

	// The server stand-in stopped, the text of its saved players rewritten by `change` (as its keeper
	// edits the file) and started again on the same port, reading them anew.
	public void Change(Func<string, string> change)
	{
		server.Kill();
		server.WaitForExit();
		File.WriteAllText(Path.Combine(Dir, "server.json"), change(Saved));
		Serve();
	}

	static string FindRepo()
	{
		DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
		while (!Directory.Exists(Path.Combine(dir.FullName, "resources")))
		{
			dir = dir.Parent;
		}
		return dir.FullName;
	}

	Process Launch(string project, string name, string game, string boot = null)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(Repo, project, "bin", Config, "net10.0", name + ".dll") + " " + port);
		info.WorkingDirectory = Repo;
		info.RedirectStandardInput = info.RedirectStandardOutput = info.RedirectStandardError = true;
		info.Environment["GAME_SERVER_DATA"] = Path.Combine(Dir, "server.json");
		info.Environment["GAME_DATA"] = Path.Combine(Dir, game);
		if (boot != null) info.Environment["GAME_BOOT_SCENE"] = boot;
		return Process.Start(info);
	}

	// One start of the game with its data in the folder `game` of Dir (another name is another device),
	// from the boot scene `boot` (GAME_BOOT_SCENE) when one is given.
	public string Play(string commands, string game = "game", string boot = null)
	{
		// a device's first start names its team as the stand-in numbers its players (Player1, Player2, ...)
		if (!Directory.Exists(Path.Combine(Dir, game)))
		{
			commands = commands.Replace("txt_id Player1;", "txt_id Player" + (Directory.GetDirectories(Dir).Length + 1) + ";");
		}
		using (Process start = Launch("start", "Start", game, boot))
		{
			start.ErrorDataReceived += (sender, e) => { lock (errors) errors.AppendLine(e.Data); };
			start.BeginErrorReadLine();
			start.StandardInput.Write(commands.Replace(";", "\n"));
			start.StandardInput.Close();
			string output = start.StandardOutput.ReadToEnd();
			Assert.True(start.WaitForExit(120000));
			start.WaitForExit();
			return output;
		}
	}

	// What the server stand-in saved of its players.
	public string Saved
	{
		get { return File.ReadAllText(Path.Combine(Dir, "server.json")); }
	}

	// What the server stand-in printed of the calls it answered (each call's line, its posted fields under it).
	public string Log
	{
		get { lock (log) return log.ToString(); }
	}

	// What the starts wrote to their standard error (the log and the exceptions the player loop caught).
	public string Errors
	{
		get { lock (errors) return errors.ToString(); }
	}

	public void Dispose()
	{
		server.Kill();
		server.WaitForExit();
		Directory.Delete(Dir, true);
	}
}
