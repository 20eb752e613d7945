using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

// The shared helper of the job tests: the server stand-in as a program on a free port with its own
// data folder, and starts of the game (the start program) against it, each reading its commands
// (';' between them) from standard input and giving back what it printed. MyPage is the README's
// first start, from the logo through the day's login bonus (two taps on its screen) to my page (with
// more time there for the my page's downloads on a busy machine);
// Login is a later start's way there with the saved player (the day's stamp already pressed).
public sealed class GameRun : IDisposable
{
	public const string Root = "static_manager/ui_manager/ui_root";
	const string Title = "tap " + Root + "/panel_title_frame/anc_center/btn_screen;wait 60;tap " + Root + "/dialog_panel/panel_login_news/closebtn;wait 60;";
	const string Bonus = "tap " + Root + "/panel_login_bonus/m_btn_screen;wait 2;tap " + Root + "/panel_login_bonus/m_btn_screen;wait 40;";
	public const string MyPage = "wait 5;tap " + Root + "/dialog_panel/common_dialog_normal/buttonRightLocator/common_button_green(Clone);wait 150;tap " + Root + "/panel_point_utility_confirm/useStartBtn;wait 2;" + Title + Bonus;
	public const string Login = "wait 20;" + Title;

	static readonly string Repo = FindRepo();
	static readonly string Config = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;

	public readonly string Dir = Directory.CreateTempSubdirectory("gamerun").FullName;
	readonly string port;
	readonly Process server;

	public GameRun()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		port = ((IPEndPoint)probe.LocalEndpoint).Port.ToString();
		probe.Stop();
		server = Launch("stubs/Server", "Server", "game");
		server.StandardOutput.ReadLine();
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
		using (Process start = Launch("start", "Start", game, boot))
		{
			start.ErrorDataReceived += (sender, e) => { };
			start.BeginErrorReadLine();
			start.StandardInput.Write(commands.Replace(";", "\n"));
			start.StandardInput.Close();
			string output = start.StandardOutput.ReadToEnd();
			Assert.True(start.WaitForExit(120000));
			return output;
		}
	}

	// What the server stand-in saved of its players.
	public string Saved
	{
		get { return File.ReadAllText(Path.Combine(Dir, "server.json")); }
	}

	public void Dispose()
	{
		server.Kill();
		server.WaitForExit();
		Directory.Delete(Dir, true);
	}
}
