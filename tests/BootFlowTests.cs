using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// The README's way, headless: the server stand-in and the start run as programs, the start reads
// the taps of a first start from standard input, then a second start logs the saved player in.
public class BootFlowTests
{
	const string Root = "static_manager/ui_manager/ui_root";
	static readonly string Repo = FindRepo();
	static readonly string Config = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;

	static string FindRepo()
	{
		DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
		while (!Directory.Exists(Path.Combine(dir.FullName, "resources")))
		{
			dir = dir.Parent;
		}
		return dir.FullName;
	}

	static Process Launch(string project, string name, string port, string dir)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(Repo, project, "bin", Config, "net10.0", name + ".dll") + " " + port);
		info.WorkingDirectory = Repo;
		info.RedirectStandardInput = info.RedirectStandardOutput = info.RedirectStandardError = true;
		info.Environment["GAME_SERVER_DATA"] = Path.Combine(dir, "server.json");
		info.Environment["GAME_DATA"] = Path.Combine(dir, "game");
		return Process.Start(info);
	}

	static string Play(string port, string dir, string commands)
	{
		using (Process game = Launch("start", "Start", port, dir))
		{
			game.ErrorDataReceived += (sender, e) => { };
			game.BeginErrorReadLine();
			game.StandardInput.Write(commands.Replace(";", "\n"));
			game.StandardInput.Close();
			string output = game.StandardOutput.ReadToEnd();
			Assert.True(game.WaitForExit(120000));
			return output;
		}
	}

	[Fact]
	public void FirstStartReachesMyPageAndSecondStartFindsThePlayer()
	{
		string dir = Directory.CreateTempSubdirectory("bootflow").FullName;
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string port = ((IPEndPoint)probe.LocalEndpoint).Port.ToString();
		probe.Stop();
		using (Process server = Launch("stubs/Server", "Server", port, dir))
		{
			try
			{
				server.StandardOutput.ReadLine();
				string title = "tap " + Root + "/panel_title_frame/anc_center/btn_screen;wait 15;tap " + Root + "/dialog_panel/panel_login_news/closebtn;wait 15;show;";
				string first = Play(port, dir, "wait 5;tap " + Root + "/dialog_panel/common_dialog_normal/buttonRightLocator/common_button_green(Clone);wait 15;tap " + Root + "/panel_point_utility_confirm/useStartBtn;wait 2;" + title);
				Assert.Contains("userName label=\"Player1\"", first);
				Assert.Contains("stamina label=\"20/20\"", first);
				Assert.Contains("remainingExp label=\"100\"", first);

				string second = Play(port, dir, "wait 10;" + title);
				Assert.Contains("userName label=\"Player1\"", second);
				Assert.DoesNotContain("Player2", File.ReadAllText(Path.Combine(dir, "server.json")));
			}
			finally
			{
				server.Kill();
				Directory.Delete(dir, true);
			}
		}
	}
}
