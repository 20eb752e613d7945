// The game server's stand-in: answers on 127.0.0.1:PORT the calls of the boot flow (logo to my page),
// posted form fields in, JSON out in the shape the game's Response classes parse (the common part:
// res = 0 on success, msg, state; see ServerResponseParseHelper.ParseClass_ServerWebResponse), from a
// small player state kept in a JSON file (GAME_SERVER_DATA, default ./.gameserver.json).
// The path is matched by its last two parts ("game/Login.do"), whatever root the game puts before
// them. A call it does not know gets the game's own error shape: res -1 (the code the game gives an
// unreadable reply) and a msg. Requests whose body is the game's obfuscated "param" field are not
// read: that is answered with the same error shape.
// It prints each call (its method and path, then its posted fields) on its standard output.
// Usage: dotnet run --project stubs/Server -- PORT   (default 8080)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;

public static class Program
{
	public static int Main(string[] args)
	{
		string port = args.Length > 0 ? args[0] : "8080";
		string file = Environment.GetEnvironmentVariable("GAME_SERVER_DATA");
		Players players = new Players(Path.GetFullPath(string.IsNullOrEmpty(file) ? ".gameserver.json" : file));
		GameCalls calls = new GameCalls(players, "http://api.example/");

		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Console.WriteLine("game server stand-in on http://127.0.0.1:" + port + "/, players in " + players.File);
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			try
			{
				Answer(context, calls);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				context.Response.StatusCode = 500;
				context.Response.Close();
			}
		}
	}

	private static void Answer(HttpListenerContext context, GameCalls calls)
	{
		HttpListenerRequest request = context.Request;
		string path = request.Url.AbsolutePath;
		Console.WriteLine(request.HttpMethod + " " + path);

		byte[] file = AssetFiles.Get(path);
		if (file != null)
		{
			Write(context.Response, file, "application/octet-stream");
			return;
		}
		if (!path.EndsWith(".do", StringComparison.Ordinal))
		{
			context.Response.StatusCode = 404;
			context.Response.Close();
			return;
		}

		string body;
		using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
		{
			body = reader.ReadToEnd();
		}
		// the call's posted fields under its line (what the game sent, e.g. a battle result's figures)
		Console.WriteLine("  " + body);
		Dictionary<string, string> form = ParseForm(body);
		Cookie sid = request.Cookies["sid"];
		string[] parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
		string call = parts.Length >= 2 ? parts[parts.Length - 2] + "/" + parts[parts.Length - 1] : path;

		Dictionary<string, object> reply;
		if (form.Count == 1 && form.ContainsKey("param"))
		{
			reply = GameCalls.Error("the stand-in does not read the obfuscated param body");
		}
		else
		{
			string setSession = null;
			reply = calls.Call(call, form, sid != null ? sid.Value : null, ref setSession);
			if (setSession != null)
			{
				context.Response.AppendHeader("Set-Cookie", "sid=" + setSession + "; Path=/");
			}
		}
		Write(context.Response, Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply)), "application/json; charset=utf-8");
	}

	private static void Write(HttpListenerResponse response, byte[] data, string type)
	{
		response.StatusCode = 200;
		response.ContentType = type;
		response.ContentLength64 = data.Length;
		response.OutputStream.Write(data, 0, data.Length);
		response.Close();
	}

	private static Dictionary<string, string> ParseForm(string body)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = pair.IndexOf('=');
			string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
			string value = eq < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(eq + 1));
			// a field posted more than once (one "p" per id) keeps all its values, comma separated
			string before;
			form[key] = form.TryGetValue(key, out before) ? before + "," + value : value;
		}
		return form;
	}
}
